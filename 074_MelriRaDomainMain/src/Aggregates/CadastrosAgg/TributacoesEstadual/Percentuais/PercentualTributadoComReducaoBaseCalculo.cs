/*
 * Models a tax percentage with a reduced calculation base. It stores the percentages and derives
 * the base, tax value and fund value from the item given to SetarItem. The derived values are
 * recomputed on every read rather than stored.
 */
using System.Runtime.CompilerServices;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Services.MovimentacoesSer;
using MelriRa.Infrastructure.Crosscutting.Model.ModalidadesBaseCalculo;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais
{
    public class PercentualTributadoComReducaoBaseCalculo: 
		Percentual, IGrupoIcms20
    {

        public virtual ModalidadeBaseCalculo ModalidadeBaseCalculo { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]protected set; }

        public virtual decimal PercentualIcms { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]protected set; }

        /// <summary>
        /// The share of the item value kept as the calculation base, not the reduction itself.
        /// </summary>
        public virtual decimal PercentualBaseCalculo { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]protected set; }

        public virtual decimal PercentualFundoCombatePobrezaInterno { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]protected set; }

        /// <summary>
        /// Built on ValorBaseCalculo, so it follows the same item and base percentage.
        /// </summary>
        public virtual decimal ValorFundoCombatePobrezaInterno { [MethodImpl(MethodImplOptions.NoInlining)]get
        {
            return CalculoService.CalcularValorImposto(ValorBaseCalculo, PercentualFundoCombatePobrezaInterno);
        }
        }

        /// <summary>
        /// While Item is null, for example before SetarItem is called, the base is computed from
        /// zero.
        /// </summary>
        public virtual decimal ValorBaseCalculo { [MethodImpl(MethodImplOptions.NoInlining)]get
        {
            return CalculoService.CalcularBaseCalculoImposto(Item?.ValorParaCalculoBaseImposto ?? decimal.Zero,
                PercentualBaseCalculo);
        }
        }

        public virtual decimal Valor { [MethodImpl(MethodImplOptions.NoInlining)]get
        {
            return CalculoService.CalcularValorImposto(ValorBaseCalculo, PercentualIcms);
        }
        }

        public virtual decimal PercentualReducaoBaseCalculo { [MethodImpl(MethodImplOptions.NoInlining)]get
        {
            // Complement of the kept share: a PercentualBaseCalculo of 60 gives a reduction of 40.
            return 100 - PercentualBaseCalculo;
        }
        }


        /// <summary>
        /// Null until SetarItem runs, and every derived value reads it.
        /// </summary>
        protected IItemDocumentoAuxiliarProduto Item;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SetarItem(IItemDocumentoAuxiliarProduto item)
        {
            // Keeps its own reference before the base class handles the same item.
            Item = item;
            base.SetarItem(item);
        }

        /// <summary>
        /// Leaves every percentage at zero and Item null until they are set.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PercentualTributadoComReducaoBaseCalculo()
        {
        }
    }
}
