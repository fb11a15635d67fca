/*
 * Supplies the Fortes Fiscal transport-document export with its Prg records through one shared
 * instance; Build takes no input, and so the export always receives none of these records.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.ConhecimentosTransporte;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.ConhecimentosTransporte
{
    public class ProcessosReferenciadosTransporteBuilder
    {
        #region Fields

        private static ProcessosReferenciadosTransporteBuilder _instance;

        #endregion

        #region Properties
        #endregion

        #region Construtors
        private ProcessosReferenciadosTransporteBuilder()
        {
        }
        #endregion

        #region Methods

        /// <summary>
        /// Lazily creates the shared instance on the first call and hands that same object to every
        /// later caller.
        /// </summary>
        public static ProcessosReferenciadosTransporteBuilder GetInstance()
        {
            return _instance ?? (_instance = new ProcessosReferenciadosTransporteBuilder());
        }

        /// <summary>
        /// Returns an empty sequence rather than null, so callers can enumerate it without checks.
        /// </summary>
        public virtual IEnumerable<Prg> Build()
        {
            return Enumerable.Empty<Prg>();
        }

        #endregion
    }
}
