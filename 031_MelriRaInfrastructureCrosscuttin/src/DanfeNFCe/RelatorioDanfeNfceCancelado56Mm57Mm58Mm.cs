/*
 * Builds and prints a DevExpress report for a cancelled NFC-e receipt on a custom page 570 tenths
 * of a millimetre wide. The constructor stores the processed NFe, the left printer margin, the
 * compressed logo bytes and the roll-paper flag, then builds the layout. Processar then reads the
 * "Via", "ProtocoloCancelamento" and "DataAutorizacao" entries from Parametros. It shows, hides
 * and resizes controls from those values and the NFe, binds the single NFeProc as data source and
 * renders the document. Parametros must be assigned before Processar is called, because it is
 * dereferenced with no null check.
 */
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using DevExpress.XtraReports.UI;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Enum;
using System;
using System.Drawing;
using DevExpress.XtraPrinting.BarCode;
using System.Text;

namespace MelriRa.Infrastructure.Crosscutting.Report.DanfeNFCe
{
    #region RelatorioDanfeNfceCancelado56Mm57Mm58Mm
    public class RelatorioDanfeNfceCancelado56Mm57Mm58Mm : XtraReport, IRelatorio
    {
        private readonly NFeProc _nfeProc;
        /// <summary>
        /// Copied into Margins.Left by Processar, replacing the 7 set in InitializeComponent. The
        /// value is in the report unit, tenths of a millimetre.
        /// </summary>
        private readonly int _margemEsquerdaImpressoraNaoFiscal;
        /// <summary>
        /// Decompressed and shown by ExibirLogotipo. When this is null or empty, no logo is drawn
        /// and the emitter text panel stays visible.
        /// </summary>
        private readonly byte[] _empresaLogadaImagemComprimida;
        private readonly bool _rollPaper;

        public RelatorioDanfeNfceCancelado56Mm57Mm58Mm(NFeProc nfeProc, int margemEsquerdaImpressoraNaoFiscal,
            byte[] empresaLogadaImagemComprimida,
            bool rollPaper)
        {
            // The NFe is required up front, because Processar and the bindings read it without
            // further checks.
            if (nfeProc == null)
                throw new Exception("Nota Fiscal de Consumidor Eletrônica não informada.");

            _nfeProc = nfeProc;
            _margemEsquerdaImpressoraNaoFiscal = margemEsquerdaImpressoraNaoFiscal;
            _empresaLogadaImagemComprimida = empresaLogadaImagemComprimida;
            _rollPaper = rollPaper;

            // Runs after the fields are set, and every control Processar touches exists only after
            // this call.
            InitializeComponent();
        }

        public int Id { get; set; }
        public string Descricao
        {
            get { return "Danfe Cancelamento Nfce"; }
        }
        public IParametros Parametros { get; set; }
        public bool ExibirNoModuloRelatorios
        {
            get { return false; }
        }

        #region interface relatorios

        public XtraReport Processar()
        {
            if (_nfeProc == null)
                return null;

            ExibirLogotipo();

            lblMensagemRodape.Text = "Emitido por Sistema Emissor Exemplo®  www.emissor.example";
            consumidorEQrcodeNormal.Visible = true; //CONSUMIDOR E QRCODE
            // First throws if no parameter has this title. The cast unboxes, so the stored value
            // must be a boxed int. Via 0 shows the consumer copy text, 1 shows the establishment
            // copy text, and any other value hides both.
            var via = (int)Parametros.ListaDeParametros.First(x => x.Titulo == "Via").Valor;
            var protocoloCancelamento = (string) Parametros.ListaDeParametros.First(x => x.Titulo == "ProtocoloCancelamento").Valor;
            
            if (!HelperString.IsNullOrEmpty(protocoloCancelamento))
            {
                // Read only when a cancellation protocol exists. DateTime.MinValue means no date,
                // so only "Protocolo: {number}" is printed. Otherwise the date and the time with
                // seconds follow the number.
                var dataHoraAutorizacao = (DateTime)Parametros.ListaDeParametros.First(x => x.Titulo == "DataAutorizacao").Valor;

                lblProtocoloCancelamento.Text = dataHoraAutorizacao.Equals(DateTime.MinValue) ? string.Format("Protocolo: {0}", protocoloCancelamento) : 
                                                       string.Format("Protocolo: {0} {1} {2}", protocoloCancelamento, HelperDate.FormatarData(dataHoraAutorizacao, FormatoData.Padrao), HelperTime.FormatarHora(dataHoraAutorizacao, FormatoHora.ComSegundos));
            }
            else
            {
                lblProtocoloCancelamento.Visible = false;
            }


            viaConsumidor.Visible = via == 0;
            viaEstabelecimento.Visible = via == 1;
            site.Text = _nfeProc.NFe.infNFeSupl.UrlChave;

            // All three status blocks are first hidden and given zero height, so only the one
            // chosen below takes space in the band.
            msgContingencia.Visible = false;
            msgContingencia.Height = 0;
            msgHomologacao.Visible = false;
            msgHomologacao.Height = 0;
            protocoloAutorizacao.Visible = false;
            protocoloAutorizacao.Height = 0;

            // tpAmb 2 selects the homologation notice with a 268 header. An empty nProt selects
            // the contingency notice and grows the header by 64 to 332. Otherwise the
            // authorization protocol block is shown.
            if (_nfeProc.NFe.InfNFe.Ide.tpAmb == 2)
            {
                msgHomologacao.Visible = true;
                msgHomologacao.Height = 58;
                bandCabecalho.Height = 268;
            }
            else if (string.IsNullOrEmpty(_nfeProc.protNFe.infProt.nProt))
            {
                bandCabecalho.Height = 332; // +64px
                msgContingencia.Visible = true; msgContingencia.Height = 58;
            }
            else
            {
                bandCabecalho.Height = 268;
                protocoloAutorizacao.Height = 62; protocoloAutorizacao.Visible = true;
            }
            // The null-conditional chain leaves the barcode text null when the supplementary info
            // or its QR content is missing.
            qrCode.Text = _nfeProc.NFe.infNFeSupl?.QrCode?.Conteudo;

            //Substituindo caracteres fora do ASCII da tag infCpl
            string complementoInfo = Encoding.UTF8.GetString(Encoding.ASCII.GetBytes(_nfeProc.NFe.InfNFe.InfAdic.infCpl));
            
            // The ASCII encoder turns each non-ASCII character into '?', so "ção" prints as "??o".
            infCpl.Text = complementoInfo;

            // The SEFAZ message text appears only when cMsg equals 200. In every other case the
            // label gets an empty string and, being shrinkable, takes no space.
            lblmensagemSefaz.Text = _nfeProc.protNFe?.infProt?.cMsg.Equals(200) == true? _nfeProc.protNFe?.infProt?.xMsg ?? string.Empty : string.Empty;

            // A one-element list makes the report run once for this NFe. It replaces the typed
            // bindingSource assigned at design time.
            DataSource = new List<NFeProc> { _nfeProc };
            ShowPrintMarginsWarning = false;
            ShowPrintStatusDialog = false;
            Margins.Left = this._margemEsquerdaImpressoraNaoFiscal;
            RollPaper = this._rollPaper;
            // Called last, so the rendered pages reflect every visibility, height, margin and
            // roll-paper change made above.
            CreateDocument();
            return this;
        }

        /// <summary>
        /// The logo is hidden by default. It replaces the emitter panel only when the bytes
        /// decompress into a non-null image, so a failed conversion leaves the panel showing.
        /// </summary>
        private void ExibirLogotipo()
        {
            logotipoEmitente.Visible = false; 

            if (HelperObject.IsNull(_empresaLogadaImagemComprimida) || (_empresaLogadaImagemComprimida.Length == 0))
                return;

            logotipoEmitente.Image = HelperImage.ToImage(HelperImage.Decompress(_empresaLogadaImagemComprimida));

            if (logotipoEmitente.Image == null)
                return;

            logotipoEmitente.Visible = true;
            painelEmitente.Visible = false;
        }

        #endregion
        
        #region designer
        private IContainer components = null;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private DevExpress.XtraReports.UI.ReportHeaderBand bandCabecalho;
        private DevExpress.XtraReports.UI.CalculatedField nItens;
        private DevExpress.XtraReports.UI.CalculatedField cpfCnpjEst;
        private DevExpress.XtraReports.UI.CalculatedField chave;
        private DevExpress.XtraReports.UI.CalculatedField vLiquido;
        private DevExpress.XtraReports.UI.CalculatedField enderecoConsumidor;
        private DevExpress.XtraReports.UI.DetailReportBand DetailReport; 
        private DevExpress.XtraReports.UI.DetailBand Detail3; 
        private DevExpress.XtraReports.UI.XRLabel xrLabel10; 
        private DevExpress.XtraReports.UI.XRLabel site; 
        private DevExpress.XtraReports.UI.XRLabel xrLabel12; 
        private DevExpress.XtraReports.UI.DetailReportBand DetailReport3; 
        private DevExpress.XtraReports.UI.DetailBand consumidorEQrcodeNormal; 
        private DevExpress.XtraReports.UI.XRLabel infCpl; 
        private DevExpress.XtraReports.UI.XRRichText xrRichText11; 
        private DevExpress.XtraReports.UI.XRLabel xrLabel13; 
        private DevExpress.XtraReports.UI.XRRichText xrRichText9; 
        private DevExpress.XtraReports.UI.XRRichText viaConsumidor;
        private DevExpress.XtraReports.UI.XRLabel consumidor; 
        private DevExpress.XtraReports.UI.XRBarCode qrCode; 
        private DevExpress.XtraReports.UI.XRRichText protocoloAutorizacao; 
        private DevExpress.XtraReports.UI.XRRichText viaEstabelecimento; 
        private DevExpress.XtraReports.UI.XRLabel msgContingencia; 
        private DevExpress.XtraReports.UI.XRLabel msgHomologacao; 
        private DevExpress.XtraReports.UI.XRLabel endDest; 
        private DevExpress.XtraReports.UI.XRRichText xrRichText7;
        private DevExpress.XtraReports.UI.XRPanel painelEmitente;
        private DevExpress.XtraReports.UI.XRRichText xrRichText1;
        private DevExpress.XtraReports.UI.XRRichText xrRichText2;
        private DevExpress.XtraReports.UI.XRRichText xrRichText3;
        private DevExpress.XtraReports.UI.XRRichText xrRichText10;
        private DevExpress.XtraReports.UI.XRRichText xrRichText5;
        private DevExpress.XtraReports.UI.XRLabel msgContingenciaCabecalho;
        private DevExpress.XtraReports.UI.XRPictureBox logotipoEmitente;
        private DevExpress.XtraReports.UI.XRRichText xrRichText13;
        private DevExpress.XtraReports.UI.CalculatedField valorTotal;
        private DevExpress.XtraReports.UI.CalculatedField encerrante;
        private System.Windows.Forms.BindingSource bindingSource;
        private XRLabel lblmensagemSefaz;
        private XRLabel lblMensagemRodape;
        private XRLabel lblSenha;
        private XRLabel lblProtocoloCancelamento;

        /// <summary>
        /// Disposes the designer container, which owns the bindingSource, then lets the base report
        /// release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Dpi 254 and ReportUnit TenthsOfAMillimeter mean every location and size here is in
        /// tenths of a millimetre. Rich-text contents, several calculated-field expressions and the
        /// initial QR text come from the embedded resources.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RelatorioDanfeNfceCancelado56Mm57Mm58Mm));
            DevExpress.XtraPrinting.BarCode.QRCodeGenerator qrCodeGenerator1 = new DevExpress.XtraPrinting.BarCode.QRCodeGenerator();
            this.Detail = new DevExpress.XtraReports.UI.DetailBand();
            this.TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
            this.BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
            this.bindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.bandCabecalho = new DevExpress.XtraReports.UI.ReportHeaderBand();
            this.xrRichText7 = new DevExpress.XtraReports.UI.XRRichText();
            this.xrRichText13 = new DevExpress.XtraReports.UI.XRRichText();
            this.msgContingenciaCabecalho = new DevExpress.XtraReports.UI.XRLabel();
            this.painelEmitente = new DevExpress.XtraReports.UI.XRPanel();
            this.xrRichText1 = new DevExpress.XtraReports.UI.XRRichText();
            this.xrRichText2 = new DevExpress.XtraReports.UI.XRRichText();
            this.xrRichText3 = new DevExpress.XtraReports.UI.XRRichText();
            this.xrRichText10 = new DevExpress.XtraReports.UI.XRRichText();
            this.xrRichText5 = new DevExpress.XtraReports.UI.XRRichText();
            this.logotipoEmitente = new DevExpress.XtraReports.UI.XRPictureBox();
            this.nItens = new DevExpress.XtraReports.UI.CalculatedField();
            this.cpfCnpjEst = new DevExpress.XtraReports.UI.CalculatedField();
            this.chave = new DevExpress.XtraReports.UI.CalculatedField();
            this.vLiquido = new DevExpress.XtraReports.UI.CalculatedField();
            this.enderecoConsumidor = new DevExpress.XtraReports.UI.CalculatedField();
            this.DetailReport = new DevExpress.XtraReports.UI.DetailReportBand();
            this.Detail3 = new DevExpress.XtraReports.UI.DetailBand();
            this.xrLabel10 = new DevExpress.XtraReports.UI.XRLabel();
            this.site = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel12 = new DevExpress.XtraReports.UI.XRLabel();
            this.DetailReport3 = new DevExpress.XtraReports.UI.DetailReportBand();
            this.consumidorEQrcodeNormal = new DevExpress.XtraReports.UI.DetailBand();
            this.lblProtocoloCancelamento = new DevExpress.XtraReports.UI.XRLabel();
            this.lblSenha = new DevExpress.XtraReports.UI.XRLabel();
            this.lblMensagemRodape = new DevExpress.XtraReports.UI.XRLabel();
            this.lblmensagemSefaz = new DevExpress.XtraReports.UI.XRLabel();
            this.infCpl = new DevExpress.XtraReports.UI.XRLabel();
            this.xrRichText11 = new DevExpress.XtraReports.UI.XRRichText();
            this.xrLabel13 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrRichText9 = new DevExpress.XtraReports.UI.XRRichText();
            this.consumidor = new DevExpress.XtraReports.UI.XRLabel();
            this.qrCode = new DevExpress.XtraReports.UI.XRBarCode();
            this.viaEstabelecimento = new DevExpress.XtraReports.UI.XRRichText();
            this.msgContingencia = new DevExpress.XtraReports.UI.XRLabel();
            this.msgHomologacao = new DevExpress.XtraReports.UI.XRLabel();
            this.endDest = new DevExpress.XtraReports.UI.XRLabel();
            this.viaConsumidor = new DevExpress.XtraReports.UI.XRRichText();
            this.protocoloAutorizacao = new DevExpress.XtraReports.UI.XRRichText();
            this.valorTotal = new DevExpress.XtraReports.UI.CalculatedField();
            this.encerrante = new DevExpress.XtraReports.UI.CalculatedField();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrRichText7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrRichText13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrRichText1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrRichText2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrRichText3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrRichText10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrRichText5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrRichText11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrRichText9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.viaEstabelecimento)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.viaConsumidor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.protocoloAutorizacao)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            this.Detail.Dpi = 254F;
            this.Detail.HeightF = 0F;
            this.Detail.Name = "Detail";
            this.Detail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.Detail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // TopMargin
            // 
            this.TopMargin.Dpi = 254F;
            this.TopMargin.HeightF = 0F;
            this.TopMargin.Name = "TopMargin";
            this.TopMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.TopMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // BottomMargin
            // 
            this.BottomMargin.Dpi = 254F;
            this.BottomMargin.HeightF = 4.622544F;
            this.BottomMargin.Name = "BottomMargin";
            this.BottomMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.BottomMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            //
            // bindingSource
            //
            this.bindingSource.DataSource = typeof(NFeProc);
            // 
            // bandCabecalho
            // 
            this.bandCabecalho.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrRichText7,
            this.xrRichText13,
            this.msgContingenciaCabecalho,
            this.painelEmitente,
            this.logotipoEmitente});
            this.bandCabecalho.Dpi = 254F;
            this.bandCabecalho.Font = new System.Drawing.Font("Arial", 8F);
            this.bandCabecalho.HeightF = 336.5742F;
            this.bandCabecalho.Name = "bandCabecalho";
            this.bandCabecalho.StylePriority.UseFont = false;
            // 
            // xrRichText7
            // 
            this.xrRichText7.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
            this.xrRichText7.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrRichText7.Dpi = 254F;
            this.xrRichText7.Font = new System.Drawing.Font("Arial", 6.75F);
            this.xrRichText7.LocationFloat = new DevExpress.Utils.PointFloat(0.0001640121F, 160.2257F);
            this.xrRichText7.Name = "xrRichText7";
            this.xrRichText7.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 20, 0, 0, 254F);
            this.xrRichText7.SerializableRtfString = resources.GetString("xrRichText7.SerializableRtfString");
            this.xrRichText7.SizeF = new System.Drawing.SizeF(501.9995F, 54.36391F);
            this.xrRichText7.StylePriority.UseBorderDashStyle = false;
            this.xrRichText7.StylePriority.UseBorders = false;
            this.xrRichText7.StylePriority.UseFont = false;
            this.xrRichText7.StylePriority.UsePadding = false;
            // 
            // xrRichText13
            // 
            this.xrRichText13.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
            this.xrRichText13.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrRichText13.Dpi = 254F;
            this.xrRichText13.Font = new System.Drawing.Font("Arial", 6.75F);
            this.xrRichText13.LocationFloat = new DevExpress.Utils.PointFloat(0.0001614888F, 214.5896F);
            this.xrRichText13.Name = "xrRichText13";
            this.xrRichText13.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 21, 0, 0, 254F);
            this.xrRichText13.SerializableRtfString = resources.GetString("xrRichText13.SerializableRtfString");
            this.xrRichText13.SizeF = new System.Drawing.SizeF(501.9995F, 57.9846F);
            this.xrRichText13.StylePriority.UseBorderDashStyle = false;
            this.xrRichText13.StylePriority.UseBorders = false;
            this.xrRichText13.StylePriority.UseFont = false;
            this.xrRichText13.StylePriority.UsePadding = false;
            // 
            // msgContingenciaCabecalho
            // 
            this.msgContingenciaCabecalho.BackColor = System.Drawing.Color.Gainsboro;
            this.msgContingenciaCabecalho.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Default;
            this.msgContingenciaCabecalho.Dpi = 254F;
            this.msgContingenciaCabecalho.Font = new System.Drawing.Font("Arial", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.msgContingenciaCabecalho.LocationFloat = new DevExpress.Utils.PointFloat(0F, 272.5742F);
            this.msgContingenciaCabecalho.Multiline = true;
            this.msgContingenciaCabecalho.Name = "msgContingenciaCabecalho";
            this.msgContingenciaCabecalho.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 20, 0, 0, 254F);
            this.msgContingenciaCabecalho.SizeF = new System.Drawing.SizeF(501.9995F, 64F);
            this.msgContingenciaCabecalho.StylePriority.UseBackColor = false;
            this.msgContingenciaCabecalho.StylePriority.UseBorderDashStyle = false;
            this.msgContingenciaCabecalho.StylePriority.UseFont = false;
            this.msgContingenciaCabecalho.StylePriority.UsePadding = false;
            this.msgContingenciaCabecalho.StylePriority.UseTextAlignment = false;
            this.msgContingenciaCabecalho.Text = "DOCUMENTO CANCELADO";
            this.msgContingenciaCabecalho.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // painelEmitente
            // 
            this.painelEmitente.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrRichText1,
            this.xrRichText2,
            this.xrRichText3,
            this.xrRichText10,
            this.xrRichText5});
            this.painelEmitente.Dpi = 254F;
            this.painelEmitente.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.painelEmitente.Name = "painelEmitente";
            this.painelEmitente.SizeF = new System.Drawing.SizeF(501.9995F, 160.2257F);
            // 
            // xrRichText1
            // 
            this.xrRichText1.Dpi = 254F;
            this.xrRichText1.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            this.xrRichText1.LocationFloat = new DevExpress.Utils.PointFloat(0.9997864F, 0F);
            this.xrRichText1.Name = "xrRichText1";
            this.xrRichText1.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 21, 0, 0, 254F);
            this.xrRichText1.SerializableRtfString = resources.GetString("xrRichText1.SerializableRtfString");
            this.xrRichText1.SizeF = new System.Drawing.SizeF(500F, 32F);
            this.xrRichText1.StylePriority.UseFont = false;
            this.xrRichText1.StylePriority.UsePadding = false;
            // 
            // xrRichText2
            // 
            this.xrRichText2.Dpi = 254F;
            this.xrRichText2.Font = new System.Drawing.Font("Arial", 7F);
            this.xrRichText2.LocationFloat = new DevExpress.Utils.PointFloat(0.9997864F, 32F);
            this.xrRichText2.Name = "xrRichText2";
            this.xrRichText2.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 21, 0, 0, 254F);
            this.xrRichText2.SerializableRtfString = resources.GetString("xrRichText2.SerializableRtfString");
            this.xrRichText2.SizeF = new System.Drawing.SizeF(500F, 32F);
            this.xrRichText2.StylePriority.UseFont = false;
            this.xrRichText2.StylePriority.UsePadding = false;
            // 
            // xrRichText3
            // 
            this.xrRichText3.Dpi = 254F;
            this.xrRichText3.Font = new System.Drawing.Font("Arial", 7F);
            this.xrRichText3.LocationFloat = new DevExpress.Utils.PointFloat(0.9999989F, 64F);
            this.xrRichText3.Name = "xrRichText3";
            this.xrRichText3.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 20, 0, 0, 254F);
            this.xrRichText3.SerializableRtfString = resources.GetString("xrRichText3.SerializableRtfString");
            this.xrRichText3.SizeF = new System.Drawing.SizeF(499.9998F, 32F);
            this.xrRichText3.StylePriority.UseFont = false;
            this.xrRichText3.StylePriority.UsePadding = false;
            // 
            // xrRichText10
            // 
            this.xrRichText10.Dpi = 254F;
            this.xrRichText10.Font = new System.Drawing.Font("Arial", 7F);
            this.xrRichText10.LocationFloat = new DevExpress.Utils.PointFloat(1.000001F, 96F);
            this.xrRichText10.Name = "xrRichText10";
            this.xrRichText10.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 21, 0, 0, 254F);
            this.xrRichText10.SerializableRtfString = resources.GetString("xrRichText10.SerializableRtfString");
            this.xrRichText10.SizeF = new System.Drawing.SizeF(500.6191F, 31.99999F);
            this.xrRichText10.StylePriority.UseFont = false;
            this.xrRichText10.StylePriority.UsePadding = false;
            // 
            // xrRichText5
            // 
            this.xrRichText5.Dpi = 254F;
            this.xrRichText5.Font = new System.Drawing.Font("Arial", 7F);
            this.xrRichText5.LocationFloat = new DevExpress.Utils.PointFloat(0.9999999F, 128F);
            this.xrRichText5.Name = "xrRichText5";
            this.xrRichText5.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 20, 0, 0, 254F);
            this.xrRichText5.SerializableRtfString = resources.GetString("xrRichText5.SerializableRtfString");
            this.xrRichText5.SizeF = new System.Drawing.SizeF(500F, 32F);
            this.xrRichText5.StylePriority.UseFont = false;
            this.xrRichText5.StylePriority.UsePadding = false;
            // 
            // logotipoEmitente
            // 
            this.logotipoEmitente.Dpi = 254F;
            this.logotipoEmitente.LocationFloat = new DevExpress.Utils.PointFloat(39.48993F, 0F);
            this.logotipoEmitente.Name = "logotipoEmitente";
            this.logotipoEmitente.SizeF = new System.Drawing.SizeF(409.5096F, 160.2257F);
            this.logotipoEmitente.Sizing = DevExpress.XtraPrinting.ImageSizeMode.StretchImage;
            // 
            // nItens
            // 
            this.nItens.Expression = "[NFe.InfNFe.Det].Count()";
            this.nItens.FieldType = DevExpress.XtraReports.UI.FieldType.Int32;
            this.nItens.Name = "nItens";
            // 
            // cpfCnpjEst
            // 
            this.cpfCnpjEst.Expression = resources.GetString("cpfCnpjEst.Expression");
            this.cpfCnpjEst.FieldType = DevExpress.XtraReports.UI.FieldType.String;
            this.cpfCnpjEst.Name = "cpfCnpjEst";
            // 
            // chave
            // 
            this.chave.Expression = resources.GetString("chave.Expression");
            this.chave.FieldType = DevExpress.XtraReports.UI.FieldType.String;
            this.chave.Name = "chave";
            // 
            // vLiquido
            // 
            this.vLiquido.DataMember = "NFe.InfNFe.Det";
            this.vLiquido.Expression = "[Prod.vProd] - [Prod.vDesc] + [Prod.vOutro]";
            this.vLiquido.Name = "vLiquido";
            // 
            // enderecoConsumidor
            // 
            this.enderecoConsumidor.Expression = resources.GetString("enderecoConsumidor.Expression");
            this.enderecoConsumidor.Name = "enderecoConsumidor";
            // 
            // DetailReport
            // 
            this.DetailReport.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail3});
            this.DetailReport.Dpi = 254F;
            this.DetailReport.Level = 0;
            this.DetailReport.Name = "DetailReport";
            // 
            // Detail3
            // 
            this.Detail3.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel10,
            this.site,
            this.xrLabel12});
            this.Detail3.Dpi = 254F;
            this.Detail3.HeightF = 78.22194F;
            this.Detail3.Name = "Detail3";
            // 
            // xrLabel10
            // 
            this.xrLabel10.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
            this.xrLabel10.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            this.xrLabel10.Dpi = 254F;
            this.xrLabel10.Font = new System.Drawing.Font("Arial", 6.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel10.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrLabel10.Name = "xrLabel10";
            this.xrLabel10.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 20, 0, 0, 254F);
            this.xrLabel10.SizeF = new System.Drawing.SizeF(501.9997F, 24F);
            this.xrLabel10.StylePriority.UseBorderDashStyle = false;
            this.xrLabel10.StylePriority.UseBorders = false;
            this.xrLabel10.StylePriority.UseFont = false;
            this.xrLabel10.StylePriority.UsePadding = false;
            this.xrLabel10.StylePriority.UseTextAlignment = false;
            this.xrLabel10.Text = "Consulte pela Chave de Acesso em";
            this.xrLabel10.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomCenter;
            // 
            // site
            // 
            this.site.Dpi = 254F;
            this.site.Font = new System.Drawing.Font("Arial", 6.75F);
            this.site.LocationFloat = new DevExpress.Utils.PointFloat(0F, 23.99997F);
            this.site.Multiline = true;
            this.site.Name = "site";
            this.site.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 20, 0, 0, 254F);
            this.site.SizeF = new System.Drawing.SizeF(501.9997F, 24.22197F);
            this.site.StylePriority.UseFont = false;
            this.site.StylePriority.UsePadding = false;
            this.site.StylePriority.UseTextAlignment = false;
            this.site.Text = "www.sefaz.com.br";
            this.site.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // xrLabel12
            // 
            this.xrLabel12.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "chave")});
            this.xrLabel12.Dpi = 254F;
            this.xrLabel12.Font = new System.Drawing.Font("Arial", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel12.LocationFloat = new DevExpress.Utils.PointFloat(0F, 48.22194F);
            this.xrLabel12.Name = "xrLabel12";
            this.xrLabel12.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 20, 0, 0, 254F);
            this.xrLabel12.SizeF = new System.Drawing.SizeF(502.0005F, 30F);
            this.xrLabel12.StylePriority.UseFont = false;
            this.xrLabel12.StylePriority.UsePadding = false;
            this.xrLabel12.StylePriority.UseTextAlignment = false;
            this.xrLabel12.Text = "xrLabel12";
            this.xrLabel12.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // DetailReport3
            // 
            this.DetailReport3.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.consumidorEQrcodeNormal});
            this.DetailReport3.Dpi = 254F;
            this.DetailReport3.Level = 1;
            this.DetailReport3.Name = "DetailReport3";
            // 
            // consumidorEQrcodeNormal
            // 
            this.consumidorEQrcodeNormal.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.lblProtocoloCancelamento,
            this.lblSenha,
            this.lblMensagemRodape,
            this.lblmensagemSefaz,
            this.infCpl,
            this.xrRichText11,
            this.xrLabel13,
            this.xrRichText9,
            this.consumidor,
            this.qrCode,
            this.viaEstabelecimento,
            this.msgContingencia,
            this.msgHomologacao,
            this.endDest,
            this.viaConsumidor,
            this.protocoloAutorizacao});
            this.consumidorEQrcodeNormal.Dpi = 254F;
            this.consumidorEQrcodeNormal.HeightF = 605.3922F;
            this.consumidorEQrcodeNormal.Name = "consumidorEQrcodeNormal";
            // 
            // lblProtocoloCancelamento
            // 
            this.lblProtocoloCancelamento.Dpi = 254F;
            this.lblProtocoloCancelamento.Font = new System.Drawing.Font("Arial", 6.75F);
            this.lblProtocoloCancelamento.LocationFloat = new DevExpress.Utils.PointFloat(0F, 495.9041F);
            this.lblProtocoloCancelamento.Multiline = true;
            this.lblProtocoloCancelamento.Name = "lblProtocoloCancelamento";
            this.lblProtocoloCancelamento.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 20, 0, 0, 254F);
            this.lblProtocoloCancelamento.SizeF = new System.Drawing.SizeF(501.9997F, 24.22197F);
            this.lblProtocoloCancelamento.StylePriority.UseFont = false;
            this.lblProtocoloCancelamento.StylePriority.UsePadding = false;
            this.lblProtocoloCancelamento.StylePriority.UseTextAlignment = false;
            this.lblProtocoloCancelamento.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // lblSenha
            // 
            this.lblSenha.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
            this.lblSenha.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblSenha.Dpi = 254F;
            this.lblSenha.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.lblSenha.LocationFloat = new DevExpress.Utils.PointFloat(0F, 562.1261F);
            this.lblSenha.Name = "lblSenha";
            this.lblSenha.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.lblSenha.SizeF = new System.Drawing.SizeF(502.0006F, 5.291656F);
            this.lblSenha.StylePriority.UseBorderDashStyle = false;
            this.lblSenha.StylePriority.UseBorders = false;
            this.lblSenha.StylePriority.UseFont = false;
            this.lblSenha.StylePriority.UsePadding = false;
            this.lblSenha.StylePriority.UseTextAlignment = false;
            this.lblSenha.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // lblMensagemRodape
            // 
            this.lblMensagemRodape.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblMensagemRodape.Dpi = 254F;
            this.lblMensagemRodape.Font = new System.Drawing.Font("Arial", 6.75F);
            this.lblMensagemRodape.LocationFloat = new DevExpress.Utils.PointFloat(0F, 571.4177F);
            this.lblMensagemRodape.Multiline = true;
            this.lblMensagemRodape.Name = "lblMensagemRodape";
            this.lblMensagemRodape.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.lblMensagemRodape.SizeF = new System.Drawing.SizeF(502.0006F, 31.4108F);
            this.lblMensagemRodape.StylePriority.UseBorders = false;
            this.lblMensagemRodape.StylePriority.UseFont = false;
            this.lblMensagemRodape.StylePriority.UseTextAlignment = false;
            this.lblMensagemRodape.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // lblmensagemSefaz
            // 
            this.lblmensagemSefaz.CanShrink = true;
            this.lblmensagemSefaz.Dpi = 254F;
            this.lblmensagemSefaz.Font = new System.Drawing.Font("Arial", 7F);
            this.lblmensagemSefaz.LocationFloat = new DevExpress.Utils.PointFloat(0.0001640121F, 43.00005F);
            this.lblmensagemSefaz.Multiline = true;
            this.lblmensagemSefaz.Name = "lblmensagemSefaz";
            this.lblmensagemSefaz.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 20, 0, 0, 254F);
            this.lblmensagemSefaz.SizeF = new System.Drawing.SizeF(502.0005F, 5F);
            this.lblmensagemSefaz.StylePriority.UseFont = false;
            this.lblmensagemSefaz.StylePriority.UsePadding = false;
            this.lblmensagemSefaz.StylePriority.UseTextAlignment = false;
            this.lblmensagemSefaz.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // infCpl
            // 
            this.infCpl.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
            this.infCpl.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            this.infCpl.Dpi = 254F;
            this.infCpl.Font = new System.Drawing.Font("Arial", 7F);
            this.infCpl.LocationFloat = new DevExpress.Utils.PointFloat(0.0001630416F, 526.1261F);
            this.infCpl.Name = "infCpl";
            this.infCpl.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 21, 0, 0, 254F);
            this.infCpl.SizeF = new System.Drawing.SizeF(502F, 32F);
            this.infCpl.StylePriority.UseBorderDashStyle = false;
            this.infCpl.StylePriority.UseBorders = false;
            this.infCpl.StylePriority.UseFont = false;
            this.infCpl.StylePriority.UsePadding = false;
            this.infCpl.Text = "infCpl";
            // 
            // xrRichText11
            // 
            this.xrRichText11.Dpi = 254F;
            this.xrRichText11.Font = new System.Drawing.Font("Arial", 7F);
            this.xrRichText11.LocationFloat = new DevExpress.Utils.PointFloat(0.0001640121F, 28.00005F);
            this.xrRichText11.Name = "xrRichText11";
            this.xrRichText11.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 21, 0, 0, 254F);
            this.xrRichText11.SerializableRtfString = resources.GetString("xrRichText11.SerializableRtfString");
            this.xrRichText11.SizeF = new System.Drawing.SizeF(502.0003F, 5F);
            this.xrRichText11.StylePriority.UseFont = false;
            this.xrRichText11.StylePriority.UsePadding = false;
            // 
            // xrLabel13
            // 
            this.xrLabel13.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "cpfCnpjEst")});
            this.xrLabel13.Dpi = 254F;
            this.xrLabel13.Font = new System.Drawing.Font("Arial", 7F);
            this.xrLabel13.LocationFloat = new DevExpress.Utils.PointFloat(0F, 33.00005F);
            this.xrLabel13.Name = "xrLabel13";
            this.xrLabel13.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 20, 0, 0, 254F);
            this.xrLabel13.SizeF = new System.Drawing.SizeF(502.0005F, 5F);
            this.xrLabel13.StylePriority.UseFont = false;
            this.xrLabel13.StylePriority.UsePadding = false;
            this.xrLabel13.Text = "xrLabel13";
            // 
            // xrRichText9
            // 
            this.xrRichText9.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
            this.xrRichText9.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            this.xrRichText9.Dpi = 254F;
            this.xrRichText9.Font = new System.Drawing.Font("Arial", 7F, System.Drawing.FontStyle.Bold);
            this.xrRichText9.LocationFloat = new DevExpress.Utils.PointFloat(7.169544E-05F, 48.00005F);
            this.xrRichText9.Name = "xrRichText9";
            this.xrRichText9.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 20, 0, 0, 254F);
            this.xrRichText9.SerializableRtfString = resources.GetString("xrRichText9.SerializableRtfString");
            this.xrRichText9.SizeF = new System.Drawing.SizeF(502.0004F, 32F);
            this.xrRichText9.StylePriority.UseBorderDashStyle = false;
            this.xrRichText9.StylePriority.UseBorders = false;
            this.xrRichText9.StylePriority.UseFont = false;
            this.xrRichText9.StylePriority.UsePadding = false;
            // 
            // consumidor
            // 
            this.consumidor.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
            this.consumidor.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            this.consumidor.Dpi = 254F;
            this.consumidor.Font = new System.Drawing.Font("Arial", 6.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.consumidor.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.consumidor.Name = "consumidor";
            this.consumidor.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 20, 0, 0, 254F);
            this.consumidor.SizeF = new System.Drawing.SizeF(502.0005F, 28F);
            this.consumidor.StylePriority.UseBorderDashStyle = false;
            this.consumidor.StylePriority.UseBorders = false;
            this.consumidor.StylePriority.UseFont = false;
            this.consumidor.StylePriority.UsePadding = false;
            this.consumidor.StylePriority.UseTextAlignment = false;
            this.consumidor.Text = "CONSUMIDOR";
            this.consumidor.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // qrCode
            // 
            this.qrCode.AutoModule = true;
            this.qrCode.Dpi = 254F;
            this.qrCode.LocationFloat = new DevExpress.Utils.PointFloat(93.4472F, 175.9041F);
            this.qrCode.Module = 5.08F;
            this.qrCode.Name = "qrCode";
            this.qrCode.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.qrCode.ShowText = false;
            this.qrCode.SizeF = new System.Drawing.SizeF(320F, 320F);
            this.qrCode.StylePriority.UsePadding = false;
            this.qrCode.StylePriority.UseTextAlignment = false;
            qrCodeGenerator1.CompactionMode = DevExpress.XtraPrinting.BarCode.QRCodeCompactionMode.Byte;
            qrCodeGenerator1.ErrorCorrectionLevel = DevExpress.XtraPrinting.BarCode.QRCodeErrorCorrectionLevel.M;
            qrCodeGenerator1.Version = DevExpress.XtraPrinting.BarCode.QRCodeVersion.Version14;
            this.qrCode.Symbology = qrCodeGenerator1;
            this.qrCode.Text = resources.GetString("qrCode.Text");
            this.qrCode.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // viaEstabelecimento
            // 
            this.viaEstabelecimento.Dpi = 254F;
            this.viaEstabelecimento.Font = new System.Drawing.Font("Arial", 7F);
            this.viaEstabelecimento.LocationFloat = new DevExpress.Utils.PointFloat(0F, 80.00005F);
            this.viaEstabelecimento.Name = "viaEstabelecimento";
            this.viaEstabelecimento.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 20, 0, 0, 254F);
            this.viaEstabelecimento.SerializableRtfString = resources.GetString("viaEstabelecimento.SerializableRtfString");
            this.viaEstabelecimento.SizeF = new System.Drawing.SizeF(502.0005F, 32F);
            this.viaEstabelecimento.StylePriority.UseFont = false;
            this.viaEstabelecimento.StylePriority.UsePadding = false;
            // 
            // msgContingencia
            // 
            this.msgContingencia.BackColor = System.Drawing.Color.Gainsboro;
            this.msgContingencia.Dpi = 254F;
            this.msgContingencia.Font = new System.Drawing.Font("Arial", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.msgContingencia.LocationFloat = new DevExpress.Utils.PointFloat(0F, 112F);
            this.msgContingencia.Multiline = true;
            this.msgContingencia.Name = "msgContingencia";
            this.msgContingencia.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 20, 0, 0, 254F);
            this.msgContingencia.SizeF = new System.Drawing.SizeF(502F, 58F);
            this.msgContingencia.StylePriority.UseBackColor = false;
            this.msgContingencia.StylePriority.UseFont = false;
            this.msgContingencia.StylePriority.UsePadding = false;
            this.msgContingencia.StylePriority.UseTextAlignment = false;
            this.msgContingencia.Text = "EMITIDA EM CONTINGÊNCIA\r\nPendente de autorização";
            this.msgContingencia.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // msgHomologacao
            // 
            this.msgHomologacao.Dpi = 254F;
            this.msgHomologacao.Font = new System.Drawing.Font("Arial", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.msgHomologacao.LocationFloat = new DevExpress.Utils.PointFloat(0F, 112.9041F);
            this.msgHomologacao.Multiline = true;
            this.msgHomologacao.Name = "msgHomologacao";
            this.msgHomologacao.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.msgHomologacao.SizeF = new System.Drawing.SizeF(502F, 58F);
            this.msgHomologacao.StylePriority.UseFont = false;
            this.msgHomologacao.StylePriority.UseTextAlignment = false;
            this.msgHomologacao.Text = "EMITIDA EM AMBIENTE DE HOMOLOGAÇÃO - SEM VALOR FISCAL";
            this.msgHomologacao.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // endDest
            // 
            this.endDest.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "enderecoConsumidor")});
            this.endDest.Dpi = 254F;
            this.endDest.Font = new System.Drawing.Font("Arial", 7F);
            this.endDest.LocationFloat = new DevExpress.Utils.PointFloat(0F, 38.00005F);
            this.endDest.Name = "endDest";
            this.endDest.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 20, 0, 0, 254F);
            this.endDest.SizeF = new System.Drawing.SizeF(502.0005F, 5F);
            this.endDest.StylePriority.UseFont = false;
            this.endDest.StylePriority.UsePadding = false;
            this.endDest.StylePriority.UseTextAlignment = false;
            this.endDest.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // viaConsumidor
            // 
            this.viaConsumidor.Dpi = 254F;
            this.viaConsumidor.Font = new System.Drawing.Font("Arial", 7F);
            this.viaConsumidor.LocationFloat = new DevExpress.Utils.PointFloat(7.169544E-05F, 80.90405F);
            this.viaConsumidor.Name = "viaConsumidor";
            this.viaConsumidor.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 20, 0, 0, 254F);
            this.viaConsumidor.SerializableRtfString = resources.GetString("viaConsumidor.SerializableRtfString");
            this.viaConsumidor.SizeF = new System.Drawing.SizeF(502.0004F, 32F);
            this.viaConsumidor.StylePriority.UseFont = false;
            this.viaConsumidor.StylePriority.UsePadding = false;
            // 
            // protocoloAutorizacao
            // 
            this.protocoloAutorizacao.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
            this.protocoloAutorizacao.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.protocoloAutorizacao.Dpi = 254F;
            this.protocoloAutorizacao.Font = new System.Drawing.Font("Arial", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.protocoloAutorizacao.LocationFloat = new DevExpress.Utils.PointFloat(0F, 170.9041F);
            this.protocoloAutorizacao.Name = "protocoloAutorizacao";
            this.protocoloAutorizacao.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 20, 0, 0, 254F);
            this.protocoloAutorizacao.SerializableRtfString = resources.GetString("protocoloAutorizacao.SerializableRtfString");
            this.protocoloAutorizacao.SizeF = new System.Drawing.SizeF(502F, 5F);
            this.protocoloAutorizacao.StylePriority.UseBorderDashStyle = false;
            this.protocoloAutorizacao.StylePriority.UseBorders = false;
            this.protocoloAutorizacao.StylePriority.UseFont = false;
            this.protocoloAutorizacao.StylePriority.UsePadding = false;
            // 
            // valorTotal
            // 
            this.valorTotal.Expression = "[NFe.InfNFe.Total.ICMSTot.vNF] + [NFe.InfNFe.Total.ICMSTot.vFrete]";
            this.valorTotal.Name = "valorTotal";
            // 
            // encerrante
            // 
            this.encerrante.DataMember = "NFe.InfNFe.Det";
            this.encerrante.Expression = resources.GetString("encerrante.Expression");
            this.encerrante.Name = "encerrante";
            // 
            // RelatorioDanfeNfceCancelado56Mm57Mm58Mm
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail,
            this.TopMargin,
            this.BottomMargin,
            this.bandCabecalho,
            this.DetailReport,
            this.DetailReport3});
            this.CalculatedFields.AddRange(new DevExpress.XtraReports.UI.CalculatedField[] {
            this.nItens,
            this.cpfCnpjEst,
            this.chave,
            this.vLiquido,
            this.enderecoConsumidor,
            this.valorTotal,
            this.encerrante});
            this.DataSource = this.bindingSource;
            this.Dpi = 254F;
            this.Margins = new System.Drawing.Printing.Margins(7, 0, 0, 4);
            this.PageHeight = 2969;
            this.PageWidth = 570;
            this.PaperKind = System.Drawing.Printing.PaperKind.Custom;
            this.ReportUnit = DevExpress.XtraReports.UI.ReportUnit.TenthsOfAMillimeter;
            this.Version = "15.2";
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrRichText7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrRichText13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrRichText1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrRichText2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrRichText3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrRichText10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrRichText5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrRichText11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrRichText9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.viaEstabelecimento)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.viaConsumidor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.protocoloAutorizacao)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }
        #endregion
    }
    #endregion
}
