/*
 * Provides the point-of-sale version of the code-entry panel shown on the left side. The
 * constructor rebinds Ctrl+F1 to switch to the menu, Ctrl+F7 to switch to open tables or accounts,
 * and turns Alt+M into a command that never runs. The commands act on the mode stored by
 * SetarModoFuncionamento, so that method must run before they are used. The same method subscribes
 * to the NFC-e service's offline event, and the flag it sets disables Ctrl+F7.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Cardapios;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.MenusRapido;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels.Restaurante;
using Otus.Infraestrutura.ViewModels.Restaurante.Events;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.Services;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class PainelLancamentoCodigoPontoDeVenda : PainelLancamentoCodigo<ObservacaoSelecionadaPontoDeVendaEvent>, IPainelEsquerdo
    {
        private IEmissorService _emissor;
        private IModoFuncionamento _modoFuncionamento;
        /// <summary>
        /// Set from the NFC-e service's offline event; while true, the Ctrl+F7 command cannot
        /// execute.
        /// </summary>
        public bool PdvEstadoOffline;

        public PainelLancamentoCodigoPontoDeVenda(Seletor<IPainel> seletor, IEventPublisher eventPublisher,
            IRepositoryRead<ObservacaoRestaurante> observacaoRestauranteRepositoryRead,
            IMenuRapidoRepositoryRead menuRapidoRepositoryRead) :
            base(seletor, eventPublisher, observacaoRestauranteRepositoryRead, menuRapidoRepositoryRead)
        {
            CtrlF1Command = new DelegateCommand(PosicionarPainelCardapio);
            CtrlF7Command = new DelegateCommand(PosicionarPainelMesasContasAbertas, PodePosicionarPainelMesasContasAbertas);
            // A command whose can-execute always returns false, which disables Alt+M here.
            AltMCommand = new DelegateCommand(() => { }, () => false);
        }

        private void PosicionarPainelCardapio()
        {
            try
            {
                // Returns to the quick menu if one is already in the left selector's history;
                // otherwise it opens the menu panel.
                var possuiMenuRapidoNoHistorico = _modoFuncionamento.SeletorEsquerdo.Historico.Any(x => HelperObject.Is<PainelMenuRapidoPontoDeVenda>(x));
                if (possuiMenuRapidoNoHistorico)
                {
                    _modoFuncionamento.SeletorEsquerdo.Selecionar<PainelMenuRapidoPontoDeVenda>();
                }
                else
                {
                    _modoFuncionamento.SeletorEsquerdo.Selecionar<PainelCardapioPontoDeVenda>();
                }
            }
            catch (Exception)
            {
                DialogoFactory.MostrarDialogoConfirma("Não foi possível alternar para o painel Cardápios.", false, HorizontalAlignment.Center);
            }
        }

        private bool PodePosicionarPainelMesasContasAbertas()
        {
            return (!PdvEstadoOffline && Habilitado);
        }

        private void PosicionarPainelMesasContasAbertas()
        {
            try
            {
                _modoFuncionamento.SeletorEsquerdo.Selecionar<PainelMesasContasAbertasPontoDeVenda>();
            }
            catch (Exception)
            {
                DialogoFactory.MostrarDialogoConfirma("Não foi possível alternar para o painel de mesas/contas abertas.", false, HorizontalAlignment.Center);
            }
        }

        /// <summary>
        /// Compares against the main window's current width, so a 1366-pixel-wide window gives true
        /// and a 1440-pixel one gives false.
        /// </summary>
        public bool MostrarTecladoCompacto => Application.Current.MainWindow.ActualWidth < 1440;

        public ICommand CtrlF7Command { get; set; }

        /// <summary>
        /// The label follows the system setting: Mesa gives "Mesas abertas", and any other type
        /// gives "Contas abertas".
        /// </summary>
        public string CtrlF7CommandDescricao => DadosSistema.TipoMesaConta == TipoMesaContaCliente.Mesa ? "Mesas abertas" : "Contas abertas";

        public IReadOnlyCollection<string> Atalhos => new List<string>();

        public IEnumerable<ItemMenuAtalho> MenuRibbon => Enumerable.Empty<ItemMenuAtalho>();

        public void SetarModoFuncionamento(IModoFuncionamento modoFuncionamento)
        {
            _modoFuncionamento = modoFuncionamento;
            _emissor = modoFuncionamento.EmissorService;

            // Only an NfceService exposes the offline event; with any other emitter,
            // PdvEstadoOffline keeps its current value, false by default.
            var nfceService = _emissor as NfceService;
            nfceService?.WhenPdvOfflineEventEvent.Subscribe(x => PdvEstadoOffline = x);
        }
    }
}
