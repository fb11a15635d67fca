/*
 * Builds the invoice record (Fdf) for a goods fiscal document. A caller sets the document and its
 * payment and receipt installments on one shared instance through chained setters, then calls
 * Build. Build reads the document as a Movimentacao, fills the invoice header from it and hands
 * the title entries to TitulosNotaFiscalMercadoriaBuilder. A document whose financial total is
 * zero yields null instead of an invoice.
 */
namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.DocumentosFiscais.NotasFiscaisMercadorias
{
    using System.Collections.Generic;
    using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
    using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Pagamentos;
    using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
    using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisMercadoria;
    using MelriRa.Infrastructure.Crosscutting.Helper;

    public class FaturasNotaFiscalMercadoriaBuilder
    {
        /// <summary>
        /// Single shared instance created lazily by GetInstance. Because the setters store into it,
        /// values from an earlier build stay in place until overwritten, so all three inputs need
        /// setting before each Build.
        /// </summary>
        private static FaturasNotaFiscalMercadoriaBuilder _instance;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private FaturasNotaFiscalMercadoriaBuilder()
        {
        }

        public virtual DocumentoFiscal DocumentoFiscal { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get; [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected set; }

        public virtual IEnumerable<ParcelaPagamento> Pagamentos { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get; [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected set; }

        public virtual IEnumerable<ParcelaRecebimento> Recebimentos { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get; [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected set; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static FaturasNotaFiscalMercadoriaBuilder GetInstance()
        {
            // Creates the instance on the first call and returns that same object on every later
            // call.
            return _instance ?? (_instance = new FaturasNotaFiscalMercadoriaBuilder());
        }

        /// <summary>
        /// Each setter stores its argument as given, with no null check, and returns this so calls
        /// can be chained.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual FaturasNotaFiscalMercadoriaBuilder ComDocumentoFiscal(DocumentoFiscal documentoFiscal)
        {
            DocumentoFiscal = documentoFiscal;
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual FaturasNotaFiscalMercadoriaBuilder ComPagamentos(IEnumerable<ParcelaPagamento> pagamentos)
        {
            Pagamentos = pagamentos;
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual FaturasNotaFiscalMercadoriaBuilder ComRecebimentos(IEnumerable<ParcelaRecebimento> recebimentos)
        {
            Recebimentos = recebimentos;
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual Fdf Build()
        {
            // The cast throws InvalidCastException when the document is not a Movimentacao, and
            // NullReferenceException when no document was set. A zero financial total skips the
            // invoice, and Build returns null.
            if(((Movimentacao)DocumentoFiscal).TotalFinanceiro != decimal.Zero)
            {
                // Example: Numero 42 and TotalFinanceiro 150.00 give invoice number "42" and value
                // 150.00. The discount is always zero, and the payment argument is the result of
                // HelperObject.Is<Pagamento> on the document's PagamentoRecebimento.
                var fat = Fdf.Criar()
                             .ComNumeroFatura(((Movimentacao)DocumentoFiscal).Numero.ToString())
                             .ComPagamento(HelperObject.Is<Pagamento>(DocumentoFiscal.PagamentoRecebimento))
                             .ComValorFatura(((Movimentacao)DocumentoFiscal).TotalFinanceiro)
                             .ComValorDesconto(decimal.Zero);

                // Title entries come from the shared TitulosNotaFiscalMercadoriaBuilder, fed the
                // same document and installment lists, and are attached before the invoice is
                // returned.
                return fat.ComTdf(TitulosNotaFiscalMercadoriaBuilder.GetInstance().ComDocumentoFiscal(DocumentoFiscal).ComPagamentos(this.Pagamentos).ComRecebimentos(this.Recebimentos).Build());
            }
            return null;
        }
    }
}
