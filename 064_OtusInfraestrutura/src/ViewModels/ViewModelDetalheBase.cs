/*
 * Base for editing a list of detail DTOs, switching between a list view and a record view through
 * IsLista. Adicionar and Atualizar open a record view model, and Gravar inserts it back into the
 * list at the remembered position, then rebuilds the DTO list from every list item. Cancelar puts
 * an item that was being edited back, and Remover deletes an item directly. The DTO list passed in
 * is the shared state: it is cleared and refilled in place, never replaced. Every action toggles
 * IsLista instead of setting it, so opening and closing calls must alternate.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Attributes;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Views;

namespace Otus.Infraestrutura.ViewModels
{
    /// <summary>
    /// Classe abstrata base para construção de ViewModels de detalhe.
    /// A classe guarda uma lista de Dto do tipo TDto e alterna entre a lista de detalhes e a ficha de edição
    /// de um detalhe, mantendo a lista de Dto atualizada.
    /// </summary>
    /// <typeparam name="TDto">Tipo da classe que esta ViewModel representará.</typeparam>
    /// <typeparam name="TListaViewModel">Tipo da classe que será da Lista de detalhe que pode conter várias ViewModel do tipo detalhes.</typeparam>
    /// <typeparam name="TFichaViewModel">Tipo da classe que será da Ficha de detalhe que pode conter as propriedades para um detalhe.</typeparam>

    public abstract class ViewModelDetalheBase<TDto, TListaViewModel, TFichaViewModel>: ViewModelDtoBase<List<TDto>>
       where TListaViewModel : ListaDetalheManutencaoBase<TDto, TFichaViewModel>
        where TFichaViewModel : FichaManutencaoDetalheBase<TDto>
        where TDto : class
    {
        /// <summary>
        /// _edicao holds the copy of the item under edit so Cancelar can restore it; it is null
        /// while adding. _indice is the position where Gravar or Cancelar inserts.
        /// </summary>
        private TDto _edicao;
        private int _indice;

        /// <summary>
        /// Supplies the Pendencies list reported by this view model.
        /// </summary>
        protected readonly ValidacaoLista ValidacaoLista = new ValidacaoLista();

        protected ViewModelDetalheBase(List<TDto> dto) : base(dto)
        {
            // Starts in list mode. IsLista carries a Range attribute that admits only true.
            IsLista = true;
            AdicionarCommand = new DelegateCommand(Adicionar,PodeAdicionar);
            AtualizarCommand = new DelegateCommand<object>(Atualizar,PodeAtualizar);
            GravarCommand = new DelegateCommand(Gravar, PodeGravar);
            CancelarCommand = new DelegateCommand(Cancelar);
            RemoverCommand = new DelegateCommand<object>(Remover, PodeRemover);
        }

		#region Métodos Publicos

        public override void ProjectedAsViewModel()
        {
            // TListaViewModel needs a public constructor that takes the List<TDto>; Activator
            // throws if none matches.
            ListaDetalheViewModel = Activator.CreateInstance(typeof(TListaViewModel), Dto) as TListaViewModel;
            ListaDetalheViewModel.ProjectedAsViewModel();
            RaisePropertyChanged(() => ListaDetalheViewModel);
        }
		#endregion

        #region Propriedades
        [Range(typeof(bool), "true", "true")]
        public bool IsLista
        {
            get { return GetProperty(() => IsLista); }
            set { SetProperty(() => IsLista, value); }
        }

        [Valid]
        public TListaViewModel ListaDetalheViewModel
        {
            get { return GetProperty(() => ListaDetalheViewModel); }
            set { SetProperty(() => ListaDetalheViewModel, value); }
        }
        public TFichaViewModel FichaDetalheViewModel { get; protected set; }

        public ICommand AdicionarCommand { get; set; }
        public ICommand AtualizarCommand { get; set; }
        public ICommand CancelarCommand { get; set; }
        public ICommand GravarCommand { get; set; }
        public ICommand RemoverCommand { get; set; }

        #region Sobrescrita de ViewModelValidationBase
        public override string[] Pendencies
        {
            get { return ValidacaoLista.Pendencias.ToArray<string>(); }
        }
        #endregion
        #endregion

        #region Métodos

        #region Adicionar

        protected virtual bool PodeAdicionar()
        {
            return true;
        }

        /// <summary>
        /// Opens a blank record from CriarDto and takes the insert position from the list's Numero.
        /// </summary>
        protected virtual void Adicionar()
        {
            IsLista = !IsLista;
            FichaDetalheViewModel = Instanciar(CriarDto());
            AtualizarIndice();
        }

        protected virtual void Adicionar(TDto dto)
        {
            IsLista = !IsLista;
            FichaDetalheViewModel = Instanciar(dto);
            AtualizarIndice();
        }

        protected void AtualizarIndice()
        {
            _indice = ListaDetalheViewModel.Numero;
        }

        /// <summary>
        /// There is no new() constraint, so a TDto without a public parameterless constructor fails
        /// only at run time, inside Activator.
        /// </summary>
        protected virtual TDto CriarDto()
        {
            return (TDto)Activator.CreateInstance(typeof(TDto));
        }

        protected virtual TFichaViewModel Instanciar(TDto dto)
        {
            // The record view model is also built by reflection with the DTO as its only argument,
            // and it is projected at once.
            var fVm = Activator.CreateInstance(typeof(TFichaViewModel), dto) as TFichaViewModel;
            fVm.ProjectedAsViewModel();
            return fVm;
        }
        #endregion

        #region Atualizar

        protected virtual bool PodeAtualizar(object item)
        {
            return item is TFichaViewModel;
        }

        /// <summary>
        /// Editing takes the item out of the list view. A fresh DTO is filled from it through
        /// AtualizarDto, its position is kept, and the record is built over that copy. The DTO list
        /// stays unchanged until Gravar.
        /// </summary>
        protected virtual void Atualizar(object item)
        {
            var fVm = item as TFichaViewModel;
            if (fVm == null)
                return;

            IsLista = !IsLista;
            _edicao = CriarDto();
            fVm.AtualizarDto(ref _edicao);
            // The index is read before Remover, while the item is still in the list.
            _indice = ListaDetalheViewModel.Indice(fVm);
            ListaDetalheViewModel.Remover(fVm);
            FichaDetalheViewModel = this.Instanciar(_edicao);
        }
        #endregion

        #region Gravar

        protected virtual bool PodeGravar()
        {
            // Validity comes from the open record; with no record open, saving is disabled.
            return FichaDetalheViewModel != null && FichaDetalheViewModel.Valido;
        }

        /// <summary>
        /// After the insert, the DTO list is rebuilt from scratch: each list item writes into a new
        /// DTO through AtualizarDto, in list order.
        /// </summary>
        protected virtual void Gravar()
        {
            ListaDetalheViewModel.Inserir(FichaDetalheViewModel, _indice);
            Dto.Clear();
            foreach (var vm in ListaDetalheViewModel.Itens)
            {
                var dto = CriarDto();
                vm.AtualizarDto(ref dto);
                Dto.Add(dto);
            }

            IsLista = !IsLista;
            // Clearing _edicao ends the edit, so a later Cancelar does not reinsert the old copy.
            _edicao = null;
        }

        #endregion

        #region Cancelar

        protected virtual void Cancelar()
        {
            // When editing, a record rebuilt from the saved copy goes back at its old position;
            // when adding, nothing is inserted. The DTO list needs no change because Atualizar
            // removed the item only from the list view.
            FichaDetalheViewModel = null;
            if (_edicao != null)
                ListaDetalheViewModel.Inserir(Instanciar(_edicao), _indice);
            
            _edicao = null;
            IsLista = !IsLista;
        }
        #endregion

        #region Remover

        protected virtual bool PodeRemover(object item)
        {
            return item is TFichaViewModel;
        }

        /// <summary>
        /// Deletes without opening a record. Unlike Gravar, it refills the DTO list with each
        /// remaining item's own Dto instance and then re-raises Valido.
        /// </summary>
        protected virtual void Remover(object item)
        {
            var fVm = item as TFichaViewModel;
            if (fVm == null)
                return;

            ListaDetalheViewModel.Remover(fVm);
            Dto.Clear();
            Dto.AddRange(ListaDetalheViewModel.Itens.Select(x => x.Dto));
            RaisePropertyChanged(() => ListaDetalheViewModel);
            RaisePropertyChanged(() => Valido);
        }

        #endregion
        #endregion
    }
}
