/*
 * Supplies the Pru records for a consumer invoice in the Fortes Fiscal file through one shared
 * builder instance, which holds no state and takes no input.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisVendaConsumidor;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.DocumentosFiscais.NotaFiscaisVendaConsumidor
{
    public class ProcessosReferenciadosNotaFiscalVendaConsumidorBuilder
    {
        private static ProcessosReferenciadosNotaFiscalVendaConsumidorBuilder instance;

        #region Construtores

        private ProcessosReferenciadosNotaFiscalVendaConsumidorBuilder()
        {
        }

        #endregion

        #region Métodos Estáticos

        public static ProcessosReferenciadosNotaFiscalVendaConsumidorBuilder GetInstance()
        {
            // Creates the instance on the first call and returns it on every later one.
            return instance ?? (instance = new ProcessosReferenciadosNotaFiscalVendaConsumidorBuilder());
        }

        #endregion

        #region Métodos

        /// <summary>
        /// Always yields an empty sequence, so no Pru records are produced.
        /// </summary>
        public virtual IEnumerable<Pru> Build()
        {
            return Enumerable.Empty<Pru>();
        }

        #endregion
    }
}
