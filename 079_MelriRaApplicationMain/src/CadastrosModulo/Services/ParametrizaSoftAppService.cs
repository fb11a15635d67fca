/*
 * Looks up tax rules for a product in an external tax-parameter API and maps the answer onto the
 * company's own state (ICMS) and federal (PIS/COFINS) tax records, reusing a matching active
 * record or creating a new one. The two lookups (by barcode, or by NCM and CEST) fetch a Produto
 * through the per-company client from IParametrizaSoftService, then run AtualizarTributacoes,
 * which calls ProcessarTributacaoEstadual and ProcessarTributacaoFederal and returns a DTO for the
 * product screen. AtualizarProdutosConsultados applies API answers to stored company products in
 * bulk, writes one ConsultaProdutoLog per product and gathers per-item errors instead of stopping.
 * ObterUfEmitente supplies the company's state to every path, since state tax records are matched
 * per UF. Even a read-only lookup can add new tax records to the write repositories when no
 * existing one matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Projections.CadastrosProjection.ConsultasProduto;
using MelriRa.Application.Core.Projections.CadastrosProjection.NsCMNsBS;
using MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos;
using MelriRa.Application.Main.Dto.Cadastros.ConsultasProduto;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ConsultasProduto;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Domain.Main.Services.CadastrosSer;
using MelriRa.Domain.Main.Services.CadastrosSer.NsCMNsBS;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.Classificacoes;
using MelriRa.Infrastructure.Crosscutting.Service;
using MelriRa.Infrastructure.Crosscutting.Service.ParametrizaSoft;
using MelriRa.Infrastructure.Crosscutting.Service.ParametrizaSoft.Classes.Base;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.UFs;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Application.Main.CadastrosModulo.Services
{
    /// <summary>
    /// Application service behind IParametrizaSoftAppService. It holds no state between calls
    /// beyond its injected repositories and services, so every method takes the caller's
    /// IUsuarioIdentity to know which company (IdEmpresa) and user it works for.
    /// </summary>
    public class ParametrizaSoftAppService : IParametrizaSoftAppService
    {
        /// <summary>
        /// Gives the per-company API client through GetApi and stores the company's API token
        /// through SalvarToken.
        /// </summary>
        private readonly IParametrizaSoftService _parametrizaSoftService;
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        private readonly ITributacaoFederalRepositoryRead _tributacaoFederalRepositoryRead;
        private readonly IRepositoryRead<TributacaoEstadual> _tributacaoEstadualRepositoryRead;
        /// <summary>
        /// The IPI read repository is used only when a new federal tax record has to be created, to
        /// attach the active IPI rule to it.
        /// </summary>
        private readonly IRepositoryRead<MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI.TributacaoIPI> _tributacaoIpiRepositoryRead;
        private readonly IRepositoryRead<MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS.TributacaoPISCOFINS> _tributacaoPisCofinsRepositoryRead;
        private readonly IRepositoryWrite<MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS.TributacaoPISCOFINS> _tributacaoPisCofinsRepositoryWrite;
        private readonly IRepositoryWrite<TributacaoEstadual> _tributacaoEstadualRepositoryWrite;
        private readonly IRepositoryWrite<MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.TributacaoFederal> _tributacaoFederalRepositoryWrite;
        private readonly IProdutoServicoAppService _produtoServicoAppService;
        /// <summary>
        /// Resolved from the wrapping IDomainService in the constructor; used to turn an NCM code
        /// plus the emitter's IBGE state code into an NCM/NBS entity.
        /// </summary>
        private readonly INCMNBSService _ncmnbsService;
        private readonly IProdutoServicoEmpresaRepositoryRead _produtoServicoEmpresaRepositoryRead;
        private readonly IProdutoServicoEmpresaRepositoryWrite _produtoServicoEmpresaRepositoryWrite;
        /// <summary>
        /// Write side of the per-product consultation log; one entry is added for each product that
        /// AtualizarProdutosConsultados updates without error.
        /// </summary>
        private readonly IRepositoryBaseWrite<ConsultaProdutoLog> _consultaProdutoLogRepositoryWrite;
        private readonly IRepositoryRead<ConsultaProdutoLog> _consultaProdutoLogRepositoryRead;
        /// <summary>
        /// Read for every candidate state tax record during matching, to load the fiscal operation
        /// its non-contributor percentage points to, and again to find a fiscal operation by CFOP
        /// when a new record is built.
        /// </summary>
        private readonly IRepositoryRead<OperacaoFiscal> _operacaoFiscalRepositoryRead;
        private readonly IProdutoServicoRepositoryWrite _produtoServicoRepositoryWrite;

        /// <summary>
        /// Only stores its dependencies; the NCM/NBS service is the one dependency unwrapped here,
        /// by taking the Instancia of the injected domain-service wrapper.
        /// </summary>
        public ParametrizaSoftAppService(IParametrizaSoftService parametrizaSoftService,
                                         ITributacaoFederalRepositoryRead tributacaoFederalRepositoryRead,
                                         IRepositoryRead<TributacaoEstadual> tributacaoEstadualRepositoryRead,
                                         IPessoaRepositoryRead pessoaRepositoryRead,
                                         IRepositoryWrite<TributacaoEstadual> tributacaoEstadualRepositoryWrite,
                                         IRepositoryRead<MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS.TributacaoPISCOFINS> tributacaoPisCofinsRepositoryRead,
                                         IRepositoryWrite<MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS.TributacaoPISCOFINS> tributacaoPisCofinsRepositoryWrite,
                                         IRepositoryRead<MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI.TributacaoIPI> tributacaoIpiRepositoryRead,
                                         IRepositoryWrite<MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.TributacaoFederal> tributacaoFederalRepositoryWrite,
                                         IProdutoServicoAppService produtoServicoAppService,
                                         IDomainService<NCMNBSService> ncmNbsService,
                                         IProdutoServicoEmpresaRepositoryRead produtoServicoEmpresaRepositoryRead,
                                         IProdutoServicoEmpresaRepositoryWrite produtoServicoEmpresaRepositoryWrite,
                                         IRepositoryBaseWrite<ConsultaProdutoLog> consultaProdutoLogRepositoryWrite,
                                         IRepositoryRead<ConsultaProdutoLog> consultaProdutoLogRepositoryRead,
                                         IRepositoryRead<OperacaoFiscal> operacaoFiscalRepositoryRead,
                                         IProdutoServicoRepositoryWrite produtoServicoRepositoryWrite)
        {
            _parametrizaSoftService = parametrizaSoftService;
            _tributacaoFederalRepositoryRead = tributacaoFederalRepositoryRead;
            _tributacaoEstadualRepositoryRead = tributacaoEstadualRepositoryRead;
            _pessoaRepositoryRead = pessoaRepositoryRead;
            _tributacaoEstadualRepositoryWrite = tributacaoEstadualRepositoryWrite;
            _tributacaoPisCofinsRepositoryRead = tributacaoPisCofinsRepositoryRead;
            _tributacaoPisCofinsRepositoryWrite = tributacaoPisCofinsRepositoryWrite;
            _tributacaoIpiRepositoryRead = tributacaoIpiRepositoryRead;
            _tributacaoFederalRepositoryWrite = tributacaoFederalRepositoryWrite;
            _produtoServicoAppService = produtoServicoAppService;
            _produtoServicoEmpresaRepositoryRead = produtoServicoEmpresaRepositoryRead;
            _produtoServicoEmpresaRepositoryWrite = produtoServicoEmpresaRepositoryWrite;
            _consultaProdutoLogRepositoryWrite = consultaProdutoLogRepositoryWrite;
            _consultaProdutoLogRepositoryRead = consultaProdutoLogRepositoryRead;
            _operacaoFiscalRepositoryRead = operacaoFiscalRepositoryRead;
            _produtoServicoRepositoryWrite = produtoServicoRepositoryWrite;
            _ncmnbsService = ncmNbsService.Instancia;
        }

        #region Métodos Públicos

        /// <summary>
        /// Queries the API by barcode and turns the returned Produto into a DTO with matching or
        /// newly created state and federal tax records attached.
        /// </summary>
        public async Task<ProdutoServicoEmpresaDto> ObterProdutoPorCodigoBarras(string codigoBarras, IUsuarioIdentity usuarioIdentity)
        {

            // GetApi is awaited first to get the client for the user's company; the request is
            // then built with the barcode and its result is chained into AtualizarTributacoes.
            var produto = await (await _parametrizaSoftService.GetApi(usuarioIdentity.IdEmpresa)).GetAsync<Produto>(ParametrizaSoftGetProdutoCodigoBarras.Criar().ComCodigoBarras(codigoBarras))
                                                                                                                    .ContinueWith(task =>
                                                                                                                    {
                                                                                                                        // A faulted request rethrows its AggregateException
                                                                                                                        // inside the continuation, so the awaiting caller
                                                                                                                        // receives that AggregateException with the original
                                                                                                                        // API error inside it.
                                                                                                                        if (task.IsFaulted)
                                                                                                                        {
                                                                                                                            throw task.Exception;
                                                                                                                        }
                                                                                                                        // Runs AtualizarTributacoes on the continuation, so
                                                                                                                        // the repository reads and any new tax records
                                                                                                                        // happen after the API has answered.
                                                                                                                        return AtualizarTributacoes(usuarioIdentity, task.Result);
                                                                                                                    });
            return produto;
        }

        /// <summary>
        /// Same flow as the barcode lookup, but the request is keyed by NCM and CEST. The API's
        /// Produto may then carry no barcode, and AtualizarTributacoes leaves the description and
        /// barcode empty in that case.
        /// </summary>
        public async Task<ProdutoServicoEmpresaDto> ObterRegraPorNcmECest(string ncm, string cest, IUsuarioIdentity usuarioIdentity)
        {
            var produto = await (await _parametrizaSoftService.GetApi(usuarioIdentity.IdEmpresa)).GetAsync<Produto>(ParametrizaSoftGetProdutoNcmCest.Criar().ComNcm(ncm).ComCest(cest))
                                                                                                                    .ContinueWith(task =>
                                                                                                                    {
                                                                                                                        if (task.IsFaulted)
                                                                                                                        {
                                                                                                                            throw task.Exception;
                                                                                                                        }
                                                                                                                        return AtualizarTributacoes(usuarioIdentity, task.Result);
                                                                                                                    });
            return produto;
        }

        /// <summary>
        /// Stores the API token under the user's company id; GetApi for that company depends on it.
        /// </summary>
        public void SalvarToken(string token, IUsuarioIdentity usuarioIdentity)
        {
            _parametrizaSoftService.SalvarToken(usuarioIdentity.IdEmpresa, token);
        }

        /// <summary>
        /// Applies API results already reviewed by the user to stored company products and returns
        /// one error message per product that failed. An empty list means every item was updated
        /// and logged.
        /// </summary>
        public async Task<IEnumerable<string>> AtualizarProdutosConsultados(IEnumerable<ConsultaProdutoDto> listaProdutosParaAtualizar, IUsuarioIdentity usuarioIdentity)
        {
            // Filled only from the background task below and read after it has been awaited, so
            // the caller always gets the complete list.
            List<string> listaErros = new List<string>();
            // The whole batch runs as one task started with Task.Factory.StartNew, and the items
            // are handled one after another inside it.
            await Task.Factory.StartNew(() =>
            {
                // Read once for the batch: every product is matched against state tax records of
                // the same emitter UF.
                var ufEmitente = ObterUfEmitente(usuarioIdentity);
                foreach (var produto in listaProdutosParaAtualizar)
                {
                    // Each product has its own try block, so one failure is added to listaErros
                    // and the loop goes on with the next item.
                    try
                    {
                        // The `as` cast turns any ProdutoServicoEmpresa that is not a
                        // ProdutoEmpresa into null, so such an item is reported with the same
                        // "Produto não localizado" error as a missing id.
                        var produtoEmpresa = _produtoServicoEmpresaRepositoryRead.FindOne(EntityBaseSpecification<ProdutoServicoEmpresa>.PorId(produto.IdProdutoServicoEmpresa)) as ProdutoEmpresa;
                        if (HelperObject.IsNull(produtoEmpresa))
                        {
                            throw new Exception("Produto não localizado");
                        }
                        // The product's current state tax record is passed on so that a new or
                        // reused record can take the other audience percentages from it.
                        var tributacaoEstadualBanco = _tributacaoEstadualRepositoryRead.GetById(produtoEmpresa.TributacaoEstadualReferencia);
                        // This step and the federal one below may already have passed new tax
                        // records to Add. If a later step for the same product throws, those
                        // records have still been added even though the product itself is not
                        // updated.
                        var tributacaoEstadualProcessada = ProcessarTributacaoEstadual(produto.CstIcmsApi,
                                                                                       produto.AliquotaIcmsApi,
                                                                                       ufEmitente,
                                                                                       HelperString.ToInt(produto.CfopApi),
                                                                                       tributacaoEstadualBanco);
                        var tributacaoFederalProcessada = ProcessarTributacaoFederal(produto.CstPisApi,
                                                                                     produto.AliquotaPisApi,
                                                                                     produto.CstCofinsApi,
                                                                                     produto.AliquotaCofinsApi);
                        // The NCM is resolved with the emitter's IBGE state code as well as the
                        // NCM code given by the API.
                        var ncmNbs = _ncmnbsService.ObterPorCodigo(produto.NcmApi, ufEmitente.CodigoIbge);

                        // Moves the product onto the API's CEST, NCM and the processed tax
                        // records; the ids come from records that were either reused or just
                        // created above.
                        produtoEmpresa.AtualizarDataUltimaConsultaTributaria();
                        produtoEmpresa.AtualizarCodigoEspecificadorSubstituicaoTributaria(produto.CestApi);
                        produtoEmpresa.AtualizarNcm(ncmNbs);
                        produtoEmpresa.AtualizarTributacaoEstadual(tributacaoEstadualProcessada.Id);
                        produtoEmpresa.AtualizarTributacaoFederal(tributacaoFederalProcessada.Id);
                        // Only for items flagged RetornoProdutoPendente are the barcode and
                        // description taken from the DTO, and each one is changed only when it
                        // differs from what is stored.
                        if (produto.RetornoProdutoPendente)
                        {
                            if (produtoEmpresa.Produto.CodigoBarras != produto.CodigoBarras)
                            {
                                produtoEmpresa.Produto.AtualizarCodigoBarras(produto.CodigoBarras);
                            }
                            if (produtoEmpresa.ProdutoServico.Descricao != produto.Descricao)
                            {
                                // The description belongs to the shared ProdutoServico, so it gets
                                // its own Update call. The barcode change on Produto has no
                                // separate Update call here.
                                produtoEmpresa.ProdutoServico.SetarDescricao(produto.Descricao);
                                _produtoServicoRepositoryWrite.Update(produtoEmpresa.ProdutoServico);
                            }
                        }
                        _produtoServicoEmpresaRepositoryWrite.Update(produtoEmpresa);
                        // The log is added only after the update succeeds, so a failed item gets
                        // an error text but no log entry.
                        _consultaProdutoLogRepositoryWrite.Add(CriarLog(produto, usuarioIdentity.NomeUsuario));
                    }
                    catch (Exception ex)
                    {
                        // The message holds the id, barcode, description, the innermost exception
                        // message from HelperException.GetLastException and the DTO's text dump of
                        // the API data, so the user can see which product failed and what the API
                        // sent.
                        listaErros.Add(string.Format("ID: {0} Barras: {1} Produto: {2} Erro: {3} Dados da API: {4}", produto.IdProdutoServicoEmpresa, produto.CodigoBarras, produto.Descricao, HelperException.GetLastException(ex).Message, produto.DadosDaApiToText));
                    }
                }
            });
            return listaErros;
        }

        /// <summary>
        /// Lists logged consultations whose inclusion date falls between the two dates, optionally
        /// narrowed to one company product.
        /// </summary>
        public async Task<IEnumerable<ConsultaProdutoDto>> ObterConsultaProdutoLog(DateTime dataInicial, DateTime dataFinal, string produtoServicoEmpresaReferencia)
        {
            var specification = EntityBaseSpecification<ConsultaProdutoLog>.PorDataInclusao(dataInicial, dataFinal);

            // A null or empty reference means no product filter; otherwise the reference string is
            // parsed with TryParseReferencia and combined with the date specification.
            if (!string.IsNullOrEmpty(produtoServicoEmpresaReferencia))
            {
                specification = ConsultaProdutoLogSpecifications.PorProdutoServicoEmpresaReferencia(specification, produtoServicoEmpresaReferencia.TryParseReferencia());
            }
            var lista = await _consultaProdutoLogRepositoryRead.FindAsync(specification);
            return ConsultaProdutoProjection.ProjectedAsCollectionDto(lista);
        }
        #endregion

        #region Métodos Privados

        /// <summary>
        /// Builds a log entry that keeps each stored ("Base") value next to the value from the API
        /// ("Api") for NCM, CFOP, CEST, ICMS, PIS and COFINS, plus the user name. The ECF tax type
        /// and ECF ICMS rate are logged only on the Base side.
        /// </summary>
        private ConsultaProdutoLog CriarLog(ConsultaProdutoDto consultaProdutoDto, string nomeUsuario)
        {
            return ConsultaProdutoLog.Criar()
                                     .ComCodigoBarras(consultaProdutoDto.CodigoBarras)
                                     .ComDescricao(consultaProdutoDto.Descricao)
                                     .ComProdutoServicoEmpresaReferencia(consultaProdutoDto.IdProdutoServicoEmpresa.TryParseReferencia())
                                     .ComNcmBase(consultaProdutoDto.NcmBase)
                                     .ComNcmApi(consultaProdutoDto.NcmApi)
                                     .ComCfopBase(consultaProdutoDto.CfopBase)
                                     .ComCfopApi(consultaProdutoDto.CfopApi)
                                     .ComCestBase(consultaProdutoDto.CestBase)
                                     .ComCestApi(consultaProdutoDto.CestApi)
                                     .ComCstIcmsBase(consultaProdutoDto.CstIcmsBase)
                                     .ComCstIcmsApi(consultaProdutoDto.CstIcmsApi)
                                     .ComAliquotaIcmsBase(consultaProdutoDto.AliquotaIcmsBase)
                                     .ComAliquotaIcmsApi(consultaProdutoDto.AliquotaIcmsApi)
                                     .ComTributacaoEcfBase(consultaProdutoDto.TributacaoEcfBase)
                                     .ComAliquotaIcmsEcfBase(consultaProdutoDto.AliquotaIcmsEcfBase)
                                     .ComCstPisBase(consultaProdutoDto.CstPisBase)
                                     .ComCstPisApi(consultaProdutoDto.CstPisApi)
                                     .ComAliquotaPisBase(consultaProdutoDto.AliquotaPisBase)
                                     .ComAliquotaPisApi(consultaProdutoDto.AliquotaPisApi)
                                     .ComCstCofinsBase(consultaProdutoDto.CstCofinsBase)
                                     .ComCstCofinsApi(consultaProdutoDto.CstCofinsApi)
                                     .ComAliquotaCofinsBase(consultaProdutoDto.AliquotaCofinsBase)
                                     .ComAliquotaCofinsApi(consultaProdutoDto.AliquotaCofinsApi)
                                     .ComNomeUsuario(nomeUsuario);
        }

        /// <summary>
        /// Builds the product-screen DTO from an API Produto. It takes the user's DTO from the
        /// product app service, resolves the state and federal tax records for the API's CST and
        /// rates, and puts those records, the NCM and the CEST into the DTO.
        /// </summary>
        private ProdutoServicoEmpresaDto AtualizarTributacoes(IUsuarioIdentity usuarioIdentity, Produto produto)
        {
            var ufEmitente = ObterUfEmitente(usuarioIdentity);
            // Blocks on ObterDto through .Result, because this method runs inside a ContinueWith
            // callback and is not itself async.
            var dto = _produtoServicoAppService.ObterDto(usuarioIdentity).Result;
            // The record currently set in the DTO is read before anything is replaced, so
            // ProcessarTributacaoEstadual can copy its other audience percentages.
            var tributacaoEstadualBanco = _tributacaoEstadualRepositoryRead.GetById(dto.ProdutoEmpresa.TributacaoEstadual.Id.TryParseReferencia());
            // The API sends CSTs and the CFOP as text; ToInt converts them before they are
            // compared with the stored integer codes.
            var tributacaoEstadualProcessada = ProcessarTributacaoEstadual(produto.CST_ICMS.ToInt(),
                                                                           produto.Aliq_ICMS,
                                                                           ufEmitente,
                                                                           produto.CFOP.ToInt(),
                                                                           tributacaoEstadualBanco);
            var tributacaoFederalProcessada = ProcessarTributacaoFederal(produto.CST_PIS.ToInt(),
                                                                         produto.Aliq_PIS,
                                                                         produto.CST_COFINS.ToInt(),
                                                                         produto.Aliq_COFINS);

            // The product part is replaced with a new ProdutoDto, so any barcode already in the
            // DTO is dropped. Description and barcode come back only when the API returned a
            // non-empty barcode, as in a barcode lookup.
            dto.ProdutoServico.Produto = new ProdutoDto();
            if (!string.IsNullOrEmpty(produto.CodBarras))
            {
                dto.ProdutoServico.Descricao = produto.Descricao;
                dto.ProdutoServico.Produto.CodigoBarras = produto.CodBarras;
            }
            dto.NcmNbs = NCMNBSProjection.ProjectedAsDto(_ncmnbsService.ObterPorCodigo(produto.NCM, ufEmitente.CodigoIbge));            
            // ProdutoEmpresa is replaced with a new DTO that carries only the CEST and the
            // processed state tax record. Any other values it held from ObterDto are not kept.
            dto.ProdutoEmpresa = new ProdutoEmpresaDto
            {
                CodigoEspecificadorSubstituicaoTributaria = produto.CEST == null || produto.CEST.Equals("0")
                                                            ? String.Empty
                                                            : HelperString.PreencherComCaractereEsquerda(produto.CEST, 7, '0'),
                TributacaoEstadual = EntityDescricaoProjection.ProjectedAsEntityDescricaoDto(tributacaoEstadualProcessada)
            };
            // The processed state record is appended to the list of selectable options so the
            // chosen value can appear in it. ToListEmptyWhenNull starts from an empty list when
            // the DTO had none.
            var tributacoesEstaduais = dto.TributacoesEstaduais.ToListEmptyWhenNull();
            tributacoesEstaduais.Add(EntityDescricaoProjection.ProjectedAsEntityDescricaoDto(tributacaoEstadualProcessada));
            dto.TributacoesEstaduais = tributacoesEstaduais;

            // Same pattern for the federal record: it becomes the selected value and is appended
            // to the federal option list.
            dto.TributacaoFederal = EntityDescricaoProjection.ProjectedAsEntityDescricaoDto(tributacaoFederalProcessada);
            var tributacoesFederais = dto.TributacoesFederais.ToListEmptyWhenNull();
            tributacoesFederais.Add(EntityDescricaoProjection.ProjectedAsEntityDescricaoDto(tributacaoFederalProcessada));
            dto.TributacoesFederais = tributacoesFederais;

            return dto;
        }

        /// <summary>
        /// Follows the company's person record (IdEmpresa) to the municipality of its main national
        /// address and returns that municipality's UF. All state tax matching is keyed by this UF.
        /// </summary>
        private UF ObterUfEmitente(IUsuarioIdentity usuarioIdentity)
        {
            return _pessoaRepositoryRead.GetById(usuarioIdentity.IdEmpresa.TryParseReferencia()).Carteira.EnderecoPrincipalNacional.Municipio.Uf;
        }

        /// <summary>
        /// Returns an active state tax record for the emitter UF whose non-contributor percentage
        /// has the given ICMS CST and whose fiscal operation has the given CFOP. If one is found,
        /// its ECF data and its empty audience slots are updated; if none is found, a new record is
        /// created. In both cases the record is passed to the write repository.
        /// </summary>
        private TributacaoEstadual ProcessarTributacaoEstadual(int cstIcms, decimal aliquotaIcms, UF uf, int cfop, TributacaoEstadual tributacaoEstadualAtual)
        {
            // Candidates are the active records of the emitter UF, checked in the order the
            // repository returns them; the first one that matches is used.
            var model = _tributacaoEstadualRepositoryRead.GetByFields(x => x.Uf.CodigoIbge.Equals(uf.CodigoIbge), a => a.Ativo)
                                                         .FirstOrDefault(x =>
                                                         {
                                                             var percentual = x.ObterPercentualNaoContribuinte();
                                                             // Each candidate costs one fiscal-operation read.
                                                             // The operation is loaded onto the candidate's
                                                             // percentage so that OperacaoFiscal.Cfop can be
                                                             // compared below.
                                                             var operacaoFiscal = _operacaoFiscalRepositoryRead.GetById(percentual.OperacaoFiscalReferencia);
                                                             percentual.PreencherOperacaoFiscal(new List<OperacaoFiscal>()
                                                                                                {
                                                                                                    operacaoFiscal
                                                                                                });
                                                             var situacaoTributaria = SituacaoTributariaValueObjectService.ObterPorCodigo(cstIcms);

                                                             // With a current record, a candidate that has ECF
                                                             // data must also match the API's tax type and rate.
                                                             // For example, CST 0 and CFOP 5102 match only a
                                                             // candidate whose ECF percent equals aliquotaIcms,
                                                             // or one with no ECF data. Without a current record,
                                                             // the ICMS rate is not compared at all.
                                                             if (tributacaoEstadualAtual != null)
                                                             {
                                                                 return percentual.SituacaoTributaria.Codigo.Equals(cstIcms)
                                                                        && percentual.OperacaoFiscal.Cfop.Codigo.Equals(cfop)
                                                                        && (HelperObject.IsNull(x.TributacaoEcf)
                                                                            || x.TributacaoEcf?.Tributacao == situacaoTributaria.Tipo
                                                                               && x.TributacaoEcf?.Percentual == aliquotaIcms);
                                                             }
                                                             return percentual.SituacaoTributaria.Codigo.Equals(cstIcms) && percentual.OperacaoFiscal.Cfop.Codigo.Equals(cfop);
                                                         });


            if (model == null)
            {
                // If no fiscal operation uses the CFOP, the operation from
                // OperacaoFiscalCadastroInicial.Obter5102 is used instead, so the new percentage
                // always has an operation reference.
                var operacaoFiscal = _operacaoFiscalRepositoryRead.GetOneBy<int>(x => x.Cfop.Codigo, cfop) ?? OperacaoFiscalCadastroInicial.Obter5102();
                var situacaoTributaria = SituacaoTributariaValueObjectService.ObterPorCodigo(cstIcms);
                 
                // The new record has only one UF entry. Its non-contributor percentage is built
                // from the API's CST and rate with fixed origin 0, base-calculation mode 3 and a
                // 100% base. The other six audiences are copied from the current record's entry
                // for the same IBGE code, and they stay null when there is no current record or no
                // such entry.
                var factory = TributacaoEstadualFactory.Init()
                                                   .SetarDescricao($"Dados da consulta (ADV INTEGRA/PARAMETRIZA SOFT) - UF: {uf.Sigla} CST: {situacaoTributaria.Codigo} %: {aliquotaIcms} CFOP: {cfop}")
                                                   .AdicionarUfTributacao(UFTributacaoFactory.Init()
                                                        .SetarUf(uf.CodigoIbge)
                                                        .SetarPercentualParaNaoContribuinte(PercentualFactory.Init()
                                                           .SetarCodigoSituacaoTributaria(situacaoTributaria.Codigo, false)
                                                           .SetarCodigoOrigemMercadoria(0)
                                                           .SetarModalidadeBaseCalculo(3)
                                                           .SetarPercentualBaseCalculo(100)
                                                           .SetarPercentualIcms(aliquotaIcms)
                                                           .SetarOperacaoFiscalReferencia(operacaoFiscal.Id.ToString())
                                                           .Criar())
                                                        .SetarPercentualParaContribuinte(tributacaoEstadualAtual?.UfsTributacao.FirstOrDefault(x => x.Uf.CodigoIbge == uf.CodigoIbge)?.Contribuinte)
                                                        .SetarPercentualParaContribuinteSimplesNacional(tributacaoEstadualAtual?.UfsTributacao.FirstOrDefault(x => x.Uf.CodigoIbge == uf.CodigoIbge)?.ContribuinteSimplesNacional)
                                                        .SetarPercentualParaIndustria(tributacaoEstadualAtual?.UfsTributacao.FirstOrDefault(x => x.Uf.CodigoIbge == uf.CodigoIbge)?.Industria)
                                                        .SetarPercentualParaIndustriaSimplesNacional(tributacaoEstadualAtual?.UfsTributacao.FirstOrDefault(x => x.Uf.CodigoIbge == uf.CodigoIbge)?.IndustriaSimplesNacional)
                                                        .SetarPercentualParaPublico(tributacaoEstadualAtual?.UfsTributacao.FirstOrDefault(x => x.Uf.CodigoIbge == uf.CodigoIbge)?.Publico)
                                                        .SetarPercentualParaProdutorRuralPessoaFisica(tributacaoEstadualAtual?.UfsTributacao.FirstOrDefault(x => x.Uf.CodigoIbge == uf.CodigoIbge)?.ProdutorRuralPessoaFisica)
                                                        .SetarPercentualParaProdutorRuralPessoaJuridica(tributacaoEstadualAtual?.UfsTributacao.FirstOrDefault(x => x.Uf.CodigoIbge == uf.CodigoIbge)?.ProdutorRuralPessoaJuridica)
                                                        .Criar())
                                                    .SetarTributacaoEcf(HelperObject.IsNotNull(tributacaoEstadualAtual) && HelperObject.IsNotNull(tributacaoEstadualAtual.TributacaoEcf) ? TributacaoEcf.Criar().ComPercentual(aliquotaIcms).ComTributacao(situacaoTributaria.Tipo).Build() : null);
                // The new record is both returned and passed to Add, so the caller can take its Id
                // straight away.
                var tributacaoEstadual = factory.Criar();
                model = tributacaoEstadual;
                _tributacaoEstadualRepositoryWrite.Add(tributacaoEstadual);
            }
            else
            {
                // The existing record has its ECF data set from the API's CST type and rate,
                // whatever ECF data it had before.
                var situacaoTributaria = SituacaoTributariaValueObjectService.ObterPorCodigo(cstIcms);
                model.SetarTributacaoEcf(TributacaoEcf.Criar().ComPercentual(aliquotaIcms).ComTributacao(situacaoTributaria.Tipo));
                // The UF entry is found by Sigla, while the current record's entry is found by
                // IBGE code. Each audience is filled from the current record only when
                // SetarTributacaoSomenteQuandoVazia finds that audience empty, so values already
                // set on the matched record are kept.
                var ufTributacao = model.UfsTributacao.FirstOrDefault(x => x.Uf.Sigla.Equals(uf.Sigla));

                if (ufTributacao != null)
                    ufTributacao.SetarTributacaoSomenteQuandoVazia(new Contribuinte(),
                                                                   tributacaoEstadualAtual?.UfsTributacao.FirstOrDefault(x => x.Uf.CodigoIbge == uf.CodigoIbge)?.Contribuinte);


                var ufTributacaoIndustria = model.UfsTributacao.FirstOrDefault(x => x.Uf.Sigla.Equals(uf.Sigla));
                if (ufTributacaoIndustria != null)
                    ufTributacaoIndustria.SetarTributacaoSomenteQuandoVazia(new Industria(),
                                                                            tributacaoEstadualAtual?.UfsTributacao.FirstOrDefault(x => x.Uf.CodigoIbge == uf.CodigoIbge)?.Industria);
                var ufTributacaoIndustriaSimplesNacional = model.UfsTributacao.FirstOrDefault(x => x.Uf.Sigla.Equals(uf.Sigla));
                if (ufTributacaoIndustriaSimplesNacional != null)
                    ufTributacaoIndustriaSimplesNacional.SetarTributacaoSomenteQuandoVazia(new IndustriaSimplesNacional(),
                                                                                           tributacaoEstadualAtual?.UfsTributacao.FirstOrDefault(x => x.Uf.CodigoIbge == uf.CodigoIbge)?.IndustriaSimplesNacional);

                var ufTributacaoContribuinteSimplesNacional = model.UfsTributacao.FirstOrDefault(x => x.Uf.Sigla.Equals(uf.Sigla));
                if (ufTributacaoContribuinteSimplesNacional != null)
                    ufTributacaoContribuinteSimplesNacional.SetarTributacaoSomenteQuandoVazia(new ContribuinteSimplesNacional(),
                                                                                               tributacaoEstadualAtual?.UfsTributacao.FirstOrDefault(x => x.Uf.CodigoIbge == uf.CodigoIbge)?.ContribuinteSimplesNacional);
                var ufTributacaoPublico = model.UfsTributacao.FirstOrDefault(x => x.Uf.Sigla.Equals(uf.Sigla));
                if (ufTributacaoPublico != null)
                    ufTributacaoPublico.SetarTributacaoSomenteQuandoVazia(new Publico(),
                                                                          tributacaoEstadualAtual?.UfsTributacao.FirstOrDefault(x => x.Uf.CodigoIbge == uf.CodigoIbge)?.Publico);

                var ufTributacaoProdutorRuralPessoaFisica = model.UfsTributacao.FirstOrDefault(x => x.Uf.Sigla.Equals(uf.Sigla));
                if (ufTributacaoProdutorRuralPessoaFisica != null)
                    ufTributacaoProdutorRuralPessoaFisica.SetarTributacaoSomenteQuandoVazia(new ProdutorRuralPessoaFisica(),
                                                                                             tributacaoEstadualAtual?.UfsTributacao.FirstOrDefault(x => x.Uf.CodigoIbge == uf.CodigoIbge)?.ProdutorRuralPessoaFisica);

                var ufTributacaoProdutorRuralPessoaJuridica = model.UfsTributacao.FirstOrDefault(x => x.Uf.Sigla.Equals(uf.Sigla));
                if (ufTributacaoProdutorRuralPessoaJuridica != null)
                    ufTributacaoProdutorRuralPessoaJuridica.SetarTributacaoSomenteQuandoVazia(new ProdutorRuralPessoaJuridica(),
                                                                                              tributacaoEstadualAtual?.UfsTributacao.FirstOrDefault(x => x.Uf.CodigoIbge == uf.CodigoIbge)?.ProdutorRuralPessoaJuridica);

                // The matched record is updated even if no audience slot was empty, because its
                // ECF data has just been replaced.
                _tributacaoEstadualRepositoryWrite.Update(model);
            }
            return model;
        }

        /// <summary>
        /// Returns an active federal tax record tied to a PIS/COFINS rule with the given outgoing
        /// CSTs and rates, creating the PIS/COFINS rule, the federal record, or both when no active
        /// match exists.
        /// </summary>
        private MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.TributacaoFederal ProcessarTributacaoFederal(int cstPis, decimal aliquotaPis, int cstCofins, decimal aliquotaCofins)
        {
            // A rule whose outgoing PIS or COFINS does not implement IPISCOFINSTributado counts as
            // 0%. For example, CST 1 at 1.65% only matches a taxed outgoing PIS of 1.65, and CST 6
            // at 0 matches an untaxed one.
            var tributacaoPisCofins = _tributacaoPisCofinsRepositoryRead.GetByFields(x => x.Ativo)
                                                                    .FirstOrDefault(x => ((PISCOFINS)x.PISSaida).CstPISCOFINS.Codigo == cstPis &&
                                                                                         (HelperObject.To<IPISCOFINSTributado>(x.PISSaida)?.Percentual ?? decimal.Zero) == aliquotaPis &&
                                                                                         ((PISCOFINS)x.COFINSSaida).CstPISCOFINS.Codigo == cstCofins &&
                                                                                         (HelperObject.To<IPISCOFINSTributado>(x.COFINSSaida)?.Percentual ?? decimal.Zero) == aliquotaCofins);

            if (tributacaoPisCofins == null)
            {
                // New rules are built with incoming CST 71 for both taxes, outgoing CSTs and rates
                // from the API, a 100% calculation base, revenue-nature code 101, deduction from
                // the net total turned on and ICMS deduction from the PIS/COFINS base turned off.
                var tributacaoPisCofinsFactory = TributacaoPISCOFINSFactory.Init()
                                                                               .SetarDescricao(string.Format("Dados da consulta (ADV INTEGRA/PARAMETRIZA SOFT) - CST PIS: {0} %: {1} CST COFINS: {2} %: {3}", cstPis, aliquotaPis, cstCofins, aliquotaCofins))
                                                                               .SetarCodigoCSTPISEntrada(71)
                                                                               .SetarCodigoCSTCOFINSEntrada(71)
                                                                               .SetarCodigoCSTPISSaida(cstPis)
                                                                               .SetarPercentualBaseCalculoPISSaida(100)
                                                                               .SetarPercentualPISSaida(aliquotaPis)
                                                                               .SetarCodigoNaturezaReceitaPISSaida(101)
                                                                               .SetarAbaterValorDoTotalLiquidoPISSaida(true)
                                                                               .SetarAbaterIcmsBaseCalculoPisCofinsPISSaida(false)
                                                                               .SetarCodigoCSTCOFINSSaida(cstCofins)
                                                                               .SetarPercentualBaseCalculoCOFINSSaida(100)
                                                                               .SetarPercentualCOFINSSaida(aliquotaCofins)
                                                                               .SetarCodigoNaturezaReceitaCOFINSSaida(101)
                                                                               .SetarAbaterValorDoTotalLiquidoCOFINSSaida(true)
                                                                               .SetarAbaterIcmsBaseCalculoPisCofinsCOFINSSaida(false);

                var tributacaoPisCofinsCriada = tributacaoPisCofinsFactory.Criar();
                tributacaoPisCofins = tributacaoPisCofinsCriada;
                _tributacaoPisCofinsRepositoryWrite.Add(tributacaoPisCofinsCriada);
            }

            // The federal record is looked up by the Id of the reused or just-created PIS/COFINS
            // rule, and only among active records.
            var tributacaoFederal = _tributacaoFederalRepositoryRead.GetByFields(x => x.Ativo, x => x.TributacaoPisCofinsReferencia == tributacaoPisCofins.Id).FirstOrDefault();

            if (tributacaoFederal == null)
            {
                // A new federal record gets the IPI rule returned by GetOneBy for Ativo == true.
                // Its description is built from the outgoing CSTs stored on the rule, not from the
                // raw arguments.
                var tributacaoIpi = _tributacaoIpiRepositoryRead.GetOneBy(x => x.Ativo, true);
                var tributacaoFederalFactory = TributacaoFederalFactory.Init()
                                                                           .SetarDescricao(string.Format("Dados da consulta (ADV INTEGRA/PARAMETRIZA SOFT) - CST PIS Saída: {0} CST COFINS Saída: {1}", ((PISCOFINS)tributacaoPisCofins.PISSaida).CstPISCOFINS.Codigo, ((PISCOFINS)tributacaoPisCofins.COFINSSaida).CstPISCOFINS.Codigo))
                                                                           .SetarTributacaoIPI(tributacaoIpi)
                                                                           .SetarTributacaoPISCOFINS(tributacaoPisCofins);
                var tributacaoFederalCriada = tributacaoFederalFactory.Criar();
                tributacaoFederal = tributacaoFederalCriada;
                _tributacaoFederalRepositoryWrite.Add(tributacaoFederalCriada);
            }
            return tributacaoFederal;
        }

        #endregion
    }
}
