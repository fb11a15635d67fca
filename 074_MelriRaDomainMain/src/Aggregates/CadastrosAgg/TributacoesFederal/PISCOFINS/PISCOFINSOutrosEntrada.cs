/*
 * Computes inbound PIS/COFINS values for the "other" tax situation from the item it is bound to.
 * ValorBaseCalculo adds the item total and freight, may subtract the item's ICMS value and the
 * freight, applies PercentualBaseCalculo through CalculoService and floors the result at zero.
 * Valor then applies Percentual to that base. Both values are recomputed on every read rather than
 * stored. A null freight flag counts as true, both in the getter and after deserialization.
 */
using System.Runtime.Serialization;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS.Entradas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS.Saidas;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS;
using MelriRa.Domain.Main.Resources;
using MelriRa.Domain.Main.Services.MovimentacoesSer;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS
{
    public class PISCOFINSOutrosEntrada : PISCOFINSEntrada, IGrupoPisCofinsOutrPercentual, IAbaterValoresBaseCalculoPisCofins
    {
        #region Construtores

        /// <summary>
        /// Rejects negative percentages through AssertionConcern. Zero is accepted and yields a
        /// zero base or a zero tax.
        /// </summary>
        public PISCOFINSOutrosEntrada(ICSTPISCOFINSOutras cstpiscofins, decimal percentualBaseCalculo, decimal percentual, bool abaterIcmsBaseCalculoPisCofins, bool? abaterFreteBaseCalculoPisCofins) : base(cstpiscofins)
        {
            AssertionConcern.AssertArgumentFalse(percentualBaseCalculo < 0, string.Format(Messages.exception_Invalido, "PercentualBaseCalculo", GetType().Name));
            AssertionConcern.AssertArgumentFalse(percentual < 0, string.Format(Messages.exception_Invalido, "Percentual", GetType().Name));

            PercentualBaseCalculo = percentualBaseCalculo;
            Percentual = percentual;
            AbaterIcmsBaseCalculoPisCofins = abaterIcmsBaseCalculoPisCofins;
            AbaterFreteBaseCalculoPisCofins = abaterFreteBaseCalculoPisCofins;
        }

        /// <summary>
        /// Runs no validation and leaves the freight flag null, which ValorBaseCalculo reads as
        /// true.
        /// </summary>
        public PISCOFINSOutrosEntrada()
        {
        }

        #endregion

        #region Propriedades

        public virtual decimal PercentualBaseCalculo {get; protected set;}

        public virtual decimal Percentual { get; protected set; }

        public virtual decimal ValorBaseCalculo
        {
            get
            {
                // With no item bound, every term falls back to zero, so the base is zero.
                var valor = _item?.Total ?? decimal.Zero;
                valor += _item?.To<IItemDocumentoAuxiliar>()?.Frete ?? decimal.Zero;

                if (AbaterIcmsBaseCalculoPisCofins)
                    valor -= _item?.To<IItemDocumentoAuxiliarProduto>()?.Percentual.To<IPercentualTributado>()?.Valor ?? decimal.Zero;

                // Freight is added above and removed again when this flag is true or null. For
                // example, with total 100, freight 10, ICMS 12 and both flags on: 100 + 10 - 12 -
                // 10 = 88.
                var abaterFreteBaseCalculoPisCofins = AbaterFreteBaseCalculoPisCofins ?? true;
                if (abaterFreteBaseCalculoPisCofins)
                    valor -= _item?.To<IItemDocumentoAuxiliar>()?.Frete ?? decimal.Zero;

                var valorBaseCalculo = CalculoService.CalcularBaseCalculoImposto(valor, PercentualBaseCalculo);

                // Subtracting ICMS can push the amount below zero. A negative result is returned
                // as zero.
                if (valorBaseCalculo >= decimal.Zero)
                    return valorBaseCalculo;
                else
                    return decimal.Zero;
            }
        }

        public virtual decimal Valor
        {
            get { return CalculoService.CalcularValorImposto(ValorBaseCalculo, Percentual); }
        }

        public virtual bool AbaterIcmsBaseCalculoPisCofins { get; protected set; }

        public virtual bool? AbaterFreteBaseCalculoPisCofins { get; protected set; }

        #endregion

        #region Métodos

        [OnDeserialized]
        private void DesserializacaoConfiguracao(StreamingContext c)
        {
            // Gives payloads that lack the flag the same default the getter assumes.
            AbaterFreteBaseCalculoPisCofins = AbaterFreteBaseCalculoPisCofins ?? true;
        }

        #endregion
    }
}
