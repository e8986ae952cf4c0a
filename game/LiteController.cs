/*
 * Persists across scene loads and adjusts scenes as they load. In level8 it points the
 * LoadingScreen on "Load" at the endgame scene with no name suffix. In endgame it cuts the ending
 * text to one page with a 50 second duration. In mainmenu it sets RateDelay 250 and RateMode 7 on
 * MainMenuGUI. The endtextset and mainmenuset flags make those two changes once per instance,
 * while the level8 change repeats every frame in that scene.
 */
using System;
using UnityEngine;

[Serializable]
public class LiteController : MonoBehaviour
{
	private int endgameset;

	private int endtextset;

	private LoadingScreen load;

	private EndgameText endtext;

	private int mainmenuset;

	private MainMenuGUI menu;

	public virtual void Start()
	{
		DestroyDuplicates();
		// Passing the component keeps its game object alive across loads.
		global::UnityEngine.Object.DontDestroyOnLoad(this);
		endgameset = 0;
		endtextset = 0;
		mainmenuset = 0;
	}

	public virtual void DestroyDuplicates()
	{
		// Checks the first and, if present, the second LiteController found, destroying each one's
		// game object unless it is this one; with two copies, the one running Start removes the
		// other, so the newest survives with its flags cleared.
		LiteController liteController = ((LiteController[])(LiteController[])global::UnityEngine.Object.FindObjectsOfType(typeof(LiteController)))[0];
		if (((Component)liteController).gameObject != this.gameObject)
		{
			global::UnityEngine.Object.Destroy(((Component)liteController).gameObject);
		}
		if (((Array)(LiteController[])global::UnityEngine.Object.FindObjectsOfType(typeof(LiteController))).Length > 1)
		{
			liteController = ((LiteController[])(LiteController[])global::UnityEngine.Object.FindObjectsOfType(typeof(LiteController)))[1];
			if (liteController != null)
			{
				if (((Component)liteController).gameObject != this.gameObject)
				{
					global::UnityEngine.Object.Destroy(((Component)liteController).gameObject);
				}
			}
		}
	}

	public virtual void Update()
	{
		if (global::UnityEngine.Application.loadedLevelName == "level8")
		{
			load = (LoadingScreen)global::UnityEngine.GameObject.Find("Load").GetComponent(typeof(LoadingScreen));
			load.NextLevelName = "endgame";
			load.NextLevelString = string.Empty;
			endgameset = 1;
		}
		if (endtextset == 0 && global::UnityEngine.Application.loadedLevelName == "endgame")
		{
			endtext = (EndgameText)global::UnityEngine.GameObject.Find("New Text").GetComponent(typeof(EndgameText));
			endtext.NumPages = 1;
			// Writes into the array EndgameText.Start created, so that Start must already have
			// run; lowering NumPages to 1 leaves any further pages unshown.
			endtext.fulltext[0] = "Thanks for playing Cyberflow! \nIf you enjoyed it, please support \nthe developer and purchase the \nfull version. Or take a moment \nto leave a rating or a comment.";
			endtext.duration = 50f;
			endtextset = 1;
		}
		if (mainmenuset == 0 && global::UnityEngine.Application.loadedLevelName == "mainmenu")
		{
			menu = (MainMenuGUI)global::UnityEngine.GameObject.Find("GUIControl").GetComponent(typeof(MainMenuGUI));
			menu.RateDelay = 250;
			menu.RateMode = 7;
			mainmenuset = 1;
		}
	}
}
