/*
 * Converts company product and service records from the conversion form returned by the app
 * service into domain objects wrapped with their identifiers, and saves such lists back. The two
 * Montar methods fetch a list, build the wrappers in parallel and return them sorted by
 * identifier. Only the components variant first loads the shared reference data in
 * InformacaoPadrao. The two Salvar methods write the domain objects to the repository, push
 * matching rows into InformacaoSalva, and grow the in-memory list behind the InformacaoPadrao
 * lookup. The components variant also deletes every stored row first and reloads InformacaoSalva
 * afterwards.
 */
using TalriBex.Database.Models;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.DomainUtil.Repositories.Interfaces;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.ProdutosEServicosEmpresa;
using TalriBex.Framework.Models.Cadastros.ProdutosEServicosEmpresa.Persistents;
using TalriBex.Framework.Projections.ProdutosEServicos;
using TalriBex.Framework.Services.Dados;
using TalriBex.Framework.Services.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Servicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesMunicipal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.UnidadesMedida;
using MelriRa.Domain.Main.Services.CadastrosSer.NsCMNsBS;
using MelriRa.Infrastructure.Crosscutting.Service;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace TalriBex.Framework.Services
{
    /// <summary>
    /// Holds one piece of mutable state, _produtosServicosEmpresa, shared by every save on the same
    /// instance. What a save publishes to InformacaoPadrao therefore depends on earlier calls on
    /// that instance.
    /// </summary>
    public class MontarProdutoServicoEmpresaService : IMontarProdutoServicoEmpresaService
    {
        #region Métodos construtores
        public MontarProdutoServicoEmpresaService(IProdutoServicoEmpresaAppService produtoServicoEmpresaAppService,
                                                   IProdutoServicoEmpresaConversorRepositoryWrite produtoServicoEmpresaRepositoryWrite,
                                                   IPessoaRepositoryRead pessoaRepositoryRead,
                                                   IRepositoryRead<TributacaoFederal> tributacaoFederalRepositoryRead,
                                                   IRepositoryRead<TributacaoMunicipal> tributacaoMunicipalRepositoryRead,
                                                   IRepositoryRead<TributacaoEstadual> tributacaoEstadualRepositoryRead,
                                                   IDomainService<NCMNBSService> ncmNbsService,
                                                   IRepositoryRead<UnidadeMedida> unidadeMedidaRepositoryRead)
        {
            _produtoServicoEmpresaAppService = produtoServicoEmpresaAppService;
            // Only the Instancia of the wrapped domain service is kept, typed as NCMNBSService.
            _ncmNbsService = ncmNbsService.Instancia;
            _tributacaoEstadualRepositoryRead = tributacaoEstadualRepositoryRead;
            _unidadeMedidaRepositoryRead = unidadeMedidaRepositoryRead;
            _tributacaoFederalRepositoryRead = tributacaoFederalRepositoryRead;
            _tributacaoMunicipalRepositoryRead = tributacaoMunicipalRepositoryRead;
            _produtoServicoEmpresaRepositoryWrite = produtoServicoEmpresaRepositoryWrite;
            _pessoaRepositoryRead = pessoaRepositoryRead;
            _ncmNbsService = ncmNbsService.Instancia;
        }
        #endregion

        #region Variáveis
        private readonly IProdutoServicoEmpresaAppService _produtoServicoEmpresaAppService;
        private readonly NCMNBSService _ncmNbsService;
        private readonly IRepositoryRead<TributacaoEstadual> _tributacaoEstadualRepositoryRead;
        private readonly IRepositoryRead<TributacaoFederal> _tributacaoFederalRepositoryRead;
        private readonly IRepositoryRead<TributacaoMunicipal> _tributacaoMunicipalRepositoryRead;
        private readonly IRepositoryRead<UnidadeMedida> _unidadeMedidaRepositoryRead;
        private readonly IProdutoServicoEmpresaConversorRepositoryWrite _produtoServicoEmpresaRepositoryWrite;
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        /// <summary>
        /// Starts empty and only grows, because each save with items appends its objects. Nothing
        /// in this class clears it, not even the DeleteAll in
        /// SalvarListaComponentesProdutosServicosEmpresa.
        /// </summary>
        private IEnumerable<ProdutoServicoEmpresa> _produtosServicosEmpresa  = Enumerable.Empty<ProdutoServicoEmpresa>();
        #endregion

        #region Métodos
        private void InicializarDados()
        {
            // Each call returns the object for the next. The loads run after SetarRepository in
            // the order written: companies, NCM/NBS codes, activity codes, the state, federal and
            // municipal taxes, then units of measure.
            InformacaoPadrao
                .Init()
                .SetarRepository(_pessoaRepositoryRead,
                                 _tributacaoEstadualRepositoryRead,
                                 _tributacaoFederalRepositoryRead,
                                 _tributacaoMunicipalRepositoryRead,
                                 _unidadeMedidaRepositoryRead,
                                 _ncmNbsService)
                .CarregarEmpresas()
                .CarregarNcmsNbs()
                .CarregarCodigosAtividade()
                .CarregarTributacoesEstadual()
                .CarregarTributacoesFederal()
                .CarregarTributacoesMunicipal()
                .CarregarUnidadesMedidas();
        }

        private void CarregarDadosProdutoServicoEmpresa()
        {
            // The flags ask for the company product information to be reloaded but not the product
            // and service data itself, with no log shown.
            InformacaoSalva
                .Init()
                .RecarregarProdutoServicoEmpresa(recarregarProdutoServico: false, recarregarInformacoesProdutoEmpresa: true, exibirLog: false);
        }

        private ProdutoServicoEmpresa RetornaObjetoProdutoServicoEmpresa(ProdutoServicoEmpresaConversao produtoServicoEmpresaConversao)
        {
            // Called once per item from the parallel loop in
            // MontarListaProdutosEServicosEmpresaBase, so it runs on several threads at once.
            return ProdutoServicoEmpresaProjection.RetornaObjetoProdutoServicoEmpresa(produtoServicoEmpresaConversao);
        }

        public async Task<IEnumerable<PersistentProdutoServicoEmpresa<ProdutoServicoEmpresa>>> MontarListaComponentesProdutosEServicosEmpresa()
        {
            // Reference data is loaded before fetching; MontarListaProdutosEServicosEmpresa has no
            // such step.
            InicializarDados();

            var produtosServicosEmpresa = 
                (await _produtoServicoEmpresaAppService.ObterListaComponentesProdutosServicosEmpresa());

            var produtosServicosEmpresaDomain =
                await MontarListaProdutosEServicosEmpresaBase(produtosServicosEmpresa.ProdutosServicosEmpresa);

            return produtosServicosEmpresaDomain;
        }

        public async Task<IEnumerable<PersistentProdutoServicoEmpresa<ProdutoServicoEmpresa>>> MontarListaProdutosEServicosEmpresa()
        {
            // Same flow as the components variant, but with a different app service call and no
            // InicializarDados step.
            var produtosServicosEmpresa =
                (await _produtoServicoEmpresaAppService.ObterListaProdutosServicosEmpresa());

            var produtosServicosEmpresaDomain = 
                await MontarListaProdutosEServicosEmpresaBase(produtosServicosEmpresa.ProdutosServicosEmpresa);

            return produtosServicosEmpresaDomain;
        }

        /// <summary>
        /// An empty input gives an empty list.
        /// </summary>
        private async Task<IEnumerable<PersistentProdutoServicoEmpresa<ProdutoServicoEmpresa>>> MontarListaProdutosEServicosEmpresaBase(IEnumerable<ProdutoServicoEmpresaConversao> produtosServicosEmpresa)
        {
            var produtosServicosEmpresaDomain = new List<PersistentProdutoServicoEmpresa<ProdutoServicoEmpresa>>();

            // StartNew runs the blocking Parallel.ForEach off the calling thread, and awaiting it
            // waits for every item. An exception in any item, such as a null
            // ProdutoServicoConversao or ProdutoConversao, comes out wrapped in an
            // AggregateException.
            await Task.Factory
                .StartNew(() =>
                          {
                              Parallel
                                 .ForEach(produtosServicosEmpresa, produtoServicoEmpresaConversao =>
                                      {
                                          // Each wrapper carries four identifiers read from the
                                          // conversion object and its nested
                                          // ProdutoServicoConversao, ProdutoConversao and
                                          // ProdutoEmpresaConversao, plus the projected domain
                                          // object.
                                          var persistent = new PersistentProdutoServicoEmpresa<ProdutoServicoEmpresa>(
                                              produtoServicoEmpresaConversao.Id,
                                              produtoServicoEmpresaConversao.ProdutoServicoConversao.Id,
                                              produtoServicoEmpresaConversao.ProdutoServicoConversao.ProdutoConversao.Id,
                                              produtoServicoEmpresaConversao.ProdutoEmpresaConversao.Id,
                                              RetornaObjetoProdutoServicoEmpresa(produtoServicoEmpresaConversao)
                                              );

                                          // List<T> is not thread-safe, so adds from parallel
                                          // iterations are serialized by locking on the list
                                          // itself.
                                          lock (produtosServicosEmpresaDomain)
                                          {
                                              produtosServicosEmpresaDomain.Add(persistent);
                                          }
                                      });
                          });
                          
            // Parallel adds land in no fixed order, so the result is sorted by Identificador to
            // give a stable order. For example, identifiers added as 3, 1, 2 come back as 1, 2, 3.
            return produtosServicosEmpresaDomain.OrderBy(p => p.Identificador).ToList(); 
        }

        public async Task SalvarListaComponentesProdutosServicosEmpresa(IEnumerable<PersistentProdutoServicoEmpresa<ProdutoServicoEmpresa>> produtosServicosEmpresa)
        {
            // Every stored row is removed first, so the table ends up holding only this list. With
            // an empty list the base method returns early and the table is left empty.
            _produtoServicoEmpresaRepositoryWrite.DeleteAll();
            await SalvarListaProdutosEServicosEmpresaBase(produtosServicosEmpresa);
            // Runs after the write so InformacaoSalva is rebuilt from what was just saved; it also
            // runs when the list was empty.
            CarregarDadosProdutoServicoEmpresa();
        }

        public async Task SalvarListaProdutosEServicosEmpresa(IEnumerable<PersistentProdutoServicoEmpresa<ProdutoServicoEmpresa>> produtosServicosEmpresa)
        {
            // Appends to what is already stored, with no delete and no reload of InformacaoSalva.
            await SalvarListaProdutosEServicosEmpresaBase(produtosServicosEmpresa);
        }

        private async Task SalvarListaProdutosEServicosEmpresaBase(IEnumerable<PersistentProdutoServicoEmpresa<ProdutoServicoEmpresa>> produtosServicosEmpresa)
        {
            // An empty list writes nothing and leaves InformacaoSalva and the in-memory list
            // untouched.
            if (!produtosServicosEmpresa.Any()) return;

            // Only the domain objects are written here. The identifiers carried by each wrapper go
            // only into the ProdutoServicoEmpresaDb rows built below.
            await _produtoServicoEmpresaRepositoryWrite
                .AddAsync(produtosServicosEmpresa
                          .Select(p => p.Obj)
                          .ToList());

            // The lock is taken on the passed-in collection, so it serializes only calls that
            // share that same collection object.
            lock (produtosServicosEmpresa)
            {
                // One row is built per wrapper, and fields that fit only one kind are null or zero
                // for the others. For a ServicoEmpresa, produto, estoque and the product fields
                // are null. The ANP code is 0 unless the product is a Combustivel with a
                // TipoProdutoAnp, and the percentage is 0m unless it is a GLP.
                InformacaoSalva
                   .Init()
                   .CarregarProdutoServicoEmpresa((from persistent in produtosServicosEmpresa
                                                   let servico = persistent.Obj as ServicoEmpresa
                                                   let produto = (persistent.Obj as ProdutoEmpresa)?.Produto
                                                   let combustivel = produto as Combustivel
                                                   let glp = produto as GLP
                                                   let produtoServicoEmpresa = persistent.Obj.To<ProdutoServicoEmpresa>()
                                                   let estoque = produtoServicoEmpresa is ProdutoEmpresa
                                                                     ? produtoServicoEmpresa.To<ProdutoEmpresa>().Estoque
                                                                     : null
                                                   select new ProdutoServicoEmpresaDb(produtoServicoEmpresa.Id.ToString(),
                                                                                      persistent.Identificador,
                                                                                      persistent.IdentificadorProdutoServico,
                                                                                      persistent.IdentificadorProduto,
                                                                                      persistent.IdentificadorProdutoEmpresa,
                                                                                      produtoServicoEmpresa.ProdutoServico.Id.ToString(),
                                                                                      persistent.Obj.ProdutoServico.Descricao,
                                                                                      produtoServicoEmpresa.PrecoReferencia.ToString(),
                                                                                      estoque?.Id.ToString(),
                                                                                      produto?.IndicadorArredondamentoTruncamento.Tipo.GetNameEnum(),
                                                                                      produto?.IndicadorProducaoPropriaTerceiro.Tipo.GetNameEnum(),
                                                                                      produto?.CodigoContabil,
                                                                                      servico?.TributacaoMunicipalReferencia.ToString(),
                                                                                      combustivel?.TipoProdutoAnp?.Codigo ?? 0,
                                                                                      glp?.Percentual ?? 0m))
                                                  .ToList());

                // Later saves append to the earlier objects and rebuild the lookup from the whole
                // list. ToLookup keeps duplicates, so an Id saved twice maps to two entries under
                // one string key.
                if (_produtosServicosEmpresa.Any())
                {
                    _produtosServicosEmpresa = 
                        _produtosServicosEmpresa
                            .Concat(produtosServicosEmpresa
                                        .Select(p => p.Obj))
                                .ToList();

                    InformacaoPadrao
                        .ProdutosServicosEmpresa = 
                            _produtosServicosEmpresa
                                .ToLookup(p => p.Id.ToString());

                    return;
                }

                // Reached only while the list is still empty, that is, on the first save with
                // items on this instance.
                if (!_produtosServicosEmpresa.Any())
                {
                    _produtosServicosEmpresa = 
                        produtosServicosEmpresa
                            .Select(p => p.Obj)
                            .ToList();

                    InformacaoPadrao
                        .ProdutosServicosEmpresa =
                            _produtosServicosEmpresa
                                .ToLookup(p => p.Id.ToString());
                }
            }
        }
        #endregion
    }
}
