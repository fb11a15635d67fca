/*
 * Loads price tables from the price-table service and returns them converted by
 * TabelaPrecoProjection. The only state is the injected service, so each call fetches again.
 */
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.TabelasDePrecos;
using TalriBex.FrameworkG5.Projections.TabelasPreco;
using TalriBex.ServiceG5.Services.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.FrameworkG5.Services
{
    public class TabelaPrecoAppService : ITabelaPrecoAppService
    {
        private readonly ITabelaPrecoService _tabelaPrecoService;

        public TabelaPrecoAppService(ITabelaPrecoService tabelaPrecoService)
        {
            _tabelaPrecoService = tabelaPrecoService;
        }

        public async Task<IEnumerable<TabelaDePrecoConversao>> ObterListaTabelasDePreco()
        {
            var tabelaPrecos = await _tabelaPrecoService.ObterListaTabelasPreco();

            // The whole fetched collection is projected in one step; this method does no
            // filtering.
            return TabelaPrecoProjection.ProjectListModelAsConversao(tabelaPrecos);
        }
    }
}
