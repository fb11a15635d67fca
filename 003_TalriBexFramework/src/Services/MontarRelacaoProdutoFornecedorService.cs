/*
 * Converts product-supplier relation records from the app service into
 * ItemRelacaoProdutoServicoEmpresaFornecedor domain items and saves them. Each list build first
 * calls InicializarDados, which reloads product data in InformacaoSalva. It also loads fiscal
 * operations into InformacaoPadrao through the OperacaoFiscal read repository, so that shared
 * state is set before any item is projected. Unlike the profession, promotion and Receita
 * services, items are wrapped in Persistent without a source Id. Saving unwraps the items and
 * passes them to the base write repository.
 */
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models;
using TalriBex.Framework.Models.Cadastros.RelacoesProdutosFornecedores;
using TalriBex.Framework.Projections.RelacoesProdutoFornecedor;
using TalriBex.Framework.Services.Dados;
using TalriBex.Framework.Services.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.RelacoesProdutoFornecedor;
using MelriRa.Infrastructure.Data.Core.Interfaces;

using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace TalriBex.Framework.Services
{
    public class MontarRelacaoProdutoFornecedorService : IMontarRelacaoProdutoFornecedorService
    {
        private readonly IRelacaoProdutoFornecedorAppService _relacaoProdudutoFornecedorAppService;
        private readonly IRepositoryBaseWrite<ItemRelacaoProdutoServicoEmpresaFornecedor> _relacaoProdutoFornecedorRepositoryWrite;
        /// <summary>
        /// Not queried directly here; it is passed to InformacaoPadrao so fiscal operations can be
        /// loaded.
        /// </summary>
        private readonly IRepositoryRead<OperacaoFiscal> _operacaoFiscalRepositoryRead;

        public MontarRelacaoProdutoFornecedorService(IRelacaoProdutoFornecedorAppService relacaoProdudutoFornecedorAppService,
                                                     IRepositoryBaseWrite<ItemRelacaoProdutoServicoEmpresaFornecedor> relacaoProdutoFornecedorRepositoryWrite,
                                                     IRepositoryRead<OperacaoFiscal> operacaoFiscalRepositoryRead)
        {
            _relacaoProdudutoFornecedorAppService = relacaoProdudutoFornecedorAppService;
            _relacaoProdutoFornecedorRepositoryWrite = relacaoProdutoFornecedorRepositoryWrite;
            _operacaoFiscalRepositoryRead = operacaoFiscalRepositoryRead;
        }

        private void InicializarDados()
        {
            // All three flags are false here, while the promotion service passes true for the
            // first.
            InformacaoSalva.Init().RecarregarProdutoServicoEmpresa(false,
                                                                   false,
                                                                   false);

            // The chain sets the repository, then calls CarregarOperacoesFiscais on the returned
            // object.
            InformacaoPadrao.Init().SetarRepository(_operacaoFiscalRepositoryRead)
                                   .CarregarOperacoesFiscais();
        }

        private ItemRelacaoProdutoServicoEmpresaFornecedor RetornaObjetoRelacaoProdutoFornecedor(ItemRelacaoProdutoFornecedorConversao relacaoProdutoFornecedorConversao)
        {
            var itemRelacao = ItemRelacaoProdutoFornecedorProjection.RetornaObjetoRelacaoProdutoFornecedor(relacaoProdutoFornecedorConversao);

            return itemRelacao;
        }

        public async Task<IEnumerable<Persistent<ItemRelacaoProdutoServicoEmpresaFornecedor>>> MontarListaRelacaoProdutoFornecedor()
        {
            // Called on every list build, so the shared data is reloaded before the app service is
            // queried.
            InicializarDados();

            var relacoesProdutoFornecedor = await _relacaoProdudutoFornecedorAppService.ObterListaDeRelacoesProdutoFornecedor();
            var relacoesProdutoFornecedorDomain = Enumerable.Empty<Persistent<ItemRelacaoProdutoServicoEmpresaFornecedor>>();

            // The task assigns the captured local, and ToList ensures every item is projected
            // inside it.
            await Task.Factory.StartNew(() =>
            {
                // Uses the single-argument Persistent constructor, so no identifier from the
                // conversion record is attached.
                relacoesProdutoFornecedorDomain = relacoesProdutoFornecedor.Select(c => new Persistent<ItemRelacaoProdutoServicoEmpresaFornecedor>(RetornaObjetoRelacaoProdutoFornecedor(c))).ToList();
            });

            return relacoesProdutoFornecedorDomain;
        }

        public async Task SalvarListaRelacaoProdutoFornecedor(IEnumerable<Persistent<ItemRelacaoProdutoServicoEmpresaFornecedor>> relacoesProdutoFornecedor)
        {
            // An empty sequence returns without calling the repository.
            if (!relacoesProdutoFornecedor.Any()) return;

            // The unwrapped items are passed as a deferred Select, so the sequence is enumerated
            // only when AddAsync reads it.
            await _relacaoProdutoFornecedorRepositoryWrite.AddAsync(relacoesProdutoFornecedor.Select(r => r.Obj));
        }
    }
}
