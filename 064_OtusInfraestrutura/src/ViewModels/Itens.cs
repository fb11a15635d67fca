/*
 * Keeps a list of view models built from DTOs, along with the selected item, a record count and an
 * edit state, and raises an event for each view model it creates. Adicionar wraps each DTO in a
 * TViewModel through CriarData, appends it, and selects the last item only when nothing is
 * selected. Atualizar either replaces the selected row or adds a new one, depending on whether
 * Estado is Edicao/Listagem or Adicao, and then always returns Estado to listing. The positioning
 * helpers set Selecionado and toggle FocoItemSelecionado, and Data exposes the internal collection
 * read-only.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Helper.Extensions;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.States;

namespace Otus.Infraestrutura.ViewModels
{
    public class Itens<TDto, TViewModel> : BindableBase, IItens, IDisposable
        where TDto : class
        where TViewModel : class, IViewModelBase, new()
    {
        /// <summary>
        /// Backing store for every add, replace and clear; callers only see it through the
        /// read-only Data wrapper.
        /// </summary>
        readonly FastObservableCollection<TViewModel> _data = new FastObservableCollection<TViewModel>();

        public event EventHandler<TViewModel> AdicionouItemEvent;
        public Itens()
        {
            NumeroRegistros = null;
            // Starts in listing state, so an Atualizar before any state change replaces the
            // selected row instead of appending.
            Estado = new StateItem(this);
            Estado.AlterarListagem();
        }

        public void Adicionar<T>(IEnumerable<T> dtos)
        {
            // A null sequence becomes an empty list, so nothing is added and NumeroRegistros
            // becomes 0.
            var todos = dtos.ToListEmptyWhenNull();

            // Elements that are not TDto reach CriarData as null.
            foreach (var dado in todos)
                _data.Add(CriarData(dado as TDto));

            // Counts only this batch: with 20 items already held and 5 added, NumeroRegistros is 5
            // while TotalRegistros is 25.
            NumeroRegistros = todos.Count;

            if (!SelecionadoValido)
                Selecionado = _data.LastOrDefault();
        }

        private TViewModel CriarData(TDto dto)
        {
            // Calls the TViewModel constructor that takes the DTO; the new() constraint only
            // guarantees a parameterless one.
            var data = Activator.CreateInstance(typeof(TViewModel), dto) as TViewModel;
            // The 1-based index is Count + 1 before the add: with 3 items held, the new view model
            // gets 4.
            data.To<IViewModelIndice>()?.SetarIndice(_data.Count + 1);

            data?.ProjectedAsListaViewModel();

            // The event fires before the view model is placed in _data.
            OnAdicionouItemEvent(data);
            return data;
        }

        /// <summary>
        /// Each access creates a new wrapper over the same live collection.
        /// </summary>
        public ReadOnlyObservableCollection<TViewModel> Data => new ReadOnlyObservableCollection<TViewModel>(_data);
        public TViewModel Selecionado { get => GetProperty(() => Selecionado); set => SetProperty(() => Selecionado, value); }
        public bool FocoItemSelecionado { get => GetProperty(() => FocoItemSelecionado); set => SetProperty(() => FocoItemSelecionado, value); }

        public bool SelecionadoValido => Selecionado != null;
        public StateItem Estado { get; protected set; }

        public long? NumeroRegistros
        {
            get => GetProperty(() => NumeroRegistros);
            set => SetProperty(() => NumeroRegistros, value);
        }

        public long TotalRegistros => Data.Count;

        public void SetarEstado(StateItem stateItem) => Estado = stateItem;

        public virtual void Limpar()
        {
            _data.Clear();
            // Cleared lists report -1, the constructor leaves null, and an empty Adicionar gives
            // 0.
            NumeroRegistros = -1;
        }

        public void PosicionarPrimeiroRegistro()
        {
            Selecionado = Data.FirstOrDefault();
            // Toggling rather than setting guarantees a change notification on every call with a
            // non-empty list.
            if (Data.Any())
                FocoItemSelecionado = !FocoItemSelecionado;
        }

        public void Atualizar(TDto dto)
        {
            if(dto == null) return;

            // In edit or listing state, the row at the selected position is replaced by a view
            // model built from dto.
            if (Estado is Edicao || Estado is Listagem)
            {
                var indice = _data.IndexOf(Selecionado);
                _data[indice] = CriarData(dto);
                
                if (!SelecionadoValido)
                    Selecionado = _data[indice];
            }

            if (Estado is Adicao)
            {
                // In add state, the DTO goes through the overridable AtualizarDto, the count
                // becomes 1 and the first row is selected.
                AtualizarDto(dto);
                NumeroRegistros = 1;
                PosicionarPrimeiroRegistro();
            }
            Estado.AlterarListagem();
        }

        protected virtual void AtualizarDto(TDto dto)
        {
            Adicionar(new List<TDto> { dto });
        }

        public TDto ObterDtoItemSelecionado()
        {
            // Returns null when the selection is not a ViewModelDtoBase<TDto>.
            if (SelecionadoValido)
                return (Selecionado as ViewModelDtoBase<TDto>)?.Dto;

            return null;
        }

        /// <summary>
        /// Only items implementing IViewModelSelecao whose own Selecionado flag is true are
        /// returned.
        /// </summary>
        public IEnumerable<TDto> ObterDtoItensSelecionados() => Data.OfType<IViewModelSelecao>().ToList().Where(x => x.Selecionado).Select(i => (i as ViewModelDtoBase<TDto>).Dto).ToList();
        /// <summary>
        /// Items that do not implement IViewModelSelecao are left out.
        /// </summary>
        public IEnumerable<TDto> ObterDtos() => Data.OfType<IViewModelSelecao>().ToList().Select(i => (i as ViewModelDtoBase<TDto>).Dto).ToList();

        public virtual void Posicionar(Expression<Func<TViewModel, bool>> predicate)
        {
            // The expression is compiled again on every call.
            Selecionado = Data.FirstOrDefault(predicate.Compile());
            if (Data.Any())
                FocoItemSelecionado = !FocoItemSelecionado;
        }

        public virtual void Dispose()
        {
            _data.Clear();
        }

        protected virtual void OnAdicionouItemEvent(TViewModel e)
        {
            AdicionouItemEvent?.Invoke(this, e);
        }
    }
}
