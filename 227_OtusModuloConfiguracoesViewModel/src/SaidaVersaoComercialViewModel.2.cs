/*
 * Exposes the sales-output settings of a view model built on ConfiguracaoDto as bindable
 * properties. Each property holds a typed wrapper view model (integer, boolean, text, decimal, or
 * a selection over a DTO list) rather than a raw value. Every property reads and writes through
 * the base class's GetProperty and SetProperty, so the storage and any change signalling live in
 * ViewModelDtoBase. No property here contains logic or depends on another, so setting one never
 * updates or clears a related one.
 */
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Tipos;
using Otus.Modulo.Configuracoes.ViewModels.Tipos;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Cadastros.TabelasPreco;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Application.Main.Dto.Auxiliares.EmailsModelo;
using MelriRa.Application.Main.Dto.Auxiliares.SequenciaisMovimentacoes;

namespace Otus.Modulo.Configuracoes.ViewModels
{
    public partial class SaidaVersaoComercialViewModel : ViewModelDtoBase<ConfiguracaoDto>
    {
        #region Propriedades
        /// <summary>
        /// The setter replaces the whole InteiroViewModel instance. Editing the number inside an
        /// existing wrapper goes through that wrapper and never reaches this setter.
        /// </summary>
        public InteiroViewModel NumeroViasSuprimentoSangria
        {
            // The lambda names this same property, so the base must treat it as an identifier
            // instead of invoking it, because invoking it would re-enter this getter without end.
            // No string literal here has to change when the property is renamed.
            get { return GetProperty(() => NumeroViasSuprimentoSangria); }
            // The getter and setter must name the same property in their lambdas. Pointing one of
            // them at a neighbouring property would hand the base two different identifiers, so
            // reads and writes would part ways.
            set { SetProperty(() => NumeroViasSuprimentoSangria, value); }
        }

        public BoleanoViewModel AbrirPontoDeVendaAoLogar
        {
            get { return GetProperty(() => AbrirPontoDeVendaAoLogar); }
            set { SetProperty(() => AbrirPontoDeVendaAoLogar, value); }
        }

        public BoleanoViewModel EsconderTecladoTouchScreen
        {
            get { return GetProperty(() => EsconderTecladoTouchScreen); }
            set { SetProperty(() => EsconderTecladoTouchScreen, value); }
        }

        public BoleanoViewModel ImprimirCarneVendaPrazo
        {
            get { return GetProperty(() => ImprimirCarneVendaPrazo); }
            set { SetProperty(() => ImprimirCarneVendaPrazo, value); }
        }

        public BoleanoViewModel AdicionarObservacaoProdutoServicoNaObservacaoDoItemSaida
        {
            get { return GetProperty(() => AdicionarObservacaoProdutoServicoNaObservacaoDoItemSaida); }
            set { SetProperty(() => AdicionarObservacaoProdutoServicoNaObservacaoDoItemSaida, value); }
        }

        public BoleanoViewModel SolicitarVendedorOuTecnicoAoLancarItem
        {
            get { return GetProperty(() => SolicitarVendedorOuTecnicoAoLancarItem); }
            set { SetProperty(() => SolicitarVendedorOuTecnicoAoLancarItem, value); }
        }

        /// <summary>
        /// Like the other boolean settings, this is a BoleanoViewModel wrapper. Its value lives
        /// inside the wrapper, not in this property.
        /// </summary>
        public BoleanoViewModel EnviarEmailBoletoNFeNFCe
        {
            get { return GetProperty(() => EnviarEmailBoletoNFeNFCe); }
            set { SetProperty(() => EnviarEmailBoletoNFeNFCe, value); }
        }

        /// <summary>
        /// NumeroViasRegistroVenda and NumeroViasSuprimentoSangria are separate InteiroViewModel
        /// slots. Nothing in this class ties them together or limits their range.
        /// </summary>
        public InteiroViewModel NumeroViasRegistroVenda
        {
            get { return GetProperty(() => NumeroViasRegistroVenda); }
            set { SetProperty(() => NumeroViasRegistroVenda, value); }
        }

        public BoleanoViewModel AdicionarTotaisPisCofinsObservacaoNFe
        {
            get { return GetProperty(() => AdicionarTotaisPisCofinsObservacaoNFe); }
            set { SetProperty(() => AdicionarTotaisPisCofinsObservacaoNFe, value); }
        }

        public BoleanoViewModel ImprimirItemResumidoEm40Colunas
        {
            get { return GetProperty(() => ImprimirItemResumidoEm40Colunas); }
            set { SetProperty(() => ImprimirItemResumidoEm40Colunas, value); }
        }

        /// <summary>
        /// MensagemRodapeTicketTroca, MensagemRodapeDav and MensagemCanhotoDav are independent
        /// TextoViewModel slots, so filling one leaves the others untouched.
        /// </summary>
        public TextoViewModel MensagemRodapeTicketTroca
        {
            get { return GetProperty(() => MensagemRodapeTicketTroca); }
            set { SetProperty(() => MensagemRodapeTicketTroca, value); }
        }

        /// <summary>
        /// The CTe, MDFe, Dav and NotaManual sequence properties share the SequenciaMovimentacaoDto
        /// type but are distinct selections. A choice made in one is not copied to another by this
        /// code.
        /// </summary>
        public SelecaoViewModel<SequenciaMovimentacaoDto> SequenciaMovimentacaoCTe
        {
            get { return GetProperty(() => SequenciaMovimentacaoCTe); }
            set { SetProperty(() => SequenciaMovimentacaoCTe, value); }
        }

        public SelecaoViewModel<SequenciaMovimentacaoDto> SequenciaMovimentacaoMDFe
        {
            get { return GetProperty(() => SequenciaMovimentacaoMDFe); }
            set { SetProperty(() => SequenciaMovimentacaoMDFe, value); }
        }

        /// <summary>
        /// The email-template selections for CT-e, cancelled CT-e, MDF-e and DAV each wrap
        /// EmailModeloDto. The cancelled template below is its own slot, separate from the issuing
        /// one.
        /// </summary>
        public SelecaoViewModel<EmailModeloDto> ModeloEmailConhecimentoTransporteEletronico
        {
            get { return GetProperty(() => ModeloEmailConhecimentoTransporteEletronico); }
            set { SetProperty(() => ModeloEmailConhecimentoTransporteEletronico, value); }
        }

        public SelecaoViewModel<EmailModeloDto> ModeloEmailConhecimentoTransporteEletronicoCancelado
        {
            get { return GetProperty(() => ModeloEmailConhecimentoTransporteEletronicoCancelado); }
            set { SetProperty(() => ModeloEmailConhecimentoTransporteEletronicoCancelado, value); }
        }

        public SelecaoViewModel<EmailModeloDto> ModeloEmailManifestoEletronicoDocumentoFiscal
        {
            get { return GetProperty(() => ModeloEmailManifestoEletronicoDocumentoFiscal); }
            set { SetProperty(() => ModeloEmailManifestoEletronicoDocumentoFiscal, value); }
        }

        /// <summary>
        /// Holds a selection among TabelaPrecoDto entries, not a price amount.
        /// </summary>
        public SelecaoViewModel<TabelaPrecoDto> TabelaPrecoPadrao
        {
            get { return GetProperty(() => TabelaPrecoPadrao); }
            set { SetProperty(() => TabelaPrecoPadrao, value); }
        }

        public BoleanoViewModel ExibirImagemProduto
        {
            get { return GetProperty(() => ExibirImagemProduto); }
            set { SetProperty(() => ExibirImagemProduto, value); }
        }

        public BoleanoViewModel DescontarValorIcmsDesonerado
        {
            get { return GetProperty(() => DescontarValorIcmsDesonerado); }
            set { SetProperty(() => DescontarValorIcmsDesonerado, value); }
        }

        public BoleanoViewModel AlertarUsuarioTrocoAcimaEstipulado
        {
            get { return GetProperty(() => AlertarUsuarioTrocoAcimaEstipulado); }
            set { SetProperty(() => AlertarUsuarioTrocoAcimaEstipulado, value); }
        }

        /// <summary>
        /// This value sits next to AlertarUsuarioTrocoAcimaEstipulado, but nothing here links the
        /// two. Turning the flag off leaves this decimal as it is, and no bound is applied to it.
        /// It is the only DecimalSemTituloViewModel in the class.
        /// </summary>
        public DecimalSemTituloViewModel TrocoEstipuladoAlertar
        {
            get { return GetProperty(() => TrocoEstipuladoAlertar); }
            set { SetProperty(() => TrocoEstipuladoAlertar, value); }
        }

        /// <summary>
        /// This CFOP default uses SelecaoViewModel, while CfopPadraoCteOperacaoInterna wraps the
        /// same OperacaoFiscalDto in SelecaoCallBackViewModel. Keep each property's own wrapper
        /// type when assigning, since the declared types differ.
        /// </summary>
        public SelecaoViewModel<OperacaoFiscalDto> CfopPadraoSaidaAjusteMercadoria
        {
            get { return GetProperty(() => CfopPadraoSaidaAjusteMercadoria); }
            set { SetProperty(() => CfopPadraoSaidaAjusteMercadoria, value); }
        }

        public SelecaoViewModel<SequenciaMovimentacaoDto> SequenciaMovimentacaoDav
        {
            get { return GetProperty(() => SequenciaMovimentacaoDav); }
            set { SetProperty(() => SequenciaMovimentacaoDav, value); }
        }

        public SelecaoViewModel<SequenciaMovimentacaoDto> SequenciaMovimentacaoNotaManual
        {
            get { return GetProperty(() => SequenciaMovimentacaoNotaManual); }
            set { SetProperty(() => SequenciaMovimentacaoNotaManual, value); }
        }

        public SelecaoViewModel<EmailModeloDto> ModeloEmailDav
        {
            get { return GetProperty(() => ModeloEmailDav); }
            set { SetProperty(() => ModeloEmailDav, value); }
        }

        /// <summary>
        /// A boolean flag stored on its own; nothing in this class acts on it.
        /// </summary>
        public BoleanoViewModel IniciarDavComClienteConsumidor
        {
            get { return GetProperty(() => IniciarDavComClienteConsumidor); }
            set { SetProperty(() => IniciarDavComClienteConsumidor, value); }
        }

        public TextoViewModel MensagemRodapeDav
        {
            get { return GetProperty(() => MensagemRodapeDav); }
            set { SetProperty(() => MensagemRodapeDav, value); }
        }

        public BoleanoViewModel ImprimirCanhotoDestacavelDav
        {
            get { return GetProperty(() => ImprimirCanhotoDestacavelDav); }
            set { SetProperty(() => ImprimirCanhotoDestacavelDav, value); }
        }

        /// <summary>
        /// Stored separately from ImprimirCanhotoDestacavelDav. Nothing here clears the message
        /// when that flag is false.
        /// </summary>
        public TextoViewModel MensagemCanhotoDav
        {
            get { return GetProperty(() => MensagemCanhotoDav); }
            set { SetProperty(() => MensagemCanhotoDav, value); }
        }

        /// <summary>
        /// Like ExigirConferenciaPagamentoNotaManual below, this is an independent flag. Neither
        /// one reads the other within this class.
        /// </summary>
        public BoleanoViewModel AbrirNotaManualAutomaticamenteAoInformarCodigoBarras
        {
            get { return GetProperty(() => AbrirNotaManualAutomaticamenteAoInformarCodigoBarras); }
            set { SetProperty(() => AbrirNotaManualAutomaticamenteAoInformarCodigoBarras, value); }
        }

        public BoleanoViewModel ExigirConferenciaPagamentoNotaManual
        {
            get { return GetProperty(() => ExigirConferenciaPagamentoNotaManual); }
            set { SetProperty(() => ExigirConferenciaPagamentoNotaManual, value); }
        }

        /// <summary>
        /// A plain InteiroViewModel with no limit enforced in this class. Zero or a negative count
        /// reaches whatever consumes it unchanged.
        /// </summary>
        public InteiroViewModel QuantidadeLinhasAvancarEntreViasDoTef
        {
            get { return GetProperty(() => QuantidadeLinhasAvancarEntreViasDoTef); }
            set { SetProperty(() => QuantidadeLinhasAvancarEntreViasDoTef, value); }
        }

        /// <summary>
        /// The only property in the class typed as SelecaoCallBackViewModel. Code that builds or
        /// replaces it must supply that wrapper type rather than SelecaoViewModel.
        /// </summary>
        public SelecaoCallBackViewModel<OperacaoFiscalDto> CfopPadraoCteOperacaoInterna
        {
            get { return GetProperty(() => CfopPadraoCteOperacaoInterna); }
            set { SetProperty(() => CfopPadraoCteOperacaoInterna, value); }
        }

        #endregion
    }
}
