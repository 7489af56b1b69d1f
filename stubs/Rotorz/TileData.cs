// Small replacement for the Rotorz tile system: TileData, the tile painted into one cell, with
// the brush that painted it, a solid flag and sixteen user flags.
namespace Rotorz.Tile
{
    public class TileData
    {
        public Brush brush;

        private bool solid;
        private int userFlags;

        internal TileData(Brush brush)
        {
            this.brush = brush;
        }

        public bool SolidFlag
        {
            get { return solid; }
            set { solid = value; }
        }

        /// <summary>
        /// State of user flag 1 to 16.
        /// </summary>
        public bool GetUserFlag(int flag)
        {
            return (userFlags & FlagBit(flag)) != 0;
        }

        public void SetUserFlag(int flag, bool on)
        {
            if (on)
            {
                userFlags |= FlagBit(flag);
            }
            else
            {
                userFlags &= ~FlagBit(flag);
            }
        }

        private static int FlagBit(int flag)
        {
            return 1 << (flag - 1);
        }
    }
}
