/*
 * Produces the converted person list. Custom field definitions are read from the configuration
 * service first and passed to the person service, and PessoaProjection maps the result.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.Pessoas;
using TalriBex.ServiceAdmG4.Services.Interfaces;
using TalriBex.FrameworkAdmG4.Projections.Pessoas;

namespace TalriBex.FrameworkAdmG4.Services
{
    public class PessoaAppService : IPessoaAppService
    {
        private readonly IPessoaService _pessoaService;
        private readonly IConfiguracaoService _configuracaoService;

        public PessoaAppService(IPessoaService pessoaService, IConfiguracaoService configuracaoService)
        {
            _pessoaService = pessoaService;
            _configuracaoService = configuracaoService;
        }

        public async Task<IEnumerable<PessoaConversao>> ObterListaDePessoas()
        {
            var camposPersonalizados = await _configuracaoService.ObterListaCamposPersonalizados();
            // This call depends on camposPersonalizados, so the configuration call must finish
            // first. The two awaits run in sequence.
            var pessoas = await _pessoaService.ObterListaDePessoas(camposPersonalizados);
            return PessoaProjection.ProjectListModelAsConversao(pessoas);
        }
    }
}
