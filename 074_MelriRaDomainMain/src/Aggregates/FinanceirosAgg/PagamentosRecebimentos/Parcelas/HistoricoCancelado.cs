/*
 * Describes a cancelled parcel history entry whose Situacao is always Cancelada and whose text
 * line names the date, the user and an optional note. Only a parameterless constructor is
 * declared, so Observacao can be set only from this class or a subclass.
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
    public class HistoricoCancelado : Historico
    {
        public virtual string Observacao { get; protected set; }

        public override string ToHistorico
        {
            get
            {
                // A null Observacao is formatted as an empty string, so the text then ends with
                // the period followed by two spaces.
                return string.Format("Cancelado - {0:g} - Usuário: {1}. {2} ", Data, NomeUsuario, Observacao);
            }
        }

        public override MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Situacoes.Situacao Situacao
        {
            get
            {
                return new MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Situacoes.Cancelada();
            }
        }

        public HistoricoCancelado()
        {
        }
    }
}
