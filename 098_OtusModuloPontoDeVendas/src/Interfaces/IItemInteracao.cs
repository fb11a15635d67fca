/*
 * Single-method contract with Limpar; IQuebraContinuidadeEncerrante builds on it.
 */
namespace Otus.Modulo.PontoDeVendas.Interfaces
{
    public interface IItemInteracao
    {
        void Limpar();
    }
}
