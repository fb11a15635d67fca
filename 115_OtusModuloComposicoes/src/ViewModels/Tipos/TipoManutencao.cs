/*
 * Base for a maintenance option. Its subclasses set the quantity view model and an optional lot
 * view model over a shared ComposicaoMontagemDto. PreencherDto then turns the user's input into
 * the stock DTO to send.
 */
using System;
using MelriRa.Application.Main.Dto.Entradas.Composicoes;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using DevExpress.Mvvm;

namespace Otus.Modulo.Composicoes.ViewModels.Tipos
{
    public abstract class TipoManutencao : BindableBase, IDisposable
    {
        public ComposicaoMontagemDto Dto { get; private set; }

        public abstract string Descricao { get; }

        public abstract int Codigo { get; }

        public abstract ManutencaoViewModel ViewModel { get; set; }

        /// <summary>
        /// Subclasses assign this only under their role and stock conditions, so it can be null.
        /// </summary>
        public IViewModelDtoBase ViewModelLote
        {
            get { return GetProperty(() => ViewModelLote); }
            set { SetProperty(() => ViewModelLote, value); }
        }
        
        protected TipoManutencao(ComposicaoMontagemDto dto)
        {
            Dto = dto;
        }
        
        public abstract void PreencherDto(ComposicaoMontagemDto montagem);

        public virtual void Dispose()
        {
            // The null check handles options that never created a lot view model.
            ViewModelLote?.Dispose();
        }
    }
}
