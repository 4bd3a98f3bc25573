/*
 * Runs a 3D maze game on a 21 by 21 grid: a random depth-first carve builds the maze in labyrinth,
 * floor tiles and wall cubes are cloned from template objects, and the player steers a model with
 * the arrow keys to collect every coin and then reach the exit. All state lives in static fields
 * shared by the methods. RunGame builds the window, templates and side panel, then calls NewGame,
 * which rebuilds the maze, runs FindPath without painting to measure the route and dead ends, and
 * scatters coins. HandleKeyDown feeds PlayerMove, which updates position, coins, the key flag and
 * the figures PrintInfo shows, and ends the round through IsGameOver; clicking the victory image
 * starts a new round.
 */
using System;

namespace j;

public partial class Program
{
    /// <summary>
    /// MakeLabyrinth writes WALL, EMPTY and FREE; FindPath and PlayerMove then overwrite non-wall
    /// cells with PATH or NOPATH, and every later check only asks whether a cell is WALL or FREE.
    /// </summary>
    public const CellState EMPTY   = CellState.EMPTY;   // пустая клетка, не обработанная
    public const CellState FREE    = CellState.FREE;    // свободная клетка, станет частью лабиринта
    public const CellState PATH    = CellState.PATH;    // часть пути игрока
    public const CellState NOPATH  = CellState.NOPATH;  // часть тупика
    public const CellState WALL    = CellState.WALL;    // cтена: клетка-препятствие
    public const CellState COIN    = CellState.COIN;    // монета

    public const double CELL_SIZE = 1.0;
    /// <summary>
    /// Cubes and tiles are 0.9 wide but placed at whole-number coordinates, so neighbours leave a
    /// 0.1 gap.
    /// </summary>
    public const double CUBE_SIZE = 0.90;
    /// <summary>
    /// Both must stay odd so that indices 0 and 20 are all wall and odd indices are rooms; the
    /// loops in MakeLabyrinth, FindPath and NewGame run to the literal 20, so they only match while
    /// these stay 21.
    /// </summary>
    public const int COLS = 21;
    public const int ROWS = 21;
    
    /// <summary>
    /// Turning uses lastDir minus the new direction times 90 degrees, so the order UP, RIGHT, DOWN,
    /// LEFT must stay one step apart going clockwise.
    /// </summary>
    public const int UP    = 0; // Константы для направлений движений
    public const int RIGHT = 1;
    public const int DOWN  = 2;
    public const int LEFT  = 3;
    /// <summary>
    /// Start and exit must have both coordinates odd, since only such cells are rooms the carve
    /// visits.
    /// </summary>
    public const int START_COL = 1;
    public const int START_ROW = 19;
    public const int END_COL   = 19;
    public const int END_ROW   = 1;
    
    public static Graph3D.BoxT player;               // игрок
    public static Graph3D.CubeT block;               // блок: стена и блок лабиринта
    public static Graph3D.RectangleT cell;              // запас ячейки лабиринта
    public static System.Windows.Media.Media3D.Material mat;             // материал для кубов стен
    public static System.Windows.Media.Media3D.Material matCell;           // материал для ячеек рабочего поля
    
    /// <summary>
    /// Indexed [col, row].
    /// </summary>
    public static CellState[,] labyrinth;               // переменная лабиринта
    public static Graph3D.RectangleT[,] cells;
    public static Graph3D.CubeT[,] blocks;
    /// <summary>
    /// MakeLabyrinth fills slots 1..k, with k at most 4, with the directions still open; slot 0 is
    /// not used.
    /// </summary>
    public static int[] direction;                 // временные массивы
    
    public static System.Windows.Media.Color PLAYER_PATH_COLOR;   // цвет следов человечка
    /// <summary>
    /// Holds grid positions packed as col*1000+row, e.g. (3,17) becomes 3017 and is unpacked by
    /// /1000 and %1000; MakeLabyrinth and FindPath both clear it before use.
    /// </summary>
    public static System.Collections.Generic.Stack<int> _stack;
    /// <summary>
    /// Tuple compares by value, so each visited cell is stored once.
    /// </summary>
    public static System.Collections.Generic.HashSet<System.Tuple<int,int>> playerPath;
    public static System.Tuple<int,int> lastCell; // последняя ячейка на пути игрока
    /// <summary>
    /// Set by IsGameOver; PlayerMove ignores input while it is true, and NewGame clears it.
    /// </summary>
    public static bool flgGameOver; // окончание игры
    public static Graph3D.RectangleT imageWin;     // изображение для победы
    /// <summary>
    /// FindPath counts the start and exit cells as well as every cell between them.
    /// </summary>
    public static int lenPath;  // длина кратчайшего пути
    /// <summary>
    /// Number of cells FindPath backed out of, not every dead-end cell of the maze.
    /// </summary>
    public static int lenTupik; // длина тупиков
    public static System.Windows.Media.Color PATH_COLOR;     // цвет кратчайшего пути
    public static System.Windows.Media.Color NOPATH_COLOR;   // цвет тупиков
    public static Graph3D.CylinderT _coin3;
    
    public static int totalCoins; // общее кол-во монет
    public static int foundCoins;   // кол-во найденных монет
    /// <summary>
    /// Filled together with coins by HidingCoins; collecting a coin removes its position here and
    /// destroys its object, but the object stays in coins.
    /// </summary>
    public static System.Collections.Generic.List<System.Tuple<int, int>> coinsPos;
    public static System.Collections.Generic.List<Graph3D.CylinderT> coins;
    
    /// <summary>
    /// True once foundCoins equals totalCoins; IsGameOver requires it.
    /// </summary>
    public static bool flgKey;  // найден ли ключ
    public static int nMoves; // количество ходов
    
    public static System.Media.SoundPlayer spMoneta;
    public static System.Media.SoundPlayer spPobeda;
    public static System.Media.SoundPlayer spShag;
    
    public static Controls.TextBoxWPF tbSledy;
    public static Controls.TextBoxWPF tbCoins;
    
    public static Controls.ImageWPF imageKeyGrey;
    public static Graph3D.FileModelT boy;
    public static Controls.ImageWPF imageKeyGold;
    /// <summary>
    /// Direction the boy model currently faces; turns are computed from it.
    /// </summary>
    public static int lastDir;
    public static bool unitsInitialized;
    
    [System.STAThreadAttribute()]
    public static void Main()
    {
        // InitUnits runs first so the library configuration is set before RunGame creates the
        // window.
        InitUnits();
        ft();
        RunGame();
        Graph3D_implementation______.Graph3D_implementation______.ug();
        Controls_implementation______.Controls_implementation______.ub();
        GraphWPFBase_implementation______.GraphWPFBase_implementation______.tx();
        PABCSystem_implementation______.PABCSystem_implementation______.tn();
    }
    
    public static void Finish()
    {
    }
    
    public static void PrintInfo()
    {
        Graph3D.Graph3D.View3D.Title = "ИНФОРМАЦИЯ";
        // The subtitle lists, line by line, the move count, shortest route length, dead-end length
        // and coins found out of total.
        string s = "" + nMoves + "\n" + "Длина кратчайшего пути: " + lenPath + "\n" + "Длина тупиков: " + lenTupik + "\n" + "Найдено монет: " + foundCoins + "/" + totalCoins + "\n";
        PABCSystem.PABCSystem.th(ref s, !flgKey ? "КЛЮЧА НЕТ" : "КЛЮЧ ЕСТЬ");
        Graph3D.Graph3D.View3D.SubTitle = s;
        // The side-panel text boxes repeat the move count and the found/total coins.
        tbSledy.Text = nMoves.ToString();
        tbCoins.Text = PABCSystem.PABCSystem.tg("" + foundCoins + '/', totalCoins);
    }
    
    public static void MakeLabyrinth()
    {
        // n counts the rooms; for 21 by 21 that is 10*10 = 100.
        int n = 0;
        for (int row = 0; row <= 20; row++)
        {
            for (int col = 0; col <= 20; col++)
            {
                labyrinth[col, row] = WALL;
                // col*row is odd only when both are odd, so rooms sit on odd indices and every
                // even row and column stays wall.
                if (col * row % 2 == 1)
                {
                    labyrinth[col, row] = EMPTY;
                    n++;
                }
                // Every cell, walls included, gets its own floor tile just below z = 0.
                cells[col, row] = cell.Clone();
                cells[col, row].Position = Graph3D.Graph3D.P3D(col, row, -0.01);
            }
        }
        int x, y;
        x = START_COL;
        y = START_ROW;
        // Red start tile; ColorCell never repaints a tile that already has a colour.
        cells[x, y].Color = System.Windows.Media.Colors.Red;
        // Any room may be where the carve begins; the maze is connected regardless.
        do
        {
            x = PABCSystem.PABCSystem.Random(COLS);
            y = PABCSystem.PABCSystem.Random(ROWS);
        }
        while (!(x * y % 2 == 1)); // цикл до нахождения нечётных координат
        labyrinth[x, y] = FREE;
        // Counts rooms already joined to the maze.
        int kolEmpty = 1; // количество посещённых клеток
        _stack.Clear();
        _stack.Push(x * 1000 + y);
        // Recursive backtracker: each step either joins one new room through the wall beside it or
        // pops back, so exactly one route links any two rooms.
        while (kolEmpty < n)
        {
            int currentLoc = _stack.Peek();
            int k = 0; // число возможных направлений для продолжения пути
            x = currentLoc / 1000;
            // Each test looks at the wall cell next to the current room and the room two cells
            // away, e.g. from 3017 the down test checks wall (3,16) and room (3,15); the bounds
            // keep that room within 1..19.
            y = currentLoc % 1000 - 1;
            if ((y > 1) && (labyrinth[x, y] == WALL) && (labyrinth[x, y - 1] == EMPTY))
            {
                k = k + 1;
                direction[k] = DOWN; // можно идти вниз
            }
            x = currentLoc / 1000 + 1;
            y = currentLoc % 1000;
            if ((x < 19) && (labyrinth[x, y] == WALL) && (labyrinth[x + 1, y] == EMPTY))
            {
                k = k + 1;
                direction[k] = RIGHT; // можно идти вправо
            }
            x = currentLoc / 1000;
            y = currentLoc % 1000 + 1;
            if ((y < 19) && (labyrinth[x, y] == WALL) && (labyrinth[x, y + 1] == EMPTY))
            {
                k = k + 1;
                direction[k] = UP; // можно идти вверх
            }
            x = currentLoc / 1000 - 1;
            y = currentLoc % 1000;
            if ((x > 1) && (labyrinth[x, y] == WALL) && (labyrinth[x - 1, y] == EMPTY))
            {
                k = k + 1;
                direction[k] = LEFT; // можно идти влево
            }
            if (k > 0)
            {
                kolEmpty++;
                // Random(k)+1 picks one of the filled slots 1..k.
                int nr = PABCSystem.PABCSystem.Random(k) + 1; // выбираем случайное направление
                switch (direction[nr])
                {
                    case DOWN: // идём вниз
                    {
                        x = currentLoc / 1000;
                        y = currentLoc % 1000 - 1;
                        // Carving opens both the wall between and the new room, and pushing the
                        // new room makes it the next iteration's current cell.
                        labyrinth[x, y] = FREE;        // текущая стала свободной
                        labyrinth[x, y - 1] = FREE;  // перешли на несколько клеток вниз
                        //  обработанная ячейка – в стек
                        _stack.Push(x * 1000 + y - 1);
                        break;
                    }
                    case RIGHT: // идём вправо
                    {
                        x = currentLoc / 1000 + 1;
                        y = currentLoc % 1000;
                        labyrinth[x, y] = FREE;        // текущая стала свободной
                        labyrinth[x + 1, y] = FREE;  // перешли на несколько клеток вправо
                        //  обработанная ячейка – в стек
                        _stack.Push((x + 1) * 1000 + y);
                        break;
                    }
                    case UP: // идём вверх
                    {
                        x = currentLoc / 1000;
                        y = currentLoc % 1000 + 1;
                        labyrinth[x, y] = FREE;        // текущая стала свободной
                        labyrinth[x, y + 1] = FREE;  // перешли на несколько клеток вверх
                        //  обработанная ячейка – в стек
                        _stack.Push(x * 1000 + y + 1);
                        break;
                    }
                    case LEFT: // идём влево
                    {
                        x = currentLoc / 1000 - 1;
                        y = currentLoc % 1000;
                        labyrinth[x, y] = FREE;        // текущая стала свободной
                        labyrinth[x - 1, y] = FREE;  // перешли на несколько клеток влево
                        //  обработанная ячейка – в стек
                        _stack.Push((x - 1) * 1000 + y);
                        break;
                    }
                }
            }
            else
                _stack.Pop();
            // True once, when the last room is joined; the loop then ends, so the wall cubes are
            // built exactly once.
            if (kolEmpty == n)
            {
                for (int row = 0; row <= 20; row++)
                    for (int col = 0; col <= 20; col++)
                        if (labyrinth[col, row] == WALL)
                        {
                            blocks[col, row] = block.Clone();
                            // Raised to z = 0.5 so the cubes stand on the floor tiles.
                            blocks[col, row].Position = Graph3D.Graph3D.P3D(col, row, 0.5);
                        }
            }
        }
        // Green exit tile.
        cells[END_COL, END_ROW].Color = System.Windows.Media.Colors.Green;
        // Only the clones are shown; NewGame destroys them before the next build.
        block.Visible = false;
        cell.Visible = false;
    }
    
    /// <summary>
    /// With showPath false it only fills labyrinth, lenPath and lenTupik without repainting tiles.
    /// </summary>
    public static void FindPath(bool showPath = true)
    {
        _stack.Clear(); // очищаем стек
        bool success = false;
        lenPath = 0; // длина кратчайшего пути
        lenTupik = 0; // длина тупиков
        int a = START_COL;
        int b = START_ROW; // берем стартовую ячейку
        // Expects labyrinth freshly built by MakeLabyrinth, since cells already marked PATH or
        // NOPATH are no longer FREE.
        labyrinth[a, b] = PATH; // меняем ее на PATH
        _stack.Push(1000 * a + b); // заносим ее в стек
        lenPath++;
        // Ends only on reaching the exit; this relies on start and exit both being rooms of the
        // connected maze.
        while (true) // повторяем до того пока не пройдём лабиринт
        {
            int z = _stack.Peek(); // берем последнее число из стека
            a = z / 1000; // путем вычислений определяем его
            b = z % 1000; // координаты
            if (a == END_COL && b == END_ROW)
            {
                cells[END_COL, END_ROW].Color = System.Windows.Media.Colors.Green;
                break;
            }
            success = false; // по умолчанию считаем, что прохода нет
            // Neighbours are tried in the fixed order up, right, down, left, and the first FREE
            // one is taken; marking it PATH keeps any cell from being entered twice.
            if (b < 20 && labyrinth[a, b + 1] == FREE) // если сверху от данной координаты есть проход то выполняем
            {
                labyrinth[a, b + 1] = PATH; // меняем значение координаты на PATH
                if (showPath)
                    cells[a, b + 1].Color = PATH_COLOR; // цвет кратчайшего пути
                _stack.Push(a * 1000 + b + 1); // заносим эти координаты в стек
                success = true; // значит, что проход найден
            }
            else if (a < 20 && labyrinth[a + 1, b] == FREE) // если справа от данной координаты есть проход то выполняем
            {
                labyrinth[a + 1, b] = PATH; // меняем значение координаты на PATH
                if (showPath)
                    cells[a + 1, b].Color = PATH_COLOR; // цвет кратчайшего пути
                _stack.Push((a + 1) * 1000 + b); // заносим эти координаты в стек
                success = true; // значит, что проход найден
            }
            else if (b > 1 && labyrinth[a, b - 1] == FREE) // если снизу от данной координаты есть проход то выполняем
            {
                labyrinth[a, b - 1] = PATH; // меняем значение координаты на PATH
                if (showPath)
                    cells[a, b - 1].Color = PATH_COLOR; // цвет кратчайшего пути
                _stack.Push(a * 1000 + b - 1); // заносим эти координаты в стек
                success = true; // значит, что проход найден
            }
            else if (a > 1 && labyrinth[a - 1, b] == FREE) // если проход слева выполняем
            {
                labyrinth[a - 1, b] = PATH; // меняем значение координаты на PATH
                if (showPath)
                    cells[a - 1, b].Color = PATH_COLOR; // цвет кратчайшего пути
                _stack.Push((a - 1) * 1000 + b); // заносим эти координаты в стек
                success = true; // значит, что проход найден
            }
            // lenPath tracks the stack size: plus one per push, minus one per pop.
            if (success)
            {
                lenPath++;
            } // продолжаем кратчайший путь, если проход найден
            else
            {
                // Dead end: the top cell is popped and marked NOPATH; because the maze has one
                // route between rooms, the cells still on the stack at the exit are exactly that
                // route.
                lenPath--;
                lenTupik++;
                z = _stack.Pop(); // берем последнее число из стека
                a = z / 1000; // путем вычислений определяем его
                b = z % 1000; // координаты и делаем 
                labyrinth[a, b] = NOPATH; // его значение с PATH на NOPATH
                if (showPath)
                    cells[a, b].Color = NOPATH_COLOR;
            }
        }
        
        PrintInfo(); // выводим информацию о пути
    }
    
    /// <summary>
    /// Draws random cells until totalCoins distinct ones are found, skipping walls, the exit and
    /// cells already holding a coin; 199 cells are open and 198 excluding the exit.
    /// </summary>
    public static void HidingCoins()
    {
        coinsPos.Clear();
        coins.Clear();
        int i = 0;
        while (i < totalCoins)
        {
            var c = PABCSystem.PABCSystem.Random(COLS);
            var r = PABCSystem.PABCSystem.Random(ROWS);
            if (c != END_COL || r != END_ROW)
                if (labyrinth[c, r] != WALL && !coinsPos.Contains(System.Tuple.Create(c, r)))
                {
                    var coin = _coin3.Clone();
                    // Lays the coin flat, then spins it without end around its own axis.
                    coin.Rotate(Graph3D.Graph3D.V3D(1, 0, 0),90);
                    coin.X = c;
                    coin.Y = r;
                    coin.AnimRotateAt(Graph3D.Graph3D.V3D(0, 1, 0), 360, Graph3D.Graph3D.P3D(0,0,0), 1).Forever().Begin();
                    coinsPos.Add(System.Tuple.Create(c, r));
                    coins.Add(coin);
                    i++;
                }
        }
        _coin3.Visible = false;
    }
    
    public static void NewGame()
    {
        imageWin.Visible = false;
        // The null-conditional calls skip cells with no object; blocks holds objects only at wall
        // cells.
        if (cells != null && cells.Length > 0)
        {
            for (int row = 0; row <= 20; row++)
            {
                for (int col = 0; col <= 20; col++)
                {
                    cells[col, row]?.Destroy();
                }
            }
        }
        if (blocks != null && blocks.Length > 0)
        {
            for (int row = 0; row <= 20; row++)
            {
                for (int col = 0; col <= 20; col++)
                {
                    blocks[col, row]?.Destroy();
                }
            }
        }
        MakeLabyrinth(); // формирование лабиринта
        playerPath.Clear(); 
        playerPath.Add(System.Tuple.Create(START_COL, START_ROW));
        lastCell = System.Tuple.Create(START_COL, START_ROW); 
        boy.Position = Graph3D.Graph3D.P3D(START_COL,START_ROW,0);
        // Turns the model back to face RIGHT, e.g. lastDir = LEFT (3) gives s = 2, a 180 degree
        // turn.
        int s = lastDir - RIGHT;
        lastDir = RIGHT;
        boy.Rotate(Graph3D.Graph3D.V3D(0, 1, 0), 90 * s);
        nMoves = 0;
        PrintInfo(); // выводим информацию о пути
        // Measures route and dead ends without painting them, so the player does not see the
        // route.
        FindPath(false);
        totalCoins = PABCSystem.PABCSystem.Random(5,11); // общее кол-во монет
        foundCoins = 0; 
        HidingCoins();
        // Runs again so the new coin totals appear.
        PrintInfo(); // выводим информацию о пути
        flgKey = false;
        // Width 40 or 0 decides which of the two key images is visible.
        imageKeyGrey.Width = 40;
        imageKeyGold.Width = 0;
        flgGameOver = false;
    }
    
    public static void CreatePlayer()
    {
        player = Graph3D.Graph3D.Box(START_COL, START_ROW, 1, CUBE_SIZE, CUBE_SIZE, 1.8, Graph3D.Graph3D.ImageMaterial("wood1.jpg"));
    }
    
    /// <summary>
    /// Only a tile whose Color is still transparent black (0,0,0,0) is painted, so the first colour
    /// a tile gets stays.
    /// </summary>
    public static void ColorCell(int col, int row,System.Windows.Media.Color clr) // окрашивание пройденной клетки
    {
        if (cells[col, row].Color != System.Windows.Media.Color
                .FromArgb(0, 0, 0, 0)) 
            return; // если клетка уже окрашена
        cells[col, row].Color = clr; // пути игрока
    }
    
    public static bool IsGameOver(int col, int row) // проверка выхода из лабиринта с ключом
    {
        // Reaching the exit without the key does not end the game.
        bool result = (col == END_COL && row == END_ROW) && flgKey;
        if (result)
        {
            flgGameOver = true;
            PABCSystem.PABCSystem.Println("ПОЗДРАВЛЯЮ!");
            spPobeda.Play();
            imageWin.Visible = true;
        }
        return result;
    }
    
    public static void PlayerMove(int dir)
    {
        if (flgGameOver)
            return;
        int col = lastCell.Item1; // последняя стоянка игрока
        int row = lastCell.Item2;
        // Stays 0 when a wall blocks the step, so the model does not turn.
        int shr = 0;
        switch (dir)
        {
            case LEFT:
            {
                // No bounds check is needed: the player is always on a non-wall cell and indices 0
                // and 20 are all wall, so the neighbour stays within 0..20.
                if (labyrinth[col - 1, row] != WALL) { // проверка на стену
                    labyrinth[col - 1, row] = PATH; // перенос в матрицу лабиринта
                    lastCell = System.Tuple.Create(col - 1, row);
                    playerPath.Add(System.Tuple.Create(col - 1, row));
                    // e.g. facing RIGHT (1) and moving LEFT (3) gives -2, a -180 degree turn.
                    shr = lastDir - LEFT;
                    lastDir=LEFT;
                    // Slides the model one cell over 0.25.
                    boy.AnimMoveByX(-1,0.25).Begin();
                    ColorCell(col - 1, row, PLAYER_PATH_COLOR);
                }
                break;
            }
            case RIGHT:
            {
                if (labyrinth[col + 1, row] != WALL) { // проверка на стену
                    labyrinth[col + 1, row] = PATH; // перенос в матрицу лабиринта
                    playerPath.Add(System.Tuple.Create(col + 1, row));
                    lastCell = System.Tuple.Create(col + 1, row);
                    shr = lastDir - RIGHT;
                    lastDir=RIGHT;
                    boy.AnimMoveByX(1,0.25).Begin();
                    ColorCell(col + 1, row, PLAYER_PATH_COLOR);
                }
                break;
            }
            case DOWN:
            {
                if (labyrinth[col, row - 1] != WALL) { // проверка на стену
                    labyrinth[col, row - 1] = PATH; // перенос в матрицу лабиринта
                    playerPath.Add(System.Tuple.Create(col, row - 1));
                    lastCell = System.Tuple.Create(col, row - 1);
                    shr = lastDir - DOWN;
                    lastDir=DOWN;
                    boy.AnimMoveByY(-1,0.25).Begin();
                    ColorCell(col, row - 1, PLAYER_PATH_COLOR);
                }
                break;
            }
            case UP:
            {
                if (labyrinth[col, row + 1] != WALL) { // проверка на стену
                    labyrinth[col, row + 1] = PATH; // перенос в матрицу лабиринта
                    playerPath.Add(System.Tuple.Create(col, row + 1));
                    lastCell = System.Tuple.Create(col, row + 1);
                    shr = lastDir - UP;
                    lastDir=UP;
                    boy.AnimMoveByY(1,0.25).Begin();
                    ColorCell(col, row + 1, PLAYER_PATH_COLOR);
                }
                break;
            }
        }
        boy.Rotate(Graph3D.Graph3D.V3D(0, 1, 0), 90 * shr);
        // Checked even when the step was blocked, since lastCell is then unchanged.
        if(coinsPos.Contains(lastCell))
        {
            spMoneta.Play();
            for (int i = 0; i <= coins.Count-1; i++)
            {
                var c = coins[i];
                if (c.X == lastCell.Item1 && c.Y == lastCell.Item2)
                {
                    coinsPos.Remove(lastCell);
                    c.Destroy();
                    foundCoins++;
                    // The key is gained when the last coin is collected, and the grey key image is
                    // swapped for the gold one.
                    flgKey = foundCoins == totalCoins;
                    if (flgKey)
                    {
                        imageKeyGrey.Width = 0;
                        imageKeyGold.Width = 40;
                    }
                }
            }
        }
        else
            spShag.Play();
        // Counts every call that gets past the game-over check, including steps a wall blocked.
        nMoves++;
        PrintInfo(); // выводим информацию
        // Runs after the figures are updated, so the final move is shown before the win.
        IsGameOver(lastCell.Item1, lastCell.Item2); // проверка на выход из лабиринта
    }
    
    public static void HandleKeyDown(System.Windows.Input.Key pressedKey)
    {
        // Keys other than the four arrows are ignored.
        switch (pressedKey)
        {
            case System.Windows.Input.Key.Left:
            {
                PlayerMove(LEFT);
                break;
            }
            case System.Windows.Input.Key.Right:
            {
                PlayerMove(RIGHT);
                break;
            }
            case System.Windows.Input.Key.Up:
            {
                PlayerMove(UP);
                break;
            }
            case System.Windows.Input.Key.Down:
            {
                PlayerMove(DOWN);
                break;
            }
        }
    }
    
    public static void HandleMouseDown(double mouseX, double mouseY, int mouseButton)
    {
        if (mouseButton != 1)
            return; // только ЛКМ
        var obj = Graph3D.Graph3D.FindNearestObject(mouseX, mouseY);
        // Only a click on the victory image starts a new round.
        if (obj == imageWin) NewGame();
    }
    
    public static void RunGame()
    {
        Graph3D.Graph3D.Window.Title = "Как выбраться из Лабиринта";
        Graph3D.Graph3D.Window.SetSize(740,740);
        Graph3D.Graph3D.Window.Maximize(); 
        double k = 45;
        // Camera hangs above the grid and looks straight down, with +Y up, so higher rows appear
        // higher on screen.
        Graph3D.Graph3D.Camera.Position = Graph3D.Graph3D.P3D(9, 10, k);
        Graph3D.Graph3D.Camera.LookDirection = Graph3D.Graph3D.V3D(0, 0, -k);
        Graph3D.Graph3D.Camera.UpDirection = Graph3D.Graph3D.V3D(0, 1, 0); 
        Graph3D.Graph3D.View3D.ShowGridLines = false; 
        Graph3D.Graph3D.View3D.ShowCoordinateSystem = false; 
        Graph3D.Graph3D.View3D.ShowViewCube = false; 
        Graph3D.Graph3D.GridLines.Width = 21; 
        Graph3D.Graph3D.GridLines.Length = 21; 
        Graph3D.Graph3D.Lights.AddDirectionalLight(System.Windows.Media.Colors.White,
          Graph3D.Graph3D.V3D(-500, 0, -500));
        Graph3D.Graph3D.OnKeyDown = HandleKeyDown; 
        var ma = Graph3D.Graph3D.ImageMaterial("imgVictory.jpg");
        // NewGame hides it; IsGameOver shows it on a win, and a click on it starts the next round.
        imageWin = Graph3D.Graph3D.Rectangle3D(9.25, 9, 1.5, 2.25, 10, ma);
        imageWin.Rotate(Graph3D.Graph3D.V3D(0, 0, 1), -90);
        Graph3D.Graph3D.OnMouseDown += HandleMouseDown;
        // The templates must exist before NewGame, because MakeLabyrinth clones them.
        block = Graph3D.Graph3D.Cube(0, 0, CUBE_SIZE, CUBE_SIZE, mat);
        cell = Graph3D.Graph3D.Rectangle3D(0, 0, 0, CUBE_SIZE, CUBE_SIZE, matCell);
        Controls.Controls.RightPanel(200, System.Windows.Media.Colors.WhiteSmoke, 5); 
        var sled = Controls.Controls.Image(-200, 0, "следы.png", 0);
        sled.Width = 80;
        sled.Margins = System.Tuple.Create(-100.0, 0.0, 0.0, 0.0);
        tbSledy = Controls.Controls.TextBox("");
        tbSledy.Width = 60;
        tbSledy.FontSize = 32;
        // Placeholder; PrintInfo overwrites it.
        tbSledy.Text="999";
        tbSledy.Margins = System.Tuple.Create(80.0, -60.0, 0.0, 0.0);
        var coin = Controls.Controls.Image("coin2.png");
        coin.Width = 80;
        coin.Margins = System.Tuple.Create(-100.0, 10.0, 0.0, 0.0);
        tbCoins = Controls.Controls.TextBox("");
        tbCoins.Width = 60;
        tbCoins.FontSize = 20;
        tbCoins.Text="11/11";
        tbCoins.Margins = System.Tuple.Create(80.0, -60.0, 0.0, 0.0);
        imageKeyGrey = Controls.Controls.Image("keyGrey.png");
        imageKeyGrey.Width = 40;
        imageKeyGrey.Margins = System.Tuple.Create(-100.0, 10.0, 0.0, 0.0);
        imageKeyGrey.Enabled=false;
        imageKeyGold = Controls.Controls.Image("keyGold.png");
        // Width 0 keeps the gold key hidden until all coins are found.
        imageKeyGold.Width = 0;
        imageKeyGold.Margins = System.Tuple.Create(-100.0, 10.0, 0.0, 0.0);
        imageKeyGold.Enabled=false;
        // boy must already hold a model here, as it is scaled and turned directly.
        boy.Scale(0.003);
        boy.Rotate(Graph3D.Graph3D.V3D(1, 0, 0),90);
        // NewGame then turns the model by lastDir minus RIGHT, so this facing is taken to match
        // lastDir's value at that point.
        boy.Rotate(Graph3D.Graph3D.V3D(0, 1, 0),-90);
        NewGame();
    }
    
    public static void InitUnits()
    {
        // Guarded by a flag so the setup below runs only once.
        if (unitsInitialized)
            return;
        unitsInitialized = true;
        PABCSystem.PABCSystem.IsConsoleApplication = false;
        PABCSystem.PABCSystem.__CONFIG__.Add("locale", "ru");
        PABCSystem.PABCSystem.__CONFIG__.Add("full_locale", "ru-RU");
        PABCSystem_implementation______.PABCSystem_implementation______.tm();
        PABCExtensions_implementation______.PABCExtensions_implementation______.tt();
        GraphWPFBase_implementation______.GraphWPFBase_implementation______.tw();
        Controls_implementation______.Controls_implementation______.ua();
        Graph3D_implementation______.Graph3D_implementation______.ue();
    }
}
