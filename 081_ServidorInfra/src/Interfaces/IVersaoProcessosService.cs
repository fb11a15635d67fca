/*
 * Declares a single parameterless method that starts a verification process and returns nothing.
 */
namespace Servidor.Infra.Interfaces
{
    public interface IVersaoProcessosService
    {
        void IniciarVerificacaoVersaoProcessos();
    }
}
