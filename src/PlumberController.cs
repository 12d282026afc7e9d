/*
 * Runs a second 4x4 grid where clicking a cell turns it and clicking a left source picks which row
 * is fed, then lights the reachable cells with the same flood rules as the checker grid. Each
 * click reruns EnergyProliferate, which clears lit state, feeds one row and lets
 * CheckAdjacentTiles mark the edge cells it reaches. Confirm then turns the lit top, right and
 * bottom edges into a side pattern for the checker cell held in modifuingTile, swings both views
 * back and reruns the checker pass.
 */
using System;
using UnityEngine;

public class PlumberController : MonoBehaviour
{

    /// <summary>
    /// The grid is row-major, with index = row*4 + column, as in ChecksControllerScript.
    /// </summary>
    public GameObject[] tiles = new GameObject[16];
    public GameObject[] LeftEnergySourceTiles = new GameObject[4];
    public GameObject[] topEnergyTiles = new GameObject[4];
    public GameObject[] RightEnergyTiles = new GameObject[4];
    public GameObject[] bottomEnergyTiles = new GameObject[4];
    /// <summary>
    /// ChecksControllerScript.OpenPlumber sets this; Confirm dereferences it, so it must be set
    /// before Confirm runs.
    /// </summary>
    public GameObject modifuingTile;
    /// <summary>
    /// This is the row whose left source was last seen active; it carries across passes and stays
    /// unchanged when no source is active.
    /// </summary>
    public int activeStartTile;

    /// <summary>
    /// Reads the edge state left by the last EnergyProliferate, so the result reflects what the
    /// grid showed at the moment of confirming.
    /// </summary>
    internal void Confirm()
    {
        Debug.Log("modification complite");
        int topActiveCount = 0;
        foreach (GameObject go in topEnergyTiles)
        {
            if (go.GetComponent<StartEnergyTileController>().isActive)
            {
                topActiveCount++;
            }
        }
        int RightActiveCount = 0;
        foreach (GameObject go in RightEnergyTiles)
        {
            if (go.GetComponent<StartEnergyTileController>().isActive)
            {
                RightActiveCount++;
            }
        }
        int bottomActiveCount = 0;
        foreach (GameObject go in bottomEnergyTiles)
        {
            if (go.GetComponent<StartEnergyTileController>().isActive)
            {
                bottomActiveCount++;
            }
        }
        // These are side flags in the checker cell's screen frame, ordered left, top, right,
        // bottom. Left is always open, and each other side opens when at least two of its four
        // edge cells are lit; for example top 2, right 1 and bottom 0 give {1, 1, 0, 0}.
        int[] modifiedTileSides= new int[] { 1, Convert.ToInt32(topActiveCount>=2), Convert.ToInt32(RightActiveCount >= 2), Convert.ToInt32(bottomActiveCount >= 2) };
        Debug.Log(modifiedTileSides[0] + "," + modifiedTileSides[1] + "," + modifiedTileSides[2] + "," + modifiedTileSides[3]);

        // Each case stores the shape in a base orientation and sets the tile's angle so the rotated
        // sides match the flags, whatever angle the tile had before.
        if ((modifiedTileSides[1] == 1) && (modifiedTileSides[2] == 0) && (modifiedTileSides[3] == 0))
        {
            // With z = 90, getTopSide gives (90+1)/90 = 1, so top reads sides[1] = 1, right reads
            // sides[2] = 0, bottom reads sides[3] = 0 and left reads sides[0] = 1, matching the
            // flags.
            modifuingTile.GetComponent<TileCheckerController>().sides[0] = 1;
            modifuingTile.GetComponent<TileCheckerController>().sides[1] = 1;
            modifuingTile.GetComponent<TileCheckerController>().sides[2] = 0;
            modifuingTile.GetComponent<TileCheckerController>().sides[3] = 0;
            modifuingTile.transform.rotation = Quaternion.Euler(0f, 0f, 90f);
            modifuingTile.GetComponent<TileCheckerController>().setSprites(1);
        }
        // This uses the same turn as the top-only case, but sides[1] and sides[2] trade values, so
        // top reads 0 and right reads 1.
        if ((modifiedTileSides[1] == 0) && (modifiedTileSides[2] == 1) && (modifiedTileSides[3] == 0))
        {
            modifuingTile.GetComponent<TileCheckerController>().sides[0] = 1;
            modifuingTile.GetComponent<TileCheckerController>().sides[1] = 0;
            modifuingTile.GetComponent<TileCheckerController>().sides[2] = 1;
            modifuingTile.GetComponent<TileCheckerController>().sides[3] = 0;
            modifuingTile.transform.rotation = Quaternion.Euler(0f, 0f, 90f);
            modifuingTile.GetComponent<TileCheckerController>().setSprites(2);
        }
        // The same adjacent-sides shape as the top-only case is turned to 180, where the top index
        // is 2, so bottom reads sides[0] = 1 and left reads sides[1] = 1.
        if ((modifiedTileSides[1] == 0) && (modifiedTileSides[2] == 0) && (modifiedTileSides[3] == 1))
        {
            modifuingTile.GetComponent<TileCheckerController>().sides[0] = 1;
            modifuingTile.GetComponent<TileCheckerController>().sides[1] = 1;
            modifuingTile.GetComponent<TileCheckerController>().sides[2] = 0;
            modifuingTile.GetComponent<TileCheckerController>().sides[3] = 0;
            modifuingTile.transform.rotation = Quaternion.Euler(0f, 0f, 180f);
            modifuingTile.GetComponent<TileCheckerController>().setSprites(1);
        }
        // The three-open shape keeps sides[3] as its closed side, and the angle chooses where that
        // side lands: bottom at 90 here, top at 270 and right at 180 in the next two cases.
        if ((modifiedTileSides[1] == 1) && (modifiedTileSides[2] == 1) && (modifiedTileSides[3] == 0))
        {
            modifuingTile.GetComponent<TileCheckerController>().sides[0] = 1;
            modifuingTile.GetComponent<TileCheckerController>().sides[1] = 1;
            modifuingTile.GetComponent<TileCheckerController>().sides[2] = 1;
            modifuingTile.GetComponent<TileCheckerController>().sides[3] = 0;
            modifuingTile.transform.rotation = Quaternion.Euler(0f, 0f, 90f);
            modifuingTile.GetComponent<TileCheckerController>().setSprites(3);
        }
        if ((modifiedTileSides[1] == 0) && (modifiedTileSides[2] == 1) && (modifiedTileSides[3] == 1))
        {
            modifuingTile.GetComponent<TileCheckerController>().sides[0] = 1;
            modifuingTile.GetComponent<TileCheckerController>().sides[1] = 1;
            modifuingTile.GetComponent<TileCheckerController>().sides[2] = 1;
            modifuingTile.GetComponent<TileCheckerController>().sides[3] = 0;
            modifuingTile.transform.rotation = Quaternion.Euler(0f, 0f, 270f);
            modifuingTile.GetComponent<TileCheckerController>().setSprites(3);
        }
        if ((modifiedTileSides[1] == 1) && (modifiedTileSides[2] == 0) && (modifiedTileSides[3] == 1))
        {
            modifuingTile.GetComponent<TileCheckerController>().sides[0] = 1;
            modifuingTile.GetComponent<TileCheckerController>().sides[1] = 1;
            modifuingTile.GetComponent<TileCheckerController>().sides[2] = 1;
            modifuingTile.GetComponent<TileCheckerController>().sides[3] = 0;
            modifuingTile.transform.rotation = Quaternion.Euler(0f, 0f, 180f);
            modifuingTile.GetComponent<TileCheckerController>().setSprites(3);
        }
        // All open needs no turn, so the angle goes back to zero.
        if ((modifiedTileSides[1] == 1) && (modifiedTileSides[2] == 1) && (modifiedTileSides[3] == 1))
        {
            modifuingTile.GetComponent<TileCheckerController>().sides[0] = 1;
            modifuingTile.GetComponent<TileCheckerController>().sides[1] = 1;
            modifuingTile.GetComponent<TileCheckerController>().sides[2] = 1;
            modifuingTile.GetComponent<TileCheckerController>().sides[3] = 1;
            modifuingTile.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
            modifuingTile.GetComponent<TileCheckerController>().setSprites(4);
        }
        
        // When no side flag is set, no case matches and the cell keeps its sides, angle and
        // sprites; the views are still turned back.
        GameObject.FindGameObjectWithTag("CheckerGame").transform.Rotate(0f,-90f, 0f);
        GameObject.FindGameObjectWithTag("PlumberGame").transform.Rotate(0f, +9f, 0f);
        // The checker pass refreshes every cell's sprite, which is what first shows the pair
        // chosen by setSprites, and it may call Victory.
        GameObject.FindGameObjectWithTag("CheckerController").GetComponent<ChecksControllerScript>().EnergyProliferate();
    }

    // Use this for initialization
    void Start()
    {
        EnergyProliferate();
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Unlike the checker version, only one row is fed: all cells and target edges are cleared,
    /// then the left sources are scanned for the row to feed.
    /// </summary>
    public void EnergyProliferate()
    {
        foreach (GameObject go in tiles)
        {
            go.GetComponent<TilePlumberController>().isActive = false;
            go.GetComponent<TilePlumberController>().ChangeSprite();

        }

        foreach (GameObject go in topEnergyTiles)
        {
            go.GetComponent<StartEnergyTileController>().isActive = false;
            go.GetComponent<StartEnergyTileController>().ChangeSprite();
        }
        foreach (GameObject go in RightEnergyTiles)
        {
            go.GetComponent<StartEnergyTileController>().isActive = false;
            go.GetComponent<StartEnergyTileController>().ChangeSprite();
        }
        foreach (GameObject go in bottomEnergyTiles)
        {
            go.GetComponent<StartEnergyTileController>().isActive = false;
            go.GetComponent<StartEnergyTileController>().ChangeSprite();
        }
        for (int i = 0; i < 4; i++)
        {
            LeftEnergySourceTiles[i].GetComponent<StartEnergyTileController>().ChangeSprite();
            // If several sources are active, the highest row wins; if none is, activeStartTile
            // keeps its previous value and that row is still fed.
            if (LeftEnergySourceTiles[i].GetComponent<StartEnergyTileController>().isActive == true)
            {
                activeStartTile = i;

            }
        }
        // No !isActive test is needed here because every cell was just cleared.
        if(tiles[activeStartTile*4].GetComponent<TilePlumberController>().getLeftSideConnection()==1)
        {
            tiles[activeStartTile * 4].GetComponent<TilePlumberController>().changeActive();
            CheckAdjacentTiles(activeStartTile * 4);
        }

    }

    /// <summary>
    /// The same depth-first flood as ChecksControllerScript.CheckAdjacentTiles, on
    /// TilePlumberController cells and StartEnergyTileController edges. Each cell is expanded once
    /// per pass, so each edge it reaches is toggled once from its cleared state and ends lit.
    /// </summary>
    public Boolean CheckAdjacentTiles(int tileNumber)
    {
        Debug.Log("cheking adjustments for " + tiles[tileNumber].name);
        if ((tileNumber < 0) || (tileNumber > 15))
        {
            return false;
        }
         if (((tileNumber - 4) >= 0) && ((tileNumber - 4) < 16)
            && (tiles[tileNumber].GetComponent<TilePlumberController>().getTopSideConnection() == 1) 
            && !tiles[tileNumber - 4].GetComponent<TilePlumberController>().isActive 
            && (tiles[tileNumber - 4].GetComponent<TilePlumberController>().getBottomSideConnection() == 1))
        {
            tiles[tileNumber - 4].GetComponent<TilePlumberController>().changeActive();
            CheckAdjacentTiles(tileNumber - 4);
        }
        else if ((tileNumber - 4 <0)&&(tiles[tileNumber].GetComponent<TilePlumberController>().getTopSideConnection()==1))
        {
            // In row 0 the index equals the column; Confirm later counts how many of these four
            // cells are lit.
            topEnergyTiles[tileNumber].GetComponent<StartEnergyTileController>().changeActive();
        }


        // Column 0 is excluded so that a cell never links to the last cell of the row above.
        if ((tileNumber > 0) && ((tileNumber - 1) < 16)
                    && (tileNumber != 0)
                    && (tileNumber != 4)
                    && (tileNumber != 8)
                    && (tileNumber != 12)
                    && (tiles[tileNumber].GetComponent<TilePlumberController>().getLeftSideConnection() == 1)
                    && !tiles[tileNumber - 1].GetComponent<TilePlumberController>().isActive
                    && (tiles[tileNumber - 1].GetComponent<TilePlumberController>().getRightSideConnection() == 1))
        {

            tiles[tileNumber - 1].GetComponent<TilePlumberController>().changeActive();
            CheckAdjacentTiles(tileNumber - 1);
        }


        if (((tileNumber + 1) > 0) && ((tileNumber + 1) < 16)
                    && (tileNumber!=3)
            && (tileNumber != 7)
            && (tileNumber != 11)
            && (tileNumber != 15)
            && (tiles[tileNumber].GetComponent<TilePlumberController>().getRightSideConnection() == 1)
                    && !tiles[tileNumber + 1].GetComponent<TilePlumberController>().isActive
                    && (tiles[tileNumber + 1].GetComponent<TilePlumberController>().getLeftSideConnection() == 1))
        {

            tiles[tileNumber + 1].GetComponent<TilePlumberController>().changeActive();
            CheckAdjacentTiles(tileNumber + 1);
        }
        else if (((tileNumber == 3) || (tileNumber == 7) || (tileNumber == 11) || (tileNumber == 15))
            && (tiles[tileNumber].GetComponent<TilePlumberController>().getRightSideConnection() == 1)) 
        {

            // tileNumber/4 is the row, for example 7/4 = 1.
            RightEnergyTiles[((tileNumber/4))].GetComponent<StartEnergyTileController>().changeActive();
        }


        if (((tileNumber + 4) > 0) && ((tileNumber + 4) < 16)
                    && (tiles[tileNumber].GetComponent<TilePlumberController>().getBottomSideConnection() == 1)
                    && !tiles[tileNumber + 4].GetComponent<TilePlumberController>().isActive
                    && (tiles[tileNumber + 4].GetComponent<TilePlumberController>().getTopSideConnection() == 1))
        {
            tiles[tileNumber + 4].GetComponent<TilePlumberController>().changeActive();
            CheckAdjacentTiles(tileNumber + 4);
        }
        else if (((tileNumber + 4) > 15) && (tiles[tileNumber].GetComponent<TilePlumberController>().getBottomSideConnection() == 1))
        {
            // (tileNumber + 4) % 4 is the column, for example 15 gives 19 % 4 = 3.
            bottomEnergyTiles[((tileNumber + 4)%4)].GetComponent<StartEnergyTileController>().changeActive();
        }


        return true;
    }
}
