/*
 * Implements ITributacaoMunicipalAppService with no data: ObterListaDeTributacoesMunicipais gives
 * back an already-completed task whose value is an empty TributacaoMunicipalConversao sequence
 * rather than null.
 */
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.TributacoesMunicipais;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace TalriBex.Framework.AppServices.Default
{
    public class TributacaoMunicipalDefaultAppService : ITributacaoMunicipalAppService
    {
        public Task<IEnumerable<TributacaoMunicipalConversao>> ObterListaDeTributacoesMunicipais()
        {
            return Task.FromResult(Enumerable.Empty<TributacaoMunicipalConversao>());
        }
    }
}
