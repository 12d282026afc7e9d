/*
 * Each test drives the example's scene as a player would, clicks going through Scene.Click, and
 * then checks positions, the order of the controllers' tile arrays, y and z angles, and which
 * tiles and edge cells are lit. xUnit makes a new instance for every test, so the constructor
 * rebuilds and restarts the scene each time and no test sees another's clicks. The helpers look
 * objects up by name with GameObject.Find, which skips inactive objects.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The scene is shared state, so no two tests run at the same time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test a job of shared/JOBS.md through the example's scene, clicks sent as OnMouseDown, then
/// the rules the jobs rest on.
/// </summary>
public class JobTests
{
    /// <summary>
    /// Load clears the scene list and builds new objects, so every test starts from the boards set
    /// in Scene's tables.
    /// </summary>
    public JobTests()
    {
        Scene.Load();
        Scene.Start();
    }

    static ChecksControllerScript Checks
    {
        // Looked up again on each read, since each test's Load makes new controller objects.
        get { return GameObject.Find("CheckerController").GetComponent<ChecksControllerScript>(); }
    }

    static PlumberController Plumber
    {
        get { return GameObject.Find("PlumberController").GetComponent<PlumberController>(); }
    }

    /// <summary>
    /// Lit means isActive and the active sprite shown; the two must agree.
    /// </summary>
    static bool Lit(string name)
    {
        GameObject go = GameObject.Find(name);
        // Make adds a Transform and a SpriteRenderer before any script, and neither is a
        // MonoBehaviour, so this returns the tile's or edge cell's script.
        MonoBehaviour script = go.GetComponent<MonoBehaviour>();
        // Reflection lets one helper read isActive from any script type that has that public
        // field.
        bool active = (bool)script.GetType().GetField("isActive").GetValue(script);
        // Lit sprite names end in "-lit"; unlit ones end in "-unlit" and the empty slot's is
        // "empty", so neither matches.
        Assert.Equal(active, go.GetComponent<SpriteRenderer>().sprite.name.EndsWith("-lit"));
        return active;
    }

    static void AssertLit(string[] lit, string[] unlit)
    {
        Assert.All(lit, name => Assert.True(Lit(name), name + " should be lit"));
        Assert.All(unlit, name => Assert.False(Lit(name), name + " should be unlit"));
    }

    /// <summary>
    /// The y angle is a board's turn when opened; the z angle is a tile's own turn.
    /// </summary>
    static float Angle(string name, bool y = false)
    {
        Vector3 angles = GameObject.Find(name).transform.rotation.eulerAngles;
        return y ? angles.y : angles.z;
    }

    static void Click(params string[] names)
    {
        foreach (string name in names)
        {
            Scene.Click(name);
        }
    }

    [Fact]
    public void Start_LightsTheCheckerBoardFromTheLeftAndThePipeBoardFromItsLitSource()
    {
        AssertLit(new[] { "c0", "c1", "c4", "c5", "c6", "c7", "c8", "c11", "c12", "c13", "pL0", "p0", "p1", "p2", "pT1" },
            new[] { "c9", "c10", "c14", "c15", "cR0", "cB2", "p3", "p4" });
        // Only cR0 and cB2 were made targets in Load, listed here in the order they were built.
        Assert.Equal(new[] { "cR0", "cB2" }, Checks.winnigTiles.Select(go => go.name));
    }

    [Fact]
    public void Slide_TradesATileWithTheEmptySlotOnScreenAndInTilesAndRelights()
    {
        // Positions are taken before the click so the swap can be checked both ways.
        Vector3 tile = GameObject.Find("c6").transform.position;
        Vector3 empty = GameObject.Find("c2").transform.position;
        Click("c6");
        Assert.Equal(empty, GameObject.Find("c6").transform.position);
        Assert.Equal(tile, GameObject.Find("c2").transform.position);
        Assert.Equal("c6", Checks.tiles[2].name);
        Assert.Equal("c2", Checks.tiles[6].name);
        AssertLit(new[] { "c6", "c3", "cR0" }, new[] { "c7", "c11" });
    }

    [Fact]
    public void Relight_ClickingAnEdgeCellLeavesTheBoardAsItWas()
    {
        // The test StartsWith is case-sensitive, so CheckerGame and CheckerController are left
        // out; this keeps the checker tiles and edge cells.
        string[] names = Scene.Objects.Where(go => go.name.StartsWith("c") && go.GetComponent<MonoBehaviour>() != null)
            .Select(go => go.name).ToArray();
        bool[] before = names.Select(Lit).ToArray();
        Click("cL0", "cR2", "cB1");
        Assert.Equal(before, names.Select(Lit).ToArray());
    }

    [Fact]
    public void Win_ShowsTheFinalPictureOnceEveryTargetIsLit()
    {
        ChecksControllerScript checks = Checks;
        Click("c6");
        Assert.True(Lit("cR0"));
        Assert.False(checks.final.activeSelf);
        Click("c7");
        Assert.True(checks.final.activeSelf);
        Assert.Null(GameObject.Find("CheckerGame"));
        Assert.Null(GameObject.Find("c0"));
    }

    [Fact]
    public void ScrewDriver_EachClickArmsOrDisarms()
    {
        Click("ScrewDriver");
        Assert.True(Checks.SonicScrewDriver);
        Click("ScrewDriver");
        Assert.False(Checks.SonicScrewDriver);
    }

    [Fact]
    public void OpenPipeBoard_TheArmedClickTurnsTheBoardsInsteadOfSliding()
    {
        Vector3 position = GameObject.Find("c6").transform.position;
        // ScrewDriver arms, so the click on c6 opens the pipe board for that tile instead of
        // sliding it.
        Click("ScrewDriver", "c6");
        Assert.Equal(position, GameObject.Find("c6").transform.position);
        Assert.Equal("c6", Checks.tiles[6].name);
        // The checker board is turned to 90 degrees about y, and the pipe board goes from its
        // starting 9 to 0.
        Assert.Equal(90f, Angle("CheckerGame", true));
        Assert.Equal(0f, Angle("PlumberGame", true));
        Assert.Equal("c6", Plumber.modifuingTile.name);
        Assert.False(Checks.SonicScrewDriver);
    }

    [Fact]
    public void TurnPipe_AQuarterTurnThenTheFloodRuns()
    {
        Click("p3");
        Assert.Equal(90f, Angle("p3"));
        AssertLit(new[] { "p3", "pT1", "pT3", "pR0" }, new string[0]);
    }

    [Fact]
    public void PickSource_ALeftSourceBecomesTheOnlyLitOneAndAnOutletOnlyRefloods()
    {
        Click("pL2");
        AssertLit(new[] { "pL2", "p8", "p9" }, new[] { "pL0", "pL1", "pL3", "p0", "pT1" });
        Click("pT0");
        AssertLit(new[] { "pL2", "p8", "p9" }, new[] { "pL0", "pT0", "p0" });
    }

    [Fact]
    public void Confirm_ReshapesTheTileFromTheLitOutletsAndTurnsBack()
    {
        // Arm, pick c1, give p3 a quarter turn, then confirm the shape that the lit outlets give.
        Click("ScrewDriver", "c1", "p3", "Confirm");
        TileCheckerController tile = GameObject.Find("c1").GetComponent<TileCheckerController>();
        Assert.Equal(new[] { 1, 1, 0, 0 }, new[] { tile.getLeftSideConnection(), tile.getTopSideConnection(),
            tile.getRightSideConnection(), tile.getBottomSideConnection() });
        // The reshaped c1 sits at 90 degrees with the corner shape, a turn that gives the sides
        // asserted above.
        Assert.Equal(90f, Angle("c1"));
        Assert.Equal("corner-lit", GameObject.Find("c1").GetComponent<SpriteRenderer>().sprite.name);
        Assert.True(Lit("cT1"));
        Assert.Equal(0f, Angle("CheckerGame", true));
        Assert.Equal(9f, Angle("PlumberGame", true));
    }

    [Fact]
    public void Confirm_GivesEveryShapeItsSidesWhateverAngleTheTileHad()
    {
        // Top, right, bottom flags; c1 starts turned, and the straight pipe comes twice in a row.
        int[][] cases = { new[] { 1, 0, 0 }, new[] { 0, 1, 0 }, new[] { 0, 0, 1 }, new[] { 1, 1, 0 },
            new[] { 0, 1, 1 }, new[] { 1, 0, 1 }, new[] { 1, 1, 1 }, new[] { 0, 1, 0 }, new[] { 0, 1, 0 } };
        foreach (int[] flags in cases)
        {
            // Every pass opens the pipe board on c1 again, so each case starts from the shape and
            // angle the last Confirm left.
            Click("ScrewDriver", "c1");
            GameObject[][] outlets = { Plumber.topEnergyTiles, Plumber.RightEnergyTiles, Plumber.bottomEnergyTiles };
            for (int side = 0; side < 3; side++)
            {
                for (int i = 0; i < 4; i++)
                {
                    // Outlets are lit directly rather than by a flood, two on each chosen side, so
                    // Confirm reads only these flags.
                    outlets[side][i].GetComponent<StartEnergyTileController>().isActive = flags[side] == 1 && i < 2;
                }
            }
            Click("Confirm");
            TileCheckerController tile = GameObject.Find("c1").GetComponent<TileCheckerController>();
            // The left side is expected to stay open in every case, with the other three sides
            // taken from the flags.
            Assert.Equal(new[] { 1, flags[0], flags[1], flags[2] }, new[] { tile.getLeftSideConnection(),
                tile.getTopSideConnection(), tile.getRightSideConnection(), tile.getBottomSideConnection() });
        }
    }

    [Fact]
    public void Flood_LightsOutletsAtTheEdgesAndNeverCrossesARowsEnd()
    {
        // c4 is open to the left beside c3, the end of row 0; the empty slot stays dark.
        AssertLit(new[] { "c4", "cR2", "cB1" }, new[] { "c3", "c2", "cR0" });
        Click("p3");
        AssertLit(new[] { "p3", "pR0", "pT3" }, new[] { "p4" });
        Click("pL1");
        AssertLit(new[] { "p4", "p5" }, new[] { "p3", "pR0" });
    }

    [Fact]
    public void Slide_RefusedWhenNotBesideTheEmptySlotOrOnlyAcrossARowsEnd()
    {
        Vector3 position = GameObject.Find("c0").transform.position;
        // c0 is two slots from the empty slot 2 in the same row, so the click must not move it.
        Click("c0");
        Assert.Equal(position, GameObject.Find("c0").transform.position);
        // With the empty slot at 3, c4 at 4 touches it only across the row's end.
        Click("c3");
        position = GameObject.Find("c4").transform.position;
        Click("c4");
        Assert.Equal(position, GameObject.Find("c4").transform.position);
        // With the empty slot at 4, c7 now at 3 touches it only across the row's end.
        Click("c7", "c6", "c5", "c4");
        // After the four slides, the empty tile c2 has ended up in slot 4.
        Assert.Equal("c2", Checks.tiles[4].name);
        position = GameObject.Find("c7").transform.position;
        Click("c7");
        Assert.Equal(position, GameObject.Find("c7").transform.position);
    }
}
