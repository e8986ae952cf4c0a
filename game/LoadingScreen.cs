/*
 * Shows a loading screen. A background fades in over timeFade seconds, then a grid of random
 * characters is drawn, grown as a flood fill from a random start cell, with a "Loading" banner at
 * a random row. Start sizes the cells from the screen width and runs FillSquare until its stack
 * empties or MaxSquares cells are placed. FillSquare fills the per-cell arrays AllSquares,
 * AllColors and SquareSizes that OnGUI reads. NextLevelString is added to the banner only when
 * LoadLevelName equals NextLevelName.
 */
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
		SquareStack = new Rect[1000];
		AllSquares = new int[1000, 1000];
		AllColors = new int[1000, 1000];
		SquareSizes = new Rect[1000, 1000];
		StackCounter = 1;
		// e.g. a 1024 pixel wide screen gives 12 pixel cells, a 24 point banner font and a 12
		// point character font.
		step = (int)(0.01171875 * Screen.width);
		LoadingStyle.fontSize = (int)(0.0234375 * Screen.width);
		CharStyle.fontSize = (int)(0.01171875 * Screen.width);
		timeFaded = 0f;
		squaresnum = 0;
		rand = 100f;
		loadingpos.x = UnityEngine.Random.Range(1f, Screen.width * 0.4f);
		loadingpos.y = UnityEngine.Random.Range(1, Screen.height / step - 50 / step);
		// startpos is in cells while the seed rect is in pixels, a size by size square centred in
		// that cell; e.g. step 12, startpos (10,5) and size 8 give the rect (122,62,8,8), whose
		// centre maps back to cell (10,5).
		startpos.x = UnityEngine.Random.Range(step, Screen.width / step - step);
		startpos.y = UnityEngine.Random.Range(step, Screen.height / step - step);
		int size = UnityEngine.Random.Range(4, step);
		SquareStack[0] = new Rect(Mathf.Floor(startpos.x * step + step * 0.5f - size * 0.5f), Mathf.Floor(startpos.y * step + step * 0.5f - size * 0.5f), size, size);
		while (StackCounter > 0 && squaresnum < MaxSquares)
		{
			FillSquare();
		}
	}

	public virtual void FillSquare()
	{
		// Pops the top rect and maps its centre to a cell; cells already marked are skipped, which
		// discards duplicate pushes.
		Rect rect = SquareStack[StackCounter - 1];
		float cellx = Mathf.Floor(rect.center.x / step);
		float celly = Mathf.Floor(rect.center.y / step);
		// A cell index below 0 or above 1000 on either axis is redirected to 0 on that axis.
		if (cellx < 0 || cellx > 1000f)
		{
			cellx = 0f;
		}
		if (celly < 0 || celly > 1000f)
		{
			celly = 0f;
		}
		StackCounter--;
		if (AllSquares[(int)cellx, (int)celly] == 0)
		{
			// rand starts at 100, so the seed cell is always placed. After that, a draw of 0..30
			// drops the popped cell unmarked, which leaves holes. A draw of 31..44 gives a new
			// size and colour, and 45..99 keeps the inherited rect and colour.
			if (rand > 30f)
			{
				int size;
				if (rand < 45f)
				{
					size = UnityEngine.Random.Range(4, step);
					AllColors[(int)cellx, (int)celly] = (int)Mathf.Floor(UnityEngine.Random.Range(0, colors.Length));
					rect.Set(cellx * step - rect.width * 0.5f, celly * step - rect.height * 0.5f, Mathf.Floor(size), Mathf.Floor(size));
					AllSquares[(int)cellx, (int)celly] = 1;
				}
				else
				{
					AllSquares[(int)cellx, (int)celly] = 1;
				}
				SquareSizes[(int)cellx, (int)celly].Set(rect.left, rect.top, rect.width, rect.height);
				// Each unmarked neighbour not within one step of the screen edge is pushed as the
				// same rect shifted one step. It inherits this cell's colour in advance, so a
				// colour spreads until a 31..44 draw replaces it.
				if (!(rect.left <= step) && AllSquares[(int)(cellx - 1f), (int)celly] == 0)
				{
					StackCounter++;
					SquareStack[StackCounter - 1].Set(rect.left - step, rect.top, rect.width, rect.height);
					AllColors[(int)(cellx - 1f), (int)celly] = AllColors[(int)cellx, (int)celly];
				}
				if (!(rect.top <= step) && AllSquares[(int)cellx, (int)(celly - 1f)] == 0)
				{
					StackCounter++;
					SquareStack[StackCounter - 1].Set(rect.left, rect.top - step, rect.width, rect.height);
					AllColors[(int)cellx, (int)(celly - 1f)] = AllColors[(int)cellx, (int)celly];
				}
				if (!(rect.right >= Screen.width - step) && AllSquares[(int)(cellx + 1f), (int)celly] == 0)
				{
					StackCounter++;
					SquareStack[StackCounter - 1].Set(rect.left + step, rect.top, rect.width, rect.height);
					AllColors[(int)(cellx + 1f), (int)celly] = AllColors[(int)cellx, (int)celly];
				}
				if (!(rect.bottom >= Screen.height - step) && AllSquares[(int)cellx, (int)(celly + 1f)] == 0)
				{
					StackCounter++;
					SquareStack[StackCounter - 1].Set(rect.left, rect.top + step, rect.width, rect.height);
					AllColors[(int)cellx, (int)(celly + 1f)] = AllColors[(int)cellx, (int)celly];
				}
				rand = UnityEngine.Random.Range(0, 100);
				squaresnum++;
			}
			else
			{
				rand = UnityEngine.Random.Range(0, 100);
			}
		}
	}

	public virtual void Update()
	{
	}

	public virtual void OnGUI()
	{
		char c = default(char);
		// During the fade, alpha rises from 0 to 1 and the grid is not drawn.
		if (!(timeFaded >= timeFade))
		{
			float alpha = timeFaded / timeFade;
			Color color = GUI.color;
			color.a = alpha;
			GUI.color = color;
			GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), bgtex);
			timeFaded += Time.deltaTime;
			return;
		}
		GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), bgtex);
		for (int i = 0; i < Mathf.Floor(Screen.width / step); i++)
		{
			for (int j = 0; j < Mathf.Floor(Screen.height / step); j++)
			{
				if (AllSquares[i, j] != 0)
				{
					GUI.color = colors[AllColors[i, j]];
					// A random character code from 40 to 119 is chosen on every call, so the
					// glyphs keep changing.
					c = (char)UnityEngine.Random.Range(40, 120);
					// The font size follows the cell's stored square height, so resized cells show
					// larger or smaller characters.
					CharStyle.fontSize = (int)SquareSizes[i, j].height;
					GUI.Label(new Rect(i * step + step * 0.5f - SquareSizes[i, j].width * 0.5f, j * step + step * 0.5f - SquareSizes[i, j].height * 0.5f, SquareSizes[i, j].width, SquareSizes[i, j].height), c.ToString(), CharStyle);
				}
			}
		}
		GUI.color = Color.white;
		// The banner band is 0.048828125 of the screen width high, e.g. 50 pixels at 1024.
		GUI.DrawTexture(new Rect(0f, loadingpos.y * step, Screen.width, 0.048828125f * Screen.width), bgtex);
		if (LoadLevelName == NextLevelName)
		{
			GUI.Label(new Rect(loadingpos.x, loadingpos.y * step, 350f, 50f), "Loading " + NextLevelString, LoadingStyle);
		}
		else
		{
			GUI.Label(new Rect(loadingpos.x, loadingpos.y * step, 350f, 50f), "Loading", LoadingStyle);
		}
		// Called on every OnGUI pass once the fade has finished.
		Application.LoadLevel(LoadLevelName);
	}
}
