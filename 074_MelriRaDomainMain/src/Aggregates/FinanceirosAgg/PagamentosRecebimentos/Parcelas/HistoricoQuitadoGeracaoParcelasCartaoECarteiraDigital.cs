/*
 * Represents a settlement that also generated an installment for a card administrator. Its data
 * comes from HistoricoQuitado, and only the ToHistorico wording is its own.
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

    public class HistoricoQuitadoGeracaoParcelasCartaoECarteiraDigital : HistoricoQuitado
    {
        public HistoricoQuitadoGeracaoParcelasCartaoECarteiraDigital(HistoricoPendente parcelaPendente, Quitacao quitacao) : base(parcelaPendente, quitacao) { }

        public HistoricoQuitadoGeracaoParcelasCartaoECarteiraDigital()
        {
            this.BuildMapping(this);
        }

        public override string ToHistorico
        {
            // The text matches the partial variant's, so the wording alone does not tell a full
            // settlement from a partial one.
            get { return string.Format("Quitado e gerou parcela para administradora de cartão - {0:g} - Usuário: {1}. ", this.Data, this.NomeUsuario); }
        }
    }
}
