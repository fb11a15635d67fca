/*
 * Fixes the Opacity property inherited from OpacidadeCorConverter at 0.2.
 */
namespace MelriRa.Infrastructure.Crosscutting.Style.Grids
{
    public class OpacidadeCorConverter1: OpacidadeCorConverter
    {
        public override double Opacity
        {
            get
            {
                // Constant, so every instance reports the same opacity.
                return 0.2;
            }
        }

        public OpacidadeCorConverter1()
        {
        }
    }
}
