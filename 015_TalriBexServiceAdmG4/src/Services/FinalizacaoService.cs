/*
 * Runs each SQL statement that InfraLerAtualizacao returns for the given system under the
 * "Finalizar" execution order. Each statement is awaited before the next one starts, so an
 * exception stops the ones that remain.
 */
using System;
using System.Threading.Tasks;
using TalriBex.Dapper.Framework.Context.Firebird;
using TalriBex.ServiceAdmG4.Services.Interfaces;
using TalriBex.Infra;

namespace TalriBex.ServiceAdmG4.Services
{
    public class FinalizacaoService : IFinalizacaoService
    {
        private readonly FirebirdContext _firebirdContext;

        public FinalizacaoService(FirebirdContext firebirdContext)
        {
            _firebirdContext = firebirdContext;
        }

        public async Task ExecutarScriptFinalizacao(string tipoSistema)
        {
            var query = InfraLerAtualizacao.ObteSqlsAtualizacao(sistema: tipoSistema, ordemExecucao: "Finalizar");
            foreach (var sql in query)
            {
                await _firebirdContext.ExecuteAsync(sql);
            }
        }
    }
}
