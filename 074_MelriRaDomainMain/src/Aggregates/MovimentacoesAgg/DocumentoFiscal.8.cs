/*
 * Supplies the parameterless constructor for the abstract DocumentoFiscal class, which derives
 * from DocumentoAuxiliar and implements IMovimentacaoEfetivacao.
 */
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ModelosDocumentoFiscal;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg
{
    public abstract partial class DocumentoFiscal : DocumentoAuxiliar, IMovimentacaoEfetivacao
    {
        #region Construtores
        /// <summary>
        /// Adds no setup beyond calling the DocumentoAuxiliar base constructor. Because the class
        /// is abstract, only derived document types reach it.
        /// </summary>
        public DocumentoFiscal() : base()
        {
        }
        #endregion
    }
}
