/*
 * Renders a CT-e process record (CTeProc) as a portrait DevExpress report and returns it ready for
 * preview or printing. The constructor stores the record and a situation code, then initializes
 * the designer layout. Processar must be called afterwards. It sets the footer text and builds the
 * watermark from the situation code and the environment type. It then picks between the logo and
 * the issuer text block, binds the record to the report and to the componentes subreport, sets the
 * QR code, and renders the pages scaled to one page width. All fields below the methods are
 * designer-created bands and controls that Processar and ExibirLogotipo set at run time.
 */
using System;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Report.Models;
using Otus.Infraestrutura.Models;
using DevExpress.XtraReports.UI;

namespace Otus.Infraestrutura.Reports.Dacte.DacteRetrato
{
    public partial class RelatorioDacteRetrato : Relatorio
    {
        /// <summary>
        /// Only this situation value adds the cancellation line to the watermark; any other code,
        /// including the default 0, leaves it out.
        /// </summary>
        private const int SituacaoCancelado = 4;

        /// <summary>
        /// The single record the report prints; after the constructor's null check it is never
        /// null.
        /// </summary>
        private readonly CTeProc _cteProc;
        private readonly int _situacaoCodigo;

        /// <summary>
        /// situacaoCodigo defaults to 0, so callers who omit it never get the cancellation
        /// watermark.
        /// </summary>
        public RelatorioDacteRetrato(CTeProc cteProc, int situacaoCodigo = 0)
        {
            // Throws before any field is set or any control is created, so a report is never built
            // without a record.
            if (cteProc == null)
                throw new Exception("Conhecimento de Transporte Eletrônico não informado.");

            _cteProc = cteProc;
            _situacaoCodigo = situacaoCodigo;
            // Runs after both fields are stored and before Processar, which sets properties on the
            // controls held in the fields below.
            InitializeComponent();
        }

        /// <summary>
        /// Fixed values: the description is always "Dacte" and the flag is always false.
        /// </summary>
        public override string Descricao => "Dacte";
        public override bool ExibirNoModuloRelatorios => false;

        public override XtraReport Processar()
        {
            // Overwrites the footer label's text on every Processar call.
            lblMensagemRodape.Text = "Emitido por Sistema Emissor Ltda®  www.emissor.example";

            // The text may be empty, in which case only an image watermark, if any, is drawn.
            Watermark.Text = ObterTextoMarcaDagua();
            Watermark.ForeColor = System.Drawing.Color.LightGray;
            Watermark.Font = new System.Drawing.Font("Times New Roman", 25, System.Drawing.FontStyle.Bold);

            // The image watermark applies only outside environment 2 and only when the logged-in
            // company has one. For example, a cancelled CT-e in environment 1 gets both the
            // cancellation text and the image, while any environment 2 document gets text only.
            if (_cteProc.CTe.InfCte.Ide.TipoAmbiente != 2 && !HelperObject.IsNull(DadosSistema.EmpresaLogada.ImagemMarcaAgua))
            {
                // The stored company image is compressed, so it is decompressed before being
                // converted to an image; transparency also comes from the company settings.
                Watermark.Image = HelperImage.ToImage(HelperImage.Decompress(DadosSistema.EmpresaLogada.ImagemMarcaAgua));
                Watermark.ImageTransparency = DadosSistema.EmpresaLogada.TransparenciaMarcaAgua;
                Watermark.ImageViewMode = DevExpress.XtraPrinting.Drawing.ImageViewMode.Clip;
            }

            // Must run before CreateDocument so the chosen visibility is part of the rendered
            // pages.
            ExibirLogotipo();

            // A one-element list, so the detail band renders this record once; the componentes
            // subreport is given the same list so it reads the same record.
            DataSource = new List<CTeProc>() { _cteProc };
            componentes.ReportSource.DataSource = DataSource;
            // The QR code content comes directly from the supplementary CT-e info, with no extra
            // encoding here.
            qrCode.Text = _cteProc.CTe.InfCteSupl.QrCodCTe;

            ShowPrintMarginsWarning = false;

            // Renders the pages now, so every property set above must already be in place;
            // PrintingSystem.Document is read only after this call.
            CreateDocument();
            // Scales the rendered content to fit one page across. The report itself is returned so
            // the caller receives the already-built document.
            this.PrintingSystem.Document.AutoFitToPagesWidth = 1;
            return this;
        }

        /// <summary>
        /// Collects up to two lines and joins them with a newline. Situation 4 in environment 2
        /// gives both lines, cancellation first. Situation 4 in any other environment gives only
        /// the cancellation line. Any other situation outside environment 2 gives an empty string.
        /// </summary>
        private string ObterTextoMarcaDagua()
        {
            var watermarks = new List<string>();

            if (_situacaoCodigo == SituacaoCancelado)
                watermarks.Add("DOCUMENTO CANCELADO - SEM VALOR FISCAL PARA TRANSPORTE");

            if (_cteProc.CTe.InfCte.Ide.TipoAmbiente == 2)
                watermarks.Add("AMBIENTE DE HOMOLOGAÇÃO - SEM VALOR FISCAL");

            return string.Join("\n", watermarks);
        }

        /// <summary>
        /// The logo and the issuer rich text are shown one at a time. Visibility depends on whether
        /// logotipoEmitente ends up with any image, not only on the company image, so an image
        /// already present on the control also hides the issuer text.
        /// </summary>
        private void ExibirLogotipo()
        {
            if (!HelperObject.IsNull(DadosSistema.EmpresaLogada.Imagem))
            {
                // Replaces the control's image only when the company has a stored image; otherwise
                // the control keeps whatever image it already had.
                logotipoEmitente.Image = HelperImage.ToImage(HelperImage.Decompress(DadosSistema.EmpresaLogada.Imagem));
            }

            dadosEmitente.Visible = HelperObject.IsNull(logotipoEmitente.Image);
            logotipoEmitente.Visible = !HelperObject.IsNull(logotipoEmitente.Image);
        }

        /// <summary>
        /// Disposes the designer components container only on explicit disposal, then lets the base
        /// report release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Container for designer-created components; it stays null unless initialization assigns
        /// it, which is why Dispose checks it first.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The fields from here on are layout bands and controls. Only those named in the methods
        /// above are changed at run time; the rest keep their designer settings and bindings.
        /// </summary>
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private ReportHeaderBand ReportHeader;
        private XRLabel canhotoIdentificacaoRecebedor;
        private XRLabel canhotoDataRecebimento;
        private PageHeaderBand PageHeader;
        private XRLabel xrLabel15;
        private XRLabel xrLabel14;
        private XRLabel xrLabel11;
        private XRLabel xrLabel10;
        private XRLabel xrLabel9;
        private XRLabel xrLabel7;
        private XRLabel xrLabel5;
        private XRRichText canhotoIdentificacaoEmitente;
        private XRBarCode xrBarCode1;
        private XRLabel xrLabel1;
        /// <summary>
        /// Issuer text block, shown only when logotipoEmitente has no image.
        /// </summary>
        private XRRichText dadosEmitente;
        private XRRichText xrRichText1;
        private XRLabel xrLabel2;
        private XRLine xrLine1;
        private System.Windows.Forms.BindingSource bindingSource;
        private XRLabel xrLabel3;
        /// <summary>
        /// Calculated fields are evaluated by the report engine against the bound CTeProc; no code
        /// in this class assigns or reads them.
        /// </summary>
        private CalculatedField chaveDeAcesso;
        private CalculatedField indicadorCteGlobalizadoSIM;
        private CalculatedField tipoCte;
        private XRLabel xrLabel124;
        private XRPictureBox logotipoEmitente;
        private CalculatedField emitenteCnpj;
        private XRLabel xrLabel121;
        private XRLabel xrLabel120;
        private XRRichText xrRichText2;
        private XRLine xrLine6;
        private XRLine xrLine5;
        private XRLine xrLine4;
        private XRLine xrLine3;
        private XRLabel xrLabel122;
        private XRLabel xrLabel150;
        private XRLabel xrLabel149;
        private XRLabel xrLabel148;
        private XRLabel xrLabel147;
        private XRPageInfo xrPageInfo1;
        private XRLabel xrLabel146;
        private XRLabel xrLabel145;
        private XRLabel xrLabel144;
        private XRLabel xrLabel143;
        private XRLabel xrLabel139;
        private XRLabel xrLabel138;
        private XRLabel xrLabel137;
        private XRRichText xrRichText3;
        private XRLabel xrLabel156;
        private XRLabel xrLabel157;
        private XRLabel xrLabel155;
        private XRLabel xrLabel154;
        private XRLabel xrLabel153;
        private XRLabel xrLabel152;
        private XRLabel xrLabel151;
        private CalculatedField tipoServico;
        private XRLabel xrLabel159;
        private XRLabel xrLabel158;
        private CalculatedField indicadorCteGlobalizadoNAO;
        private XRRichText xrRichText5;
        private XRLabel xrLabel4;
        private XRRichText xrRichText6;
        private XRLabel xrLabel160;
        private XRRichText xrRichText4;
        /// <summary>
        /// Each detail report band renders a nested section of the bound record, with its own
        /// detail rows and, for most, a footer band holding a separator line.
        /// </summary>
        private DetailReportBand RemetenteDestinatario;
        private DetailBand RemetenteDestinatarioDetalhes;
        private XRRichText xrRichText7;
        private XRRichText xrRichText8;
        private GroupFooterBand RemetenteDestinatarioRodape;
        private XRLine xrLine7;
        private DetailReportBand ExpedidorRecebedor;
        private DetailBand ExpedidorRecebedorDetalhes;
        private XRRichText xrRichText9;
        private XRRichText xrRichText10;
        private GroupFooterBand ExpedidorRecebedorRodape;
        private XRLine xrLine8;
        private DetailReportBand Tomador;
        private DetailBand TomadorDetalhes;
        private XRRichText xrRichText11;
        private XRRichText xrRichText12;
        private GroupFooterBand TomadorRodape;
        private XRLine xrLine9;
        private XRCrossBandLine xrCrossBandLine2;
        private XRCrossBandLine xrCrossBandLine3;
        private DetailReportBand Carga;
        private DetailBand CargaDetalhes;
        private XRLabel xrLabel6;
        private XRLabel xrLabel12;
        private XRLabel xrLabel8;
        private XRLabel xrLabel28;
        private XRLabel xrLabel26;
        private XRLabel xrLabel25;
        private XRLabel xrLabel24;
        private XRLabel xrLabel23;
        private XRLabel xrLabel22;
        private XRLabel xrLabel21;
        private XRLabel xrLabel20;
        private XRLabel xrLabel19;
        private XRLabel xrLabel18;
        private XRLabel xrLabel27;
        private GroupFooterBand CargaRodape;
        private XRLine xrLine11;
        private DetailReportBand Valores;
        private DetailBand ValoresDetalhes;
        private GroupHeaderBand ValoresCabecalho;
        private XRLabel xrLabel29;
        private GroupFooterBand ValoresRodape;
        private DetailReportBand Imposto;
        private DetailBand ImpostoDetalhes;
        private XRLabel xrLabel40;
        private XRLabel xrLabel39;
        private XRLabel xrLabel38;
        private XRLabel xrLabel37;
        private XRLabel xrLabel36;
        private XRLabel xrLabel35;
        private XRLabel xrLabel34;
        private XRLabel xrLabel44;
        private XRLabel xrLabel43;
        private XRLabel xrLabel42;
        private XRLabel xrLabel41;
        private XRLabel xrLabel30;
        private XRLabel xrLabel31;
        private XRLabel xrLabel32;
        private XRLabel xrLabel33;
        /// <summary>
        /// The subreport's source is set in Processar to the same one-record list as this report,
        /// before CreateDocument.
        /// </summary>
        private XRSubreport componentes;
        private XRLabel xrLabel50;
        private XRLabel xrLabel49;
        private XRLabel xrLabel48;
        private XRLabel xrLabel47;
        private XRLabel xrLabel46;
        private XRLabel xrLabel45;
        private XRCrossBandLine xrCrossBandLine4;
        private XRCrossBandLine xrCrossBandLine5;
        private XRCrossBandLine xrCrossBandLine6;
        private DetailReportBand DocumentosOriginarios;
        private DetailBand DocumentosOriginariosDetalhes;
        private XRLabel xrLabel58;
        private XRLabel xrLabel60;
        private XRLabel xrLabel61;
        private XRCrossBandLine xrCrossBandLine8;
        private XRCrossBandLine xrCrossBandLine9;
        private XRCrossBandLine xrCrossBandLine1;
        private XRLabel xrLabel59;
        private PageFooterBand PageFooter;
        private XRTable xrTable1;
        private XRTableRow xrTableRow1;
        private XRTableCell xrTableCell1;
        private XRTableCell xrTableCell2;
        private XRLabel xrLabel70;
        private XRLabel xrLabel71;
        private XRLabel xrLabel76;
        private XRLabel xrLabel77;
        private XRLabel xrLabel75;
        private XRLabel xrLabel73;
        private XRLabel xrLabel74;
        private XRLine xrLine12;
        private XRLine xrLine2;
        private DetailReportBand DetailReport;
        private DetailBand Detail1;
        private XRLabel xrLabel66;
        private XRLabel xrLabel67;
        private XRLabel xrLabel65;
        private XRLabel xrLabel64;
        private XRCrossBandLine xrCrossBandLine10;
        private GroupFooterBand GroupFooter2;
        private XRLabel xrLabel68;
        /// <summary>
        /// Its text is set in Processar from InfCteSupl.QrCodCTe.
        /// </summary>
        private XRBarCode qrCode;
        private XRLine xrLine10;
        private DetailReportBand DetailReport1;
        private DetailBand Detail2;
        private XRLabel xrLabel72;
        private XRLabel xrLabel78;
        private XRLabel xrLabel79;
        private XRLabel xrLabel69;
        private ReportHeaderBand ReportHeader1;
        private XRLabel xrLabel88;
        private XRLabel xrLabel87;
        private XRLabel xrLabel86;
        private XRLabel xrLabel85;
        private XRLabel xrLabel84;
        private XRLabel xrLabel83;
        private XRLabel xrLabel82;
        private XRLabel xrLabel81;
        private XRLabel xrLabel80;
        private DetailReportBand DetailReport2;
        private DetailBand Detail3;
        private XRLabel xrLabel51;
        private XRLabel xrLabel52;
        private XRLabel xrLabel54;
        private CalculatedField calculatedField1;
        /// <summary>
        /// Footer label whose text Processar fixes on every run.
        /// </summary>
        private XRLabel lblMensagemRodape;
        private XRTable xrTable2;
        private XRTableRow xrTableRow2;
        private XRTableCell xrTableCell6;
        private XRTableCell xrTableCell7;
        private XRTableCell xrTableCell8;
    }
}
