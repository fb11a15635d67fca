using MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes.Sweda
{
    public partial class Sweda : IEcfMarcaFactory
    {
        #region Construtores

        public Sweda()
        {
            // The constructor runs the module start hook through InjetarEcf.
            InjetarEcf(this);
        }

        /// <summary>
        /// The module's start hook, as BematechMp7000.InicializarModulo runs it; the factory
        /// itself is kept by the EcfFactory that created it.
        /// </summary>
        private static void InjetarEcf(IEcfMarcaFactory fabrica)
        {
            global::ModuleInitialization.ModuleInitializer.Initialize();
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
