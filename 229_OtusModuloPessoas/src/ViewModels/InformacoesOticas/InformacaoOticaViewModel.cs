/*
 * Main view model for a patient's optical records. It keeps the record list as its Dto, along with
 * the owning PessoaDto, the navigation and a save callback. ProjectedAsViewModel builds the list
 * view model and creates one ficha per record through Instanciar. Each ficha receives Duplicar, so
 * it can add a record back into this list, and the shared save callback. AtualizarDto writes the
 * list back into the person's patient data before the base update runs.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;
using System;
using System.Collections.Generic;

namespace Otus.Modulo.Pessoas.ViewModels.InformacoesOticas
{
    public class InformacaoOticaViewModel : ViewModelDetalheBase<InformacaoOticaDto, InformacaoOticaListaManutencaoViewModel, InformacaoOticaFichaManutencaoViewModel>, IViewModelPrincipal
    {
        readonly PessoaDto _pessoaDto;
        readonly NavigationBase _navigation;
        readonly Action _gravar;

        public InformacaoOticaViewModel(List<InformacaoOticaDto> dto, PessoaDto pessoaDto, NavigationBase navigation, Action gravar)
            : base(dto)
        {
            _pessoaDto = pessoaDto;
            _navigation = navigation;
            _gravar = gravar;
            GravarCommand = new DelegateCommand(Gravar);
        }

        /// <summary>
        /// Each ficha is projected straight away, before it is returned to the list.
        /// </summary>
        protected override InformacaoOticaFichaManutencaoViewModel Instanciar(InformacaoOticaDto dto)
        {
            var fichaFaturar = new InformacaoOticaFichaManutencaoViewModel(dto, _navigation, _pessoaDto, Duplicar, _gravar);
            fichaFaturar.ProjectedAsViewModel();
            return fichaFaturar;
        }

        /// <summary>
        /// Adds the given DTO through the base Adicionar.
        /// </summary>
        public void Duplicar(InformacaoOticaDto dto)
        {
            Adicionar(dto);
        }

        public override void ProjectedAsViewModel()
        {
            // A new list view model replaces any earlier one on each call. The property change is
            // raised so bindings pick up the new instance.
            ListaDetalheViewModel = new InformacaoOticaListaManutencaoViewModel(Dto);
            ListaDetalheViewModel.InstanciarFichas(Instanciar);
            RaisePropertyChanged(() => ListaDetalheViewModel);
        }

        /// <summary>
        /// Does nothing when dto is not a PessoaDto. Otherwise it replaces the patient's
        /// InformacoesOticas with this view model's list and then runs the base update on it.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var pessoaDto = dto as PessoaDto;

            if (HelperObject.IsNull(pessoaDto))
            {
                return;
            }

            pessoaDto.Fisica.Paciente.InformacoesOticas = Dto;
            base.AtualizarDto(ref pessoaDto);
        }

        /// <summary>
        /// Always true, so this tab never fails validation.
        /// </summary>
        public override bool Valido
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Both titles are empty strings.
        /// </summary>
        public string ToTituloLista()
        {
            return string.Empty;
        }

        public string ToTituloFicha()
        {
            return string.Empty;
        }

        /// <summary>
        /// Opens a new form over the same person, navigation and save callback.
        /// </summary>
        public IFormulario CriarFormulario()
        {
            return new InformacaoOticaFormulario(_pessoaDto, _navigation, _gravar);
        }
    }
}
