/*
 * Elgin factory: both CriarEcf overloads return a fresh ElginDefault, so the ModeloEcf argument
 * has no effect on the driver chosen.
 */
using MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Enum;
using System.Runtime.CompilerServices;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes.Elgin
{
    public partial class Elgin
        : IEcfMarcaFactory
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEcf CriarEcf()
        {
            // Each call builds a new instance, so callers never share one driver object.
            return new ElginDefault();
        }

        /// <summary>
        /// Every Elgin model gets the same driver.
        /// </summary>
        public IEcf CriarEcf(ModeloEcf modelo)
        {
            return new ElginDefault();
        }
    }
}
