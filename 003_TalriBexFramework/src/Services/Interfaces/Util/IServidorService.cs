/*
 * Exposes one synchronous check, VerificarPodeInicializarConversao, which returns no value.
 */
namespace TalriBex.Framework.Services.Interfaces.Util
{
    public interface IServidorService
    {
        void VerificarPodeInicializarConversao();
    }
}
