/*
 * Tabbed editor for one animal. All tabs are built around the same AnimalDto. The form registers
 * ten tabs, in display order, with its base. It listens to the animal view model and turns the
 * vaccination, consultation and scheduling tabs on or off depending on whether the DTO is
 * transient. Hospitalisation records are fetched once, synchronously, while the form is being
 * built.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using MelriRa.Application.Main.Dto.Auxiliares.Internacoes;
using MelriRa.Application.Main.Dto.Cadastros.Animais;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels.CamposPersonalizado;

namespace Otus.Modulo.Animais.ViewModels
{
    public class AnimalFormulario : FormularioEntity<AnimalDto>
    {
        public readonly NavigationBase _navigation;
        public readonly AnimalViewModel _animalViewModel;
        private readonly VacinacaoAbaViewModel _vacinaAbaViewModel;
        private readonly ConsultaAbaViewModel _consultaAbaViewModel;
        private readonly AgendamentoAbaViewModel _agendamentoAbaViewModel;

        public AnimalFormulario(AnimalDto dto, NavigationBase navigation) : base(dto)
        {
            // This view model wraps the same Dto that the base holds, so edits on the main tab
            // reach the DTO behind every other tab.
            _animalViewModel = new AnimalViewModel(Dto, DadosSistema.GetService());
            _animalViewModel.PropertyChanged += AnimalViewModelOnPropertyChanged;
            _navigation = navigation;
            // The vaccination and consultation view models get the animal view model and the
            // navigation object. The scheduling tab gets only the DTO.
            _vacinaAbaViewModel = new VacinacaoAbaViewModel(new VacinacaoViewModel(_animalViewModel, _navigation));
            _consultaAbaViewModel = new ConsultaAbaViewModel(new ConsultaViewModel(_animalViewModel, _navigation));
            _agendamentoAbaViewModel = new AgendamentoAbaViewModel(new AgendamentoViewModel(Dto));

            // The order of the arguments here sets the order of the tabs.
            AdicionarProjetarAbas(new AnimalAbaViewModel(_animalViewModel),
                _vacinaAbaViewModel,
                new PesagemAbaViewModel(new PesagemViewModel(Dto.Pesagens.ToList())),
                _consultaAbaViewModel,
                new ReceituarioAbaViewModel(new ReceituarioViewModel(Dto)),
                _agendamentoAbaViewModel,
                new AnexoAbaViewModel(new AnexoViewModel(Dto, DadosSistema.GetService())),
                new PersonalizadoAbaViewModel(new PersonalizadoViewModel(Dto.Personalizado)),
                new ImpressoAbaViewModel(new ImpressoViewModel(Dto)),
                new InternacaoAbaViewModel(new InternacaoViewModel(ObterInternacoes(Dto.Id))));
        }

        private void AnimalViewModelOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // The tab state changes only when the animal view model raises PropertyChanged, and it
            // is checked again on every change.
            if (Dto.IsTransient())
            {
                _vacinaAbaViewModel.Desativar();
                _consultaAbaViewModel.Desativar();
                _agendamentoAbaViewModel.Desativar();
            }
            else
            {
                _vacinaAbaViewModel.Ativar();
                _consultaAbaViewModel.Ativar();
                _agendamentoAbaViewModel.Ativar();
            }
        }

        private IEnumerable<InternacaoDto> ObterInternacoes(string animalReferencia)
        {
            // .Result blocks the calling thread until the service returns, so the constructor
            // waits for this call.
            return DadosSistema.GetService().Canal<IInternacaoModuleService, IEnumerable<InternacaoDto>>(s =>
            s.ObterInternacoesPorAnimal(animalReferencia).Result);
        }

        public override void Dispose()
        {
            // The handler is detached before the base disposal, so the animal view model keeps no
            // reference to this form.
            _animalViewModel.PropertyChanged -= AnimalViewModelOnPropertyChanged;
            base.Dispose();
        }
    }
}
