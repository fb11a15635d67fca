/*
 * Runs the startup SQL scripts for a given system type against Firebird.
 */
using System.Threading.Tasks;
using TalriBex.Dapper.Framework.Context.Firebird;
using TalriBex.Infra;
using TalriBex.ServicesNorronor.Services.Interfaces;

namespace TalriBex.ServicesNorronor.Services
{
    public class InicializacaoService : IInicializacaoService
    {
        private readonly FirebirdContext _firebirdContext;

        public InicializacaoService(FirebirdContext firebirdContext) => _firebirdContext = firebirdContext;

        public async Task ExecutarScriptInicializacao(string tipoSistema)
        {
            var scripts = InfraLerAtualizacao.ObteSqlsAtualizacao(tipoSistema, "Iniciar");
            // Scripts run one at a time in the order returned. If one throws, the remaining
            // scripts are not executed.
            foreach (var script in scripts)
                await _firebirdContext.ExecuteAsync(script);
        }
    }
}
