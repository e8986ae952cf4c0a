using System;
/* * * * *
 * TileParticle.cs is a simple class that defines an atomic tile.
*/

[System.Serializable]
public class Cell //can't call it just Tile, is in mono develop as well
{
	public int xpos;
	public int ypos;
	public int type;
	/// <summary>
	/// Four flags, one for each neighbour direction; 1 means invalid and 0 means valid.
	/// </summary>
	public int[] NeighborInvalid;
	
    public Cell(int xposit, int yposit)
    {
        //setup everything
        xpos = xposit;
        ypos = yposit;
        type = 0;
        NeighborInvalid = new int[4];
        
    }
    
	public virtual void SetPos (int xposi, int yposi) {
		xpos = xposi;
		ypos = yposi;

	}
    
	public virtual void SetType (int newtype) {
		type = newtype;
	}
	
	public virtual void SetNeighborInvalid (int inv) {
		// inv must be 0 to 3, otherwise the array index throws.
		NeighborInvalid[inv] = 1;
	}

	public virtual void ResetInvalids () {
		for (var i = 0; i < 4; i++){
			NeighborInvalid[i] = 0;
		}
	}
	
	
}
