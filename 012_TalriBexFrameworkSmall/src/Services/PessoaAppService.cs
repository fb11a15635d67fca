/*
 * Application service that loads people through the person service and hands the result to the
 * person projection for conversion.
 */
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.Pessoas;
using TalriBex.FrameworkSmall.Projections.Pessoas;
using TalriBex.IxdeTor.Objects;
using TalriBex.IxdeTor.Services.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.FrameworkSmall.Services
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
            // The projection runs only after the awaited load completes, and its result is
            // returned as is.
            var listaDePessoas = await _pessoaService.ObterListaDePessoas();

            return listaDePessoas.ProjectListModelAsConversao();
        }
    }
}
