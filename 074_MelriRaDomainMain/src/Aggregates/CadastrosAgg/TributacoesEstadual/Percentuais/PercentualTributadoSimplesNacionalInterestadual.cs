/*
 * Computes interstate ICMS values for a Simples Nacional item: the destination-state base, the
 * destination/origin split of the rate difference, and the poverty-fund amount. Rates come from
 * PercentualInterestadualService and amounts from CalculoService. The item's FormulaDifal picks
 * the method. With no formula, or a DifalPorFora one, the difference is applied straight to the
 * item base. With any other formula, the base is grossed up first.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.FormulasDifal;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Services.MovimentacoesSer;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais
{
    public class PercentualTributadoSimplesNacionalInterestadual : PercentualTributadoSimplesNacional, IPercentualInterestadual, IPercentualInterno, IPercentualFundoCombatePobreza
    {
        /// <summary>
        /// Is 0 when Item is not an IItemDocumentoAuxiliarProduto.
        /// </summary>
        public virtual decimal BaseCalculoFundoCombatePobreza
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                var item = Item as IItemDocumentoAuxiliarProduto;
                if (item == null)
                    return 0;
                return item.ValorParaCalculoBaseImposto;
            }
        }
        public virtual decimal PercentualFundoCombatePobreza
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set;
        }
        public virtual decimal PercentualInterno
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set;
        }
        /// <summary>
        /// Stays at the plain item base unless the item has a FormulaDifal that is not
        /// DifalPorFora. In that case the interstate tax is removed and the result is divided by (1
        /// - internal rate/100). Example: base 100, interstate tax 12, internal rate 18 gives
        /// 88/0.82 = 107.317..., rounded to 107.32.
        /// </summary>
        public virtual decimal ValorBaseCalculoUFDestinatario
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                var deveAumentarValorICMSProprio = true;
                if (Item is IItemDocumentoAuxiliarProduto && ((IItemDocumentoAuxiliarProduto)Item).FormulaDifal != null)
                    deveAumentarValorICMSProprio = HelperObject.Is<DifalPorFora>(((IItemDocumentoAuxiliarProduto)Item).FormulaDifal);

                if (deveAumentarValorICMSProprio)
                    return Item.ValorParaCalculoBaseImposto;

                var valorImposto = CalculoService.CalcularValorImposto(Item.ValorParaCalculoBaseImposto, PercentualICMSInterestadual);

                return HelperDecimal.ArredondarParaDuasCasasDecimais((Item.ValorParaCalculoBaseImposto - valorImposto) / (1 - ((PercentualInterno) /100)));
            }
        }
        /// <summary>
        /// Looked up from the item each time, so it is null-cast when Item is not a product item.
        /// </summary>
        public virtual decimal PercentualICMSInterestadual
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return PercentualInterestadualService.ObterPercentualInterestadual(Item as IItemDocumentoAuxiliarProduto); }
        }
        /// <summary>
        /// Depends only on the item's date and gives the destination state's share of the total.
        /// </summary>
        public virtual decimal PercentualPartilha
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return PercentualInterestadualService.ObterPercentualPartilha(Item.DataHora); }
        }
        public virtual decimal ValorICMSFundoCombatePobreza
        {
            // Uses Item.ValorParaCalculoBaseImposto directly, not BaseCalculoFundoCombatePobreza.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return CalculoService.CalcularValorImposto(Item.ValorParaCalculoBaseImposto, PercentualFundoCombatePobreza); }
        }
        public virtual decimal ValorICMSUFDestinatario
        {
            // Destination and origin amounts split the same total by PercentualPartilha and 100
            // minus it. A 60 share gives 60% to the destination and 40% to the origin.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return CalculoService.CalcularValorImposto(ValorIcmsUfTotal, PercentualPartilha); }
        }
        public virtual decimal ValorICMSUFRemetente
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return CalculoService.CalcularValorImposto(ValorIcmsUfTotal, 100 - PercentualPartilha); }
        }
        /// <summary>
        /// Repeats the FormulaDifal choice made in ValorBaseCalculoUFDestinatario so the base and
        /// the total follow the same method.
        /// </summary>
        private decimal ValorIcmsUfTotal
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                var deveAumentarValorICMSProprio = true;
                if (Item is IItemDocumentoAuxiliarProduto && ((IItemDocumentoAuxiliarProduto)Item).FormulaDifal != null)
                    deveAumentarValorICMSProprio = HelperObject.Is<DifalPorFora>(((IItemDocumentoAuxiliarProduto)Item).FormulaDifal);
                // The rate difference is applied to the item base. Internal 18 and interstate 12
                // taxes the base at 6.
                if (deveAumentarValorICMSProprio)
                    return CalculoService.CalcularValorImposto(Item.ValorParaCalculoBaseImposto, PercentualInterno - PercentualICMSInterestadual);

                // Otherwise the total is the internal-rate tax on the grossed-up destination base,
                // less the item's own ICMS at the interstate rate.
                var valorIcmsProprio = CalculoService.CalcularValorImposto(Item.ValorParaCalculoBaseImposto, PercentualICMSInterestadual);

                return CalculoService.CalcularValorImposto(ValorBaseCalculoUFDestinatario, PercentualInterno) - valorIcmsProprio;
            }
        }
    }
}
