// Stand-in for the Boo runtime's RuntimeServices (Boo.Lang.Runtime), which no registry serves: the two
// operators that MainMenuGUI calls.
namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static string op_Addition(string lhs, string rhs) => lhs + rhs;

        public static bool EqualityOperator(object lhs, object rhs) => lhs == null ? rhs == null : lhs.Equals(rhs);
    }
}
