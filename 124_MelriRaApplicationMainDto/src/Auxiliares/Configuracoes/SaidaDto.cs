/*
 * Holds part of the output configuration as typed properties of text, selection and boolean
 * values, and refuses null in both directions. Each getter passes its backing field to Retornar
 * and each setter passes the incoming value to Validar, both with the property's own name from
 * nameof. Every property must therefore be assigned a non-null value before it is first read, or
 * the read throws. The two helpers are static and keep no state, so the properties share nothing
 * but this null rule.
 */
using System;

namespace MelriRa.Application.Main.Dto.Auxiliares.Configuracoes
{
    public partial class SaidaDto
    {
        /// <summary>
        /// Text-valued entries follow the same pattern as every line below: the getter returns the
        /// field only if it is not null, and the setter stores only a non-null value. A failed set
        /// leaves the field untouched because Validar throws before the assignment runs.
        /// </summary>
        public TextoDto TermoAutorizacaoFretamentoPadraoCte { get { return Retornar(gtm, nameof(TermoAutorizacaoFretamentoPadraoCte)); } set { gtm = Validar(value, nameof(TermoAutorizacaoFretamentoPadraoCte)); } }
        public TextoDto NumeroRegistroEstadualPadraoCte { get { return Retornar(gtn, nameof(NumeroRegistroEstadualPadraoCte)); } set { gtn = Validar(value, nameof(NumeroRegistroEstadualPadraoCte)); } }
        /// <summary>
        /// These sequence entries hold a SelecaoDto per document kind. Each kind has its own field,
        /// so setting one never changes another.
        /// </summary>
        public SelecaoDto SequenciaMovimentacaoDav { get { return Retornar(gto, nameof(SequenciaMovimentacaoDav)); } set { gto = Validar(value, nameof(SequenciaMovimentacaoDav)); } }
        public SelecaoDto SequenciaMovimentacaoNotaManual { get { return Retornar(gtp, nameof(SequenciaMovimentacaoNotaManual)); } set { gtp = Validar(value, nameof(SequenciaMovimentacaoNotaManual)); } }
        public SelecaoDto SequenciaMovimentacaoNFe { get { return Retornar(gtq, nameof(SequenciaMovimentacaoNFe)); } set { gtq = Validar(value, nameof(SequenciaMovimentacaoNFe)); } }
        public SelecaoDto SequenciaMovimentacaoNFCe { get { return Retornar(gtr, nameof(SequenciaMovimentacaoNFCe)); } set { gtr = Validar(value, nameof(SequenciaMovimentacaoNFCe)); } }
        public SelecaoDto SequenciaMovimentacaoNFCeContingencia { get { return Retornar(gts, nameof(SequenciaMovimentacaoNFCeContingencia)); } set { gts = Validar(value, nameof(SequenciaMovimentacaoNFCeContingencia)); } }
        public SelecaoDto SequenciaMovimentacaoCTe { get { return Retornar(gtt, nameof(SequenciaMovimentacaoCTe)); } set { gtt = Validar(value, nameof(SequenciaMovimentacaoCTe)); } }
        public SelecaoDto SequenciaMovimentacaoMDFe { get { return Retornar(gtu, nameof(SequenciaMovimentacaoMDFe)); } set { gtu = Validar(value, nameof(SequenciaMovimentacaoMDFe)); } }
        /// <summary>
        /// Boolean options are wrapped in BoleanoDto rather than bool, so an unset option shows up
        /// as a null field. Reading it then throws instead of silently yielding false.
        /// </summary>
        public BoleanoDto ImprimirDetalheDaVendaNfce { get { return Retornar(gtv, nameof(ImprimirDetalheDaVendaNfce)); } set { gtv = Validar(value, nameof(ImprimirDetalheDaVendaNfce)); } }
        public BoleanoDto ImprimirDanfeNfceEmFolhaA4 { get { return Retornar(gtw, nameof(ImprimirDanfeNfceEmFolhaA4)); } set { gtw = Validar(value, nameof(ImprimirDanfeNfceEmFolhaA4)); } }
        public BoleanoDto ImprimirViaUnicaDanfeNfceContingencia { get { return Retornar(gtx, nameof(ImprimirViaUnicaDanfeNfceContingencia)); } set { gtx = Validar(value, nameof(ImprimirViaUnicaDanfeNfceContingencia)); } }
        public BoleanoDto SolicitarImpressao { get { return Retornar(gty, nameof(SolicitarImpressao)); } set { gty = Validar(value, nameof(SolicitarImpressao)); } }
        public BoleanoDto SolicitarImpressaoTicketTroca { get { return Retornar(gtz, nameof(SolicitarImpressaoTicketTroca)); } set { gtz = Validar(value, nameof(SolicitarImpressaoTicketTroca)); } }
        public BoleanoDto ImprimirValorCreditoTicketTroca { get { return Retornar(gua, nameof(ImprimirValorCreditoTicketTroca)); } set { gua = Validar(value, nameof(ImprimirValorCreditoTicketTroca)); } }
        public BoleanoDto ImprimirDanfeNfceResumido { get { return Retornar(gub, nameof(ImprimirDanfeNfceResumido)); } set { gub = Validar(value, nameof(ImprimirDanfeNfceResumido)); } }
        public BoleanoDto ImprimirItemResumidoDanfeNfce { get { return Retornar(guc, nameof(ImprimirItemResumidoDanfeNfce)); } set { guc = Validar(value, nameof(ImprimirItemResumidoDanfeNfce)); } }
        public BoleanoDto ImprimirItemResumidoDanfeNfe { get { return Retornar(gud, nameof(ImprimirItemResumidoDanfeNfe)); } set { gud = Validar(value, nameof(ImprimirItemResumidoDanfeNfe)); } }
        public BoleanoDto ExibirAssinaturaDataRecebimentoTodasPaginas { get { return Retornar(gue, nameof(ExibirAssinaturaDataRecebimentoTodasPaginas)); } set { gue = Validar(value, nameof(ExibirAssinaturaDataRecebimentoTodasPaginas)); } }
        public BoleanoDto ImprimirDadosDoEncerranteItemDanfeNfce { get { return Retornar(guf, nameof(ImprimirDadosDoEncerranteItemDanfeNfce)); } set { guf = Validar(value, nameof(ImprimirDadosDoEncerranteItemDanfeNfce)); } }
        public BoleanoDto UsarImpresso40ColunasDelivery { get { return Retornar(gug, nameof(UsarImpresso40ColunasDelivery)); } set { gug = Validar(value, nameof(UsarImpresso40ColunasDelivery)); } }
        public BoleanoDto SolicitarReplicacaoUltimoDelivey { get { return Retornar(guh, nameof(SolicitarReplicacaoUltimoDelivey)); } set { guh = Validar(value, nameof(SolicitarReplicacaoUltimoDelivey)); } }
        public BoleanoDto UsarImpresso40ColunasComprovanteEntrega { get { return Retornar(gui, nameof(UsarImpresso40ColunasComprovanteEntrega)); } set { gui = Validar(value, nameof(UsarImpresso40ColunasComprovanteEntrega)); } }
        /// <summary>
        /// Email template selections work like the sequence entries above. A template that was
        /// never chosen cannot be read without an exception.
        /// </summary>
        public SelecaoDto ModeloEmailDav { get { return Retornar(guj, nameof(ModeloEmailDav)); } set { guj = Validar(value, nameof(ModeloEmailDav)); } }
        public SelecaoDto ModeloEmailDavOs { get { return Retornar(guk, nameof(ModeloEmailDavOs)); } set { guk = Validar(value, nameof(ModeloEmailDavOs)); } }
        public SelecaoDto ModeloEmailComprovanteEntrega { get { return Retornar(gul, nameof(ModeloEmailComprovanteEntrega)); } set { gul = Validar(value, nameof(ModeloEmailComprovanteEntrega)); } }
        public SelecaoDto ModeloEmailOrcamento { get { return Retornar(gum, nameof(ModeloEmailOrcamento)); } set { gum = Validar(value, nameof(ModeloEmailOrcamento)); } }
        public SelecaoDto ModeloEmailNotaFiscalEletronica { get { return Retornar(gun, nameof(ModeloEmailNotaFiscalEletronica)); } set { gun = Validar(value, nameof(ModeloEmailNotaFiscalEletronica)); } }
        public SelecaoDto ModeloEmailCupomFiscalEletronico { get { return Retornar(guo, nameof(ModeloEmailCupomFiscalEletronico)); } set { guo = Validar(value, nameof(ModeloEmailCupomFiscalEletronico)); } }
        public SelecaoDto ModeloEmailCartaCorrecao { get { return Retornar(gup, nameof(ModeloEmailCartaCorrecao)); } set { gup = Validar(value, nameof(ModeloEmailCartaCorrecao)); } }
        public SelecaoDto ModeloEmailNotaFiscalEletronicaCancelada { get { return Retornar(guq, nameof(ModeloEmailNotaFiscalEletronicaCancelada)); } set { guq = Validar(value, nameof(ModeloEmailNotaFiscalEletronicaCancelada)); } }
        public SelecaoDto ModeloEmailCupomFiscalEletronicoCancelado { get { return Retornar(gur, nameof(ModeloEmailCupomFiscalEletronicoCancelado)); } set { gur = Validar(value, nameof(ModeloEmailCupomFiscalEletronicoCancelado)); } }
        /// <summary>
        /// This is the last property in this part. Any new property added here should route its
        /// getter through Retornar and its setter through Validar with its own nameof, or it loses
        /// the null guard.
        /// </summary>
        public SelecaoDto ModeloEmailConhecimentoTransporteEletronico { get { return Retornar(gus, nameof(ModeloEmailConhecimentoTransporteEletronico)); } set { gus = Validar(value, nameof(ModeloEmailConhecimentoTransporteEletronico)); } }

        /// <summary>
        /// Read-side guard used by every getter. It returns the value unchanged when present, and
        /// throws otherwise. The class constraint is needed so the null comparison is meaningful
        /// for every T.
        /// </summary>
        private static T Retornar<T>(T valor, string propriedade) where T : class
        {
            if (valor == null)
            {
                // For example, if gty still holds null, reading SolicitarImpressao throws with the
                // message "Return value of property 'SolicitarImpressao' is null.". The property
                // name comes from nameof at the call site, so renaming a property keeps the
                // message accurate.
                throw new InvalidOperationException("Return value of property '" + propriedade + "' is null.");
            }
            return valor;
        }

        /// <summary>
        /// Write-side guard used by every setter. It hands the value back so the setter can assign
        /// it in one expression. Because it throws before returning, a null never reaches the
        /// field.
        /// </summary>
        private static T Validar<T>(T valor, string propriedade) where T : class
        {
            if (valor == null)
            {
                // The parameter name "value" matches the implicit setter parameter, so the
                // exception points at the argument the caller passed. The message adds which
                // property rejected it.
                throw new ArgumentNullException("value", "Cannot set the value of property '" + propriedade + "' to null.");
            }
            // The same instance that came in is returned, so the field holds the caller's object
            // and not a copy.
            return valor;
        }
    }
}
