// Small replacement for PlayMaker: helpers shared by actions.
namespace HutongGames.PlayMaker
{
    public static class ActionHelpers
    {
        /// <summary>
        /// A layer mask with the bits of the given layer numbers set, or every other bit when invert is
        /// true. No layers at all (null or empty) means no restriction: every layer.
        /// </summary>
        public static int LayerArrayToLayerMask(FsmInt[] layers, bool invert)
        {
            if (layers == null || layers.Length == 0)
            {
                return ~0;
            }
            int mask = 0;
            foreach (FsmInt layer in layers)
            {
                mask |= 1 << layer.Value;
            }
            return invert ? ~mask : mask;
        }
    }
}
