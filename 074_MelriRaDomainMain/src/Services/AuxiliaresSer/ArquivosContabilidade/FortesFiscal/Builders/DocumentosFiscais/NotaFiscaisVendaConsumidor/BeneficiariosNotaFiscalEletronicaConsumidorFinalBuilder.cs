namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.DocumentosFiscais.NotaFiscaisVendaConsumidor
{
    using System.Collections.Generic;
    using System.Linq;
    using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisVendaConsumidor;

    /// <summary>
    /// Builder de Beneficiarios para NF-e.
    /// </summary>
    public class BeneficiariosNotaFiscalEletronicaConsumidorFinalBuilder
    {
        #region Singleton

        /// <summary>
        /// One shared instance per process; the class holds no per-call state, so sharing it
        /// carries no data between callers.
        /// </summary>
        private static BeneficiariosNotaFiscalEletronicaConsumidorFinalBuilder _instance;

        /// <summary>
        /// Construtor da classe.
        /// </summary>
        private BeneficiariosNotaFiscalEletronicaConsumidorFinalBuilder()
        {
        }

        /// <summary>
        /// Portal para o objeto.
        /// </summary>
        /// <returns>Retorna uma instancia unica da classe.</returns>
        public static BeneficiariosNotaFiscalEletronicaConsumidorFinalBuilder GetInstance()
        {
            // Lazy creation with no lock; since the builder has no state, a second instance made
            // by a race behaves the same.
            return _instance ?? (_instance = new BeneficiariosNotaFiscalEletronicaConsumidorFinalBuilder());
        }

        #endregion

        /// <summary>
        /// Método gerador.
        /// </summary>
        /// <returns>Dados dos beneficiarios da NF-e.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual IEnumerable<Bce> Build()
        {
            // This section always comes out empty, whatever the document.
            return Enumerable.Empty<Bce>();
        }
    }
}
