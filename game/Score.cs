/*
 * Keeps one run's score, lives, charge bar, turbo, slow-down and lightning bonuses, and draws the
 * in-game HUD, surviving scene loads through DontDestroyOnLoad. Pickups and game events reach it
 * through public methods such as BonusPoints, Slow, AddZap, HandleDeath and LevelComplete, which
 * set flags and zero timers. Update then advances those timers with Time.deltaTime and undoes each
 * effect when it runs out. Level changes go through the LoadingScreen component on the "Load"
 * object, with Loading set to 1 to hide the HUD until FinishedLoading clears it. Pausing, the
 * tutorial and the end screen hand control to the MainMenuGUI on GUIControl and freeze play
 * through Time.timeScale, which also freezes every timer here.
 */
using System;
using UnityEngine;

[Serializable]
public class Score : MonoBehaviour
{
 /// <summary>
 /// Points for the run; BonusPoints adds 9 per call and ResetTurbo adds 50.
 /// </summary>
 public int score;
 public GUIStyle TextStyle;

 public Texture2D BoxSprite;
 public Texture2D LifeSprite;
 public Texture2D LifeSpriteFull;

 public Texture2D OptionsButton;

 public Texture2D ChargeTex;
 /// <summary>
 /// Charge needed to start turbo; DisplayCharge divides by it, so it must be above zero whenever
 /// the HUD is drawn.
 /// </summary>
 public int Maxcharge;
 /// <summary>
 /// 1 while turbo runs, 0 otherwise; while it is 1, BonusPoints adds score but no charge.
 /// </summary>
 public int IsTurbo = 0;
 /// <summary>
 /// Builds up from BonusPoints and drops to zero when turbo ends or on death.
 /// </summary>
 public int charge = 0;
 /// <summary>
 /// Side length in pixels of one charge square; 0 skips drawing the bar entirely.
 /// </summary>
 public int texheight = 0;
 public int scaledcharge = 0;
 public Color chargecol1;
 public Color chargecol2;
 /// <summary>
 /// Seconds of turbo left; set to 10 on entry, counted down in Update, and also drives the pulsing
 /// bar colour.
 /// </summary>
 public float TurboTimer = 0;
 
 public AudioClip endlevelsound;
 public AudioClip powerup1;
 public AudioClip powerup2;
 public AudioClip deathsound; 
 public AudioClip TurboSound;
 
 
 float curspeed = 0;
 /// <summary>
 /// 1 from a level change or respawn until FinishedLoading; while it is 1, OnGUI draws no HUD
 /// during play.
 /// </summary>
 public int Loading = 0;
 /// <summary>
 /// 1 while the 0.75 slow-down is active; Slow checks it so a second pickup only restarts the timer
 /// instead of slowing again.
 /// </summary>
 int slowed = 0;
 /// <summary>
 /// 1 while the lightning enabled by AddZap is active; cleared after 10 seconds in Update, or on
 /// death and level end.
 /// </summary>
 int charged = 0;
 
 /// <summary>
 /// Camera-target speed saved before slowing, put back when the slow-down expires.
 /// </summary>
 float fullspeed = 0;
 float slowtimer = 0;
 float chargetimer = 0;
 public GameObject MainGUIControl;
 public int lives;
 /// <summary>
 /// Seconds Update waits after a death before respawning or returning to the menu.
 /// </summary>
 public float deathdelay = 0;
 public int dead = 0;
 float deathtime = 0;
 /// <summary>
 /// Total play time across sessions, read from PlayerPrefs in Start and written back on level end,
 /// death, TheEnd and quit.
 /// </summary>
 public float TimePlayed = 0;
 /// <summary>
 /// Reset by FinishedLoading; the tutorial opens once this reaches TutorialDelay.
 /// </summary>
 float TimeSinceStart = 0;
 
 public float TutorialDelay = 2.0f;
 public bool TutorialDone = false;

 /// <summary>
 /// Resets the run to three lives, zero score and no turbo.
 /// </summary>
 public void Start()
 {
  score = 0;
  lives = 3;
  Loading = 0;
  
  IsTurbo = 0;
  // Font size scales with screen width; 2000 pixels wide gives 126.95, which the cast truncates to
  // 126.
  TextStyle.fontSize = (int)(0.06347656f * Screen.width);
  // Keeps this object across level loads; a copy brought in by a new scene is removed by
  // DestroyDuplicates, called from OnGUI.
  DontDestroyOnLoad(this);
  dead = 0;
  MainGUIControl = GameObject.Find("GUIControl");
  TimePlayed = PlayerPrefs.GetFloat("TimePlayed", 0);
 }

 public void AddOneLife()
 {
  if (powerup2 != null)
  {
   GameObject.Find("CamTarget").audio.clip = powerup2;
   GameObject.Find("CamTarget").audio.Play();
  }
  // Lives are capped at 5, matching the five icons drawn in OnGUI; at 5 the sound still plays but
  // nothing is added.
  if (lives<5)
   lives += 1;
  
 }

 public void AddFullLife()
 {
  if (powerup1 != null)
  {
   GameObject.Find("CamTarget").audio.clip = powerup1;
   GameObject.Find("CamTarget").audio.Play();
  }
  
  lives = 5;
  
 }

 /// <summary>
 /// A pickup while lightning is active only restarts the 10 second timer; otherwise both lightning
 /// objects, if found, are sent Enable.
 /// </summary>
 public void AddZap()
 {
  GameObject Lightning1 = null;
  GameObject Lightning2 = null;
  
  if (charged == 1)
  {
   chargetimer = 0;
  }
  else
  {
   Lightning1 = GameObject.Find("Lightning1");
   if (Lightning1 != null)
    Lightning1.SendMessage("Enable");
  
   Lightning2 = GameObject.Find("Lightning2");
   if (Lightning2 != null)
    Lightning2.SendMessage("Enable");
   
   charged = 1;
   chargetimer = 0;
  }
 }

 /// <summary>
 /// Divides by the same 0.75 factor that Slow multiplies by, so a grinder at velocity 8 goes to 6
 /// and back to 8. Unlike Slow, it does not touch ProjectileScript objects.
 /// </summary>
 public void UnSlow()
 {
  GrinderScript[] S = FindObjectsOfType(typeof(GrinderScript)) as GrinderScript[];
  foreach (GrinderScript g in S)
  {
   g.velocity = g.velocity / 0.75f;
  }

  MovingLaserScript[] M = FindObjectsOfType(typeof(MovingLaserScript)) as MovingLaserScript[];
  foreach (MovingLaserScript m in M)
  {
   m.velocity = m.velocity / 0.75f;
  }

  TurretScript[] T = FindObjectsOfType(typeof(TurretScript)) as TurretScript[];
  foreach (TurretScript t in T)
  {
   t.projspeed = t.projspeed / 0.75f;
  }

  TurretTripleScript[] TT = FindObjectsOfType(typeof(TurretTripleScript)) as TurretTripleScript[];
  foreach (TurretTripleScript tt in TT)
  {
   tt.projspeed = tt.projspeed / 0.75f;
  }
 }

 /// <summary>
 /// The first call scales the camera target and every grinder, moving laser, turret and projectile
 /// present at that moment by 0.75. Later calls while slowed only reset slowtimer, so the effect
 /// does not stack.
 /// </summary>
 public void Slow()
 {
  if (slowed == 1)
  {
   slowtimer = 0;
  }
  else
  {
   CamTarget Target = GameObject.Find("CamTarget").GetComponent(typeof(CamTarget)) as CamTarget;
   // Without a CamTarget component nothing is slowed and slowed stays 0.
   if (Target == null)
    return;
   
   slowed = 1;
   slowtimer = 0;
   
   fullspeed = Target.speed;
   Target.speed = fullspeed * 0.75f;
   
   GrinderScript[] S = FindObjectsOfType(typeof(GrinderScript)) as GrinderScript[];
   foreach (GrinderScript g in S)
   {
    g.velocity = g.velocity * 0.75f;
   }

   MovingLaserScript[] M = FindObjectsOfType(typeof(MovingLaserScript)) as MovingLaserScript[];
   foreach (MovingLaserScript m in M)
   {
    m.velocity = m.velocity * 0.75f;
   }

   TurretScript[] T = FindObjectsOfType(typeof(TurretScript)) as TurretScript[];
   foreach (TurretScript t in T)
   {
    t.projspeed = t.projspeed * 0.75f;
   }

   TurretTripleScript[] TT = FindObjectsOfType(typeof(TurretTripleScript)) as TurretTripleScript[];
   foreach (TurretTripleScript tt in TT)
   {
    tt.projspeed = tt.projspeed * 0.75f;
   }

   ProjectileScript[] PL = FindObjectsOfType(typeof(ProjectileScript)) as ProjectileScript[];
   foreach (ProjectileScript P in PL)
   {
    P.speed = P.speed * 0.75f;
   }
  
  }
 }

 /// <summary>
 /// Each bonus gives 9 points and, outside turbo, 9 charge toward Maxcharge.
 /// </summary>
 public void BonusPoints()
 {
  score += 9;
  if (IsTurbo == 0)
   charge += 9;
 }

 public void FinishedLoading()
 {
  Loading = 0;
  TimeSinceStart = 0;
 }

 /// <summary>
 /// Saves play time, plays the end sound and sends OnEndGame to both players, then points the
 /// loading screen at NextLevelName and enables it. Loading is set last, so OnGUI stops drawing the
 /// HUD.
 /// </summary>
 public void LevelComplete()
 {
  PlayerPrefs.SetFloat("TimePlayed", TimePlayed);
  
  LoadingScreen L = GameObject.Find("Load").GetComponent(typeof(LoadingScreen)) as LoadingScreen;
  GameObject.Find("CamTarget").audio.clip = endlevelsound;
  GameObject.Find("CamTarget").audio.Play();
  
  GameObject.Find("Player1").SendMessage("OnEndGame");
  GameObject.Find("Player2").SendMessage("OnEndGame");
  charged = 0;
  
  
  // Turning these colliders into triggers stops them from raising solid collisions, such as the
  // one SlowBonus listens for, during the level change.
  if ( ( GameObject.Find("jetL") != null ) && ( GameObject.Find("jetR") != null ) )
  {
   GameObject.Find("jetL").collider.isTrigger = true;
   GameObject.Find("jetR").collider.isTrigger = true;
   GameObject.Find("BeamCollision").collider.isTrigger = true;
  }
  
  L.LoadLevelName = L.NextLevelName;
  L.enabled = true;
  
  GameObject.Find("CamTarget").SendMessage("Stop");
  
  Loading = 1;
 }

 /// <summary>
 /// Each death takes one life, so a run starting at 3 allows four deaths. The fourth makes lives
 /// -1, which sends the score to CheckScore and tells the music controller. The return to the menu
 /// itself waits in Update until deathdelay has passed.
 /// </summary>
 public void HandleDeath()
 {
  PlayerPrefs.SetFloat("TimePlayed", TimePlayed);
  
  dead = 1;
  deathtime = 0;
  
  if (IsTurbo == 1)
   IsTurbo = 0;
  
  // Charge and turbo are lost on death, and the lightning objects are destroyed rather than
  // disabled.
  charge = 0;
  
  GameObject.Find("Camera").SendMessage("Shake");
  GameObject.Find("Player1").SendMessage("OnEndGame");
  GameObject.Find("Player2").SendMessage("OnEndGame");
  
  GameObject.Find("CamTarget").audio.clip = deathsound;
  GameObject.Find("CamTarget").audio.Play();
  
  lives -= 1;
  GameObject Lightning1 = null;
  GameObject Lightning2 = null;
  
  Lightning1 = GameObject.Find("Lightning1");
  if (Lightning1 != null)
   Destroy(Lightning1);
  
  Lightning2 = GameObject.Find("Lightning2");
  if (Lightning2 != null)
   Destroy(Lightning2);
  charged = 0;
  
  TrailRenderer[] lr = null;
  
  lr = FindObjectsOfType(typeof(TrailRenderer)) as TrailRenderer[];
  
  // Disables every TrailRenderer in the scene.
  for(int i=0; i<lr.Length; i += 1)
  {
   lr[i].enabled = false;
  }
  
  
  if (lives<0)
  {
   if (MainGUIControl != null)
    MainGUIControl.SendMessage("CheckScore", score);
   
   GameObject.Find("MusicController").SendMessage("PlayerDied");
  }
 }

 /// <summary>
 /// Looks at the first two Score components Unity returns and destroys the GameObject of whichever
 /// is not this one, so this instance survives.
 /// </summary>
 public void DestroyDuplicates()
 {
  Score s = (FindObjectsOfType(typeof(Score)) as Score[]) [0];
  
  if (s.gameObject != gameObject)
   Destroy(s.gameObject);
  
  s = (FindObjectsOfType(typeof(Score)) as Score[]) [1];
  
  if (s.gameObject != gameObject)
   Destroy(s.gameObject);
 }

 /// <summary>
 /// Ends the run from the end screen: reports the score, saves play time, loads "mainmenu" and
 /// destroys this object so the next run starts with a fresh Score.
 /// </summary>
 public void TheEnd()
 {
  MainGUIControl.SendMessage("CheckScore", score);
  GameObject.Find("MusicController").SendMessage("PlayerDied");
  PlayerPrefs.SetFloat("TimePlayed", TimePlayed);
  
  LoadingScreen L = GameObject.Find("Load").GetComponent(typeof(LoadingScreen)) as LoadingScreen;
  L.LoadLevelName = "mainmenu";
  L.enabled = true;
  
  Destroy(gameObject);
 }

 /// <summary>
 /// Pauses the AudioSource of each named object that is currently playing and sets its priority to
 /// 0; objects not found are skipped. The music controller also receives a Pause message.
 /// </summary>
 public void StopAllSound()
 {
  GameObject SoundObj = null;
  
  SoundObj = GameObject.Find("MusicController");
  if (SoundObj != null)
  {
   SoundObj.SendMessage("Pause");
   if (SoundObj.audio.isPlaying)
   {
    SoundObj.audio.Pause();
    SoundObj.audio.priority = 0;
   }
  }
  
  SoundObj = GameObject.Find("Player1");
  if (SoundObj != null)
  {
   if (SoundObj.audio.isPlaying)
   {
    SoundObj.audio.Pause();
    SoundObj.audio.priority = 0;
   }
  }
  
  SoundObj = GameObject.Find("Player2");
  if (SoundObj != null)
  {
   if (SoundObj.audio.isPlaying)
   {
    SoundObj.audio.Pause();
    SoundObj.audio.priority = 0;
   }
  }
  
  SoundObj = GameObject.Find("CamTarget");
  if (SoundObj != null)
  {
   if (SoundObj.audio.isPlaying)
   {
    SoundObj.audio.Pause();
    SoundObj.audio.priority = 0;
   }
  }
  
  SoundObj = GameObject.Find("Explosion");
  if (SoundObj != null)
  {
   if (SoundObj.audio.isPlaying)
   {
    SoundObj.audio.Pause();
    SoundObj.audio.priority = 0;
   }
  }
  
  SoundObj = GameObject.Find("Explosion1");
  if (SoundObj != null)
  {
   if (SoundObj.audio.isPlaying)
   {
    SoundObj.audio.Pause();
    SoundObj.audio.priority = 0;
   }
  }
  
  SoundObj = GameObject.Find("Explosion2");
  if (SoundObj != null)
  {
   if (SoundObj.audio.isPlaying)
   {
    SoundObj.audio.Pause();
    SoundObj.audio.priority = 0;
   }
  }
  
  SoundObj = GameObject.Find("Explosion3");
  if (SoundObj != null)
  {
   if (SoundObj.audio.isPlaying)
   {
    SoundObj.audio.Pause();
    SoundObj.audio.priority = 0;
   }
  }
  
  SoundObj = GameObject.Find("Explosion4");
  if (SoundObj != null)
  {
   if (SoundObj.audio.isPlaying)
   {
    SoundObj.audio.Pause();
    SoundObj.audio.priority = 0;
   }
  }
  
  SoundObj = GameObject.Find("GUIControl");
  if (SoundObj != null)
  {
   if (SoundObj.audio.isPlaying)
   {
    SoundObj.audio.Pause();
    SoundObj.audio.priority = 0;
   }
  }
 }

 // The engine sends this when the application goes to the background and when it comes back;
 // going away pauses the game as the pause corner does.
 public void OnApplicationPause(bool pause)
 {
  if (pause)
   OnApplicationPaused();
 }

 /// <summary>
 /// Opens the menu and freezes time only when the menu is not already enabled, so pausing while the
 /// menu is up changes nothing.
 /// </summary>
 public void OnApplicationPaused()
 {
  if ((MainGUIControl.GetComponent(typeof(MainMenuGUI)) as MainMenuGUI).enabled == false)
  {
   Time.timeScale = 0;
   StopAllSound();
   (MainGUIControl.GetComponent(typeof(MainMenuGUI)) as MainMenuGUI).enabled = true;
  }
 }

 /// <summary>
 /// TutorialDone is set before the NoTutorial check, so Update stops calling this even when the
 /// player has turned the tutorial off.
 /// </summary>
 public void DisplayTutorial()
 {
  TutorialDone = true;
  if (PlayerPrefs.GetInt("NoTutorial", 0) == 1)
   return;
  
  if ((MainGUIControl.GetComponent(typeof(MainMenuGUI)) as MainMenuGUI).enabled == false)
  {
   Time.timeScale = 0;
   (MainGUIControl.GetComponent(typeof(MainMenuGUI)) as MainMenuGUI).enabled = true;
   MainGUIControl.SendMessage("Tutorial");
  }
 }

 public void ResetTurbo()
 {
  score += 50;
 }

 /// <summary>
 /// Turbo starts here, inside the HUD draw, so it begins only on a frame where OnGUI reaches this
 /// call. The bar fills both screen edges from the bottom, one square per slot. With Screen.height
 /// 1080 and texheight 20 there are 54 slots, and charge 45 of Maxcharge 90 gives 45*54/90 = 27
 /// squares, all in integer division.
 /// </summary>
 public void DisplayCharge()
 {
  if ( (charge >= Maxcharge) && (IsTurbo == 0) )
  {
   IsTurbo = 1;
   TurboTimer = 10.0f;
   GameObject.Find("CamTarget").audio.clip = TurboSound;
   GameObject.Find("CamTarget").audio.Play();
  }
  
  if (texheight == 0)
   return;
  // In turbo each square pulses toward white with TurboTimer, offset by 0.09 per square so the
  // pulse runs up the bar.
  if (IsTurbo == 1)
  {
   scaledcharge = (charge * (Screen.height/texheight)) / Maxcharge;
   for (int i=0;i<scaledcharge;i +=1)
   {
    // A dark translucent copy drawn 2 pixels down and right acts as a drop shadow under each
    // square.
    GUI.color = new Color(0,0,0, 0.4f);
    GUI.DrawTexture(new Rect(2, Screen.height - (i+1)*texheight +2, texheight, texheight), ChargeTex);
    GUI.DrawTexture(new Rect(Screen.width - texheight +2, Screen.height - (i+1)*texheight+2, texheight, texheight), ChargeTex);
    
    // Colour runs from chargecol1 at the bottom slot toward chargecol2 at the top.
    Color scol = chargecol1 + (chargecol2 - chargecol1)*i / (Screen.height/texheight);
    GUI.color = scol + (Color.white - scol) * Mathf.Sin(TurboTimer*5 + i*0.09f);
    
    GUI.DrawTexture(new Rect(0, Screen.height - (i+1)*texheight, texheight, texheight), ChargeTex);
    GUI.DrawTexture(new Rect(Screen.width - texheight, Screen.height - (i+1)*texheight, texheight, texheight), ChargeTex);
    GUI.color = Color.white;
   }
  }
  else
  {
   scaledcharge = (charge * (Screen.height/texheight)) / Maxcharge;
   for (int i=0;i<scaledcharge;i +=1)
   {
    GUI.color = new Color(0,0,0, 0.4f);
    GUI.DrawTexture(new Rect(2, Screen.height - (i+1)*texheight +2, texheight, texheight), ChargeTex);
    GUI.DrawTexture(new Rect(Screen.width - texheight +2, Screen.height - (i+1)*texheight+2, texheight, texheight), ChargeTex);
    
    GUI.color =  chargecol1 + (chargecol2 - chargecol1)*i / (Screen.height/texheight);
    
    GUI.DrawTexture(new Rect(0, Screen.height - (i+1)*texheight, texheight, texheight), ChargeTex);
    GUI.DrawTexture(new Rect(Screen.width - texheight, Screen.height - (i+1)*texheight, texheight, texheight), ChargeTex);
    GUI.color = Color.white;
   }
  }
 }

 /// <summary>
 /// When MainGUIControl is null, as after a scene load, it is looked up again and duplicate Score
 /// objects are removed.
 /// </summary>
 public void OnGUI()
 {
  if (MainGUIControl == null)
  {
   MainGUIControl = GameObject.Find("GUIControl");
   Loading = 0;
   DestroyDuplicates();
  }
  
  // The endgame scene shows only a skip button. Escape or joystick buttons 0 or 1 also skip, with
  // a 0.5 second guard kept in MainMenuGUI.lastJoystickInput so one press is not read twice.
  if (Application.loadedLevelName == "endgame")
  {
   GUI.color = new Color(0,0,0,0.5f);
   GUI.Label(new Rect(Screen.width*0.4f + 2, Screen.height*0.8f+2, Screen.width*0.2f, Screen.height*0.1f), "Press A to skip", TextStyle);
   GUI.color = Color.white;
   if (GUI.Button(new Rect(Screen.width*0.4f, Screen.height*0.8f, Screen.width*0.2f, Screen.height*0.1f), "Press A to skip", TextStyle))
   {
    TheEnd();
   }
   if ((Input.GetKeyDown(KeyCode.Escape)) || (Input.GetKeyUp(KeyCode.JoystickButton0)) || (Input.GetKeyUp(KeyCode.JoystickButton1)))
   {
    if (!((MainMenuGUI)MainGUIControl.GetComponent(typeof(MainMenuGUI))).enabled)
    {
     if (Time.realtimeSinceStartup > ((MainMenuGUI)MainGUIControl.GetComponent(typeof(MainMenuGUI))).lastJoystickInput)
     {
      ((MainMenuGUI)MainGUIControl.GetComponent(typeof(MainMenuGUI))).lastJoystickInput = Time.realtimeSinceStartup + 0.5f;
      TheEnd();
     }
    }
   }
  }
  
  
  else
  {
   if (Loading == 1)
    return;
  
   if (((MainMenuGUI)MainGUIControl.GetComponent(typeof(MainMenuGUI))).enabled)
    return;
  
   GUI.color = new Color(0,0,0,0.5f);
   
   // Pause input freezes time, silences sound and opens the menu on screen mode 0, again behind a
   // 0.5 second input guard.
   if ((Input.GetKeyDown(KeyCode.Escape)) || (Input.GetKeyUp(KeyCode.JoystickButton0)) || (Input.GetKeyUp(KeyCode.JoystickButton11)) || (Input.GetKeyUp(KeyCode.JoystickButton7)))
   {
    if (!((MainMenuGUI)MainGUIControl.GetComponent(typeof(MainMenuGUI))).enabled)
    {
     if (Time.realtimeSinceStartup > ((MainMenuGUI)MainGUIControl.GetComponent(typeof(MainMenuGUI))).lastJoystickInput)
     {
      Time.timeScale = 0;
      StopAllSound();
      ((MainMenuGUI)MainGUIControl.GetComponent(typeof(MainMenuGUI))).enabled = true;
      ((MainMenuGUI)MainGUIControl.GetComponent(typeof(MainMenuGUI))).ScreenMode = 0;
      ((MainMenuGUI)MainGUIControl.GetComponent(typeof(MainMenuGUI))).lastJoystickInput = Time.realtimeSinceStartup + 0.5f;
     }
    }
   }
   
   GUI.color = new Color(0,0,0,0.5f);
   GUI.DrawTexture(new Rect(Screen.width*0.01f+12, Screen.height*0.04f+2, 0.0625f*Screen.width, 0.0625f *Screen.width), BoxSprite);
  
   GUI.color = new Color(1, 1, 1, 1);
   GUI.DrawTexture(new Rect(Screen.width*0.01f+10, Screen.height*0.04f, 0.0625f*Screen.width, 0.0625f *Screen.width), BoxSprite);
  
   GUI.color = new Color(0,0,0,0.5f);
   GUI.Label(new Rect(Screen.width*0.1f+12, Screen.height*0.055f+2, 100, 50), score.ToString(), TextStyle);

   GUI.color = new Color(1, 1, 1, 1);
   GUI.Label(new Rect(Screen.width*0.1f+10, Screen.height*0.055f, 100, 50), score.ToString(), TextStyle);

   DisplayCharge();

   // Five slots are always drawn, the first lives of them full; at 0 lives or below all five show
   // empty.
   for (int i=0;i<5;i+=1)
   {
    if (i < lives)
    {
     GUI.color = new Color(0,0,0,0.5f);
     GUI.DrawTexture(new Rect(Screen.width*(0.425f+i*0.03f)+2, Screen.height*0.05f+2, Screen.width*0.03f, Screen.height*0.06f), LifeSpriteFull);
     
     GUI.color = new Color(1, 1, 1, 1);
     GUI.DrawTexture(new Rect(Screen.width*(0.425f+i*0.03f), Screen.height*0.05f, Screen.width*0.03f, Screen.height*0.06f), LifeSpriteFull);
    }
    else
    {
     GUI.color = new Color(0,0,0,0.5f);
     GUI.DrawTexture(new Rect(Screen.width*(0.425f+i*0.03f)+2, Screen.height*0.05f+2, Screen.width*0.03f, Screen.height*0.06f), LifeSprite);
     
     GUI.color = new Color(1, 1, 1, 1);
     GUI.DrawTexture(new Rect(Screen.width*(0.425f+i*0.03f), Screen.height*0.05f, Screen.width*0.03f, Screen.height*0.06f), LifeSprite);
    }
   } 
  }
 }

 public void OnApplicationQuit()
 {
  PlayerPrefs.SetFloat("TimePlayed", TimePlayed);
 }
 
 /// <summary>
 /// Timers use Time.deltaTime, so they stand still while timeScale is 0 during pause or the
 /// tutorial.
 /// </summary>
 public void Update()
 {
  TimePlayed += Time.deltaTime;
  TimeSinceStart += Time.deltaTime;
  
  if ((TimeSinceStart >= TutorialDelay) && (!TutorialDone))
   DisplayTutorial();
  
  if (dead != 0)
   deathtime += Time.deltaTime;
  if (IsTurbo != 0)
  {
   TurboTimer -= Time.deltaTime;
   if (TurboTimer < 0)
   {
    charge = 0;
    IsTurbo = 0;
   }
  }
  
  // Once the death delay passes, a negative lives count returns to the main menu and destroys this
  // object. Otherwise the loading screen is enabled again with whatever level name it already
  // holds, restarting play.
  if (deathtime > deathdelay)
  {
   if (lives<0)
   {
    LoadingScreen L = GameObject.Find("Load").GetComponent(typeof(LoadingScreen)) as LoadingScreen;
    L.LoadLevelName = "mainmenu";
    L.enabled = true;
    
    Destroy(gameObject);
   }
   if (lives>=0)
   {
    dead = 0;
    deathtime = 0;

    (GameObject.Find("Load").GetComponent(typeof(LoadingScreen)) as LoadingScreen).enabled = true;
    Loading = 1;
    
   }
  }
  
  // Lightning stays for just over 10 seconds of game time, then both objects are sent Disable.
  if (charged == 1)
  {
   if (chargetimer>10)
   {
    charged = 0;
    GameObject lightning1 = null;
    GameObject lightning2 = null;
    
    lightning1 = GameObject.Find("Lightning1");
    if (lightning1 != null)
     lightning1.SendMessage("Disable");
    
    lightning2 = GameObject.Find("Lightning2");
    if (lightning2 != null)
     lightning2.SendMessage("Disable");
    
   }
   else
    chargetimer += Time.deltaTime;
  }
  
  // After just over 10 seconds the slowed objects are sped back up and the camera target gets its
  // saved speed.
  if (slowed == 1)
  {
   CamTarget Target = GameObject.Find("CamTarget").GetComponent(typeof(CamTarget)) as CamTarget;
   if (Target == null)
    return;
   
   if (Loading == 1)
    slowed = 0;
   
   if (dead == 1)
    slowed = 0;
    
   if (slowtimer>10)
   {
    slowed = 0;
    UnSlow();
    Target.speed = fullspeed;
   }
   else
    slowtimer += Time.deltaTime;
  }
 }

 public void Main()
 {
 }
}
