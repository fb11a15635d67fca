/*
 * Registers the point-of-sale module's views, services, panels and operating-mode view models in
 * the Unity container when Prism loads the module. Prism builds the class with the container and
 * then calls Initialize, which does every registration inside one try block. Most services, the
 * left and center panels and the operating-mode view models are singletons, while the auxiliary
 * panels get a new instance on each resolve. Three registrations use factories that run later, at
 * resolve time: the operating-mode list, the actor-system client and the NFC-e service chosen from
 * the logged company's state. An exception is reported and swallowed, so every registration after
 * the failing line is skipped.
 */
using System;
using System.Collections.Generic;
using MelriRa.Application.Main;
using MelriRa.Application.Main.Dto;
using MelriRa.Domain.Main.Servicos;
using MelriRa.Distributed.Wcf.Main.Servico;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.DFe.Model;
using MelriRa.Infrastructure.Crosscutting.Display;
using MelriRa.Infrastructure.Crosscutting.Ecf.Procedimentos;
using MelriRa.Infrastructure.Crosscutting.Ecf.Procedimentos.PafEcfLmc;
using MelriRa.Infrastructure.Crosscutting.Farmacia.Fidelidade;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.NetFramework;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Utils;
using MelriRa.Infrastructure.Crosscutting.PixPinPad;
using MelriRa.Infrastructure.Crosscutting.Report.PontoDeVenda;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Procedimentos;
using MelriRa.Infrastructure.Crosscutting.Shipay;
using MelriRa.Infrastructure.Crosscutting.Tef;
using MelriRa.Infrastructure.Crosscutting.Tef.Pinpad;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Services;
using Otus.Modulo.PontoDeVendas.Actors;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.Services;
using Otus.Modulo.PontoDeVendas.ViewModels;
using Otus.Modulo.PontoDeVendas.ViewModels.Paineis;
using Otus.Modulo.PontoDeVendas.Views;
using Prism.Modularity;
using Microsoft.Practices.Unity;
using Prism.Unity;

namespace Otus.Modulo.PontoDeVendas
{
    /// <summary>
    /// OnDemand means Prism loads this module only when it is asked for, not at startup. The
    /// dependency makes Prism load RestauranteModulo before this one, so registrations from that
    /// module exist before Initialize runs.
    /// </summary>
    [Module(ModuleName = "PontoDeVendaModulo", OnDemand = true)]
    [ModuleDependency("RestauranteModulo")]
    public class PontoDeVendaModulo : IModule
    {
        /// <summary>
        /// Container given by Prism through the constructor; Initialize adds every registration to
        /// it, so they are visible to the whole application, not only to this module.
        /// </summary>
        private readonly IUnityContainer _container;

        /// <summary>
        /// Unity resolves this module through the container, so the container passes itself in
        /// here.
        /// </summary>
        public PontoDeVendaModulo(IUnityContainer container)
        {
            _container = container;
        }

        /// <summary>
        /// Called by Prism once the module is loaded. Nothing is resolved here except inside
        /// factories, and those factories only run when something later asks for their type.
        /// </summary>
        public void Initialize()
        {
            // One try covers all registrations, so the first exception stops the rest. For
            // example, if the NFC-e registration threw, none of the ISatService through view-model
            // registrations would exist.
            try
            {
                // Necessário para navegação pelo Prism
                _container.RegisterTypeForNavigation<PontoDeVendasView>();
                // Navigation registration lets Prism region navigation create these views from
                // their type name.
                _container.RegisterTypeForNavigation<PontoDeVendaView>();

                // Serviço de Backup e manipulação do modo de funcionamento
                _container.RegisterType<IBackupPontoDeVendaService, BackupPontoDeVendaService>(new ContainerControlledLifetimeManager());
                // ContainerControlledLifetimeManager keeps one instance per container, so every
                // consumer shares the same mode service and its state.
                _container.RegisterType<IModoFuncionamentoService, ModoFuncionamentoService>(new ContainerControlledLifetimeManager());
                // No lifetime manager is given, so the factory runs on every resolve of
                // IList<IModoFuncionamento>. Each run calls ObterModosFuncionamento on the shared
                // singleton mode service, and its result is not cached here.
                _container.RegisterType<IList<IModoFuncionamento>>(new InjectionFactory(container => container.Resolve<IModoFuncionamentoService>().ObterModosFuncionamento()));

                //Cliente do ZenrizoActor
                _container.RegisterType(typeof(IClientActorSystem), new ContainerControlledLifetimeManager(), new InjectionFactory(container => ((PontoDeVendaClientActorSystem)container.Resolve(typeof(PontoDeVendaClientActorSystem))).Criar("PontoDeVendaZenrizoClient")));


                // Named singleton registrations: resolving SatService with the name "SatService"
                // returns the instance kept under that name. The interface mappings further down
                // are separate, unnamed registrations with their own lifetime managers.
                _container.RegisterType<SatService>("SatService", new ContainerControlledLifetimeManager());
                _container.RegisterType<EcfService>("EcfService", new ContainerControlledLifetimeManager());
                _container.RegisterType<DisplayService>("DisplayService", new ContainerControlledLifetimeManager());
                _container.RegisterType<NotaManualService>("NotaManualService", new ContainerControlledLifetimeManager());
                _container.RegisterType<MFePontoVendaService>("MFePontoVendaService", new ContainerControlledLifetimeManager());

                // Singleton built by a factory, so the state check runs once, at the first
                // resolve, and the chosen service is kept for the container's lifetime. If the
                // company's state is "SC", the factory returns PafNfceService; for any other state
                // it returns NfceService. A company change after that first resolve does not
                // switch the service. The logged company, its municipality and its state must be
                // set before the first resolve, because the factory reads them then and not during
                // Initialize. The cast on the second branch gives both results of the conditional
                // the common type INfceService.
                _container.RegisterType<INfceService>(new ContainerControlledLifetimeManager(), new InjectionFactory(container =>
                                                                                                               DadosSistema.EmpresaLogada.Municipio.Uf.Sigla == "SC"
                                                                                                                                ? container.Resolve<PafNfceService>()
                                                                                                                                : (INfceService)container.Resolve<NfceService>()));

                // Interface-to-class mappings used by constructor injection. Each has its own
                // singleton lifetime, so all consumers of an interface share one instance.
                _container.RegisterType<ISatService, SatService>(new ContainerControlledLifetimeManager());
                _container.RegisterType<IEcfService, EcfService>(new ContainerControlledLifetimeManager());
                _container.RegisterType<IDisplayService, DisplayService>(new ContainerControlledLifetimeManager());
                _container.RegisterType<IMFePontoVendaService, MFePontoVendaService>(new ContainerControlledLifetimeManager());
                _container.RegisterType<INotaManualService, NotaManualService>(new ContainerControlledLifetimeManager());
                _container.RegisterType<IRegistroVendaService, RegistroVendaService>(new ContainerControlledLifetimeManager());
                _container.RegisterType<IPafEcfService, PafEcfService>(new ContainerControlledLifetimeManager());
                _container.RegisterType<IRegistrosPafNfceService, RegistrosPafNfceService>(new ContainerControlledLifetimeManager());
                // The TEF, mobile, fuel station, pharmacy and Shipay services follow the same
                // pattern: one shared instance each, created on first resolve.
                _container.RegisterType<ITefService, TefService>(new ContainerControlledLifetimeManager());
                _container.RegisterType<IMobileService, MobileService>(new ContainerControlledLifetimeManager());
                _container.RegisterType<IPostoService, PostoService>(new ContainerControlledLifetimeManager());
                _container.RegisterType<IFarmaciaService, FarmaciaService>(new ContainerControlledLifetimeManager());
                _container.RegisterType<IShipayService, ShipayService>(new ContainerControlledLifetimeManager());

                // No lifetime manager, so each resolve of IPainelMensagem creates a new
                // PainelMensagem.
                _container.RegisterType<IPainelMensagem, PainelMensagem>();

                // Paineis Auxiliares
                // Paineis
                _container.RegisterType<PainelAtalho>();
                // Auxiliary panels are registered without a lifetime manager, so each resolve
                // creates a new instance and no state carries over between openings of a panel.
                _container.RegisterType<PainelBuscaConsumidor>();
                _container.RegisterType<PainelDocumentoFiscal>();
                _container.RegisterType<PainelTotalizacaoNotaManual>();
                _container.RegisterType<PainelTotalizacaoNotaManualPosto>();
                _container.RegisterType<PainelTotalizacaoCupomFiscal>();
                _container.RegisterType<PainelTotalizacaoSat>();
                _container.RegisterType<PainelTotalizacaoNfce>();
                _container.RegisterType<PainelTotalizacaoMFe>();
                _container.RegisterType<PainelTotalizacaoRegistroVenda>();
                _container.RegisterType<PainelEsquerdoTotalizacao>();
                _container.RegisterType<PainelParcelamento>();
                _container.RegisterType<PainelCheque>();
                _container.RegisterType<PainelMoeda>();
                _container.RegisterType<PainelBuscaConsumidorCheque>();
                _container.RegisterType<PainelBuscaAdministradoraCartao>();
                _container.RegisterType<PainelBuscaRedePos>();
                _container.RegisterType<PainelBuscaCarteiraDigital>();
                _container.RegisterType<PainelBuscaCarteiraDigitalShipay>();
                _container.RegisterType<PainelBuscaMeioPagamentoTerminalPos>();
                _container.RegisterType<PainelBuscaTaxas>();
                _container.RegisterType<PainelBuscaTaxasCarteiraDigital>();
                _container.RegisterType<PainelRegistroAutorizacaoPagamentoPos>();
                _container.RegisterType<PainelRegistroAutorizacaoPagamentoPix>();
                _container.RegisterType<PainelBuscaTipoDeVale>();
                _container.RegisterType<PainelConvenio>();
                _container.RegisterType<PainelObservacao>();
                _container.RegisterType<PainelMenuAdministrativo>();
                _container.RegisterType<PainelMenuAdministrativoCupomFiscal>();
                _container.RegisterType<PainelAbrirJornada>();
                _container.RegisterType<PainelSuprimento>();
                _container.RegisterType<PainelSangria>();
                _container.RegisterType<PainelAliquota>();
                _container.RegisterType<PainelEspecie>();
                _container.RegisterType<PainelTotalizadorNaoFiscal>();
                _container.RegisterType<PainelRelatorioGerencialComercio>();
                _container.RegisterType<PainelRelatorioGerencialFarmacia>();
                _container.RegisterType<PainelRelatorioGerencialPosto>();
                _container.RegisterType<PainelRelatorioGerencialRestaurante>();
                _container.RegisterType<PainelMapaResumo>();
                _container.RegisterType<PainelReimpressaoFechamentoTurno>();
                _container.RegisterType<PainelSincronizarRejeitadas>();
                _container.RegisterType<PainelGestaoAbastecimento>();
                _container.RegisterType<PainelImpressaoResumoFechamentoTurno>();
                _container.RegisterType<PainelBuscaProdutoServico>();
                _container.RegisterType<PainelCatalogoGrupo>();
                _container.RegisterType<PainelCatalogoProdutoServico>();
                _container.RegisterType<PainelBuscaVendedor>();
                _container.RegisterType<PainelBuscaTabelaPreco>();
                _container.RegisterType<PainelBuscaVendaPausada>();
                _container.RegisterType<PainelIndicaConsumidor>();
                _container.RegisterType<PainelBuscaConsumidorRecebimento>();
                _container.RegisterType<PainelBuscaConsumidorObservacaoPosto>();
                _container.RegisterType<PainelRecebimento>();
                _container.RegisterType<PainelBuscaRecebimento>();
                _container.RegisterType<PainelBuscaPreVenda>();
                _container.RegisterType<PainelPesquisarPreVenda>();
                _container.RegisterType<PainelPesquisarMesasContas>();
                _container.RegisterType<PainelBuscaDocumentoAuxiliarVenda>();
                _container.RegisterType<PainelBuscaFarmaciaPopular>();
                _container.RegisterType<PainelPbm>();
                _container.RegisterType<PainelConsultaAutorizacaoPbm>();
                _container.RegisterType<PainelBuscaNotaFiscalConsumidorEletronica>();
                _container.RegisterType<PainelBuscaNotaFiscalEletronica>();
                _container.RegisterType<PainelBuscaKit>();
                _container.RegisterType<PainelBuscaCupomFiscalEletronico>();
                _container.RegisterType<PainelBuscaRegistroVenda>();
                _container.RegisterType<PainelLeituraMemoriaFiscal>();
                _container.RegisterType<PainelRegistroPafEcf>();
                _container.RegisterType<PainelRegistrosPafNfce>();
                _container.RegisterType<PainelArquivoAtoCotepe1704>();
                _container.RegisterType<PainelEspelhoMemoriaFitaDetalhe>();
                _container.RegisterType<PainelVendasIdentificadasPeloCpfCnpj>();
                _container.RegisterType<PainelMenuFiscal>();
                _container.RegisterType<PainelPreset>();
                _container.RegisterType<PainelRegistroAbastecimentoDocumentoFiscalManual>();
                _container.RegisterType<PainelRegistroAbastecimentoNotaFiscalManual>();
                _container.RegisterType<PainelRegistroAbastecimentoDocumentoFiscalEletronicoManual>();
                _container.RegisterType<PainelAfericaoManual>();
                _container.RegisterType<PainelPromocaoScanntechMeioPagamento>();
                _container.RegisterType<PainelQuebraContinuidadeEncerrante>();
                _container.RegisterType<PainelAberturaTurno>();
                _container.RegisterType<PainelFechamentoTurno>();
                _container.RegisterType<PainelResumoNfceTurno>();
                _container.RegisterType<PainelRelatorioEncerrantesPorPeriodo>();
                _container.RegisterType<PainelConferencia>();
                _container.RegisterType<PainelImportarMesaConta>();
                _container.RegisterType<PainelChamarSenha>();
                _container.RegisterType<PainelResumoNfceEmitidaEmContingencia>();
                _container.RegisterType<PainelTotalizacaoPorEspecie>();
                _container.RegisterType<PainelSincronizar>();
                _container.RegisterType<PainelBuscaCupomFiscal>();
                _container.RegisterType<PainelRequisicoesExternasRegistradas>();

                // Paineis de Módulos
                _container.RegisterType<PainelModuloRequisicoesExternas>();

                // Transient as well: mesa/conta import, credit, ticket, iFood order, gift voucher
                // and NFC-e information panels get a new instance each time.
                _container.RegisterType<PainelImportacaoParcialMesaConta>();
                _container.RegisterType<PainelAdicionarMesaContaCreditoCliente>();
                _container.RegisterType<PainelBuscaTicket>();
                _container.RegisterType<PainelBuscalPedidoIfood>();
                _container.RegisterType<PainelBuscaValePresente>();
                _container.RegisterType<PainelInformacoesNfce>();

                // Transient like the panels above.
                _container.RegisterType<PainelEstornarMesaContaCredito>();
                _container.RegisterType<PainelCartaoConvenio>();

                // Paineis Esquerdo
                _container.RegisterType<PainelEsquerdoComercio>(new ContainerControlledLifetimeManager());
                // Left panels are singletons, so every resolve returns the same instance and its
                // state persists while the container lives.
                _container.RegisterType<PainelEsquerdoQrCode>(new ContainerControlledLifetimeManager());
                _container.RegisterType<PainelEsquerdoPosto>(new ContainerControlledLifetimeManager());
                _container.RegisterType<PainelEsquerdoBicos>(new ContainerControlledLifetimeManager());
                _container.RegisterType<PainelEsquerdoTanques>(new ContainerControlledLifetimeManager());

                // PainelCentroPontoVenda
                _container.RegisterType<PainelCardapioPontoDeVenda>(new ContainerControlledLifetimeManager());
                // Center panels for the menu, quick menu, add-ons, components, code entry and open
                // tables are singletons too. Their contents are shared by every view that resolves
                // them.
                _container.RegisterType<PainelMenuRapidoPontoDeVenda>(new ContainerControlledLifetimeManager());
                _container.RegisterType<PainelCardapioAdicionaisPontoVenda>(new ContainerControlledLifetimeManager());
                _container.RegisterType<PainelMenuRapidoAdicionaisPontoVenda>(new ContainerControlledLifetimeManager());
                _container.RegisterType<PainelComponentesPontoVenda>(new ContainerControlledLifetimeManager());
                _container.RegisterType<PainelMenuRapidoComponentesPontoVenda>(new ContainerControlledLifetimeManager());
                _container.RegisterType<PainelLancamentoCodigoPontoDeVenda>(new ContainerControlledLifetimeManager());
                _container.RegisterType<PainelMesasContasAbertasPontoDeVenda>(new ContainerControlledLifetimeManager());

                // ViewModelsPontoDeVenda
                _container.RegisterType<ModoFuncionamentoSat>(new ContainerControlledLifetimeManager());
                // Each operating mode has one shared view model. The mode service and the
                // factory-built mode list can hand out these same instances whenever they resolve
                // them from the container.
                _container.RegisterType<ModoFuncionamentoNotaManual>(new ContainerControlledLifetimeManager());
                _container.RegisterType<ModoFuncionamentoNotaManualPosto>(new ContainerControlledLifetimeManager());
                _container.RegisterType<ModoFuncionamentoCupomFiscal>(new ContainerControlledLifetimeManager());
                _container.RegisterType<ModoFuncionamentoNfce>(new ContainerControlledLifetimeManager());
                _container.RegisterType<ModoFuncionamentoPafNfce>(new ContainerControlledLifetimeManager());
                _container.RegisterType<ModoFuncionamentoMFe>(new ContainerControlledLifetimeManager());
                _container.RegisterType<ModoFuncionamentoRegistroVenda>(new ContainerControlledLifetimeManager());
            }
            catch (Exception e)
            {
                // The exception goes to HelperException.ShowLastException and is not rethrown.
                // Prism therefore treats the module as initialized even if only part of the
                // registrations ran, and a missing registration shows up later as a resolve
                // failure.
                HelperException.ShowLastException(e, "", false, false);
            }
        }
    }
}
