namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.DocumentosFiscais.NotaFiscaisVendaConsumidor
{
    using System.Collections.Generic;
    using System.Linq;
    using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisVendaConsumidor;

    /// <summary>
    /// Builder de Detalhamento Regime Caixa para o Simples Nacional.
    /// </summary>
    public class DetalhamentoRegimeCaixaSimplesNacionalNotaFiscalVendaConsumidorBuilder
    {
        #region Singleton

        /// <summary>
        /// One shared instance per process; the class holds no per-call state.
        /// </summary>
        private static DetalhamentoRegimeCaixaSimplesNacionalNotaFiscalVendaConsumidorBuilder _instance;

        /// <summary>
        /// Construtor da classe.
        /// </summary>
        private DetalhamentoRegimeCaixaSimplesNacionalNotaFiscalVendaConsumidorBuilder()
        {
        }

        /// <summary>
        /// Portal para o objeto.
        /// </summary>
        /// <returns>Retorna uma instancia unica da classe.</returns>
        public static DetalhamentoRegimeCaixaSimplesNacionalNotaFiscalVendaConsumidorBuilder GetInstance()
        {
            // Lazy creation with no lock; an extra instance from a race behaves the same, as the
            // builder has no state.
            return _instance ?? (_instance = new DetalhamentoRegimeCaixaSimplesNacionalNotaFiscalVendaConsumidorBuilder());
        }

        #endregion

        /// <summary>
        /// Método gerador.
        /// </summary>
        /// <returns>Retorna os Detalhamento Regime Caixa para o Simples Nacional.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual IEnumerable<Xvc> Build()
        {
            // This section always comes out empty, whatever the document.
            return Enumerable.Empty<Xvc>();
        }
    }
}
