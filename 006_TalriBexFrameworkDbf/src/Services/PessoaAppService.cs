/*
 * Loads people through the injected person service, using the relation set supplied at
 * construction, and then projects them into PessoaConversao objects.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Dbf.Framework.Models;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.Pessoas;
using TalriBex.FrameworkDbf.Projections.Pessoas;
using TalriBex.ServiceDbf.Services.Interfaces;

namespace TalriBex.FrameworkDbf.Services
{
    public class PessoaAppService : IPessoaAppService
    {
        private readonly IEnumerable<Relacao> _relacoes;
        private readonly IPessoaService _pessoaService;

        public PessoaAppService(IEnumerable<Relacao> relacoes, IPessoaService pessoaService)
        {
            _relacoes = relacoes;
            _pessoaService = pessoaService;
        }

        public async Task<IEnumerable<PessoaConversao>> ObterListaDePessoas()
        {
            // Projection starts only after the service task completes, so a service failure
            // propagates before any conversion runs.
            var pessoasCompletas = await _pessoaService.ObterListaDePessoas(_relacoes);

            return PessoaProjection.ProjectListModelAsConversao(pessoasCompletas);
        }
    }
}
