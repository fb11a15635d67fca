/*
 * Serves the state tax rules injected at construction as conversion objects. Each call reprojects
 * the same instances, resetting their Ids to 1, 2, 3 and so on in input order.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.TributacoesEstaduais;
using TalriBex.FrameworkDbf.Objects.TribuacaoEstadual;
using TalriBex.FrameworkDbf.Projections.TributacoesEstaduais;

namespace TalriBex.FrameworkDbf.Services
{
    public class TributacaoEstadualAppService : ITributacaoEstadualAppService
    {
        private readonly IEnumerable<TributacaoEstadual> _tributacoesEstaduais;

        public TributacaoEstadualAppService(IEnumerable<TributacaoEstadual> tributacoesEstaduais)
        {
            _tributacoesEstaduais = tributacoesEstaduais;
        }

        public async Task<IEnumerable<TributacaoEstadualConversao>> ObterListaDeTributacoesEstaduais()
        {
            // The projection runs synchronously, and Task.FromResult only wraps its already
            // materialized list.
            return await Task.FromResult(TributacaoEstadualProjection.ProjectListModelAsConversao(_tributacoesEstaduais));
        }
    }
}
