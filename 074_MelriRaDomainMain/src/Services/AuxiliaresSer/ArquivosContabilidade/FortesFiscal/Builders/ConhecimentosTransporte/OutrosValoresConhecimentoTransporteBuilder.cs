/*
 * Supplies the Fortes Fiscal transport-document export with its Ovt records through one shared
 * instance; Build takes no input, and so the export always receives none of these records.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.ConhecimentosTransporte;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.ConhecimentosTransporte
{
    public class OutrosValoresConhecimentoTransporteBuilder
    {
        #region Fields

        private static OutrosValoresConhecimentoTransporteBuilder _instance;

        #endregion

        #region Properties
        #endregion

        #region Construtors
        private OutrosValoresConhecimentoTransporteBuilder()
        {
        }
        #endregion

        #region Methods

        /// <summary>
        /// Lazily creates the shared instance on the first call and hands that same object to every
        /// later caller.
        /// </summary>
        public static OutrosValoresConhecimentoTransporteBuilder GetInstance()
        {
            return _instance ?? (_instance = new OutrosValoresConhecimentoTransporteBuilder());
        }

        /// <summary>
        /// Returns an empty sequence rather than null, so callers can enumerate the result
        /// directly.
        /// </summary>
        public virtual IEnumerable<Ovt> Build()
        {
            return Enumerable.Empty<Ovt>();
        }

        #endregion
    }
}
