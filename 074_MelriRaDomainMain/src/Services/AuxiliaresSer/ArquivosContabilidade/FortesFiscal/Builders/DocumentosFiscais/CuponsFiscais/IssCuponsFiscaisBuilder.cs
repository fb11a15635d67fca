/*
 * Turns the service items of fiscal coupons into Scf records for the Fortes Fiscal accounting
 * file. A caller takes the shared instance from GetInstance, sets the coupons and parameters
 * through the fluent setters, and then calls Build, which reads both properties. The instance
 * lives for the whole process, so whatever was last set stays in place for later callers until it
 * is replaced. Build makes one Scf for each service item of each coupon, filled with company, ISS,
 * PIS and COFINS data.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ArquivosContabilidade;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.CuponsFiscais;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Municipios;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.DocumentosFiscais.CuponsFiscais
{
    public class IssCuponsFiscaisBuilder
    {
        /// <summary>
        /// Created on the first GetInstance call and then reused, so every caller shares the same
        /// properties.
        /// </summary>
        private static IssCuponsFiscaisBuilder _instance;
        public virtual IEnumerable<CupomFiscal> CuponsFiscais { get; protected set; }
        public virtual ParametrosArquivoContabilidade Parametros { get; protected set; }

        /// <summary>
        /// Private so that instances can only be obtained through GetInstance.
        /// </summary>
        private IssCuponsFiscaisBuilder()
        {
        }

        #region Métodos públicos
        
        public static IssCuponsFiscaisBuilder GetInstance()
        {
            return _instance ?? (_instance = new IssCuponsFiscaisBuilder());
        }

        public virtual IssCuponsFiscaisBuilder ComCuponsFiscais(IEnumerable<CupomFiscal> cuponsFiscais)
        {
            CuponsFiscais = cuponsFiscais;
            return this;
        }

        public virtual IssCuponsFiscaisBuilder ComParametros(ParametrosArquivoContabilidade parametros)
        {
            Parametros = parametros;
            return this;
        }
        
        /// <summary>
        /// Items that are not ItemDocumentoFiscalSaidaServicoCupomFiscal are skipped by OfType, so
        /// a coupon with no service items adds nothing. A null CuponsFiscais makes SelectMany throw
        /// ArgumentNullException.
        /// </summary>
        public virtual IEnumerable<Scf> Build()
        {
            return CuponsFiscais
                .SelectMany(x => x.ItensCupomFiscal.OfType<ItemDocumentoFiscalSaidaServicoCupomFiscal>())
                .Select(a =>
                {
                    // Each item gets its own new Scf, so no values carry over between items.
                    var scf = Scf.Criar();

                    // The UF comes from looking up the item's occurrence municipality by its IBGE
                    // code. Subtotal and Servicos both receive TotalLiquido. Where a To<...>()
                    // cast gives null, the PIS/COFINS calculation bases, the revenue natures and
                    // the ISS reduction fall back to 0.
                    scf = scf.ComMunicipioEmpresa(Parametros.ObterEmpresa().Carteira.EnderecoPrincipalNacional.Municipio.CodigoIbge)
                        .ComRegimeTributario(Parametros.FortesFiscal.RegimeTributario)
                        .ComNaturezaTributacaoIss(a.ISS.NaturezaTributacaoIss)
                        .ComTipoTributacaoIss(a.ISS.TipoTributacaoIss)
                        .ComSubtotal(a.TotalLiquido)
                        .ComUf(MunicipioValueObjectService.ObterMunicipioPorCodigoIbge(a.CodigoIbgeMunicipioOcorrencia).Uf.Sigla)
                        .ComMunicipio(a.CodigoIbgeMunicipioOcorrencia)
                        .ComNaturezaServicos(null)
                        .ComCstCofins(a.COFINS.CstPISCOFINS.Codigo)
                        .ComBaseCalculoCofins((a.COFINS.To<Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS.IPISCOFINSTributado>()?.ValorBaseCalculo ?? 0))
                        .ComCstPis(a.PIS.CstPISCOFINS.Codigo)
                        .ComBaseCalculoPis((a.PIS.To<Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS.IPISCOFINSTributado>()?.ValorBaseCalculo ?? 0))
                        .ComNaturezaReceitaCofins((a.COFINS.To<Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS.IPisCofinsNaturezaReceita>()?.NaturezaReceita.Codigo ?? 0))
                        .ComNaturezaReceitaPis((a.PIS.To<Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS.IPisCofinsNaturezaReceita>()?.NaturezaReceita.Codigo ?? 0))
                        .ComReducaoIss(a.ISS.To<Domain.Main.Aggregates.CadastrosAgg.TributacoesMunicipal.IISSNormal>()?.PercentualReducaoBaseCalculo ?? 0)
                        .ComCodigoServico(a.Servico.CodigoInterno)
                        .ComCodigoContabil(null)
                        .ComAtividade(a.Servico.CodigoAtividade.Codigo.ToString())
                        .ComServicos(a.TotalLiquido)
                        .ComCancelado(a.Cancelado);

                    a.ISS.ToDo<Domain.Main.Aggregates.CadastrosAgg.TributacoesMunicipal.IISSNormal>(iss => scf = scf.ComAliquota(iss.Percentual));
                    return scf;
                })
                .ToListEmptyWhenNull();
        }
        
        #endregion
    }
}
