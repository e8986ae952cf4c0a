/*
 * Types a set of text pages onto this object's TextMesh one character at a time, after an initial
 * 25 second wait. Start sizes the page array from NumPages and writes five fixed pages (indices 0
 * to 4) only when NumPages is above 1. Update counts time, adds one character every chardelay
 * seconds, and clears the text and moves to the next page once elapsed passes delay. Separately,
 * once globaltime reaches duration, it sends "TheEnd" to the ScoreGUI object on every frame that
 * object exists.
 */
using System;
using UnityEngine;

[Serializable]
public class EndgameText : MonoBehaviour
{
	public float delay;

	public float chardelay;

	public string[] fulltext;

	public int NumPages;

	public float duration;

	public string ScreenText;

	public float elapsed;

	public int curpage;

	public int charcounter;

	public int started;

	private int stopit;

	private float globaltime;

	private TextMesh TextComp;

	public virtual void Start()
	{
		curpage = 0;
		fulltext = new string[NumPages];
		if (NumPages > 1)
		{
			fulltext[0] = "Accessing Engineer's log: \nAccess granted. \n Project: Hoverbot GT94i \n Description: Maintenance \n and cleaning robot \n Entries: 4";
			fulltext[1] = "Engineer's log. Entry 1 \n The boss is furious. \n We can't possibly release \n the robot at this stage. \n It does so well in the lab \n but is completely unable \n to navigate the real \n landscape with real obstacles. \n Looks like our whole department \n will be shut down.";
			fulltext[2] = "Engineer's log. Entry 2 \n After several sleepless nights \n I think I've found a solution. \n We can install the latest \n version of the AI developed \n by our team into the hoverbot. \n It is still in need of testing \n but it does have an excellent \n navigational ability, which can \n save the hoverbot project.";
			fulltext[3] = "Engineer's log. Entry 3 \n The hoverbot excells at \n navigation, but there are \n observable side effects,\n just as we feared. Some units \n showed signs of spontaneous \n consciousness, which \n manifested itself as curiosity \n and sometimes even \n suicidal tendencies.";
			fulltext[4] = "Engineer's log. Entry 4 \n Thankfully, the bot has \n no way of communication, \n so the users may never even \n notice it is sentient. \n We will advise and enforce \n the immediate destruction \n of the hoverbots that manage \n to communicate or show their \n intelligence.";
		}
		Time.timeScale = 1f;
		started = 0;
	}

	public virtual void Update()
	{
		elapsed += Time.deltaTime;
		globaltime += Time.deltaTime;
		if (GameObject.Find("ScoreGUI") != null)
		{
			if (globaltime >= duration)
			{
				GameObject.Find("ScoreGUI").SendMessage("TheEnd");
			}
		}
		if (started == 0 && elapsed < 25f)
		{
			return;
		}
		if (stopit == 1)
		{
			return;
		}
		// When the 25 seconds have passed, elapsed restarts from zero, so the first character
		// still waits a further chardelay.
		if (started == 0 && elapsed >= 25f)
		{
			started = 1;
			elapsed = 0f;
		}
		// elapsed is reset on each character, so the page check below only fires once delay
		// seconds pass with no new character, after the page is fully typed if delay is at least
		// chardelay; e.g. chardelay 0.05 and delay 3 clear the page 3 seconds after its last
		// character.
		if (elapsed >= chardelay && charcounter < fulltext[curpage].Length)
		{
			elapsed = 0f;
			ScreenText = ScreenText + fulltext[curpage][charcounter].ToString();
			charcounter++;
		}
		if (elapsed > delay)
		{
			ScreenText = string.Empty;
			elapsed = 0f;
			charcounter = 0;
			curpage++;
			// Past the last page, stopit ends all typing; this frame still writes the just-cleared
			// empty text, and later frames return early, so the screen stays blank.
			if (curpage >= NumPages)
			{
				stopit = 1;
				curpage = 0;
			}
		}
		// The TextMesh is fetched again on every frame that gets this far.
		TextComp = gameObject.GetComponent(typeof(TextMesh)) as TextMesh;
		TextComp.text = ScreenText;
	}
}
