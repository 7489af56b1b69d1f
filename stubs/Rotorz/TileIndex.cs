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

    /// <summary>
    /// Same values as UnityEngine.Space; declared here so the tile actions in Rotorz.Tile.* see it
    /// without importing UnityEngine. Files that import both namespaces must not name it bare.
    /// </summary>
    public enum Space
    {
        World,
        Self
    }
}
