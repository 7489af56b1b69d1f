// Small replacement for the Rotorz tile system: Brush, a named asset that paints TileData into
// the cells of a TileSystem.
namespace Rotorz.Tile
{
    public class Brush : UnityEngine.Object
    {
        public Brush(string name)
        {
            this.name = name;
        }

        /// <summary>
        /// Puts a new tile of this brush into the cell, replacing (erasing) the one there. The
        /// variation picks one of a brush's looks in the plug-in; brushes here have a single look,
        /// so it does not change the tile. Returns the tile, or null for a cell outside the grid.
        /// </summary>
        public TileData Paint(TileSystem system, int row, int column, int variation)
        {
            TileData tile = new TileData(this);
            return system.SetTile(row, column, tile) ? tile : null;
        }
    }
}
