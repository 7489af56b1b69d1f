// Small replacement for the Rotorz tile system: TileIndex (row and column of a cell), PositionFrom
// (which point of a cell a position means) and Space (world or tile-system-local positions).
namespace Rotorz.Tile
{
    public struct TileIndex
    {
        public int row;
        public int column;
    }

    public enum PositionFrom
    {
        Center,
        Corner
    }

    public enum Space
    {
        World,
        Self
    }
}
