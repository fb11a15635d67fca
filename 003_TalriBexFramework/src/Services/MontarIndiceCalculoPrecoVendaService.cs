/*
 * Turns the price-change index entries returned by the app service into AlteracaoPreco domain
 * objects and writes them through the repository. MontarListaIndicesCalculosPrecoVenda fetches the
 * entries, converts each one through the static projection and wraps it in a Persistent together
 * with that entry's Id. SalvarListaIndicesCalculosPrecoVenda accepts the same kind of wrappers and
 * hands the domain objects to the repository. After that it records in InformacaoSalva a pairing
 * of each object's Id with its wrapper's Identificador.
 */
using TalriBex.Database.Models;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Services.Dados;
using TalriBex.Framework.Services.Interfaces;
using System.Threading.Tasks;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.AlteracoesPreco;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using TalriBex.Framework.Models;
using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Models.Cadastros.IndicesCalculosPrecoVenda;
using TalriBex.Framework.Projections.IndicesCalculosPrecoVenda;

namespace TalriBex.Framework.Services
{
    public class MontarIndiceCalculoPrecoVendaService: IMontarIndiceCalculoPrecoVendaService
    {
        private readonly IIndiceCalculoPrecoDeVendaAppService _indiceCalculoPrecoDeVendaAppService;
        private readonly IRepositoryWrite<AlteracaoPreco> _repositoryAlteracaoPrecoWrite;

        public MontarIndiceCalculoPrecoVendaService(IIndiceCalculoPrecoDeVendaAppService indiceCalculoPrecoDeVendaAppService, IRepositoryWrite<AlteracaoPreco> repositoryCalculoPrecoCustoWrite)
        {
            _indiceCalculoPrecoDeVendaAppService = indiceCalculoPrecoDeVendaAppService;
            _repositoryAlteracaoPrecoWrite = repositoryCalculoPrecoCustoWrite;
        }

        /// <summary>
        /// Each conversion entry maps to exactly one AlteracaoPreco through the static projection.
        /// </summary>
        private AlteracaoPreco RetornaObjetoIndiceCalculoPrecoVenda(IndiceCalculoPrecoVendaConversao indiceCalculoPrecoVendaConversao)
        {
            return IndiceCalculoPrecoVendaProjection.RetornaObjetoIndiceCalculoPrecoVenda(indiceCalculoPrecoVendaConversao);
        }

        public async Task<IEnumerable<Persistent<AlteracaoPreco>>> MontarListaIndicesCalculosPrecoVenda()
        {
            // The whole list is awaited here, so the projection below starts only after every
            // entry has arrived.
            var indicesCalculosPrecoVenda = await _indiceCalculoPrecoDeVendaAppService.ObterListaDeIndicesCalculoPrecoDeVenda();
            var indicesCalculosPrecoVendaDomain = Enumerable.Empty<Persistent<AlteracaoPreco>>();

            // The ToList inside the task makes the conversions run on the background task rather
            // than lazily when the caller later enumerates the result. Awaiting the task
            // guarantees the assignment is done before the variable is returned.
            await Task.Factory.StartNew(() =>
                indicesCalculosPrecoVendaDomain =
                    indicesCalculosPrecoVenda.Select(indiceCalculoPrecoCustoConversao =>
                        new Persistent<AlteracaoPreco>(indiceCalculoPrecoCustoConversao.Id,
                            RetornaObjetoIndiceCalculoPrecoVenda(indiceCalculoPrecoCustoConversao))).ToList()
            );

            return indicesCalculosPrecoVendaDomain;
        }

        public async Task SalvarListaIndicesCalculosPrecoVenda(IEnumerable<Persistent<AlteracaoPreco>> alteracoesPreco)
        {
            // On empty input, this skips both the repository call and the InformacaoSalva update.
            if (!alteracoesPreco.Any())
                return;

            // Only the domain objects reach the repository, while each wrapper's Identificador
            // stays behind for the mapping below.
            await _repositoryAlteracaoPrecoWrite.AddAsync(alteracoesPreco.Select(g => g.Obj));

            // The mapping is built only after AddAsync has completed. For example, an entry whose
            // Obj.Id is 42 becomes an IndiceCalculoPrecoVendaDb holding "42" and that entry's
            // Identificador.
            InformacaoSalva.Init().CarregarIndicesCalculosPrecoVenda(alteracoesPreco.Select(persisent =>
                new
                    {
                        persisent,
                        calculoPrecoVenda = persisent.Obj
                    }).Select(b => new IndiceCalculoPrecoVendaDb(b.calculoPrecoVenda.Id.ToString(),b.persisent.Identificador)).ToList());
        }
    }
}
