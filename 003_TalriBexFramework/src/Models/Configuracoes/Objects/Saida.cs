/*
 * Holds the sales/output configuration section in serializable form. Plain flags, times, texts and
 * counts are copied straight from their setters. Numbering sequences, email templates and the
 * default price table are instead resolved into Referencia objects through lookups in
 * InformacaoPropriedade. Every reference property starts as ReferenciaNull and both enum settings
 * start at fixed defaults, so a setting that is never set still serializes with a value. The
 * setters do not depend on one another and can be called in any order, but each lookup reads
 * InformacaoPropriedade at call time and sees only the records it holds then.
 */
using TalriBex.Database.Models;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Configuracoes.Objects;
using TalriBex.Framework.Models.Enums.Configuracoes;
using TalriBex.Framework.Models.Enums.Movimentacoes;
using TalriBex.Framework.Services.Dados;
using System.Linq;
using System.Runtime.Serialization;

namespace TalriBex.Framework.Models.Configuracoes.Objects
{
    [DataContract(Name = "saida")]
    public class Saida
    {
        [DataMember(Name = "solicitargarcomaoabrirmesaconta")]
        public bool SolicitarGarcomAoAbrirMesaConta { get; private set; }

        /// <summary>
        /// Each reference property keeps ReferenciaNull until one of the setters below replaces it.
        /// </summary>
        [DataMember(Name = "sequenciamovimentacaodav")]
        public Referencia SequenciaMovimentacaoDav { get; private set; } = new ReferenciaNull();

        [DataMember(Name = "sequenciacontrolentrega")]
        public Referencia SequenciaControleEntrega { get; private set; } = new ReferenciaNull();

        [DataMember(Name = "sequenciamovimentacaonfe")]
        public Referencia SequenciaMovimentacaoNfe { get; private set; } = new ReferenciaNull();

        [DataMember(Name = "sequenciamovimentacaonfce")]
        public Referencia SequenciaMovimentacaoNfce { get; private set; } = new ReferenciaNull();

        [DataMember(Name = "modelomailenviodav")]
        public Referencia ModeloEmailDav { get; private set; } = new ReferenciaNull();

        [DataMember(Name = "modelomailenviodavos")]
        public Referencia ModeloEmailDavOs { get; private set; } = new ReferenciaNull();

        [DataMember(Name = "modelomailenvioorcamento")]
        public Referencia ModeloEmailOrcamento { get; private set; } = new ReferenciaNull();

        [DataMember(Name = "modelomailenvionotafiscaleletronica")]
        public Referencia ModeloEmailNotaFiscalEletronica { get; private set; } = new ReferenciaNull();

        [DataMember(Name = "modelomailenviocf-e")]
        public Referencia ModeloEmailCupomFiscalEletronico { get; private set; } = new ReferenciaNull();

        [DataMember(Name = "modelomailenviocartacorrecao")]
        public Referencia ModeloEmailCartaCorrecao { get; private set; } = new ReferenciaNull();

        [DataMember(Name = "modelomailenvionotafiscaleletronicacancelada")]
        public Referencia ModeloEmailNotaFiscalEletronicaCancelada { get; private set; } = new ReferenciaNull();

        [DataMember(Name = "modelomailenviocf-ecancelado")]
        public Referencia ModeloEmailCupomFiscalEletronicoCancelado { get; private set; } = new ReferenciaNull();

        [DataMember(Name = "imprimirdetalhedavnfce")]
        public bool ImprimirDetalheDaVendaNfce { get; private set; }

        [DataMember(Name = "usarimpresso40colunasdelivery")]
        public bool UsarImpresso40ColunasDelivery { get; private set; }

        [DataMember(Name = "utilizarcontroleestoque")]
        public bool PermitirEstoqueNegativo { get; private set; }

        [DataMember(Name = "tempocancelareserva")]
        public int TempoCancelamentoReserva { get; private set; }

        [DataMember(Name = "tempointervalocancelareserva")]
        public int TempoIntervaloReserva { get; private set; }

        [DataMember(Name = "tempocancelarosnaoconsumidos")]
        public int TempoNaoConsumo { get; private set; }

        /// <summary>
        /// Used as the value until SetarOrientacaoDanfe is called.
        /// </summary>
        [DataMember(Name = "orientacaodanfe")]
        public TipoOrientacaoDanfe OrientacaoDanfe { get; private set; } = TipoOrientacaoDanfe.DanfeNormalRetrato;

        [DataMember(Name = "solicitarvendedoraolancarpedido")]
        public bool SolicitarVendedorAoLancarPreVenda { get; private set; }

        /// <summary>
        /// Used as the value until SetarInformacaoCodigoBarras is called.
        /// </summary>
        [DataMember(Name = "codigobarrascomo")]
        public TipoInformacaoCodigoBarra InformacaoCodigoBarras { get; private set; } = TipoInformacaoCodigoBarra.PrecoDuasDecimais;

        [DataMember(Name = "solicitarclienteaberturadocumentofiscal")]
        public bool SolicitarClienteAberturaDocumentoFiscal { get; private set; }

        [DataMember(Name = "solicitarvendedoraberturadocumentofiscal")]
        public bool SolicitarVendedorAberturaDocumentoFiscal { get; private set; }

        [DataMember(Name = "imagempontodevenda")]
        public string ImagemPontoDeVenda { get; private set; }

        [DataMember(Name = "imprimirtitulounicoduplicatanotafiscal")]
        public bool ImprimirDuplicataUnica { get; private set; }

        [DataMember(Name = "tabelapreco")]
        public Referencia TabelaPrecoPadrao { get; private set; } = new ReferenciaNull();

        [DataMember(Name = "mensagemcupom1")]
        public string MensagemPromocionalTextoLivreLinha1 { get; private set; }

        [DataMember(Name = "mensagemcupom2")]
        public string MensagemPromocionalTextoLivreLinha2 { get; private set; }

        [DataMember(Name = "qtdmaxsenhadia")]
        public int NumeroMaximoSenha { get; private set; }

        [DataMember(Name = "nomesenha")]
        public int NumeroMesas { get; private set; }

        /// <summary>
        /// Each plain setter in this class stores its argument unchanged, with no validation, so
        /// null strings and zero or negative numbers are kept as given.
        /// </summary>
        public void SetarSolicitarGarcomAoAbrirMesaConta(bool solicitarGarcomAoAbrirMesaConta)
        {
            SolicitarGarcomAoAbrirMesaConta = solicitarGarcomAoAbrirMesaConta;
        }

        /// <summary>
        /// Takes no input and always looks up the fixed numbering key 1.
        /// </summary>
        public void SetarSequenciaMovimentacaoDav()
        {
            // SingleOrDefault yields null when no numbering matches, which keeps ReferenciaNull,
            // and throws InvalidOperationException when more than one matches. The description is
            // left empty.
            var sequenciaMovimentacaoDb = InformacaoPropriedade.Numeracoes[1].SingleOrDefault();

            if (sequenciaMovimentacaoDb == null)
            {
                return;
            }

            SequenciaMovimentacaoDav = new Referencia(sequenciaMovimentacaoDb?.ObjectId, string.Empty);
        }

        public void SetarSequenciaControleEntrega(int idSequenciaControleEntrega, string descricaoSequenciaControleEntrega)
        {
            // An id of 0 keeps ReferenciaNull.
            if (idSequenciaControleEntrega == 0)
            {
                return;
            }

            var sequenciaMovimentacaoDb = InformacaoPropriedade.Numeracoes[idSequenciaControleEntrega].SingleOrDefault();

            // A missing numbering does not stop the call, unlike the fixed-key sequence setters:
            // the property is still replaced, with a null id and the caller's description.
            SequenciaControleEntrega = new Referencia(sequenciaMovimentacaoDb?.ObjectId, descricaoSequenciaControleEntrega);
        }

        public void SetarSequenciaMovimentacaoNfe()
        {
            // Uses the default NFe numbering key. Unlike the DAV lookup, FirstOrDefault accepts
            // several matches and takes the first.
            const int sequenciaPadraoNfe = 2;

            var sequenciaMovimentacaoNfe = InformacaoPropriedade.Numeracoes[sequenciaPadraoNfe].FirstOrDefault();

            // With no numbering under the key, the property keeps ReferenciaNull and no
            // description is set.
            if (sequenciaMovimentacaoNfe == null)
            {
                return;
            }

            SequenciaMovimentacaoNfe = new Referencia(sequenciaMovimentacaoNfe.ObjectId, string.Empty);
        }

        public void SetarSequenciaMovimentacaoNfce()
        {
            // Uses the default NFCe numbering key, with the same FirstOrDefault and null handling
            // as the NFe setter.
            const int sequenciaPadraoNfce = 3;

            var sequenciaMovimentacaoNfce = InformacaoPropriedade.Numeracoes[sequenciaPadraoNfce].FirstOrDefault();

            if (sequenciaMovimentacaoNfce == null)
            {
                return;
            }

            SequenciaMovimentacaoNfce = new Referencia(sequenciaMovimentacaoNfce.ObjectId, string.Empty);
        }

        public void SetarImprimirDetalheDaVendaNfce(bool imprimirDetalheDaVendaNfce)
        {
            ImprimirDetalheDaVendaNfce = imprimirDetalheDaVendaNfce;
        }

        public void SetarUsarImpresso40ColunasDelivery(bool usarImpresso40ColunasDelivery)
        {
            UsarImpresso40ColunasDelivery = usarImpresso40ColunasDelivery;
        }

        /// <summary>
        /// All seven email-template setters work this way. An id of 0 keeps ReferenciaNull; any
        /// other id is looked up in EmailModelos, and more than one match throws
        /// InvalidOperationException.
        /// </summary>
        public void SetarModeloEmailDav(int idModeloEmail)
        {
            if (idModeloEmail == 0)
            {
                return;
            }

            var modeloEmailDavDb = InformacaoPropriedade.EmailModelos[idModeloEmail].SingleOrDefault();

            // For example, id 5 with one matching template stores that template's ObjectId and
            // Descricao, while id 5 with no match still replaces ReferenciaNull with a Referencia
            // holding two nulls.
            ModeloEmailDav = new Referencia(modeloEmailDavDb?.ObjectId, modeloEmailDavDb?.Descricao);
        }

        /// <summary>
        /// Follows the same rules as SetarModeloEmailDav, but fills ModeloEmailDavOs.
        /// </summary>
        public void SetarModeloEmailDavOs(int idModeloEmail)
        {
            if (idModeloEmail == 0)
            {
                return;
            }

            var modeloEmailDavOsDb = InformacaoPropriedade.EmailModelos[idModeloEmail].SingleOrDefault();

            ModeloEmailDavOs = new Referencia(modeloEmailDavOsDb?.ObjectId, modeloEmailDavOsDb?.Descricao);
        }

        /// <summary>
        /// Follows the same rules as SetarModeloEmailDav, but fills ModeloEmailOrcamento.
        /// </summary>
        public void SetarModeloEmailOrcamento(int idModeloEmail)
        {
            if (idModeloEmail == 0)
            {
                return;
            }

            var modeloEmailOrcamentoDb = InformacaoPropriedade.EmailModelos[idModeloEmail].SingleOrDefault();

            ModeloEmailOrcamento = new Referencia(modeloEmailOrcamentoDb?.ObjectId, modeloEmailOrcamentoDb?.Descricao);
        }

        /// <summary>
        /// Follows the same rules as SetarModeloEmailDav, but fills
        /// ModeloEmailNotaFiscalEletronica.
        /// </summary>
        public void SetarModeloEmailNotaFiscalEletronica(int idModeloEmail)
        {
            if (idModeloEmail == 0)
            {
                return;
            }

            var modeloEmailNotaFiscalEletronicaDb = InformacaoPropriedade.EmailModelos[idModeloEmail].SingleOrDefault();

            ModeloEmailNotaFiscalEletronica = new Referencia(modeloEmailNotaFiscalEletronicaDb?.ObjectId,
                modeloEmailNotaFiscalEletronicaDb?.Descricao);
        }

        /// <summary>
        /// Follows the same rules as SetarModeloEmailDav, but fills
        /// ModeloEmailCupomFiscalEletronico.
        /// </summary>
        public void SetarModeloEmailCupomFiscalEletronico(int idModeloEmail)
        {
            if (idModeloEmail == 0)
            {
                return;
            }

            var modeloEmailCupomFiscalEletronicoDb = InformacaoPropriedade.EmailModelos[idModeloEmail].SingleOrDefault();

            ModeloEmailCupomFiscalEletronico = new Referencia(modeloEmailCupomFiscalEletronicoDb?.ObjectId,
                modeloEmailCupomFiscalEletronicoDb?.Descricao);
        }

        /// <summary>
        /// Follows the same rules as SetarModeloEmailDav, but fills ModeloEmailCartaCorrecao.
        /// </summary>
        public void SetarModeloEmailCartaCorrecao(int idModeloEmail)
        {
            if (idModeloEmail == 0)
            {
                return;
            }

            var modeloEmailCupomFiscalEletronicoDb = InformacaoPropriedade.EmailModelos[idModeloEmail].SingleOrDefault();

            ModeloEmailCartaCorrecao = new Referencia(modeloEmailCupomFiscalEletronicoDb?.ObjectId,
                modeloEmailCupomFiscalEletronicoDb?.Descricao);
        }

        /// <summary>
        /// Follows the same rules as SetarModeloEmailDav, but fills
        /// ModeloEmailNotaFiscalEletronicaCancelada.
        /// </summary>
        public void SetarModeloEmailNotaFiscalEletronicaCancelada(int idModeloEmail)
        {
            if (idModeloEmail == 0)
            {
                return;
            }

            var modeloEmailNotaFiscalEletronicaDb = InformacaoPropriedade.EmailModelos[idModeloEmail].SingleOrDefault();

            ModeloEmailNotaFiscalEletronicaCancelada = new Referencia(modeloEmailNotaFiscalEletronicaDb?.ObjectId,
                modeloEmailNotaFiscalEletronicaDb?.Descricao);
        }

        /// <summary>
        /// Follows the same rules as SetarModeloEmailDav, but fills
        /// ModeloEmailCupomFiscalEletronicoCancelado.
        /// </summary>
        public void SetarModeloEmailCupomFiscalEletronicoCancelado(int idModeloEmail)
        {
            if (idModeloEmail == 0)
            {
                return;
            }

            var modeloEmailNotaFiscalEletronicaDb = InformacaoPropriedade.EmailModelos[idModeloEmail].SingleOrDefault();

            ModeloEmailCupomFiscalEletronicoCancelado = new Referencia(modeloEmailNotaFiscalEletronicaDb?.ObjectId,
                modeloEmailNotaFiscalEletronicaDb?.Descricao);
        }

        public void SetarPermitirEstoqueNegativo(bool permitirEstoqueNegativo)
        {
            PermitirEstoqueNegativo = permitirEstoqueNegativo;
        }

        /// <summary>
        /// No unit or range check is applied to the three time settings; each is stored exactly as
        /// passed.
        /// </summary>
        public void SetarTempoCancelamentoReserva(int tempoCancelamentoReserva)
        {
            TempoCancelamentoReserva = tempoCancelamentoReserva;
        }

        public void SetarTempoIntervaloReserva(int tempoIntervaloReserva)
        {
            TempoIntervaloReserva = tempoIntervaloReserva;
        }

        public void SetarTempoNaoConsumo(int tempoNaoConsumo)
        {
            TempoNaoConsumo = tempoNaoConsumo;
        }

        /// <summary>
        /// Replaces the DanfeNormalRetrato default with whatever StringToEnum returns for the given
        /// name.
        /// </summary>
        public void SetarOrientacaoDanfe(string orientacaoDanfe)
        {
            OrientacaoDanfe = orientacaoDanfe.StringToEnum<TipoOrientacaoDanfe>();
        }

        public void SetarSolicitarVendedorAoLancarPreVenda(bool solicitarVendedorAoLancarPreVenda)
        {
            SolicitarVendedorAoLancarPreVenda = solicitarVendedorAoLancarPreVenda;
        }

        /// <summary>
        /// Replaces the PrecoDuasDecimais default with whatever StringToEnum returns for the given
        /// name.
        /// </summary>
        public void SetarInformacaoCodigoBarras(string informacaoCodigoBarras)
        {
            InformacaoCodigoBarras = informacaoCodigoBarras.StringToEnum<TipoInformacaoCodigoBarra>();
        }

        public void SetarSolicitarClienteAberturaDocumentoFiscal(bool solicitarClienteAberturaDocumentoFiscal)
        {
            SolicitarClienteAberturaDocumentoFiscal = solicitarClienteAberturaDocumentoFiscal;
        }

        public void SetarSolicitarVendedorAberturaDocumentoFiscal(bool solicitarVendedorAberturaDocumentoFiscal)
        {
            SolicitarVendedorAberturaDocumentoFiscal = solicitarVendedorAberturaDocumentoFiscal;
        }

        public void SetarImagemPontoDeVenda(string imagemPontoDeVenda)
        {
            // Stored as given, null included; no lookup or check is made on the image value.
            ImagemPontoDeVenda = imagemPontoDeVenda;
        }

        public void SetarImprimirDuplicataUnica(bool imprimirDuplicataUnica)
        {
            ImprimirDuplicataUnica = imprimirDuplicataUnica;
        }

        /// <summary>
        /// An id of 0 keeps ReferenciaNull.
        /// </summary>
        public void SetarTabelaPrecoPadrao(int idTabelaPreco)
        {
            if (idTabelaPreco == 0)
            {
                return;
            }

            var tabelaPrecoDb = InformacaoPropriedade.TabelasPrecos[idTabelaPreco].SingleOrDefault();

            // Any other id is looked up in TabelasPrecos. A missing table still yields a
            // Referencia with a null id and description, and duplicates make SingleOrDefault
            // throw.
            TabelaPrecoPadrao = new Referencia(tabelaPrecoDb?.ObjectId, tabelaPrecoDb?.Descricao);
        }

        public void SetarMensagemPromocionalTextoLivreLinha1(string mensagemPromocionalTextoLivreLinha1)
        {
            // Both promotional message lines are stored as given, with no trimming or length limit
            // here.
            MensagemPromocionalTextoLivreLinha1 = mensagemPromocionalTextoLivreLinha1;
        }

        public void SetarMensagemPromocionalTextoLivreLinha2(string mensagemPromocionalTextoLivreLinha2)
        {
            MensagemPromocionalTextoLivreLinha2 = mensagemPromocionalTextoLivreLinha2;
        }

        public void SetarNumeroMaximoSenha(int numeroMaximoSenha)
        {
            NumeroMaximoSenha = numeroMaximoSenha;
        }

        public void SetarNumeroMesas(int numeroMesas)
        {
            NumeroMesas = numeroMesas;
        }

    }
}
