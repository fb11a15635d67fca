/*
 * Base for a price amount that may be replaced by a price change. The constructor checks the given
 * value against the range zero to decimal.MaxValue before storing it. A non-null AlteracaoPreco
 * then has its own value checked the same way and takes precedence.
 */
using System.Runtime.CompilerServices;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.AlteracoesPreco;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos
{
    public abstract class PrecoBase : IPrecoBase
    {
        #region Constructors

        protected PrecoBase(decimal valor, AlteracaoPreco alteracaoPreco)
        {
            AssertionConcern.AssertArgumentRange(valor, decimal.Zero, decimal.MaxValue, string.Format(Messages.exception_Invalido, "Valor", GetType().Name));   
            Valor = valor;

            // The reference is stored even when it is null, so that case keeps the plain valor.
            AlteracaoPreco = alteracaoPreco;
            if (alteracaoPreco != null)
            {
                AssertionConcern.AssertArgumentRange(alteracaoPreco.Valor, decimal.Zero, decimal.MaxValue, string.Format(Messages.exception_Invalido, "Valor", GetType().Name));   
                // Overrides the earlier assignment. Example: valor 10 with a change valued 12
                // leaves Valor at 12.
                Valor = alteracaoPreco.Valor;
            }
        }

        public PrecoBase()
        {
        }

        #endregion

        #region Get, Set

        public virtual decimal Valor { get; protected set; }
        public virtual AlteracaoPreco AlteracaoPreco { get; private set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetarAlteracaoPreco(AlteracaoPreco alteracaoPreco)
        {
            // Only the reference changes here. Valor keeps whatever the constructor set.
            AlteracaoPreco = alteracaoPreco;
        }

        #endregion
    }
}
