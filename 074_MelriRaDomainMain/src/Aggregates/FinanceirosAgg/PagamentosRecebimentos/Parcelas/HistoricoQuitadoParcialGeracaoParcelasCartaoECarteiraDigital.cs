/*
 * Represents a partial settlement that also generated a card administrator installment. Like the
 * bank-statement partial variant, it records the original pending installment's Id and sets Valor
 * to the settlement's remaining amount.
 */
namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas
{
    using MelriRa.Infrastructure.Crosscutting.Enum.Financeiros;
    using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.TipoHistorico;
    using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Situacoes;
    using Servicos.Abstractions.FinanceirosAgg.ParcelasService;
    using Servicos.Abstractions;
    using MongoDB.Bson;
    using VO;

    public class HistoricoQuitadoParcialGeracaoParcelasCartaoECarteiraDigital : HistoricoQuitado, IHistoricoQuitadoParcial
    {
        public HistoricoQuitadoParcialGeracaoParcelasCartaoECarteiraDigital(HistoricoPendente parcelaPendenteOriginal, QuitacaoParcelas quitacao, decimal valorQuitado) : base(parcelaPendenteOriginal, quitacao)
        {
            // This ties the partial entry to the installment it came from, using the pending
            // history's IdParcela.
            this.ParcelaOriginalReferencia = parcelaPendenteOriginal.IdParcela;
            // This overrides whatever Valor the base constructor assigned. A settlement with a
            // remainder of 25 yields Valor 25.
            this.Valor = quitacao.ValorRemanescente;
        }

        public HistoricoQuitadoParcialGeracaoParcelasCartaoECarteiraDigital()
        {
            this.BuildMapping(this);
        }

        public virtual ObjectId ParcelaOriginalReferencia
        {
            get;
            protected set;
        }

        /// <summary>
        /// The text is identical to the full-settlement card variant's, so the partial case can be
        /// told apart only by type or by ParcelaOriginalReferencia.
        /// </summary>
        public override string ToHistorico
        {
            get { return string.Format("Quitado e gerou parcela para administradora de cartão - {0:g} - Usuário: {1}. ", this.Data, this.NomeUsuario); }
        }
    }
}
