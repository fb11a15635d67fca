/*
 * Checklist item for one constituent that shows its Descricao and a Selecionado flag. It raises
 * AtualizouEvent whenever Selecionado changes after construction. Atualizar sets the flag from
 * whether the constituent's Codigo is among the given DTOs, and the parent list uses this to mark
 * saved selections and to learn of each change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.CalculosPrecoCusto;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace Otus.Modulo.CalculosPrecoCusto.ViewModels
{
    public class ConstituidorDetalheViewModel : BindableBase, IDisposable
    {
        public event EventHandler<ConstituidorDetalheViewModel> AtualizouEvent;

        public ConstituidorDetalheViewModel(IConstituidor constituidor)
        {
            // Selecionado is set before ProjectedAsViewModel subscribes to PropertyChanged, so
            // this initial true raises no AtualizouEvent.
            Selecionado = true;
            Constituidor = constituidor;
            ProjectedAsViewModel();
        }

        public void ProjectedAsViewModel()
        {
            Descricao = Constituidor.Descricao;
            PropertyChanged += OnPropertyChanged;
        }

        public void Atualizar(IEnumerable<ConstituidorDto> dto)
        {
            var constituidores = dto.ToListEmptyWhenNull();
            // Example: with DTO codes {2, 5}, a Constituidor.Codigo of 5 gives true. A Codigo of 3
            // gives false, and because the flag was true this raises AtualizouEvent.
            Selecionado = constituidores.Any(x => x.Codigo == Constituidor.Codigo);
        }

        #region Eventos

        private void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Only Selecionado changes are forwarded. Descricao changes raise PropertyChanged but
            // no AtualizouEvent.
            if (propertyChangedEventArgs.PropertyName == "Selecionado")
            {
                OnAtualizouEvent(this);
            }
        }

        protected virtual void OnAtualizouEvent(ConstituidorDetalheViewModel constituidorViewModel)
        {
            AtualizouEvent?.Invoke(this, constituidorViewModel);
        }

        #endregion

        public void Marcar()
        {
            Selecionado = true;
        }

        public void Desmarcar()
        {
            Selecionado = false;
        }

        public IConstituidor Constituidor { get; set; }

        public string Descricao
        {
            get { return GetProperty(() => Descricao); }
            set { SetProperty(() => Descricao, value); }
        }

        public bool Selecionado
        {
            get { return GetProperty(() => Selecionado); }
            set { SetProperty(() => Selecionado, value); }
        }

        public void Dispose()
        {
        }
    }
}
