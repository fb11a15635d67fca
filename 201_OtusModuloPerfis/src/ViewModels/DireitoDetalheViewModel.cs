/*
 * Wraps one DireitoDto as a selectable item. Selecionado starts true and Descricao is copied from
 * the DTO. After Atualizar matches Selecionado against a DTO set by Codigo, the item listens to
 * its own PropertyChanged. From then on it raises AtualizouEvent whenever Selecionado changes,
 * whether through Marcar, Desmarcar or a binding, so that the parent list hears about it. Dispose
 * detaches that listener.
 */
namespace Otus.Modulo.Perfis.ViewModels
{
    #region using

    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros;
    using DevExpress.Mvvm;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Interfaces;
    using System;

    #endregion

    public class DireitoDetalheViewModel : BindableBase, IDisposable
    {
        public event EventHandler<DireitoDetalheViewModel> AtualizouEvent;

        public DireitoDetalheViewModel(DireitoDto dto)
        {
            Selecionado = true;
            Visivel = true;
            Dto = dto;
            ProjectedAsViewModel();
        }


        public bool Selecionado
        {
            get { return GetProperty(() => Selecionado); }
            set { SetProperty(() => Selecionado, value); }
        }

        public bool Visivel
        {
            get { return GetProperty(() => Visivel); }
            set { SetProperty(() => Visivel, value); }
        }

        public string Descricao
        {
            get { return GetProperty(() => Descricao); }
            protected set { SetProperty(() => Descricao, value); }
        }

        public DireitoDto Dto { get; protected set; }

        public ICor Cor { get; protected set; }

        public void ProjectedAsViewModel()
        {
            Descricao = Dto.Descricao;
        }

        /// <summary>
        /// Selecionado becomes true only if some DTO in the list has this item's Codigo. The
        /// handler is attached after that assignment, so the first sync raises no AtualizouEvent.
        /// </summary>
        public void Atualizar(IEnumerable<DireitoDto> dto)
        {
            var list = dto.ToListEmptyWhenNull();

            Selecionado = list.Any(x => x.Codigo == Dto.Codigo);

            PropertyChanged += OnPropertyChanged;
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Only a Selecionado change is forwarded; changes to Visivel or Descricao raise
            // PropertyChanged but not AtualizouEvent.
            if (propertyChangedEventArgs.PropertyName == "Selecionado")
            {
                OnAtualizouEvent(this);
            }
        }

        protected virtual void OnAtualizouEvent(DireitoDetalheViewModel direitoDetalheViewModel)
        {
            // The event carries this item both as sender and as argument.
            if (AtualizouEvent != null)
                AtualizouEvent(this, direitoDetalheViewModel);
        }

        public void Marcar()
        {
            Selecionado = true;
        }

        public void Desmarcar()
        {
            Selecionado = false;
        }

        #region Implementation of IDisposable

        public void Dispose()
        {
            PropertyChanged -= OnPropertyChanged;
        }

        #endregion
    }
}
