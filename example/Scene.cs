using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Builds in code the scene that Unity would load, sends Start and clicks, and draws the screen as
/// text. Sprites are blank placeholders named for what they would show.
/// </summary>
public static class Scene
{
    public static readonly List<GameObject> Objects = new List<GameObject>();

    // Base sides of each shape, as Confirm stores them; the z angle turns them.
    static readonly int[] Straight = { 1, 0, 1, 0 };
    static readonly int[] Corner = { 1, 1, 0, 0 };
    static readonly int[] Tee = { 1, 1, 1, 0 };
    static readonly int[] Cross = { 1, 1, 1, 1 };
    static readonly int[] Closed = { 0, 0, 0, 0 };

    // Checker board by slot, row-major: slot 2 is empty; sliding c6 up, then c7 left, lights both
    // targets (right outlet 0 and bottom outlet 2).
    static readonly int[][] CheckerShapes = { Straight, Straight, Closed, Straight, Straight, Straight, Straight, Corner,
        Corner, Cross, Straight, Tee, Straight, Corner, Straight, Corner };
    static readonly float[] CheckerAngles = { 90, 90, 0, 90, 90, 90, 90, 180, 90, 0, 0, 0, 90, 180, 0, 270 };

    // Pipe board: flooding row 0 lights top outlet 1; one turn of p3 adds top outlet 3 and right
    // outlet 0.
    static readonly int[][] PipeShapes = { Straight, Cross, Straight, Tee, Straight, Straight, Corner, Straight,
        Straight, Corner, Tee, Straight, Cross, Straight, Corner, Straight };
    static readonly float[] PipeAngles = { 90, 0, 90, 0, 90, 90, 0, 0, 90, 180, 90, 0, 0, 90, 270, 0 };

    static readonly string[] Edges = { "L", "T", "R", "B" };

    /// <summary>
    /// Starts an empty scene and builds both boards, their controllers, the buttons and the final
    /// picture, inactive.
    /// </summary>
    public static void Load()
    {
        SceneManager.LoadScene("Game");
        Objects.Clear();

        GameObject checkerGame = Make("CheckerGame", null);
        checkerGame.tag = "CheckerGame";
        GameObject checkerController = Make("CheckerController", null);
        checkerController.tag = "CheckerController";
        ChecksControllerScript checks = checkerController.AddComponent<ChecksControllerScript>();
        for (int i = 0; i < 16; i++)
        {
            GameObject go = Make("c" + i, checkerGame);
            Place(go, checkerGame, i / 4, i % 4);
            go.transform.rotation = Quaternion.Euler(0f, 0f, CheckerAngles[i]);
            TileCheckerController tile = go.AddComponent<TileCheckerController>();
            tile.isEmpty = CheckerShapes[i] == Closed;
            tile.sides = (int[])CheckerShapes[i].Clone();
            tile.activeSprite1 = Sprite("corner-lit");
            tile.nonActiveSprite1 = Sprite("corner-unlit");
            tile.activeSprite2 = Sprite("straight-lit");
            tile.nonActiveSprite2 = Sprite("straight-unlit");
            tile.activeSprite3 = Sprite("tee-lit");
            tile.nonActiveSprite3 = Sprite("tee-unlit");
            tile.activeSprite4 = Sprite("cross-lit");
            tile.nonActiveSprite4 = Sprite("cross-unlit");
            string shape = tile.isEmpty ? "empty" : ShapeName(CheckerShapes[i]);
            tile.activeSprite = Sprite(tile.isEmpty ? shape : shape + "-lit");
            tile.nonActiveSprite = Sprite(tile.isEmpty ? shape : shape + "-unlit");
            go.GetComponent<SpriteRenderer>().sprite = tile.nonActiveSprite;
            checks.tiles[i] = go;
        }
        GameObject[][] checkerEdges = { checks.LeftEnergySourceTiles, checks.topEnergyTiles, checks.RightEnergyTiles, checks.bottomEnergyTiles };
        for (int e = 0; e < 4; e++)
        {
            for (int i = 0; i < 4; i++)
            {
                GameObject go = Make("c" + Edges[e] + i, checkerGame);
                PlaceEdge(go, checkerGame, e, i);
                CheckerEnergySourse cell = go.AddComponent<CheckerEnergySourse>();
                cell.isSource = e == 0;
                cell.isActive = e == 0;
                cell.isTarget = (e == 2 && i == 0) || (e == 3 && i == 2);
                string kind = e == 0 ? "source" : "outlet";
                cell.activeSprite = Sprite(kind + "-lit");
                cell.nonActiveSprite = Sprite(kind + "-unlit");
                cell.targetActiveSprite = Sprite("target-lit");
                cell.TargetNonActiveSprite = Sprite("target-unlit");
                cell.ChangeSprite();
                checkerEdges[e][i] = go;
            }
        }

        GameObject plumberGame = Make("PlumberGame", null);
        plumberGame.tag = "PlumberGame";
        plumberGame.transform.position = new Vector3(10f, 0f, 0f);
        // Opening the pipe board turns it by -9 degrees about y, so it starts at 9 to face front.
        plumberGame.transform.rotation = Quaternion.Euler(0f, 9f, 0f);
        GameObject plumberControllerObject = Make("PlumberController", null);
        plumberControllerObject.tag = "PlumberController";
        PlumberController plumber = plumberControllerObject.AddComponent<PlumberController>();
        for (int i = 0; i < 16; i++)
        {
            GameObject go = Make("p" + i, plumberGame);
            Place(go, plumberGame, i / 4, i % 4);
            go.transform.rotation = Quaternion.Euler(0f, 0f, PipeAngles[i]);
            TilePlumberController tile = go.AddComponent<TilePlumberController>();
            tile.sides = (int[])PipeShapes[i].Clone();
            tile.activeSprite = Sprite(ShapeName(PipeShapes[i]) + "-lit");
            tile.nonActiveSprite = Sprite(ShapeName(PipeShapes[i]) + "-unlit");
            go.GetComponent<SpriteRenderer>().sprite = tile.nonActiveSprite;
            plumber.tiles[i] = go;
        }
        GameObject[][] pipeEdges = { plumber.LeftEnergySourceTiles, plumber.topEnergyTiles, plumber.RightEnergyTiles, plumber.bottomEnergyTiles };
        for (int e = 0; e < 4; e++)
        {
            for (int i = 0; i < 4; i++)
            {
                GameObject go = Make("p" + Edges[e] + i, plumberGame);
                PlaceEdge(go, plumberGame, e, i);
                StartEnergyTileController cell = go.AddComponent<StartEnergyTileController>();
                cell.isSource = e == 0;
                cell.isActive = e == 0 && i == 0;
                string kind = e == 0 ? "source" : "outlet";
                cell.activeSprite = Sprite(kind + "-lit");
                cell.nonActiveSprite = Sprite(kind + "-unlit");
                cell.ChangeSprite();
                pipeEdges[e][i] = go;
            }
        }

        Make("ScrewDriver", null).AddComponent<ScrewDriver>().controller = checkerController;
        Make("Confirm", null).AddComponent<confirmScript>().controller = plumberControllerObject;
        checks.final = Make("FinalPicture", null);
        checks.final.GetComponent<SpriteRenderer>().sprite = Sprite("final-picture");
        checks.final.SetActive(false);
    }

    /// <summary>
    /// Sends Start to every object, as Unity does once the scene is loaded.
    /// </summary>
    public static void Start()
    {
        foreach (GameObject go in Objects)
        {
            go.SendMessage("Start");
        }
    }

    /// <summary>
    /// A click on the active object of that name; a name no active object has changes nothing.
    /// </summary>
    public static void Click(string name)
    {
        GameObject go = GameObject.Find(name);
        if (go != null)
        {
            go.SendMessage("OnMouseDown");
        }
    }

    /// <summary>
    /// Each active board as a grid by its objects' positions, each cell its name, sprite and z
    /// angle; then the final picture when it shows.
    /// </summary>
    public static string Screen()
    {
        StringBuilder screen = new StringBuilder();
        foreach (string tag in new[] { "CheckerGame", "PlumberGame" })
        {
            GameObject board = GameObject.FindGameObjectWithTag(tag);
            if (board == null)
            {
                continue;
            }
            screen.AppendLine(board.name + ", y angle " + board.transform.rotation.eulerAngles.y);
            string[,] cells = new string[6, 6];
            foreach (GameObject go in Objects)
            {
                if (go.transform.parent == board.transform)
                {
                    int row = 1 - (int)Math.Round(go.transform.position.y);
                    int column = (int)Math.Round(go.transform.position.x - board.transform.position.x);
                    cells[row, column] = go.name + " " + go.GetComponent<SpriteRenderer>().sprite.name + " " + go.transform.rotation.eulerAngles.z;
                }
            }
            for (int row = 0; row < 6; row++)
            {
                for (int column = 0; column < 6; column++)
                {
                    screen.Append((cells[row, column] ?? "").PadRight(22));
                }
                screen.AppendLine();
            }
        }
        GameObject final = GameObject.Find("FinalPicture");
        if (final != null)
        {
            screen.AppendLine("final picture: " + final.name + " " + final.GetComponent<SpriteRenderer>().sprite.name);
        }
        return screen.ToString();
    }

    static GameObject Make(string name, GameObject board)
    {
        GameObject go = new GameObject(name);
        go.AddComponent<SpriteRenderer>();
        if (board != null)
        {
            go.transform.SetParent(board.transform);
        }
        Objects.Add(go);
        return go;
    }

    // A board's tiles lie at x = board's x + column + 1 and y = -row; its edge cells ring them.
    static void Place(GameObject go, GameObject board, int row, int column)
    {
        go.transform.position = new Vector3(board.transform.position.x + column + 1, -row, 0f);
    }

    static void PlaceEdge(GameObject go, GameObject board, int edge, int i)
    {
        int[] rows = { i, -1, i, 4 };
        int[] columns = { -1, i, 4, i };
        Place(go, board, rows[edge], columns[edge]);
    }

    static string ShapeName(int[] sides)
    {
        return sides == Straight ? "straight" : sides == Corner ? "corner" : sides == Tee ? "tee" : "cross";
    }

    static Sprite Sprite(string name)
    {
        return new Sprite { name = name };
    }
}
