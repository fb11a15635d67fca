/*
 * Turns the non-cancelled product items of an electronic fiscal coupon into Cfi records for the
 * Fortes Fiscal accounting export, one record per item. A caller takes the shared instance from
 * GetInstance, sets the parameters and the coupon through ComParametros and ComDocumentoFiscal,
 * then calls Build, which reads both. The parameters supply the issuing company, whose tax regime
 * sets the Simples Nacional flag. Each item's percentual, PIS and COFINS types set the
 * substitution, monofasic and ICMS value fields.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ArquivosContabilidade;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.CuponsFiscaisEletronicos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.RegimesTributario;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.DocumentosFiscais.CuponsFiscaisEletronicos
{
    public class IcmsCupomFiscalEletronicoBuilder
    {
        #region Propriedades

        /// <summary>
        /// Kept for the life of the process, so a coupon and parameters set on it stay in place
        /// between calls until replaced.
        /// </summary>
        private static IcmsCupomFiscalEletronicoBuilder _instance;

        public virtual CupomFiscalEletronico CupomFiscalEletronico { get; protected set; }
        public virtual ParametrosArquivoContabilidade Parametros { get; protected set; }

        #endregion

        #region Construtores

        /// <summary>
        /// Private so the only way to get an instance is GetInstance.
        /// </summary>
        private IcmsCupomFiscalEletronicoBuilder()
        {
        }

        #endregion

        #region Métodos estáticos


        public static IcmsCupomFiscalEletronicoBuilder GetInstance()
        {
            // Creates the instance on the first call and returns that same object on every later
            // call.
            return _instance ?? (_instance = new IcmsCupomFiscalEletronicoBuilder());
        }


        #endregion

        #region Métodos

        /// <summary>
        /// Both setters return this so they can be chained before Build.
        /// </summary>
        public virtual IcmsCupomFiscalEletronicoBuilder ComParametros(ParametrosArquivoContabilidade parametros)
        {
            Parametros = parametros;
            return this;
        }


        public virtual IcmsCupomFiscalEletronicoBuilder ComDocumentoFiscal(CupomFiscalEletronico cupomFiscalEletronico)
        {
            CupomFiscalEletronico = cupomFiscalEletronico;
            return this;
        }

        /// <summary>
        /// Only items that are not cancelled and that implement IItemDocumentoFiscalProduto produce
        /// a record; other items are dropped.
        /// </summary>
        public virtual IEnumerable<Cfi> Build()
        {
            return
                CupomFiscalEletronico.Itens.Where(item => !item.Cancelado)
                    .OfType<IItemDocumentoFiscalProduto>()
                    .Select(item =>
                    {
                        // The Simples Nacional flag is true when the company's regime is any of
                        // the three Simples types. Debited ICMS is always zero, the origin code
                        // feeds both CSTA and the CSOSN origin, and the situation code feeds both
                        // CSTB and CSOSN.
                        var cfi = Cfi.Criar()
                            .ComSimplesNacional(
                                HelperObject.Is<SimplesNacional>(HelperObject.To<Emitente>(Parametros.ObterEmpresa()).RegimeTributario) ||
                                HelperObject.Is<SimplesNacionalMei>(HelperObject.To<Emitente>(Parametros.ObterEmpresa()).RegimeTributario) ||
                                HelperObject.Is<SimplesNacionalMe>(HelperObject.To<Emitente>(Parametros.ObterEmpresa()).RegimeTributario))
                            .ComValor(item.TotalLiquido)
                            .ComUf(CupomFiscalEletronico.Pessoa.EnderecoPrincipal.ObterSiglaUf())
                            .ComCfop(item.OperacaoFiscal.Cfop.Codigo)
                            .ComIcmsDebitado(decimal.Zero)
                            .ComSubstituicaoIcms(
                                HelperObject.Is<IPercentualSubstituicaoTributaria>(item.Percentual) ||
                                HelperObject.Is<IPercentualCobradoAnteriormentePorSubstituicaoTributaria>(item.Percentual))
                            .ComSubstituicaoCofins(HelperObject.Is<IPISCOFINSSubstituicaoTributaria>(item.COFINS))
                            .ComSubstituicaoPisPasep(HelperObject.Is<IPISCOFINSSubstituicaoTributaria>(item.PIS))
                            .ComCsta(item.Percentual.OrigemMercadoria.Codigo)
                            .ComCstb(item.Percentual.SituacaoTributaria.Codigo)
                            .ComCodigoSituacaoTributariaCsosn(item.Percentual.OrigemMercadoria.Codigo)
                            .ComCsosn(item.Percentual.SituacaoTributaria.Codigo)
                            .ComCofinsMonofasico(HelperObject.Is<IPISCOFINSMonofasico>(item.COFINS.CstPISCOFINS))
                            .ComPisMonofasico(HelperObject.Is<IPISCOFINSMonofasico>(item.PIS.CstPISCOFINS));

                        HelperObject.ToDo<IPercentualTributado>(item.Percentual,
                            icms => cfi = cfi.ComBaseCalculo(item.ValorParaCalculoBaseImposto)
                                .ComAliquota(icms.PercentualIcms));

                        // For untaxed items, situation code 102 records zero exempt value; any
                        // other code records the base value, so a base of 150 with code 40 gives
                        // 150 exempt.
                        HelperObject.ToDo<IPercentualNaoTributado>(item.Percentual,
                            icms => cfi = cfi.ComIsentas(item.Percentual.SituacaoTributaria.Codigo == 102
                                ? decimal.Zero
                                : item.ValorParaCalculoBaseImposto));

                        return cfi;
                    })
                    .ToListEmptyWhenNull();
        }
        #endregion
    }
}
