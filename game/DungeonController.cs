using System;
using UnityEngine;

[System.Serializable]
public class DungeonController : MonoBehaviour
{
	public GameObject Tile1; //modular tiles, 3 is handled as a bonus
	public GameObject Tile2;
	public GameObject Tile3;
	public GameObject WallN;  //modular static walls in pieces, 2 types of straight wall, the normal 1 and a rare design (2), a corner piece, an inner corner piece, the orientation is determined at level creation
	public GameObject WallN2; //each chunk of the level is 10 units x 8 units (north, east, west edges to north, east, west edges), and for any that are devoid of walls the basic tile is used
	public GameObject WallCornerNE; //when creating walls, we check if we spawn a corner segment (created when 2 sides of a group wall enclose a single tile, as well as marking that group for not generating there) when orienting
	public GameObject WallInCornerNE; //inner corners can't blend with other walls, so they use a specific mesh collider

	public GameObject ObstacleWallN; //obstacle walls are base 1x1x1 obstacles
	public GameObject ObstacleCornerNE; //can spawn in groups of 3 or 4(having the single one and then 1 or all available smaller spots fill, as well of the possibility to create just the 1 block)
	public GameObject ObstacleInCornerNE; //these have similar spawning mechanic to normal walls, only cornerNE can happen, and InCorner never can for obvious reasons

	public GameObject PoolBorderN;
	public GameObject PoolBorderE;
	public GameObject PoolBorderS;
	public GameObject PoolBorderW;
	public GameObject PoolBorderNE;
	public GameObject PoolBorderNW;
	public GameObject PoolBorderSW;
	public GameObject PoolBorderSE;
	public GameObject PoolBorderiNE;
	public GameObject PoolBorderiNW;
	public GameObject PoolBorderiSW;
	public GameObject PoolBorderiSE;
	public GameObject Portal;
	public GameObject Crate; //just crates

	public GameObject BonusCrate1; //bonus crates can spawn depending on a level of roulette
	public GameObject BonusCrate2;
	public GameObject BonusCrate3;
	public GameObject BonusCrate4;
	public GameObject BonusCrate5;

	public GameObject MovingObstacle;
	public GameObject MovingObstacle2;
	public int NumMovers;
	public int CrateCount; //amount of crates

	public GameObject PoolCell; //an entry of a basic pool cell, which is usually a default plane

	public int Width; //width of a level in dungeon cells
	public int Height; //height of a level in dungeon cells
	public float CellWidth; //width of a dungeon cell
	public float CellHeight; //height of a dungeon cell
	public float WallChance; //... unused by now
	public int NumObstacles; //amount of obstacles on the level
	public int NumPools; //amount of pools on the level
	public float WallThickness; //thickness of walls, not to be confused with cell dimensions

	int northborder;
	Vector2 startpos; //starting position of the upper left corner of a level grid, where 0 is the upper left corner of a map

	int[,] AllCells;
	Cell[] CellStack; //creation stack for every stage of the level creation
	int StackCount; //the stack counter

	/// <summary>
	/// Stage order matters. Walls run first and fill AllCells, so obstacle and pool placement only
	/// accept 8x8 windows that are still 0 and keep clear of walls. The floor pass runs last so it
	/// fills only what remains 0 and can read northborder for portals.
	/// </summary>
	public virtual void Start () //start the entire creation chain
	{
		InitDungeon(); //first initialize variables
		StackLoop(1); //then create walls
		for(var i = 0; i < NumObstacles; i++) //then obstacles
			CreateObstacle();
		for(var i = 0; i < NumPools; i++) //and pools
			CreatePool();
		//there are several reasons the walls are created first -
		//walls are easier to create intersections with
		//obstacles are better finding the walls to attach to
		//pools can create patterns similar to the walls and so find themselves worked around easier
		CellStack[0].SetPos((int)Mathf.Floor(Width * 0.5f), 1); //set starting position for a creation chain
		CellStack[0].ResetInvalids();
		CellStack[0].type = 0; //reset a stack to 0
		StackCount = 1;
		StackLoop(4); //create the main tileset around walls, obstacles and pools
		SpawnMovers();
		ThrowCrates();
	}

	/// <summary>
	/// Sets up the grid and the seed for the wall stage. AllCells is fixed at 1000 by 1000, so
	/// Width and Height must stay at or below 998, because neighbour reads go one past the outer
	/// edge. CellStack holds 100000 entries and overflows if more pushes are pending at once.
	/// </summary>
	public virtual void InitDungeon() //zero a map
	{
		Cell newcell = new Cell(0,0);
		AllCells = new int[1000, 1000]; //reset the cells cache
		CellStack = new Cell[100000]; //reset the cell stack
		northborder = 0; //zero the maximum north of an entire level

		// startpos.x moves the grid left by half the width so the centre column sits on the
		// object's x. For Width 20 and CellWidth 4, column 10 lands on transform x.
		startpos.x = transform.position.x - CellWidth * Mathf.Floor(Width * 0.5f); //starting position is based of the map object
		startpos.y = transform.position.z;

		//first cell needs to be invalid for a start piece
		newcell.SetPos((int)Mathf.Floor(Width * 0.5f), 0); //to spawn portal
		newcell.SetNeighborInvalid(1);
		newcell.SetNeighborInvalid(2); //and then spawn floor across the map when everything else is done
		CellStack[0] = newcell; //initiate the first cell (top south)
		StackCount = 1;
	}

	/// <summary>
	/// Places a portal only on a still-empty cell and marks it 18, so a cell reached twice by the
	/// flood fill gets one portal. Cells already holding floor, walls or pools are skipped, so
	/// portals appear only in open gaps of the northern band.
	/// </summary>
	public virtual void SpawnPortal(int posx, int posy) //spawn a portal object
	{
		if (AllCells[posx, posy] != 0) //a cell needs to be empty for spawn
			return;
		AllCells[posx, posy] = 18; //mark it for no spawn
		GameObject tempcell = null;
		Component tempbody = null;
		Component boxcollider = null;
		BoxCollider tempboxcollider = null;

		tempcell = (GameObject)Instantiate(Portal); //same as wall spawning
		// The very high mass and drag with gravity off keep the non-kinematic portal body from
		// being moved by collisions.
		tempcell.layer = 11;
		tempbody = tempcell.AddComponent(typeof(Rigidbody));
		((Rigidbody)tempbody).useGravity = false;
		((Rigidbody)tempbody).isKinematic = false;
		((Rigidbody)tempbody).mass = 100000;
		((Rigidbody)tempbody).drag = 100000;
		((Rigidbody)tempbody).angularDrag = 100000;
		boxcollider = tempcell.AddComponent(typeof(BoxCollider));
		tempboxcollider = boxcollider as BoxCollider;
		tempboxcollider.center = new Vector3(0, tempboxcollider.center.y, tempboxcollider.center.z);
		tempboxcollider.center = new Vector3(tempboxcollider.center.x, tempboxcollider.center.y, 0);
		tempboxcollider.size = new Vector3(CellWidth, tempboxcollider.size.y, tempboxcollider.size.z);
		tempboxcollider.size = new Vector3(tempboxcollider.size.x, CellHeight, tempboxcollider.size.z);
		tempboxcollider.size = new Vector3(tempboxcollider.size.x, tempboxcollider.size.y, 10);
		tempcell.transform.position = new Vector3(startpos.x + posx * CellWidth, tempcell.transform.position.y, tempcell.transform.position.z);
		tempcell.transform.position = new Vector3(tempcell.transform.position.x, tempcell.transform.position.y, startpos.y + posy * CellHeight);
		tempcell.transform.position = new Vector3(tempcell.transform.position.x, 0, tempcell.transform.position.z);
	}

	/// <summary>
	/// Drops CrateCount crates on floor cells, value 1, from row 12 upward. Each crate gets 10
	/// random tries and is skipped when none lands on floor, so the real count can be lower.
	/// </summary>
	public virtual void ThrowCrates() //spawn crates
	{
		Vector2 tempspot = new Vector2();
		int goodspace;
		int tries;
		GameObject tempcell = null;
		Component tempbody = null;
		Component boxcollider = null;
		BoxCollider tempboxcollider = null;
		MeshFilter meshfilt = null;
		for(var i = 0; i < CrateCount;i++)
		{
			//generate a random position and check for being an empty cell (on the floor)
			goodspace = 0;
			tries = 0;
			while (goodspace == 0 && tries < 10) //the amount of tries (hopefully won't be exceeded)
			{
				tries++;
				tempspot.x = UnityEngine.Random.Range(1, Width - 1);
				tempspot.y = UnityEngine.Random.Range(12, Height - 1);
				if (AllCells[(int)tempspot.x, (int)tempspot.y] == 1) //for unrealistic configurations, ditching the entire crate spawning is a better choice
					goodspace = 1;
			}

			if (goodspace == 1)
			{
				// Range(1, 100) gives 1..99, so bonus slot 1 covers 9 values, slot 2 and 3 cover 5
				// each and slots 4 and 5 cover 2 each. A null bonus prefab falls through to a plain
				// crate.
				int rolls = UnityEngine.Random.Range(1, 100); //the level of roulette randomization
				if (rolls < 10 && BonusCrate1 != null) //if less than 10, spawn the first crate
				{
					tempcell = (GameObject)Instantiate(BonusCrate1);
					// Layer 13 on the prefab is kept; every other crate goes to layer 10.
					if (BonusCrate1.layer != 13) //unless it belongs to explosions!
						tempcell.layer = 10;
				}
				else if (rolls >= 10 && rolls < 15 && BonusCrate2 != null)
				{
					tempcell = (GameObject)Instantiate(BonusCrate2);
					if (BonusCrate2.layer != 13)
						tempcell.layer = 10;
				}
				else if (rolls >= 15 && rolls < 20 && BonusCrate3 != null)
				{
					tempcell = (GameObject)Instantiate(BonusCrate3);
					if (BonusCrate3.layer != 13)
						tempcell.layer = 10;
				}
				else if (rolls >= 20 && rolls < 22 && BonusCrate4 != null)
				{
					tempcell = (GameObject)Instantiate(BonusCrate4);
					if (BonusCrate4.layer != 13)
						tempcell.layer = 10;
				}
				else if (rolls >= 22 && rolls < 24 && BonusCrate5 != null)
				{
					tempcell = (GameObject)Instantiate(BonusCrate5);
					if (BonusCrate5.layer != 13)
						tempcell.layer = 10;
				}
				else
				{
					tempcell = (GameObject)Instantiate(Crate);
					tempcell.layer = 10;
				}
				tempbody = tempcell.AddComponent(typeof(Rigidbody)); //set-up basic collisions (same as in case with obstacles)
				((Rigidbody)tempbody).useGravity = true;
				((Rigidbody)tempbody).isKinematic = false;
				((Rigidbody)tempbody).mass = 1;
				boxcollider = tempcell.AddComponent(typeof(BoxCollider));
				tempboxcollider = boxcollider as BoxCollider;
				tempboxcollider.center = new Vector3(0, tempboxcollider.center.y, tempboxcollider.center.z);
				tempboxcollider.center = new Vector3(tempboxcollider.center.x, 0, tempboxcollider.center.z);
				tempboxcollider.center = new Vector3(tempboxcollider.center.x, tempboxcollider.center.y, 1);
				tempboxcollider.size = new Vector3(2, tempboxcollider.size.y, tempboxcollider.size.z);
				tempboxcollider.size = new Vector3(tempboxcollider.size.x, 2, tempboxcollider.size.z);
				tempboxcollider.size = new Vector3(tempboxcollider.size.x, tempboxcollider.size.y, 2);
				var tempscale = UnityEngine.Random.Range(0.7f, 1.5f);
				tempcell.transform.position = new Vector3(startpos.x + tempspot.x * CellWidth + UnityEngine.Random.Range(-CellWidth * 0.5f, CellWidth * 0.5f), tempcell.transform.position.y, tempcell.transform.position.z); //position them at a random point of a cell
				tempcell.transform.position = new Vector3(tempcell.transform.position.x, tempcell.transform.position.y, startpos.y + tempspot.y * CellHeight + UnityEngine.Random.Range(-CellHeight * 0.5f, CellHeight * 0.5f));
				tempcell.transform.RotateAroundLocal(new Vector3(0, 1, 0), UnityEngine.Random.Range(0, 3.1415f)); //rotate them a little
				tempcell.transform.localScale = Vector3.Scale(tempcell.transform.localScale, new Vector3(tempscale, tempscale, tempscale)); //randomize their scale
				// Spawned at height 3 with gravity on, so crates fall onto the floor.
				tempcell.transform.position = new Vector3(tempcell.transform.position.x, 3, tempcell.transform.position.z);
			}
		}
	}

	/// <summary>
	/// Places NumMovers of each hazard type, each on a random block of 2..14 by 2..14 cells that
	/// must consist only of floor (1), pool (16) or pool border (17). Up to 50 tries are made per
	/// hazard and a failed search skips that one. The block can extend up to 13 cells past Width or
	/// Height; AllCells has room for that, and those cells are 0, so such blocks are rejected.
	/// </summary>
	public virtual void SpawnMovers() //spawn enemies
	{
		int spawned, tries, randx = 0, randy = 0, randw = 0, randh = 0;
		if (MovingObstacle != null)
		{
			for (var i = 0; i < NumMovers; i++)
			{
				spawned = 0;
				tries = 0;

				while (spawned == 0 && tries < 50) //try to locate a spawn location
				{
					tries++;
					randx = UnityEngine.Random.Range(1, Width - 1);
					randy = UnityEngine.Random.Range(12, Height - 1);
					randw = UnityEngine.Random.Range(2, 15);
					randh = UnityEngine.Random.Range(2, 15);
					spawned = 1;
					for (var tx = 0; tx < randw; tx++)
					{
						if (spawned == 0)
							break;
						for (var ty = 0; ty < randh; ty++)
						{
							if (AllCells[randx + tx, randy + ty] != 1 && AllCells[randx + tx, randy + ty] != 16 && AllCells[randx + tx, randy + ty] != 17)
							{
								spawned = 0;
								break;
							}
						}
					}
				}

				if (spawned == 1)
				{
					var moversf = (GameObject)Instantiate(MovingObstacle);
					// A GrinderScript receives the block's opposite corners as its travel range
					// and goes to layer 16. Without the script the object is only placed at the
					// block origin on the prefab's layer.
					var otherme = moversf.GetComponent(typeof(GrinderScript)) as GrinderScript;
					if (otherme != null)
					{
						otherme.startpos.x = startpos.x + randx * CellWidth;
						otherme.startpos.y = startpos.y + randy * CellHeight;
						otherme.endpos.x = startpos.x + randx * CellWidth + randw * CellWidth;
						otherme.endpos.y = startpos.y + randy * CellHeight + randh * CellHeight;
						moversf.layer = 16;
					}
					else
					{
						moversf.layer = MovingObstacle.layer;
						moversf.transform.position = new Vector3(startpos.x + randx * CellWidth, moversf.transform.position.y, moversf.transform.position.z);
						moversf.transform.position = new Vector3(moversf.transform.position.x, moversf.transform.position.y, startpos.y + randy * CellHeight);
					}
				}
			}
		}
		if (MovingObstacle2 != null) //same for the other type of enemies
		{
			GameObject moversf = null;
			MovingLaserScript otherme = null;
			for (var i = 0; i < NumMovers; i++)
			{
				spawned = 0;
				tries = 0;
				while (spawned == 0 && tries < 50)
				{
					tries++;
					randx = UnityEngine.Random.Range(1, Width - 1);
					randy = UnityEngine.Random.Range(7, Height - 1); //they appear noticeably earlier not to get stuck before a base portal
					randw = UnityEngine.Random.Range(2, 15);
					randh = UnityEngine.Random.Range(2, 15);
					spawned = 1;
					for (var tx = 0; tx < randw; tx++)
					{
						if (spawned == 0)
							break;
						for (var ty = 0; ty < randh; ty++)
						{
							if (AllCells[randx + tx, randy + ty] != 1 && AllCells[randx + tx, randy + ty] != 16 && AllCells[randx + tx, randy + ty] != 17)
							{
								spawned = 0;
								break;
							}
						}
					}
				}

				if (spawned == 1)
				{
					moversf = (GameObject)Instantiate(MovingObstacle2);
					otherme = moversf.GetComponent(typeof(MovingLaserScript)) as MovingLaserScript;
					if (otherme != null)
					{
						otherme.startpos.x = startpos.x + randx * CellWidth;
						otherme.startpos.y = startpos.y + randy * CellHeight;
						otherme.endpos.x = startpos.x + randx * CellWidth + randw * CellWidth;
						otherme.endpos.y = startpos.y + randy * CellHeight + randh * CellHeight;
						moversf.layer = MovingObstacle2.layer;
					}
					else
					{
						moversf.layer = MovingObstacle2.layer;
						moversf.transform.position = new Vector3(startpos.x + randx * CellWidth, moversf.transform.position.y, moversf.transform.position.z);
						moversf.transform.position = new Vector3(moversf.transform.position.x, moversf.transform.position.y, startpos.y + randy * CellHeight);
					}
				}
			}
		}
		//there is no reason for non-instantiated objects to remain on the scene
		if (MovingObstacle != null)
			Destroy(MovingObstacle);
		if (MovingObstacle2 != null)
			Destroy(MovingObstacle2);
	}

	/// <summary>
	/// Spawns a floor tile only on an empty cell and marks it 1. The roll is 0..99: 50 percent
	/// Tile1, 45 percent Tile2 and 5 percent Tile3, falling back to Tile1 when a variant is unset.
	/// </summary>
	public virtual void MakeFloorCell(Cell CurCell) //generate a floor
	{
		GameObject tempcell = null;
		MeshFilter meshfilt = null;
		MeshFilter tempmesh = null;
		int roll = UnityEngine.Random.Range(0,100);
		if (AllCells[CurCell.xpos, CurCell.ypos] != 0) //this is the only place where this check is mandatory (since pools and obstacles get appended to the stack later to spare map space usage during wall creation)
			return;
		AllCells[CurCell.xpos, CurCell.ypos] = 1; //mark the cell as floor

		if (roll < 50) //decide of a floor tile
			tempcell = (GameObject)Instantiate(Tile1);
		if (roll >= 50 && roll < 95)
			if (Tile2 != null) 
				tempcell = (GameObject)Instantiate(Tile2);
			else
				tempcell = (GameObject)Instantiate(Tile1);
		if (roll >= 95)
			if (Tile3 != null) 
				tempcell = (GameObject)Instantiate(Tile3);
			else
				tempcell = (GameObject)Instantiate(Tile1);

		tempcell.transform.position = new Vector3(startpos.x + CurCell.xpos * CellWidth, tempcell.transform.position.y, tempcell.transform.position.z); //floors don't rotate, so there is no point in a child position offset
		tempcell.transform.position = new Vector3(tempcell.transform.position.x, tempcell.transform.position.y, startpos.y + CurCell.ypos * CellHeight);
		tempcell.transform.position = new Vector3(tempcell.transform.position.x, 0, tempcell.transform.position.z); //in case prefab height is not zero
	}

	/// <summary>
	/// The obstacle cell first gets a floor, so AllCells becomes 1 before NewObstacleWall
	/// overwrites it with 15. Orientation 0..3 maps to rotations of about pi, -pi/2, 0 and pi/2
	/// radians around Y.
	/// </summary>
	public virtual void MakeObstacleWall(Cell CurCell, int Orientation, int CornerType) //spawn an obstacle
	{
		GameObject tempcell = null;
		Component tempbody = null;
		Component tempmesh = null;
		Component boxcollider = null;
		BoxCollider tempboxcollider;
		MeshCollider tempmeshcollider;
		MeshFilter meshfilt;
		CurCell.SetType(0); //invalidate a cell for walls
		MakeFloorCell(CurCell); //create a floor cell
		if (CornerType == 0) //walls and corners are building an obstacle the same way as walls and corners are spawning
		{ //except obstacles can consist out of 4 and more objects
			tempcell = (GameObject)Instantiate(ObstacleWallN);
			tempcell.layer = 8;
			if (Orientation == 0)
				tempcell.transform.RotateAroundLocal(new Vector3(0, 1, 0), 3.1415f);

			if (Orientation == 1)
				tempcell.transform.RotateAroundLocal(new Vector3(0, 1, 0), -1.570f);

			if (Orientation == 2)
				tempcell.transform.RotateAroundLocal(new Vector3(0, 1, 0), 0);

			if (Orientation == 3)
				tempcell.transform.RotateAroundLocal(new Vector3(0, 1, 0), 1.570f);
		}
		if (CornerType == 1)
		{
			tempcell = (GameObject)Instantiate(ObstacleCornerNE);
			tempcell.layer = 8;
			if (Orientation == 0)
				tempcell.transform.RotateAroundLocal(new Vector3(0, 1, 0), 3.1415f);

			if (Orientation == 1)
				tempcell.transform.RotateAroundLocal(new Vector3(0, 1, 0), -1.570f);

			if (Orientation == 2)
				tempcell.transform.RotateAroundLocal(new Vector3(0, 1, 0), 0);

			if (Orientation == 3)
				tempcell.transform.RotateAroundLocal(new Vector3(0, 1, 0), 1.570f);
		} //we don't bother setting mass or static sets since obstacles can substitute walls
		// Only inner corners get a heavy body and a mesh collider built from a copy of their mesh.
		if (CornerType == 2)
		{
			tempcell = (GameObject)Instantiate(ObstacleInCornerNE);
			tempcell.layer = 8;
			tempbody = tempcell.AddComponent(typeof(Rigidbody));
			((Rigidbody)tempbody).useGravity = false;
			((Rigidbody)tempbody).isKinematic = false;
			((Rigidbody)tempbody).mass = 100000;
			((Rigidbody)tempbody).angularDrag = 100000;
			((Rigidbody)tempbody).drag = 100000;
			tempmesh = tempcell.AddComponent(typeof(MeshCollider));
			tempmeshcollider = tempmesh as MeshCollider;
			meshfilt = tempcell.GetComponent(typeof(MeshFilter)) as MeshFilter;
			if (meshfilt != null)
				tempmeshcollider.sharedMesh = (Mesh)Instantiate(meshfilt.sharedMesh);
			if (Orientation == 0)
				tempcell.transform.RotateAroundLocal(new Vector3(0, 1, 0), 3.1415f);

			if (Orientation == 1)
				tempcell.transform.RotateAroundLocal(new Vector3(0, 1, 0), -1.570f);

			if (Orientation == 2)
				tempcell.transform.RotateAroundLocal(new Vector3(0, 1, 0), 0);

			if (Orientation == 3)
				tempcell.transform.RotateAroundLocal(new Vector3(0, 1, 0), 1.570f);
		}

		tempcell.transform.position = new Vector3(startpos.x + CurCell.xpos * CellWidth, tempcell.transform.position.y, tempcell.transform.position.z); //we don't rotate a child
		tempcell.transform.position = new Vector3(tempcell.transform.position.x, tempcell.transform.position.y, startpos.y + CurCell.ypos * CellHeight);
		tempcell.transform.position = new Vector3(tempcell.transform.position.x, 0, tempcell.transform.position.z);
	}

	public virtual void MakePoolBase(int xpos, int ypos) //generate a pool cell
	{
		GameObject tempcell = null;
		tempcell = (GameObject)Instantiate(PoolCell); //the most simple process
		tempcell.transform.position = new Vector3(startpos.x + xpos * CellWidth, tempcell.transform.position.y, tempcell.transform.position.z);
		tempcell.transform.position = new Vector3(tempcell.transform.position.x, tempcell.transform.position.y, startpos.y + ypos * CellHeight);
		tempcell.transform.position = new Vector3(tempcell.transform.position.x, 0, tempcell.transform.position.z);
	}

	/// <summary>
	/// Does nothing on a filled cell. Otherwise it spawns the border matching orientation and
	/// corner type and marks the cell 17, which later stages treat as walkable for hazards.
	/// CornerType 1 orders orientations NE, SE, SW, NW. Any orientation or corner type outside 0..3
	/// and 0..2 leaves tempcell null.
	/// </summary>
	public virtual void MakePoolBorder(Cell CurCell, int Orientation, int CornerType) //generate a pool border
	{ //the process is the same as with walls
		GameObject tempcell = null;
		if (AllCells[CurCell.xpos, CurCell.ypos] != 0)
			return;
		if (CornerType == 0)
		{
			if (Orientation == 0)
				tempcell = (GameObject)Instantiate(PoolBorderN);
			if (Orientation == 1)
				tempcell = (GameObject)Instantiate(PoolBorderE);
			if (Orientation == 2)
				tempcell = (GameObject)Instantiate(PoolBorderS);
			if (Orientation == 3)
				tempcell = (GameObject)Instantiate(PoolBorderW);
		}
		if (CornerType == 1) //ugly as hell, tbh... there are better ways to do that, but to find one the same time as to put away the absolute majority of effort in making sure everything works
		{ //and the old method works, is just not worth it
			if (Orientation == 0)
				tempcell = (GameObject)Instantiate(PoolBorderNE);
			if (Orientation == 1)
				tempcell = (GameObject)Instantiate(PoolBorderSE);
			if (Orientation == 2)
				tempcell = (GameObject)Instantiate(PoolBorderSW);
			if (Orientation == 3)
				tempcell = (GameObject)Instantiate(PoolBorderNW);
		}
		if (CornerType == 2)
		{
			if (Orientation == 0)
				tempcell = (GameObject)Instantiate(PoolBorderiNE);
			if (Orientation == 1)
				tempcell = (GameObject)Instantiate(PoolBorderiSE);
			if (Orientation == 2)
				tempcell = (GameObject)Instantiate(PoolBorderiSW);
			if (Orientation == 3)
				tempcell = (GameObject)Instantiate(PoolBorderiNW);
		}
		tempcell.transform.position = new Vector3(startpos.x + CurCell.xpos * CellWidth, tempcell.transform.position.y, tempcell.transform.position.z);
		tempcell.transform.position = new Vector3(tempcell.transform.position.x, tempcell.transform.position.y, startpos.y + CurCell.ypos * CellHeight);
		tempcell.transform.position = new Vector3(tempcell.transform.position.x, 0, tempcell.transform.position.z);
		AllCells[CurCell.xpos, CurCell.ypos] = 17; //mark this cell as a border
	}

	/// <summary>
	/// Picks a centre whose 8x8 window, offsets -4..+3, is all empty, up to 50 tries; otherwise no
	/// obstacle is made. The y range starts at 15 to keep obstacles off the start area.
	/// </summary>
	public virtual void CreateObstacle() //create and randomize an obstacle
	{
		int posx = 0;
		int posy = 0;
		int plsfind = 0;
		int tries = 0;
		while(plsfind == 0 && tries < 50) //if an obstacle can't find a relatively empty space to spawn in, just ditch it
		{
			tries++;
			posx = UnityEngine.Random.Range(5, Width - 5); //randomize a spot
			posy = UnityEngine.Random.Range(15, Height - 5);
			plsfind = 1;
			for (var x = 0; x < 8; x++) //look ahead 8 spots in every direction
			{
				for (var y = 0; y < 8; y++)
				{
					if (AllCells[posx - 4 + x, posy - 4 + y] != 0)
						plsfind = 0;
				}
			}
		}
		if (plsfind != 0)
		{
			CreateObstacleBase(posx, posy); //in case it earned the place, create it among with any potentially attached objects
			StackLoop(2); //and use obstacle wall generation stack to append floor later
		}
	}

	public virtual void CreatePool() //the same for a pool
	{
		int posx = 0;
		int posy = 0;
		int plsfind = 0;
		int tries = 0;
		while (plsfind == 0 && tries < 50)
		{
			tries++;
			posx = UnityEngine.Random.Range(5, Width - 5);
			posy = UnityEngine.Random.Range(5, Height - 5);
			plsfind = 1;
			for (var x = 0; x < 8; x++)
			{
				for (var y = 0; y < 8; y++)
				{
					if (AllCells[posx - 4 + x, posy - 4 + y] != 0)
						plsfind = 0;
				}
			}
		}
		if (plsfind != 0)
		{
			CreatePoolBase(posx, posy);
			StackLoop(3); //with a pool border generation stack
		}
	}

	/// <summary>
	/// Marks the centre as pool and adds each diagonal at 50 percent. An edge cell is forced when
	/// both diagonals beside it are pool, so the shape has no notch between two diagonals, and
	/// otherwise gets its own 50 percent roll. The result fits inside the 3x3 around posx, posy.
	/// </summary>
	public virtual void CreatePoolBase(int posx, int posy) //there are some rules to create a pool, we don't want it to look stupid too often following predefined patterns
	{
		int roll;
		AllCells[posx, posy] = 16;
		MakePoolBase(posx, posy);
		roll = UnityEngine.Random.Range(0, 100);
		if (roll > 50)
		{
			AllCells[posx + 1, posy + 1] = 16;
			MakePoolBase(posx + 1, posy + 1);
		}
		roll = UnityEngine.Random.Range(0, 100);
		if (roll > 50)
		{
			AllCells[posx + 1, posy - 1] = 16;
			MakePoolBase(posx + 1, posy - 1);
		}
		roll = UnityEngine.Random.Range(0, 100);
		if (roll > 50)
		{
			AllCells[posx - 1, posy - 1] = 16;
			MakePoolBase(posx - 1, posy - 1);
		}
		roll = UnityEngine.Random.Range(0, 100);
		if (roll > 50)
		{
			AllCells[posx - 1, posy + 1] = 16;
			MakePoolBase(posx - 1, posy + 1);
		}

		if (AllCells[posx - 1, posy - 1] == 16 && AllCells[posx - 1, posy + 1] == 16)
		{
			AllCells[posx - 1, posy] = 16;
			MakePoolBase(posx - 1, posy);
		}
		else
		{
			roll = UnityEngine.Random.Range(0, 100);
			if (roll > 50)
			{
				AllCells[posx - 1, posy] = 16;
				MakePoolBase(posx - 1, posy);
			}
		}
		if (AllCells[posx - 1, posy + 1] == 16 && AllCells[posx + 1, posy + 1] == 16)
		{
			AllCells[posx, posy + 1] = 16;
			MakePoolBase(posx, posy + 1);
		}
		else
		{
			roll = UnityEngine.Random.Range(0, 100);
			if (roll > 50)
			{
				AllCells[posx, posy + 1] = 16;
				MakePoolBase(posx, posy + 1);
			}
		}
		if (AllCells[posx + 1, posy - 1] == 16 && AllCells[posx + 1, posy + 1] == 16)
		{
			AllCells[posx + 1, posy] = 16;
			MakePoolBase(posx + 1, posy);
		}
		else
		{
			roll = UnityEngine.Random.Range(0, 100);
			if (roll > 50)
			{
				AllCells[posx + 1, posy] = 16;
				MakePoolBase(posx + 1, posy);
			}
		}
		if (AllCells[posx - 1, posy - 1] == 16 && AllCells[posx + 1, posy - 1] == 16)
		{
			AllCells[posx, posy - 1] = 16;
			MakePoolBase(posx, posy - 1);
		}
		else
		{
			roll = UnityEngine.Random.Range(0, 100);
			if (roll > 50)
			{
				AllCells[posx, posy - 1] = 16;
				MakePoolBase(posx, posy - 1);
			}
		}
		// Seeds the border fill just east of the pool, two cells out when the east cell is pool,
		// so the first popped cell is outside the pool.
		if (AllCells[posx + 1, posy] == 16)
		{
			CellStack[0].SetPos(posx + 2, posy); //its a different stack, so we don't bother setting the index
			CellStack[0].ResetInvalids(); //again
			CellStack[0].SetType(0);
			StackCount = 1;
		}
		else
		{
			CellStack[0].SetPos(posx + 1, posy);
			CellStack[0].ResetInvalids();
			CellStack[0].SetType(0);
			StackCount = 1;
		}
	} //the process is identical with obstacles, the only difference is that other function is used to append walls and borders
	//although they are very similar(making several functions with the only difference being the cell number to look for their neighbors among others)
	public virtual void CreateObstacleBase(int posx, int posy)
	{
		int roll;
		AllCells[posx, posy] = 14;
		roll = UnityEngine.Random.Range(0, 100);
		if (roll > 50)
			AllCells[posx + 1, posy + 1] = 14;
		roll = UnityEngine.Random.Range(0, 100);
		if (roll > 50)
			AllCells[posx + 1, posy - 1] = 14;
		roll = UnityEngine.Random.Range(0, 100);
		if (roll > 50)
			AllCells[posx - 1, posy - 1] = 14;
		roll = UnityEngine.Random.Range(0, 100);
		if (roll > 50)
			AllCells[posx - 1, posy + 1] = 14;

		if (AllCells[posx - 1, posy - 1] == 14 && AllCells[posx - 1, posy + 1] == 14)
			AllCells[posx - 1, posy] = 14;
		else
		{
			roll = UnityEngine.Random.Range(0, 100);
			if (roll > 50)
				AllCells[posx - 1, posy] = 14;
		}
		if (AllCells[posx - 1, posy + 1] == 14 && AllCells[posx + 1, posy + 1] == 14)
			AllCells[posx, posy + 1] = 14;
		else
		{
			roll = UnityEngine.Random.Range(0, 100);
			if (roll > 50)
				AllCells[posx, posy + 1] = 14;
		}
		if (AllCells[posx + 1, posy - 1] == 14 && AllCells[posx + 1, posy + 1] == 14)
			AllCells[posx + 1, posy] = 14;
		else
		{
			roll = UnityEngine.Random.Range(0, 100);
			if (roll > 50)
				AllCells[posx + 1, posy] = 14;
		}
		if (AllCells[posx - 1, posy - 1] == 14 && AllCells[posx + 1, posy - 1] == 14)
			AllCells[posx, posy - 1] = 14;
		else
		{
			roll = UnityEngine.Random.Range(0, 100);
			if (roll > 50)
				AllCells[posx, posy - 1] = 14;
		}
		if (AllCells[posx + 1, posy] == 14)
		{
			CellStack[0].SetPos(posx + 2, posy);
			CellStack[0].ResetInvalids();
			CellStack[0].SetType(0);
			StackCount = 1;
		}
		else
		{
			CellStack[0].SetPos(posx + 1, posy);
			CellStack[0].ResetInvalids();
			CellStack[0].SetType(0);
			StackCount = 1;
		}
	}

	/// <summary>
	/// Chooses the border piece from which neighbours are pool. Straight-side matches run first and
	/// take priority over diagonals, and a straight side closes the direction facing away.
	/// Diagonal-only cells get outer corners and close two directions, so the fill stays in the
	/// ring around the pool.
	/// </summary>
	public virtual void NewPoolBorder(Cell CurCell) //sets a check for surrounding cells and generates a border piece for some pool cell
	{
		if (AllCells[CurCell.xpos - 1, CurCell.ypos] == 16)
			if (AllCells[CurCell.xpos, CurCell.ypos + 1] == 16)
				MakePoolBorder(CurCell, 3, 2);
			else if (AllCells[CurCell.xpos, CurCell.ypos - 1] == 16)
				MakePoolBorder(CurCell, 2, 2);
			else
			{
				MakePoolBorder(CurCell, 1, 0);
				CurCell.SetNeighborInvalid(2);
			}

		else if (AllCells[CurCell.xpos, CurCell.ypos + 1] == 16)
			if (AllCells[CurCell.xpos + 1, CurCell.ypos] == 16)
				MakePoolBorder(CurCell, 0, 2);
			else
			{
				MakePoolBorder(CurCell, 2, 0);
				CurCell.SetNeighborInvalid(3);
			}

		else if (AllCells[CurCell.xpos + 1, CurCell.ypos] == 16)
			if (AllCells[CurCell.xpos, CurCell.ypos - 1] == 16)
				MakePoolBorder(CurCell, 1, 2);
			else
			{
				MakePoolBorder(CurCell, 3, 0);
				CurCell.SetNeighborInvalid(0);
			}

		else if (AllCells[CurCell.xpos, CurCell.ypos - 1] == 16)
		{
			MakePoolBorder(CurCell, 0, 0);
			CurCell.SetNeighborInvalid(1);
		}

		else //i personally have never bothered setting an else condition so far, but the sterile environments do expect thing like this
		{
			if (AllCells[CurCell.xpos + 1, CurCell.ypos + 1] == 16)
			{
				MakePoolBorder(CurCell, 2, 1);
				CurCell.SetNeighborInvalid(0);
				CurCell.SetNeighborInvalid(3);
			}
			if (AllCells[CurCell.xpos + 1, CurCell.ypos - 1] == 16)
			{
				MakePoolBorder(CurCell, 3, 1);
				CurCell.SetNeighborInvalid(1);
				CurCell.SetNeighborInvalid(0);
			}
			if (AllCells[CurCell.xpos - 1, CurCell.ypos - 1] == 16)
			{
				MakePoolBorder(CurCell, 0, 1);
				CurCell.SetNeighborInvalid(1);
				CurCell.SetNeighborInvalid(2);
			}
			if (AllCells[CurCell.xpos - 1, CurCell.ypos + 1] == 16)
			{
				MakePoolBorder(CurCell, 1, 1);
				CurCell.SetNeighborInvalid(3);
				CurCell.SetNeighborInvalid(2);
			}
		}
	}

	/// <summary>
	/// Same selection as NewPoolBorder against obstacle value 14. The cell ends as 15 even when no
	/// piece matched, which stops the flood fill from spreading across open floor past the ring.
	/// </summary>
	public virtual void NewObstacleWall(Cell CurCell) //same for walls in case of an obstacle
	{
		if (AllCells[CurCell.xpos - 1, CurCell.ypos] == 14)
			if (AllCells[CurCell.xpos, CurCell.ypos + 1] == 14)
				MakeObstacleWall(CurCell, 3, 2);
			else if (AllCells[CurCell.xpos, CurCell.ypos - 1] == 14)
				MakeObstacleWall(CurCell, 2, 2);
			else
			{
				MakeObstacleWall(CurCell, 1, 0);
				CurCell.SetNeighborInvalid(2);
			}

		else if (AllCells[CurCell.xpos, CurCell.ypos + 1] == 14)
			if (AllCells[CurCell.xpos + 1, CurCell.ypos] == 14)
				MakeObstacleWall(CurCell, 0, 2);
			else
			{
				MakeObstacleWall(CurCell, 2, 0);
				CurCell.SetNeighborInvalid(3);
			}

		else if (AllCells[CurCell.xpos + 1, CurCell.ypos] == 14)
			if (AllCells[CurCell.xpos, CurCell.ypos - 1] == 14)
				MakeObstacleWall(CurCell, 1, 2);
			else
			{
				MakeObstacleWall(CurCell, 3, 0);
				CurCell.SetNeighborInvalid(0);
			}

		else if (AllCells[CurCell.xpos, CurCell.ypos - 1] == 14)
		{
			MakeObstacleWall(CurCell, 0, 0);
			CurCell.SetNeighborInvalid(1);
		}

		else
		{
			if (AllCells[CurCell.xpos + 1, CurCell.ypos + 1] == 14)
			{
				MakeObstacleWall(CurCell, 2, 1);
				CurCell.SetNeighborInvalid(0);
				CurCell.SetNeighborInvalid(3);
			}
			if (AllCells[CurCell.xpos + 1, CurCell.ypos - 1] == 14)
			{
				MakeObstacleWall(CurCell, 3, 1);
				CurCell.SetNeighborInvalid(1);
				CurCell.SetNeighborInvalid(0);
			}
			if (AllCells[CurCell.xpos - 1, CurCell.ypos - 1] == 14)
			{
				MakeObstacleWall(CurCell, 0, 1);
				CurCell.SetNeighborInvalid(1);
				CurCell.SetNeighborInvalid(2);
			}
			if (AllCells[CurCell.xpos - 1, CurCell.ypos + 1] == 14)
			{
				MakeObstacleWall(CurCell, 1, 1);
				CurCell.SetNeighborInvalid(3);
				CurCell.SetNeighborInvalid(2);
			}
		}
		AllCells[CurCell.xpos, CurCell.ypos] = 15; //mark obstacles walls as obstacles (to look up for them later when the floor/border will be created)
	}

	public virtual void MakeWallCell(Cell CurCell, int Orientation, int CornerType) //create a wall
	{
		GameObject n = null;
		Component tempbody = null;
		Component tempmesh = null;
		Component boxcollider = null;
		BoxCollider tempboxcollider = null;
		MeshCollider tempmeshcollider;
		MeshFilter meshfilt;
		float rolls;
		if (CornerType == 0)
		{
			rolls = UnityEngine.Random.Range(0, 100);
			if (rolls <= 80) //mostly the normal wall, sometimes the rare design
				n = (GameObject)Instantiate(WallN);
			else
				n = (GameObject)Instantiate(WallN2);
			n.layer = 8;
			if (Orientation == 0)
				n.transform.RotateAroundLocal(new Vector3(0, 1, 0), 3.1415f);

			if (Orientation == 1)
				n.transform.RotateAroundLocal(new Vector3(0, 1, 0), -1.570f);

			if (Orientation == 2)
				n.transform.RotateAroundLocal(new Vector3(0, 1, 0), 0);

			if (Orientation == 3)
				n.transform.RotateAroundLocal(new Vector3(0, 1, 0), 1.570f);
		}
		if (CornerType == 1)
		{
			n = (GameObject)Instantiate(WallCornerNE);
			n.layer = 8;
			if (Orientation == 0)
				n.transform.RotateAroundLocal(new Vector3(0, 1, 0), 3.1415f);

			if (Orientation == 1)
				n.transform.RotateAroundLocal(new Vector3(0, 1, 0), -1.570f);

			if (Orientation == 2)
				n.transform.RotateAroundLocal(new Vector3(0, 1, 0), 0);

			if (Orientation == 3)
				n.transform.RotateAroundLocal(new Vector3(0, 1, 0), 1.570f);
		}
		if (CornerType == 2)
		{
			n = (GameObject)Instantiate(WallInCornerNE);
			n.layer = 8;
			tempbody = n.AddComponent(typeof(Rigidbody));
			((Rigidbody)tempbody).useGravity = false;
			((Rigidbody)tempbody).isKinematic = false;
			((Rigidbody)tempbody).mass = 100000;
			((Rigidbody)tempbody).angularDrag = 100000;
			((Rigidbody)tempbody).drag = 100000;
			tempmesh = n.AddComponent(typeof(MeshCollider)); //allow the collider to be a mesh collider
			tempmeshcollider = tempmesh as MeshCollider;
			meshfilt = n.GetComponent(typeof(MeshFilter)) as MeshFilter;
			if (meshfilt != null) //apart from walls, obstacles also use a mesh collider
				tempmeshcollider.sharedMesh = (Mesh)Instantiate(meshfilt.sharedMesh);
			if (Orientation == 0) //and for inner corners wall pieces don't use a box collider, so this is the best they could do
				n.transform.RotateAroundLocal(new Vector3(0, 1, 0), 3.1415f);

			if (Orientation == 1)
				n.transform.RotateAroundLocal(new Vector3(0, 1, 0), -1.570f);

			if (Orientation == 2)
				n.transform.RotateAroundLocal(new Vector3(0, 1, 0), 0);

			if (Orientation == 3)
				n.transform.RotateAroundLocal(new Vector3(0, 1, 0), 1.570f);
		}

		n.transform.position = new Vector3(startpos.x + CurCell.xpos * CellWidth, n.transform.position.y, n.transform.position.z); //set up a position, no child rotated changes in position are required
		n.transform.position = new Vector3(n.transform.position.x, n.transform.position.y, startpos.y + CurCell.ypos * CellHeight);
		n.transform.position = new Vector3(n.transform.position.x, 0, n.transform.position.z);
	}

	/// <summary>
	/// Walls the outline of the level. Every visited cell first becomes floor, then edge cells (x 0
	/// or Width, y 0 or Height) always get a wall or corner, and inner cells only get one when a
	/// neighbour already holds a matching wall type. The chosen type 2..13 is stored in AllCells
	/// and later neighbours branch on it, so renumbering a type means changing every lookup list
	/// below together.
	/// </summary>
	public virtual void NewWallCell(Cell CurCell) //create logic for wall creation for a cell and set a neigbor cell according to the resulting creation... this is some terrible code
	{
		//which needs rewriting if not rethinking
		var rolls = UnityEngine.Random.Range(0, 100); //general roll of possibility for generating a wall of any kind
		// Reset so that type stays 0 unless a branch below picks a wall; the inner-cell block only
		// runs while type is still 0.
		CurCell.SetType(0); //first off, make current cell an empty floor cell
		MakeFloorCell(CurCell); //and create a floor to start with
		// northborder only grows during the wall stage and decides where the floor stage places
		// portals.
		if (CurCell.ypos > northborder) //set a north border on a level for a portal creation
			northborder = CurCell.ypos;
		// On the west edge the choice depends on whether the east neighbour is already filled:
		// filled closes the run with an inner corner, an empty neighbour gives a 20 percent corner
		// that stops the run north, otherwise a straight wall that keeps going.
		if (CurCell.xpos == 0) //this is an attempt to destroy a veil between floor and empty space, and it seems to be working for the most part spawning walls around holes
		{ //i don't want any walls falling out/going in and make the level look even more broken than it is
			if (CurCell.ypos == 0) //generate two pieces and mark the third for not overwriting a floor
			{
				MakeWallCell(CurCell, 2, 2); //a corner
				CurCell.SetType(12);
			}
			if (CurCell.ypos == Height) //again
			{
				MakeWallCell(CurCell, 3, 2); //a corner
				CurCell.SetType(13);
			}
			if (CurCell.ypos != 0 && CurCell.ypos != Height)
				if (AllCells[CurCell.xpos + 1, CurCell.ypos] != 0) //this makes the wall to stop generating next group as a corner
				{
					MakeWallCell(CurCell, 2, 2);
					CurCell.SetType(12);
					CurCell.SetNeighborInvalid(3);
				}
				else if (rolls > 80) //this means the wall was generated as a corner, but kicked a neighboring group wall, so the row has to end
				{
					MakeWallCell(CurCell, 3, 2); //corner
					CurCell.SetType(13);
					CurCell.SetNeighborInvalid(1);
				}
				else //neighbor is empty, but no randomization for wall being generated - no corner
				{
					MakeWallCell(CurCell, 1, 0); //plain wall
					CurCell.SetType(3);
					CurCell.SetNeighborInvalid(2);
				}
		}
		// The east edge mirrors the west edge but draws a fresh roll, and checks the west
		// neighbour before the top row, so a filled neighbour on the top row still wins.
		if (CurCell.xpos == Width) //again the same
		{
			if (CurCell.ypos == 0)
			{
				MakeWallCell(CurCell, 1, 2);
				CurCell.SetType(11);
			}

			else if (AllCells[CurCell.xpos - 1, CurCell.ypos] != 0)
			{
				MakeWallCell(CurCell, 0, 2);
				CurCell.SetType(10);
				CurCell.SetNeighborInvalid(1);
			}

			else if (CurCell.ypos == Height)
			{
				MakeWallCell(CurCell, 0, 2);
				CurCell.SetType(10);
			}

			else
			{
				rolls = UnityEngine.Random.Range(0, 100);
				if (rolls > 80)
				{
					MakeWallCell(CurCell, 1, 2);
					CurCell.SetType(11);
					CurCell.SetNeighborInvalid(3);
				}

				else
				{
					MakeWallCell(CurCell, 3, 0);
					CurCell.SetType(5);
					CurCell.SetNeighborInvalid(0);
				}
			}
		}
		// South edge, corners excluded because the side blocks above already handled them; a
		// filled cell to the north turns the run into a corner.
		if (CurCell.ypos == 0 && CurCell.xpos != 0 && CurCell.xpos != Width)
			if (AllCells[CurCell.xpos, CurCell.ypos + 1] != 0)
			{
				MakeWallCell(CurCell, 1, 2);
				CurCell.SetType(11);
				CurCell.SetNeighborInvalid(2);
			}
			else
			{
				MakeWallCell(CurCell, 0, 0);
				CurCell.SetType(2);
				CurCell.SetNeighborInvalid(1);
			}
		// North edge, reusing the first roll of the call, so the 20 percent corner chance matches
		// the west edge.
		if (CurCell.ypos == Height && CurCell.xpos != 0 && CurCell.xpos != Width)
			if (AllCells[CurCell.xpos, CurCell.ypos - 1] != 0)
			{
				MakeWallCell(CurCell, 3, 2);
				CurCell.SetType(13);
				CurCell.SetNeighborInvalid(0);
			}

			else if (rolls > 80)
			{
				MakeWallCell(CurCell, 0, 2);
				CurCell.SetType(10);
				CurCell.SetNeighborInvalid(2);
			}

			else
			{
				MakeWallCell(CurCell, 2, 0);
				CurCell.SetType(4);
				CurCell.SetNeighborInvalid(3);
			}

		// Inner cells are only considered when no edge branch set a type. Each block below matches
		// one neighbour holding a wall that points at this cell and continues it. The blocks are
		// not exclusive, so a later match overwrites the piece type chosen earlier, though every
		// matching block still spawns its mesh.
		if (CurCell.xpos != 0 && CurCell.xpos != Width && CurCell.ypos != 0 && CurCell.ypos != Height && CurCell.type == 0)
		{ //finally, the check winds down to ordinary cells, though there are still some corner case prespecified walls
			// West neighbour holds type 2, 9 or 12. A 30 percent roll or any filled cell north or
			// south keeps a straight wall; otherwise the half of the level decides the corner
			// kind, with x beyond Width/2 turning outward.
			if (AllCells[CurCell.xpos - 1, CurCell.ypos] == 2 ||
			    AllCells[CurCell.xpos - 1, CurCell.ypos] == 9 || AllCells[CurCell.xpos - 1, CurCell.ypos] == 12) //first if checks for walls facing east to south and left corners
			{ //the wall roll here also guarantees that the premade walls have the higher chance to remain
				rolls = UnityEngine.Random.Range(0, 100);
				if (rolls < 30 || AllCells[CurCell.xpos, CurCell.ypos - 1] != 0 || AllCells[CurCell.xpos, CurCell.ypos + 1] != 0)
				{
					MakeWallCell(CurCell, 0, 0); //either left or a closed corner
					CurCell.SetType(2); //left
					CurCell.SetNeighborInvalid(1);
					CurCell.SetNeighborInvalid(3);
				}
				else
				{
					rolls = UnityEngine.Random.Range(0, 100);
					// The roll just drawn is not read by this test; only the position and the
					// south cell choose the corner.
					if (CurCell.xpos > Width * 0.5f && AllCells[CurCell.xpos, CurCell.ypos - 1] != 4) //i suppose this check is a garbage check and was supposed to be disabled for closed walls... but
					{ //it looks to be accurative for most of the level geometry anyway, the least it does is fixes the surrounding for obstacles and pools
						MakeWallCell(CurCell, 0, 1);
						CurCell.SetType(6);
						CurCell.SetNeighborInvalid(1);
						CurCell.SetNeighborInvalid(2);
					}
					else
					{
						MakeWallCell(CurCell, 1, 2);
						CurCell.SetType(11);
						CurCell.SetNeighborInvalid(2);
						CurCell.SetNeighborInvalid(3);
					}
				}
			} //further structure doesn't require commenting, it is identical to the first if with only the direction difference (for the most part)
			// West neighbour holds type 4, 8 or 13. The two columns just left of centre,
			// Floor(Width/2 - 1) and Floor(Width/2 - 2), get an outer corner on the 30 percent
			// roll. For Width 20 those are columns 9 and 8.
			if (AllCells[CurCell.xpos - 1, CurCell.ypos] == 4 ||
			    AllCells[CurCell.xpos - 1, CurCell.ypos] == 8 || AllCells[CurCell.xpos - 1, CurCell.ypos] == 13)
			{
				rolls = UnityEngine.Random.Range(0, 100);
				if (rolls < 30)
					if (CurCell.xpos == Mathf.Floor(Width * 0.5f - 1) || CurCell.xpos == Mathf.Floor(Width * 0.5f - 2))
					{
						MakeWallCell(CurCell, 1, 1);
						CurCell.SetType(7);
						CurCell.SetNeighborInvalid(2);
						CurCell.SetNeighborInvalid(3);
					}
					else
					{
						MakeWallCell(CurCell, 2, 0);
						CurCell.SetType(4);
						CurCell.SetNeighborInvalid(1);
						CurCell.SetNeighborInvalid(3);
					}
				else
				{
					rolls = UnityEngine.Random.Range(0, 100);
					if (CurCell.xpos < Width * 0.5f && AllCells[CurCell.xpos, CurCell.ypos + 1] != 2)
					{
						MakeWallCell(CurCell, 1, 1);
						CurCell.SetType(7);
						CurCell.SetNeighborInvalid(2);
						CurCell.SetNeighborInvalid(3);
					}
					else
					{
						MakeWallCell(CurCell, 0, 2);
						CurCell.SetType(10);
						CurCell.SetNeighborInvalid(1);
						CurCell.SetNeighborInvalid(2);
					}
				}
			}
			// North neighbour holds type 5, 9 or 10. Columns strictly between 50 and 75 percent of
			// Width always turn a corner here. Past 90 percent of Height, corners are also forced
			// unless the east neighbour is type 3.
			if (AllCells[CurCell.xpos, CurCell.ypos + 1] == 5 ||
			    AllCells[CurCell.xpos, CurCell.ypos + 1] == 9 || AllCells[CurCell.xpos, CurCell.ypos + 1] == 10)
			{
				rolls = UnityEngine.Random.Range(0, 100);
				if (CurCell.xpos > Width * 0.5f && CurCell.xpos < Width * 0.75f)
				{
					MakeWallCell(CurCell, 2, 1);
					CurCell.SetType(8);
					CurCell.SetNeighborInvalid(0);
					CurCell.SetNeighborInvalid(3);
				}
				else if (rolls < 30 && AllCells[CurCell.xpos, CurCell.ypos - 1] == 0)
				{
					MakeWallCell(CurCell, 3, 0);
					CurCell.SetType(5);
					CurCell.SetNeighborInvalid(0);
					CurCell.SetNeighborInvalid(2);
				}
				else if (rolls > 50 || (CurCell.ypos > Height * 0.9f && AllCells[CurCell.xpos + 1, CurCell.ypos] != 3))
				{
					MakeWallCell(CurCell, 2, 1);
					CurCell.SetType(8);
					CurCell.SetNeighborInvalid(0);
					CurCell.SetNeighborInvalid(3);
				}
				else
				{
					MakeWallCell(CurCell, 1, 2);
					CurCell.SetType(11);
					CurCell.SetNeighborInvalid(2);
					CurCell.SetNeighborInvalid(3);
				}
			}
			// North neighbour holds type 3, 6 or 13. A straight wall only continues when the south
			// cell is still empty, so runs do not push into filled space.
			if (AllCells[CurCell.xpos, CurCell.ypos + 1] == 3 ||
			    AllCells[CurCell.xpos, CurCell.ypos + 1] == 6 || AllCells[CurCell.xpos, CurCell.ypos + 1] == 13)
			{
				rolls = UnityEngine.Random.Range(0, 100);
				if (rolls < 30 && AllCells[CurCell.xpos, CurCell.ypos - 1] == 0)
				{
					MakeWallCell(CurCell, 1, 0);
					CurCell.SetType(3);
					CurCell.SetNeighborInvalid(0);
					CurCell.SetNeighborInvalid(2);
				}
				else
				{
					rolls = UnityEngine.Random.Range(0, 100);
					if (rolls > 50 && AllCells[CurCell.xpos - 1, CurCell.ypos] != 5)
					{
						MakeWallCell(CurCell, 1, 1);
						CurCell.SetType(7);
						CurCell.SetNeighborInvalid(2);
						CurCell.SetNeighborInvalid(3);
					}
					else
					{
						MakeWallCell(CurCell, 2, 2);
						CurCell.SetType(12);
						CurCell.SetNeighborInvalid(0);
						CurCell.SetNeighborInvalid(3);
					}
				}
			}
			// East neighbour holds type 2, 6 or 11. The mirror of the centre-column rule uses
			// Ceil(Width/2 + 1) and Ceil(Width/2 + 2), for Width 20 that is columns 11 and 12, and
			// a west neighbour of type 5 blocks the corner choices.
			if (AllCells[CurCell.xpos + 1, CurCell.ypos] == 2 ||
			    AllCells[CurCell.xpos + 1, CurCell.ypos] == 6 || AllCells[CurCell.xpos + 1, CurCell.ypos] == 11)
			{
				rolls = UnityEngine.Random.Range(0, 100);
				if (rolls < 30 && AllCells[CurCell.xpos - 1, CurCell.ypos] != 5)
					if (CurCell.xpos == Mathf.Ceil(Width * 0.5f + 1) || CurCell.xpos == Mathf.Ceil(Width * 0.5f + 2))
					{
						MakeWallCell(CurCell, 3, 1);
						CurCell.SetType(9);
						CurCell.SetNeighborInvalid(0);
						CurCell.SetNeighborInvalid(1);
					}
					else
					{
						MakeWallCell(CurCell, 0, 0);
						CurCell.SetType(2);
						CurCell.SetNeighborInvalid(1);
						CurCell.SetNeighborInvalid(3);
					}
				else if (CurCell.xpos > Width * 0.5f && AllCells[CurCell.xpos, CurCell.ypos - 1] != 4 && AllCells[CurCell.xpos - 1, CurCell.ypos] != 5)
				{
					MakeWallCell(CurCell, 3, 1);
					CurCell.SetType(9);
					CurCell.SetNeighborInvalid(0);
					CurCell.SetNeighborInvalid(1);
				}
				else
				{
					MakeWallCell(CurCell, 2, 2);
					CurCell.SetType(12);
					CurCell.SetNeighborInvalid(0);
					CurCell.SetNeighborInvalid(3);
				}
			}
			// East neighbour holds type 4, 7 or 10. A 30 percent straight wall, otherwise the left
			// half of the level turns an outer corner unless the north cell is type 2.
			if (AllCells[CurCell.xpos + 1, CurCell.ypos] == 4 ||
			    AllCells[CurCell.xpos + 1, CurCell.ypos] == 7 || AllCells[CurCell.xpos + 1, CurCell.ypos] == 10)
			{
				rolls = UnityEngine.Random.Range(0, 100);
				if (rolls < 30)
				{
					MakeWallCell(CurCell, 2, 0);
					CurCell.SetType(4);
					CurCell.SetNeighborInvalid(1);
					CurCell.SetNeighborInvalid(3);
				}
				else
				{
					rolls = UnityEngine.Random.Range(0, 100);
					if (CurCell.xpos < Width * 0.5f && AllCells[CurCell.xpos, CurCell.ypos + 1] != 2)
					{
						MakeWallCell(CurCell, 2, 1);
						CurCell.SetType(8);
						CurCell.SetNeighborInvalid(0);
						CurCell.SetNeighborInvalid(3);
					}
					else
					{
						MakeWallCell(CurCell, 3, 2);
						CurCell.SetType(13);
						CurCell.SetNeighborInvalid(0);
						CurCell.SetNeighborInvalid(1);
					}
				}
			}
			// South neighbour holds type 3, 7 or 12. Columns between 25 and 50 percent of Width
			// turn an outer corner outright unless the west cell is type 5.
			if (AllCells[CurCell.xpos, CurCell.ypos - 1] == 3 ||
			    AllCells[CurCell.xpos, CurCell.ypos - 1] == 7 || AllCells[CurCell.xpos, CurCell.ypos - 1] == 12)
				if (CurCell.xpos < 0.5f * Width && CurCell.xpos > 0.25f * Width && AllCells[CurCell.xpos - 1, CurCell.ypos] != 5)
				{
					MakeWallCell(CurCell, 0, 1);
					CurCell.SetType(6);
					CurCell.SetNeighborInvalid(1);
					CurCell.SetNeighborInvalid(2);
				}
				else
				{
					rolls = UnityEngine.Random.Range(0, 100);
					if (rolls < 30)
					{
						MakeWallCell(CurCell, 1, 0);
						CurCell.SetType(3);
						CurCell.SetNeighborInvalid(0);
						CurCell.SetNeighborInvalid(2);
					}
					else
					{
						rolls = UnityEngine.Random.Range(0, 100);
						if (rolls > 50 && AllCells[CurCell.xpos - 1, CurCell.ypos] != 5)
						{
							MakeWallCell(CurCell, 0, 1);
							CurCell.SetType(6);
							CurCell.SetNeighborInvalid(1);
							CurCell.SetNeighborInvalid(2);
						}
						else
						{
							MakeWallCell(CurCell, 3, 2);
							CurCell.SetType(13);
							CurCell.SetNeighborInvalid(0);
							CurCell.SetNeighborInvalid(1);
						}
					}
				}
			// South neighbour holds type 5, 8 or 11. Below half Height an outer corner is
			// preferred, above it an inner corner.
			if (AllCells[CurCell.xpos, CurCell.ypos - 1] == 5 ||
			    AllCells[CurCell.xpos, CurCell.ypos - 1] == 8 || AllCells[CurCell.xpos, CurCell.ypos - 1] == 11)
			{
				rolls = UnityEngine.Random.Range(0, 100);
				if (rolls < 30)
				{
					MakeWallCell(CurCell, 3, 0);
					CurCell.SetType(5);
					CurCell.SetNeighborInvalid(0);
					CurCell.SetNeighborInvalid(2);
				}
				else
				{
					rolls = UnityEngine.Random.Range(0, 100);
					if (CurCell.ypos < Height * 0.5f && AllCells[CurCell.xpos + 1, CurCell.ypos] != 3)
					{
						MakeWallCell(CurCell, 3, 1);
						CurCell.SetType(9);
						CurCell.SetNeighborInvalid(0);
						CurCell.SetNeighborInvalid(1);
					}
					else
					{
						MakeWallCell(CurCell, 0, 2);
						CurCell.SetType(10);
						CurCell.SetNeighborInvalid(1);
						CurCell.SetNeighborInvalid(2);
					}
				}
			}
		}
		// Writing the wall type into AllCells is what stops the flood fill and what later
		// neighbours read to continue a wall run; type 0 here leaves the floor value 1 set by
		// MakeFloorCell overwritten with 0, so the cell stays pushable by later stages.
		AllCells[CurCell.xpos, CurCell.ypos] = CurCell.type; //update a cell value
	}

	/// <summary>
	/// Depth-first flood fill driven by CellStack: pop the top cell, run the stage selected by
	/// index (1 walls, 2 obstacle walls, 3 pool borders, 4 floor and portals), then push each
	/// in-range neighbour that is still 0 in AllCells and whose NeighborInvalid slot for that
	/// direction is 0. Slot 0 is west (x-1), 3 is y-1, 2 is east (x+1), 1 is y+1.
	/// </summary>
	public virtual void StackLoop(int index) //creation stack
	{
		Cell CurCell = new Cell(0,0);
		while(StackCount > 0) //stack is limited
		{
			// Reading without popping first means the stage sees the cell still counted on the
			// stack.
			CurCell = CellStack[StackCount - 1]; //take current cell
			if (index == 1)
				NewWallCell(CurCell);
			if (index == 2)
				NewObstacleWall(CurCell);
			if (index == 3)
				NewPoolBorder(CurCell);
			// The portal band is every cell within 3 rows of the northmost wall-stage row, so with
			// northborder 40 the cells at y 37..40 get portals instead of floor.
			if (index == 4)
				if (CurCell.ypos >= northborder - 3) //make a portal for spawners
					SpawnPortal(CurCell.xpos, CurCell.ypos);
				else //or a floor cell
				{
					MakeFloorCell(CurCell);
					AllCells[CurCell.xpos, CurCell.ypos] = 1;
				}

			// The pop happens after the stage ran on CurCell, so the pushes below reuse slot
			// StackCount-1 first; the next iteration then always works on the last neighbour
			// pushed.
			StackCount--;

			// A cell is only checked against AllCells at push time, so the same empty cell can be
			// pushed by several neighbours before it is processed; each stage has to cope with a
			// cell that is no longer 0 when it is popped.
			if(CurCell.xpos > 0) //and set a neighbor cell checkup
				if(AllCells[CurCell.xpos - 1, CurCell.ypos] == 0 && CurCell.NeighborInvalid[0] == 0)
				{
					StackCount++;
					CellStack[StackCount - 1] = new Cell(CurCell.xpos - 1, CurCell.ypos);
				}
			if (CurCell.ypos > 0) //...which will nail the entire map in a lucky case
				if(AllCells[CurCell.xpos, CurCell.ypos - 1] == 0 && CurCell.NeighborInvalid[3] == 0)
				{
					StackCount++;
					CellStack[StackCount - 1] = new Cell(CurCell.xpos, CurCell.ypos - 1);
				}
			// The bound is inclusive, so x runs 0..Width and y runs 0..Height, which is Width+1 by
			// Height+1 cells; NewWallCell treats x == Width and y == Height as the outer edge for
			// the same reason.
			if (CurCell.xpos < Width)
				if (AllCells[CurCell.xpos + 1, CurCell.ypos] == 0 && CurCell.NeighborInvalid[2] == 0)
				{
					StackCount++;
					CellStack[StackCount - 1] = new Cell(CurCell.xpos + 1, CurCell.ypos);
				}
			if (CurCell.ypos < Height)
				if (AllCells[CurCell.xpos, CurCell.ypos + 1] == 0 && CurCell.NeighborInvalid[1] == 0)
				{
					StackCount++;
					CellStack[StackCount - 1] = new Cell(CurCell.xpos, CurCell.ypos + 1);
				}
		}
	}

	public virtual void Update()
	{
	}
}
