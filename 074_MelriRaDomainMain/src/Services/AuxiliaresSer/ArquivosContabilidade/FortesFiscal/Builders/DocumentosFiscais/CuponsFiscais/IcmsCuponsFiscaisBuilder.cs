/*
 * Turns fiscal coupons into Icf records, one for each coupon item of type
 * ItemDocumentoFiscalSaidaProdutoCupomFiscal. One shared instance is reached through GetInstance.
 * Callers set the coupons with ComCuponsFiscais and the parameters with ComParametros, then call
 * Build, which reads both. Because the instance is shared, values set by one caller stay in place
 * for the next until replaced. Each Icf combines company data from the parameters (tax regime,
 * state) with per-item tax data.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ArquivosContabilidade;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.CuponsFiscais;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.RegimesTributario;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.DocumentosFiscais.CuponsFiscais
{
    public class IcmsCuponsFiscaisBuilder
    {
        #region Variáveis de Classe

        /// <summary>
        /// Holds the single instance handed out by GetInstance, created on its first call.
        /// </summary>
        private static IcmsCuponsFiscaisBuilder _instance;

        #endregion

        #region Construtores

        /// <summary>
        /// Private so that instances can only be obtained through GetInstance.
        /// </summary>
        private IcmsCuponsFiscaisBuilder()
        {
        }

        #endregion

        #region Propriedades

        public virtual IEnumerable<CupomFiscal> CuponsFiscais { get; protected set; }
        public virtual ParametrosArquivoContabilidade Parametros { get; protected set; }

        #endregion

        #region Métodos de Classe

        public static IcmsCuponsFiscaisBuilder GetInstance()
        {
            // The first call creates and stores the instance, and later calls return that same
            // object along with whatever coupons and parameters it still holds.
            return _instance ?? (_instance = new IcmsCuponsFiscaisBuilder());
        }

        public virtual IcmsCuponsFiscaisBuilder ComCuponsFiscais(IEnumerable<CupomFiscal> cuponsFiscais)
        {
            // The sequence is stored as given and is only enumerated when Build runs.
            CuponsFiscais = cuponsFiscais;

            return this;
        }

        public virtual IcmsCuponsFiscaisBuilder ComParametros(ParametrosArquivoContabilidade parametros)
        {
            Parametros = parametros;

            return this;
        }

        public virtual IEnumerable<Icf> Build()
        {
            // Items of any other type in ItensCupomFiscal are filtered out, so a coupon without
            // product items adds no records.
            return CuponsFiscais
                .SelectMany(x => x.ItensCupomFiscal.OfType<ItemDocumentoFiscalSaidaProdutoCupomFiscal>())
                .Select(item =>
                {
                    // The Simples Nacional flag is true when the emitter's regime is any of the
                    // three Simples classes. Both the CST pair and the CSOSN pair receive the same
                    // origin and situation codes, whatever the regime.
                    var icf = Icf.Criar()
                                 .ComSimplesNacional((Parametros.ObterEmpresa().To<Emitente>().RegimeTributario is SimplesNacional) ||
                                                     (Parametros.ObterEmpresa().To<Emitente>().RegimeTributario is SimplesNacionalMei) ||
                                                     (Parametros.ObterEmpresa().To<Emitente>().RegimeTributario is SimplesNacionalMe))
                                 .ComValor(item.TotalLiquido)
                                 .ComUf(Parametros.ObterEmpresa().Carteira.EnderecoPrincipalNacional.Municipio.Uf.Sigla)
                                 .ComCfop(item.OperacaoFiscal.Cfop.Codigo)
                                 .ComSubstituicaoIcms((item.Percentual is IPercentualSubstituicaoTributaria) ||
                                                      (item.Percentual is IPercentualCobradoAnteriormentePorSubstituicaoTributaria))
                                 .ComSubstituicaoCofins(item.COFINS is IPISCOFINSSubstituicaoTributaria)
                                 .ComSubstituicaoPisPasep(item.PIS is IPISCOFINSSubstituicaoTributaria)
                                 .ComCsta(item.Percentual.OrigemMercadoria.Codigo)
                                 .ComCstb(item.Percentual.SituacaoTributaria.Codigo)
                                 .ComCodigoSituacaoTributariaCsosn(item.Percentual.OrigemMercadoria.Codigo)
                                 .ComCsosn(item.Percentual.SituacaoTributaria.Codigo)
                                 .ComCofinsMonofasico(item.COFINS.CstPISCOFINS is IPISCOFINSMonofasico)
                                 .ComPisMonofasico(item.PIS.CstPISCOFINS is IPISCOFINSMonofasico);

                    // icf is reassigned inside the callback so that the base and rate added here
                    // end up in the returned record.
                    item.Percentual.ToDo<IPercentualTributado>(icms =>
                                                               {
                                                                   icf = icf.ComBaseCalculo(icms.ValorBaseCalculo)
                                                                            .ComAliquota(icms.PercentualIcms);
                                                               });

                    item.Percentual.ToDo<IPercentualNaoTributado>(icms =>
                                                                  {
                                                                      // For an untaxed percentual, the item's whole net
                                                                      // total is recorded as exempt.
                                                                      icf = icf.ComIsentas(item.TotalLiquido);
                                                                  });

                    return icf;
                })
                .ToListEmptyWhenNull();
        }

        #endregion
    }
}
