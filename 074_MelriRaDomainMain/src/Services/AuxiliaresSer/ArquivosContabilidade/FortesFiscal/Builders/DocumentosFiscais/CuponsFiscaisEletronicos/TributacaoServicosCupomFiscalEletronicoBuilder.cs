/*
 * Turns the service items of an electronic fiscal coupon into Tce records for the Fortes Fiscal
 * accounting file, one record per item that implements IItemDocumentoFiscalServico. Callers get
 * the shared builder from GetInstance, set the coupon with ComCupomFiscalEletronico and the
 * parameters with ComParametros, then call Build. Both values are held on the single shared
 * instance, so they stay set between calls until replaced, and Build reads whatever was set last.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.CuponsFiscaisEletronicos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ArquivosContabilidade;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesMunicipal;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Municipios;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.DocumentosFiscais.CuponsFiscaisEletronicos
{
    public class TributacaoServicosCupomFiscalEletronicoBuilder
    {
        /// <summary>
        /// Lazily created shared instance that GetInstance hands out.
        /// </summary>
        private static TributacaoServicosCupomFiscalEletronicoBuilder instance;
        public virtual CupomFiscalEletronico CupomFiscalEletronico { get; protected set; }
        public virtual ParametrosArquivoContabilidade Parametros { get; protected set; }     
        

        /// <summary>
        /// Private, so instances come only from GetInstance.
        /// </summary>
        private TributacaoServicosCupomFiscalEletronicoBuilder()
        {
            
        }

        public static TributacaoServicosCupomFiscalEletronicoBuilder GetInstance()
        {
            // Creates the instance on the first call and returns that same object on every later
            // call.
            return instance ?? (instance = new TributacaoServicosCupomFiscalEletronicoBuilder());
        }

        public virtual TributacaoServicosCupomFiscalEletronicoBuilder
            ComCupomFiscalEletronico(CupomFiscalEletronico cupomFiscalEletronico)
        {
            CupomFiscalEletronico = cupomFiscalEletronico;
            return this;
        }

        public virtual TributacaoServicosCupomFiscalEletronicoBuilder ComParametros(ParametrosArquivoContabilidade parametros)
        {
            Parametros = parametros;
            return this;
        }

        public virtual IEnumerable<Tce> Build()
        {
            // OfType skips items of other kinds, so a coupon with no service items gives no
            // records.
            return CupomFiscalEletronico.Itens.OfType<IItemDocumentoFiscalServico>().Select(a =>
            {
                Tce tce =
                    Tce.Criar()
                        .ComTipoTributacaoIss(a.ISS.TipoTributacaoIss)
                        .ComNaturezaTributacaoIss(a.ISS.NaturezaTributacaoIss)
                        .ComServico(a.Servico.CodigoInterno)
                        .ComAtividade(a.Servico.CodigoAtividade.Codigo.ToString())
                        .ComSubtotal(a.Total)
                        .ComServicos(a.TotalLiquido)
                        .ComUfMunicipio(
                            MunicipioValueObjectService.ObterMunicipioPorCodigoIbge(
                                a.CodigoIbgeMunicipioOcorrencia).Uf.Sigla)
                        .ComMunicipio(a.CodigoIbgeMunicipioOcorrencia)
                        .ComMunicipioEmpresa(Parametros.ObterEmpresa().Carteira.EnderecoPrincipalNacional.Municipio
                            .CodigoIbge)
                        .ComNaturezaServicos("B")
                        .ComCodigoObra("");

                // The rate and the base-reduction percentage are added only inside this callback,
                // which receives the ISS as IISSNormal; each Tce call returns a Tce, which is
                // assigned back to tce.
                a.ISS.ToDo<IISSNormal>(idi =>
                {
                    tce = tce
                        .ComAliquota(idi.Percentual)
                        .ComPercentualReducaoIss(idi.PercentualReducaoBaseCalculo);
                });

                return tce;
            }).ToListEmptyWhenNull();
        }
    }
}
