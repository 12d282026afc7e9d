/*
 * Runs a sliding-tile puzzle on a 4x4 grid of cells with open or closed sides, and lights every
 * cell reachable from the left edge through facing open sides. Grid clicks go to trySwap, which
 * slides the cell into the empty slot or, with the screwdriver flag set, hands it to
 * PlumberController and turns the view. Each slide and each plumber confirm reruns
 * EnergyProliferate, which clears lit state, floods through CheckAdjacentTiles and calls Victory
 * once all gathered targets are lit.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ChecksControllerScript : MonoBehaviour
{
    /// <summary>
    /// The grid is row-major, with index = row*4 + column, so -1/+1 are horizontal neighbours and
    /// -4/+4 vertical ones; trySwap keeps the array order in step with screen positions.
    /// </summary>
    public GameObject[] tiles = new GameObject[16];
    public GameObject[] LeftEnergySourceTiles = new GameObject[4];
    public GameObject[] topEnergyTiles = new GameObject[4];
    public GameObject[] RightEnergyTiles = new GameObject[4];
    public GameObject[] bottomEnergyTiles = new GameObject[4];
    public List<GameObject> winnigTiles = new List<GameObject>(8);
    public int activeStartTile;
    public float moveDistance;
    /// <summary>
    /// ScrewDriver clicks toggle this flag; while it is set, the next grid click opens the plumber
    /// view instead of sliding, and OpenPlumber clears it.
    /// </summary>
    public bool SonicScrewDriver;
    public GameObject final;

    // Use this for initialization
    void Start()
    {
        // This runs before the targets are gathered, so the first pass tests the win against
        // whatever winnigTiles already held.
        EnergyProliferate();
        foreach (GameObject go in topEnergyTiles)
        {
            if (go.GetComponent<CheckerEnergySourse>().isTarget)
            {
                winnigTiles.Add(go);
            }
        }
        foreach (GameObject go in RightEnergyTiles)
        {
            if (go.GetComponent<CheckerEnergySourse>().isTarget)
            {
                winnigTiles.Add(go);
            }
        }
        foreach (GameObject go in bottomEnergyTiles)
        {
            if (go.GetComponent<CheckerEnergySourse>().isTarget)
            {
                winnigTiles.Add(go);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Returns the first index flagged isEmpty, or -5 when none is.
    /// </summary>
    private int findEmpty()
    {
        for (int i = 0; i < 16; i++)
        {
            if (tiles[i].GetComponent<TileCheckerController>().isEmpty)
            {
                return i;
            }
        }
        return -5;
    }

    /// <summary>
    /// Returns true only when a slide happened; with the screwdriver flag set it opens the plumber
    /// view and returns false.
    /// </summary>
    public bool trySwap(GameObject tile)
    {
        if (SonicScrewDriver)
        {
            OpenPlumber(tile);
            
        }
        else
        {
            int emptyTileNumber = findEmpty();
            int tileNumber = findNumber(tile);
            // & binds tighter than ||, so each exclusion stays with its own case. The exclusions
            // stop row wraps: tile 5 with empty 4 slides, but tile 4 with empty 3 is refused. The
            // not-found values -5 and -11 match none of these tests.
            if ((emptyTileNumber == tileNumber - 1)&(emptyTileNumber != 3) & (emptyTileNumber != 7) & (emptyTileNumber != 11)
                || (emptyTileNumber == tileNumber + 1) & (emptyTileNumber!=4) & (emptyTileNumber != 8) & (emptyTileNumber != 12)
                || emptyTileNumber == tileNumber + 4
                || emptyTileNumber == tileNumber - 4)
            {
                //swap tile positions
                Vector3 tarPos = tiles[emptyTileNumber].transform.position;
                tiles[emptyTileNumber].transform.position = tiles[tileNumber].transform.position;
                tiles[tileNumber].transform.position = tarPos;

                GameObject emptyTile = tiles[emptyTileNumber];
                tiles[emptyTileNumber] = tiles[tileNumber];
                tiles[tileNumber] = emptyTile;

                EnergyProliferate();

                return true;
            }

        }
        return false;
    }

    /// <summary>
    /// Turns the checker object 90 degrees and the plumber object -9 degrees about Y, and stores
    /// the clicked cell; PlumberController.Confirm undoes both turns by the same amounts.
    /// </summary>
    private void OpenPlumber(GameObject tile)
    {
        Debug.Log("SonicScrewDriver active");
        GameObject.FindGameObjectWithTag("CheckerGame").transform.Rotate(0f, 90f, 0f);
        GameObject.FindGameObjectWithTag("PlumberGame").transform.Rotate(0f, -9f, 0f);
        GameObject.FindGameObjectWithTag("PlumberController").GetComponent<PlumberController>().modifuingTile = tile;
        SonicScrewDriver = false;
    }

    private int findNumber(GameObject tile)
    {
        for (int i = 0; i < 16; i++)
        {
            if (tiles[i] == tile)
            {
                return i;
            }
        }
        return -11;
    }

    /// <summary>
    /// Rebuilds lit state from scratch: everything except the left sources is cleared first, which
    /// lets the toggles and !isActive guards below mark each cell once.
    /// </summary>
    public void EnergyProliferate()
    {
        foreach (GameObject go in tiles)
        {
            go.GetComponent<TileCheckerController>().isActive = false;
            go.GetComponent<TileCheckerController>().ChangeSprite();
        }
        foreach (GameObject go in topEnergyTiles)
        {
            go.GetComponent<CheckerEnergySourse>().isActive = false;
            go.GetComponent<CheckerEnergySourse>().ChangeSprite();
        }
        foreach (GameObject go in RightEnergyTiles)
        {
            go.GetComponent<CheckerEnergySourse>().isActive = false;
            go.GetComponent<CheckerEnergySourse>().ChangeSprite();
        }
        foreach (GameObject go in bottomEnergyTiles)
        {
            go.GetComponent<CheckerEnergySourse>().isActive = false;
            go.GetComponent<CheckerEnergySourse>().ChangeSprite();
        }
        // Left sources only refresh their sprite and their isActive is not read, so every row
        // whose first cell has an open left side is fed. The !isActive test skips a row start
        // already lit by an earlier row.
        for (int i = 0; i < 4; i++)
        {
            LeftEnergySourceTiles[i].GetComponent<CheckerEnergySourse>().ChangeSprite();
            if ((tiles[i*4].GetComponent<TileCheckerController>().getLeftSideConnection() == 1) & !tiles[i * 4].GetComponent<TileCheckerController>().isActive)
            {
                tiles[i * 4].GetComponent<TileCheckerController>().changeActive();
                CheckAdjacentTiles(i * 4);
            }
        }
        // Victory needs a non-empty target list with every entry lit.
        bool allTargetsLit = true;
        foreach (GameObject go in winnigTiles)
        {
            if (go.GetComponent<CheckerEnergySourse>().isActive == false)
            {
                allTargetsLit = false;
            }
        }
        if (winnigTiles.Count > 0 & allTargetsLit)
        {
            Victory();
        }

    }

    private void Victory()
    {
        Debug.Log("victory");

        final.SetActive(true);
        GameObject.FindGameObjectWithTag("CheckerGame").SetActive(false);
    }

    /// <summary>
    /// A depth-first flood from a lit cell: each open side facing an open side of an unlit
    /// neighbour lights that neighbour and recurses. Cells are entered only right after being lit,
    /// so each is expanded at most once per pass. Returns false only for an index outside 0..15.
    /// </summary>
    public Boolean CheckAdjacentTiles(int tileNumber)
    {
        Debug.Log("cheking adjustments for " + tiles[tileNumber].name);
        if ((tileNumber < 0) || (tileNumber > 15))
        {
            return false;
        }
        if (((tileNumber - 4) >= 0) && ((tileNumber - 4) < 16)
            && (tiles[tileNumber].GetComponent<TileCheckerController>().getTopSideConnection() == 1)
           && !tiles[tileNumber - 4].GetComponent<TileCheckerController>().isActive
           && (tiles[tileNumber - 4].GetComponent<TileCheckerController>().getBottomSideConnection() == 1))
        {
            tiles[tileNumber - 4].GetComponent<TileCheckerController>().changeActive();
            CheckAdjacentTiles(tileNumber - 4);
        }
        else if ((tileNumber - 4 < 0) && (tiles[tileNumber].GetComponent<TileCheckerController>().getTopSideConnection() == 1))
        {
            // In row 0 the index equals the column. The edge was cleared before the pass and this
            // cell is expanded only once, so the toggle leaves it lit.
            topEnergyTiles[tileNumber].GetComponent<CheckerEnergySourse>().changeActive();
        }


        // There is no edge case on the left, where the sources feed in. Column 0 is excluded so
        // that index 4 does not link to index 3 on the row above.
        if ((tileNumber > 0) && ((tileNumber - 1) < 16)
                    && (tileNumber != 0)
                    && (tileNumber != 4)
                    && (tileNumber != 8)
                    && (tileNumber != 12)
                    && (tiles[tileNumber].GetComponent<TileCheckerController>().getLeftSideConnection() == 1)
                    && !tiles[tileNumber - 1].GetComponent<TileCheckerController>().isActive
                    && (tiles[tileNumber - 1].GetComponent<TileCheckerController>().getRightSideConnection() == 1))
        {

            tiles[tileNumber - 1].GetComponent<TileCheckerController>().changeActive();
            CheckAdjacentTiles(tileNumber - 1);
        }


        if (((tileNumber + 1) > 0) && ((tileNumber + 1) < 16)
                    && (tileNumber!=3)
            && (tileNumber != 7)
            && (tileNumber != 11)
            && (tileNumber != 15)
            && (tiles[tileNumber].GetComponent<TileCheckerController>().getRightSideConnection() == 1)
                    && !tiles[tileNumber + 1].GetComponent<TileCheckerController>().isActive
                    && (tiles[tileNumber + 1].GetComponent<TileCheckerController>().getLeftSideConnection() == 1))
        {

            tiles[tileNumber + 1].GetComponent<TileCheckerController>().changeActive();
            CheckAdjacentTiles(tileNumber + 1);
        }
        else if (((tileNumber == 3) || (tileNumber == 7) || (tileNumber == 11) || (tileNumber == 15))
            && (tiles[tileNumber].GetComponent<TileCheckerController>().getRightSideConnection() == 1))
        {

            // Only column 3 cells reach this; tileNumber/4 is the row, for example 11/4 = 2 gives
            // the third right edge cell.
            RightEnergyTiles[((tileNumber / 4))].GetComponent<CheckerEnergySourse>().changeActive();
        }


        if (((tileNumber + 4) > 0) && ((tileNumber + 4) < 16)
                    && (tiles[tileNumber].GetComponent<TileCheckerController>().getBottomSideConnection() == 1)
                    && !tiles[tileNumber + 4].GetComponent<TileCheckerController>().isActive
                    && (tiles[tileNumber + 4].GetComponent<TileCheckerController>().getTopSideConnection() == 1))
        {
            tiles[tileNumber + 4].GetComponent<TileCheckerController>().changeActive();
            CheckAdjacentTiles(tileNumber + 4);
        }
        else if (((tileNumber + 4) > 15)&&(tiles[tileNumber].GetComponent<TileCheckerController>().getBottomSideConnection() == 1))
        {
            // Only row 3 cells reach this; (tileNumber + 4) % 4 is the column, for example 13
            // gives 17 % 4 = 1.
            bottomEnergyTiles[((tileNumber + 4) % 4)].GetComponent<CheckerEnergySourse>().changeActive();
        }


        return true;
    }


}
