/*
 * Abstract base holding a collaborator's commission settings, region, PIN and goal; its protected
 * constructor validates the percentage and commission type and stores the rest, and every property
 * can only be changed from within the class hierarchy.
 */
using MelriRa.Domain.Main.Resources;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Metas;
using MelriRa.Infrastructure.Crosscutting.Enum;
using Messages = MelriRa.Domain.Main.Resources.Messages;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Crosscutting.Model.Comissoes;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas.Colaboradores
{
    public abstract class Colaborador 
    {
        public virtual decimal PercentualComissao { get; protected set; }
        public virtual TipoComissao Comissao { get; protected set; }
        public virtual string RegiaoAtuacao { get; protected set; }
        public virtual Meta Meta { get; protected set; }
        public virtual string Pin { get; protected set; }
        public virtual BaseCalculoComissao BaseCalculoComissao { get; protected set; }

        public Colaborador()
        {
        }       

        protected Colaborador(decimal percentualComissao, TipoComissao comissao, string regiaoAtuacao,
            BaseCalculoComissao baseCalculoComissao, string pin, Meta meta)
        {          
            // Rejects a negative percentage while accepting zero, so a collaborator may carry no
            // commission; the message names the concrete subclass through GetType().
            AssertionConcern.AssertArgumentRange(percentualComissao, decimal.Zero, decimal.MaxValue,
                string.Format(Messages.exception_Invalido, "PercentualComissao", GetType().Name));
            AssertionConcern.AssertArgumentNotNull(comissao, string.Format(Messages.exception_NaoPodeSerNulo, "Comissao", GetType().Name));

            PercentualComissao = percentualComissao;
            Comissao = comissao;
            // The region goes through IsEmptyUseNull before being stored, while PIN, calculation
            // base and goal are stored exactly as passed, with no checks.
            RegiaoAtuacao = regiaoAtuacao.IsEmptyUseNull();
            Pin = pin;
            BaseCalculoComissao = baseCalculoComissao;
            Meta = meta;
        }

    }
}
