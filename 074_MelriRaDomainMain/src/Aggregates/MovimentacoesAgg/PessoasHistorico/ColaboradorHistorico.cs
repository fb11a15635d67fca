/*
 * Holds the commission settings of a collaborator history record: an abstract base whose
 * constructor checks the percent and the commission type before storing them, normalizes the
 * region, and exposes every value as a virtual property that only subclasses or
 * SetarPercentualComissao can change after creation.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico {
    using MelriRa.Domain.Main.Resources;
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Model.Comissoes;
    using MelriRa.Infrastructure.Crosscutting.Model.Pessoas;
    using MelriRa.Infrastructure.Crosscutting.Validation;

    public abstract class ColaboradorHistorico : IColaboradorProxy {

        /// <summary>
        /// Leaves every property at its default: zero percent, null region and a false flag.
        /// </summary>
        public ColaboradorHistorico() {
        }

        /// <summary>
        /// Both checks run before any assignment, so a failing one leaves nothing half set, and
        /// GetType().Name puts the concrete subclass's name in the message.
        /// </summary>
        protected ColaboradorHistorico(decimal percentualComissao, TipoComissao comissao,
            string regiaoAtuacao, BaseCalculoComissao baseCalculoComissao, bool somenteComissaoSubsidiada) {

            AssertionConcern.AssertArgumentRange(percentualComissao, decimal.Zero, decimal.MaxValue, string.Format(Messages.exception_Invalido, "PercentualComissao", this.GetType().Name));
            AssertionConcern.AssertArgumentNotNull(comissao, string.Format(Messages.exception_NaoPodeSerNulo, "Comissao", this.GetType().Name));

            this.PercentualComissao = percentualComissao;
            this.Comissao = comissao;
            // The region is passed through HelperString.IsEmptyUseNull rather than stored as
            // given.
            this.RegiaoAtuacao = HelperString.IsEmptyUseNull(regiaoAtuacao);
            this.BaseCalculoComissao = baseCalculoComissao;
            this.SomenteComissaoSubsidiada = somenteComissaoSubsidiada;
        }

        public virtual decimal PercentualComissao { get; protected set; }
        public virtual TipoComissao Comissao { get; protected set; }
        public virtual string RegiaoAtuacao { get; protected set; }
        public virtual BaseCalculoComissao BaseCalculoComissao { get; protected set; }
        public virtual bool SomenteComissaoSubsidiada { get; protected set; }

        /// <summary>
        /// Assigns the percent as given, without repeating the constructor's range check.
        /// </summary>
        public virtual void SetarPercentualComissao(decimal percentualComissao) {
            this.PercentualComissao = percentualComissao;
        }
    }
}
