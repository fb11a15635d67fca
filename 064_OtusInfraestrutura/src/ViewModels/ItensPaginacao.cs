/*
 * Extends the item list with page-by-page loading. A page DTO numbered 1 clears the list and
 * selects the first row, while later pages append and keep the prior selection. ScrollChanged,
 * bound through ScrollChangedCommand, notices when the view is scrolled to the bottom. If the last
 * page came back full, it advances Pagina and raises FinalPaginaEvent, so a listener can fetch
 * that page and pass it to Adicionar(IPaginaDto).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Controls;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Infraestrutura.ViewModels
{
    public class ItensPaginacao<TDto, TViewModel> : Itens<TDto, TViewModel>, IItensPaginacao
        where TDto : class
        where TViewModel : class, IViewModelBase, new()
    {
        public event EventHandler<short> FinalPaginaEvent;
        public event EventHandler PreencheuPrimeiraPaginaEvent;
        public ItensPaginacao(short registrosPorPagina)
        {
            RegistrosPorPagina = registrosPorPagina;
            ScrollChangedCommand = new DelegateCommand<object>(ScrollChanged, true);
        }

        public void Adicionar(IPaginaDto dto)
        {
            // Page 1 always clears, even when empty; an empty later page returns without touching
            // Pagina or the selection.
            if (dto.Pagina == 1)
                Limpar();
            else if (!dto.Lista.Any())
                return;

            // Saved because later pages must keep the row the user had selected.
            var ultimo = Selecionado;
            Adicionar(dto.Lista.Cast<TDto>());
            Pagina = dto.Pagina;

            if (Pagina == 1)
            {
                PosicionarPrimeiroRegistro();
                OnPreencheuPrimeiraPaginaEvent();
            } else
                Selecionado = ultimo;
        }

        public void ScrollChanged(object obj)
        {
            var e = obj as ScrollChangedEventArgs;
            // Only downward scrolling counts.
            if (e == null || !(e.VerticalChange > 0)) return;
            // At the bottom when offset plus viewport height equals extent height, within 1 unit.
            if (Math.Abs(e.VerticalOffset + e.ViewportHeight - e.ExtentHeight) > 1) return;
            // With 20 per page on page 2, fewer than 40 loaded means the last page was partial, so
            // no request; with 40 loaded, Pagina becomes 3.
            if (TotalRegistros < RegistrosPorPagina * Pagina)
                return;

            // Advanced before the data arrives; Adicionar later sets Pagina from the received DTO.
            Pagina += 1;
            OnFinalPaginaEvent(Pagina);
        }

        public override void Limpar()
        {
            base.Limpar();
            Pagina = 1;
        }

        protected override void AtualizarDto(TDto dto)
        {
            // In add state the new item replaces the whole list instead of being appended.
            Limpar();
            Adicionar(new List<TDto> {dto});
        }

        public short Pagina { get; protected set; } = 1;

        protected virtual void OnFinalPaginaEvent(short pagina)
        {
            FinalPaginaEvent?.Invoke(this, pagina);
        }

        public DelegateCommand<object> ScrollChangedCommand { get; set; }
        public short RegistrosPorPagina { get; protected set; }

        public override void Dispose()
        {
            base.Dispose();
            ScrollChangedCommand = null;
        }

        protected virtual void OnPreencheuPrimeiraPaginaEvent()
        {
            PreencheuPrimeiraPaginaEvent?.Invoke(this, EventArgs.Empty);
        }
    }
}
