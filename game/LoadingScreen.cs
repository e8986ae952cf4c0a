using System;
using UnityEngine;

[Serializable]
public class LoadingScreen : MonoBehaviour
{
	public float timeDelay;

	private Rect[] SquareStack;

	private int StackCounter;

	private int[,] AllSquares;

	public Vector2 startpos;

	private int[,] AllColors;

	private Rect[,] SquareSizes;

	private int squaresnum;

	public int MaxSquares;

	public Color[] colors;

	public float timeFade;

	public float timeFaded;

	public Texture2D tex;

	public int step;

	public string LoadLevelName;

	public string NextLevelName;

	public string NextLevelString;

	public Vector2 loadingpos;

	public GUIStyle LoadingStyle;

	public GUIStyle CharStyle;

	private float rand;

	public Texture2D bgtex;

	public virtual void Start()
	{
		// Grid arrays are fixed at 1000 by 1000 cells, so screen size divided by step must stay
		// below 1000.
		SquareStack = new Rect[1000];
		AllSquares = (int[,])global::System.Array.CreateInstance(typeof(int), new int[2]
		{
			1000,
			1000
		});
		AllColors = (int[,])global::System.Array.CreateInstance(typeof(int), new int[2]
		{
			1000,
			1000
		});
		SquareSizes = (Rect[,])global::System.Array.CreateInstance(typeof(global::UnityEngine.Rect), new int[2]
		{
			1000,
			1000
		});
		StackCounter = 1;
		// step scales with screen width; e.g. width 1024 gives 12 px cells and fonts of 24 and 12.
		step = (int)(0.01171875 * (double)global::UnityEngine.Screen.width);
		((GUIStyle)LoadingStyle).fontSize = (int)(0.0234375 * (double)global::UnityEngine.Screen.width);
		((GUIStyle)CharStyle).fontSize = (int)(0.01171875 * (double)global::UnityEngine.Screen.width);
		timeFaded = 0f;
		squaresnum = 0;
		rand = 100f;
		loadingpos.x = global::UnityEngine.Random.Range(1f, (float)global::UnityEngine.Screen.width * 0.4f);
		// The loading bar row is picked in grid units, leaving about 50 px of room at the bottom.
		loadingpos.y = global::UnityEngine.Random.Range(1, global::UnityEngine.Screen.height / step - 50 / step);
		startpos.x = global::UnityEngine.Random.Range(step, global::UnityEngine.Screen.width / step - step);
		startpos.y = global::UnityEngine.Random.Range(step, global::UnityEngine.Screen.height / step - step);
		int num = global::UnityEngine.Random.Range(4, step);
		ref Rect reference = ref SquareStack[0];
		// The seed square is centred in the start cell with a random side between 4 and step.
		reference = new Rect(global::UnityEngine.Mathf.Floor((float)((float)startpos.x * (float)step + (float)step * 0.5f - (float)((float)num * 0.5f))), global::UnityEngine.Mathf.Floor((float)((float)startpos.y * (float)step + (float)step * 0.5f - (float)((float)num * 0.5f))), num, num);
		// The flood fill runs completely in Start, bounded by MaxSquares, so drawing later only
		// reads finished arrays.
		while (StackCounter > 0 && squaresnum < MaxSquares)
		{
			FillSquare();
		}
	}

	public virtual void FillSquare()
	{
		Rect rect = SquareStack[StackCounter - 1];
		float num = global::UnityEngine.Mathf.Floor((float)rect.center.x / (float)step);
		float num2 = global::UnityEngine.Mathf.Floor((float)rect.center.y / (float)step);
		// Out-of-range cells fold into cell 0 instead of indexing outside the grid.
		if (num < 0 || num > 1000f)
		{
			num = 0f;
		}
		if (num2 < 0 || num2 > 1000f)
		{
			num2 = 0f;
		}
		// Each call pops one rect; neighbours pushed below are filled by later calls.
		StackCounter--;
		if (AllSquares[(int)num, (int)num2] == 0)
		{
			// rand gates each visit: below 30 the cell is skipped and left unset, so it can be
			// reached again from another side.
			if (rand > 30f)
			{
				int num3;
				// Between 30 and 45 the cell gets a new size and colour; above 45 it keeps the
				// size and colour passed from its neighbour.
				if (rand < 45f)
				{
					num3 = global::UnityEngine.Random.Range(4, step);
					AllColors[(int)num, (int)num2] = (int)global::UnityEngine.Mathf.Floor((float)global::UnityEngine.Random.Range(0, ((Array)colors).Length));
					rect.Set((float)((float)num * (float)step - (float)rect.width * 0.5f), (float)((float)num2 * (float)step - (float)rect.height * 0.5f), global::UnityEngine.Mathf.Floor((float)num3), global::UnityEngine.Mathf.Floor((float)num3));
					AllSquares[(int)num, (int)num2] = 1;
				}
				else
				{
					AllSquares[(int)num, (int)num2] = 1;
				}
				SquareSizes[(int)num, (int)num2].Set(rect.left, rect.top, rect.width, rect.height);
				// Neighbours inherit this cell's colour; edges within one step of the screen
				// border are not expanded.
				if (!(rect.left <= (float)step) && AllSquares[(int)(num - 1f), (int)num2] == 0)
				{
					StackCounter++;
					SquareStack[StackCounter - 1].Set(rect.left - (float)step, rect.top, rect.width, rect.height);
					AllColors[(int)(num - 1f), (int)num2] = AllColors[(int)num, (int)num2];
				}
				if (!(rect.top <= (float)step) && AllSquares[(int)num, (int)(num2 - 1f)] == 0)
				{
					StackCounter++;
					SquareStack[StackCounter - 1].Set(rect.left, rect.top - (float)step, rect.width, rect.height);
					AllColors[(int)num, (int)(num2 - 1f)] = AllColors[(int)num, (int)num2];
				}
				if (!(rect.right >= (float)(global::UnityEngine.Screen.width - step)) && AllSquares[(int)(num + 1f), (int)num2] == 0)
				{
					StackCounter++;
					SquareStack[StackCounter - 1].Set(rect.left + (float)step, rect.top, rect.width, rect.height);
					AllColors[(int)(num + 1f), (int)num2] = AllColors[(int)num, (int)num2];
				}
				if (!(rect.bottom >= (float)(global::UnityEngine.Screen.height - step)) && AllSquares[(int)num, (int)(num2 + 1f)] == 0)
				{
					StackCounter++;
					SquareStack[StackCounter - 1].Set(rect.left, rect.top + (float)step, rect.width, rect.height);
					AllColors[(int)num, (int)(num2 + 1f)] = AllColors[(int)num, (int)num2];
				}
				rand = global::UnityEngine.Random.Range(0, 100);
				squaresnum++;
			}
			else
			{
				rand = global::UnityEngine.Random.Range(0, 100);
			}
		}
	}

	public virtual void Update()
	{
	}

	public virtual void OnGUI()
	{
		char c = default(char);
		// Fades bgtex in over timeFade seconds before drawing the mosaic.
		if (!(timeFaded >= timeFade))
		{
			float num = timeFaded / timeFade;
			Color color = global::UnityEngine.GUI.color;
			float num2;
			color.a = num2 = num;
			Color color2;
			global::UnityEngine.GUI.color = color2 = color;
			global::UnityEngine.GUI.DrawTexture(new global::UnityEngine.Rect(0f, 0f, (float)global::UnityEngine.Screen.width, (float)global::UnityEngine.Screen.height), bgtex);
			timeFaded += global::UnityEngine.Time.deltaTime;
			return;
		}
		global::UnityEngine.GUI.DrawTexture(new global::UnityEngine.Rect(0f, 0f, (float)global::UnityEngine.Screen.width, (float)global::UnityEngine.Screen.height), bgtex);
		for (int i = 0; (float)i < global::UnityEngine.Mathf.Floor((float)(global::UnityEngine.Screen.width / step)); i++)
		{
			for (int j = 0; (float)j < global::UnityEngine.Mathf.Floor((float)(global::UnityEngine.Screen.height / step)); j++)
			{
				if (AllSquares[i, j] != 0)
				{
					global::UnityEngine.GUI.color = colors[AllColors[i, j]];
					// A fresh random glyph is drawn every GUI pass, so the characters flicker.
					c = (char)global::UnityEngine.Random.Range(40, 120);
					((GUIStyle)CharStyle).fontSize = (int)SquareSizes[i, j].height;
					global::UnityEngine.GUI.Label(new global::UnityEngine.Rect((float)i * (float)step + (float)step * 0.5f - SquareSizes[i, j].width * 0.5f, (float)j * (float)step + (float)step * 0.5f - SquareSizes[i, j].height * 0.5f, SquareSizes[i, j].width, SquareSizes[i, j].height), c.ToString(), CharStyle);
				}
			}
		}
		global::UnityEngine.GUI.color = global::UnityEngine.Color.white;
		global::UnityEngine.GUI.DrawTexture(new global::UnityEngine.Rect(0f, (float)loadingpos.y * (float)step, (float)global::UnityEngine.Screen.width, 0.048828125f * (float)global::UnityEngine.Screen.width), bgtex);
		// The level name is only shown when the level being loaded is the one named next.
		if (LoadLevelName == NextLevelName)
		{
			global::UnityEngine.GUI.Label(new global::UnityEngine.Rect((float)loadingpos.x, (float)loadingpos.y * (float)step, 350f, 50f), "Loading " + NextLevelString, LoadingStyle);
		}
		else
		{
			global::UnityEngine.GUI.Label(new global::UnityEngine.Rect((float)loadingpos.x, (float)loadingpos.y * (float)step, 350f, 50f), "Loading", LoadingStyle);
		}
		// LoadLevel is called on every GUI pass after the fade until the scene changes.
		global::UnityEngine.Application.LoadLevel(LoadLevelName);
	}
}
