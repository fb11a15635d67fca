/*
 * Builds price-cost calculation domain objects from the index records returned by the app service
 * and then saves them. Each converted CalculoPrecoCusto is wrapped in a Persistent together with
 * its source record's Id. After saving, the domain Id and that source identifier are paired and
 * loaded into InformacaoSalva. MontarListaIndicesCalculosPrecoCusto produces the input that
 * SalvarListaIndicesCalculosPrecoCusto expects.
 */
using TalriBex.Database.Models;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models;
using TalriBex.Framework.Models.Cadastros.IndicesCalculosPrecoCusto;
using TalriBex.Framework.Projections.IndicesCalculosPrecoCusto;
using TalriBex.Framework.Services.Dados;
using TalriBex.Framework.Services.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.CalculosPrecoCusto;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace TalriBex.Framework.Services
{
    public class MontarIndiceCalculoPrecoCustoService : IMontarIndiceCalculoPrecoCustoService
    {
        private readonly IIndiceCalculoPrecoDeCustoAppService _indiceCalculoPrecoDeCustoAppService;
        private readonly IRepositoryWrite<CalculoPrecoCusto> _repositoryCalculoPrecoCustoWrite;

        public MontarIndiceCalculoPrecoCustoService(IIndiceCalculoPrecoDeCustoAppService indiceCalculoPrecoDeCustoAppService, IRepositoryWrite<CalculoPrecoCusto> repositoryCalculoPrecoCustoWrite)
        {
            _indiceCalculoPrecoDeCustoAppService = indiceCalculoPrecoDeCustoAppService;
            _repositoryCalculoPrecoCustoWrite = repositoryCalculoPrecoCustoWrite;
        }

        private CalculoPrecoCusto RetornaObjetoIndiceCalculoPrecoCusto(IndiceCalculoPrecoCustoConversao indiceCalculoPrecoCustoConversao)
        {
            return IndiceCalculoPrecoCustoProjection
                .RetornaObjetoIndiceCalculoPrecoCusto(indiceCalculoPrecoCustoConversao);
        }

        /// <summary>
        /// The conversion runs on a task-pool thread. ToList forces every projection to run inside
        /// that task rather than lazily when the caller enumerates.
        /// </summary>
        public async Task<IEnumerable<Persistent<CalculoPrecoCusto>>> MontarListaIndicesCalculosPrecoCusto()
        {
            IEnumerable<IndiceCalculoPrecoCustoConversao> indicesCalculosPrecoCusto = await _indiceCalculoPrecoDeCustoAppService.ObterListaDeIndicesCalculoPrecoDeCusto();
            // Always overwritten inside the task before it is returned. The initial value only
            // gives the variable a definite assignment before the lambda captures it.
            IEnumerable<Persistent<CalculoPrecoCusto>> indicesCalculosPrecoCustoDomain = Enumerable.Empty<Persistent<CalculoPrecoCusto>>();


            await Task.Factory.StartNew(() =>
            {
                indicesCalculosPrecoCustoDomain = indicesCalculosPrecoCusto
                                      .Select(CriarPersistent)
                                      .ToList();
            });
            return indicesCalculosPrecoCustoDomain;


        }

        /// <summary>
        /// The input is enumerated three times: by Any, for AddAsync and for the mapping. The list
        /// returned by MontarListaIndicesCalculosPrecoCusto keeps the same objects across all three
        /// passes. An empty input returns before touching the repository or InformacaoSalva.
        /// </summary>
        public async Task SalvarListaIndicesCalculosPrecoCusto(IEnumerable<Persistent<CalculoPrecoCusto>> calculosPrecoCusto)
        {
            if (!calculosPrecoCusto.Any())
                return;

            await _repositoryCalculoPrecoCustoWrite.AddAsync(calculosPrecoCusto.Select(g => g.Obj));

            // Runs only after AddAsync completes, so a failed save records no mapping. Each entry
            // pairs the saved object's Id, as a string, with the Identificador taken from the
            // source record.
            InformacaoSalva.Init().CarregarIndicesCalculosPrecoCusto(calculosPrecoCusto
                .Select(persisent => new 
                { persisent, calculoPrecoCusto = persisent.Obj })
                .Select(b => new IndiceCalculoPrecoCustoDb (
                    b.calculoPrecoCusto.Id.ToString()
                    ,b.persisent.Identificador))
                .ToList());
        }

        /// <summary>
        /// The Persistent uses the source record's Id as its identifier, and that identifier is
        /// later paired with the saved domain Id.
        /// </summary>
        private Persistent<CalculoPrecoCusto> CriarPersistent(IndiceCalculoPrecoCustoConversao indiceCalculoPrecoCustoConversao)
        {
            return new Persistent<CalculoPrecoCusto>(indiceCalculoPrecoCustoConversao.Id, RetornaObjetoIndiceCalculoPrecoCusto(indiceCalculoPrecoCustoConversao));
        }
    }
}
