/*
 * Detail section for an animal's VacinacaoDto list, built from the AnimalViewModel's
 * Dto.Vacinacoes, which keeps that view model and a NavigationBase so the list and each edit view
 * model can reach the animal. For that reason it overrides Instanciar and ProjectedAsViewModel to
 * pass this context along. Adding requires PermitirManutencaoVacina, an owner that is not a
 * PessoaDtoNull and a non-empty animal name; update and remove combine the same permission with
 * the base checks. AtualizarDto writes the list back into AnimalDto.Vacinacoes.
 */
using System;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.Animais;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Right;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Animais.ViewModels
{
    public class VacinacaoViewModel : ViewModelDetalheBase<VacinacaoDto, VacinacaoListaManutencaoViewModel, VacinacaoFichaManutencaoViewModel>
    {
        private readonly AnimalViewModel _animalViewModel;
        private readonly NavigationBase _navigation;

        public VacinacaoViewModel(AnimalViewModel animalViewModel, NavigationBase navigation)
            : base(animalViewModel.Dto.Vacinacoes.ToList())
        {
            _animalViewModel = animalViewModel;
            _navigation = navigation;
        }

        protected override bool PodeAdicionar()
        {
            // Evaluated on each call, so adding becomes possible once the animal form has an owner
            // and a name.
            return DadosSistema.VerificarPermissao<Animal, PermitirManutencaoVacina>() &&
                   HelperObject.IsNot<PessoaDtoNull>(_animalViewModel.Pessoa) && !string.IsNullOrEmpty(_animalViewModel.Nome);
        }

        protected override bool PodeAtualizar(object item)
        {
            return base.PodeAtualizar(item) && DadosSistema.VerificarPermissao<Animal, PermitirManutencaoVacina>();
        }

        protected override bool PodeRemover(object item)
        {
            return base.PodeRemover(item) && DadosSistema.VerificarPermissao<Animal, PermitirManutencaoVacina>();
        }

        protected override VacinacaoFichaManutencaoViewModel Instanciar(VacinacaoDto dto)
        {
            // Each edit view model gets the vaccination, the animal Dto and the navigation, and is
            // projected at once so its fields are filled before it is shown.
            var vm = new VacinacaoFichaManutencaoViewModel(dto, _animalViewModel.Dto, _navigation);
            vm.ProjectedAsViewModel();
            return vm;
        }

        public override void ProjectedAsViewModel()
        {           
            // The list view model is created by reflection with Dto as its constructor argument
            // and receives the animal context before its own projection; RaisePropertyChanged lets
            // bindings pick up the new instance.
            ListaDetalheViewModel = Activator.CreateInstance(typeof(VacinacaoListaManutencaoViewModel), Dto) as VacinacaoListaManutencaoViewModel;
            ListaDetalheViewModel.SetarAnimal(_animalViewModel, _navigation);
            ListaDetalheViewModel.ProjectedAsViewModel();
            RaisePropertyChanged(() => ListaDetalheViewModel);
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var tipoOutroDto = dto as AnimalDto;
            if (tipoOutroDto.IsNull()) { return; }
            // Replaces AnimalDto.Vacinacoes with this view model's list; any other dto type is
            // ignored without calling the base.
            tipoOutroDto.Vacinacoes = Dto;
            base.AtualizarDto(ref tipoOutroDto);
        }

        /// <summary>
        /// Always reports valid.
        /// </summary>
        public override bool Valido => true;
    }
}
