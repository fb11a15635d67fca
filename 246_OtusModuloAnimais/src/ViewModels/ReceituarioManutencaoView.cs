/*
 * Provides list and tab-level view models for an animal's printed documents and its prescriptions,
 * as two parallel pairs. Each tab view model takes the AnimalDto and passes its collection to the
 * base. On projection it creates the list through Activator, hands it the animal and projects it,
 * and the list then gives the animal to every item and projects each. Instanciar builds a single
 * detail view model with the animal attached, and AtualizarDto writes the edited collection back
 * into the AnimalDto.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Otus.Infraestrutura.ViewModels;
using MelriRa.Application.Main.Dto.Cadastros.Animais;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Module;

namespace Otus.Modulo.Animais.ViewModels
{
    /// <summary>
    /// Lists printed documents, each edited by an ImpressoFichaManutencaoViewModel.
    /// </summary>
    public class ImpressoListaManutencaoViewModel : ListaDetalheManutencaoBase<ImpressoAtestadoDto, ImpressoFichaManutencaoViewModel>
    {
        private AnimalDto _animalDto;

        public ImpressoListaManutencaoViewModel(IEnumerable<ImpressoAtestadoDto> dtos)
            : base(dtos)
        {
        }

        /// <summary>
        /// Must be called before ProjectedAsViewModel, or the items receive a null animal.
        /// </summary>
        public void SetarAnimal(AnimalDto animalDto)
        {
            _animalDto = animalDto;
        }

        /// <summary>
        /// The base projection runs first so Itens is filled; each item then gets the animal before
        /// it is projected.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            base.ProjectedAsViewModel();
            foreach (var item in Itens)
            {
                item.SetarAnimal(_animalDto);
                item.ProjectedAsViewModel();
            }
        }
    }

    /// <summary>
    /// The prescription counterpart of the list above, where items need the animal for printing.
    /// </summary>
    public class ReceituarioListaManutencaoViewModel : ListaDetalheManutencaoBase<ReceituarioDto, ReceituarioFichaManutencaoViewModel>
    {
        private AnimalDto _animalDto;

        public ReceituarioListaManutencaoViewModel(IEnumerable<ReceituarioDto> dtos)
            : base(dtos)
        {
        }

        public void SetarAnimal(AnimalDto animalDto)
        {
            _animalDto = animalDto;
        }

        /// <summary>
        /// Same order as the document list: base projection, then the animal, then per-item
        /// projection.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            base.ProjectedAsViewModel();
            foreach (var item in Itens)
            {
                item.SetarAnimal(_animalDto);
                item.ProjectedAsViewModel();
            }
        }
    }

    public class ImpressoViewModel : ViewModelDetalheBase<ImpressoAtestadoDto, ImpressoListaManutencaoViewModel, ImpressoFichaManutencaoViewModel>
    {
        private readonly AnimalDto _animalDto;

        /// <summary>
        /// The base receives a ToList copy of Impressos, and a null animalDto throws here.
        /// </summary>
        public ImpressoViewModel(AnimalDto animalDto)
            : base(animalDto.Impressos.ToList())
        {
            _animalDto = animalDto;
        }

        /// <summary>
        /// The item is projected right away, with the animal passed to its constructor.
        /// </summary>
        protected override ImpressoFichaManutencaoViewModel Instanciar(ImpressoAtestadoDto dto)
        {
            var viewModel = new ImpressoFichaManutencaoViewModel(dto, _animalDto);
            viewModel.ProjectedAsViewModel();

            return viewModel;
        }

        public override void ProjectedAsViewModel()
        {
            // Activator calls the list constructor that takes the DTO collection, and the animal
            // must be set before projecting.
            ListaDetalheViewModel = Activator.CreateInstance(typeof (ImpressoListaManutencaoViewModel), Dto) as ImpressoListaManutencaoViewModel;
            ListaDetalheViewModel.SetarAnimal(_animalDto);
            ListaDetalheViewModel.ProjectedAsViewModel();
            // Raised explicitly so the view rebinds to the newly created list.
            RaisePropertyChanged(() => ListaDetalheViewModel);
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var animal = dto as AnimalDto;
            if (animal.IsNull())
                return;

            // Replaces the animal's documents with this view model's collection.
            animal.Impressos = Dto;

            base.AtualizarDto(ref animal);
        }

        /// <summary>
        /// Reported valid unconditionally at this level.
        /// </summary>
        public override Boolean Valido => true;
    }

    public class ReceituarioViewModel : ViewModelDetalheBase<ReceituarioDto, ReceituarioListaManutencaoViewModel, ReceituarioFichaManutencaoViewModel>
    {
        private readonly AnimalDto _animalDto;

        public ReceituarioViewModel(AnimalDto animalDto)
            : base(animalDto.Receituarios.ToList())
        {
            _animalDto = animalDto;
        }

        /// <summary>
        /// Adding needs only the permission, while update and remove also require the base check.
        /// </summary>
        protected override bool PodeAdicionar()
        {
            return Otus.Infraestrutura.Models.DadosSistema.VerificarPermissao<MelriRa.Infrastructure.Crosscutting.Module.Animal, MelriRa.Infrastructure.Crosscutting.Right.PermitirManutencaoReceituario>();
        }

        protected override bool PodeAtualizar(object item)
        {
            return base.PodeAtualizar(item) && Otus.Infraestrutura.Models.DadosSistema.VerificarPermissao<MelriRa.Infrastructure.Crosscutting.Module.Animal, MelriRa.Infrastructure.Crosscutting.Right.PermitirManutencaoReceituario>();
        }

        protected override bool PodeRemover(object item)
        {
            return base.PodeRemover(item) && Otus.Infraestrutura.Models.DadosSistema.VerificarPermissao<MelriRa.Infrastructure.Crosscutting.Module.Animal, MelriRa.Infrastructure.Crosscutting.Right.PermitirManutencaoReceituario>();
        }

        /// <summary>
        /// The item is projected right away, with the animal passed to its constructor so printing
        /// has it.
        /// </summary>
        protected override ReceituarioFichaManutencaoViewModel Instanciar(ReceituarioDto dto)
        {
            var viewModel = new ReceituarioFichaManutencaoViewModel(dto, _animalDto);
            viewModel.ProjectedAsViewModel();

            return viewModel;
        }

        public override void ProjectedAsViewModel()
        {
            // Same sequence as the document tab: create the list from Dto, set the animal,
            // project, then notify.
            ListaDetalheViewModel = Activator.CreateInstance(typeof(ReceituarioListaManutencaoViewModel), Dto) as ReceituarioListaManutencaoViewModel;
            ListaDetalheViewModel.SetarAnimal(_animalDto);
            ListaDetalheViewModel.ProjectedAsViewModel();
            RaisePropertyChanged(() => ListaDetalheViewModel);
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var animal = dto as AnimalDto;
            if (animal.IsNull())
                return;

            // Replaces the animal's prescriptions with this view model's collection.
            animal.Receituarios = Dto;

            base.AtualizarDto(ref animal);
        }

        /// <summary>
        /// Reported valid unconditionally at this level.
        /// </summary>
        public override Boolean Valido => true;
    }
}
