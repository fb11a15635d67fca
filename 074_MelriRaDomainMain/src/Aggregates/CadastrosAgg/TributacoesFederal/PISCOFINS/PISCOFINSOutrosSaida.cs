/*
 * Models the outgoing PIS/COFINS "outros" case, where the base and the tax are worked out from the
 * linked item rather than stored. The constructor checks and fixes the percentages and the
 * deduction flags. ValorBaseCalculo then combines the item total, the freight and an optional ICMS
 * deduction each time it is read, and Valor builds on that result through CalculoService. A null
 * freight flag means freight is deducted, both in the getter and after deserialization.
 */
using System;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Resources;
using MelriRa.Domain.Main.Services.MovimentacoesSer;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS;
using Validation = MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS
{
    public class PISCOFINSOutrosSaida : Saidas.PISCOFINSSaida, IPISCOFINSTributado, IPISCOFINSDigitado, 
                                            Saidas.IAbaterValorPisCofins, Saidas.IAbaterValoresBaseCalculoPisCofins,
                                            Saidas.IGrupoPisCofinsOutrPercentual, Entradas.IGrupoPisCofinsAliq
    {
        #region Propriedades

        public virtual decimal PercentualBaseCalculo { get; protected set; }
        public virtual decimal Percentual { get; protected set; }

        public virtual decimal ValorBaseCalculo
        {
            get
            {
                // Starts from the item total plus freight. Any missing link in the chain,
                // including a null _item, adds zero instead of throwing.
                var result = (_item?.Total ?? decimal.Zero) + (_item?.To<IItemDocumentoAuxiliar>()?.Frete ?? decimal.Zero);

                // Removes the item's ICMS value only when the item and its percentage expose the
                // tributado shape; otherwise nothing is taken off.
                if (AbaterIcmsBaseCalculoPisCofins)
                    result = result - (_item?.To<IItemDocumentoAuxiliarProduto>()?.Percentual?.To<IPercentualTributado>()?.Valor ?? decimal.Zero);

                // Null counts as true, so the freight added above cancels out unless the flag is
                // explicitly false. For example, total 100, freight 10 and ICMS 12 with both
                // deductions on gives 100 + 10 - 12 - 10 = 88 before the percentage is applied.
                if (AbaterFreteBaseCalculoPisCofins ?? true)
                    result = result - (_item?.To<IItemDocumentoAuxiliar>()?.Frete ?? 0);

                var valorBaseCalculo = CalculoService.CalcularBaseCalculoImposto(valorTotal: result, percentualBaseCalculo: PercentualBaseCalculo);

                // Clamps a negative result, such as when the ICMS exceeds the total, to zero.
                if (valorBaseCalculo >= decimal.Zero)
                    return valorBaseCalculo;
                else
                    return decimal.Zero;
            }
        }

        /// <summary>
        /// Recomputed on every read from the current base and rate, so it follows any change to the
        /// item.
        /// </summary>
        public virtual decimal Valor => CalculoService.CalcularValorImposto(valorBaseCalculo: ValorBaseCalculo, percentualImposto: Percentual);

        public virtual bool AbaterValorPisCofinsDoTotalLiquido { get; protected set; }

        public virtual bool AbaterIcmsBaseCalculoPisCofins { get; protected set; }

        public virtual bool? AbaterFreteBaseCalculoPisCofins { get; protected set; }

        public virtual TipoRetencaoPisCofins TipoRetencaoPisCofins { get; protected set; }

        #endregion Propriedades

        #region Construtores

        public PISCOFINSOutrosSaida(
            ICSTPISCOFINSOutras cstpiscofins,
            decimal percentualBaseCalculo,
            decimal percentual,

            bool abaterValorPisCofinsDoTotalLiquido,
            bool abaterIcmsBaseCalculoPisCofins,
            bool? abaterFreteBaseCalculoPisCofins,
            TipoRetencaoPisCofins tipoRetencaoPisCofins,

            string observacaoInteresseFisco) : base(cstpiscofins,
                                                        observacaoInteresseFisco)
        {
            #region Validation

            // Zero percentages pass; only negative ones fail, with a message that names the
            // property and the concrete type.
            Validation.AssertionConcern.AssertArgumentFalse(percentualBaseCalculo < decimal.Zero, String.Format(Messages.exception_Invalido, "PercentualBaseCalculo", this.GetType().Name));
            Validation.AssertionConcern.AssertArgumentFalse(percentual < decimal.Zero, String.Format(Messages.exception_Invalido, "Percentual", this.GetType().Name));

            #endregion Validation

            this.PercentualBaseCalculo = percentualBaseCalculo;
            this.Percentual = percentual;

            AbaterValorPisCofinsDoTotalLiquido = abaterValorPisCofinsDoTotalLiquido;
            AbaterIcmsBaseCalculoPisCofins = abaterIcmsBaseCalculoPisCofins;
            AbaterFreteBaseCalculoPisCofins = abaterFreteBaseCalculoPisCofins;
            TipoRetencaoPisCofins = tipoRetencaoPisCofins;
        }

        /// <summary>
        /// Leaves the freight flag null, which ValorBaseCalculo already treats as deducting
        /// freight.
        /// </summary>
        public PISCOFINSOutrosSaida() { }

        /// <summary>
        /// Após a desserialização, assume abater o frete da base de cálculo quando o valor não estiver definido
        /// </summary>
        /// <param name="context"></param>
        [System.Runtime.Serialization.OnDeserialized]
        private void OnDeserialized(System.Runtime.Serialization.StreamingContext context)
        {
            this.AbaterFreteBaseCalculoPisCofins = this.AbaterFreteBaseCalculoPisCofins ?? true;
        }

        #endregion Construtores
    }
}
