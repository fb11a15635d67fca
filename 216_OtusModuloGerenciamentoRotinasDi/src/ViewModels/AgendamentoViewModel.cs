/*
 * Defines the tab header for today's appointments and the view model behind it. A caller supplies
 * a reload delegate. The refresh command runs that delegate on a background thread, and
 * SetarAgendamentos then replaces the list on the main thread. Selection changes in the list
 * re-raise the edit parameter and the edit permission, so bound commands always see the current
 * item. A WhatsApp command asks for a phone number, pre-filled from the selected appointment, and
 * passes it with the configured message to WhatsAppService.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.Agendamentos;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Right;
using System.Threading.Tasks;
using MelriRa.Infrastructure.Crosscutting.Service.ApiZenrizoWhatsApp;
using MelriRa.Infrastructure.Crosscutting.ViewModel;

namespace Otus.Modulo.GerenciamentoRotinasDiaria.ViewModels
{
    /// <summary>
    /// Gives the tab a fixed title and subtitle; the wrapped view model supplies its content.
    /// </summary>
    public class AgendamentoAbaViewModel : AbaViewModelBase
    {
        public AgendamentoAbaViewModel(IViewModelBase viewModel)
            : base("AGENDAMENTOS", "Agendamentos de hoje", viewModel)
        {
        }
    }

    public class AgendamentoViewModel : ViewModelBase<AgendamentoDto>
    {
        private readonly Action _obterAgendamentos;

        /// <summary>
        /// Leaves the delegate, the list and the commands unset. Only the overload that takes a
        /// delegate initializes them.
        /// </summary>
        public AgendamentoViewModel()
        {
        }

        public AgendamentoViewModel(Action obterAgendamentos)
        {
            _obterAgendamentos = obterAgendamentos;
            Agendamentos = new Lista<AgendamentoDto>();
            AtualizarListaCommand = new DelegateCommand(Atualizar);
			// The WhatsApp command can run only while the list has a selected item, as checked by
			// PodeIniciarConversaWhatsApp.
			CompartilharWhatsAppCommand = new AsyncCommand(IniciarConversaWhatsApp,PodeIniciarConversaWhatsApp);
        }

        private bool PodeIniciarConversaWhatsApp()
        {
            return Agendamentos?.PossuiItemSelecionado ?? false;
        }

        private async Task IniciarConversaWhatsApp()
        {
            // The loader is hidden in finally, so it also closes when the user cancels the number
            // dialog and the method returns early.
            LoaderProcessoService.MostrarLoader("Processando...");
            try
            {
                string numeroWhatsAppDestinatario = this.RetornarNumeroWhatsAppDestinatario(Agendamentos?.ItemSelecionado);
                if (string.IsNullOrEmpty(numeroWhatsAppDestinatario))
                {
                    return;
                }
                
                // The continuation catches faults from Compartilhar and shows them through
                // HelperException. The awaited continuation therefore completes normally, and the
                // exception is not rethrown to the command.
                await WhatsAppService.Criar()
                    .ComProxy(DadosSistema.ObterProxy())
                    .ComTelefone(numeroWhatsAppDestinatario)
                    .ComMensagemWhatsApp(DadosSistema.ConfiguracaoDto?.Auxiliar?.MensagemWhatsApp.Valor)
                    .Compartilhar()
					.ContinueWith(task =>
					{
						if (task.IsFaulted)
						{
							HelperException.ShowLastException(task.Exception);
						}
					});
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        /// <summary>
        /// Only the appointment's Telefone is considered, so the list holds zero or one number.
        /// With one, that number pre-fills the input dialog; with none, the dialog starts empty.
        /// The method returns null when the dialog ends with anything but OK, and otherwise returns
        /// whatever the user typed.
        /// </summary>
        private string RetornarNumeroWhatsAppDestinatario(AgendamentoDto dto)
        {
            var listaTelefone = new System.Collections.Generic.List<string>();

            
                if (!string.IsNullOrEmpty(dto.Telefone))
                {
                    listaTelefone.Add(dto.Telefone);
                }

            var entradaCelular = string.Empty;
            if (listaTelefone.Count == 1)
            {
                entradaCelular = listaTelefone.FirstOrDefault();
            }

            var result = DialogoFactory.MostrarDialogoEntradaString(ref entradaCelular, "WhatsApp", "Informe o celular com DDD e número.", null, false, false, true, entradaCelular); 
            if (result != System.Windows.MessageBoxResult.OK)
            {
                return null;
            }

            return entradaCelular;
        }

        #region [ Propriedades ]

        public ICommand AtualizarListaCommand { get; set; }
		
        public ICommand CompartilharWhatsAppCommand { get; set; }

        public Lista<AgendamentoDto> Agendamentos
        {
            get => GetProperty(() => Agendamentos);
            set => SetProperty(() => Agendamentos, value);
        }

        #endregion

        #region [ Metodos ]

		private void Atualizar()
        {
            LoaderProcessoService.MostrarLoader("Processando...");

            // The delegate runs on a new thread, away from the UI thread. Exceptions and the
            // loader hide are posted back to the main thread through ThreadPrincipal.
            new Thread(() =>
                {
                    try
                    {
                        _obterAgendamentos();
                    }
                    catch (Exception e)
                    {
                        ThreadPrincipal.Executar(() => HelperException.ShowLastException(e));
                    }
                    finally
                    {
                        ThreadPrincipal.Executar(LoaderProcessoService.EsconderLoader);
                    }
                }).Start();
        }
        #endregion

        #region [ Metodos publicos ]

        public ISelecaoCommandParameter AgendamentoAtualizarParameter
        {
            get
            {
                // A new parameter is built on every read. It targets
                // AgendamentoFichaAtualizarView, carries a callback that reloads the list, and
                // captures PodeEditarAgendamento as it is at this moment. This is why selection
                // changes must re-raise this property.
                var selecaoCommandParameter = new SelecaoCommandParameter<AgendamentoDto>("AgendamentoFichaAtualizarView", (agendamento) => Atualizar(), PodeEditarAgendamento);
                selecaoCommandParameter.AdicionarParametro("AgendamentoDto", Agendamentos.ItemSelecionado);
                RecuperarFoco();
                return selecaoCommandParameter;
            }
        }

        /// <summary>
        /// True only when the user holds the Atualizar permission on Agendamento and the list has a
        /// selected item.
        /// </summary>
        public bool PodeEditarAgendamento => DadosSistema.VerificarPermissao<Agendamento, Atualizar>() && Agendamentos.PossuiItemSelecionado;

        #endregion
        /// <summary>
        /// Atualiza a lista de agendamentos exibida na tela.
        /// </summary>
        /// <param name="result">Lista resultante da pesquisa.</param>
        public void SetarAgendamentos(System.Collections.Generic.IEnumerable<AgendamentoDto> result)
        {
            ThreadPrincipal.Executar(() =>
            {
                // Each call replaces the list instead of clearing it. It then loads the results,
                // positions on the first item, and attaches the selection handler to the new
                // instance.
                Agendamentos = new Lista<AgendamentoDto>();
                Agendamentos.Adicionar(result);
                Agendamentos.PosicionarNoPrimeiro();

                Agendamentos.AlterouItemSelecionadoEvent += AgendamentosOnAlterouItemSelecionadoEvent;
            });
        }
        private void AgendamentosOnAlterouItemSelecionadoEvent(object sender, AgendamentoDto agendamentoDto)
        {
            AtualizarSelecaoCommandParameter();
        }
        /// <summary>
        /// Raises change notifications for both properties, so bindings read a fresh parameter and
        /// permission for the newly selected item.
        /// </summary>
        public void AtualizarSelecaoCommandParameter()
        {
            RaisePropertiesChanged(() => AgendamentoAtualizarParameter, () => PodeEditarAgendamento);
        }

        public override void ProjectedAsViewModel()
        {
        }

        public override void Dispose()
        {
            // Detaches the selection handler from the list currently held, then runs the base
            // cleanup.
            Agendamentos.AlterouItemSelecionadoEvent -= AgendamentosOnAlterouItemSelecionadoEvent;
            base.Dispose();
        }
    }
}
