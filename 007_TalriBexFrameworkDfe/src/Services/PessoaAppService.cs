/*
 * Fetches every person from the person service and projects the returned models into conversion
 * objects in a single pass, with no state beyond the injected service.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.Pessoas;
using TalriBex.FrameworkDfe.Projections.Pessoas;
using TalriBex.ServiceDfe.Services.Interfaces;

namespace TalriBex.FrameworkDfe.Services
{
    public class PessoaAppService : IPessoaAppService
    {
        private readonly IPessoaService _pessoaService;

        public PessoaAppService(IPessoaService pessoaService)
        {
            _pessoaService = pessoaService;
        }

        public async Task<IEnumerable<PessoaConversao>> ObterListaDePessoas()
        {
            var pessoas = await _pessoaService.ObterListaDePessoas();

            return PessoaProjection.ProjectListModelAsConversao(pessoas);
        }
    }
}
