/*
 * Returns the person service's list passed through the projection into the conversion model.
 */
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.Pessoas;
using TalriBex.FrameworkRalnora.Projections.Pessoas;
using TalriBex.ServiceRalnora.Services.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.FrameworkRalnora.Services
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
            // The service call is awaited first. The projection then runs on the finished list,
            // with no filtering or other step in between.
            return PessoaProjection.ProjectListModelAsConversao(await _pessoaService.ObterListaDePessoas());
        }
    }
}
