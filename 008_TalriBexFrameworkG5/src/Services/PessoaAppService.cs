/*
 * Loads person records from the person service and returns them converted by PessoaProjection. The
 * only state held is the injected service, so each call fetches again.
 */
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.Pessoas;
using TalriBex.FrameworkG5.Projections.Pessoas;
using TalriBex.ServiceG5.Services.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.FrameworkG5.Services
{
    public class PessoaAppService : IPessoaAppService
    {
        private readonly IPessoaService _pessoaService;

        public PessoaAppService(IPessoaService pessoaService)
        {
            _pessoaService = pessoaService;
        }

        /// <summary>
        /// The fetch is awaited before projecting, so any failure in the service surfaces from this
        /// task.
        /// </summary>
        public async Task<IEnumerable<PessoaConversao>> ObterListaDePessoas()
        {
            var pessoas = await _pessoaService.ObterListaDePessoas();

            return PessoaProjection.ProjectListModelAsConversao(pessoas);
        }
    }
}
