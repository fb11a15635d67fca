namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.DocumentosFiscais.NotaFiscaisVendaConsumidor
{
    using System.Collections.Generic;
    using System.Linq;
    using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
    using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisVendaConsumidor;

    /// <summary>
    /// Builder de Baixa de Titulos para receber os titulos.
    /// </summary>
    public class BaixaTitulosNotaFiscalVendaConsumidorBuilder
    {
        #region Singleton

        /// <summary>
        /// The single shared instance keeps the recebimentos set by the last ComRecebimentos call,
        /// so every caller of GetInstance sees and overwrites the same state.
        /// </summary>
        private static BaixaTitulosNotaFiscalVendaConsumidorBuilder _instance;

        /// <summary>
        /// Construtor da classe.
        /// </summary>
        private BaixaTitulosNotaFiscalVendaConsumidorBuilder()
        {
        }

        /// <summary>
        /// Portal para o objeto.
        /// </summary>
        /// <returns>Retorna uma instancia unica da classe.</returns>
        public static BaixaTitulosNotaFiscalVendaConsumidorBuilder GetInstance()
        {
            // Lazy creation with no lock: two threads arriving first at once can each build an
            // instance, and only the one assigned last is kept.
            return _instance ?? (_instance = new BaixaTitulosNotaFiscalVendaConsumidorBuilder());
        }

        #endregion

        /// <summary>
        /// Obtém os recebimentos para baixa.
        /// </summary>
        public virtual IEnumerable<ParcelaRecebimento> Recebimentos { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]get; [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]protected set; }

        /// <summary>
        /// Informa os recebimentos para baixar titulos.
        /// </summary>
        /// <param name="recebimentos">Recebimentos a serem baixados.</param>
        /// <returns>Builder atualizado.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual BaixaTitulosNotaFiscalVendaConsumidorBuilder ComRecebimentos(IEnumerable<ParcelaRecebimento> recebimentos)
        {
            // The sequence is stored as given, not copied, so it is read only when the result of
            // Build is enumerated.
            this.Recebimentos = recebimentos;
            return this;
        }

        /// <summary>
        /// Método gerador.
        /// </summary>
        /// <returns>Retorna os titulos.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual IEnumerable<Bvc> Build()
        {
            // Deferred Select: nothing is read from Recebimentos until the result is enumerated,
            // so a later ComRecebimentos call on this shared instance changes what an unenumerated
            // result yields. A null Recebimentos throws here; an empty one gives an empty
            // sequence. One Bvc comes out per parcela, in input order.
            return this.Recebimentos.Select(
                parcela => Bvc.Criar()
                    .ComDataBaixa(parcela.DataQuitacao)
                    .ComValorBaixa(parcela.ValorQuitacao)
                    .ComValorMulta(parcela.ValorMultaQuitado)
                    .ComValorJuros(parcela.ValorJuroQuitado)
                    .ComValorDesconto(parcela.Desconto)
                    .ComValorTotal(parcela.ValorTotal));
        }
    }
}
