/*
 * Loads people from the person service and returns them projected into PessoaConversao models,
 * leaving out any whose conversion failed.
 */
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.Pessoas;
using TalriBex.FrameworkSic.Projections;
using TalriBex.ServicesSic.Services.Interfaces;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace TalriBex.FrameworkSic.Services
{
    public class PessoaAppService : IPessoaAppService
    {
        private readonly IPessoaService _pessoaService;

        public PessoaAppService(IPessoaService pessoaService)
        {
            _pessoaService = pessoaService;
        }

        /// <summary>
        /// Get List of persons
        /// </summary>
        /// <returns></returns>
        public async Task<IEnumerable<PessoaConversao>> ObterListaDePessoas()
        {
            // The await completes before the projection starts. ProjectListModelAsConversao
            // materializes the list, so any conversion errors are logged during this call.
            var pessoas = await _pessoaService.ObterPessoas();

            return pessoas.ProjectListModelAsConversao();
        }
    }
}
