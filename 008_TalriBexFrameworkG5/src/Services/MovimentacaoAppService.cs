/*
 * Supplies movement data in conversion form, read by id range. Callers can get the highest stored
 * id from ObterMaiorIdMovimentacaoDaBase and then request ranges bounded by idInicial and idFinal.
 * For each range, item rows are loaded first, grouped by MovimentacaoId into a lookup, and handed
 * to the movement service with the same bounds; a projection then maps the result in the variant
 * with or without references.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Movimentacoes.Base;
using TalriBex.FrameworkG5.Projections.Movimentacoes;
using TalriBex.ServiceG5.Services.Interfaces;

namespace TalriBex.FrameworkG5.Services
{
    public class MovimentacaoAppService : IMovimentacaoAppService
    {
        private readonly IMovimentacaoService _movimentacaoService;
        private readonly IMovimentacaoItemService _movimentacaoItemService;

        public MovimentacaoAppService(IMovimentacaoService movimentacaoService, IMovimentacaoItemService movimentacaoItemService)
        {
            _movimentacaoService = movimentacaoService;
            _movimentacaoItemService = movimentacaoItemService;
        }

        public async Task<int> ObterMaiorIdMovimentacaoDaBase()
        {
            return await _movimentacaoService.ObterMaiorIdMovimentacaoDaBase();
        }

        public async Task<IEnumerable<MovimentacaoConversao>> ObterListaDeMovimentacoesSemReferencias(int idInicial, int idFinal)
        {
            var itens = await _movimentacaoItemService.ObterListaDeItensMovimentacoes(idInicial, idFinal);

            // ToLookup groups the items by MovimentacaoId; looking up a movement with no items
            // gives an empty group, not an exception.
            var movimentacoes = await _movimentacaoService.ObterListaDeMovimentacoesSemReferencias(idInicial, idFinal, itens.ToLookup(m => m.MovimentacaoId));

            return MovimentacaoProjection.ProjectListSemReferenciaModelAsConversao(movimentacoes);
        }

        public async Task<IEnumerable<MovimentacaoConversao>> ObterListaDeMovimentacoesComReferencias(int idInicial, int idFinal)
        {
            var itens = await _movimentacaoItemService.ObterListaDeItensMovimentacoes(idInicial, idFinal);

            // The item load and grouping are the same as in the method above; only the movement
            // query and the projection differ, using their with-references variants.
            var movimentacoes = await _movimentacaoService.ObterListaDeMovimentacoesComReferencias(idInicial, idFinal, itens.ToLookup(m => m.MovimentacaoId));

            return MovimentacaoProjection.ProjectListComReferenciaModelAsConversao(movimentacoes);
        }
    }
}
