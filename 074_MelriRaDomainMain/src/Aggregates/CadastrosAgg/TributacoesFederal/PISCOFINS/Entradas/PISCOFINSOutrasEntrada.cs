/*
 * Computes PIS/COFINS on an inbound item under an "outras" CST, using a base-reduction percentage
 * and a rate that are fixed when the object is built. ValorBaseCalculo reads the item that the
 * base class stores in _item. It starts from the item's total plus freight, can deduct the ICMS
 * value and the freight, and then applies PercentualBaseCalculo through CalculoService. Valor
 * applies Percentual to that base. Nothing is cached, so every read uses the item's current
 * figures, and with no item attached each item term counts as zero.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS.Saidas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Services.MovimentacoesSer;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Validation;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS.Entradas
{
    public class PISCOFINSOutrasEntrada : PISCOFINSEntrada
        , IPISCOFINSTributado
        , IPI.IValor
        , IAliquota
        , IPI.IValorBaseCalculo
        , IGrupoPisCofinsAliq
        , IGrupoPisCofinsOutrPercentual
        , IPISCOFINSDigitado
        , IPISCOFINS
        , IAbaterValoresBaseCalculoPisCofins
    {
        #region Propriedades

        public virtual decimal PercentualBaseCalculo { get; protected set; }
        public virtual decimal Percentual { get; protected set; }

        /// <summary>
        /// Valor base de calculo do PIS/COFINS com redução
        /// </summary>
        public virtual decimal ValorBaseCalculo
        {
            get
            {
                decimal valorTotal = 0;

                valorTotal += this._item?.Total ?? 0;

                valorTotal += this._item?.To<IItemDocumentoAuxiliar>()?.Frete ?? 0;

                // The deduction applies only when the item is a product item whose Percentual is a
                // taxed percentage; otherwise nothing is subtracted.
                if (this.AbaterIcmsBaseCalculoPisCofins)
                    valorTotal -= this._item?.To<IItemDocumentoAuxiliarProduto>()?.Percentual.To<IPercentualTributado>()?.Valor ?? 0;

                bool? abaterFreteBaseCalculoPisCofins = AbaterFreteBaseCalculoPisCofins;

                // A null flag counts as true, which cancels the freight added above. Freight stays
                // in the base only when the flag is false. Example: total 100, freight 10, ICMS 12
                // deducted, flag null gives 100 + 10 - 12 - 10 = 88 before the reduction is
                // applied.
                if (abaterFreteBaseCalculoPisCofins.HasValue ? abaterFreteBaseCalculoPisCofins.GetValueOrDefault() : true)
                    valorTotal -= this._item?.To<IItemDocumentoAuxiliar>()?.Frete ?? 0;

                decimal valorBaseCalculo = CalculoService.CalcularBaseCalculoImposto(valorTotal, this.PercentualBaseCalculo);

                // A base below zero, which the ICMS deduction can cause, is clamped to zero.
                if (valorBaseCalculo >= 0)
                    return valorBaseCalculo;

                return 0;
            }
        }

        /// <summary>
        /// This recomputes the base on each read, so it follows changes to the item.
        /// </summary>
        public virtual decimal Valor => CalculoService.CalcularValorImposto(this.ValorBaseCalculo, this.Percentual);

        public virtual bool AbaterIcmsBaseCalculoPisCofins { get; protected set; }
        public virtual bool? AbaterFreteBaseCalculoPisCofins { get; protected set; }
        #endregion

        #region Construtores       
        public PISCOFINSOutrasEntrada(MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS.ICSTPISCOFINSOutras cstpiscofins, decimal percentualBaseCalculo, decimal percentual, bool abaterIcmsBaseCalculoPisCofins, bool? abaterFreteBaseCalculoPisCofins)
            : base(cstpiscofins)
        {
            // Zero is accepted for both percentages; only negative values are rejected.
            AssertionConcern.AssertArgumentFalse(percentualBaseCalculo < 0, string.Format(Resources.Messages.exception_Invalido, "PercentualBaseCalculo", this.GetType().Name));
            AssertionConcern.AssertArgumentFalse(percentual < 0, string.Format(Resources.Messages.exception_Invalido, "Percentual", this.GetType().Name));
            this.PercentualBaseCalculo = percentualBaseCalculo;
            this.Percentual = percentual;
            this.AbaterIcmsBaseCalculoPisCofins = abaterIcmsBaseCalculoPisCofins;
            this.AbaterFreteBaseCalculoPisCofins = abaterFreteBaseCalculoPisCofins;
        }

        [OnDeserialized]
        private void OnDeserializedMethod(StreamingContext context)
        {
            // A null freight flag in stored data becomes true, which matches how the getter treats
            // null.
            this.AbaterFreteBaseCalculoPisCofins = this.AbaterFreteBaseCalculoPisCofins ?? true;
        }

        public PISCOFINSOutrasEntrada() //paraderialização funcionar.
        { }
        #endregion
    }
}
