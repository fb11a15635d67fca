/*
 * Edits the output-side settings of a ConfiguracaoDto on top of what SaidaVersaoComercialViewModel
 * already handles. ProjectedAsViewModel wraps each value from Dto.Saida, or from the client
 * configuration for a few settings, in an editable view model. AtualizarDto copies those wrappers
 * back into a ConfiguracaoDto and then calls the base class. Many wrappers are built only when a
 * DadosSistema flag holds, such as restaurant or hotel, pharmacy, NFS-e transmission, non-PAF,
 * non-pet, IfoodDisponivel or the fuel-station group test, and are left unassigned otherwise.
 * AtualizarDto repeats those same tests, or uses ?. with a null-object fallback, so it never
 * dereferences a wrapper that was not built. A combo-box handler keeps the mobile carrier
 * selection in step with the chosen freight mode.
 */
namespace Otus.Modulo.Configuracoes.ViewModels
{
    #region Using

    using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
    using MelriRa.Application.Main.Dto.Cadastros.NaturezasOperacao;
    using MelriRa.Application.Main.Dto.Cadastros.Objetos;
    using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
    using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
    using MelriRa.Application.Main.Dto.Cadastros.TiposPersonalizado;
    using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
    using MelriRa.Infrastructure.Crosscutting.Config;
    using MelriRa.Infrastructure.Crosscutting.Dto;
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
    using Infraestrutura.ViewModels.Tipos;
    using Infraestrutura.Models;
    using Infraestrutura.ViewModels;
    using Otus.Modulo.Configuracoes.ViewModels.Tipos;
    using System;
    using System.Linq;
    using MelriRa.Application.Main.Dto.Movimentacoes;
    using System.Windows;

    #endregion

    /// <summary>
    /// Each property below wraps one setting for binding. Projection and write-back both run this
    /// class's work first and call the base implementation last.
    /// </summary>
    public class SaidaVersaoGerencialViewModel : SaidaVersaoComercialViewModel
    {
        /// <summary>
        /// Client configuration given at construction. ProjectedAsViewModel reads
        /// AbrirImportacaoMesaContaAoFinalizarDocumentoFiscal, RestauranteSolicitaDelivery and the
        /// two RestauranteImprimir values from it instead of from Dto.Saida.
        /// </summary>
        private readonly ConfiguracaoClient _configuracaoClientDto;

        /// <summary>
        /// Hands both arguments to the base constructor and keeps its own reference to the client
        /// configuration. The field is assigned only after the base constructor has returned.
        /// </summary>
        public SaidaVersaoGerencialViewModel(ConfiguracaoDto dto, ConfiguracaoClient configuracaoClientDto) : base(dto, configuracaoClientDto)
        {
            _configuracaoClientDto = configuracaoClientDto;
        }

        /// <summary>
        /// Email template choosers. Each one is built in ProjectedAsViewModel from the matching
        /// Dto.Saida entry, bound to EmailModeloListaView, and saved back as its Dto.
        /// </summary>
        public SelecaoViewModel<MelriRa.Application.Main.Dto.Auxiliares.EmailsModelo.EmailModeloDto> ModeloEmailDavOs { get => GetProperty(() => ModeloEmailDavOs); set => SetProperty(() => ModeloEmailDavOs, value); }
        public SelecaoViewModel<MelriRa.Application.Main.Dto.Auxiliares.EmailsModelo.EmailModeloDto> ModeloEmailComprovanteEntrega { get => GetProperty(() => ModeloEmailComprovanteEntrega); set => SetProperty(() => ModeloEmailComprovanteEntrega, value); }
        /// <summary>
        /// Plain checkbox wrappers like this one are each built from one BoleanoDto in Dto.Saida
        /// and written back unchanged as .Dto.
        /// </summary>
        public BoleanoViewModel UsarImpresso40ColunasDelivery { get => GetProperty(() => UsarImpresso40ColunasDelivery); set => SetProperty(() => UsarImpresso40ColunasDelivery, value); }
        public BoleanoViewModel SolicitarReplicacaoUltimoDelivey { get => GetProperty(() => SolicitarReplicacaoUltimoDelivey); set => SetProperty(() => SolicitarReplicacaoUltimoDelivey, value); }
        public BoleanoViewModel UsarImpresso40ColunasComprovanteEntrega { get => GetProperty(() => UsarImpresso40ColunasComprovanteEntrega); set => SetProperty(() => UsarImpresso40ColunasComprovanteEntrega, value); }
        /// <summary>
        /// The checkbox and the amount on the next line are saved independently. AtualizarDto
        /// cross-checks only the PontoDeSangria pair, not this one.
        /// </summary>
        public BoleanoViewModel SolicitarClienteAcimaValorEstipuladoDocumentoFiscal { get => GetProperty(() => SolicitarClienteAcimaValorEstipuladoDocumentoFiscal); set => SetProperty(() => SolicitarClienteAcimaValorEstipuladoDocumentoFiscal, value); }
        public DecimalSemTituloViewModel ValorEstipuladoSolicitarClienteDocumentoFiscal { get => GetProperty(() => ValorEstipuladoSolicitarClienteDocumentoFiscal); set => SetProperty(() => ValorEstipuladoSolicitarClienteDocumentoFiscal, value); }
        /// <summary>
        /// The checkbox is paired with QuantidadeEstipuladaAlertar. The quantity wrapper is built
        /// with the extra arguments 0 and int.MaxValue.
        /// </summary>
        public BoleanoViewModel AlertarUsuarioAcimaQuantidadeEstipulada { get => GetProperty(() => AlertarUsuarioAcimaQuantidadeEstipulada); set => SetProperty(() => AlertarUsuarioAcimaQuantidadeEstipulada, value); }
        public InteiroSemTituloViewModel QuantidadeEstipuladaAlertar { get => GetProperty(() => QuantidadeEstipuladaAlertar); set => SetProperty(() => QuantidadeEstipuladaAlertar, value); }
        /// <summary>
        /// The three time settings are restaurant/hotel-only. They are assigned and saved only when
        /// DadosSistema.IsRestauranteOuHotel holds.
        /// </summary>
        public InteiroViewModel TempoCancelamentoReserva { get => GetProperty(() => TempoCancelamentoReserva); set => SetProperty(() => TempoCancelamentoReserva, value); }
        public InteiroViewModel TempoIntervaloReserva { get => GetProperty(() => TempoIntervaloReserva); set => SetProperty(() => TempoIntervaloReserva, value); }
        public InteiroViewModel TempoNaoConsumo { get => GetProperty(() => TempoNaoConsumo); set => SetProperty(() => TempoNaoConsumo, value); }
        public BoleanoViewModel ImprimirDuplicataUnica { get => GetProperty(() => ImprimirDuplicataUnica); set => SetProperty(() => ImprimirDuplicataUnica, value); }
        public BoleanoViewModel ImprimirDadosFatorConversaoSaida { get => GetProperty(() => ImprimirDadosFatorConversaoSaida); set => SetProperty(() => ImprimirDadosFatorConversaoSaida, value); }
        public BoleanoViewModel ImprimirCanhotoDestacavelDavOs { get => GetProperty(() => ImprimirCanhotoDestacavelDavOs); set => SetProperty(() => ImprimirCanhotoDestacavelDavOs, value); }
        public BoleanoViewModel EnviarEmailPdv { get => GetProperty(() => EnviarEmailPdv); set => SetProperty(() => EnviarEmailPdv, value); }
        /// <summary>
        /// The properties from here to NumeroMaximoContasCliente are assigned only inside the
        /// restaurant/hotel block. SolicitarNumeroMesaAoAbrirConta additionally requires the
        /// NumeroManual table mode.
        /// </summary>
        public BoleanoViewModel SolicitarGarcomAoAbrirMesaConta { get => GetProperty(() => SolicitarGarcomAoAbrirMesaConta); set => SetProperty(() => SolicitarGarcomAoAbrirMesaConta, value); }
        public BoleanoViewModel SolicitarNumeroMesaAoAbrirConta { get => GetProperty(() => SolicitarNumeroMesaAoAbrirConta); set => SetProperty(() => SolicitarNumeroMesaAoAbrirConta, value); }
        /// <summary>
        /// Bound to Dto.Saida.SolicitarPessoaAoAbrirMesaConta. The DTO name differs from this
        /// property's name.
        /// </summary>
        public BoleanoViewModel SolicitarPessoaEMesaAoAbrirConta { get => GetProperty(() => SolicitarPessoaEMesaAoAbrirConta); set => SetProperty(() => SolicitarPessoaEMesaAoAbrirConta, value); }
        public BoleanoViewModel AgruparItensConferenciaMesaContaCliente { get => GetProperty(() => AgruparItensConferenciaMesaContaCliente); set => SetProperty(() => AgruparItensConferenciaMesaContaCliente, value); }
        public BoleanoViewModel AgruparItensImportacaoPontoDeVendas { get => GetProperty(() => AgruparItensImportacaoPontoDeVendas); set => SetProperty(() => AgruparItensImportacaoPontoDeVendas, value); }
        public BoleanoViewModel MostrarOpcaoImportarTodasPendentes { get => GetProperty(() => MostrarOpcaoImportarTodasPendentes); set => SetProperty(() => MostrarOpcaoImportarTodasPendentes, value); }
        public BoleanoViewModel ImprimirCodigoItemImpressoAmbienteDeProducao { get => GetProperty(() => ImprimirCodigoItemImpressoAmbienteDeProducao); set => SetProperty(() => ImprimirCodigoItemImpressoAmbienteDeProducao, value); }
        public BoleanoViewModel ImprimirDescricaoAmbienteImpressoAmbienteDeProducao { get => GetProperty(() => ImprimirDescricaoAmbienteImpressoAmbienteDeProducao); set => SetProperty(() => ImprimirDescricaoAmbienteImpressoAmbienteDeProducao, value); }
        public InteiroViewModel NumeroMaximoSenha { get => GetProperty(() => NumeroMaximoSenha); set => SetProperty(() => NumeroMaximoSenha, value); }
        public InteiroViewModel NumeroMinimoSenha { get => GetProperty(() => NumeroMinimoSenha); set => SetProperty(() => NumeroMinimoSenha, value); }
        public InteiroViewModel NumeroMesas { get => GetProperty(() => NumeroMesas); set => SetProperty(() => NumeroMesas, value); }
        /// <summary>
        /// Bound to Dto.Saida.NumeroMaximoMesasContasCliente, which has a different name from this
        /// property.
        /// </summary>
        public InteiroViewModel NumeroMaximoContasCliente { get => GetProperty(() => NumeroMaximoContasCliente); set => SetProperty(() => NumeroMaximoContasCliente, value); }        
        /// <summary>
        /// Not stored in Dto.Saida. Projection builds it from a fresh BoleanoDto holding the
        /// client-configuration value. AtualizarDto saves its Valor through
        /// ConfiguracaoClient.SetarAbrirImportacaoMesaContaAoFinalizarDocumentoFiscal.
        /// </summary>
        public BoleanoViewModel AbrirImportacaoMesaContaAoFinalizarDocumentoFiscal { get => GetProperty(() => AbrirImportacaoMesaContaAoFinalizarDocumentoFiscal); set => SetProperty(() => AbrirImportacaoMesaContaAoFinalizarDocumentoFiscal, value); }
        /// <summary>
        /// Client-level like the property above. It is saved through
        /// SetarRestauranteSolicitaDelivery with the plain Valor.
        /// </summary>
        public BoleanoViewModel RestauranteSolicitaDelivery { get => GetProperty(() => RestauranteSolicitaDelivery); set => SetProperty(() => RestauranteSolicitaDelivery, value); }
        public InteiroViewModel NumeroViasRecibo { get => GetProperty(() => NumeroViasRecibo); set => SetProperty(() => NumeroViasRecibo, value); }
        /// <summary>
        /// NFS-e sequence choosers. At construction each adds its own TipoSequenciaMovimentacao as
        /// the SequenciaMovimentacao parameter of its selection command.
        /// </summary>
        public SelecaoViewModel<MelriRa.Application.Main.Dto.Auxiliares.SequenciaisMovimentacoes.SequenciaMovimentacaoDto> SequenciaMovimentacaoLoteNFSe { get => GetProperty(() => SequenciaMovimentacaoLoteNFSe); set => SetProperty(() => SequenciaMovimentacaoLoteNFSe, value); }
        public SelecaoViewModel<MelriRa.Application.Main.Dto.Auxiliares.SequenciaisMovimentacoes.SequenciaMovimentacaoDto> SequenciaRpsNFSe { get => GetProperty(() => SequenciaRpsNFSe); set => SetProperty(() => SequenciaRpsNFSe, value); }
        /// <summary>
        /// A validated chooser that accepts only personalised types whose Modulo is
        /// ModuloTipoPersonalizado.DavOs.
        /// </summary>
        public SelecaoValidacaoViewModel<TipoPersonalizadoDto> OrdemServicoCampoDestaque { get => GetProperty(() => OrdemServicoCampoDestaque); set => SetProperty(() => OrdemServicoCampoDestaque, value); }

        /// <summary>
        /// Edits the value saved to Saida.TransmitirNotaFiscalServico. The NFS-e blocks of
        /// projection and save test the global DadosSistema.ConfiguracaoDto copy instead, so
        /// ticking this box does not build those wrappers during the current edit.
        /// </summary>
        public BoleanoViewModel TransmitirNotaFiscalServico { get => GetProperty(() => TransmitirNotaFiscalServico); set => SetProperty(() => TransmitirNotaFiscalServico, value); }

        /// <summary>
        /// True only when three things hold: this box is ticked,
        /// DadosSistema.PodeEmitirNotaManualRetaguarda is set, and the installation is not a fuel
        /// station. For example, a fuel station always gets false whatever the box says. Reading it
        /// dereferences TransmitirNotaFiscalServico, so ProjectedAsViewModel must have run first.
        /// </summary>
        public bool SolicitarOndeFaturarServicosDavOsVisivel => TransmitirNotaFiscalServico.Valor && Infraestrutura.Models.DadosSistema.PodeEmitirNotaManualRetaguarda && !Infraestrutura.Models.DadosSistema.IsPostoCombustivel;

        /// <summary>
        /// Sub view model for pharmacy settings held in the client configuration. It is built and
        /// projected only when DadosSistema.IsFarmacia holds.
        /// </summary>
        public FarmaciaViewModel Farmacia { get => GetProperty(() => Farmacia); set => SetProperty(() => Farmacia, value); }

        /// <summary>
        /// Always built and saved, with TipoSequenciaMovimentacao.NotaServico as its list
        /// parameter, even though the other NFS-e email and message settings depend on the global
        /// transmission flag.
        /// </summary>
        public SelecaoViewModel<MelriRa.Application.Main.Dto.Auxiliares.SequenciaisMovimentacoes.SequenciaMovimentacaoDto> SequenciaMovimentacaoNFSe { get => GetProperty(() => SequenciaMovimentacaoNFSe); set => SetProperty(() => SequenciaMovimentacaoNFSe, value); }
        /// <summary>
        /// Restaurant/hotel-only sequence chooser, built with
        /// TipoSequenciaMovimentacao.DeliveryRestaurante.
        /// </summary>
        public SelecaoViewModel<MelriRa.Application.Main.Dto.Auxiliares.SequenciaisMovimentacoes.SequenciaMovimentacaoDto> SequenciaDeliveryRestaurante { get => GetProperty(() => SequenciaDeliveryRestaurante); set => SetProperty(() => SequenciaDeliveryRestaurante, value); }
        /// <summary>
        /// These NFS-e template choosers exist only when the global DadosSistema.ConfiguracaoDto
        /// has TransmitirNotaFiscalServico ticked.
        /// </summary>
        public SelecaoViewModel<MelriRa.Application.Main.Dto.Auxiliares.EmailsModelo.EmailModeloDto> ModeloEmailNotaFiscalServicoEletronica { get => GetProperty(() => ModeloEmailNotaFiscalServicoEletronica); set => SetProperty(() => ModeloEmailNotaFiscalServicoEletronica, value); }
        public SelecaoViewModel<MelriRa.Application.Main.Dto.Auxiliares.EmailsModelo.EmailModeloDto> ModeloEmailNotaFiscalServicoEletronicaCancelada { get => GetProperty(() => ModeloEmailNotaFiscalServicoEletronicaCancelada); set => SetProperty(() => ModeloEmailNotaFiscalServicoEletronicaCancelada, value); }
        public BoleanoViewModel EnviarEmailBoletoNFSe { get => GetProperty(() => EnviarEmailBoletoNFSe); set => SetProperty(() => EnviarEmailBoletoNFSe, value); }
        public BoleanoViewModel DeveQuebrarLinhaDiscriminacaoServico { get => GetProperty(() => DeveQuebrarLinhaDiscriminacaoServico); set => SetProperty(() => DeveQuebrarLinhaDiscriminacaoServico, value); }
        public BoleanoViewModel ImprimirDadosPagamentoNaDiscriminacaoServico { get => GetProperty(() => ImprimirDadosPagamentoNaDiscriminacaoServico); set => SetProperty(() => ImprimirDadosPagamentoNaDiscriminacaoServico, value); }
        public BoleanoViewModel RegistrarDadosObjetoNaObservacaoDoServicoAoFaturar { get => GetProperty(() => RegistrarDadosObjetoNaObservacaoDoServicoAoFaturar); set => SetProperty(() => RegistrarDadosObjetoNaObservacaoDoServicoAoFaturar, value); }
        public BoleanoViewModel AgruparServicosAoFaturarDavOs { get => GetProperty(() => AgruparServicosAoFaturarDavOs); set => SetProperty(() => AgruparServicosAoFaturarDavOs, value); }
        public TextoViewModel MensagemRodapeDavOs { get => GetProperty(() => MensagemRodapeDavOs); set => SetProperty(() => MensagemRodapeDavOs, value); }
        public TextoViewModel MensagemCanhotoDavOs { get => GetProperty(() => MensagemCanhotoDavOs); set => SetProperty(() => MensagemCanhotoDavOs, value); }
        public BoleanoViewModel MontarComposicaoAutomaticamente { get => GetProperty(() => MontarComposicaoAutomaticamente); set => SetProperty(() => MontarComposicaoAutomaticamente, value); }
        public BoleanoViewModel ImprimirPedidoNoAmbienteDeProducao { get => GetProperty(() => ImprimirPedidoNoAmbienteDeProducao); set => SetProperty(() => ImprimirPedidoNoAmbienteDeProducao, value); }
        public InteiroViewModel NumeroViasPreVenda { get => GetProperty(() => NumeroViasPreVenda); set => SetProperty(() => NumeroViasPreVenda, value); }
        public BoleanoViewModel IniciarDavOsComClienteConsumidor { get => GetProperty(() => IniciarDavOsComClienteConsumidor); set => SetProperty(() => IniciarDavOsComClienteConsumidor, value); }
        public BoleanoViewModel ImprimirNotaPromissoria40Colunas { get => GetProperty(() => ImprimirNotaPromissoria40Colunas); set => SetProperty(() => ImprimirNotaPromissoria40Colunas, value); }
        public BoleanoViewModel ImprimirDadosDoEncerranteItemDanfeNfce { get => GetProperty(() => ImprimirDadosDoEncerranteItemDanfeNfce); set => SetProperty(() => ImprimirDadosDoEncerranteItemDanfeNfce, value); }
        public BoleanoViewModel RestauranteImprimirDemonstrativoConsumo { get => GetProperty(() => RestauranteImprimirDemonstrativoConsumo); set => SetProperty(() => RestauranteImprimirDemonstrativoConsumo, value); }
        public BoleanoViewModel RestauranteImprimirAmbienteProducaoPainelPedido { get => GetProperty(() => RestauranteImprimirAmbienteProducaoPainelPedido); set => SetProperty(() => RestauranteImprimirAmbienteProducaoPainelPedido, value); }
        public BoleanoViewModel UtilizarPainelPedidos { get => GetProperty(() => UtilizarPainelPedidos); set => SetProperty(() => UtilizarPainelPedidos, value); }
        public TextoViewModel MensagemRodapeConferenciaMesaConta { get => GetProperty(() => MensagemRodapeConferenciaMesaConta); set => SetProperty(() => MensagemRodapeConferenciaMesaConta, value); }
        public BoleanoViewModel ConfirmarPedidosAutomaticamente { get => GetProperty(() => ConfirmarPedidosAutomaticamente); set => SetProperty(() => ConfirmarPedidosAutomaticamente, value); }
        public BoleanoViewModel AbrirPreVendaAutomaticamenteAoInformarCodigoBarras { get => GetProperty(() => AbrirPreVendaAutomaticamenteAoInformarCodigoBarras); set => SetProperty(() => AbrirPreVendaAutomaticamenteAoInformarCodigoBarras, value); }
        /// <summary>
        /// Options list filled with the exit natures of operation from Dto.OpcoesNaturezaOperacao.
        /// The setting is stored as the selected item's Descricao text, not as the DTO.
        /// </summary>
        public Lista<NaturezaOperacaoDto> OpcoesNaturezasOperacaoPadraoMobile { get => GetProperty(() => OpcoesNaturezasOperacaoPadraoMobile); set => SetProperty(() => OpcoesNaturezasOperacaoPadraoMobile, value); }
        /// <summary>
        /// Default mobile NF-e operations for inside and outside the state. Both are chosen from
        /// OperacaoFiscalListaView and saved unconditionally.
        /// </summary>
        public SelecaoViewModel<OperacaoFiscalDto> CfopPadraoNfeMobileDentroEstado { get => GetProperty(() => CfopPadraoNfeMobileDentroEstado); set => SetProperty(() => CfopPadraoNfeMobileDentroEstado, value); }
        public SelecaoViewModel<OperacaoFiscalDto> CfopPadraoNfeMobileForaEstado { get => GetProperty(() => CfopPadraoNfeMobileForaEstado); set => SetProperty(() => CfopPadraoNfeMobileForaEstado, value); }
        /// <summary>
        /// Assigned only when DadosSistema.IfoodDisponivel holds. AtualizarDto calls it through ?.,
        /// so it is skipped when unassigned.
        /// </summary>
        public IfoodViewModel IfoodViewModel { get => GetProperty(() => IfoodViewModel); set => SetProperty(() => IfoodViewModel, value); }
        public BoleanoViewModel ImprimirEtiquetaObjetoEmPapelContinuo { get => GetProperty(() => ImprimirEtiquetaObjetoEmPapelContinuo); set => SetProperty(() => ImprimirEtiquetaObjetoEmPapelContinuo, value); }
        public InteiroViewModel NumeroViasDelivery { get => GetProperty(() => NumeroViasDelivery); set => SetProperty(() => NumeroViasDelivery, value); }
        public BoleanoViewModel EnviarBoletoNFSeNoMesmoEmail { get => GetProperty(() => EnviarBoletoNFSeNoMesmoEmail); set => SetProperty(() => EnviarBoletoNFSeNoMesmoEmail, value); }
        /// <summary>
        /// Checkbox and amount pair. On save it throws when the box is ticked and the amount is
        /// zero or below.
        /// </summary>
        public BoleanoViewModel PontoDeSangria { get => GetProperty(() => PontoDeSangria); set => SetProperty(() => PontoDeSangria, value); }
        public DecimalSemTituloViewModel ValorEstipuladoPontoDeSangria { get => GetProperty(() => ValorEstipuladoPontoDeSangria); set => SetProperty(() => ValorEstipuladoPontoDeSangria, value); }
        public TextoViewModel MensagemRodapePreVenda { get => GetProperty(() => MensagemRodapePreVenda); set => SetProperty(() => MensagemRodapePreVenda, value); }
        public BoleanoViewModel UtilizarPainelPedidosPontoDeVenda { get => GetProperty(() => UtilizarPainelPedidosPontoDeVenda); set => SetProperty(() => UtilizarPainelPedidosPontoDeVenda, value); }
        public BoleanoViewModel UtilizarFonteMaiorImprimirPedidoNoAmbienteDeProducao { get => GetProperty(() => UtilizarFonteMaiorImprimirPedidoNoAmbienteDeProducao); set => SetProperty(() => UtilizarFonteMaiorImprimirPedidoNoAmbienteDeProducao, value); }
        public BoleanoViewModel UtilizarFundoPretoNosItensImprimirPedidoNoAmbienteDeProducao { get => GetProperty(() => UtilizarFundoPretoNosItensImprimirPedidoNoAmbienteDeProducao); set => SetProperty(() => UtilizarFundoPretoNosItensImprimirPedidoNoAmbienteDeProducao, value); }
        /// <summary>
        /// Pharmacy-only credentials, built and saved only under DadosSistema.IsFarmacia. The
        /// password uses SenhaViewModel rather than TextoViewModel.
        /// </summary>
        public TextoViewModel EmailSngpcAnvisa { get => GetProperty(() => EmailSngpcAnvisa); set => SetProperty(() => EmailSngpcAnvisa, value); }
        public SenhaViewModel SenhaSngpcAnvisa { get => GetProperty(() => SenhaSngpcAnvisa); set => SetProperty(() => SenhaSngpcAnvisa, value); }
        public SelecaoViewModel<MelriRa.Application.Main.Dto.Auxiliares.SequenciaisMovimentacoes.SequenciaMovimentacaoDto> SequenciaTotemAutoatendimento { get => GetProperty(() => SequenciaTotemAutoatendimento); set => SetProperty(() => SequenciaTotemAutoatendimento, value); }
        /// <summary>
        /// Assigned and saved only when the installation is not DadosSistema.IsPet.
        /// </summary>
        public SelecaoViewModel<ObjetoDto> ObjetoPadrao { get => GetProperty(() => ObjetoPadrao); set => SetProperty(() => ObjetoPadrao, value); }
        public InteiroViewModel NumeroViasComprovantePbm { get => GetProperty(() => NumeroViasComprovantePbm); set => SetProperty(() => NumeroViasComprovantePbm, value); }
        public SelecaoViewModel<ObservacaoDadoAdicionalDto> ObservacaoContratoLocacaoPadrao { get => GetProperty(() => ObservacaoContratoLocacaoPadrao); set => SetProperty(() => ObservacaoContratoLocacaoPadrao, value); }
        public BoleanoViewModel PermitirPreVendaComClienteConsumidor { get => GetProperty(() => PermitirPreVendaComClienteConsumidor); set => SetProperty(() => PermitirPreVendaComClienteConsumidor, value); }
        /// <summary>
        /// WhatsApp-template choosers bound to MensagemWhatsappModeloListaView. The two NFS-e ones
        /// further down share the global transmission-flag guard.
        /// </summary>
        public SelecaoViewModel<MelriRa.Application.Main.Dto.Auxiliares.MensagensWhatsappModelo.MensagemWhatsappModeloDto> ModeloMensagemDavOs { get => GetProperty(() => ModeloMensagemDavOs); set => SetProperty(() => ModeloMensagemDavOs, value); }
        public SelecaoViewModel<MelriRa.Application.Main.Dto.Auxiliares.MensagensWhatsappModelo.MensagemWhatsappModeloDto> ModeloMensagemComprovanteEntrega { get => GetProperty(() => ModeloMensagemComprovanteEntrega); set => SetProperty(() => ModeloMensagemComprovanteEntrega, value); }
        public SelecaoViewModel<MelriRa.Application.Main.Dto.Auxiliares.MensagensWhatsappModelo.MensagemWhatsappModeloDto> ModeloMensagemNotaFiscalServicoEletronica { get => GetProperty(() => ModeloMensagemNotaFiscalServicoEletronica); set => SetProperty(() => ModeloMensagemNotaFiscalServicoEletronica, value); }
        public SelecaoViewModel<MelriRa.Application.Main.Dto.Auxiliares.MensagensWhatsappModelo.MensagemWhatsappModeloDto> ModeloMensagemNotaFiscalServicoEletronicaCancelada { get => GetProperty(() => ModeloMensagemNotaFiscalServicoEletronicaCancelada); set => SetProperty(() => ModeloMensagemNotaFiscalServicoEletronicaCancelada, value); }
        public SelecaoViewModel<MelriRa.Application.Main.Dto.Auxiliares.SequenciaisMovimentacoes.SequenciaMovimentacaoDto> SequenciaPedirMenu { get => GetProperty(() => SequenciaPedirMenu); set => SetProperty(() => SequenciaPedirMenu, value); }
        public BoleanoViewModel UtilizarPagamentoNaPreVenda { get => GetProperty(() => UtilizarPagamentoNaPreVenda); set => SetProperty(() => UtilizarPagamentoNaPreVenda, value); }
        public BoleanoViewModel AtualizarMapaMesasContasAbertasAutomaticamente { get => GetProperty(() => AtualizarMapaMesasContasAbertasAutomaticamente); set => SetProperty(() => AtualizarMapaMesasContasAbertasAutomaticamente, value); }
        public BoleanoViewModel SolicitarOndeFaturarServicosDavOs { get => GetProperty(() => SolicitarOndeFaturarServicosDavOs); set => SetProperty(() => SolicitarOndeFaturarServicosDavOs, value); }
        public BoleanoViewModel ManterItemRemovidoDav { get => GetProperty(() => ManterItemRemovidoDav); set => SetProperty(() => ManterItemRemovidoDav, value); }
        /// <summary>
        /// Built and saved only for administrators or when DadosSistema.ContemModuloAdicional(162)
        /// holds.
        /// </summary>
        public BoleanoViewModel UtilizarPainelMenuRapidoComoPadrao { get => GetProperty(() => UtilizarPainelMenuRapidoComoPadrao); set => SetProperty(() => UtilizarPainelMenuRapidoComoPadrao, value); }
        public TextoViewModel DescricaoItemAgrupadoAoFaturarDavOs { get => GetProperty(() => DescricaoItemAgrupadoAoFaturarDavOs); set => SetProperty(() => DescricaoItemAgrupadoAoFaturarDavOs, value); }
        public BoleanoViewModel ImprimirValoresDescritivoConcatenado { get => GetProperty(() => ImprimirValoresDescritivoConcatenado); set => SetProperty(() => ImprimirValoresDescritivoConcatenado, value); }
        public InteiroViewModel QuantidadePaineisSenha { get => GetProperty(() => QuantidadePaineisSenha); set => SetProperty(() => QuantidadePaineisSenha, value); }
        /// <summary>
        /// A combo wrapper built straight from Dto.Saida.RegistrosPorPaginaOrdemServico and saved
        /// back as its Dto.
        /// </summary>
        public ComboBoxViewModel RegistrosPorPaginaOrdemServico { get => GetProperty(() => RegistrosPorPaginaOrdemServico); set => SetProperty(() => RegistrosPorPaginaOrdemServico, value); }
        public BoleanoViewModel MostrarSomenteLotesValidos { get => GetProperty(() => MostrarSomenteLotesValidos); set => SetProperty(() => MostrarSomenteLotesValidos, value); }
        public BoleanoViewModel SolicitarEmissaoNfePessoaJuridica { get => GetProperty(() => SolicitarEmissaoNfePessoaJuridica); set => SetProperty(() => SolicitarEmissaoNfePessoaJuridica, value); }
        /// <summary>
        /// Chooser over ProdutoServicoListaView, saved unconditionally.
        /// </summary>
        public SelecaoViewModel<ProdutoServicoEmpresaDto> ProdutoServicoConsumacaoMinima { get => GetProperty(() => ProdutoServicoConsumacaoMinima); set => SetProperty(() => ProdutoServicoConsumacaoMinima, value); }
        public BoleanoViewModel DeliveryEntregaGratis { get => GetProperty(() => DeliveryEntregaGratis); set => SetProperty(() => DeliveryEntregaGratis, value); }
        public DecimalSemTituloViewModel ValorMinimoDeliveryEntregaGratis { get => GetProperty(() => ValorMinimoDeliveryEntregaGratis); set => SetProperty(() => ValorMinimoDeliveryEntregaGratis, value); }
        public BoleanoViewModel ImprimirPreVendaEmFolhaA4 { get => GetProperty(() => ImprimirPreVendaEmFolhaA4); set => SetProperty(() => ImprimirPreVendaEmFolhaA4, value); }
        /// <summary>
        /// Unlike the other amounts, this one is a DecimalViewModel built with no extra argument.
        /// </summary>
        public DecimalViewModel CouvertArtistico { get => GetProperty(() => CouvertArtistico); set => SetProperty(() => CouvertArtistico, value); }
        public TextoViewModel ObservacaoPadraoNFSe { get => GetProperty(() => ObservacaoPadraoNFSe); set => SetProperty(() => ObservacaoPadraoNFSe, value); }
        /// <summary>
        /// Its combo box raises AlterouItemSelecionadoEvent, handled below, which controls
        /// TransportadoraPadraoMobile and whether the carrier chooser is visible.
        /// </summary>
        public ComboBoxViewModel ModalidadeFretePadraoMobile { get => GetProperty(() => ModalidadeFretePadraoMobile); set => SetProperty(() => ModalidadeFretePadraoMobile, value); }
        /// <summary>
        /// Runs on each change of the freight-mode selection and reads the combo box directly. When
        /// the new item's Codigo equals 9, it clears the carrier chooser. In every case it raises a
        /// change for TransportadoraPadraoMobileVisivel. For example, choosing code 9 hides and
        /// empties the carrier; choosing another code afterwards shows the empty chooser again. It
        /// dereferences TransportadoraPadraoMobile, so that property must be assigned before any
        /// selection change.
        /// </summary>
        void ComboBoxOnAlterouItemSelecionadoEvent(object sender, CodigoDescricaoDto codigoDescricaoDto)
        {
            // Codigo.Equals(9) compares against the int 9. Every other code keeps the current
            // carrier.
            if (ModalidadeFretePadraoMobile.ComboBox.ItemSelecionado.Codigo.Equals(9))
            {
                // Referencia and DescricaoReferencia are both reset, so no code or description of
                // the previous carrier remains in the chooser.
                TransportadoraPadraoMobile.Referencia = string.Empty;
                TransportadoraPadraoMobile.DescricaoReferencia = null;
            }
            // Raised outside the if, because moving from code 9 back to another code must make the
            // chooser visible again as well.
            RaisePropertyChanged(() => TransportadoraPadraoMobileVisivel);
        }

        /// <summary>
        /// False exactly when the selected freight-mode item's Codigo equals 9. It is recomputed on
        /// every read, and the handler above notifies the view. It needs
        /// ModalidadeFretePadraoMobile to have been built.
        /// </summary>
        public bool TransportadoraPadraoMobileVisivel => !ModalidadeFretePadraoMobile.ComboBox.ItemSelecionado.Codigo.Equals(9);
        /// <summary>
        /// Declared as SelecaoViewModel but assigned a SelecaoValidacaoViewModel that accepts only
        /// persons with carrier data.
        /// </summary>
        public SelecaoViewModel<PessoaDto> TransportadoraPadraoMobile { get => GetProperty(() => TransportadoraPadraoMobile); set => SetProperty(() => TransportadoraPadraoMobile, value); }
        public BoleanoViewModel ImprimirPreferencialmenteNomeFantasia { get => GetProperty(() => ImprimirPreferencialmenteNomeFantasia); set => SetProperty(() => ImprimirPreferencialmenteNomeFantasia, value); }
        public BoleanoViewModel SolicitarImpressaoImagensItensMovimentacao { get => GetProperty(() => SolicitarImpressaoImagensItensMovimentacao); set => SetProperty(() => SolicitarImpressaoImagensItensMovimentacao, value); }
        public BoleanoViewModel SolicitarImpressaoImagensAnexasDavOs { get => GetProperty(() => SolicitarImpressaoImagensAnexasDavOs); set => SetProperty(() => SolicitarImpressaoImagensAnexasDavOs, value); }

        /// <summary>
        /// Builds every editable wrapper from the current Dto.Saida, or from client configuration
        /// for client-level settings, then runs the base projection last. Blocks guarded by
        /// DadosSistema flags leave their properties unassigned when the flag is false.
        /// AtualizarDto repeats those guards, so both methods must change together. A property made
        /// conditional here without a matching guard or ?. there is dereferenced unassigned on
        /// save.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            // The string argument names the list view each chooser is tied to. All email choosers
            // share EmailModeloListaView, and all message choosers share
            // MensagemWhatsappModeloListaView.
            ModeloEmailDavOs = new SelecaoViewModel<MelriRa.Application.Main.Dto.Auxiliares.EmailsModelo.EmailModeloDto>(Dto.Saida.ModeloEmailDavOs, "EmailModeloListaView", true);
            ModeloEmailComprovanteEntrega = new SelecaoViewModel<MelriRa.Application.Main.Dto.Auxiliares.EmailsModelo.EmailModeloDto>(Dto.Saida.ModeloEmailComprovanteEntrega, "EmailModeloListaView", true);
            ModeloMensagemDavOs = new SelecaoViewModel<MelriRa.Application.Main.Dto.Auxiliares.MensagensWhatsappModelo.MensagemWhatsappModeloDto>(Dto.Saida.ModeloMensagemDavOs, "MensagemWhatsappModeloListaView", true);
            ModeloMensagemComprovanteEntrega = new SelecaoViewModel<MelriRa.Application.Main.Dto.Auxiliares.MensagensWhatsappModelo.MensagemWhatsappModeloDto>(Dto.Saida.ModeloMensagemComprovanteEntrega, "MensagemWhatsappModeloListaView", true);
            UsarImpresso40ColunasDelivery = new BoleanoViewModel(Dto.Saida.UsarImpresso40ColunasDelivery);
            SolicitarReplicacaoUltimoDelivey = new BoleanoViewModel(Dto.Saida.SolicitarReplicacaoUltimoDelivey);
            UsarImpresso40ColunasComprovanteEntrega = new BoleanoViewModel(Dto.Saida.UsarImpresso40ColunasComprovanteEntrega);
            SolicitarClienteAcimaValorEstipuladoDocumentoFiscal = new BoleanoViewModel(Dto.Saida.SolicitarClienteAcimaValorEstipuladoDocumentoFiscal);
            // Built with 0 as the second argument, as are the other DecimalSemTituloViewModel
            // amounts further down.
            ValorEstipuladoSolicitarClienteDocumentoFiscal = new DecimalSemTituloViewModel(Dto.Saida.ValorEstipuladoSolicitarClienteDocumentoFiscal, 0);
            AlertarUsuarioAcimaQuantidadeEstipulada = new BoleanoViewModel(Dto.Saida.AlertarUsuarioAcimaQuantidadeEstipulada);
            // The extra arguments 0 and int.MaxValue together span every non-negative int.
            QuantidadeEstipuladaAlertar = new InteiroSemTituloViewModel(Dto.Saida.QuantidadeEstipuladaAlertar, 0, int.MaxValue);
            ImprimirDuplicataUnica = new BoleanoViewModel(Dto.Saida.ImprimirDuplicataUnica);
            ImprimirDadosFatorConversaoSaida = new BoleanoViewModel(Dto.Saida.ImprimirDadosFatorConversaoSaida);
            ImprimirCanhotoDestacavelDavOs = new BoleanoViewModel(Dto.Saida.ImprimirCanhotoDestacavelDavOs);
            EnviarEmailPdv = new BoleanoViewModel(Dto.Saida.EnviarEmailPdv);
            // Always assigned here, so the ?. fallback used for it in AtualizarDto applies only if
            // projection has not run.
            NumeroViasRecibo = new InteiroViewModel(Dto.Saida.NumeroViasRecibo);
            // Each sequence chooser in this method, six in all, adds a SequenciaMovimentacao
            // parameter with a distinct TipoSequenciaMovimentacao. The shared
            // SequenciaMovimentacaoListaView therefore receives a different type for each setting.
            SequenciaMovimentacaoLoteNFSe = new SelecaoViewModel<MelriRa.Application.Main.Dto.Auxiliares.SequenciaisMovimentacoes.SequenciaMovimentacaoDto>(Dto.Saida.SequenciaMovimentacaoLoteNFSe, "SequenciaMovimentacaoListaView", true);
            SequenciaMovimentacaoLoteNFSe.SelecaoCommandParameter.Parametros.Add("SequenciaMovimentacao", TipoSequenciaMovimentacao.NumeroLoteNfse);
            SequenciaRpsNFSe = new SelecaoViewModel<MelriRa.Application.Main.Dto.Auxiliares.SequenciaisMovimentacoes.SequenciaMovimentacaoDto>(Dto.Saida.SequenciaRpsNFSe, "SequenciaMovimentacaoListaView", true);
            SequenciaRpsNFSe.SelecaoCommandParameter.Parametros.Add("SequenciaMovimentacao", TipoSequenciaMovimentacao.RpsNfse);
            SequenciaMovimentacaoNFSe = new SelecaoViewModel<MelriRa.Application.Main.Dto.Auxiliares.SequenciaisMovimentacoes.SequenciaMovimentacaoDto>(Dto.Saida.SequenciaMovimentacaoNFSe, "SequenciaMovimentacaoListaView", true);
            SequenciaMovimentacaoNFSe.SelecaoCommandParameter.Parametros.Add("SequenciaMovimentacao", TipoSequenciaMovimentacao.NotaServico);
            // The validator accepts a TipoPersonalizadoDto only when its Modulo equals
            // ModuloTipoPersonalizado.DavOs. The message given is the error for any other module.
            OrdemServicoCampoDestaque = new SelecaoValidacaoViewModel<TipoPersonalizadoDto>(Dto.Saida.OrdemServicoCampoDestaque, "TipoPersonalizadoListaView", new ValidateParameter<TipoPersonalizadoDto>(x => x.Modulo.Equals(ModuloTipoPersonalizado.DavOs), "Selecione um campo personalizado do módulo 'DAV-OS'"), true);
            TransmitirNotaFiscalServico = new BoleanoViewModel(Dto.Saida.TransmitirNotaFiscalServico);
            MensagemRodapeDavOs = new TextoViewModel(Dto.Saida.MensagemRodapeDavOs);
            MensagemCanhotoDavOs = new TextoViewModel(Dto.Saida.MensagemCanhotoDavOs);
            // The second string argument is a hint note. Several BoleanoViewModel constructions
            // below carry notes the same way.
            MontarComposicaoAutomaticamente = new BoleanoViewModel(Dto.Saida.MontarComposicaoAutomaticamente, "* Função não suportada quando composição controlada por lotes");
            NumeroViasPreVenda = new InteiroViewModel(Dto.Saida.NumeroViasPreVenda);
            IniciarDavOsComClienteConsumidor = new BoleanoViewModel(Dto.Saida.IniciarDavOsComClienteConsumidor);
            ImprimirNotaPromissoria40Colunas = new BoleanoViewModel(Dto.Saida.ImprimirNotaPromissoria40Colunas);
            ImprimirPedidoNoAmbienteDeProducao = new BoleanoViewModel(Dto.Saida.ImprimirPedidoNoAmbienteDeProducao);
            UtilizarFonteMaiorImprimirPedidoNoAmbienteDeProducao = new BoleanoViewModel(Dto.Saida.UtilizarFonteMaiorImprimirPedidoNoAmbienteDeProducao);
            UtilizarFundoPretoNosItensImprimirPedidoNoAmbienteDeProducao = new BoleanoViewModel(Dto.Saida.UtilizarFundoPretoNosItensImprimirPedidoNoAmbienteDeProducao);
            SolicitarOndeFaturarServicosDavOs = new BoleanoViewModel(Dto.Saida.SolicitarOndeFaturarServicosDavOs);
            RegistrosPorPaginaOrdemServico = new ComboBoxViewModel(Dto.Saida.RegistrosPorPaginaOrdemServico);
            ObservacaoPadraoNFSe = new TextoViewModel(Dto.Saida.ObservacaoPadraoNFSe);
            // Restaurant/hotel block. Everything assigned here is read in the matching block of
            // AtualizarDto, mostly without null checks.
            if (DadosSistema.IsRestauranteOuHotel)
            {
                TempoCancelamentoReserva = new InteiroViewModel(Dto.Saida.TempoCancelamentoReserva);
                TempoIntervaloReserva = new InteiroViewModel(Dto.Saida.TempoIntervaloReserva);
                TempoNaoConsumo = new InteiroViewModel(Dto.Saida.TempoNaoConsumo);
                SolicitarGarcomAoAbrirMesaConta = new BoleanoViewModel(Dto.Saida.SolicitarGarcomAoAbrirMesaConta);
                // Reads Dto.Saida.SolicitarPessoaAoAbrirMesaConta into the differently named
                // SolicitarPessoaEMesaAoAbrirConta.
                SolicitarPessoaEMesaAoAbrirConta = new BoleanoViewModel(Dto.Saida.SolicitarPessoaAoAbrirMesaConta);
                AgruparItensConferenciaMesaContaCliente = new BoleanoViewModel(Dto.Saida.AgruparItensConferenciaMesaContaCliente);
                AgruparItensImportacaoPontoDeVendas = new BoleanoViewModel(Dto.Saida.AgruparItensImportacaoPontoDeVendas);
                NumeroMaximoSenha = new InteiroViewModel(Dto.Saida.NumeroMaximoSenha);
                NumeroMinimoSenha = new InteiroViewModel(Dto.Saida.NumeroMinimoSenha);
                NumeroMesas = new InteiroViewModel(Dto.Saida.NumeroMesas);
                // Maps Dto.Saida.NumeroMaximoMesasContasCliente to NumeroMaximoContasCliente.
                // AtualizarDto writes it back to the same DTO field.
                NumeroMaximoContasCliente = new InteiroViewModel(Dto.Saida.NumeroMaximoMesasContasCliente);
                UtilizarPainelPedidos = new BoleanoViewModel(Dto.Saida.UtilizarPainelPedidos);
                UtilizarPainelPedidosPontoDeVenda = new BoleanoViewModel(Dto.Saida.UtilizarPainelPedidosPontoDeVenda);
                MensagemRodapeConferenciaMesaConta = new TextoViewModel(Dto.Saida.MensagemRodapeConferenciaMesaConta);
                MostrarOpcaoImportarTodasPendentes = new BoleanoViewModel(Dto.Saida.MostrarOpcaoImportarTodasPendentes);
                ImprimirCodigoItemImpressoAmbienteDeProducao = new BoleanoViewModel(Dto.Saida.ImprimirCodigoItemImpressoAmbienteDeProducao);
                ImprimirDescricaoAmbienteImpressoAmbienteDeProducao = new BoleanoViewModel(Dto.Saida.ImprimirDescricaoAmbienteImpressoAmbienteDeProducao);

                // Built only when the table mode is NumeroManual, even inside the restaurant
                // block. AtualizarDto therefore saves it with ?. and a BoleanoDtoNull fallback.
                if (DadosSistema.TipoMesaConta == TipoMesaContaCliente.NumeroManual)
                {
                    SolicitarNumeroMesaAoAbrirConta = new BoleanoViewModel(Dto.Saida.SolicitarNumeroMesaAoAbrirConta);
                }

                // The title embeds DadosSistema.TipoRestaurante. Valor is taken from the client
                // configuration field, not from Dto.Saida.
                AbrirImportacaoMesaContaAoFinalizarDocumentoFiscal = new BoleanoViewModel(new BoleanoDto
                {
                    Titulo = $"Abrir importação {DadosSistema.TipoRestaurante} após finalizar documento fiscal",
                    Valor = _configuracaoClientDto.AbrirImportacaoMesaContaAoFinalizarDocumentoFiscal
                });

                // Also client-level: its value comes from _configuracaoClientDto and is saved
                // through SetarRestauranteSolicitaDelivery.
                RestauranteSolicitaDelivery = new BoleanoViewModel(new BoleanoDto
                {
                    Titulo = "Solicitar entrega ao gravar mesa/conta cliente",
                    Valor = _configuracaoClientDto.RestauranteSolicitaDelivery
                });

                // Restaurant-only sequence chooser, with
                // TipoSequenciaMovimentacao.DeliveryRestaurante added as its list parameter.
                SequenciaDeliveryRestaurante = new SelecaoViewModel<MelriRa.Application.Main.Dto.Auxiliares.SequenciaisMovimentacoes.SequenciaMovimentacaoDto>(Dto.Saida.SequenciaDeliveryRestaurante, "SequenciaMovimentacaoListaView", true);
                SequenciaDeliveryRestaurante.SelecaoCommandParameter.Parametros.Add("SequenciaMovimentacao", TipoSequenciaMovimentacao.DeliveryRestaurante);

                // Not built under PAF. Saving then falls back to false through ?.Valor ?? false.
                if (!DadosSistema.IsPaf)
                {
                    RestauranteImprimirDemonstrativoConsumo = new BoleanoViewModel(new BoleanoDto
                    {
                        Titulo = "Imprimir demonstrativo de consumo ao gravar mesa/conta cliente",
                        Valor = _configuracaoClientDto.RestauranteImprimirDemonstrativoConsumo
                    },"* Configuração específica desse computador");
                }

                // A null client value defaults to true here. For example, an unset field shows
                // ticked, and saving stores true unless the user unticks it.
                RestauranteImprimirAmbienteProducaoPainelPedido = new BoleanoViewModel(new BoleanoDto
                {
                    Titulo = "Imprimir/Mostrar no ambiente de produção ao gravar mesa/conta cliente",
                    Valor = _configuracaoClientDto.RestauranteImprimirAmbienteProducaoPainelPedido ?? true
                }, "* Configuração específica desse computador");

                // Restaurant-only sequence chooser, with TipoSequenciaMovimentacao.PedirMenu added
                // as its list parameter.
                SequenciaPedirMenu = new SelecaoViewModel<MelriRa.Application.Main.Dto.Auxiliares.SequenciaisMovimentacoes.SequenciaMovimentacaoDto>(Dto.Saida.SequenciaPedirMenu, "SequenciaMovimentacaoListaView", true);
                SequenciaPedirMenu.SelecaoCommandParameter.Parametros.Add("SequenciaMovimentacao", TipoSequenciaMovimentacao.PedirMenu);

                // The title picks "Contas" when TipoRestaurante equals "Conta cliente" and "Mesas"
                // for any other value. Valor is read from ConfiguracaoClientDto rather than
                // _configuracaoClientDto.
                AtualizarMapaMesasContasAbertasAutomaticamente = new BoleanoViewModel(new BoleanoDto
                {
                    Titulo = $"Atualizar listas automaticamente (Mapa de mesas e {(Models.DadosSistema.TipoRestaurante == "Conta cliente" ? "Contas" : "Mesas")} abertas)",
                    Valor = ConfiguracaoClientDto.AtualizarMapaMesasContasAbertasAutomaticamente
                }, "* A consulta é realizada a cada 30 segundos, o que pode impactar a performance, especialmente em cenários com grande volume de dados processados");

                QuantidadePaineisSenha = new InteiroViewModel(Dto.Saida.QuantidadePaineisSenha);
            }

            // Built whatever the business type, and saved without a guard.
            SequenciaTotemAutoatendimento = new SelecaoViewModel<MelriRa.Application.Main.Dto.Auxiliares.SequenciaisMovimentacoes.SequenciaMovimentacaoDto>(Dto.Saida.SequenciaTotemAutoatendimento, "SequenciaMovimentacaoListaView", true);
            SequenciaTotemAutoatendimento.SelecaoCommandParameter.Parametros.Add("SequenciaMovimentacao", TipoSequenciaMovimentacao.TotemAutoAtendimento);

            // Pharmacy block. AtualizarDto uses the same IsFarmacia test and calls
            // Farmacia.RetornarConfiguracao without a null check.
            if (DadosSistema.IsFarmacia)
            {
                // Starts from the client's saved pharmacy configuration, or from
                // ConfiguracaoFarmacia.Criar() when that is null, and is projected right away so
                // its own wrappers exist.
                Farmacia = new FarmaciaViewModel(ConfiguracaoClientDto.Farmacia ?? ConfiguracaoFarmacia.Criar());
                Farmacia.ProjectedAsViewModel();

                // These Dto.Saida pharmacy fields are wrapped only here and written back only
                // inside the matching IsFarmacia block.
                EmailSngpcAnvisa = new TextoViewModel(Dto.Saida.EmailSngpcAnvisa);
                SenhaSngpcAnvisa = new SenhaViewModel(Dto.Saida.SenhaSngpcAnvisa);
                NumeroViasComprovantePbm = new InteiroViewModel(Dto.Saida.NumeroViasComprovantePbm);
            }

            // Tests the global DadosSistema.ConfiguracaoDto, not the Dto being edited. If that
            // global flag is false, the twelve NFS-e wrappers below stay unassigned, and this
            // class does not write those Dto.Saida fields on save.
            if (Infraestrutura.Models.DadosSistema.ConfiguracaoDto.Saida.TransmitirNotaFiscalServico.Valor)
            {
                ModeloEmailNotaFiscalServicoEletronica = new SelecaoViewModel<MelriRa.Application.Main.Dto.Auxiliares.EmailsModelo.EmailModeloDto>(Dto.Saida.ModeloEmailNotaFiscalServicoEletronica, "EmailModeloListaView", true);
                ModeloEmailNotaFiscalServicoEletronicaCancelada = new SelecaoViewModel<MelriRa.Application.Main.Dto.Auxiliares.EmailsModelo.EmailModeloDto>(Dto.Saida.ModeloEmailNotaFiscalServicoEletronicaCancelada, "EmailModeloListaView", true);
                ModeloMensagemNotaFiscalServicoEletronica = new SelecaoViewModel<MelriRa.Application.Main.Dto.Auxiliares.MensagensWhatsappModelo.MensagemWhatsappModeloDto>(Dto.Saida.ModeloMensagemNotaFiscalServicoEletronica, "MensagemWhatsappModeloListaView", true);
                ModeloMensagemNotaFiscalServicoEletronicaCancelada = new SelecaoViewModel<MelriRa.Application.Main.Dto.Auxiliares.MensagensWhatsappModelo.MensagemWhatsappModeloDto>(Dto.Saida.ModeloMensagemNotaFiscalServicoEletronicaCancelada, "MensagemWhatsappModeloListaView", true);
                // Name mismatch: EnviarEmailBoletoNFSe reads and writes
                // Dto.Saida.EnviarBoletoNFSe.
                EnviarEmailBoletoNFSe = new BoleanoViewModel(Dto.Saida.EnviarBoletoNFSe);
                EnviarBoletoNFSeNoMesmoEmail = new BoleanoViewModel(Dto.Saida.EnviarBoletoNFSeNoMesmoEmail, "* Função não suportada quando a pessoa possui endereço eletrônico de cobrança\n** Modelo de e-mail para boletos será ignorado");
                DeveQuebrarLinhaDiscriminacaoServico = new BoleanoViewModel(Dto.Saida.DeveQuebrarLinhaDiscriminacaoServico, "* Função só terá efeito na próxima NFS-e emitida\n** Função não é válida para envio no ambiente nacional");
                ImprimirDadosPagamentoNaDiscriminacaoServico = new BoleanoViewModel(Dto.Saida.ImprimirDadosPagamentoNaDiscriminacaoServico, "* Função só terá efeito na próxima NFS-e emitida");
                // Name mismatch: RegistrarDadosObjetoNaObservacaoDoServicoAoFaturar maps to
                // Dto.Saida.AdicionarDadosObjetoNaObservacaoDoServicoAoFaturar.
                RegistrarDadosObjetoNaObservacaoDoServicoAoFaturar = new BoleanoViewModel(Dto.Saida.AdicionarDadosObjetoNaObservacaoDoServicoAoFaturar, "* Função só terá efeito na próxima NFS-e emitida");
                AgruparServicosAoFaturarDavOs = new BoleanoViewModel(Dto.Saida.AgruparServicosAoFaturarDavOs, "* Função válida para padrões que não permitem emissão com múltiplos serviços");
                DescricaoItemAgrupadoAoFaturarDavOs = new TextoViewModel(Dto.Saida.DescricaoItemAgrupadoAoFaturarDavOs);
                ImprimirValoresDescritivoConcatenado = new BoleanoViewModel(Dto.Saida.ImprimirValoresDescritivoConcatenado);
            }

            // Built only for a fuel station whose logged company's state, looked up by its IBGE
            // code, returns GrupoCombustivel.MatoGrosso. AtualizarDto repeats this exact test
            // before saving.
            if (DadosSistema.IsPostoCombustivel && MelriRa.Infrastructure.Crosscutting.DFe.Util.DocumentoFiscalConsumidorGrupoCombustivel.RetornarGrupoCombustivel(Models.DadosSistema.EmpresaLogada.Municipio.Uf.CodigoIbge) == MelriRa.Infrastructure.Crosscutting.DFe.Util.DocumentoFiscalConsumidorGrupoCombustivel.GrupoCombustivel.MatoGrosso)
            {
                ImprimirDadosDoEncerranteItemDanfeNfce = new BoleanoViewModel(Dto.Saida.ImprimirDadosDoEncerranteItemDanfeNfce);
            }

            AbrirPreVendaAutomaticamenteAoInformarCodigoBarras = new BoleanoViewModel(Dto.Saida.AbrirPreVendaAutomaticamenteAoInformarCodigoBarras);
            PermitirPreVendaComClienteConsumidor = new BoleanoViewModel(Dto.Saida.PermitirPreVendaComClienteConsumidor);
            
            // A fresh list restricted to natures with IsSaida. Its selection is positioned from
            // the saved text below.
            OpcoesNaturezasOperacaoPadraoMobile = new Lista<NaturezaOperacaoDto>();
            OpcoesNaturezasOperacaoPadraoMobile.Adicionar(Dto.OpcoesNaturezaOperacao.Where(x => x.IsSaida));
            
            // A null or empty saved text selects the first option. Otherwise the option whose
            // Descricao equals the saved text is positioned.
            if (!string.IsNullOrEmpty(Dto.Saida.NaturezaOperacaoPadraoMobile.Valor))
            {
                // string.Equals is ordinal and case-sensitive, so a saved "venda" would not match
                // an option described "Venda".
                OpcoesNaturezasOperacaoPadraoMobile.Posicionar(x => x.Descricao.Equals(Dto.Saida.NaturezaOperacaoPadraoMobile.Valor));
            }
            else
            {
                OpcoesNaturezasOperacaoPadraoMobile.PosicionarNoPrimeiro();
            }
            
            // Both CFOP choosers use OperacaoFiscalListaView and are assigned unconditionally.
            CfopPadraoNfeMobileDentroEstado = new SelecaoViewModel<OperacaoFiscalDto>(Dto.Saida.CfopPadraoNfeMobileDentroEstado, "OperacaoFiscalListaView", true);
            CfopPadraoNfeMobileForaEstado = new SelecaoViewModel<OperacaoFiscalDto>(Dto.Saida.CfopPadraoNfeMobileForaEstado, "OperacaoFiscalListaView", true);
            ImprimirEtiquetaObjetoEmPapelContinuo = new BoleanoViewModel(Dto.Saida.ImprimirEtiquetaObjetoEmPapelContinuo);
            NumeroViasDelivery = new InteiroViewModel(Dto.Saida.NumeroViasDelivery);
            PontoDeSangria = new BoleanoViewModel(Dto.Saida.PontoDeSangria);
            // Paired with PontoDeSangria. AtualizarDto throws if the box is ticked and this amount
            // is zero or below.
            ValorEstipuladoPontoDeSangria = new DecimalSemTituloViewModel(Dto.Saida.ValorEstipuladoPontoDeSangria, 0);
            MensagemRodapePreVenda = new TextoViewModel(Dto.Saida.MensagemRodapePreVenda);

            // Not built for pet installations. The save repeats the !IsPet test before reading
            // ObjetoPadrao.
            if (!Infraestrutura.Models.DadosSistema.IsPet)
            {
                ObjetoPadrao = new SelecaoViewModel<ObjetoDto>(Dto.Saida.ObjetoPadrao, "ObjetoListaView", true);
            }
            ObservacaoContratoLocacaoPadrao = new SelecaoViewModel<ObservacaoDadoAdicionalDto>(Dto.Saida.ObservacaoContratoLocacaoPadrao, "ObservacaoDadoAdicionalListaView", true);
            UtilizarPagamentoNaPreVenda = new BoleanoViewModel(Dto.Saida.UtilizarPagamentoNaPreVenda);

            // Shown to administrators or when ContemModuloAdicional(162) holds. AtualizarDto
            // guards the save with the identical condition.
            if (DadosSistema.IsAdministrador || DadosSistema.ContemModuloAdicional(162))
            {
                UtilizarPainelMenuRapidoComoPadrao = new BoleanoViewModel(Dto.Saida.UtilizarPainelMenuRapidoComoPadrao);
            }

            // The IfoodViewModel sub view model is created from the whole Dto and projected at
            // once. The save reaches it only through ?.
            if (DadosSistema.IfoodDisponivel)
            {
                IfoodViewModel = new IfoodViewModel(Dto);
                IfoodViewModel.ProjectedAsViewModel();
            }

            // Not built under PAF. AtualizarDto saves it with ?. and a BoleanoDtoNull fallback.
            if (!DadosSistema.IsPaf)
            {
                ManterItemRemovidoDav = new BoleanoViewModel(Dto.Saida.ManterItemRemovidoDav);
            }

            MostrarSomenteLotesValidos = new BoleanoViewModel(Dto.Saida.MostrarSomenteLotesValidos);
            SolicitarEmissaoNfePessoaJuridica = new BoleanoViewModel(Dto.Saida.SolicitarEmissaoNfePessoaJuridica);
            // Chooser over ProdutoServicoListaView, saved unconditionally.
            ProdutoServicoConsumacaoMinima = new SelecaoViewModel<ProdutoServicoEmpresaDto>(Dto.Saida.ProdutoServicoConsumacaoMinima, "ProdutoServicoListaView", true);
            DeliveryEntregaGratis = new BoleanoViewModel(Dto.Saida.DeliveryEntregaGratis);
            ValorMinimoDeliveryEntregaGratis = new DecimalSemTituloViewModel(Dto.Saida.ValorMinimoDeliveryEntregaGratis, 0);
            ImprimirPreVendaEmFolhaA4 = new BoleanoViewModel(Dto.Saida.ImprimirPreVendaEmFolhaA4);
            CouvertArtistico = new DecimalViewModel(Dto.Saida.CouvertArtistico);

            // The hint string is the second argument. The handler subscribed next dereferences
            // TransportadoraPadraoMobile, which is assigned on the following statement.
            ModalidadeFretePadraoMobile = new ComboBoxViewModel(Dto.Saida.ModalidadeFretePadraoMobile, "* Válido somente para operações na mesma unidade federativa");
            ModalidadeFretePadraoMobile.ComboBox.AlterouItemSelecionadoEvent += ComboBoxOnAlterouItemSelecionadoEvent;

            // The validator rejects any person whose Transportadora is a TransportadoraDtoNull, so
            // only persons carrying carrier data pass. TipoPessoaCadastro.Transportadora is passed
            // alongside the check.
            TransportadoraPadraoMobile = new SelecaoValidacaoViewModel<PessoaDto>(Dto.Saida.TransportadoraPadraoMobile, "PessoaListaView", 
                new ValidateParameterPessoa<PessoaDto>(x => !HelperObject.Is<TransportadoraDtoNull>(x.Transportadora), "Selecione uma pessoa do tipo 'Transportadora'!", TipoPessoaCadastro.Transportadora), true);

            ImprimirPreferencialmenteNomeFantasia = new BoleanoViewModel(Dto.Saida.ImprimirPreferencialmenteNomeFantasia);
            // Both image-printing flags carry the same hint note and are saved unconditionally.
            SolicitarImpressaoImagensItensMovimentacao = new BoleanoViewModel(Dto.Saida.SolicitarImpressaoImagensItensMovimentacao, "* Função não disponível para impresso padrão PAF-ECF, formato reduzido e 40 colunas");
            SolicitarImpressaoImagensAnexasDavOs = new BoleanoViewModel(Dto.Saida.SolicitarImpressaoImagensAnexasDavOs, "* Função não disponível para impresso padrão PAF-ECF, formato reduzido e 40 colunas");

            // The base projection runs only after every property of this class has been assigned.
            base.ProjectedAsViewModel();
        }

        /// <summary>
        /// Writes the edited values back. Most go into configuracaoDto.Saida as each wrapper's Dto;
        /// client-level ones go through ConfiguracaoClient setters, and pharmacy data through
        /// SetarFarmacia. It assumes ProjectedAsViewModel has run, since most wrappers are
        /// dereferenced without ?., and its guards mirror the projection's. It can throw for an
        /// invalid PontoDeSangria amount, and it ends with base.AtualizarDto.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            // The as cast yields null for any dto that is not a ConfiguracaoDto.
            var configuracaoDto = dto as ConfiguracaoDto;

            // For such a dto nothing is written, and base.AtualizarDto is not called either.
            if (HelperObject.IsNull(configuracaoDto))
            {
                return;
            }

            // These wrappers are assigned unconditionally in projection, so they are read without
            // null checks.
            configuracaoDto.Saida.UsarImpresso40ColunasDelivery = UsarImpresso40ColunasDelivery.Dto;
            configuracaoDto.Saida.SolicitarReplicacaoUltimoDelivey = SolicitarReplicacaoUltimoDelivey.Dto;
            configuracaoDto.Saida.UsarImpresso40ColunasComprovanteEntrega = UsarImpresso40ColunasComprovanteEntrega.Dto;
            configuracaoDto.Saida.ModeloEmailDavOs = ModeloEmailDavOs.Dto;
            configuracaoDto.Saida.ModeloEmailComprovanteEntrega = ModeloEmailComprovanteEntrega.Dto;
            configuracaoDto.Saida.SolicitarClienteAcimaValorEstipuladoDocumentoFiscal = SolicitarClienteAcimaValorEstipuladoDocumentoFiscal.Dto;
            configuracaoDto.Saida.ValorEstipuladoSolicitarClienteDocumentoFiscal = ValorEstipuladoSolicitarClienteDocumentoFiscal.Dto;
            configuracaoDto.Saida.AlertarUsuarioAcimaQuantidadeEstipulada = AlertarUsuarioAcimaQuantidadeEstipulada.Dto;
            configuracaoDto.Saida.QuantidadeEstipuladaAlertar = QuantidadeEstipuladaAlertar.Dto;
            configuracaoDto.Saida.ImprimirDuplicataUnica = ImprimirDuplicataUnica.Dto;
            configuracaoDto.Saida.ImprimirDadosFatorConversaoSaida = ImprimirDadosFatorConversaoSaida.Dto;
            configuracaoDto.Saida.ImprimirCanhotoDestacavelDavOs = ImprimirCanhotoDestacavelDavOs.Dto;
            configuracaoDto.Saida.EnviarEmailPdv = EnviarEmailPdv.Dto;
            // Where ?. is used, InteiroDtoNull or BoleanoDtoNull is stored as a null-object DTO
            // instead of null when the wrapper is unassigned.
            configuracaoDto.Saida.NumeroViasRecibo = NumeroViasRecibo?.Dto ?? new InteiroDtoNull();
            configuracaoDto.Saida.SequenciaMovimentacaoLoteNFSe = SequenciaMovimentacaoLoteNFSe.Dto;
            configuracaoDto.Saida.SequenciaRpsNFSe = SequenciaRpsNFSe.Dto;
            configuracaoDto.Saida.OrdemServicoCampoDestaque = OrdemServicoCampoDestaque.Dto;
            configuracaoDto.Saida.TransmitirNotaFiscalServico = TransmitirNotaFiscalServico.Dto;
            configuracaoDto.Saida.MensagemRodapeDavOs = MensagemRodapeDavOs.Dto;
            configuracaoDto.Saida.MensagemCanhotoDavOs = MensagemCanhotoDavOs.Dto;
            configuracaoDto.Saida.MontarComposicaoAutomaticamente = MontarComposicaoAutomaticamente.Dto;
            configuracaoDto.Saida.NumeroViasPreVenda = NumeroViasPreVenda?.Dto ?? new InteiroDtoNull();
            configuracaoDto.Saida.IniciarDavOsComClienteConsumidor = IniciarDavOsComClienteConsumidor.Dto;
            configuracaoDto.Saida.ImprimirNotaPromissoria40Colunas = ImprimirNotaPromissoria40Colunas.Dto;
            configuracaoDto.Saida.ModeloMensagemDavOs = ModeloMensagemDavOs.Dto;
            configuracaoDto.Saida.ModeloMensagemComprovanteEntrega = ModeloMensagemComprovanteEntrega.Dto;
            configuracaoDto.Saida.ImprimirPedidoNoAmbienteDeProducao = ImprimirPedidoNoAmbienteDeProducao?.Dto ?? new BoleanoDtoNull();
            configuracaoDto.Saida.UtilizarFonteMaiorImprimirPedidoNoAmbienteDeProducao = UtilizarFonteMaiorImprimirPedidoNoAmbienteDeProducao?.Dto ?? new BoleanoDtoNull();
            configuracaoDto.Saida.UtilizarFundoPretoNosItensImprimirPedidoNoAmbienteDeProducao = UtilizarFundoPretoNosItensImprimirPedidoNoAmbienteDeProducao?.Dto ?? new BoleanoDtoNull();
            // This line has no fallback, so an unassigned wrapper would store null here rather
            // than a BoleanoDtoNull.
            configuracaoDto.Saida.SolicitarOndeFaturarServicosDavOs = SolicitarOndeFaturarServicosDavOs?.Dto;
            // ManterItemRemovidoDav exists only outside PAF, hence the BoleanoDtoNull fallback.
            configuracaoDto.Saida.ManterItemRemovidoDav = ManterItemRemovidoDav?.Dto ?? new BoleanoDtoNull();
            configuracaoDto.Saida.ObservacaoPadraoNFSe = ObservacaoPadraoNFSe.Dto;

            // Same guard as in projection. Each wrapper read here without ?. was assigned in that
            // block.
            if (DadosSistema.IsRestauranteOuHotel)
            {
                configuracaoDto.Saida.TempoCancelamentoReserva = TempoCancelamentoReserva.Dto;
                configuracaoDto.Saida.TempoIntervaloReserva = TempoIntervaloReserva.Dto;
                configuracaoDto.Saida.TempoNaoConsumo = TempoNaoConsumo.Dto;
                configuracaoDto.Saida.SolicitarGarcomAoAbrirMesaConta = SolicitarGarcomAoAbrirMesaConta.Dto;
                // ?. is needed because this wrapper exists only for the NumeroManual table mode.
                configuracaoDto.Saida.SolicitarNumeroMesaAoAbrirConta = SolicitarNumeroMesaAoAbrirConta?.Dto ?? new BoleanoDtoNull();
                // Writes back to the DTO field with the differently named
                // SolicitarPessoaAoAbrirMesaConta, matching the projection.
                configuracaoDto.Saida.SolicitarPessoaAoAbrirMesaConta = SolicitarPessoaEMesaAoAbrirConta.Dto;
                configuracaoDto.Saida.AgruparItensConferenciaMesaContaCliente = AgruparItensConferenciaMesaContaCliente?.Dto ?? new BoleanoDtoNull();
                configuracaoDto.Saida.AgruparItensImportacaoPontoDeVendas = AgruparItensImportacaoPontoDeVendas?.Dto ?? new BoleanoDtoNull();
                configuracaoDto.Saida.NumeroMaximoSenha = NumeroMaximoSenha.Dto;
                configuracaoDto.Saida.NumeroMinimoSenha = NumeroMinimoSenha.Dto;
                configuracaoDto.Saida.NumeroMesas = NumeroMesas.Dto;
                configuracaoDto.Saida.NumeroMaximoMesasContasCliente = NumeroMaximoContasCliente.Dto;

                // Client-level settings go into configuracaoDto.ConfiguracaoClient through setters
                // that take the plain Valor, not into Saida.
                configuracaoDto.ConfiguracaoClient.SetarAbrirImportacaoMesaContaAoFinalizarDocumentoFiscal(AbrirImportacaoMesaContaAoFinalizarDocumentoFiscal.Valor);
                configuracaoDto.ConfiguracaoClient.SetarRestauranteSolicitaDelivery(RestauranteSolicitaDelivery.Valor);
                configuracaoDto.Saida.SequenciaDeliveryRestaurante = SequenciaDeliveryRestaurante.Dto;

                // ?. with false covers PAF, where the demonstrativo checkbox was never built.
                configuracaoDto.ConfiguracaoClient.SetarRestauranteImprimirDemonstrativoConsumo(RestauranteImprimirDemonstrativoConsumo?.Valor ?? false);
                configuracaoDto.ConfiguracaoClient.SetarRestauranteImprimirAmbienteProducaoPainelPedido(RestauranteImprimirAmbienteProducaoPainelPedido?.Valor ?? false);

                configuracaoDto.Saida.UtilizarPainelPedidos = UtilizarPainelPedidos.Dto;
                configuracaoDto.Saida.UtilizarPainelPedidosPontoDeVenda = UtilizarPainelPedidosPontoDeVenda.Dto;
                configuracaoDto.Saida.MensagemRodapeConferenciaMesaConta = MensagemRodapeConferenciaMesaConta.Dto;
                configuracaoDto.Saida.MostrarOpcaoImportarTodasPendentes = MostrarOpcaoImportarTodasPendentes?.Dto;
                configuracaoDto.Saida.ImprimirCodigoItemImpressoAmbienteDeProducao = ImprimirCodigoItemImpressoAmbienteDeProducao?.Dto;
                configuracaoDto.Saida.ImprimirDescricaoAmbienteImpressoAmbienteDeProducao = ImprimirDescricaoAmbienteImpressoAmbienteDeProducao?.Dto;
                configuracaoDto.Saida.SequenciaPedirMenu = SequenciaPedirMenu.Dto;
                // Client-level as well. Its wrapper was built from ConfiguracaoClientDto during
                // projection.
                configuracaoDto.ConfiguracaoClient.SetarAtualizarMapaMesasContasAbertasAutomaticamente(AtualizarMapaMesasContasAbertasAutomaticamente.Valor);
                configuracaoDto.Saida.QuantidadePaineisSenha = QuantidadePaineisSenha.Dto;
            }

            // Saved outside any guard, matching its unconditional projection.
            configuracaoDto.Saida.SequenciaTotemAutoatendimento = SequenciaTotemAutoatendimento.Dto;

            if (DadosSistema.IsFarmacia)
            {
                // Pharmacy settings are saved on the client side: whatever
                // Farmacia.RetornarConfiguracao returns is passed to SetarFarmacia.
                configuracaoDto.ConfiguracaoClient.SetarFarmacia(Farmacia.RetornarConfiguracao());

                configuracaoDto.Saida.EmailSngpcAnvisa = EmailSngpcAnvisa.Dto;
                configuracaoDto.Saida.SenhaSngpcAnvisa = SenhaSngpcAnvisa.Dto;
                configuracaoDto.Saida.NumeroViasComprovantePbm = NumeroViasComprovantePbm.Dto;
            }

            // Saved unconditionally, because its chooser is always built, unlike the NFS-e
            // templates that follow.
            configuracaoDto.Saida.SequenciaMovimentacaoNFSe = SequenciaMovimentacaoNFSe.Dto;

            // Reads the same global flag as the projection. Both methods must see the same value,
            // or these unguarded reads meet unassigned wrappers.
            if (Infraestrutura.Models.DadosSistema.ConfiguracaoDto.Saida.TransmitirNotaFiscalServico.Valor)
            {
                configuracaoDto.Saida.ModeloEmailNotaFiscalServicoEletronica = ModeloEmailNotaFiscalServicoEletronica.Dto;
                configuracaoDto.Saida.ModeloEmailNotaFiscalServicoEletronicaCancelada = ModeloEmailNotaFiscalServicoEletronicaCancelada.Dto;
                configuracaoDto.Saida.EnviarBoletoNFSe = EnviarEmailBoletoNFSe.Dto;
                configuracaoDto.Saida.EnviarBoletoNFSeNoMesmoEmail = EnviarBoletoNFSeNoMesmoEmail.Dto;
                configuracaoDto.Saida.DeveQuebrarLinhaDiscriminacaoServico = DeveQuebrarLinhaDiscriminacaoServico.Dto;
                configuracaoDto.Saida.ImprimirDadosPagamentoNaDiscriminacaoServico = ImprimirDadosPagamentoNaDiscriminacaoServico.Dto;
                configuracaoDto.Saida.AdicionarDadosObjetoNaObservacaoDoServicoAoFaturar = RegistrarDadosObjetoNaObservacaoDoServicoAoFaturar.Dto;
                configuracaoDto.Saida.AgruparServicosAoFaturarDavOs = AgruparServicosAoFaturarDavOs.Dto;
                configuracaoDto.Saida.ModeloMensagemNotaFiscalServicoEletronica = ModeloMensagemNotaFiscalServicoEletronica.Dto;
                configuracaoDto.Saida.ModeloMensagemNotaFiscalServicoEletronicaCancelada = ModeloMensagemNotaFiscalServicoEletronicaCancelada.Dto;
                configuracaoDto.Saida.DescricaoItemAgrupadoAoFaturarDavOs = DescricaoItemAgrupadoAoFaturarDavOs.Dto;
                configuracaoDto.Saida.ImprimirValoresDescritivoConcatenado = ImprimirValoresDescritivoConcatenado.Dto;
            }

            // Identical fuel-station and MatoGrosso-group test as in projection, so the wrapper
            // read here exists.
            if (DadosSistema.IsPostoCombustivel && MelriRa.Infrastructure.Crosscutting.DFe.Util.DocumentoFiscalConsumidorGrupoCombustivel.RetornarGrupoCombustivel(Models.DadosSistema.EmpresaLogada.Municipio.Uf.CodigoIbge) == MelriRa.Infrastructure.Crosscutting.DFe.Util.DocumentoFiscalConsumidorGrupoCombustivel.GrupoCombustivel.MatoGrosso)
            {
                configuracaoDto.Saida.ImprimirDadosDoEncerranteItemDanfeNfce = ImprimirDadosDoEncerranteItemDanfeNfce.Dto;
            }
            
            configuracaoDto.Saida.AbrirPreVendaAutomaticamenteAoInformarCodigoBarras = AbrirPreVendaAutomaticamenteAoInformarCodigoBarras.Dto;
            configuracaoDto.Saida.PermitirPreVendaComClienteConsumidor = PermitirPreVendaComClienteConsumidor.Dto;

            // Rebuilt as a new TextoDto holding only the selected Descricao. This dereferences
            // ItemSelecionado, so the options list must have a selection.
            configuracaoDto.Saida.NaturezaOperacaoPadraoMobile = new TextoDto
            {
                Valor = OpcoesNaturezasOperacaoPadraoMobile.ItemSelecionado.Descricao
            };
            
            configuracaoDto.Saida.CfopPadraoNfeMobileDentroEstado = CfopPadraoNfeMobileDentroEstado.Dto;
            configuracaoDto.Saida.CfopPadraoNfeMobileForaEstado = CfopPadraoNfeMobileForaEstado.Dto;
            configuracaoDto.Saida.ImprimirEtiquetaObjetoEmPapelContinuo = ImprimirEtiquetaObjetoEmPapelContinuo.Dto;
            configuracaoDto.Saida.NumeroViasDelivery = NumeroViasDelivery?.Dto ?? new InteiroDtoNull();
            configuracaoDto.Saida.PontoDeSangria = PontoDeSangria.Dto;
            configuracaoDto.Saida.ValorEstipuladoPontoDeSangria = ValorEstipuladoPontoDeSangria.Dto;

            // Checked after both values are already on configuracaoDto. Ticked with 0 throws;
            // ticked with 0.01 passes; unticked with -5 passes. When it throws, the fields
            // assigned above stay on the DTO, and the IfoodViewModel write-back, the remaining
            // fields and base.AtualizarDto do not run.
            if (PontoDeSangria.Valor && ValorEstipuladoPontoDeSangria.Valor <= 0)
            {
                throw new Exception("O valor acumulado em dinheiro estipulado para exigir sangria deve ser maior que zero");
            }

            // Skipped when IfoodViewModel was not built. configuracaoDto is passed by reference to
            // its own AtualizarDto.
            IfoodViewModel?.AtualizarDto(ref configuracaoDto);

            configuracaoDto.Saida.MensagemRodapePreVenda = MensagemRodapePreVenda.Dto;

            // Mirrors the !IsPet guard from projection, because ObjetoPadrao is read without ?.
            if (!Infraestrutura.Models.DadosSistema.IsPet)
            {
                configuracaoDto.Saida.ObjetoPadrao = ObjetoPadrao.Dto;
            }

            configuracaoDto.Saida.ObservacaoContratoLocacaoPadrao = ObservacaoContratoLocacaoPadrao.Dto;
            configuracaoDto.Saida.UtilizarPagamentoNaPreVenda = UtilizarPagamentoNaPreVenda.Dto;

            // Same administrator-or-module condition as in projection, because the wrapper is read
            // without ?.
            if (DadosSistema.IsAdministrador || DadosSistema.ContemModuloAdicional(162))
            {
                configuracaoDto.Saida.UtilizarPainelMenuRapidoComoPadrao = UtilizarPainelMenuRapidoComoPadrao.Dto;
            }

            // The remaining settings are saved unconditionally, matching their unconditional
            // projection.
            configuracaoDto.Saida.RegistrosPorPaginaOrdemServico = RegistrosPorPaginaOrdemServico.Dto;
            configuracaoDto.Saida.MostrarSomenteLotesValidos = MostrarSomenteLotesValidos.Dto;
            configuracaoDto.Saida.SolicitarEmissaoNfePessoaJuridica = SolicitarEmissaoNfePessoaJuridica.Dto;
            configuracaoDto.Saida.ProdutoServicoConsumacaoMinima = ProdutoServicoConsumacaoMinima.Dto;
            configuracaoDto.Saida.DeliveryEntregaGratis = DeliveryEntregaGratis.Dto;
            configuracaoDto.Saida.ValorMinimoDeliveryEntregaGratis = ValorMinimoDeliveryEntregaGratis.Dto;
            configuracaoDto.Saida.ImprimirPreVendaEmFolhaA4 = ImprimirPreVendaEmFolhaA4.Dto;
            configuracaoDto.Saida.CouvertArtistico = CouvertArtistico.Dto;
            // Freight mode and carrier are saved as their current Dtos. For code 9 the handler has
            // already emptied the carrier reference.
            configuracaoDto.Saida.ModalidadeFretePadraoMobile = ModalidadeFretePadraoMobile.Dto;
            configuracaoDto.Saida.TransportadoraPadraoMobile = TransportadoraPadraoMobile.Dto;
            configuracaoDto.Saida.ImprimirPreferencialmenteNomeFantasia = ImprimirPreferencialmenteNomeFantasia.Dto;
            configuracaoDto.Saida.SolicitarImpressaoImagensItensMovimentacao = SolicitarImpressaoImagensItensMovimentacao.Dto;
            configuracaoDto.Saida.SolicitarImpressaoImagensAnexasDavOs = SolicitarImpressaoImagensAnexasDavOs.Dto;

            // The base write-back runs last, after every field of this class has been written.
            base.AtualizarDto(ref dto);
        }
    }
}
