/*
 * ExecutarScriptFinalizacao performs no work for any tipoSistema value and returns
 * Task.CompletedTask, so awaiting it finishes at once.
 */
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;

namespace TalriBex.Framework.AppServices.Default
{
    public class FinalizacaoDefaultAppService : IFinalizacaoAppService
    {
        public Task ExecutarScriptFinalizacao(string tipoSistema)
        {
            return Task.CompletedTask;
        }
    }
}
