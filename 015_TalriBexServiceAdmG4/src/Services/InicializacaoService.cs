/*
 * Executes the startup SQL for a system: InfraLerAtualizacao supplies the statements for
 * tipoSistema under execution order "Iniciar". Each one is awaited in turn, so an exception leaves
 * the later statements unrun.
 */
using System.Threading.Tasks;
using TalriBex.Dapper.Framework.Context.Firebird;
using TalriBex.Infra;
using TalriBex.ServiceAdmG4.Services.Interfaces;

namespace TalriBex.ServiceAdmG4.Services
{
    public class InicializacaoService : IInicializacaoService
    {
        private readonly FirebirdContext _firebirdContext;

        public InicializacaoService(FirebirdContext firebirdContext)
        {
            _firebirdContext = firebirdContext;
        }

        public async Task ExecutarScriptInicializacao(string tipoSistema)
        {
            var query = InfraLerAtualizacao.ObteSqlsAtualizacao(sistema: tipoSistema, ordemExecucao: "Iniciar");
            foreach (var sql in query)
            {
                await _firebirdContext.ExecuteAsync(sql);
            }
        }
    }
}
