/*
 * Generic contract exposing a ListaCabecalho of TItem as Lista.
 */
using Otus.Modulo.PontoDeVendas.ViewModels.Paineis;

namespace Otus.Modulo.PontoDeVendas.Interfaces
{
    public interface IPainelLista<TItem>
    {
        ListaCabecalho<TItem> Lista { get; }
    }
}
