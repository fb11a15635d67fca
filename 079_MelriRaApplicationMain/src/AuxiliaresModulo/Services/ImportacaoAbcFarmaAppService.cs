/*
 * Imports the ABC Farma product table from a remote service into the company product catalogue,
 * linking, updating or creating medication records. ImportarArquivoAbcFarma does all of its work
 * on a background task. It fetches the products, clears repeated barcodes, and fills in missing
 * ABC codes on stored products. It then resolves brands, NCM codes and a unit of measure once, and
 * sorts each fetched product in parallel into an update queue or an add queue before saving both
 * and recording a history entry. ObterDadosInicializacao supplies tax lookup lists, and
 * ObterHistoricosConsulta lists history entries of one type.
 */
#region

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Projections.CadastrosProjection;
using MelriRa.Application.Core.Projections.CadastrosProjection.NsCMNsBS;
using MelriRa.Application.Main.Dto.Auxiliares.ImportacoesAbcFarma;
using MelriRa.Application.Main.Dto.Cadastros.GuiaDaFarmaciaEAbcFarma;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.GuiaDaFarmaciaEAbcFarma;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Marcas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.NsCMNsBS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.UnidadesMedida;
using MelriRa.Domain.Main.Services.CadastrosSer.NsCMNsBS;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Function;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Service;
using MelriRa.Infrastructure.Crosscutting.Service.ApiZenrizoAbcFarma.Classes;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Repositories;
using Produto = MelriRa.Infrastructure.Crosscutting.Service.ApiZenrizoAbcFarma.Classes.Produto;

#endregion

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public class ImportacaoAbcFarmaAppService : IImportacaoAbcFarmaAppService
    {
        /// <summary>
        /// Used for two different lookups: the active head-office company, whose state feeds the
        /// NCM query, and the issuing company chosen in the request.
        /// </summary>
        private readonly IRepositoryRead<Pessoa> _emitenteRepositoryRead;
        private readonly IRepositoryRead<TributacaoEstadual> _tributacaoEstadualRepositoryRead;
        private readonly IRepositoryRead<TributacaoFederal> _tributacaoFederalRepositoryRead;
        private readonly INCMNBSService _ncmnbsService;
        private readonly IRepositoryRead<Marca> _marcaRepositoryRead;
        private readonly IRepositoryWrite<Marca> _marcaRepositoryWrite;
        private readonly IRepositoryRead<UnidadeMedida> _unidadeRepositoryRead;
        private readonly IProdutoServicoEmpresaRepositoryWrite _produtoServicoEmpresaRepositoryWrite;
        private readonly IProdutoServicoEmpresaRepositoryRead _produtoServicoEmpresaRepositoryRead;
        private readonly IConfiguracaoServidorRepositoryRead _configuracaoServidorRepositoryRead;
        private readonly IRepositoryWrite<HistoricoConsulta> _historicoConsultaRepositoryWrite;
        private readonly IRepositoryRead<HistoricoConsulta> _historicoConsultaRepositoryRead;

        public ImportacaoAbcFarmaAppService(IRepositoryRead<Pessoa> emitenteRepositoryRead,
                                            IRepositoryRead<TributacaoEstadual> tributacaoEstadualRepositoryRead, 
                                            IRepositoryRead<TributacaoFederal> tributacaoFederalRepositoryRead,
                                            IDomainService<NCMNBSService> ncmnbsService,
                                            IRepositoryRead<Marca> marcaRepositoryRead,
                                            IRepositoryWrite<Marca> marcaRepositoryWrite, 
                                            IRepositoryRead<UnidadeMedida> unidadeRepositoryRead,
                                            IProdutoServicoEmpresaRepositoryWrite produtoServicoEmpresaRepositoryWrite,
                                            IProdutoServicoEmpresaRepositoryRead produtoServicoEmpresaRepositoryRead,
                                            IConfiguracaoServidorRepositoryRead configuracaoServidorRepositoryRead,
                                            IRepositoryWrite<HistoricoConsulta> historicoConsultaRepositoryWrite,
                                            IRepositoryRead<HistoricoConsulta> historicoConsultaRepositoryRead)
        {
            _emitenteRepositoryRead = emitenteRepositoryRead;
            _tributacaoEstadualRepositoryRead = tributacaoEstadualRepositoryRead;
            _tributacaoFederalRepositoryRead = tributacaoFederalRepositoryRead;
            // Keeps the inner Instancia rather than the wrapper, so ProcessarNCM calls the NCM/NBS
            // service directly.
            _ncmnbsService = ncmnbsService.Instancia;
            _marcaRepositoryRead = marcaRepositoryRead;
            _marcaRepositoryWrite = marcaRepositoryWrite;
            _unidadeRepositoryRead = unidadeRepositoryRead;
            _produtoServicoEmpresaRepositoryWrite = produtoServicoEmpresaRepositoryWrite;
            _produtoServicoEmpresaRepositoryRead = produtoServicoEmpresaRepositoryRead;
            _configuracaoServidorRepositoryRead = configuracaoServidorRepositoryRead;
            _historicoConsultaRepositoryWrite = historicoConsultaRepositoryWrite;
            _historicoConsultaRepositoryRead = historicoConsultaRepositoryRead;
        }

        #region ObterDadosInicializacao

        /// <summary>
        /// Loads only active federal and state tax entries and turns each set into a dictionary
        /// from the Id text to its description; ToDictionary throws ArgumentException if two
        /// entries produce the same key.
        /// </summary>
        public async Task<ImportacaoAbcFarmaDadosDto> ObterDadosInicializacao()
        {
            var consutlaTributacoesFederais = await _tributacaoFederalRepositoryRead.FindAsync(EntitySpecification<TributacaoFederal>.Ativo());
            var tributacoesFederais = consutlaTributacoesFederais;

            var consutlaTributacoesEstaduais = await _tributacaoEstadualRepositoryRead.FindAsync(EntitySpecification<TributacaoEstadual>.Ativo());
            var tributacoesEstaduais = consutlaTributacoesEstaduais;

            return new ImportacaoAbcFarmaDadosDto
                   {
                       TributacoesFederais = tributacoesFederais.ToDictionary(x => x.Id.ToStringEmptyWhenDefault(), x => x.Descricao),
                       TributacoesEstaduais = tributacoesEstaduais.ToDictionary(x => x.Id.ToStringEmptyWhenDefault(), x => x.Descricao)
                   };
        }

        #endregion

        #region ImportarArquivoAbcFarma

        /// <summary>
        /// The whole import is synchronous code wrapped in Task.Factory.StartNew, so any exception
        /// from the service or the repositories surfaces through the returned task rather than at
        /// the call.
        /// </summary>
        public Task<IEnumerable<HistoricoConsultaDto>> ImportarArquivoAbcFarma(ImportacaoAbcFarmaDto importacaoAbcFarmaDto)
        {

            return Task.Factory.StartNew(() =>
                                         {
                                             // The client is built with the head-office proxy
                                             // settings and with the CNPJ/CPF and password taken
                                             // from the request.
                                             var service = ConsultaProdutosAbcFarmaServiceFactory.Create(_configuracaoServidorRepositoryRead.GetProxyMatriz(), importacaoAbcFarmaDto.CnpjCpf,
                                                                                                         importacaoAbcFarmaDto.Senha);

                                             // A single call returns every product together with
                                             // the table date that is later written to the history
                                             // entry.
                                             var retorno = service.RetornarProdutos();

                                             var log = new GerarLog();

                                             var listAbcFarma = new List<ProdutoAbcFarma>();

                                             log.GravarLog("PRODUTOS RETORNADOS");
                                             
                                             foreach (var item in retorno.Produtos)
                                             {
                                                 log.GravarLog($"EAN: {item.EAN} Cód ABC: {item.ID_PRODUTO} Descrição: {item.Descricao}");

                                                 // Repeated EANs: the first product with a given EAN
                                                 // keeps its barcode, and each later one has
                                                 // LimparCodigoBarras called before it is still
                                                 // added, e.g. products A then B both with EAN X
                                                 // leave A holding X and B cleared.
                                                 if (listAbcFarma.FirstOrDefault(x=> x.Produto.EAN.Equals(item.EAN)).IsNotNull())
                                                 {
                                                     item.LimparCodigoBarras();
                                                 }
                                                 
                                                 listAbcFarma.Add(new ProdutoAbcFarma().SetarProduto(item));
                                             }

                                             // Backfill step: stored company products that have no
                                             // ABC code are loaded so that those whose barcode
                                             // equals a fetched EAN can receive that product's ABC
                                             // id.
                                             var lista = new Lista<ProdutoEmpresa>();

                                             lista.Adicionar(_produtoServicoEmpresaRepositoryRead
                                                   .FindSemCodigoAbcFarma()
                                                   .OfType<ProdutoEmpresa>()
                                                   .ToListEmptyWhenNull());

                                             foreach (var produtoEmpresa in lista.Itens)
                                             {
                                                 var produtoAbcFarma = listAbcFarma
                                                                        .FirstOrDefault(x => x.Produto.EAN
                                                                             .Equals(produtoEmpresa.Produto.CodigoBarras));

                                                 if (produtoAbcFarma.IsNotNull())
                                                 {
                                                     // The product is cast to Medicamento before the code
                                                     // is set, so these records are treated as
                                                     // medications.
                                                     produtoEmpresa.Produto
                                                                    .To<Medicamento>()
                                                                    .SetarCodigoAbcFarma(produtoAbcFarma.Produto.ID_PRODUTO);
                                                 }
                                             }

                                             // Every loaded item is passed to Update, matched or
                                             // not, and the list is cleared afterwards so it is
                                             // not reused.
                                             _produtoServicoEmpresaRepositoryWrite.Update(lista.Itens);

                                             lista.Limpar();

                                             // The active head-office company is needed only for
                                             // its state code in ProcessarNCM.
                                             var empresa = _emitenteRepositoryRead.FindOne(PessoaSpecifications.AtivoPorMatriz());

                                             // Brands and NCMs are resolved once for the whole
                                             // batch, and the parallel loop below only reads these
                                             // results.
                                             var marcas = ProcessarMarcas(listAbcFarma);

                                             var ncms = ProcessarNCM(listAbcFarma, empresa);

                                             var ncmPadrao = NCMNBSProjection.Morfar(importacaoAbcFarmaDto.NcmNbs);

                                             // Prefers the unit found by searching "UN" and
                                             // otherwise takes any unit from All(); if no unit
                                             // exists, new products receive null.
                                             var unidadeMedida = _unidadeRepositoryRead.FindOne(EntityBaseSpecification<UnidadeMedida>.PorInformacaoPesquisa("UN"))
                                                                 ??
                                                                 _unidadeRepositoryRead.FindOne(EntityBaseSpecification<UnidadeMedida>.All());

                                             // Bundles the request options (tax references,
                                             // whether to change the sale price or the taxes, and
                                             // the price type) that AtualizarAbcFarma and
                                             // AtualizarProdutoAbcFarma apply to matched records.
                                             var importacaoAbcFarma = new ImportacaoAbcFarma(importacaoAbcFarmaDto.TributacaoEstadualReferencia,
                                                                                             importacaoAbcFarmaDto.TributacaoIbsCbsReferencia,
                                                                                             importacaoAbcFarmaDto.TributacaoIsReferencia,
                                                                                             importacaoAbcFarmaDto.AlterarPrecoVenda,
                                                                                             importacaoAbcFarmaDto.TipoPrecoAbcFarma,
                                                                                             importacaoAbcFarmaDto.AlterarTributacao);

                                             // The ABC ids and barcodes narrow the repository
                                             // query to stored products that could match by either
                                             // key.
                                             var listProdutosAbc = listAbcFarma.Select(x => x.Produto.ID_PRODUTO).ToListEmptyWhenNull();
                                             var listProdutosBarras = listAbcFarma.Select(x => x.Produto.CodigoBarras).ToListEmptyWhenNull();

                                             // Requires an active Pessoa with the requested id to
                                             // exist, because its Id is read directly in the next
                                             // query.
                                             var emitente = _emitenteRepositoryRead.FindOne(PessoaSpecifications
                                                                                               .PorAtivo(PessoaSpecifications
                                                                                                    .PorId(importacaoAbcFarmaDto.EmpresaReferencia)));

                                             var medicamentosCadastrados = _produtoServicoEmpresaRepositoryRead.FindParaImportacaoAbcFarma(listProdutosAbc, listProdutosBarras, emitente.Id)
                                                                                                               .OfType<ProdutoEmpresa>()
                                                                                                               .ToListEmptyWhenNull();

                                             // Concurrent queues are needed because the
                                             // Parallel.ForEach body enqueues from several threads
                                             // at once, and a plain List is not thread-safe for
                                             // that.
                                             var medicamentosAdicionar = new ConcurrentQueue<ProdutoServicoEmpresa>();
                                             var medicamentosAtualizar = new ConcurrentQueue<ProdutoServicoEmpresa>();

                                             Parallel.ForEach(listAbcFarma, medicamento =>
                                                                            {
                                                                                // A stored product matches by barcode when its
                                                                                // internal code or main barcode equals the trimmed
                                                                                // fetched barcode, or when any alternative barcode
                                                                                // contains it as a substring, e.g. "789123" matches
                                                                                // the alternative "0789123".
                                                                                var respMedicamentosCodigoBarras = medicamentosCadastrados.Where(x => x.Produto.CodigoInterno.Equals(medicamento.Produto?.CodigoBarras.Trim())
                                                                                                                                                      || (x.Produto.CodigoBarras?.Equals(medicamento.Produto?.CodigoBarras.Trim()) ?? false)
                                                                                                                                                      || (x.Produto.CodigosBarrasAlternativos?.Any(y => y.CodigoBarras.Contains(medicamento.Produto?.CodigoBarras.Trim() ?? string.Empty)) ?? false))
                                                                                                                                          .ToListEmptyWhenNull();

                                                                                // A stored product matches by ABC code when its
                                                                                // Medicamento code equals the trimmed ID_PRODUTO;
                                                                                // comparing with == true counts a null code as no
                                                                                // match.
                                                                                var respMedicamentosCodigoAbc = medicamentosCadastrados.Where(x => x.Produto.To<Medicamento>()?.CodigoAbcFarma
                                                                                                                                                    ?.Equals(medicamento.Produto.ID_PRODUTO.Trim()) == true)
                                                                                                                                         .ToListEmptyWhenNull();

                                                                                // Precedence: an ABC-code match wins, a barcode
                                                                                // match is used only when there is no ABC match, and
                                                                                // otherwise a new product is built. Every matching
                                                                                // record is updated, so one fetched product can
                                                                                // update several records, and a record matched by
                                                                                // several fetched products is enqueued once per
                                                                                // match.
                                                                                if (respMedicamentosCodigoAbc.Any())
                                                                                {
                                                                                    foreach (var medicamentoEmpresa in respMedicamentosCodigoAbc)
                                                                                    {
                                                                                        // The ABC-code path calls AtualizarAbcFarma, while
                                                                                        // the barcode path below calls
                                                                                        // AtualizarProdutoAbcFarma, so the two kinds of
                                                                                        // match are updated by different methods.
                                                                                        var medicamentoAtualizado = medicamentoEmpresa.AtualizarAbcFarma(importacaoAbcFarma, medicamento);

                                                                                        medicamentosAtualizar.Enqueue(medicamentoAtualizado);
                                                                                    }
                                                                                }
                                                                                else if (respMedicamentosCodigoBarras != null && respMedicamentosCodigoBarras.Any())
                                                                                {
                                                                                    foreach (var medicamentoEmpresa in respMedicamentosCodigoBarras)
                                                                                    {
                                                                                        var medicamentoAtualizado = medicamentoEmpresa.AtualizarProdutoAbcFarma(importacaoAbcFarma, medicamento);

                                                                                        medicamentosAtualizar.Enqueue(medicamentoAtualizado);
                                                                                    }
                                                                                }
                                                                                else
                                                                                {
                                                                                    // New product: it receives the shared brands, the
                                                                                    // NCM list with the request's default NCM, the unit,
                                                                                    // the company and both tax references, and the price
                                                                                    // type; Obter() then produces the entity to add.
                                                                                    medicamento.SetarMarcas(marcas);

                                                                                    medicamento.SetarNCMNBS(ncms,
                                                                                                            ncmPadrao);

                                                                                    medicamento.SetarUnidadeMedida(unidadeMedida);
                                                                                    medicamento.SetarEmpresaReferencia(importacaoAbcFarmaDto.EmpresaReferencia);
                                                                                    medicamento.SetarTributacaoFederal(importacaoAbcFarmaDto.TributacaoFederalReferencia);
                                                                                    medicamento.SetarTributacaoEstadual(importacaoAbcFarmaDto.TributacaoEstadualReferencia);
                                                                                    medicamento.SetarTipoPrecoAbcFarma(importacaoAbcFarma.TipoPrecoAbcFarma);

                                                                                    medicamentosAdicionar.Enqueue(medicamento.Obter());
                                                                                }
                                                                            });

                                             // Both saves run only after Parallel.ForEach has
                                             // finished, so the queues are complete; additions are
                                             // saved before updates.
                                             _produtoServicoEmpresaRepositoryWrite.Add(medicamentosAdicionar);

                                             _produtoServicoEmpresaRepositoryWrite.Update(medicamentosAtualizar);

                                             // The history entry records the current time, the
                                             // table date from the service, the number of fetched
                                             // products (cleared duplicates included) and the
                                             // user's name.
                                             _historicoConsultaRepositoryWrite.Add(HistoricoConsulta.Criar().ComTipoHistoricoConsulta(TipoHistoricoConsulta.Importacao)
                                                                                                    .ComDataHora(DateTime.Now)
                                                                                                    .ComDataTabelaConsultada(retorno.DataTabelaConsultada)
                                                                                                    .ComQuantidadeRetornadosConsulta(listAbcFarma.Count)
                                                                                                    .ComNomeUsuario(importacaoAbcFarmaDto.NomeUsuario));

                                             // Returns the histories of every type, whereas
                                             // ObterHistoricosConsulta filters by type.
                                             return HistoricoConsultaProjection.ProjectAsCollectionDto(_historicoConsultaRepositoryRead.Find(EntityBaseSpecification<HistoricoConsulta>.All()));
                                         });
        }

        #endregion
        
        #region ProcessarMarcas

        /// <summary>
        /// Takes the distinct brand search values, loads the brands already stored with those
        /// values, and creates brands only for the values not found. For example, if the values are
        /// "X" and "Y" and only "X" exists, one brand is created for "Y". The result holds the
        /// existing and the new brands together.
        /// </summary>
        private IEnumerable<Marca> ProcessarMarcas(IEnumerable<ProdutoAbcFarma> listAbcFarma)
        {
            var listDescricao = listAbcFarma.Select(x => x.Produto.MarcaPesquisa).Distinct().ToListEmptyWhenNull();

            var respMarcas = _marcaRepositoryRead.GetIn<string>(x => x.DescricaoPesquisa, listDescricao).ToListEmptyWhenNull();

            var respNovaMarca = listDescricao.Except(respMarcas.Select(x => x.DescricaoPesquisa)).ToListEmptyWhenNull();

            if (!respNovaMarca.Any()) return respMarcas;

            var newMarcas = respNovaMarca.Select(marca => MarcaFactory.Init()
                                                                .SetarAtivo(true)
                                                                .SetarDescricao(HelperString.PrimeiraLetraMaiuscula(marca))
                                                                .Criar()).ToListEmptyWhenNull();

            // The new brands are handed to AddAsync and also added to the returned list, so new
            // products in this batch can reference them.
            _marcaRepositoryWrite.AddAsync(newMarcas);

            respMarcas.AddRange(newMarcas);

            return respMarcas;
        }

        #endregion

        #region ProcessarNCM

        /// <summary>
        /// Takes the distinct NCM search codes from the batch and looks them up in one service call
        /// using the IBGE state code of the company's main national address; the company, its
        /// address and its municipality must be present.
        /// </summary>
        private IEnumerable<NCMNBS> ProcessarNCM(IEnumerable<ProdutoAbcFarma> listAbcFarma, Pessoa empresa)
        {
            var listCodigoNcm = listAbcFarma.Select(x => x.Produto.NCMPesquisa).Distinct().ToListEmptyWhenNull();

            var uf = empresa.Carteira.EnderecoPrincipalNacional.Municipio.Uf.CodigoIbge;

            return _ncmnbsService.ObterPorCodigos(listCodigoNcm, uf);
        }

        #endregion

        #region ObterHistoricosConsulta

        /// <summary>
        /// Starts from all history entries, narrows them to the requested type, and projects the
        /// result to DTOs.
        /// </summary>
        public async Task<IEnumerable<HistoricoConsultaDto>> ObterHistoricosConsulta(TipoHistoricoConsulta tipoHistoricoConsulta)
        {
            var historicosConsulta = await _historicoConsultaRepositoryRead
                                         .FindAsync(GuiaDaFarmaciaEAbcFarmaSpecifications.PorTipoHistoricoConsulta(EntityBaseSpecification<HistoricoConsulta>.All(),
                                                                                                                    tipoHistoricoConsulta));

            return HistoricoConsultaProjection.ProjectAsCollectionDto(historicosConsulta);
        }

        #endregion
    }
}
