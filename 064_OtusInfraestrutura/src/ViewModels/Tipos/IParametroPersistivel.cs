/*
 * Round-trips a parameter's value as a string: ObterValorSerializado produces it and
 * AplicarValorSerializado applies it back.
 */
namespace Otus.Infraestrutura.ViewModels.Tipos
{
    public interface IParametroPersistivel
    {
        string ObterValorSerializado();
        void AplicarValorSerializado(string valor);
    }
}
