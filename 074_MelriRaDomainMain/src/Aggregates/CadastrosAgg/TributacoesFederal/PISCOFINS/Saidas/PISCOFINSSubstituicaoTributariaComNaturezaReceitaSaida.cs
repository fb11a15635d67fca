/*
 * Defines an outgoing PIS/COFINS tax-substitution rule that carries a NaturezaReceita and computes
 * a base and tax amount for an attached item. ValorBaseCalculo starts from the item total,
 * conditionally adds or deducts freight and ICMS, applies PercentualBaseCalculo through
 * CalculoService and floors the result at zero. Valor feeds that base and Percentual into a
 * CalculoService method, and the method chosen depends on the item type and the company's
 * municipality code. A null freight flag is treated as true, both in the getter and after
 * deserialization.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Services.MovimentacoesSer;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.NaturezasReceita;
using System;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS.Saidas
{
    /// <summary>
    /// Inherits the CST and the observation text from PISCOFINSSaida; the item read by the getters
    /// is the inherited _item field.
    /// </summary>
    public class PISCOFINSSubstituicaoTributariaComNaturezaReceitaSaida : PISCOFINSSaida, IPISCOFINSSubstituicaoTributariaNaturezaReceita
    {
        /// <summary>
        /// The CST and the observation go to the base constructor; the other arguments are stored
        /// as given, with no range checks on the percentages.
        /// </summary>
        public PISCOFINSSubstituicaoTributariaComNaturezaReceitaSaida(ICSTPISCOFINSSubstituicaoTributariaComNaturezaReceita cstpiscofins,
                                                                      decimal percentualBaseCalculo,
                                                                      decimal percentual,
                                                                      NaturezaReceita naturezaReceita,
                                                                      bool abaterValorPisCofinsDoTotalLiquido,
                                                                      bool abaterIcmsBaseCalculoPisCofins,
                                                                      bool? abaterFreteBaseCalculoPisCofins,
                                                                      TipoRetencaoPisCofins tipoRetencaoPisCofins, string observacaoInteresseFisco)
            : base(cstpiscofins, observacaoInteresseFisco)
        {
            // A null NaturezaReceita is rejected here, before any property is set.
            AssertionConcern.AssertArgumentNotNull(naturezaReceita, String.Format(Resources.Messages.exception_Invalido, "NaturezaReceita", GetType().Name));
            this.NaturezaReceita = naturezaReceita;
            PercentualBaseCalculo = percentualBaseCalculo;
            Percentual = percentual;

            AbaterValorPisCofinsDoTotalLiquido = abaterValorPisCofinsDoTotalLiquido;
            AbaterIcmsBaseCalculoPisCofins = abaterIcmsBaseCalculoPisCofins;
            AbaterFreteBaseCalculoPisCofins = abaterFreteBaseCalculoPisCofins;

            TipoRetencaoPisCofins = tipoRetencaoPisCofins;
        }

        #region Properties
        public virtual decimal PercentualBaseCalculo { get; protected set; }

        public virtual decimal Percentual { get; protected set; }

        public virtual NaturezaReceita NaturezaReceita { get; protected set; }

        public virtual decimal ValorBaseCalculo
        {
            get
            {
                decimal subtotal;
                // With no item the subtotal is zero, so both calculated values depend only on
                // CalculoService's handling of zero.
                if (_item != null)
                    subtotal = _item.Total + (_item.To<IItemDocumentoAuxiliar>()?.Frete ?? 0M);
                else
                    subtotal = 0M;

                // The ICMS value is read through the item's Percentual only when each cast
                // succeeds; otherwise nothing is deducted.
                if (AbaterIcmsBaseCalculoPisCofins)
                    subtotal = subtotal - (_item?.To<IItemDocumentoAuxiliarProduto>()?.Percentual?.To<IPercentualTributado>()?.Valor ?? 0M);

                // Null counts as true, so freight added above is removed again. For example, total
                // 100, freight 10, ICMS 12 with both deductions on gives 110 - 12 - 10 = 88 before
                // PercentualBaseCalculo.
                if (AbaterFreteBaseCalculoPisCofins ?? true)
                    subtotal = subtotal - (_item?.To<IItemDocumentoAuxiliar>()?.Frete ?? 0M);

                var valor = CalculoService.CalcularBaseCalculoImposto(subtotal, PercentualBaseCalculo);

                // Deductions can exceed the total, so a negative base is returned as 0.
                if (valor >= 0)
                    return valor;
                else
                    return 0;                
            }
        }

        public virtual decimal Valor
        {
            get
            {
                // Only service invoice items walk the company's main address to its municipality
                // IBGE code.
                if (Infrastructure.Crosscutting.Helper.HelperObject.Is<ItemNotaFiscalServico>(_item))
                {
                    var empresa = _item.Empresa;
                    var enderecoPrincipalEmpresa = empresa.EnderecoPrincipal;
                    var municipio = enderecoPrincipalEmpresa.Municipio;
                    var codigo = municipio.CodigoIbge;
                    // A code of exactly 4322509 selects one rounding method and any other code
                    // selects the other.
                    if (codigo.Equals(4322509))
                        return CalculoService.CalcularValorImpostoArredondarParaDuasCasasDecimaisPraCimaQuandoTerceiroDigitoForCinco(ValorBaseCalculo, Percentual);
                    else
                        return CalculoService.CalcularValorImpostoArredondarParaDuasCasasDecimaisPraCimaQuandoTerceiroDigitoForSeis(ValorBaseCalculo, Percentual);
                }

                // Items of any other type, including none, use the plain calculation.
                return CalculoService.CalcularValorImposto(ValorBaseCalculo, Percentual);
            }
        }

        public virtual bool AbaterValorPisCofinsDoTotalLiquido { get; protected set; }

        public virtual bool AbaterIcmsBaseCalculoPisCofins { get; protected set; }

        public virtual bool? AbaterFreteBaseCalculoPisCofins { get; protected set; }

        public virtual TipoRetencaoPisCofins TipoRetencaoPisCofins { get; protected set; }
        #endregion

        #region Methods
        [System.Runtime.Serialization.OnDeserialized()]
        private void OnDeserialized(System.Runtime.Serialization.StreamingContext context)
        {
            // Serialized data without this flag is set to true, matching the default the getter
            // already applies.
            AbaterFreteBaseCalculoPisCofins = AbaterFreteBaseCalculoPisCofins ?? true;
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Leaves every property at its default, including a null freight flag that the getter
        /// treats as true.
        /// </summary>
        public PISCOFINSSubstituicaoTributariaComNaturezaReceitaSaida()
            : base()
        {
        }
        #endregion
    }
}
