/*
 * Holds an animal's consultations for the detail editor. It copies the animal's Consultas at
 * construction and builds the maintenance list and each row's form with the animal and navigation.
 * Add, update and remove all depend on the PermitirManutencaoConsulta right. On save it writes the
 * edited list back into an AnimalDto.
 */
using MelriRa.Application.Main.Dto.Cadastros.Animais;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Right;
using Otus.Infraestrutura.ViewModels;
using System;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.Models;
using System.Linq.Expressions;

namespace Otus.Modulo.Animais.ViewModels
{
    public class ConsultaViewModel : ViewModelDetalheBase<ConsultaDto, ConsultaListaManutencaoViewModel, ConsultaFichaManutencaoViewModel>
    {
        private readonly AnimalViewModel _animalViewModel;
        private readonly NavigationBase _navigation;

        /// <summary>
        /// ToList takes a separate list of the animal's consultations; a null Consultas throws
        /// here.
        /// </summary>
        public ConsultaViewModel(AnimalViewModel animalViewModel, NavigationBase navigation) : base(animalViewModel.Dto.Consultas.ToList())
        {
            _animalViewModel = animalViewModel;
            _navigation = navigation;
        }

        protected override bool PodeAdicionar()
        {
            // Adding also needs a person other than PessoaDtoNull and a non-empty animal name.
            return DadosSistema.VerificarPermissao<Animal, PermitirManutencaoConsulta>() && _animalViewModel.Pessoa.IsNot<PessoaDtoNull>() && !String.IsNullOrEmpty(_animalViewModel.Nome);
        }

        protected override bool PodeAtualizar(Object item)
        {
            return base.PodeAtualizar(item) && DadosSistema.VerificarPermissao<Animal, PermitirManutencaoConsulta>();
        }

        protected override bool PodeRemover(Object item)
        {
            return base.PodeRemover(item) && DadosSistema.VerificarPermissao<Animal, PermitirManutencaoConsulta>();
        }

        protected override ConsultaFichaManutencaoViewModel Instanciar(ConsultaDto dto)
        {
            // Each form is projected right after creation, so it is ready when returned.
            var modelo = new ConsultaFichaManutencaoViewModel(dto, _animalViewModel.Dto, _navigation);
            modelo.ProjectedAsViewModel();
            return modelo;
        }

        public override void ProjectedAsViewModel()
        {
            // The list is built from the current Dto and must receive the animal through
            // SetarAnimal before its projection, which reads the animal DTO.
            ListaDetalheViewModel = Activator.CreateInstance(typeof(ConsultaListaManutencaoViewModel), new object[] { Dto }) as ConsultaListaManutencaoViewModel;

            ListaDetalheViewModel.SetarAnimal(_animalViewModel, _navigation);

            ListaDetalheViewModel.ProjectedAsViewModel();

            RaisePropertyChanged(() => ListaDetalheViewModel);
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // Anything that is not an AnimalDto becomes null, and the method returns without
            // changes.
            var dtoAnimal = dto as AnimalDto;

            if (dtoAnimal.IsNull())
                return;

            dtoAnimal.Consultas = Dto;

            base.AtualizarDto(ref dtoAnimal);
        }

        public override bool Valido
        {
            // Always valid, so this part never blocks saving the animal.
            get { return true; }
        }
    }
}
