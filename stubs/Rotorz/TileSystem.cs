// Small replacement for the Rotorz tile system: TileSystem, a grid of rows x columns of cells
// with a cell size, holding the TileData that brushes paint into it.
using UnityEngine;

namespace Rotorz.Tile
{
    /// <summary>
    /// Grid of cells laid out in the local XY plane of its transform: column c runs along +x and
    /// row r along -y, so cell (0, 0) has its top-left corner at the local origin.
    /// </summary>
    public class TileSystem : MonoBehaviour
    {
        private TileData[,] cells = new TileData[0, 0];
        private Vector3 cellSize = new Vector3(1f, 1f, 1f);

        public int RowCount
        {
            get { return cells.GetLength(0); }
        }

        public int ColumnCount
        {
            get { return cells.GetLength(1); }
        }

        /// <summary>
        /// Plane through the grid (normal along the transform's forward axis), for ray picks.
        /// </summary>
        public Plane Plane
        {
            get { return new Plane(transform.forward, transform.position); }
        }

        /// <summary>
        /// Host set-up: makes an empty grid of the given size, dropping any earlier tiles.
        /// </summary>
        public void CreateSystem(Vector3 cellSize, int rows, int columns)
        {
            this.cellSize = cellSize;
            cells = new TileData[rows, columns];
        }

        private bool InBounds(int row, int column)
        {
            return row >= 0 && row < RowCount && column >= 0 && column < ColumnCount;
        }

        /// <summary>
        /// The tile in a cell, or null for an empty cell or one outside the grid.
        /// </summary>
        public TileData GetTile(int row, int column)
        {
            return InBounds(row, column) ? cells[row, column] : null;
        }

        /// <summary>
        /// Puts a tile into a cell, replacing what was there; cells outside the grid are ignored.
        /// </summary>
        internal bool SetTile(int row, int column, TileData tile)
        {
            if (!InBounds(row, column))
            {
                return false;
            }
            cells[row, column] = tile;
            return true;
        }

        public void EraseTile(int row, int column)
        {
            SetTile(row, column, null);
        }

        public void EraseAllTiles()
        {
            System.Array.Clear(cells, 0, cells.Length);
        }

        /// <summary>
        /// In the plug-in this rebuilds the look of the cell and its eight neighbours so joined
        /// tiles match. Tiles here have no mesh or joins, so there is nothing to rebuild.
        /// </summary>
        public void RefreshSurroundingTiles(int row, int column)
        {
        }

        /// <summary>
        /// Position of a cell relative to the tile system: its centre, or its top-left corner.
        /// Works for any index, inside the grid or not.
        /// </summary>
        public Vector3 LocalPositionFromTileIndex(int row, int column, bool center)
        {
            float x = column * cellSize.x;
            float y = -row * cellSize.y;
            if (center)
            {
                x += cellSize.x / 2f;
                y -= cellSize.y / 2f;
            }
            return new Vector3(x, y, 0f);
        }

        public Vector3 WorldPositionFromTileIndex(int row, int column, bool center)
        {
            return transform.TransformPoint(LocalPositionFromTileIndex(row, column, center));
        }

        public Vector3 WorldPositionFromTileIndex(TileIndex index, bool center)
        {
            return WorldPositionFromTileIndex(index.row, index.column, center);
        }
    }
}
