/*
 * Describes a reversed parcel history entry, fixed to the Estornada status, whose text line names
 * the date, the user and a note. It mirrors HistoricoCancelado except for the label and the
 * status. It declares only a parameterless constructor, so Observacao can be set only by this
 * class or a subclass.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos;
using MelriRa.Infrastructure.Crosscutting.Attributes.NotMapped;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas
{
    public class HistoricoEstornado : Historico
    {
        public virtual string Observacao { get; protected set; }

        public override MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Situacoes.Situacao Situacao
        {
            get
            {
                // Each read returns a fresh Estornada object.
                return new MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Situacoes.Estornada();
            }
        }

        public override string ToHistorico
        {
            get
            {
                return string.Format("Estornado - {0:g} - Usuário: {1}. {2} ", Data, NomeUsuario, Observacao);
            }
        }

        public HistoricoEstornado()
        {
        }
    }
}
