/*
 * Contract with a single parameterless Limpar method and no return value.
 */
namespace Otus.Modulo.PontoDeVendas.Interfaces
{
    public interface IInformacao
    {
        void Limpar();
    }
}
