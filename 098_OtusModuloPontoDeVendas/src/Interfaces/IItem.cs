/*
 * Contract exposing one read-only Ativo flag, which IItemDocumentoFiscal inherits.
 */
namespace Otus.Modulo.PontoDeVendas.Interfaces
{
    public interface IItem
    {
        bool Ativo { get; }
    }
}
