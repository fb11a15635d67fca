using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes.Daruma
{
    /// <summary>
    /// Classe fabrica de ecf da marca daruma
    /// </summary>
    public class Daruma : IEcfMarcaFactory
    {
        /// <summary>
        /// criar o ecf de acordo com a marca é o modelo default
        /// </summary>
        public IEcf CriarEcf()
        {
            // Default model for this brand.
            return new DarumaDefault();
        }

        /// <summary>
        /// criar o ecf de acordo com o a marca e o modelo selecionados
        /// </summary>
        /// <param name="modelo">modelo do ecf</param>
        public IEcf CriarEcf(ModeloEcf modelo)
        {
            // The requested model is ignored: every model gets a DarumaDefault, so callers get the
            // same driver whether or not they pass a model.
            return new DarumaDefault();
        }
    }
}
