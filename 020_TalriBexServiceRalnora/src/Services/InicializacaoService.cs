/*
 * Runs the startup SQL for a system type. InfraLerAtualizacao supplies the statements for the
 * "Iniciar" stage, and each one is awaited before the next starts, so a failing statement stops
 * the rest.
 */
using TalriBex.Dapper.Framework.Context.Firebird;
using TalriBex.Infra;
using TalriBex.ServiceRalnora.Services.Interfaces;
using System.Threading.Tasks;

namespace TalriBex.ServiceRalnora.Services
{
    public class InicializacaoService : IInicializacaoService
    {
        private readonly FirebirdContext _firebirdContext;
        public InicializacaoService (FirebirdContext firebirdContext)
            => _firebirdContext = firebirdContext;

        public async Task ExecutarScriptInicializacao(string tipoSistema)
        {
            var sqls = InfraLerAtualizacao.ObteSqlsAtualizacao(tipoSistema, "Iniciar");

            foreach (var v in sqls)
            {
                await _firebirdContext.ExecuteAsync(v);
            }
        }
    }
}
