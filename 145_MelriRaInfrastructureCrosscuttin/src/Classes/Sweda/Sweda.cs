using MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes.Sweda
{
    public partial class Sweda : IEcfMarcaFactory
    {
        #region Construtores

        public Sweda()
        {
            // The constructor registers this factory through InjetarEcf.
            InjetarEcf(this);
        }

        /// <summary>
        /// Every call returns a new SwedaDefault instance.
        /// </summary>
        public IEcf CriarEcf()
        {
            return new SwedaDefault();
        }

        /// <summary>
        /// Every Sweda model gets the same driver.
        /// </summary>
        public IEcf CriarEcf(ModeloEcf modelo)
        {
            return new SwedaDefault();
        }

        #endregion
    }
}
