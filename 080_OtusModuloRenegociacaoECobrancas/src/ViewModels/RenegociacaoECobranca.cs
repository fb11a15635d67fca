/*
 * Empty type that serves as the ficha's entity type argument.
 */
namespace Otus.Modulo.RenegociacaoECobrancas.ViewModels
{
    public class RenegociacaoECobranca
    {
    }
}
