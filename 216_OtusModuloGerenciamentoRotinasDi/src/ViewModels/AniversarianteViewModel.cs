/*
 * Defines the tab header for today's birthdays and the view model that lists them. The refresh
 * command runs a caller-supplied delegate on a background thread, and SetarAniversariantes
 * replaces the list on the main thread. A WhatsApp command, enabled while a person is selected,
 * picks a number from the person's Telefone and WhatsApp fields or asks the user for one. It then
 * starts a conversation through WhatsAppService with the configured message.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.Agendamentos;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Service.ApiZenrizoWhatsApp;
using MelriRa.Infrastructure.Crosscutting.ViewModel;

namespace Otus.Modulo.GerenciamentoRotinasDiaria.ViewModels
{
    public class AniversarianteAbaViewModel : AbaViewModelBase
    {
        public AniversarianteAbaViewModel(IViewModelBase viewModel)
            : base("ANIVERSARIANTES", "Aniversariantes do dia", viewModel)
        {
        }
    }

    public class AniversarianteViewModel : ViewModelBase<AniversarianteDto>
    {
        private readonly Action _obterAniversariantes;

        public AniversarianteViewModel(Action obterAniversariantes)
        {
            _obterAniversariantes = obterAniversariantes;
            Aniversariantes = new Lista<AniversarianteDto>();
            AtualizarListaCommand = new DelegateCommand(Atualizar);
            // The WhatsApp command is enabled only while the list has a selected item.
            CompartilharWhatsAppCommand = new AsyncCommand(IniciarConversaWhatsApp, PodeIniciarConversaWhatsApp);
        }

        private bool PodeIniciarConversaWhatsApp()
        {
            return Aniversariantes?.PossuiItemSelecionado ?? false;
        }

        private async Task IniciarConversaWhatsApp()
        {
            // The loader is hidden in finally, so an early return after a cancelled dialog still
            // closes it.
            LoaderProcessoService.MostrarLoader("Processando...");
            try
            {
                string numeroWhatsAppDestinatario = this.RetornarNumeroWhatsAppDestinatario(Aniversariantes?.ItemSelecionado);
                if (string.IsNullOrEmpty(numeroWhatsAppDestinatario))
                {
                    return;
                }

                // This calls IniciarConversa, whereas the appointment view model calls
                // Compartilhar. The continuation shows a faulted task through HelperException
                // instead of rethrowing it to the command.
                await WhatsAppService.Criar()
                    .ComProxy(DadosSistema.ObterProxy())
                    .ComTelefone(numeroWhatsAppDestinatario)
                    .ComMensagemWhatsApp(DadosSistema.ConfiguracaoDto?.Auxiliar?.MensagemWhatsApp.Valor)
                    .IniciarConversa()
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
        /// Collects up to two numbers. When both Telefone and WhatsApp are filled, a combo box
        /// returns the user's choice directly, with no OK check. When only one is filled, it
        /// pre-fills the text dialog; when neither is, the dialog starts empty. For example, if
        /// only WhatsApp is set, the list has one item, so the dialog opens with that number and
        /// returns it if the user confirms with OK. Any other dialog result gives null.
        /// </summary>
        private string RetornarNumeroWhatsAppDestinatario(AniversarianteDto dto)
        {
            var listaTelefone = new System.Collections.Generic.List<string>();

            if (!string.IsNullOrEmpty(dto.Telefone))
            {
                listaTelefone.Add(dto.Telefone);
            }

            if (!string.IsNullOrEmpty(dto.WhatsApp))
            {
                listaTelefone.Add(dto.WhatsApp);
            }

            if (listaTelefone.Count > 1)
            {
                var telefoneSelecionado = DialogoFactory.MostrarDialogoComboBox("Informe o celular com DDD e número.", "WhatsApp", listaTelefone);
                return telefoneSelecionado;
            }

            var entradaCelular = string.Empty;
            if (listaTelefone.Count == 1)
            {
                entradaCelular = listaTelefone.FirstOrDefault();
            }

            var result = DialogoFactory.MostrarDialogoEntradaString(ref entradaCelular, "WhatsApp", "Informe o celular com DDD e número.", null, false, false, true, entradaCelular);
            if (result != MessageBoxResult.OK)
            {
                return null;
            }

            return entradaCelular;
        }

        #region [ Propriedades ]

        public ICommand AtualizarListaCommand { get; set; }

        public ICommand CompartilharWhatsAppCommand { get; set; }

        public Lista<AniversarianteDto> Aniversariantes
        {
            get => GetProperty(() => Aniversariantes);
            set => SetProperty(() => Aniversariantes, value);
        }

        #endregion

        #region [ Metodos ]

        private void Atualizar()
        {
            LoaderProcessoService.MostrarLoader("Processando...");

            // Runs the reload delegate off the UI thread. Exceptions and the loader hide are
            // posted back through ThreadPrincipal, and RecuperarFoco is called afterwards.
            new Thread(() =>
                {
                    try
                    {
                        _obterAniversariantes();
                    }
                    catch (Exception e)
                    {
                        ThreadPrincipal.Executar(() => HelperException.ShowLastException(e));
                    }
                    finally
                    {
                        ThreadPrincipal.Executar(LoaderProcessoService.EsconderLoader);
                        RecuperarFoco();
                    }
                }
            ).Start();
        }
        /// <summary>
        /// Makes the same check as PodeIniciarConversaWhatsApp, but without the null guard on the
        /// list.
        /// </summary>
        public bool PodeNavegarWhatsapp()
        {
            return Aniversariantes.PossuiItemSelecionado;
        }
        #endregion

        public void SetarAniversariantes(System.Collections.Generic.IEnumerable<AniversarianteDto> result)
        {
            ThreadPrincipal.Executar(() =>
                                     {
                                         // Replaces the list on the main thread through
                                         // ThreadPrincipal, so the method can be called from the
                                         // refresh worker. Unlike the appointment view model, it
                                         // attaches no selection handler.
                                         Aniversariantes = new Lista<AniversarianteDto>();
                                         Aniversariantes.Adicionar(result);
                                         Aniversariantes.PosicionarNoPrimeiro();
                                     });
        }

        public override void ProjectedAsViewModel()
        {
        }
    }
}
