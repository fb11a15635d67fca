/*
 * Computes interstate ICMS figures for an item taxed with deferral and a reduced calculation base:
 * the poverty-fund tax, the destination-state base, and the split of the rate difference between
 * destination and origin states. Every figure starts from the inherited ValorBaseCalculo. Rates
 * come from PercentualInterestadualService, using the item stored by SetarItem, so SetarItem must
 * run before those rates are read. ValorDiferencialAliquota feeds both state shares, which split
 * it by the partilha percentage and its complement.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.FormulasDifal;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Services.MovimentacoesSer;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais
{
    public partial class PercentualTributadoComDiferimentoEReducaoBaseCalculoInterestadual : PercentualTributadoComDiferimentoEReducaoBaseCalculo, IPercentualInterestadual, IPercentualInterno, IPercentualFundoCombatePobreza
    {
        /// <summary>
        /// Item used for rate lookups and for choosing the DIFAL formula; null until SetarItem is
        /// called.
        /// </summary>
        private IItemDocumentoAuxiliarProduto _item;

        public virtual decimal BaseCalculoFundoCombatePobreza
        {
            get { return ValorBaseCalculo; }
        }

        public virtual decimal PercentualFundoCombatePobreza
        {
            get;
            protected set;
        }

        public virtual decimal PercentualInterno
        {
            get;
            protected set;
        }

        public virtual decimal ValorBaseCalculoUFDestinatario
        {
            get 
            {
                // With no item, no formula, or DifalPorFora, the base is used as is. Otherwise it
                // is grossed up: if the interstate tax is 12 on a base of 100 and the internal
                // rate is 18, then (100 - 12) / 0.82 = 107.317..., which rounds to 107.32.
                if (_item?.FormulaDifal == null || HelperObject.Is<DifalPorFora>(_item.FormulaDifal))
                {
                    return ValorBaseCalculo;
                }

                decimal valorImpostoInterestadual = CalculoService.CalcularValorImposto(ValorBaseCalculo, PercentualICMSInterestadual);

                return HelperDecimal.ArredondarParaDuasCasasDecimais(
                    (this.ValorBaseCalculo - valorImpostoInterestadual) / (1 - PercentualInterno / 100)
                );   
            }
        }

        public virtual decimal PercentualICMSInterestadual
        {
            get { return PercentualInterestadualService.ObterPercentualInterestadual(_item); }
        }

        public virtual decimal PercentualPartilha
        {
            // The partilha percentage is looked up by the item's date.
            get { return PercentualInterestadualService.ObterPercentualPartilha(_item.DataHora); }
        }

        public virtual decimal ValorICMSFundoCombatePobreza
        {
            get { return CalculoService.CalcularValorImposto(ValorBaseCalculo, PercentualFundoCombatePobreza); }
        }

        private decimal ValorDiferencialAliquota
        {
            get
            {
                // On the plain branch, the difference is the tax on the original base at the
                // internal rate minus the interstate rate.
                if (_item?.FormulaDifal == null || HelperObject.Is<DifalPorFora>(_item.FormulaDifal))
                {
                    return CalculoService.CalcularValorImposto(ValorBaseCalculo, PercentualInterno - PercentualICMSInterestadual);
                }

                decimal valorImpostoInterestadual = CalculoService.CalcularValorImposto(ValorBaseCalculo, PercentualICMSInterestadual);

                // Otherwise, the internal tax on the grossed-up base minus the interstate tax on
                // the original base.
                return CalculoService.CalcularValorImposto(ValorBaseCalculoUFDestinatario, PercentualInterno) - valorImpostoInterestadual;
            }
        }

        public virtual decimal ValorICMSUFDestinatario
        {
            get 
            {
                decimal valorBase = ValorDiferencialAliquota;

                return CalculoService.CalcularValorImposto(
                    valorBase,
                    this.PercentualPartilha
                );
            }
        }

        public virtual decimal ValorICMSUFRemetente
        {
            get 
            {
                decimal valorBase = ValorDiferencialAliquota;

                // The origin state takes 100 minus the partilha, so the two shares split the whole
                // difference.
                return CalculoService.CalcularValorImposto(
                    valorBase,    
                    new decimal(100) - this.PercentualPartilha
                );
            }
        }

        public override void SetarItem(IItemDocumentoAuxiliarProduto item)
        {
            // The base class receives the item before this class keeps its own reference.
            base.SetarItem(item);
            _item = item;
        }

        public PercentualTributadoComDiferimentoEReducaoBaseCalculoInterestadual()
        {
            Setter(this);
        }
    }
}
