/*
 * Sets the starting values of the program's shared static state. It builds the maze grids sized
 * COLS by ROWS, the stack, the player-path set and coin lists, the highlight colours, the wall and
 * floor materials, a gold coin cylinder, the player model and three sound players.
 */
using System;

namespace j;

public partial class Program
{
    // начальные значения глобальных переменных
    public static void ft()
    {
        // labyrinth, cells and blocks share one shape and are indexed [column, row], so a cell's
        // state, floor tile and wall cube sit at the same index.
        labyrinth = new CellState[COLS, ROWS];
        cells = new Graph3D.RectangleT[COLS, ROWS];
        blocks = new Graph3D.CubeT[COLS, ROWS];
        direction = new int[5]; // используются direction[1]..direction[4]
        _stack = new System.Collections.Generic.Stack<int>();
        playerPath = new System.Collections.Generic.HashSet<System.Tuple<int,int>>();
        coinsPos = new System.Collections.Generic.List<System.Tuple<int, int>>();
        coins = new System.Collections.Generic.List<Graph3D.CylinderT>();
        PLAYER_PATH_COLOR = System.Windows.Media.Colors.Yellow;
        PATH_COLOR = System.Windows.Media.Colors.LightGreen;
        NOPATH_COLOR = System.Windows.Media.Colors.LightPink;
        mat = Graph3D.Graph3D.ImageMaterial("wood1.jpg");
        matCell = new System.Windows.Media.Media3D.DiffuseMaterial(new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Beige));
        // A gold coin cylinder is made at the origin (0, 0, 0) rather than at any maze cell.
        _coin3 = Graph3D.Graph3D.Cylinder(0, 0, 0.5, 0.3, 0.05, System.Windows.Media.Colors.Gold);
        // The player model starts at the scene point (START_COL, START_ROW, 0), so grid
        // coordinates are used directly as scene coordinates.
        boy = Graph3D.Graph3D.FileModel3D(START_COL, START_ROW, 0, "boy.obj");
        // Each sound file is named by a relative path, so it is looked up from the current working
        // directory.
        spMoneta = new System.Media.SoundPlayer("moneta.wav");
        spPobeda = new System.Media.SoundPlayer("pobeda.wav");
        spShag = new System.Media.SoundPlayer("shag.wav");
    }
}
