/*
 * Draws one immediate-mode GUI menu that is the main menu in the "mainmenu" scene and a pause menu
 * in other scenes. The integer ScreenMode picks the page: 0 main, 1 options, 2 high scores, 3
 * help, 4 credits, 5 new-score entry, 6 rate prompt, 7 buy prompt, 8 tutorial help and 9 exit
 * confirmation. Each OnGUI pass first runs UpdateControls, which moves a highlight and acts on
 * controller or keyboard input, and then draws the current page, so clicks and controller presses
 * change the same fields. Start loads settings, play time and the five-entry score table from
 * PlayerPrefs, and CheckScore reruns it before opening the entry page. Leaving the pause, tutorial
 * or entry page sets Time.timeScale back to 1 and disables the component.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;
using Screen = UnityEngine.Screen;

/// <summary>
/// One component holds all menu state. Setting enabled to false hides the menu because Unity stops
/// calling OnGUI, and every field keeps its value until the component is enabled again.
/// </summary>
[Serializable]
public class MainMenuGUI : MonoBehaviour
{
    /// <summary>
    /// The public styles and textures are assigned in the Unity Inspector. Start overwrites the
    /// font size of each style at runtime, so font sizes set in the Inspector are lost.
    /// </summary>
    public GUIStyle BoxGuiStyle;
    public GUIStyle ButtonGuiStyle;
    public GUIStyle InputStyle;
    public GUIStyle HelpStyle;
    public GUIStyle RateStyle;
    public Texture2D Title;
    public GUIStyle CreditsStyle;
    public Texture2D HelpTexture;
    public Texture2D ASprite;
    public Texture2D BSprite;
    public String HelpText;
    /// <summary>
    /// Play time subtracted from the stored "TimePlayed" when the player picks "Remind me later" on
    /// the rate or buy screens, and the stored play time past which the menu opens them.
    /// </summary>
    public float RateDelay = 0.0f;
    /// <summary>
    /// Page that the rate check in OnGUI opens. With 0 the check never fires, 6 opens the rate page
    /// and 7 opens the buy page.
    /// </summary>
    public int RateMode = 0;
    /// <summary>
    /// Loaded from the stored "TimePlayed" in Start and compared with RateDelay. OnGUI zeroes it
    /// once the prompt opens, and the stored value is left as it was.
    /// </summary>
    public float TimePlayed = 0.0f;
    /// <summary>
    /// Current help page, 0 or 1. DisplayHelp draws nothing for any other value.
    /// </summary>
    public int HelpPage = 0;
    /// <summary>
    /// Nonzero once the player picks Rate, Buy or "Don't ask me again". A nonzero value stops the
    /// rate check.
    /// </summary>
    public int Rated = 0;
    /// <summary>
    /// Set true after the controller saves a new score, which makes page 5 return before drawing.
    /// Page 0 and CheckScore clear it.
    /// </summary>
    private bool noupdate = false;
    /// <summary>
    /// Highlighted main-page button, kept in 0..5 by wrapping. The order matches the drawing order:
    /// Start or Resume, Options, High Scores, Help, Credits, Exit. For values 1 to 4 the value is
    /// used directly as the page to open.
    /// </summary>
    private int mainbutton = 0;
    /// <summary>
    /// Highlighted button on pages other than the main page. The range depends on the page.
    /// SetOptButtonColor(255) never matches it, which is how labels drawn as buttons stay
    /// unhighlighted.
    /// </summary>
    private int optionnum = 0;
    /// <summary>
    /// Realtime moment after which controller and key input is accepted again. Every handler pushes
    /// it 0.25 seconds ahead, and it uses the unscaled clock, so it keeps counting while
    /// Time.timeScale is 0.
    /// </summary>
    public float lastJoystickInput = 0f;
    /// <summary>
    /// Lighting level 0..2 used by ApplyGraphLevel. Start always sets it to 1.
    /// </summary>
    private int GraphicsLevel = 0;
    public int ControlScheme = 0;
    /// <summary>
    /// Sound level 0..2 (Off, Low, High). Both the click and controller paths wrap it around.
    /// </summary>
    private int SoundLevel = 0;
    private int MusicLevel = 0;
    /// <summary>
    /// Seconds since loading began. OnGUI turns it into the fade alpha.
    /// </summary>
    private float FadeTimer = 0.0f;
    /// <summary>
    /// Name typed on the entry page. Start resets it to empty, and an empty name is saved as
    /// "Someone".
    /// </summary>
    private String NewName = null;
    /// <summary>
    /// Names for the five best scores, with index 0 the highest. Each index is stored under
    /// "TopName" plus the index.
    /// </summary>
    private String[] TopNames = null;
    /// <summary>
    /// Becomes 1 once Start Game is chosen. While it is above 0, UpdateControls ignores input and
    /// OnGUI fades the menu out.
    /// </summary>
    private int Loading = 0;
    /// <summary>
    /// Whether the entries below a new score's rank have already been moved down one row. The entry
    /// page is drawn on many passes, and this keeps the move to the first one.
    /// </summary>
    private int ScoresReassigned = 0;
    /// <summary>
    /// Score being entered, set by CheckScore.
    /// </summary>
    private int CurrentScore = 0;
    /// <summary>
    /// Scores matching TopNames index for index, stored under "TopScore" plus the index. It is kept
    /// in falling order.
    /// </summary>
    private int[] TopScores = null;
    public Texture2D HelpTexture1;
    public Texture2D HelpTexture2;
    /// <summary>
    /// Current page number. The overview lists what each value shows.
    /// </summary>
    public int ScreenMode = 0;
    /// <summary>
    /// On-screen keyboard, opened once on the first draw of the entry page. After that its text
    /// replaces NewName on every pass.
    /// </summary>
    private TouchScreenKeyboard KB = null;

    /// <summary>
    /// Turns the two scene lights on or off by GraphicsLevel: 0 turns both off, 1 keeps only
    /// "Directional light", and 2 turns both on. A light that Find cannot locate is skipped, and
    /// any other level leaves both lights as they are.
    /// </summary>
    public void ApplyGraphLevel()
    {
        Light onelight = null;
        Light twolight = null;
        GameObject onelightobj = GameObject.Find("Directional light");
        GameObject twolightobj = GameObject.Find("Point light");
        if (onelightobj != null) onelight = onelightobj.GetComponent(typeof (Light)) as Light;
        if (twolightobj != null) twolight = twolightobj.GetComponent(typeof (Light)) as Light;
        if (GraphicsLevel == 0)
        {
            if (onelight != null) onelight.enabled = false;
            if (twolight != null) twolight.enabled = false;
        }
        if (GraphicsLevel == 1)
        {
            if (onelight != null) onelight.enabled = true;
            if (twolight != null) twolight.enabled = false;
        }
        if (GraphicsLevel == 2)
        {
            if (onelight != null) onelight.enabled = true;
            if (twolight != null) twolight.enabled = true;
        }
    }

    /// <summary>
    /// Returns the cached level, which is set in Start and in the options handlers.
    /// </summary>
    public int GetSoundLevel()
    {
        return SoundLevel;
    }

    public int GetMusicLevel()
    {
        return MusicLevel;
    }

    /// <summary>
    /// Opens the help pages as page 8 at their first page. Exits from page 8 store "NoTutorial" and
    /// close the menu. This method neither enables the component nor pauses time.
    /// </summary>
    public void Tutorial()
    {
        ScreenMode = 8;
        HelpPage = 0;
    }

    /// <summary>
    /// Sends AdjustVolume to the music controller, and to both players outside the "endgame" scene.
    /// It then sets the volume of each named effect source, and of this object's own source, to the
    /// stored "SoundLevel" (default 2) times 0.5, so levels 0, 1 and 2 give volumes 0, 0.5 and 1.
    /// The volume comes from PlayerPrefs, not from the SoundLevel field.
    /// </summary>
    public void ApplySoundLevel()
    {
        GameObject MusicController = GameObject.Find("MusicController");
        if (MusicController != null) MusicController.SendMessage("AdjustVolume");
        GameObject Player1 = GameObject.Find("Player1");
        if (Player1 != null && Application.loadedLevelName != "endgame") Player1.SendMessage("AdjustVolume");
        GameObject Player2 = GameObject.Find("Player2");
        if (Player2 != null && Application.loadedLevelName != "endgame") Player2.SendMessage("AdjustVolume");
        GameObject CamTarget = GameObject.Find("CamTarget");
        if (CamTarget != null) CamTarget.audio.volume = PlayerPrefs.GetInt("SoundLevel", 2)*0.5f;
        GameObject BadExplosion = GameObject.Find("BadExplosion");
        if (BadExplosion != null)
            BadExplosion.audio.volume = PlayerPrefs.GetInt("SoundLevel", 2)*0.5f;
        GameObject Explosion = GameObject.Find("Explosion");
        if (Explosion != null) Explosion.audio.volume = PlayerPrefs.GetInt("SoundLevel", 2)*0.5f;
        GameObject Explosion1 = GameObject.Find("Explosion1");
        if (Explosion1 != null) Explosion1.audio.volume = PlayerPrefs.GetInt("SoundLevel", 2)*0.5f;
        GameObject Explosion2 = GameObject.Find("Explosion2");
        if (Explosion2 != null) Explosion2.audio.volume = PlayerPrefs.GetInt("SoundLevel", 2)*0.5f;
        GameObject Explosion3 = GameObject.Find("Explosion3");
        if (Explosion3 != null) Explosion3.audio.volume = PlayerPrefs.GetInt("SoundLevel", 2)*0.5f;
        GameObject Explosion4 = GameObject.Find("Explosion4");
        if (Explosion4 != null) Explosion4.audio.volume = PlayerPrefs.GetInt("SoundLevel", 2)*0.5f;
        if (audio != null) audio.volume = PlayerPrefs.GetInt("SoundLevel", 2)*0.5f;
    }

    /// <summary>
    /// Unpauses the music controller by message. Each named source whose priority is 0 is then
    /// played and its priority set to 128. Priority 0 is the mark of a source to restart, and
    /// raising it clears the mark, so calling this again does not restart a source twice.
    /// </summary>
    public void ResumeAllSound()
    {
        GameObject MusicController = GameObject.Find("MusicController");
        if (MusicController != null)
        {
            MusicController.SendMessage("UnPause");
            if (MusicController.audio.priority == 0)
            {
                MusicController.audio.Play();
                MusicController.audio.priority = 128;
            }
        }
        GameObject Player1 = GameObject.Find("Player1");
        if (Player1 != null && Player1.audio.priority == 0)
        {
            Player1.audio.Play();
            Player1.audio.priority = 128;
        }

        GameObject Player2 = GameObject.Find("Player2");
        if (Player2 != null && Player2.audio.priority == 0)
        {
            Player2.audio.Play();
            Player2.audio.priority = 128;
        }


        GameObject CamTarget = GameObject.Find("CamTarget");
        if (CamTarget != null && CamTarget.audio.priority == 0)
        {
            CamTarget.audio.Play();
            CamTarget.audio.priority = 128;
        }

        GameObject BadExplosion = GameObject.Find("BadExplosion");
        if (BadExplosion != null && BadExplosion.audio.priority == 0)
        {
            BadExplosion.audio.Play();
            BadExplosion.audio.priority = 128;
        }


        GameObject Explosion = GameObject.Find("Explosion");
        if (Explosion != null && Explosion.audio.priority == 0)
        {
            Explosion.audio.Play();
            Explosion.audio.priority = 128;
        }

        GameObject Explosion1 = GameObject.Find("Explosion1");
        if (Explosion1 != null && Explosion1.audio.priority == 0)
        {
            Explosion1.audio.Play();
            Explosion1.audio.priority = 128;
        }


        GameObject Explosion2 = GameObject.Find("Explosion2");
        if (Explosion2 != null && Explosion2.audio.priority == 0)
        {
            Explosion2.audio.Play();
            Explosion2.audio.priority = 128;
        }


        GameObject Explosion3 = GameObject.Find("Explosion3");
        if (Explosion3 != null && Explosion3.audio.priority == 0)
        {
            Explosion3.audio.Play();
            Explosion3.audio.priority = 128;
        }


        GameObject Explosion4 = GameObject.Find("Explosion4");
        if (Explosion4 != null && Explosion4.audio.priority == 0)
        {
            Explosion4.audio.Play();
            Explosion4.audio.priority = 128;
        }

        if (audio != null && audio.priority == 0)
        {
            audio.Play();
            audio.priority = 128;
        }
    }

    /// <summary>
    /// Font sizes scale with screen width: at 1024 pixels wide the box font is 40, the button and
    /// input fonts 45, and the help, rate and credits fonts 24. Missing settings default to sound
    /// 2, music 2, control scheme 0, play time 0 and not rated. Empty score slots default to "None"
    /// and 0. ApplySoundLevel runs last, after the stored values are loaded.
    /// </summary>
    public void Start()
    {
        Loading = 0;
        FadeTimer = 0;
        mainbutton = 0;
        BoxGuiStyle.fontSize = (int) (0.0390625f*Screen.width);
        ButtonGuiStyle.fontSize = (int) (0.043945312f*Screen.width);
        InputStyle.fontSize = (int) (0.043945312f*Screen.width);
        HelpStyle.fontSize = (int) (0.0234375f*Screen.width);
        RateStyle.fontSize = (int) (0.0234375f*Screen.width);
        CreditsStyle.fontSize = (int) (0.0234375f*Screen.width);
        NewName = string.Empty;
        GameObject ScoreGUI = GameObject.Find("ScoreGUI");
        // Tells ScoreGUI, if present, that loading has finished.
        if (ScoreGUI != null) ScoreGUI.SendMessage("FinishedLoading", null);
        GraphicsLevel = 1;
        ApplyGraphLevel();
        SoundLevel = PlayerPrefs.GetInt("SoundLevel", 2);
        MusicLevel = PlayerPrefs.GetInt("MusicLevel", 2);
        ControlScheme = PlayerPrefs.GetInt("ControlScheme", 0);
        TimePlayed = PlayerPrefs.GetFloat("TimePlayed", 0.0f);
        Rated = PlayerPrefs.GetInt("Rated", 0);
        TopNames = new string[5];
        TopScores = new int[5];
        // Loads the five table rows, so CheckScore, which calls Start, always compares against the
        // saved table.
        for (int i = 0; i < 5; i++)
        {
            TopNames[i] = PlayerPrefs.GetString("TopName" + i.ToString(), "None");
            TopScores[i] = PlayerPrefs.GetInt("TopScore" + i.ToString(), 0);
        }
        ApplySoundLevel();
    }

    /// <summary>
    /// All buttons share ButtonGuiStyle, so this must be called before each button. It copies the
    /// focused look into normal when i is the highlighted main button, and the active look
    /// otherwise. The change stays on the style until the next call.
    /// </summary>
    public void SetButtonColor(int i)
    {
        if (mainbutton == i)
        {
            ButtonGuiStyle.normal.background = ButtonGuiStyle.focused.background;
            ButtonGuiStyle.normal.textColor = ButtonGuiStyle.focused.textColor;
        }
        else
        {
            ButtonGuiStyle.normal.background = ButtonGuiStyle.active.background;
            ButtonGuiStyle.normal.textColor = ButtonGuiStyle.active.textColor;
        }
    }

    /// <summary>
    /// Same as SetButtonColor but compares with optionnum. Passing 255 draws the unhighlighted
    /// look.
    /// </summary>
    public void SetOptButtonColor(int i)
    {
        if (optionnum == i)
        {
            ButtonGuiStyle.normal.background = ButtonGuiStyle.focused.background;
            ButtonGuiStyle.normal.textColor = ButtonGuiStyle.focused.textColor;
        }
        else
        {
            ButtonGuiStyle.normal.background = ButtonGuiStyle.active.background;
            ButtonGuiStyle.normal.textColor = ButtonGuiStyle.active.textColor;
        }
    }

    /// <summary>
    /// Draws the help picture in the upper middle and its caption below it for HelpPage 0 or 1.
    /// Pages 3 and 8 both use it.
    /// </summary>
    public void DisplayHelp()
    {
        if (HelpPage == 0)
        {
            GUI.DrawTexture(new Rect(Screen.width*0.3f, Screen.height*0.2f, Screen.width*0.4f, Screen.height*0.3f),
                HelpTexture1);
            GUI.Label(new Rect(Screen.width*0.3f, Screen.height*0.5f, Screen.width*0.4f, Screen.height*0.4f),
                "Use the right analog pad to steer the hoverbot.", HelpStyle);
        }
        if (HelpPage == 1)
        {
            GUI.DrawTexture(new Rect(Screen.width*0.3f, Screen.height*0.2f, Screen.width*0.4f, Screen.height*0.3f),
                HelpTexture2);
            GUI.Label(new Rect(Screen.width*0.3f, Screen.height*0.5f, Screen.width*0.4f, Screen.height*0.4f),
                "You can change the distance between the rockets using Dpad or left analog stick.", HelpStyle);
        }
    }

    public void OnGUI()
    {
        // Input runs before drawing, so a page change made by a press is drawn in the same pass.
        UpdateControls();
        if (Loading > 0)
        {
            // Fades out over 2 seconds after loading starts. At FadeTimer 0.5 the alpha is 1 -
            // 0.5/2 = 0.75, and from 2 seconds on nothing is drawn at all.
            FadeTimer += Time.deltaTime;
            if (FadeTimer >= 2) return;
            float alpha = 1 - FadeTimer/2.0f;
            Color objColor = GUI.color;
            objColor.a = alpha;
            GUI.color = objColor;
        }
        // Backdrop spans the middle half of the screen from top to bottom.
        GUI.Box(new Rect(Screen.width*0.25f, 0, Screen.width*0.5f, Screen.height), string.Empty, BoxGuiStyle);
        // Title is centred: x = 0.5w - 0.125w = 0.375w, width 0.25w and height 0.0625w, so it
        // keeps a 4:1 shape at any width.
        GUI.DrawTexture(
            new Rect(Screen.width*0.5f - 0.125f*Screen.width, Screen.height*0.03f, 0.25f*Screen.width,
                0.0625f*Screen.width), Title, ScaleMode.StretchToFill);
       
        DisplayButtons();
        // In the menu scene, once enough play time is stored and nothing under "Rated", the main page opens
        // the rate or buy page, once per visit.
        if (ScreenMode == 0 && Application.loadedLevelName == "mainmenu" && RateMode != 0 && Rated == 0 &&
            TimePlayed > RateDelay)
        {
            ScreenMode = RateMode;
            TimePlayed = 0.0f;
        }
        // The main page clears noupdate and the help page. Each button is drawn after
        // SetButtonColor with its index, so the controller highlight follows mainbutton.
        if (ScreenMode == 0)
        {
            noupdate = false;
            HelpPage = 0;
            SetButtonColor(0);
            // The first button depends on the scene: Start Game in "mainmenu", Resume elsewhere.
            if (Application.loadedLevelName == "mainmenu")
            {
                if (GUI.Button(
                    new Rect(Screen.width*0.36f, Screen.height*0.2f, Screen.width*0.3f, Screen.height*0.1f),
                    "Start Game", ButtonGuiStyle))
                {
                    ((LoadingScreen) GameObject.Find("Load").GetComponent(typeof (LoadingScreen))).enabled = true;
                    audio.Play();
                    GameObject.Find("MusicController").SendMessage("GameStarted");
                    // Blocks further controls and starts the fade, and this component stays
                    // enabled while the loading screen runs.
                    Loading = 1;
                }
            }
            else if (GUI.Button(
                new Rect(Screen.width*0.36f, Screen.height*0.2f, Screen.width*0.3f, Screen.height*0.1f), "Resume",
                ButtonGuiStyle))
            {
                // Resume restores game time and paused sounds, then disables this component to
                // hide the menu.
                Time.timeScale = 1;
                ResumeAllSound();
                enabled = false;
            }
            SetButtonColor(1);
            if (GUI.Button(new Rect(Screen.width*0.36f, Screen.height*0.32f, Screen.width*0.3f, Screen.height*0.1f),
                "Options", ButtonGuiStyle))
            {
                ScreenMode = 1;
                audio.Play();
            }
            SetButtonColor(2);
            if (
                GUI.Button(new Rect(Screen.width*0.36f, Screen.height*0.44f, Screen.width*0.3f, Screen.height*0.1f),
                    "High Scores", ButtonGuiStyle))
            {
                ScreenMode = 2;
                audio.Play();
            }
            SetButtonColor(3);
            if (GUI.Button(new Rect(Screen.width*0.36f, Screen.height*0.56f, Screen.width*0.3f, Screen.height*0.1f),
                "Help", ButtonGuiStyle))
            {
                ScreenMode = 3;
                audio.Play();
            }
            SetButtonColor(4);
            if (
                GUI.Button(new Rect(Screen.width*0.36f, Screen.height*0.68f, Screen.width*0.3f, Screen.height*0.1f),
                    "Credits", ButtonGuiStyle))
            {
                ScreenMode = 4;
                audio.Play();
            }
            SetButtonColor(5);
            // A click quits at once, while the controller path goes through confirmation page 9
            // first.
            if (GUI.Button(new Rect(Screen.width*0.36f, Screen.height*0.8f, Screen.width*0.3f, Screen.height*0.1f),
                "Exit Game", ButtonGuiStyle)) Application.Quit();
        }
        // Sound and Music are drawn as buttons with 255 so they never highlight. Each value button
        // shows the current level and, on click, moves Off to Low to High to Off, saves the new
        // level and applies it.
        if (ScreenMode == 1)
        {
            SetOptButtonColor(255);
            GUI.Button(new Rect(Screen.width*0.35f, Screen.height*0.3f, Screen.width*0.2f, Screen.height*0.1f), "Sound",
                ButtonGuiStyle);
            SetOptButtonColor(0);
            // Only the branch matching the current level draws its button, so at most one value
            // button is clicked per pass.
            if (SoundLevel == 0)
                if (GUI.Button(
                    new Rect(Screen.width*0.6f, Screen.height*0.3f, Screen.width*0.13f, Screen.height*0.1f),
                    "Off", ButtonGuiStyle))
                {
                    SoundLevel = 1;
                    audio.Play();
                    PlayerPrefs.SetInt("SoundLevel", SoundLevel);
                    ApplySoundLevel();
                }
            if (SoundLevel == 1)
                if (GUI.Button(
                    new Rect(Screen.width*0.6f, Screen.height*0.3f, Screen.width*0.13f, Screen.height*0.1f),
                    "Low", ButtonGuiStyle))
                {
                    SoundLevel = 2;
                    audio.Play();
                    PlayerPrefs.SetInt("SoundLevel", SoundLevel);
                    ApplySoundLevel();
                }
            if (SoundLevel == 2)
                if (GUI.Button(
                    new Rect(Screen.width*0.6f, Screen.height*0.3f, Screen.width*0.13f, Screen.height*0.1f),
                    "High", ButtonGuiStyle))
                {
                    SoundLevel = 0;
                    audio.Play();
                    PlayerPrefs.SetInt("SoundLevel", SoundLevel);
                    ApplySoundLevel();
                }
            SetOptButtonColor(255);
            GUI.Button(new Rect(Screen.width*0.35f, Screen.height*0.42f, Screen.width*0.2f, Screen.height*0.1f),
                "Music", ButtonGuiStyle);
            SetOptButtonColor(1);
            if (MusicLevel == 0)
                if (GUI.Button(
                    new Rect(Screen.width*0.6f, Screen.height*0.42f, Screen.width*0.13f, Screen.height*0.1f),
                    "Off", ButtonGuiStyle))
                {
                    MusicLevel = 1;
                    audio.Play();
                    PlayerPrefs.SetInt("MusicLevel", MusicLevel);
                    ApplySoundLevel();
                }
            if (MusicLevel == 1)
                if (GUI.Button(
                    new Rect(Screen.width*0.6f, Screen.height*0.42f, Screen.width*0.13f, Screen.height*0.1f),
                    "Low", ButtonGuiStyle))
                {
                    MusicLevel = 2;
                    audio.Play();
                    PlayerPrefs.SetInt("MusicLevel", MusicLevel);
                    ApplySoundLevel();
                }
            if (MusicLevel == 2)
                if (GUI.Button(
                    new Rect(Screen.width*0.6f, Screen.height*0.42f, Screen.width*0.13f, Screen.height*0.1f),
                    "High", ButtonGuiStyle))
                {
                    MusicLevel = 0;
                    audio.Play();
                    PlayerPrefs.SetInt("MusicLevel", MusicLevel);
                    ApplySoundLevel();
                }
            SetOptButtonColor(2);
            if (
                GUI.Button(new Rect(Screen.width*0.4f, Screen.height*0.8f, Screen.width*0.2f, Screen.height*0.1f),
                    "Return", ButtonGuiStyle))
            {
                ScreenMode = 0;
                audio.Play();
            }
        }
        // Shows the saved table. Row r sits at 0.3 + 0.1r of the screen height, so rank 0 is at
        // 0.3 and rank 4 at 0.7.
        if (ScreenMode == 2)
        {
            SetOptButtonColor(255);
            {
                int rank = 0;
                while (rank < 5)
                {
                    GUI.Label(
                        new Rect(Screen.width*0.35f, Screen.height*(0.3f + rank*0.1f),
                            Screen.width*0.2f, Screen.height*0.08f), TopNames[rank], ButtonGuiStyle);
                    GUI.Label(
                        new Rect(Screen.width*0.6f, Screen.height*(0.3f + rank*0.1f), Screen.width*0.2f,
                            Screen.height*0.08f), TopScores[rank].ToString(), ButtonGuiStyle);
                    rank++;
                }
            }
            SetOptButtonColor(1);
            if (
                GUI.Button(new Rect(Screen.width*0.4f, Screen.height*0.8f, Screen.width*0.2f, Screen.height*0.08f),
                    "Return", ButtonGuiStyle))
            {
                ScreenMode = 0;
                audio.Play();
            }
        }
        // Help page 3 offers Next and Return on its first page and only "Got it!" on its second.
        // Both exits go back to the main page.
        if (ScreenMode == 3)
        {
            SetOptButtonColor(255);
            DisplayHelp();
            if (HelpPage == 0)
            {
                SetOptButtonColor(0);
                if (
                    GUI.Button(
                        new Rect(Screen.width*0.4f, Screen.height*0.7f, Screen.width*0.2f, Screen.height*0.08f),
                        "Next", ButtonGuiStyle))
                {
                    HelpPage = 1;
                    audio.Play();
                }
                SetOptButtonColor(1);
                if (
                    GUI.Button(
                        new Rect(Screen.width*0.4f, Screen.height*0.8f, Screen.width*0.2f, Screen.height*0.08f),
                        "Return", ButtonGuiStyle))
                {
                    ScreenMode = 0;
                    audio.Play();
                }
            }
            if (HelpPage == 1)
            {
                SetOptButtonColor(1);
                if (GUI.Button(
                    new Rect(Screen.width*0.4f, Screen.height*0.8f, Screen.width*0.2f, Screen.height*0.08f),
                    "Got it!", ButtonGuiStyle))
                {
                    ScreenMode = 0;
                    HelpPage = 0;
                    audio.Play();
                }
            }
        }
        // Credits text, with a Return button as the only control.
        if (ScreenMode == 4)
        {
            SetOptButtonColor(255);
            GUI.Label(new Rect(Screen.width*0.3f, Screen.height*0.2f, Screen.width*0.4f, Screen.height*0.4f),
                "Created by \nJane Doe \n \nPowered by Unity", CreditsStyle);
            SetOptButtonColor(1);
            if (
                GUI.Button(new Rect(Screen.width*0.4f, Screen.height*0.8f, Screen.width*0.2f, Screen.height*0.08f),
                    "Return", ButtonGuiStyle))
            {
                ScreenMode = 0;
                audio.Play();
            }
        }
        // Entry page for a new high score. The return on noupdate keeps the page from drawing
        // after a controller save.
        if (ScreenMode == 5)
        {
            if (noupdate == true) return;
            // i is the rank the new score takes, and j is the row of the name field. Both stay 0
            // when no score is beaten.
            int i = 0;
            int j = 0;
            SetOptButtonColor(255);
            int rank = 0;
            while (rank < 5)
            {
                // The first stored score that the new score beats gives the rank. With scores 500,
                // 400, 300, 200, 100 and a new score of 350, i becomes 2.
                if (CurrentScore > TopScores[rank])
                {
                    i = rank;
                    break;
                }
                rank++;
            }
            GUI.Label(new Rect(Screen.width*0.3f, Screen.height*0.2f, Screen.width*0.2f, Screen.height*0.08f),
                "High score!", ButtonGuiStyle);
            // Rows above i are drawn unchanged. Row i shows the new score, with the name field
            // drawn later at row j.
            for (int slot = 0; slot < 5; slot++)
            {
                if (slot < i)
                {
                    GUI.Label(
                        new Rect(Screen.width*0.35f, Screen.height*(0.3f + slot*0.1f),
                            Screen.width*0.2f, Screen.height*0.08f), TopNames[slot], ButtonGuiStyle);
                    GUI.Label(
                        new Rect(Screen.width*0.6f, Screen.height*(0.3f + slot*0.1f), Screen.width*0.2f,
                            Screen.height*0.08f), TopScores[slot].ToString(), ButtonGuiStyle);
                }
                if (slot == i)
                {
                    j = slot;
                    GUI.Label(
                        new Rect(Screen.width*0.6f, Screen.height*(0.3f + slot*0.1f), Screen.width*0.2f,
                            Screen.height*0.08f), CurrentScore.ToString(), ButtonGuiStyle);
                }
                // At the first row below i, the entries from i down are moved one row lower, and
                // the last one drops off. In the example, pass one copies row 3 (200) into row 4,
                // then row 2 (300) into row 3, giving 500, 400, 300, 300, 200. The break stops the
                // outer loop, because this inner loop draws every row below i. When i is 4 there
                // is no lower row, so nothing moves.
                if (slot > i)
                {
                    rank = 4;
                    while (rank > i)
                    {
                        // Moves only on the first pass. Later passes only redraw the moved rows.
                        if (ScoresReassigned == 0)
                        {
                            TopNames[rank] = TopNames[rank - 1];
                            TopScores[rank] = TopScores[rank - 1];
                        }
                        GUI.Label(
                            new Rect(Screen.width*0.35f, Screen.height*(0.3f + rank*0.1f),
                                Screen.width*0.2f, Screen.height*0.08f), TopNames[rank],
                            ButtonGuiStyle);
                        GUI.Label(
                            new Rect(Screen.width*0.6f, Screen.height*(0.3f + rank*0.1f),
                                Screen.width*0.2f, Screen.height*0.08f),
                            TopScores[rank].ToString(), ButtonGuiStyle);
                        rank--;
                    }
                    ScoresReassigned = 1;
                    break;
                }
            }
            SetOptButtonColor(0);
            // Done writes the score and cleaned name into row i and saves all five rows. An empty
            // name becomes "Someone". Otherwise newlines are removed and the name is trimmed, and
            // a name over 16 characters keeps its first 15, so 17 characters become 15 and 16 are
            // kept. It then restores time, returns to page 0 and disables the menu.
            if (
                GUI.Button(new Rect(Screen.width*0.4f, Screen.height*0.8f, Screen.width*0.2f, Screen.height*0.08f),
                    "Done", ButtonGuiStyle))
            {
                audio.Play();
                for (rank = 0; rank < 5; rank++)
                {
                    if (rank == i)
                    {
                        TopScores[rank] = CurrentScore;
                        if (NewName == string.Empty) TopNames[rank] = "Someone";
                        else
                        {
                            NewName = NewName.Replace("\n", string.Empty);
                            NewName = NewName.Trim();
                            if (NewName.Length > 16) NewName = NewName.Substring(0, 15);
                            TopNames[rank] = NewName;
                        }
                    }
                    PlayerPrefs.SetString("TopName" + rank.ToString(),
                        TopNames[rank]);
                    PlayerPrefs.SetInt("TopScore" + rank.ToString(),
                        TopScores[rank]);
                    Time.timeScale = 1;
                    ScreenMode = 0;
                    enabled = false;
                }
            }
            SetOptButtonColor(255);
            // Gives the text field a control name, "namefield".
            GUI.SetNextControlName("namefield");
            // Newlines and spaces are removed before every redraw, so a typed space is gone on the
            // next pass. The field itself accepts up to 13 characters.
            NewName = NewName.Replace("\n", string.Empty);
            NewName = NewName.Replace(" ", string.Empty);
            NewName = NewName.Trim();
            NewName = GUI.TextField(
                new Rect(Screen.width*0.35f, Screen.height*(0.3f + j*0.1f), Screen.width*0.2f, Screen.height*0.08f),
                NewName, 13, InputStyle);
            // The first pass opens the on-screen keyboard. After that its text replaces the field
            // contents on every pass, cut to 8 characters, so "ABCDEFGHIJ" becomes "ABCDEFGH".
            if (KB == null) KB = TouchScreenKeyboard.Open(string.Empty);
            else NewName = KB.text.Length > 8 ? KB.text.Substring(0, 8) : KB.text;
        }
        // Rate prompt. Rate marks the game as rated, opens the store page and returns to the main
        // page.
        if (ScreenMode == 6)
        {
            GUI.Label(new Rect(Screen.width*0.3f, Screen.height*0.15f, Screen.width*0.4f, Screen.height*0.4f),
                "Please take a moment to help increase the game's visibility by giving it a rating or a comment. Thanks!",
                HelpStyle);
            if (GUI.Button(new Rect(Screen.width*0.3f, Screen.height*0.5f, Screen.width*0.4f, Screen.height*0.1f),
                "Rate!", RateStyle))
            {
                PlayerPrefs.SetInt("Rated", 1);
                Application.OpenURL("market://details?id=com.example.Cyberflow");
                ScreenMode = 0;
            }
            // Subtracts RateDelay from the stored play time. With stored 700 and delay 600 it
            // becomes 100, so the check in a later visit passes only once the stored value exceeds
            // RateDelay again.
            if (GUI.Button(new Rect(Screen.width*0.3f, Screen.height*0.65f, Screen.width*0.4f, Screen.height*0.1f),
                "Remind me later", RateStyle))
            {
                PlayerPrefs.SetFloat("TimePlayed", PlayerPrefs.GetFloat("TimePlayed", 0.0f) - RateDelay);
                ScreenMode = 0;
            }
            // Marks the game as rated without opening the store, which stops the prompt.
            if (
                GUI.Button(new Rect(Screen.width*0.3f, Screen.height*0.8f, Screen.width*0.4f, Screen.height*0.1f),
                    "Don't ask me again", RateStyle))
            {
                PlayerPrefs.SetInt("Rated", 1);
                ScreenMode = 0;
            }
        }
        // Buy prompt. It works like the rate page but has no "Don't ask me again" button, so the
        // player can only buy or postpone.
        if (ScreenMode == 7)
        {
            GUI.Label(new Rect(Screen.width*0.3f, Screen.height*0.15f, Screen.width*0.4f, Screen.height*0.4f),
                "Like the game? Please buy the full version! More levels, more powerups, and you will help me develop more awesome games!",
                HelpStyle);
            if (GUI.Button(new Rect(Screen.width*0.3f, Screen.height*0.55f, Screen.width*0.4f, Screen.height*0.1f),
                "Buy it!", RateStyle))
            {
                PlayerPrefs.SetInt("Rated", 1);
                Application.OpenURL("market://details?id=com.example.Cyberflow");
                ScreenMode = 0;
            }
            if (GUI.Button(new Rect(Screen.width*0.3f, Screen.height*0.75f, Screen.width*0.4f, Screen.height*0.1f),
                "Remind me later", RateStyle))
            {
                PlayerPrefs.SetFloat("TimePlayed", PlayerPrefs.GetFloat("TimePlayed", 0.0f) - RateDelay);
                ScreenMode = 0;
            }
        }
        // Tutorial help uses the same two pages as page 3. Both of its exits also restore time,
        // store "NoTutorial" as 1 and disable the component instead of showing the main page.
        if (ScreenMode == 8)
        {
            DisplayHelp();
            if (HelpPage == 0)
            {
                SetOptButtonColor(0);
                if (
                    GUI.Button(
                        new Rect(Screen.width*0.4f, Screen.height*0.7f, Screen.width*0.2f, Screen.height*0.08f),
                        "Next", ButtonGuiStyle))
                {
                    HelpPage = 1;
                    audio.Play();
                }
                SetOptButtonColor(1);
                if (
                    GUI.Button(
                        new Rect(Screen.width*0.4f, Screen.height*0.8f, Screen.width*0.2f, Screen.height*0.08f),
                        "Return", ButtonGuiStyle))
                {
                    audio.Play();
                    ScreenMode = 0;
                    optionnum = 0;
                    HelpPage = 0;
                    Time.timeScale = 1.0f;
                    PlayerPrefs.SetInt("NoTutorial", 1);
                    enabled = false;
                }
            }
            if (HelpPage == 1)
            {
                SetOptButtonColor(1);
                if (
                    GUI.Button(
                        new Rect(Screen.width*0.4f, Screen.height*0.8f, Screen.width*0.2f, Screen.height*0.08f),
                        "Got it!", ButtonGuiStyle))
                {
                    audio.Play();
                    ScreenMode = 0;
                    optionnum = 0;
                    HelpPage = 0;
                    Time.timeScale = 1.0f;
                    PlayerPrefs.SetInt("NoTutorial", 1);
                    enabled = false;
                }
            }
        }
        // Exit confirmation, opened from the controller or Escape. Yes quits and No returns to the
        // main page.
        if (ScreenMode == 9)
        {
            GUI.Label(new Rect(Screen.width*0.3f, Screen.height*0.3f, Screen.width*0.4f, Screen.height*0.4f),
                "Are you sure you want to exit the game?", CreditsStyle);
            SetOptButtonColor(0);
            if (
                GUI.Button(new Rect(Screen.width*0.4f, Screen.height*0.7f, Screen.width*0.2f, Screen.height*0.08f),
                    "Yes", ButtonGuiStyle))
            {
                ScreenMode = 0;
                audio.Play();
                Application.Quit();
            }
            SetOptButtonColor(1);
            if (GUI.Button(new Rect(Screen.width*0.4f, Screen.height*0.8f, Screen.width*0.2f, Screen.height*0.08f),
                "No", ButtonGuiStyle))
            {
                ScreenMode = 0;
                audio.Play();
            }
        }
    }

    /// <summary>
    /// Runs Start again to reload the table and reset state, then compares the score with each of
    /// the five stored scores. Beating any one shows the entry page at full opacity, enables the
    /// component and pauses time. A tie does not count: against 500, 400, 300, 200, 100 a score of
    /// 100 opens nothing, while 101 opens the page. Beating several ranks just repeats the same
    /// assignments.
    /// </summary>
    public void CheckScore(int highscore)
    {
        Start();
        int rank = 0;
        while (rank < 5)
        {
            if (highscore > TopScores[rank])
            {
                GUI.color = Color.white;
                enabled = true;
                ScreenMode = 5;
                // Clears the shift flag and a controller save's hold on the page, so the table is drawn
                // and shifted again for this new score.
                ScoresReassigned = 0;
                noupdate = false;
                CurrentScore = highscore;
                Time.timeScale = 0;
            }
            rank++;
        }
    }

    /// <summary>
    /// Draws the controller hints along the bottom. The entry page has none. Every other page shows
    /// the A sprite with "Select". The main page in "mainmenu" stops there, and the other pages add
    /// the B sprite with "Resume" on the pause menu's main page or "Back" elsewhere. Both sprites
    /// use 0.06 of the height for both sides, so they stay square.
    /// </summary>
    public void DisplayButtons()
    {
        if (ScreenMode == 5) return;
        GUI.DrawTexture(new Rect(Screen.width*0.3f, Screen.height*0.92f, Screen.height*0.06f, Screen.height*0.06f),
            ASprite);
        GUI.Label(new Rect(Screen.width*0.35f, Screen.height*0.92f, Screen.width*0.1f, Screen.height*0.06f), "Select",
            CreditsStyle);
        if (Application.loadedLevelName == "mainmenu" && ScreenMode == 0) return;
        GUI.DrawTexture(new Rect(Screen.width*0.5f, Screen.height*0.92f, Screen.height*0.06f, Screen.height*0.06f),
            BSprite);
        if (ScreenMode == 0 && Application.loadedLevelName != "mainmenu")
            GUI.Label(
                new Rect(Screen.width*0.55f, Screen.height*0.92f, Screen.width*0.12f, Screen.height*0.06f), "Resume",
                CreditsStyle);
        if (ScreenMode != 0)
            GUI.Label(new Rect(Screen.width*0.55f, Screen.height*0.92f, Screen.width*0.1f, Screen.height*0.06f), "Back",
                CreditsStyle);
    }

    /// <summary>
    /// Polled once per OnGUI pass and ignored once loading has started. A stick position past 0.9
    /// either way counts as one press. Each action pushes lastJoystickInput 0.25 seconds ahead,
    /// which blocks later handlers in the same pass from acting on the same press, for example
    /// backing out of a page that was just opened.
    /// </summary>
    public void UpdateControls()
    {
        if (Loading > 0) return;
        if (ScreenMode == 0)
        {
            if (lastJoystickInput < Time.realtimeSinceStartup)
            {
                // Up lowers the index because buttons are drawn top to bottom. The index wraps, so
                // 0 goes to 5 and 5 goes to 0.
                if (Input.GetAxis("Vertical") > 0.9f)
                {
                    mainbutton--;
                    lastJoystickInput = Time.realtimeSinceStartup + 0.25f;
                }
                if (Input.GetAxis("Vertical") < -0.9f)
                {
                    mainbutton++;
                    lastJoystickInput = Time.realtimeSinceStartup + 0.25f;
                }
                if (mainbutton < 0) mainbutton = 5;
                if (mainbutton > 5) mainbutton = 0;
            }
            // Confirm is the Fire1 axis, joystick button 0 or the enter key.
            if (Input.GetAxis("Fire1") > 0.9f || Input.GetKeyUp(KeyCode.JoystickButton0) || Input.GetKeyUp("enter"))
            {
                if (lastJoystickInput < Time.realtimeSinceStartup)
                {
                    audio.Play();

                    switch (mainbutton)
                    {
                        // Exit opens the confirmation page instead of quitting.
                        case 5:
                            audio.Play();
                            ScreenMode = 9;
                            lastJoystickInput = Time.realtimeSinceStartup + 0.25f;
                            break;
                        // The first button starts the game in the menu scene. Elsewhere it
                        // resumes, the same as the Resume click.
                        case 0:
                            if (Application.loadedLevelName == "mainmenu")
                            {
                                ((LoadingScreen) GameObject.Find("Load").GetComponent(typeof (LoadingScreen)))
                                    .enabled = true;
                                lastJoystickInput = Time.time + 0.25f;
                                audio.Play();
                                GameObject.Find("MusicController").SendMessage("GameStarted");
                                Loading = 1;
                            }
                            else
                            {
                                Time.timeScale = 1;
                                lastJoystickInput = Time.realtimeSinceStartup + 0.25f;
                                ResumeAllSound();
                                enabled = false;
                            }
                            break;
                        // Indexes 1 to 4 equal the page numbers of Options, High Scores, Help and
                        // Credits.
                        default:
                            lastJoystickInput = Time.realtimeSinceStartup + 0.25f;
                            ScreenMode = mainbutton;
                            break;
                    }
                }
            }


            // Escape in the menu scene asks before quitting. In other scenes, Escape on the main
            // page resumes through the branch further down.
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                if (lastJoystickInput < Time.realtimeSinceStartup)
                {
                    if (Application.loadedLevelName == "mainmenu")
                    {
                        audio.Play();
                        ScreenMode = 9;
                        lastJoystickInput = Time.realtimeSinceStartup + 0.25f;
                    }
                }
            }
        }
        // Back on any page except the main, entry and tutorial pages returns to the main page. The
        // entry and tutorial pages handle Escape themselves.
        if (ScreenMode != 0 && ScreenMode != 5 && ScreenMode != 8)
            if (Input.GetKeyUp(KeyCode.Escape) || Input.GetKeyUp(KeyCode.JoystickButton1))
            {
                if (lastJoystickInput < Time.realtimeSinceStartup)
                {
                    lastJoystickInput = Time.realtimeSinceStartup + 0.25f;
                    ScreenMode = 0;
                    audio.Play();
                }
            }

        // On the pause menu's main page, Escape, button 1 or button 11 resumes play.
        if (ScreenMode == 0 && Application.loadedLevelName != "mainmenu")
            if (Input.GetKeyUp(KeyCode.Escape) || Input.GetKeyUp(KeyCode.JoystickButton1) ||
                Input.GetKeyUp(KeyCode.JoystickButton11))
            {
                if (lastJoystickInput < Time.realtimeSinceStartup)
                {
                    Time.timeScale = 1;
                    lastJoystickInput = Time.realtimeSinceStartup + 0.25f;
                    ResumeAllSound();
                    enabled = false;
                }
            }
        // Options rows are Sound (0), Music (1) and Return (2), with wrap. On a level row, left,
        // right or confirm steps the level with wrap, so Sound at 2 plus one becomes 0. The level
        // is applied and saved on every pass where the row is selected and the cooldown has
        // passed, even without a change.
        if (ScreenMode == 1)
        {
            if (lastJoystickInput < Time.realtimeSinceStartup)
            {
                if (Input.GetAxis("Vertical") > 0.9f)
                {
                    optionnum--;
                    lastJoystickInput = Time.realtimeSinceStartup + 0.25f;
                }
                if (Input.GetAxis("Vertical") < -0.9f)
                {
                    optionnum++;
                    lastJoystickInput = Time.realtimeSinceStartup + 0.25f;
                }
                if (optionnum < 0) optionnum = 2;
                if (optionnum > 2) optionnum = 0;

                if (optionnum == 0)
                {
                    if (Input.GetAxis("Horizontal") > 0.9f)
                    {
                        SoundLevel++;
                        lastJoystickInput = Time.realtimeSinceStartup + 0.25f;
                    }
                    if (Input.GetAxis("Horizontal") < -0.9f)
                    {
                        SoundLevel--;
                        lastJoystickInput = Time.realtimeSinceStartup + 0.25f;
                    }
                    if (Input.GetAxis("Fire1") > 0.9f || Input.GetKeyUp(KeyCode.JoystickButton0) ||
                        Input.GetKeyUp("enter"))
                    {
                        SoundLevel++;
                        lastJoystickInput = Time.realtimeSinceStartup + 0.25f;
                    }
                    if (SoundLevel < 0) SoundLevel = 2;
                    if (SoundLevel > 2) SoundLevel = 0;
                    ApplySoundLevel();
                    PlayerPrefs.SetInt("SoundLevel", SoundLevel);
                }

                if (optionnum == 1)
                {
                    if (Input.GetAxis("Horizontal") > 0.9f)
                    {
                        MusicLevel++;
                        lastJoystickInput = Time.realtimeSinceStartup + 0.25f;
                    }
                    if (Input.GetAxis("Horizontal") < -0.9f)
                    {
                        MusicLevel--;
                        lastJoystickInput = Time.realtimeSinceStartup + 0.25f;
                    }
                    if (Input.GetAxis("Fire1") > 0.9f || Input.GetKeyUp(KeyCode.JoystickButton0) ||
                        Input.GetKeyUp("enter"))
                    {
                        MusicLevel++;
                        lastJoystickInput = Time.realtimeSinceStartup + 0.25f;
                    }
                    if (MusicLevel < 0) MusicLevel = 2;
                    if (MusicLevel > 2) MusicLevel = 0;
                    ApplySoundLevel();
                    PlayerPrefs.SetInt("MusicLevel", MusicLevel);
                }

                // The Return row checks GetKeyDown for enter, unlike the other rows, which check
                // GetKeyUp.
                if (optionnum == 2)
                {
                    if (Input.GetAxis("Fire1") > 0.9f || Input.GetKeyUp(KeyCode.JoystickButton0) ||
                        Input.GetKeyDown("enter"))
                    {
                        lastJoystickInput = Time.realtimeSinceStartup + 0.25f;
                        audio.Play();
                        ScreenMode = 0;
                    }
                }
            }
        }

        // On help page 0 the rows are Next (0) and Return (1). On page 1 only "Got it!" exists, so
        // the index is pinned to 1.
        if (ScreenMode == 3)
        {
            if (lastJoystickInput < Time.realtimeSinceStartup)
            {
                if (Input.GetAxis("Vertical") > 0.9f)
                {
                    optionnum--;
                    lastJoystickInput = Time.realtimeSinceStartup + 0.25f;
                }
                if (Input.GetAxis("Vertical") < -0.9f)
                {
                    optionnum++;
                    lastJoystickInput = Time.realtimeSinceStartup + 0.25f;
                }
                if (HelpPage == 0)
                {
                    if (optionnum < 0) optionnum = 1;
                    if (optionnum > 1) optionnum = 0;
                }
                else optionnum = 1;
                if (optionnum == 0)
                {
                    if (Input.GetAxis("Fire1") > 0.9f || Input.GetKeyUp(KeyCode.JoystickButton0) ||
                        Input.GetKeyUp("enter"))
                    {
                        lastJoystickInput = Time.realtimeSinceStartup + 0.25f;
                        audio.Play();
                        HelpPage = 1;
                    }
                }
                if (optionnum == 1)
                {
                    if (Input.GetAxis("Fire1") > 0.9f || Input.GetKeyUp(KeyCode.JoystickButton0) ||
                        Input.GetKeyUp("enter"))
                    {
                        lastJoystickInput = Time.realtimeSinceStartup + 0.25f;
                        audio.Play();
                        ScreenMode = 0;
                        optionnum = 0;
                        HelpPage = 0;
                    }
                }
            }
        }
        // High scores and credits have only a Return button, so the index is forced to 1 after any
        // vertical move. That move only starts the cooldown.
        if (ScreenMode == 2 || ScreenMode == 4)
            if (lastJoystickInput < Time.realtimeSinceStartup)
            {
                if (Input.GetAxis("Vertical") > 0.9f)
                {
                    optionnum--;
                    lastJoystickInput = Time.realtimeSinceStartup + 0.25f;
                }
                if (Input.GetAxis("Vertical") < -0.9f)
                {
                    optionnum++;
                    lastJoystickInput = Time.realtimeSinceStartup + 0.25f;
                }
                optionnum = 1;
                if (Input.GetAxis("Fire1") > 0.9f || Input.GetKeyUp(KeyCode.JoystickButton0) ||
                    Input.GetKeyUp("enter"))

                {
                    lastJoystickInput = Time.realtimeSinceStartup + 0.25f;
                    audio.Play();
                    ScreenMode = 0;
                    optionnum = 0;
                }
            }
        // Controller save for the entry page. Button 0, Escape or button 1 saves the score. The
        // rank is found the same way as in drawing, but names are cut to 8 characters here rather
        // than 15. ScreenMode stays 5 when the component is disabled.
        if (ScreenMode == 5)
        {
            optionnum = 0;
            if (Input.GetKeyUp(KeyCode.JoystickButton0) || Input.GetKeyUp(KeyCode.Escape) ||
                Input.GetKeyUp(KeyCode.JoystickButton1))
            {
                if (lastJoystickInput < Time.realtimeSinceStartup)
                {
                    audio.Play();
                    int i = 0;
                    int rank = 0;
                    while (rank < 5)
                    {
                        if (CurrentScore > TopScores[rank])
                        {
                            i = rank;
                            break;
                        }
                        rank++;
                    }
                    for (int slot = 0; slot < 5; slot++)
                    {
                        if (slot == i)
                        {
                            TopScores[slot] = CurrentScore;
                            if (NewName == string.Empty) TopNames[slot] = "Someone";
                            else
                            {
                                NewName = NewName.Replace("\n", string.Empty);
                                NewName = NewName.Trim();
                                if (NewName.Length > 8) NewName = NewName.Substring(0, 8);
                                TopNames[slot] = NewName;
                            }
                        }
                        PlayerPrefs.SetString("TopName" + slot.ToString(),
                            TopNames[slot]);
                        PlayerPrefs.SetInt("TopScore" + slot.ToString(),
                            TopScores[slot]);
                    }
                    Time.timeScale = 1;
                    lastJoystickInput = Time.realtimeSinceStartup + 0.25f;
                    // Keeps page 5 from drawing until CheckScore opens it for a new score.
                    noupdate = true;
                    enabled = false;
                }
            }
        }
        // On the tutorial page, Escape or button 1 closes it the same way as "Got it!".
        if (ScreenMode == 8)
        {
            if (Input.GetKeyUp(KeyCode.Escape) || Input.GetKeyUp(KeyCode.JoystickButton1))
            {
                if (lastJoystickInput < Time.realtimeSinceStartup)
                {
                    lastJoystickInput = Time.realtimeSinceStartup + 0.25f;
                    audio.Play();
                    ScreenMode = 0;
                    optionnum = 0;
                    HelpPage = 0;
                    Time.timeScale = 1.0f;
                    PlayerPrefs.SetInt("NoTutorial", 1);
                    enabled = false;
                }
            }
            // The row rules match help page 3, except that confirming Return or "Got it!" also
            // restores time and disables the menu.
            if (lastJoystickInput < Time.realtimeSinceStartup)
            {
                if (Input.GetAxis("Vertical") > 0.9f)
                {
                    optionnum--;
                    lastJoystickInput = Time.realtimeSinceStartup + 0.25f;
                }
                if (Input.GetAxis("Vertical") < -0.9f)
                {
                    optionnum++;
                    lastJoystickInput = Time.realtimeSinceStartup + 0.25f;
                }
                if (HelpPage == 0)
                {
                    if (optionnum < 0) optionnum = 1;
                    if (optionnum > 1) optionnum = 0;
                }
                else optionnum = 1;
                if (optionnum == 0)
                {
                    if (Input.GetAxis("Fire1") > 0.9f || Input.GetKeyUp(KeyCode.JoystickButton0) ||
                        Input.GetKeyUp("enter"))
                    {
                        lastJoystickInput = Time.realtimeSinceStartup + 0.25f;
                        audio.Play();
                        HelpPage = 1;
                    }
                }
                if (optionnum == 1)
                {
                    if (Input.GetAxis("Fire1") > 0.9f || Input.GetKeyUp(KeyCode.JoystickButton0) ||
                        Input.GetKeyUp("enter"))
                    {
                        lastJoystickInput = Time.realtimeSinceStartup + 0.25f;
                        audio.Play();
                        ScreenMode = 0;
                        optionnum = 0;
                        HelpPage = 0;
                        Time.timeScale = 1.0f;
                        PlayerPrefs.SetInt("NoTutorial", 1);
                        enabled = false;
                    }
                }
            }
        }
        // Row 0 is Yes and quits. Row 1 is No and returns to the main page.
        if (ScreenMode == 9)
        {
            if (lastJoystickInput < Time.realtimeSinceStartup)
            {
                if (Input.GetAxis("Vertical") > 0.9f)
                {
                    optionnum--;
                    lastJoystickInput = Time.realtimeSinceStartup + 0.25f;
                }
                if (Input.GetAxis("Vertical") < -0.9f)
                {
                    optionnum++;
                    lastJoystickInput = Time.realtimeSinceStartup + 0.25f;
                }
                if (optionnum < 0) optionnum = 1;
                if (optionnum > 1) optionnum = 0;
                if (Input.GetAxis("Fire1") > 0.9f || Input.GetKeyUp(KeyCode.JoystickButton0) ||
                    Input.GetKeyUp("enter"))
                {
                    audio.Play();
                    switch (optionnum)
                    {
                        case 0:
                            lastJoystickInput = Time.realtimeSinceStartup + 0.25f;
                            Application.Quit();
                            break;
                        case 1:
                            ScreenMode = 0;
                            optionnum = 0;
                            lastJoystickInput = Time.realtimeSinceStartup + 0.25f;
                            break;
                    }
                }
            }
        }
    }
}
