/*
 * Turns the static RelacaoUnidadeMedida.RelacaoUnidadesDeMedida pairs into UnidadeDeMedida
 * objects. Each key becomes the Sigla and each value becomes the Descricao. Ids are numbered from
 * 1 in the order the pairs are enumerated. The list is built once per instance and returned from
 * memory on later calls.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TalriBex.Framework.Models.Cadastros.UnidadeMedida;
using TalriBex.ServiceRalnora.Objects.Estoques;
using TalriBex.ServiceRalnora.Services.Interfaces;

namespace TalriBex.ServiceRalnora.Services
{
    public class UnidadeMedidaService : IUnidadeMedidaService
    {
        private IEnumerable<UnidadeDeMedida> _unidadesDeMedidas = Enumerable.Empty<UnidadeDeMedida>();

        public async Task<IEnumerable<UnidadeDeMedida>> ObterListaDeUnidadesDeMedida()
        {
            if (_unidadesDeMedidas.Any())
                return _unidadesDeMedidas;

            // The lambda captures this counter and increments it before using it. The first pair
            // therefore gets Id 1, the second Id 2, and so on.
            var index = 0;
            _unidadesDeMedidas = RelacaoUnidadeMedida.RelacaoUnidadesDeMedida.Select(u =>
                                                                                     {
                                                                                         index++;
                                                                                         return new UnidadeDeMedida
                                                                                                {
                                                                                                    Id        = index,
                                                                                                    Sigla = u.Key,
                                                                                                    Descricao = u.Value
                                                                                                };
                                                                                     })
                                                    .ToList();

            return await Task.FromResult(_unidadesDeMedidas);
        }
    }
}
