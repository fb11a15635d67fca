/*
 * Declares two synchronous calls, PararConversao and FinalizarConversao, each taking a tipoSistema
 * string.
 */
namespace TalriBex.Framework.Services.Interfaces
{
    public interface IMontarFinalizacaoService
    {
        void PararConversao(string tipoSistema);

        void FinalizarConversao(string tipoSistema);
    }
}
