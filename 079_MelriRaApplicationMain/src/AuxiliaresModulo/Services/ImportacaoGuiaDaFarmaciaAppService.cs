/*
 * Imports product data from the Guia da Farmácia service into the company's product register and
 * records each import run in a consultation history. ImportarArquivoGuiaDaFarmacia does the work
 * in steps. It fetches the remote product list, links existing products to Guia codes by barcode,
 * resolves brands and NCM codes, and sorts each remote product into update or insert. It then
 * writes both sets in bulk and logs a history entry. ObterDadosInicializacao supplies the active
 * federal and state taxation choices for the import form. ObterHistoricosConsulta lists past runs
 * of one type.
 */
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Projections.CadastrosProjection;
using MelriRa.Application.Main.Dto.Auxiliares.ImportacoesGuiaDaFarmacia;
using MelriRa.Application.Main.Dto.Cadastros.GuiaDaFarmaciaEAbcFarma;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.GuiaDaFarmaciaEAbcFarma;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Marcas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.NsCMNsBS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.UnidadesMedida;
using MelriRa.Domain.Main.Services.CadastrosSer.NsCMNsBS;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Service;
using MelriRa.Infrastructure.Crosscutting.Service.ApiZenrizoGuiaDaFarmacia.Classes;
using MelriRa.Infrastructure.Crosscutting.Service.ApiZenrizoGuiaDaFarmacia.Introflect;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    /// <summary>
    /// Application service that coordinates read and write repositories for people, taxation,
    /// brands, units, company products, server configuration and consultation history. All of them
    /// are supplied through the constructor.
    /// </summary>
    public class ImportacaoGuiaDaFarmaciaAppService : IImportacaoGuiaDaFarmaciaAppService
    {
        #region Privates

        private readonly IRepositoryRead<MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Pessoa> _emitenteRepositoryRead;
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
        #endregion

        #region Constructor

        public ImportacaoGuiaDaFarmaciaAppService(
            IRepositoryRead<MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Pessoa> emitenteRepositoryRead,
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
            // The domain service arrives wrapped, and only its Instancia is kept for NCM lookups.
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
        #endregion

        #region Methods

        /// <summary>
        /// Loads active federal and state taxations and turns each into an Id-string to Descricao
        /// dictionary for the import form. ToDictionary throws if two records yield the same key
        /// string.
        /// </summary>
        public async Task<ImportacaoGuiaDaFarmaciaDadosDto> ObterDadosInicializacao()
        {
            var tributacoesFederais = await _tributacaoFederalRepositoryRead.FindAsync(EntitySpecification<TributacaoFederal>.Ativo());
            var tributacoesEstaduais = await _tributacaoEstadualRepositoryRead.FindAsync(EntitySpecification<TributacaoEstadual>.Ativo());

            return new ImportacaoGuiaDaFarmaciaDadosDto()
            {
                TributacoesFederais = tributacoesFederais.ToDictionary(x => x.Id.ToStringEmptyWhenDefault(), x => x.Descricao),
                TributacoesEstaduais = tributacoesEstaduais.ToDictionary(x => x.Id.ToStringEmptyWhenDefault(), x => x.Descricao)
            };
        }

        /// <summary>
        /// Runs the whole import on a task started with Task.Factory.StartNew and returns that
        /// task. The repository calls inside are synchronous, and exceptions surface only when the
        /// caller awaits the returned task.
        /// </summary>
        public Task<IEnumerable<HistoricoConsultaDto>> ImportarArquivoGuiaDaFarmacia(ImportacaoGuiaDaFarmaciaDto importacaoGuiaDaFarmaciaDto)
        {
            var resultado = Task.Factory.StartNew(() =>
            {
                // Builds the remote client from the head office's proxy settings and the user's
                // document number, e-mail and password. RetornarProdutos then supplies the
                // products and the table date logged in the history.
                var consultaProdutosServiceGuiaDaFarmacia = ConsultaProdutosGuiaDaFarmaciaServiceFactory.Create(_configuracaoServidorRepositoryRead.GetProxyMatriz(), importacaoGuiaDaFarmaciaDto.CnpjCpf, importacaoGuiaDaFarmaciaDto.Email, importacaoGuiaDaFarmaciaDto.Senha);
                var dadosRetorno = consultaProdutosServiceGuiaDaFarmacia.RetornarProdutos();
                // The active company chosen in the DTO; its Id restricts the later lookup of
                // already registered products.
                var emitente = _emitenteRepositoryRead.FindOne(PessoaSpecifications.PorAtivo(PessoaSpecifications.PorId(importacaoGuiaDaFarmaciaDto.EmpresaReferencia)));
                var listaGuiaDaFarmacia = new List<ProdutoGuiaDaFarmacia>();
                
                //Processamento dos medicamentos
                foreach (var item in dadosRetorno.Produtos)
                {
                    // If an earlier item in the list already has this EAN, LimparCodigoBarras is
                    // called on the later one before it is wrapped. For example, two remote items
                    // with the same EAN: the first is added unchanged and the second has
                    // LimparCodigoBarras applied.
                    if (listaGuiaDaFarmacia.FirstOrDefault(x => x.Produto.EAN.Equals(item.EAN)).IsNotNull())
                        item.LimparCodigoBarras();

                    listaGuiaDaFarmacia.Add(new Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.ProdutoGuiaDaFarmacia().SetarProduto(item));
                }

                //Processamento de atualização código de barras dos medicamentos
                var produtos = new Lista<Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos.ProdutoEmpresa>();
                // Loads company products that have no Guia code yet, keeping only the
                // ProdutoEmpresa instances.
                produtos.Adicionar(_produtoServicoEmpresaRepositoryRead.FindSemCodigoGuiaDaFarmacia().OfType<Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos.ProdutoEmpresa>().ToListEmptyWhenNull());

                foreach (var produtoEmpresa in produtos.Itens)
                {
                    // A product is linked when its CodigoBarras equals a remote EAN. It then
                    // receives that item's ID_PRODUTO through its Medicamento form. This happens
                    // before medicamentosCadastrados is loaded.
                    var ProdutoGuiaDaFarmacia = listaGuiaDaFarmacia.FirstOrDefault(x => x.Produto.EAN.Equals(produtoEmpresa.Produto.CodigoBarras));
                    if (ProdutoGuiaDaFarmacia.IsNotNull())
                        produtoEmpresa.Produto.To<Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos.Medicamento>().SetarCodigoGuiaDaFarmacia(ProdutoGuiaDaFarmacia.Produto.ID_PRODUTO);
                }

                // The linked products are saved, and the temporary list is emptied.
                _produtoServicoEmpresaRepositoryWrite.Update(produtos.Itens);
                produtos.Limpar();

                //Processamento NCM Marcas
                var empresaPrincipal = _emitenteRepositoryRead.FindOne(PessoaSpecifications.AtivoPorMatriz());
                // Resolves brands first, creating missing ones, so new products can be given a
                // brand.
                var marcas = ProcessarMarcas(listaGuiaDaFarmacia);
                var ncms = ProcessarNCM(listaGuiaDaFarmacia, empresaPrincipal);

                // The NCM from the DTO, handed to new products together with the resolved NCM
                // list.
                var ncmPadrao = MelriRa.Application.Core.Projections.CadastrosProjection.NsCMNsBS.NCMNBSProjection.Morfar(importacaoGuiaDaFarmaciaDto.NcmNbs);
                // Prefers the unit found by the search text "UN". If none is found, any unit
                // returned by the All specification is used.
                var unidadeMedida = _unidadeRepositoryRead.FindOne(EntityBaseSpecification<UnidadeMedida>.PorInformacaoPesquisa("UN")) ?? _unidadeRepositoryRead.FindOne(EntityBaseSpecification<UnidadeMedida>.All());
                // Holds the import options that both update paths apply to existing products.
                var importacaoGuiaDaFarmacia = new Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos.ImportacaoGuiaDaFarmacia(
                                                    importacaoGuiaDaFarmaciaDto.TributacaoEstadualReferencia,
                                                    importacaoGuiaDaFarmaciaDto.TributacaoIbsCbsReferencia,
                                                    importacaoGuiaDaFarmaciaDto.TributacaoIsReferencia,
                                                    importacaoGuiaDaFarmaciaDto.AlterarPrecoVenda,
                                                    importacaoGuiaDaFarmaciaDto.TipoPrecoGuiaDaFarmacia,
                                                    importacaoGuiaDaFarmaciaDto.AlterarTributacao);
                // Remote Guia ids and barcodes used to fetch, in one query, the company products
                // that may match.
                var ListaIdProdutoGuiaDaFarmacia = listaGuiaDaFarmacia.Select(x => x.Produto.ID_PRODUTO).ToListEmptyWhenNull();
                var ListaCodigoBarrasGuiaDaFarmacia = listaGuiaDaFarmacia.Select(x => x.Produto.CodigoBarras).ToListEmptyWhenNull();

                var medicamentosCadastrados = _produtoServicoEmpresaRepositoryRead.FindParaImportacaoGuiaDaFarmacia(ListaIdProdutoGuiaDaFarmacia, ListaCodigoBarrasGuiaDaFarmacia, emitente.Id)
                                                                                  .OfType<Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos.ProdutoEmpresa>().ToListEmptyWhenNull();

                // Concurrent queues because the loop below runs in parallel; the plain lists read
                // inside it are only read there.
                var medicamentosAdicionar = new ConcurrentQueue<Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.ProdutoServicoEmpresa>();
                var medicamentosAtualizar = new ConcurrentQueue<Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.ProdutoServicoEmpresa>();
                // Each remote item takes exactly one path. If a registered product already carries
                // its ID_PRODUTO as Guia code, that product gets AtualizarGuiaDaFarmacia.
                // Otherwise, products matched by barcode get AtualizarProdutoGuiaDaFarmacia. If
                // neither matches, a new product is built. Several matching products each add one
                // update.
                Parallel.ForEach(listaGuiaDaFarmacia, (medicamento) =>
                {
                    // A product matches by barcode in any of three ways: its CodigoInterno equals
                    // the trimmed remote barcode, its CodigoBarras equals the untrimmed remote
                    // barcode, or one of its alternative barcodes contains the remote barcode as a
                    // substring.
                    var produtosAtualizar = medicamentosCadastrados.Where(x => x.Produto.CodigoInterno.Equals(medicamento.Produto?.CodigoBarras.Trim()) ||
                                                                               (x.Produto.CodigoBarras?.Equals(medicamento.Produto?.CodigoBarras) ?? false) ||
                                                                                x.Produto.CodigosBarrasAlternativos?.Any(y => y.CodigoBarras.Contains(medicamento.Produto?.CodigoBarras ?? string.Empty)) == true).ToListEmptyWhenNull();

                    // Matching by Guia code is tried through the Medicamento form; a product whose
                    // conversion or code is null does not match here.
                    var produtosExistentes = medicamentosCadastrados.Where(x => x.Produto.To<Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos.Medicamento>()?.CodigoGuiaDaFarmacia?.Equals(medicamento.Produto.ID_PRODUTO) == true).ToListEmptyWhenNull();

                    if (produtosExistentes != null && produtosExistentes.Any())
                    {
                        foreach (var produto in produtosExistentes)
                        {
                            var medicamentoAlterar = produto.AtualizarGuiaDaFarmacia(importacaoGuiaDaFarmacia, medicamento);
                            medicamentosAtualizar.Enqueue(medicamentoAlterar);
                        }
                    }
                    else if (produtosAtualizar != null && produtosAtualizar.Any())
                    {
                        foreach (var produto in produtosAtualizar)
                        {
                            var medicamentoAlterar = produto.AtualizarProdutoGuiaDaFarmacia(importacaoGuiaDaFarmacia, medicamento);
                            medicamentosAtualizar.Enqueue(medicamentoAlterar);
                        }
                    }
                    else
                    {
                        // New items receive the shared brands, NCMs with the default, the unit,
                        // the company, the federal and state taxation and the price type. Obter
                        // then produces the entity to insert.
                        medicamento.SetarMarcas(marcas);
                        medicamento.SetarNCMNBS(ncms, ncmPadrao);
                        medicamento.SetarUnidadeMedida(unidadeMedida);
                        medicamento.SetarEmpresaReferencia(importacaoGuiaDaFarmaciaDto.EmpresaReferencia);
                        medicamento.SetarTributacaoFederal(importacaoGuiaDaFarmaciaDto.TributacaoFederalReferencia);
                        medicamento.SetarTributacaoEstadual(importacaoGuiaDaFarmaciaDto.TributacaoEstadualReferencia);
                        medicamento.SetarTipoPrecoGuiaDaFarmacia(importacaoGuiaDaFarmaciaDto.TipoPrecoGuiaDaFarmacia);

                        medicamentosAdicionar.Enqueue(medicamento.Obter());
                    }
                });

                // Inserts and updates are written in bulk once the parallel loop has finished.
                _produtoServicoEmpresaRepositoryWrite.Add(medicamentosAdicionar);
                _produtoServicoEmpresaRepositoryWrite.Update(medicamentosAtualizar);

                //Processamento - Salvar Historico
                _historicoConsultaRepositoryWrite.Add(
                    HistoricoConsulta.Criar()
                        .ComTipoHistoricoConsulta(TipoHistoricoConsulta.GuiaDaFarmacia)
                        .ComDataHora(DateTime.Now)
                        .ComDataTabelaConsultada(dadosRetorno.DataTabelaConsultada)
                        .ComQuantidadeRetornadosConsulta(listaGuiaDaFarmacia.Count)
                        .ComNomeUsuario(importacaoGuiaDaFarmaciaDto.NomeUsuario));
                // Returns every stored history record of any type as DTOs, including the entry
                // just added.
                return HistoricoConsultaProjection.ProjectAsCollectionDto(_historicoConsultaRepositoryRead.Find(EntityBaseSpecification<HistoricoConsulta>.All()));
            });

            return resultado;
        }

        /// <summary>
        /// Collects the distinct MarcaPesquisa values, looks up brands by DescricaoPesquisa, and
        /// creates the missing ones. For example, search keys {A, B} with only A stored creates B.
        /// The description of B is passed through PrimeiraLetraMaiuscula. New brands go through
        /// AddAsync and are appended to the returned list, so products can use them.
        /// </summary>
        private IEnumerable<Marca> ProcessarMarcas(IEnumerable<ProdutoGuiaDaFarmacia> listaGuiaDaFarmacia)
        {
            var marcasPesquisar = listaGuiaDaFarmacia.Select(x => x.Produto.MarcaPesquisa).Distinct().ToListEmptyWhenNull();
            var marcas = _marcaRepositoryRead.GetIn(x => x.DescricaoPesquisa, marcasPesquisar).ToListEmptyWhenNull();
            var marcaNaoExistentes = marcasPesquisar.Except(marcas.Select(x => x.DescricaoPesquisa)).ToListEmptyWhenNull();

            if (!marcaNaoExistentes.Any())
                return marcas;

            var novasMarcas = marcaNaoExistentes.Select(marca => MarcaFactory.Init().SetarAtivo(true).SetarDescricao(marca.PrimeiraLetraMaiuscula()).Criar()).ToListEmptyWhenNull();
            _marcaRepositoryWrite.AddAsync(novasMarcas);
            marcas.AddRange(novasMarcas);

            return marcas;
        }

        /// <summary>
        /// Collects the distinct NCMPesquisa values and asks the NCM service for them with the IBGE
        /// code of the company's state. The Carteira-to-Uf chain must be loaded on the company
        /// passed in.
        /// </summary>
        private IEnumerable<NCMNBS> ProcessarNCM(IEnumerable<ProdutoGuiaDaFarmacia> listaGuiaDaFarmacia, Domain.Main.Aggregates.CadastrosAgg.Pessoas.Pessoa empresa)
        {
            var listaNcms = listaGuiaDaFarmacia.Select(x => x.Produto.NCMPesquisa).Distinct().ToListEmptyWhenNull();
            var codUf = empresa.Carteira.EnderecoPrincipalNacional.Municipio.Uf.CodigoIbge;

            return _ncmnbsService.ObterPorCodigos(listaNcms, codUf);

        }

        /// <summary>
        /// Loads asynchronously only the history records of the requested type and projects them to
        /// DTOs.
        /// </summary>
        public async Task<IEnumerable<Application.Main.Dto.Cadastros.GuiaDaFarmaciaEAbcFarma.HistoricoConsultaDto>> ObterHistoricosConsulta(TipoHistoricoConsulta tipoHistoricoConsulta)
        {
            var historico = await _historicoConsultaRepositoryRead.FindAsync(GuiaDaFarmaciaEAbcFarmaSpecifications.PorTipoHistoricoConsulta(EntityBaseSpecification<HistoricoConsulta>.All(), tipoHistoricoConsulta));
            return HistoricoConsultaProjection.ProjectAsCollectionDto(historico);
        }

        #endregion
    }
}
