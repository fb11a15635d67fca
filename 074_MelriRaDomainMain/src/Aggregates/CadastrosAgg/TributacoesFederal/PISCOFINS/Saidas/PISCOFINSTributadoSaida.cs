/*
 * Models a taxed PIS/COFINS output entry whose base and tax amount are computed on demand from the
 * item held in the inherited _item field. The constructor validates and stores the percentages and
 * the deduction flags. ValorBaseCalculo builds the base from the item total, its freight and an
 * optional ICMS deduction. Valor applies Percentual to that base, choosing a rounding method by
 * item type and municipality. Both are computed properties, so their results follow any change to
 * _item or the flags.
 */
using System;
using System.Runtime.Serialization;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Resources;
using MelriRa.Domain.Main.Services.MovimentacoesSer;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS.Saidas
{
    public class PISCOFINSTributadoSaida : PISCOFINSSaida, IPISCOFINSTributado
    {
        #region Construtores
        /// <summary>
        /// Both percentages must be strictly positive; zero or negative values fail the assertions
        /// before any property is set, and the base constructor has already received the CST and
        /// observation.
        /// </summary>
        public PISCOFINSTributadoSaida(ICSTPISCOFINSTributado cstpiscofins, decimal percentualBaseCalculo, decimal percentual, bool abaterValorPisCofinsDoTotalLiquido, bool abaterIcmsBaseCalculoPisCofins, bool? abaterFreteBaseCalculoPisCofins, TipoRetencaoPisCofins tipoRetencaoPisCofins, string observacaoInteresseFisco)
            : base(cstpiscofins, observacaoInteresseFisco)
        {
            AssertionConcern.AssertArgumentFalse(percentualBaseCalculo <= 0, String.Format(Messages.exception_Invalido, "PercentualBaseCalculo", GetType().Name));
            AssertionConcern.AssertArgumentFalse(percentual <= 0, String.Format(Messages.exception_Invalido, "Percentual", GetType().Name));

            PercentualBaseCalculo = percentualBaseCalculo;
            Percentual = percentual;
            AbaterValorPisCofinsDoTotalLiquido = abaterValorPisCofinsDoTotalLiquido;
            AbaterIcmsBaseCalculoPisCofins = abaterIcmsBaseCalculoPisCofins;
            AbaterFreteBaseCalculoPisCofins = abaterFreteBaseCalculoPisCofins;
            TipoRetencaoPisCofins = tipoRetencaoPisCofins;
        }

        /// <summary>
        /// Leaves every property at its default, so both percentages are zero and skip the
        /// positivity checks, and AbaterFreteBaseCalculoPisCofins stays null, which the base
        /// calculation reads as true.
        /// </summary>
        public PISCOFINSTributadoSaida()
        {

        }

        #region OnDeseralize

        /// <summary>
        /// A payload lacking the freight flag deserializes it as null; this replaces null with true
        /// so the stored value matches how ValorBaseCalculo already treats null.
        /// </summary>
        [OnDeserialized]
        void OnDeserialized(StreamingContext context)
        {
            AbaterFreteBaseCalculoPisCofins = AbaterFreteBaseCalculoPisCofins ?? true;
        }

        #endregion OnDeseralize

        #endregion Construtores

        #region Propriedades

        public virtual decimal PercentualBaseCalculo { get; protected set; }
        public virtual decimal Percentual { get; protected set; }

        /// <summary>
        /// Example with both deductions on: total 100, freight 10 and ICMS value 18 give 100 + 10 -
        /// 18 - 10 = 82 before PercentualBaseCalculo is applied.
        /// </summary>
        public virtual decimal ValorBaseCalculo
        {
            get
            {
                var itemAuxiliar = _item as IItemDocumentoAuxiliar;
                // Freight is only read from items exposing IItemDocumentoAuxiliar; with no _item
                // the starting value is zero.
                var valorFrete = itemAuxiliar != null ? itemAuxiliar.Frete : 0.0m;
                var valorBase = (_item != null ? _item.Total : decimal.Zero) + valorFrete;
                if (AbaterIcmsBaseCalculoPisCofins)
                {
                    var itemProduto = _item as IItemDocumentoAuxiliarProduto;
                    var percentualIcms = itemProduto != null ? itemProduto.Percentual as IPercentualTributado : null;
                    // Only product items whose ICMS percentage object is IPercentualTributado
                    // contribute a deduction; otherwise nothing is subtracted.
                    valorBase = valorBase - (percentualIcms != null ? percentualIcms.Valor : 0m);
                }
                // Null counts as true, so the freight added above is removed again unless the flag
                // is explicitly false.
                if (AbaterFreteBaseCalculoPisCofins ?? true)
                {
                    valorBase = valorBase - valorFrete;
                }
                var baseCalculo = CalculoService.CalcularBaseCalculoImposto(valorBase, PercentualBaseCalculo);
                // Negative results, for example when the ICMS value exceeds total plus freight,
                // are clamped to zero.
                return baseCalculo >= decimal.Zero ? baseCalculo : decimal.Zero;
            }
        }

        public virtual decimal Valor
        {
            get
            {
                // Service-note items use different rounding methods from other items, and among
                // them the municipality code of the company's main address picks which of two
                // rounding variants applies.
                if (_item is ItemNotaFiscalServico)
                {
                    if (_item.Empresa.EnderecoPrincipal.Municipio.CodigoIbge == 4322509)
                    {
                        return CalculoService.CalcularValorImpostoArredondarParaDuasCasasDecimaisPraCimaQuandoTerceiroDigitoForCinco(ValorBaseCalculo, Percentual);
                    }
                    return CalculoService.CalcularValorImpostoArredondarParaDuasCasasDecimaisPraCimaQuandoTerceiroDigitoForSeis(ValorBaseCalculo, Percentual);
                }
                return CalculoService.CalcularValorImposto(ValorBaseCalculo, Percentual);
            }
        }
        public virtual bool AbaterValorPisCofinsDoTotalLiquido { get; protected set; }
        public virtual bool AbaterIcmsBaseCalculoPisCofins { get; protected set; }
        public virtual bool? AbaterFreteBaseCalculoPisCofins { get; protected set; }
        public virtual TipoRetencaoPisCofins TipoRetencaoPisCofins { get; protected set; }
        #endregion Propriedades

    }
}
