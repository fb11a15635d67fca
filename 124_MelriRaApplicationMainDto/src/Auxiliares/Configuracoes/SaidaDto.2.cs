/*
 * Holds a group of output-related settings on SaidaDto as non-nullable properties, each wrapping
 * one private backing field with the same pair of guards. Every getter returns its field or, when
 * that field is null, throws InvalidOperationException naming the property, so callers never get
 * null back from these accessors. Every setter refuses null with ArgumentNullException and
 * otherwise stores the object it is given. No property touches another property's field, so they
 * can be assigned in any order, but each must hold a value before it is read.
 */
using System;

namespace MelriRa.Application.Main.Dto.Auxiliares.Configuracoes
{
    public partial class SaidaDto
    {
        /// <summary>
        /// Assigning null throws before the assignment happens, because the throw expression is the
        /// right operand of ??, so gut keeps whatever it held before the failed call.
        /// </summary>
        public SelecaoDto ModeloEmailConhecimentoTransporteEletronicoCancelado
        {
            // Reading while gut is null throws instead of returning null, with a message like
            // "Return value of property 'ModeloEmailConhecimentoTransporteEletronicoCancelado' is
            // null."; nameof keeps that text correct if the property is renamed.
            get => gut ?? throw new InvalidOperationException($"Return value of property '{nameof(ModeloEmailConhecimentoTransporteEletronicoCancelado)}' is null.");
            set => gut = value ?? throw new ArgumentNullException(nameof(value));
        }

        /// <summary>
        /// Same guard pair over guu: a null read throws InvalidOperationException and a null write
        /// throws ArgumentNullException, leaving guu unchanged.
        /// </summary>
        public SelecaoDto ModeloEmailManifestoEletronicoDocumentoFiscal
        {
            get => guu ?? throw new InvalidOperationException($"Return value of property '{nameof(ModeloEmailManifestoEletronicoDocumentoFiscal)}' is null.");
            set => guu = value ?? throw new ArgumentNullException(nameof(value));
        }

        /// <summary>
        /// The null check covers only the BoleanoDto object itself; whatever it contains is stored
        /// and returned without inspection.
        /// </summary>
        public BoleanoDto PermitirEstoqueNegativo
        {
            get => guv ?? throw new InvalidOperationException($"Return value of property '{nameof(PermitirEstoqueNegativo)}' is null.");
            set => guv = value ?? throw new ArgumentNullException(nameof(value));
        }

        /// <summary>
        /// A separate field, guv versus guw, backs this property, so setting one stock flag never
        /// changes the other.
        /// </summary>
        public BoleanoDto PermitirEstoqueNegativoDocumentoAuxiliarVenda
        {
            get => guw ?? throw new InvalidOperationException($"Return value of property '{nameof(PermitirEstoqueNegativoDocumentoAuxiliarVenda)}' is null.");
            set => guw = value ?? throw new ArgumentNullException(nameof(value));
        }

        public BoleanoDto AlertarQuantidadeMinimaMaximaAtingida
        {
            get => gux ?? throw new InvalidOperationException($"Return value of property '{nameof(AlertarQuantidadeMinimaMaximaAtingida)}' is null.");
            set => gux = value ?? throw new ArgumentNullException(nameof(value));
        }

        public BoleanoDto AlertarClienteInadimplente
        {
            get => guy ?? throw new InvalidOperationException($"Return value of property '{nameof(AlertarClienteInadimplente)}' is null.");
            set => guy = value ?? throw new ArgumentNullException(nameof(value));
        }

        /// <summary>
        /// The setter rejects null even when a caller wants to clear the setting, so a value can be
        /// replaced but never removed through this property.
        /// </summary>
        public BoleanoDto AlertarItemDuplicado
        {
            get => guz ?? throw new InvalidOperationException($"Return value of property '{nameof(AlertarItemDuplicado)}' is null.");
            set => guz = value ?? throw new ArgumentNullException(nameof(value));
        }

        public BoleanoDto EmitirNotaFiscalEletronicaComDataHoraSaidaEmBranco
        {
            get => gva ?? throw new InvalidOperationException($"Return value of property '{nameof(EmitirNotaFiscalEletronicaComDataHoraSaidaEmBranco)}' is null.");
            set => gva = value ?? throw new ArgumentNullException(nameof(value));
        }

        public BoleanoDto SolicitarVendedorAoLancarMovimentacaoSaida
        {
            get => gvb ?? throw new InvalidOperationException($"Return value of property '{nameof(SolicitarVendedorAoLancarMovimentacaoSaida)}' is null.");
            set => gvb = value ?? throw new ArgumentNullException(nameof(value));
        }

        /// <summary>
        /// Only null is checked here; this flag and the amount in
        /// ValorEstipuladoSolicitarClienteDocumentoFiscal are stored in different fields and are
        /// not validated against each other by these accessors.
        /// </summary>
        public BoleanoDto SolicitarClienteAcimaValorEstipuladoDocumentoFiscal
        {
            get => gvc ?? throw new InvalidOperationException($"Return value of property '{nameof(SolicitarClienteAcimaValorEstipuladoDocumentoFiscal)}' is null.");
            set => gvc = value ?? throw new ArgumentNullException(nameof(value));
        }

        /// <summary>
        /// The DecimalDto is stored as given, so any amount it carries, including zero or a
        /// negative figure, passes through these accessors unchanged.
        /// </summary>
        public DecimalDto ValorEstipuladoSolicitarClienteDocumentoFiscal
        {
            get => gvd ?? throw new InvalidOperationException($"Return value of property '{nameof(ValorEstipuladoSolicitarClienteDocumentoFiscal)}' is null.");
            set => gvd = value ?? throw new ArgumentNullException(nameof(value));
        }

        public BoleanoDto SolicitarUtilizarCashbackAcimaValorEstipuladoDocumentoFiscal
        {
            get => gve ?? throw new InvalidOperationException($"Return value of property '{nameof(SolicitarUtilizarCashbackAcimaValorEstipuladoDocumentoFiscal)}' is null.");
            set => gve = value ?? throw new ArgumentNullException(nameof(value));
        }

        /// <summary>
        /// As with the other DecimalDto property, the only rule applied is non-null; gvf is read
        /// and written without copying or range checks.
        /// </summary>
        public DecimalDto ValorEstipuladoSolicitarCashbackDocumentoFiscal
        {
            get => gvf ?? throw new InvalidOperationException($"Return value of property '{nameof(ValorEstipuladoSolicitarCashbackDocumentoFiscal)}' is null.");
            set => gvf = value ?? throw new ArgumentNullException(nameof(value));
        }

        public BoleanoDto AlertarUsuarioAcimaQuantidadeEstipulada
        {
            get => gvg ?? throw new InvalidOperationException($"Return value of property '{nameof(AlertarUsuarioAcimaQuantidadeEstipulada)}' is null.");
            set => gvg = value ?? throw new ArgumentNullException(nameof(value));
        }

        /// <summary>
        /// The InteiroDto is accepted as is, so a quantity of zero or below is not rejected here;
        /// only a null object is.
        /// </summary>
        public InteiroDto QuantidadeEstipuladaAlertar
        {
            get => gvh ?? throw new InvalidOperationException($"Return value of property '{nameof(QuantidadeEstipuladaAlertar)}' is null.");
            set => gvh = value ?? throw new ArgumentNullException(nameof(value));
        }

        public BoleanoDto SolicitarGarcomAoAbrirMesaConta
        {
            get => gvi ?? throw new InvalidOperationException($"Return value of property '{nameof(SolicitarGarcomAoAbrirMesaConta)}' is null.");
            set => gvi = value ?? throw new ArgumentNullException(nameof(value));
        }

        public BoleanoDto SolicitarPessoaAoAbrirMesaConta
        {
            get => gvj ?? throw new InvalidOperationException($"Return value of property '{nameof(SolicitarPessoaAoAbrirMesaConta)}' is null.");
            set => gvj = value ?? throw new ArgumentNullException(nameof(value));
        }

        /// <summary>
        /// Each of the three account-opening flags has its own field (gvi, gvj, gvk), so they can
        /// be set independently and in any order.
        /// </summary>
        public BoleanoDto SolicitarNumeroMesaAoAbrirConta
        {
            get => gvk ?? throw new InvalidOperationException($"Return value of property '{nameof(SolicitarNumeroMesaAoAbrirConta)}' is null.");
            set => gvk = value ?? throw new ArgumentNullException(nameof(value));
        }

        public BoleanoDto AgruparItensConferenciaMesaContaCliente
        {
            get => gvl ?? throw new InvalidOperationException($"Return value of property '{nameof(AgruparItensConferenciaMesaContaCliente)}' is null.");
            set => gvl = value ?? throw new ArgumentNullException(nameof(value));
        }

        public BoleanoDto AgruparItensImportacaoPontoDeVendas
        {
            get => gvm ?? throw new InvalidOperationException($"Return value of property '{nameof(AgruparItensImportacaoPontoDeVendas)}' is null.");
            set => gvm = value ?? throw new ArgumentNullException(nameof(value));
        }

        /// <summary>
        /// Reading this property while gvn is still null throws, so code that reads all settings
        /// must assign each InteiroDto first or catch InvalidOperationException.
        /// </summary>
        public InteiroDto TempoCancelamentoReserva
        {
            get => gvn ?? throw new InvalidOperationException($"Return value of property '{nameof(TempoCancelamentoReserva)}' is null.");
            set => gvn = value ?? throw new ArgumentNullException(nameof(value));
        }

        public InteiroDto TempoIntervaloReserva
        {
            get => gvo ?? throw new InvalidOperationException($"Return value of property '{nameof(TempoIntervaloReserva)}' is null.");
            set => gvo = value ?? throw new ArgumentNullException(nameof(value));
        }

        public InteiroDto TempoNaoConsumo
        {
            get => gvp ?? throw new InvalidOperationException($"Return value of property '{nameof(TempoNaoConsumo)}' is null.");
            set => gvp = value ?? throw new ArgumentNullException(nameof(value));
        }

        /// <summary>
        /// The ComboBoxDto object is returned as stored; these accessors do not check which option
        /// it holds.
        /// </summary>
        public ComboBoxDto OrientacaoDanfe
        {
            get => gvq ?? throw new InvalidOperationException($"Return value of property '{nameof(OrientacaoDanfe)}' is null.");
            set => gvq = value ?? throw new ArgumentNullException(nameof(value));
        }

        public ComboBoxDto InformacaoCodigoBarras
        {
            get => gvr ?? throw new InvalidOperationException($"Return value of property '{nameof(InformacaoCodigoBarras)}' is null.");
            set => gvr = value ?? throw new ArgumentNullException(nameof(value));
        }

        /// <summary>
        /// Stored separately from InformacaoCodigoBarras in gvs; nothing in these accessors
        /// requires the two to be set together.
        /// </summary>
        public ComboBoxDto DigitosCodigoInformacaoCodigoBarras
        {
            get => gvs ?? throw new InvalidOperationException($"Return value of property '{nameof(DigitosCodigoInformacaoCodigoBarras)}' is null.");
            set => gvs = value ?? throw new ArgumentNullException(nameof(value));
        }

        public BoleanoDto SolicitarClienteAberturaDocumentoFiscal
        {
            get => gvt ?? throw new InvalidOperationException($"Return value of property '{nameof(SolicitarClienteAberturaDocumentoFiscal)}' is null.");
            set => gvt = value ?? throw new ArgumentNullException(nameof(value));
        }

        public BoleanoDto SolicitarVendedorAberturaDocumentoFiscal
        {
            get => gvu ?? throw new InvalidOperationException($"Return value of property '{nameof(SolicitarVendedorAberturaDocumentoFiscal)}' is null.");
            set => gvu = value ?? throw new ArgumentNullException(nameof(value));
        }

        public BoleanoDto ImprimirCarneVendaPrazo
        {
            get => gvv ?? throw new InvalidOperationException($"Return value of property '{nameof(ImprimirCarneVendaPrazo)}' is null.");
            set => gvv = value ?? throw new ArgumentNullException(nameof(value));
        }

        /// <summary>
        /// Any non-null TextoDto is accepted; the text or image data it holds is not examined by
        /// the setter.
        /// </summary>
        public TextoDto ImagemPontoDeVenda
        {
            get => gvw ?? throw new InvalidOperationException($"Return value of property '{nameof(ImagemPontoDeVenda)}' is null.");
            set => gvw = value ?? throw new ArgumentNullException(nameof(value));
        }

        /// <summary>
        /// Like every property in this group, a failed null assignment throws ArgumentNullException
        /// naming the parameter "value", not the property.
        /// </summary>
        public BoleanoDto ImprimirDuplicataUnica
        {
            get => gvx ?? throw new InvalidOperationException($"Return value of property '{nameof(ImprimirDuplicataUnica)}' is null.");
            set => gvx = value ?? throw new ArgumentNullException(nameof(value));
        }

        public BoleanoDto ImprimirDadosFatorConversaoSaida
        {
            get => gvy ?? throw new InvalidOperationException($"Return value of property '{nameof(ImprimirDadosFatorConversaoSaida)}' is null.");
            set => gvy = value ?? throw new ArgumentNullException(nameof(value));
        }

        /// <summary>
        /// Uses the same guard pair over gvz as the rest: a null read throws
        /// InvalidOperationException, and a null write throws ArgumentNullException and leaves gvz
        /// as it was.
        /// </summary>
        public BoleanoDto ImprimirCanhotoDestacavelDav
        {
            get => gvz ?? throw new InvalidOperationException($"Return value of property '{nameof(ImprimirCanhotoDestacavelDav)}' is null.");
            set => gvz = value ?? throw new ArgumentNullException(nameof(value));
        }
    }
}
