/*
 * Single-method contract whose ResetToDefault takes no arguments and returns nothing.
 */
namespace Otus.Modulo.PontoDeVendas.Interfaces
{
    public interface IPainelObservacao
    {
        void ResetToDefault();
    }
}
