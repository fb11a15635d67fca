/*
 * Describes a renegotiated parcel history entry. Situacao is always a new Renegociada object, and
 * the text line gives only the label, the date in the "g" pattern and the user. Only a
 * parameterless constructor is declared, and it passes no values to Historico.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;
using MelriRa.Infrastructure.Crosscutting.Attributes.NotMapped;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas
{
    public class HistoricoRenegociada : Historico
    {
        public override string ToHistorico
        {
            get
            {
                return string.Format("Renegociada - {0:g} - Usuário: {1}. ", Data, NomeUsuario);
            }
        }

        public override MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Situacoes.Situacao Situacao
        {
            get
            {
                return new MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Situacoes.Renegociada();
            }
        }

        public HistoricoRenegociada()
        {
        }
    }
}
