/*
 * Minimal contract exposing a read-only Titulo string; IItemMenuRibbon extends it.
 */
namespace Otus.Modulo.PontoDeVendas.Interfaces
{
    public interface ITitulo
    {
        string Titulo { get; }
    }
}
