/*
 * Builds one Fvc invoice record for a consumer sale fiscal document: the document number as text,
 * its total as the invoice value, a zero discount, and the title records that
 * TitulosNotaFiscalVendaConsumidorBuilder produces from the same document and receipts. A single
 * shared instance holds DocumentoFiscal and Recebimentos, set through ComDocumentoFiscal and
 * ComRecebimentos before Build is called. Because that state stays on the shared instance, a
 * caller that skips a setter builds with the value left by the previous caller.
 */
namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.DocumentosFiscais.NotaFiscaisVendaConsumidor
{
    using System.Collections.Generic;
    using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
    using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisVendaConsumidor;

    /// <summary>
    /// Builder de Faturas de NFC-e.
    /// </summary>
    public class FaturasNotaFiscalVendaConsumidorBuilder
    {
        #region Singleton

        private static FaturasNotaFiscalVendaConsumidorBuilder _instance;

        /// <summary>
        /// Construtor da classe.
        /// </summary>
        private FaturasNotaFiscalVendaConsumidorBuilder()
        {
        }

        /// <summary>
        /// Build reads Numero and Total from this document and dereferences it, so it must be set
        /// before Build.
        /// </summary>
        public virtual DocumentoFiscal DocumentoFiscal { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]get; [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]protected set; }
        /// <summary>
        /// Build does not read these receipts itself; it only hands them to the title builder.
        /// </summary>
        public virtual IEnumerable<ParcelaRecebimento> Recebimentos { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]get; [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]protected set; }

        /// <summary>
        /// Portal para o objeto.
        /// </summary>
        /// <returns>Retorna uma instancia unica da classe.</returns>
        public static FaturasNotaFiscalVendaConsumidorBuilder GetInstance()
        {
            // The instance is created on the first call; later calls return the same object, so
            // the values set on it are shared by every caller.
            return _instance ?? (_instance = new FaturasNotaFiscalVendaConsumidorBuilder());
        }

        #endregion

        /// <summary>
        /// Informa o documento gerado.
        /// </summary>
        /// <param name="documentoFiscal">Documento Fiscal gerado.</param>
        /// <returns>Builder atualizado.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual FaturasNotaFiscalVendaConsumidorBuilder ComDocumentoFiscal(DocumentoFiscal documentoFiscal)
        {
            // Overwrites any document left from an earlier build on the shared instance.
            this.DocumentoFiscal = documentoFiscal;
            return this;
        }

        /// <summary>
        /// Informa os recebimentos.
        /// </summary>
        /// <param name="recebimentos">Recebimentos de uma nota.</param>
        /// <returns>Builder atualizado.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual FaturasNotaFiscalVendaConsumidorBuilder ComRecebimentos(IEnumerable<ParcelaRecebimento> recebimentos)
        {
            // Stores the receipts as given, so a lazy sequence is only enumerated later, inside
            // the title builder.
            this.Recebimentos = recebimentos;
            return this;
        }

        /// <summary>
        /// Método gerador.
        /// </summary>
        /// <returns>Retorna os dados da fatura.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual Fvc Build()
        {
            // The discount is always zero here, whatever the receipts hold, and the number goes
            // through ToString, so a Numero of 1234 becomes "1234".
            return Fvc.Criar()
                .ComNumeroFatura(this.DocumentoFiscal.Numero.ToString())
                .ComValorFatura(this.DocumentoFiscal.Total)
                .ComValorDesconto(decimal.Zero)
                .ComTvc(TitulosNotaFiscalVendaConsumidorBuilder.GetInstance().ComDocumentoFiscal(this.DocumentoFiscal).ComRecebimentos(this.Recebimentos).Build());
        }
    }
}
