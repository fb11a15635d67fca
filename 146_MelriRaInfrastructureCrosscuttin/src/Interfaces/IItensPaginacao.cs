/*
 * Extends the item list with paging: a page size, adding one IPaginaDto, and events for the end of
 * a page and for filling the first page.
 */
namespace MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces
{
    using System;
    using Crosscutting.Interfaces;

    public interface IItensPaginacao : IItens
    {
        event EventHandler<short> FinalPaginaEvent;
        event EventHandler PreencheuPrimeiraPaginaEvent;
        short RegistrosPorPagina { get; }
        void Adicionar(IPaginaDto dto);
    }
}
