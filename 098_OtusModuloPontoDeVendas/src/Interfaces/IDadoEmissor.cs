/*
 * Contract for an emitter data item that exposes a single read-only Informacao string.
 */
namespace Otus.Modulo.PontoDeVendas.Interfaces
{
    public interface IDadoEmissor
    {
        string Informacao { get; }
    }
}
