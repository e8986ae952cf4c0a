/*
 * Declares three serializable axis values: X, Y and Z.
 */
using System;
using System.Runtime.CompilerServices;

[Serializable]
public enum ConstraintAxis
{
	X,
	Y,
	Z
}
