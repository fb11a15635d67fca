/*
 * Represents an installment settlement that arrived through the DePagar synchronization. It takes
 * all its data from HistoricoQuitado and changes only the text that ToHistorico produces.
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
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using Enumns.Financeiro;

    public class HistoricoQuitadoComRetornoDePagar : HistoricoQuitado
    {
        /// <summary>
        /// Passes the pending history and the settlement straight to the base constructor and adds
        /// no state of its own.
        /// </summary>
        public HistoricoQuitadoComRetornoDePagar(HistoricoPendente parcelaPendente, Quitacao quitacao) : base(parcelaPendente, quitacao) { }

        /// <summary>
        /// Only the parameterless constructor calls BuildMapping on the instance.
        /// </summary>
        public HistoricoQuitadoComRetornoDePagar()
        {
            this.BuildMapping(this);
        }

        public override string ToHistorico
        {
            get { return string.Format("Quitado através da sincronização do DePagar - {0:g} - Usuário: {1}. ", this.Data, this.NomeUsuario); }
        }
    }
}
