/*
 * Turns Bico conversion records fetched from IBicoAppService into Persistent<Bico> items, and
 * saves such lists back. MontarListaBicos reloads the shared InformacaoSalva state, fetches the
 * records, then projects them through BicoProjection on a separate task. SalvarListaBicos adds the
 * domain objects through the write repository. It then refreshes two shared caches from the same
 * list: InformacaoSalva and InformacaoPadrao.Bicos.
 */
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models;
using TalriBex.Framework.Services.Dados;
using TalriBex.Framework.Services.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.PostosCombustiveis;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TalriBex.Framework.Projections.Bicos;
using TalriBex.Framework.Models.Cadastros.Bicos;

namespace TalriBex.Framework.Services
{
    public class MontarBicoService : IMontarBicoService
    {
        private readonly IBicoAppService _bicoAppService;
        private readonly IRepositoryBaseWrite<Bico> _bicoRepositoryWrite;

        public MontarBicoService(IBicoAppService bicoAppService,
                                 IRepositoryBaseWrite<Bico> bicoRepositoryWrite)
        {
            _bicoAppService = bicoAppService;
            _bicoRepositoryWrite = bicoRepositoryWrite;
        }

        #region Private

        private void InicializarDados()
        {
            InformacaoSalva.Init().RecarregarProdutoServicoEmpresa(false, false, true);
        }

        private Bico RetornaObjetoBico(BicoConversao bicoConversao)
        {
            return BicoProjection.RetornaObjetoBico(bicoConversao);
        }
        #endregion

        public async Task<IEnumerable<Persistent<Bico>>> MontarListaBicos()
        {
            // Called before the fetch, so the InformacaoSalva reload has finished before any
            // record is projected.
            InicializarDados();

            var bicos = await _bicoAppService.ObterListaDeBicos();

            IEnumerable<Persistent<Bico>> bicosDomain = Enumerable.Empty<Persistent<Bico>>();

            await Task.Factory.StartNew(() =>
            {
                // Each Persistent keeps the conversion's Id as its identifier. ToList runs the
                // projection inside the task, so the awaited result is a built list, and an empty
                // fetch gives an empty list.
                bicosDomain = bicos.Select(bicoConversao => new Persistent<Bico>(bicoConversao.Id, RetornaObjetoBico(bicoConversao))).ToList();
            });

            return bicosDomain;
        }

        public async Task SalvarListaBicos(IEnumerable<Persistent<Bico>> bicos)
        {
            // Empty input returns before any write and leaves the repository and both caches
            // untouched. Otherwise bicos is enumerated again by each later Select.
            if (!bicos.Any()) return;

            await _bicoRepositoryWrite.AddAsync(bicos.Select(f => f.Obj));

            // Runs only after AddAsync completes. Each BicoDb entry holds the object's Id as a
            // string, the Persistent identifier and Numero.
            InformacaoSalva.Init().CarregarBicos(bicos
                                                            .Select(persistent =>
                                                            {
                                                                return new Database.Models.BicoDb(persistent.Obj.Id.ToString(),
                                                                                                  persistent.Identificador,
                                                                                                  persistent.Obj.Numero);
                                                            })
                                                             .ToList());

            // Replaces the whole lookup. Keying by the Id string groups duplicate ids together,
            // where a dictionary would throw on them.
            InformacaoPadrao.Bicos = bicos.Select(b => b.Obj).ToLookup(b => b.Id.ToString());
        }

    }
}
