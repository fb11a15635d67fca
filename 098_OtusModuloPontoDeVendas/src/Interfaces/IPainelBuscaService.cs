/*
 * Panel list contract that also exposes an IWService through Service.
 */
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace Otus.Modulo.PontoDeVendas.Interfaces
{
    public interface IPainelBuscaService<TItem> : IPainelLista<TItem>
    {
        IWService Service { get; }
    }
}
