/*
 * Computes PIS/COFINS for the "other" CST group on a document item. The constructor validates and
 * stores two percentages and two abatement flags. ValorBaseCalculo derives the base from the
 * item's total and freight, and Valor applies the rate to that base. Both getters read the
 * inherited _item and pass the arithmetic to CalculoService, so their results follow the item's
 * current values. A deserialization hook fills a missing freight flag with true, so stored objects
 * match the getter's default.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Resources;
using MelriRa.Domain.Main.Services.MovimentacoesSer;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS
{
    public class PISCOFINSOutros : PISCOFINS, IPISCOFINSTributado
    {
        #region Construtores

        [SuppressMessage("ReSharper", "RedundantCast")]
        public PISCOFINSOutros(ICSTPISCOFINSOutras cstpiscofins, decimal percentualBaseCalculo, decimal percentual, bool abaterIcmsBaseCalculoPisCofins,
            bool? abaterFreteBaseCalculoPisCofins, string observacaoInteresseFisco)
            : base(cstpiscofins, observacaoInteresseFisco)
        {
            #region Validações

            // Zero is accepted for both percentages; only negative values throw, naming the
            // property and the concrete type in the message.
            AssertionConcern.AssertArgumentFalse(percentualBaseCalculo < 0,
                string.Format(Messages.exception_Invalido, "PercentualBaseCalculo", GetType().Name));

            AssertionConcern.AssertArgumentFalse(percentual < 0,
                string.Format(Messages.exception_Invalido, "Percentual", GetType().Name));

            #endregion

            PercentualBaseCalculo = percentualBaseCalculo;
            Percentual = percentual;
            AbaterIcmsBaseCalculoPisCofins = abaterIcmsBaseCalculoPisCofins;
            AbaterFreteBaseCalculoPisCofins = abaterFreteBaseCalculoPisCofins;
        }

        /// <summary>
        /// Leaves every property at its default: zero percentages, ICMS abatement off, and a null
        /// freight flag that ValorBaseCalculo treats as true.
        /// </summary>
        public PISCOFINSOutros()
        {
        }

        #endregion

        #region Propriedades

        public virtual decimal PercentualBaseCalculo { get; protected set; }

        public virtual decimal Percentual { get; protected set; }

        public virtual decimal ValorBaseCalculo
        {
            get
            {
                // With no item the base starts from zero. Example: a total of 100 plus freight of
                // 10 gives 110. When the freight flag is null or true it drops back to 100; when
                // it is false it stays 110. An ICMS value of 18 with abatement on then leaves 82
                // or 92.
                decimal valorTotal = _item?.Total ?? 0;

                valorTotal += _item?.To<IItemDocumentoAuxiliar>()?.Frete ?? 0;

                if (AbaterIcmsBaseCalculoPisCofins)
                    valorTotal -= _item?.To<IItemDocumentoAuxiliarProduto>()?.Percentual?.To<IPercentualTributado>()?.Valor ?? 0;

                if (AbaterFreteBaseCalculoPisCofins ?? true)
                    valorTotal -= _item?.To<IItemDocumentoAuxiliar>()?.Frete ?? 0;

                var valorBaseCalculo = CalculoService.CalcularBaseCalculoImposto(valorTotal, this.PercentualBaseCalculo);

                // The abatements can push the amount below zero, so a negative base is clamped to
                // 0.
                return valorBaseCalculo >= 0
                    ? valorBaseCalculo
                    : 0;
            }
        }

        public virtual decimal Valor
        {
            get
            {
                // Items other than ItemNotaFiscalServico use the plain calculation. For service
                // invoice items the rounding rule depends on the municipality code of the
                // company's main address, reached through Empresa, EnderecoPrincipal and Municipio
                // without null checks.
                if (!HelperObject.Is<ItemNotaFiscalServico>(_item))
                    return CalculoService.CalcularValorImposto(ValorBaseCalculo, Percentual);

                int codigoIbge = _item.Empresa.EnderecoPrincipal.Municipio.CodigoIbge;

                // Only this one IBGE code rounds up when the third decimal is five; every other
                // municipality uses the variant keyed on six.
                if (codigoIbge.Equals(4322509))
                    return CalculoService.CalcularValorImpostoArredondarParaDuasCasasDecimaisPraCimaQuandoTerceiroDigitoForCinco(ValorBaseCalculo, Percentual);

                return CalculoService.CalcularValorImpostoArredondarParaDuasCasasDecimaisPraCimaQuandoTerceiroDigitoForSeis(ValorBaseCalculo, Percentual);
            }
        }

        public virtual bool AbaterIcmsBaseCalculoPisCofins { get; protected set; }

        public virtual bool? AbaterFreteBaseCalculoPisCofins { get; protected set; }

        #endregion

        [OnDeserialized]
        private void Initialize(StreamingContext ctx)
        {
            // Keeps a deserialized instance consistent with the getter's default of deducting
            // freight.
            AbaterFreteBaseCalculoPisCofins = AbaterFreteBaseCalculoPisCofins ?? true;
        }
    }
}
