/*
 * ExecutarScriptInicializacao does nothing for any tipoSistema value, including null, and returns
 * Task.CompletedTask so awaiting it ends immediately.
 */
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;

namespace TalriBex.Framework.AppServices.Default
{
    public class InicializacaoDefaultAppService : IInicializacaoAppService
    {
        public Task ExecutarScriptInicializacao(string tipoSistema)
        {
            return Task.CompletedTask;
        }
    }
}
