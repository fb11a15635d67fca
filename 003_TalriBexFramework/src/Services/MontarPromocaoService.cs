/*
 * Builds and saves lists of Promocao domain objects. Before fetching, InicializarDados reloads
 * product data in InformacaoSalva and gives InformacaoPadrao the person repository so it can load
 * companies. That shared state is set before any PromocaoConversao is projected. Each converted
 * item is wrapped in Persistent with its source Id, and saving passes the unwrapped objects to the
 * write repository.
 */
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models;
using TalriBex.Framework.Models.Cadastros.Promocoes;
using TalriBex.Framework.Projections.Promocoes;
using TalriBex.Framework.Services.Dados;
using TalriBex.Framework.Services.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Promocoes;
using MelriRa.Infrastructure.Data.Core.Interfaces;

using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace TalriBex.Framework.Services
{
    public class MontarPromocaoService : IMontarPromocaoService
    {
        private readonly IPromocaoAppService _promocaoAppService;
        private readonly IRepositoryWrite<Promocao> _promocaoRepositoryWrite;
        /// <summary>
        /// Not queried directly here; it is only handed to InformacaoPadrao before companies are
        /// loaded.
        /// </summary>
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;

        public MontarPromocaoService(IPromocaoAppService promocaoAppService,
                                     IRepositoryWrite<Promocao> promocaoRepositoryWrite,
                                     IPessoaRepositoryRead pessoaRepositoryRead)
        {
            _promocaoAppService = promocaoAppService;
            _promocaoRepositoryWrite = promocaoRepositoryWrite;
            _pessoaRepositoryRead = pessoaRepositoryRead;
        }

        private void InicializarDados()
        {
            // Called with true, false, false, whereas the relation service passes false for all
            // three.
            InformacaoSalva.Init().RecarregarProdutoServicoEmpresa(true,
                                                                   false,
                                                                   false);

            // The chained call sets the repository first, then loads companies on the object it
            // returns.
            InformacaoPadrao.Init().SetarRepository(_pessoaRepositoryRead)
                                   .CarregarEmpresas();
        }

        private Promocao RetornaObjetoPromocao(PromocaoConversao promocaoConversao)
        {
            var promocao = PromocaoProjection.RetornaObjetoPromocao(promocaoConversao);

            return promocao;
        }

        public async Task<IEnumerable<Persistent<Promocao>>> MontarListaPromocoes()
        {
            // Runs before the app service call, so the shared data is reloaded on every list
            // build.
            InicializarDados();

            var promocoes = await _promocaoAppService.ObterListaPromocoes();
            var promocoesDomain = Enumerable.Empty<Persistent<Promocao>>();

            // ToList inside the task makes the projection run on that task instead of being
            // deferred to the caller.
            await Task.Factory.StartNew(() =>
            {
                promocoesDomain = promocoes.Select(p => new Persistent<Promocao>(p.Id,
                                                                                RetornaObjetoPromocao(p))).ToList();
            });

            return promocoesDomain;
        }

        public async Task SalvarListaPromocoes(IEnumerable<Persistent<Promocao>> promocoes)
        {
            // Nothing is written for an empty sequence.
            if (!promocoes.Any()) return;

            await _promocaoRepositoryWrite.AddAsync(promocoes.Select(p => p.Obj));
        }
    }
}
