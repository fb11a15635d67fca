/*
 * Holds typed-in rates, base-reduction percentages, base amounts and resulting values for two
 * taxes, and exposes them through the base-reduction percentage interface. Every value property is
 * virtual with a protected setter, so only this type or a subclass can fill it. Nothing shown here
 * computes or assigns any of them. The base-calculation percentage is fixed at 100 rather than
 * stored.
 */
#region

using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.Tools;
using System.Runtime.CompilerServices;

#endregion

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais
{
    public class PercentualReducaoBaseCalculoDigitado : PercentualReformaTributaria, IPercentualReducaoBaseCalculo
    {
        /// <summary>
        /// Protected item reference for subclasses. This class never assigns or reads it, so it
        /// stays null unless a derived type sets it.
        /// </summary>
        protected IItemDocumentoAuxiliarProduto Item;

        public virtual decimal AliquotaIbs { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }
        public virtual decimal AliquotaCbs { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }
        public virtual decimal PercentualIcmsProgressivo { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }
        /// <summary>
        /// Reduction percentages are kept per tax, so the two bases can differ even though
        /// ValorBaseCalculo is a single value. No link between these values is enforced here.
        /// </summary>
        public virtual decimal PercentualReducaoBaseCalculoIbs { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }
        public virtual decimal PercentualReducaoBaseCalculoCbs { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }
        public virtual decimal ValorBaseCalculo { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }
        public virtual decimal ValorBaseCalculoIbs { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }
        public virtual decimal ValorBaseCalculoCbs { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }
        public virtual decimal ValorIbs { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }
        public virtual decimal ValorCbs { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }
        /// <summary>
        /// Has no setter and reads no other property, so it always reports 100, even when
        /// PercentualReducaoBaseCalculoIbs is nonzero.
        /// </summary>
        public virtual decimal PercentualBaseCalculo { [MethodImpl(MethodImplOptions.NoInlining)] get { return 100; } }

        /// <summary>
        /// The constructor is empty, so every decimal starts at 0 and Item at null until something
        /// sets them.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PercentualReducaoBaseCalculoDigitado()
        {
        }
    }
}
