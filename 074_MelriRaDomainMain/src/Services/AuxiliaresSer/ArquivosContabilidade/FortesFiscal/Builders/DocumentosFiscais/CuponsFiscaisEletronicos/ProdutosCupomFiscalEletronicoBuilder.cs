/*
 * Turns the non-cancelled product items of an electronic fiscal coupon into Pce records for the
 * Fortes Fiscal accounting export. Callers get one shared builder from GetInstance, set the export
 * parameters with ComParametros and the coupon with ComDocumentoFiscal, then call Build. Build
 * fills the fields common to every item first, then checks the types of the item's ICMS, PIS and
 * COFINS objects to decide which base, rate and value fields to fill. Because the instance is
 * shared, the parameters and coupon set last stay on it and are used by the next caller that skips
 * a setter.
 */
using System.Linq;
using System.Collections.Generic;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ArquivosContabilidade;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.CuponsFiscaisEletronicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS.Saidas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.RegimesTributario;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS.Saidas;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.DocumentosFiscais.CuponsFiscaisEletronicos
{
    /// <summary>
    /// Each Pce carries one coupon item plus the issuer regime and export settings taken from the
    /// parameters.
    /// </summary>
    public class ProdutosCupomFiscalEletronicoBuilder
    {
        /// <summary>
        /// Build reads this without a null check, so ComDocumentoFiscal must be called first.
        /// </summary>
        public virtual CupomFiscalEletronico CupomFiscalEletronico { get; protected set; }
        /// <summary>
        /// Build reads the company, FortesFiscal.RegimeTributario and
        /// FortesFiscal.RegimeAliquotasEspecificas from this, so ComParametros must be called
        /// first.
        /// </summary>
        public virtual ParametrosArquivoContabilidade Parametros { get; protected set; }

        /// <summary>
        /// Holds the single shared builder, so every GetInstance caller works on the same object
        /// and the same state.
        /// </summary>
        private static ProdutosCupomFiscalEletronicoBuilder _instance;

        /// <summary>
        /// Being private, the constructor leaves GetInstance as the only way to obtain a builder.
        /// </summary>
        private ProdutosCupomFiscalEletronicoBuilder()
        {
        }

        public static ProdutosCupomFiscalEletronicoBuilder GetInstance()
        {
            // Creates the builder on the first call and returns that same object on every later
            // call.
            return _instance ?? (_instance = new ProdutosCupomFiscalEletronicoBuilder());
        }

        /// <summary>
        /// Replaces any parameters left by an earlier caller and returns this so the setters can be
        /// chained.
        /// </summary>
        public virtual ProdutosCupomFiscalEletronicoBuilder ComParametros(ParametrosArquivoContabilidade parametros)
        {
            Parametros = parametros;

            return this;
        }

        /// <summary>
        /// Replaces the previous coupon and returns this for chaining.
        /// </summary>
        public virtual ProdutosCupomFiscalEletronicoBuilder ComDocumentoFiscal(CupomFiscalEletronico cupomFiscalEletronico)
        {
            CupomFiscalEletronico = cupomFiscalEletronico;

            return this;
        }

        /// <summary>
        /// Cancelled items are dropped first, and OfType then keeps only items implementing
        /// IItemDocumentoFiscalProduto, so other item kinds produce no Pce.
        /// </summary>
        public virtual IEnumerable<Pce> Build()
        {
            return HelperIEnumerable.ToListEmptyWhenNull(CupomFiscalEletronico.Itens
                .Where(item => !item.Cancelado)
                .OfType<IItemDocumentoFiscalProduto>()
                .Select(item =>
                {
                    // Reads the company again for each item; it is the same company for every item
                    // of the call.
                    Emitente emitente = HelperObject.To<Emitente>(Parametros.ObterEmpresa());

                    // The Simples Nacional flag is true when the issuer regime is any of the three
                    // Simples types. The item's TotalOutrasDespesas goes into Acrescimo, while
                    // OutrasDespesas is always zero.
                    Pce pce = Pce.Criar()
                        .ComSimplesNacional(HelperObject.Is<SimplesNacional>(emitente.RegimeTributario) ||
                                            HelperObject.Is<SimplesNacionalMei>(emitente.RegimeTributario) ||
                                            HelperObject.Is<SimplesNacionalMe>(emitente.RegimeTributario))
                        .ComRegimeTributario(Parametros.FortesFiscal.RegimeTributario)
                        .ComProduto(item.ProdutoServicoEmpresaReferencia.Increment)
                        .ComQuantidade(item.Quantidade)
                        .ComUnidadeMedida(item.ProdutoServico.UnidadeMedida.Sigla)
                        .ComCfop(item.OperacaoFiscal.Cfop.Codigo)
                        .ComValorBruto(item.TotalBruto)
                        .ComValorDesconto(item.TotalDesconto)
                        .ComOutrasDespesas(decimal.Zero)
                        .ComAcrescimo(item.TotalOutrasDespesas)
                        .ComCstCofins(item.COFINS.CstPISCOFINS.Codigo)
                        .ComCstPis(item.PIS.CstPISCOFINS.Codigo);

                    // When the COFINS object yields no nature-of-revenue data, code 0 is sent.
                    int codigoNaturezaReceitaCofins = HelperObject.To<IPisCofinsNaturezaReceita>(item.COFINS)?.NaturezaReceita.Codigo ?? 0;
                    pce = pce.ComNaturezaReceitaCofins(codigoNaturezaReceitaCofins);

                    // Same fallback as COFINS: 0 when PIS has no nature-of-revenue data.
                    int codigoNaturezaReceitaPis =  HelperObject.To<IPisCofinsNaturezaReceita>(item.PIS)?.NaturezaReceita.Codigo ?? 0;
                    pce = pce.ComNaturezaReceitaPis(codigoNaturezaReceitaPis);

                    // The CSOSN pair and the CST pair receive the same origin and situation codes.
                    // The accounting code is left null.
                    pce = pce
                        .ComCsosna(item.Percentual.OrigemMercadoria.Codigo)
                        .ComCsosnb(item.Percentual.SituacaoTributaria.Codigo)
                        .ComCsta(item.Percentual.OrigemMercadoria.Codigo)
                        .ComCstb(item.Percentual.SituacaoTributaria.Codigo)
                        .ComCodigoContabil(null)
                        .ComRegimeAliquotasEspecificas(Parametros.FortesFiscal.RegimeAliquotasEspecificas);

                    // ICMS base and rate are filled only when the item's percentage is an
                    // IPercentualTributado; otherwise they are not set.
                    HelperObject.ToDo<IPercentualTributado>(item.Percentual,
                        icms => pce = pce.ComBaseCalculo(item.ValorParaCalculoBaseImposto)
                            .ComAliquota(icms.PercentualIcms));

                    // Percentage-based PIS: the base is a money amount and the rate a percentage
                    // taken from the PIS object.
                    HelperObject.ToDo<IPISCOFINSTributado>(item.PIS,
                        pis =>
                        {
                            pce = pce
                                .ComBaseCalculoPis(pis.ValorBaseCalculo).ComAliquotaPisPercentual(pis.Percentual)
                                .ComValorPis(pis.Valor);
                        });

                    // Per-unit PIS: the base is the item quantity and the rate a value per unit.
                    // For example, 10 units at 0.05 per unit give a base of 10 and a rate of 0.05.
                    HelperObject.ToDo<IPISCOFINSPorUnidade>(item.PIS,
                        pis =>
                        {
                            pce = pce
                                .ComBaseCalculoPis(item.Quantidade).ComAliquotaPisReais(pis.ValorUnidade)
                                .ComValorPis(pis.Valor);
                        });

                    HelperObject.ToDo<PISCOFINSNaoTributadoComNaturezaReceitaSaida>(item.PIS,
                        pis =>
                        {
                            if (HelperObject.Is<OperacaoTributavelAliquotaZero>(pis.CstPISCOFINS))
                            {
                                pce = pce.ComBaseCalculoPis(item.Total)
                                    .ComValorPis(item.Total);
                            }
                        });

                    // COFINS follows the same percentage rule as PIS.
                    HelperObject.ToDo<IPISCOFINSTributado>(item.COFINS,
                        cofins =>
                        {
                            pce = pce
                                .ComBaseCalculoCofins(cofins.ValorBaseCalculo).ComAliquotaCofinsPercentual(cofins.Percentual)
                                .ComValorCofins(cofins.Valor);
                        });

                    // Per-unit COFINS uses the item quantity as the base, as PIS does.
                    HelperObject.ToDo<IPISCOFINSPorUnidade>(item.COFINS,
                        cofins =>
                        {
                            pce = pce
                                .ComBaseCalculoCofins(item.Quantidade).ComAliquotaCofinsReais(cofins.ValorUnidade)
                                .ComValorCofins(cofins.Valor);
                        });

                    HelperObject.ToDo<OperacaoTributavelAliquotaZero>(item.COFINS.CstPISCOFINS,
                        cofins => pce.ComBaseCalculoCofins(item.TotalBruto));

                    HelperObject.ToDo<OperacaoTributavelAliquotaZero>(item.PIS.CstPISCOFINS,
                        pis => pce.ComBaseCalculoPis(item.TotalBruto));

                    // The lambda reassigns pce inside each type-specific block, so the object
                    // returned here carries every field those blocks set.
                    return pce;
                }));
        }
    }
}
