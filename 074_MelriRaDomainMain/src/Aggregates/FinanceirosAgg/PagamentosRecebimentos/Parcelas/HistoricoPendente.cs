/*
 * Describes a pending history entry for an installment. It reports a Pendente situation and
 * renders one text line from the base entry's date and user name plus its own observation.
 */
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Situacoes;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas
{
    public class HistoricoPendente : Historico
    {
        #region Propriedades

        public virtual string Observacao { get; protected set; }

        public override string ToHistorico
        {
            get { return string.Format("Efetivado - {0:g} - Usuário: {1}. {2}", Data, NomeUsuario, Observacao); }
        }

        public override Situacao Situacao
        {
            // A new Pendente instance is built on every read, so entries never share one situation
            // object.
            get { return new Pendente(); }
        }

        #endregion

        #region Construtores

        public HistoricoPendente() : base() { }

        #endregion
    }
}
