using System;

namespace j;

// состояние клетки лабиринта
public enum CellState
{
    EMPTY,
    FREE,
    PATH,
    NOPATH,
    WALL,
    COIN
}
