/*
 * Edits the list of configured terminals with one form (Ficha) at a time. Editing takes the
 * selected terminal out of the list into the form. Saving puts the form's result back, and
 * cancelling puts the terminal back only if it has an IP. An IP already present in the list blocks
 * saving and is reported as a pendency. The list is rebuilt from the latest configuration each
 * time the view is projected.
 */
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Attributes;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using MelriRa.Other.MicroTerminalService.Infraestrutura;
using System.Linq;
using System.Windows.Input;

namespace MelriRa.Other.MicroTerminalService.Modulo.MicroTerminal.ViewModels.Paineis
{
    public class TerminaisViewModel : ViewModelValidationBase, IViewModelBase
    {
        /// <summary>
        /// Refreshed by configuration events, but Lista only picks the change up on the next
        /// ProjectedAsViewModel.
        /// </summary>
        private ConfiguracaoMicroTerminal _configuracaoMicroTerminal;

        [Valid]
        public Lista<Terminal> Lista { get; set; }
        [ValidNotNull]
        public TerminalFichaViewModel Ficha
        {
            get => GetProperty(() => Ficha);
            // Clearing the form flips FocoNaLista and refreshes Lista, so focus and display return
            // to the list.
            set
            {
                SetProperty(() => Ficha, value);
                if (HelperObject.IsNotNull(value))
                    return;
                // Flipping, rather than setting true, always changes the value, so a change
                // notification is raised every time.
                FocoNaLista = !FocoNaLista;
                RaisePropertyChanged(() => Lista);
            }
        }
        public bool FocoNaLista
        {
            get => GetProperty(() => FocoNaLista);
            set => SetProperty(() => FocoNaLista, value);
        }

        public ICommand AdicionarCommand { get; set; }
        public ICommand EditarCommand { get; set; }
        public ICommand ExcluirCommand { get; set; }
        public ICommand GravarCommand { get; set; }
        public ICommand CancelarCommand { get; set; }

        public TerminaisViewModel(ConfiguracaoMicroTerminal configuracaoMicroTerminal, IEventPublisher eventPublisher)
        {
            _configuracaoMicroTerminal = configuracaoMicroTerminal;

            // Only the stored configuration is replaced; Lista is rebuilt on the next
            // ProjectedAsViewModel.
            eventPublisher.GetEvent<ConfiguracaoMicroTerminal>(x => _configuracaoMicroTerminal = x);

            AdicionarCommand = new DelegateCommand(Adicionar, PodeAdicionar);
            EditarCommand = new DelegateCommand(Editar, PodeEditar);
            ExcluirCommand = new DelegateCommand(Excluir, PodeExcluir);
            GravarCommand = new DelegateCommand(Gravar, PodeGravar);
            CancelarCommand = new DelegateCommand(Cancelar, PodeCancelar);
        }

        private bool PodeAdicionar()
        {
            return Ficha.IsNull();
        }

        private void Adicionar()
        {
            CriarFicha(new Terminal());
        }

        private bool PodeEditar()
        {
            return Lista.IsNotNull() && Lista.PossuiItemSelecionado;
        }

        /// <summary>
        /// The terminal is removed before editing, so keeping its own IP does not count as a
        /// duplicate when saving.
        /// </summary>
        private void Editar()
        {
            var terminal = Lista.ItemSelecionado;
            Lista.Remover(terminal);
            CriarFicha(terminal);
        }

        /// <summary>
        /// Any change inside the form raises Ficha, so bindings and validation that depend on it
        /// are refreshed.
        /// </summary>
        private void FichaOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs propertyChangedEventArgs)
        {
            RaisePropertyChanged(() => Ficha);
        }

        private void CriarFicha(Terminal terminal)
        {
            Ficha = new TerminalFichaViewModel(terminal);
            Ficha.PropertyChanged += FichaOnPropertyChanged;
        }

        /// <summary>
        /// Unsubscribes before disposing so this view model stops listening to the discarded form.
        /// </summary>
        private void LimparFicha()
        {
            Ficha.PropertyChanged -= FichaOnPropertyChanged;
            Ficha.Dispose();
            Ficha = null;
        }

        private bool PodeExcluir()
        {
            return Lista.IsNotNull() && Lista.PossuiItemSelecionado;
        }

        private void Excluir()
        {
            Lista.Remover(Lista.ItemSelecionado);
            RaisePropertyChanged(() => Lista);
        }

        private bool PodeGravar()
        {
            if (Ficha.IsNotNull() && !Lista.Existe(x => x.Ip.Equals(Ficha.Ip)))
            {
                return Ficha.Valid;
            }
            return false;
        }

        private void Gravar()
        {
            Lista.Adicionar(Ficha.Obter());
            LimparFicha();
        }

        /// <summary>
        /// Starts from a fresh list of the configured terminals with the first one selected.
        /// </summary>
        public void ProjectedAsViewModel()
        {
            Lista = new Lista<Terminal>();
            Lista.Adicionar(_configuracaoMicroTerminal.Terminais);
            Lista.PosicionarNoPrimeiro();
            FocoNaLista = !FocoNaLista;
        }

        public void ProjectedAsListaViewModel()
        {

        }

        private bool PodeCancelar()
        {
            return Ficha.IsNotNull();
        }

        private void Cancelar()
        {
            // A terminal taken out for editing has an IP and goes back into the list. A new
            // terminal with a blank IP is dropped.
            var terminal = Ficha.Cancelar();
            if (!string.IsNullOrWhiteSpace(terminal.Ip))
            {
                Lista.Adicionar(terminal);
            }
            LimparFicha();
        }

        public override string[] Pendencies
        {
            get
            {

                // Adds the duplicate-IP message to the base pendencies while a form is open,
                // matching the check that blocks saving.
                var pendencias = base.Pendencies.ToListEmptyWhenNull();
                if (Ficha.IsNotNull())
                    if (Lista.Existe(x => x.Ip.Equals(Ficha.Ip)))
                        pendencias.Add("Ip já foi configurado em outro terminal!");

                return pendencias.ToArray();
            }
        }
    }
}
