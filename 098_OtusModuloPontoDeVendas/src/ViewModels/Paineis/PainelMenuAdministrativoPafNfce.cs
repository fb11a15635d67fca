/*
 * Builds the administrative menu of the NFC-e point of sale, choosing which options to show from
 * the offline flag, the shift state and the emitter's movement type. The constructor links an
 * offline notification from the emitter to the public PdvEstadoOffline flag, but only when the
 * emitter converts to an NfceService. CriarCampos reads that flag each time it builds the list.
 * Each overridden option method adds one ItemMenu, whose action runs a base-class routine, calls
 * the TEF service or switches the selector to a shift panel.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Modulo.PontoDeVendas.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Modulo.PontoDeVendas.Services;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class PainelMenuAdministrativoPafNfce : PainelMenuAdministrativo
    {
        /// <summary>
        /// Written by the emitter subscription and read by CriarCampos; changing it after the list
        /// is built does not rebuild the list by itself.
        /// </summary>
        public bool PdvEstadoOffline = false;
        private readonly IEmissorService _emissorService;
        public PainelMenuAdministrativoPafNfce()
        {

        }
        public PainelMenuAdministrativoPafNfce(ITefService tefService, IEmissorService emissorService, IFarmaciaService farmaciaService, Seletor<IPainel> seletorDireito) : base(tefService, emissorService, farmaciaService, seletorDireito)
        {
            // Kept here as well as passed to the base, because CriarCampos needs its Tipo to
            // decide on the resend option.
            _emissorService = emissorService;
            var emiissorService = emissorService.To<NfceService>();
            // Only an emitter that converts to a non-null NfceService can report the offline
            // state; with any other emitter the flag keeps its false default and the full online
            // menu is built.
            if (emiissorService != null)
            {
                emiissorService.WhenPdvOfflineEventEvent.Subscribe(x =>
                {
                    PdvEstadoOffline = x;
                });
            }
        }

        protected override void CriarCampos()
        {
            // When offline, everything in this block is skipped, so only the three options added
            // after it remain.
            if (!PdvEstadoOffline)
            {
                // Opening the shift is offered whether or not a shift is open, while closing, cash
                // movements and TEF need TurnoAberto. Example: online with no open shift, Abrir
                // turno is followed directly by the reprint and conference options.
                CriarOpcaoAbrirTurno();
                if (DadosSistema.TurnoAberto)
                {
                    AdicionarOpcaoFecharTurno();
                    AdicionarOpcaoSuprimento();
                    AdicionarOpcaoSangria();
                    AdicionarOpcaoTef();
                }
                AdicionarOpcaoReimprimirFechamentosTurno();
                AdicionarOpcaoImprimirConferenciaFechamentosTurno();
                AdicionarOpcaoForcarCarga();
                AdicionarOpcaoTotalizacaoPorEspecie();
                AdicionarOpcaoEstornarMesaContaCredito();
                AdicionarOpcaoGestaoAbastecimento();
                // Resending rejected documents applies only to the Zenrizo movement type.
                if (_emissorService.Tipo == TipoMovimentacao.Zenrizo)
                {
                    AdicionarOpcaoTransmitirRejeitadas();
                }
            }

            // Read once and shared by the two options below it, which are added both online and
            // offline.
            var farmacia = DadosSistema.ObterConfiguracaoFarmacia();

            AdicionarOpcaoEPharma(farmacia);
            AdicionarOpcaoSincronizar(farmacia);
            AdicionarOpcaoHabilitarShipay();
        }
        protected override void AdicionarOpcaoSangria()
        {
            Lista.Adicionar(ItemMenu
                .Criar()
                .ComDescricao("Sangria")
                .ComDescricaoDetalhada("Registrar uma sangria")
                .ComAcao(RegistrarSangria)
                .Build()
            );
        }
        protected override void AdicionarOpcaoSuprimento()
        {
            Lista.Adicionar(ItemMenu
                .Criar()
                .ComDescricao("Suprimento")
                .ComDescricaoDetalhada("Registrar um suprimento")
                .ComAcao(() => Seletor.Selecionar<PainelSuprimento>())
                .Build()
            );
        }
        protected override void AdicionarOpcaoFecharTurno()
        {
            Lista.Adicionar(ItemMenu
                .Criar()
                .ComDescricao("Fechar turno")
                .ComDescricaoDetalhada("Executar o fechamento do turno")
                .ComAcao(() => Seletor.Selecionar<PainelFechamentoTurno>())
                .Build()
            );
        }
        protected override void CriarOpcaoAbrirTurno()
        {
            Lista.Adicionar(ItemMenu
                .Criar()
                .ComDescricao("Abrir turno")
                .ComDescricaoDetalhada("Executar a abertura do turno")
                .ComAcao(() => Seletor.Selecionar<PainelAberturaTurno>())
                .Build()
            );
        }
        protected override void AdicionarOpcaoTef()
        {
            Lista.Adicionar(ItemMenu
                .Criar()
                .ComDescricao("TEF")
                .ComDescricaoDetalhada("Executar rotinas do TEF")
                .ComAcao(() => TefService.Adm())
                .Build()
            );
        }
    }
}
