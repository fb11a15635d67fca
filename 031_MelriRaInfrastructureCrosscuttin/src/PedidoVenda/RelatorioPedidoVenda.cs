/*
 * Builds a DevExpress sales-order report for one MovimentacaoReport given at construction, and
 * exposes it through IRelatorio. The constructor keeps the record and then runs
 * InitializeComponent, which creates the bands and labels declared below. Nothing is bound until
 * Processar is called. Processar sets the footer text, binds the single record as the report's
 * data source, chooses between the emitter logo and the emitter text block, and returns the same
 * instance for preview or printing. Dispose releases the designer's component container before the
 * base report.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraReports.UI;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Report.Models.Movimentacoes;

namespace MelriRa.Infrastructure.Crosscutting.Report.PedidoVenda
{
    public partial class RelatorioPedidoVenda : XtraReport, IRelatorio
    {
        /// <summary>
        /// The one record the whole report renders. It is set once in the constructor and read by
        /// Processar and ExibirLogotipo.
        /// </summary>
        private readonly MovimentacaoReport _movimentacaoReport;
        /// <summary>
        /// Container for designer components. Dispose releases it together with the report.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// InitializeComponent creates and places these bands and controls. The code in this class
        /// touches only logotipoEmitente, dadosEmitente and lblMensagemRodape directly.
        /// </summary>
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private BindingSource bindingSource1;
        private ReportHeaderBand ReportHeader;
        private XRLabel xrLabel8;
        private XRLabel xrLabel9;
        private XRLabel xrLabel17;
        private XRLabel xrLabel13;
        private XRLabel xrLabel12;
        private XRLabel xrLabel11;
        private XRCrossBandLine xrCrossBandLine3;
        private XRPictureBox logotipoEmitente;
        private XRRichText dadosEmitente;
        private XRCrossBandLine xrCrossBandLine1;
        private XRLabel xrLabel21;
        private XRLabel xrLabel20;
        private XRLabel xrLabel7;
        private XRLabel xrLabel6;
        private XRLabel xrLabel5;
        private XRLabel xrLabel4;
        private XRLabel xrLabel3;
        private XRLabel xrLabel2;
        private XRLabel xrLabel31;
        private XRLabel xrLabel76;
        private XRLabel xrLabel19;
        private XRLabel xrLabel18;
        private XRLabel xrLabel16;
        private XRLabel xrLabel15;
        private XRLabel xrLabel120;
        private XRLabel xrLabel119;
        private XRCrossBandLine xrCrossBandLine2;
        private XRLabel xrLabel93;
        private XRLabel xrLabel94;
        private XRCrossBandLine xrCrossBandLine4;
        private XRLabel xrLabel64;
        private XRLabel xrLabel63;
        private XRCrossBandLine xrCrossBandLine5;
        private XRLabel xrLabel56;
        private XRLabel xrLabel57;
        private XRLabel xrLabel29;
        private XRLabel xrLabel22;
        private XRLabel xrLabel14;
        private XRLabel xrLabel10;
        private XRCrossBandLine xrCrossBandLine6;
        private XRLabel xrLabel1;
        private XRLabel xrLabel60;
        private XRLabel xrLabel58;
        private XRLabel xrLabel59;
        private XRLabel xrLabel37;
        private XRLabel xrLabel41;
        private XRLabel xrLabel46;
        private XRLabel xrLabel49;
        private XRCrossBandLine xrCrossBandLine7;
        private XRLabel xrLabel30;
        private XRLabel xrLabel28;
        private XRLabel xrLabel27;
        private XRLabel xrLabel26;
        private XRLabel xrLabel25;
        private XRLabel lblDescricao;
        private XRLabel xrLabel23;
        private XRLabel xrLabel81;
        private XRLabel xrLabel83;
        private XRLabel xrLabel91;
        private XRCrossBandLine xrCrossBandLine8;
        private DetailReportBand DetailReport;
        private DetailBand Detail1;
        private XRLabel xrLabel24;
        private XRLabel xrLabel38;
        private XRLabel xrLabel36;
        private XRLabel xrLabel35;
        private XRLabel xrLabel34;
        private XRLabel xrLabel33;
        private XRLabel descricao;
        private XRLabel xrLabel75;
        private XRLabel xrLabel82;
        private XRLabel xrLabel84;
        private XRLabel xrLabel92;
        private XRLabel xrLabel39;
        private GroupFooterBand GroupFooter1;
        private XRLabel xrLabel80;
        private XRLabel xrLabel42;
        private XRLabel xrLabel40;
        private XRLabel xrLabel77;
        private XRLabel xrLabel78;
        private XRLabel xrLabel43;
        private XRLabel xrLabel61;
        private XRLabel xrLabel62;
        private XRLabel xrLabel55;
        private XRLabel xrLabel54;
        private XRLabel xrLabel53;
        private XRLabel xrLabel52;
        private XRLabel xrLabel44;
        private XRLabel xrLabel45;
        private XRLabel xrLabel47;
        private XRLabel xrLabel48;
        private XRLabel xrLabel50;
        private XRLabel xrLabel51;
        private XRLabel xrLabel65;
        private XRLabel xrLabel66;
        private XRLabel xrLabel88;
        private XRLabel xrLabel87;
        private XRLabel xrLabel86;
        private XRLabel xrLabel85;
        private XRPanel xrPanel3;
        private XRLabel xrLabel67;
        private DetailReportBand DetailReport1;
        private DetailBand Detail2;
        private GroupHeaderBand GroupHeader1;
        private XRLabel xrLabel68;
        private XRLabel xrLabel69;
        private XRLabel xrLabel72;
        private XRLabel xrLabel73;
        private XRLabel xrLabel74;
        private XRLabel xrLabel70;
        private XRLabel xrLabel89;
        private XRLabel xrLabel95;
        private XRLabel xrLabel96;
        private ReportFooterBand ReportFooter;
        private XRLabel lblMensagemRodape;

        /// <summary>
        /// A null record is not rejected here, but Processar will then throw a
        /// NullReferenceException when ExibirLogotipo reads Emitente.
        /// </summary>
        public RelatorioPedidoVenda(MovimentacaoReport movimentacaoReport)
        {
            _movimentacaoReport = movimentacaoReport;
            InitializeComponent();
        }

        public int Id { get; set; }

        /// <summary>
        /// Fixed title reported through IRelatorio.
        /// </summary>
        public string Descricao => "Pedido de Venda";

        public IParametros Parametros { get; set; }

        /// <summary>
        /// Always false for this report.
        /// </summary>
        public bool ExibirNoModuloRelatorios => false;

        /// <summary>
        /// Call this before the report is shown. It replaces any previous DataSource, so calling it
        /// again simply rebinds the same single record. It returns this rather than a copy, so the
        /// caller previews the instance it configured.
        /// </summary>
        public XtraReport Processar()
        {
            lblMensagemRodape.Text = "Emitido por Fornecedor Exemplo®  www.fornecedor.example";

            // Wrapping the record in a one-item list gives the report exactly one data row, so the
            // top-level detail band prints once for this record.
            DataSource = new List<MovimentacaoReport> { _movimentacaoReport };
            ExibirLogotipo();

            return this;
        }

        private void ExibirLogotipo()
        {
            // The logo is loaded only when the image bytes are non-null and contain at least one
            // byte, so an empty array counts as no image. Emitente itself must not be null, or
            // this line throws a NullReferenceException.
            if (HelperObject.IsNotNull(_movimentacaoReport.Emitente.Imagem) && _movimentacaoReport.Emitente.Imagem.Length > 0)
            {
                logotipoEmitente.Image = HelperImage.ToImage(HelperImage.Decompress(_movimentacaoReport.Emitente.Imagem));
            }

            // Exactly one of the two blocks is visible. If the picture box holds an image after
            // the check above, the logo is shown and the rich-text emitter data is hidden. If it
            // holds no image, the text block is shown and the logo is hidden.
            dadosEmitente.Visible = (HelperObject.IsNull(logotipoEmitente.Image));
            logotipoEmitente.Visible = !(HelperObject.IsNull(logotipoEmitente.Image));
        }

        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on an explicit dispose, and only if the
            // container exists. The base call always runs, so the report's own resources are freed
            // in both cases.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
