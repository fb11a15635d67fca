/*
 * Loads people through IPessoaService and maps them to PessoaConversao objects with
 * PessoaProjection.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.Pessoas;
using TalriBex.FrameworkNordetra.Projections.Pessoas;
using TalriBex.ServiceNordetra.Services.Interfaces;

namespace TalriBex.FrameworkNordetra.Services
{
    public class PessoaAppService : IPessoaAppService
    {
        private readonly IPessoaService _pessoaService;

        public PessoaAppService(IPessoaService pessoaService)
        {
            _pessoaService = pessoaService;
        }

        /// <summary>
        /// IPessoaService is a container-wide singleton, so this call goes through the same
        /// PessoaService instance that PagamentoRecebimentoAppService uses. The projected sequence
        /// is returned unchanged.
        /// </summary>
        public async Task<IEnumerable<PessoaConversao>> ObterListaDePessoas()
        {
            var pessoas = await _pessoaService.ObterListaDePessoas();
            
            var conversoes = PessoaProjection.ProjectListModelAsConversao(pessoas);

            return conversoes;
        }
    }
}
