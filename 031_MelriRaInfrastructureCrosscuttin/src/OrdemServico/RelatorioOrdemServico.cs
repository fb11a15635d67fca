/*
 * Turns one MovimentacaoReport, supplied to the constructor, into a printable service-order
 * report. Processar sets the footer text and wraps that single movement in a one-item list as the
 * data source. It then shows either the animals detail band or the objects detail band and chooses
 * between the issuer's logo and the issuer's rich-text details. It relies on the bands and
 * controls that InitializeComponent sets up in the constructor, and it returns this same instance.
 */
#region

using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DevExpress.XtraReports.UI;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Report.Models.Movimentacoes;

#endregion

namespace MelriRa.Infrastructure.Crosscutting.Report.OrdemServico
{
    public partial class RelatorioOrdemServico : XtraReport, IRelatorio
    {
        /// <summary>
        /// The only movement this report renders. It is set once in the constructor and read by
        /// both Processar and ExibirLogotipo.
        /// </summary>
        private readonly MovimentacaoReport _movimentacaoReport;

        /// <summary>
        /// Disposed in Dispose only when disposing is true and the field is not null.
        /// </summary>
        private IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private System.Windows.Forms.BindingSource bindingSource1;
        private ReportHeaderBand ReportHeader;
        private XRLabel xrLabel9;
        private XRLabel xrLabel8;
        private XRLabel xrLabel11;
        private XRLabel xrLabel12;
        private XRLabel xrLabel13;
        private XRLabel xrLabel17;
        private XRRichText dadosEmitente;
        private XRPictureBox logotipoEmitente;
        private XRLabel xrLabel76;
        private XRLabel xrLabel31;
        private XRLabel xrLabel2;
        private XRLabel xrLabel3;
        private XRLabel xrLabel4;
        private XRLabel xrLabel5;
        private XRLabel xrLabel20;
        private XRLabel xrLabel21;
        private XRLabel xrLabel119;
        private XRLabel xrLabel120;
        private XRLabel xrLabel15;
        private XRLabel xrLabel16;
        private XRLabel xrLabel18;
        private XRLabel xrLabel19;
        private XRLabel xrLabel94;
        private XRLabel xrLabel93;
        private XRLabel xrLabel63;
        private XRLabel xrLabel64;
        private XRLabel xrLabel10;
        private XRLabel xrLabel14;
        private XRLabel xrLabel22;
        private XRLabel xrLabel29;
        private XRLabel xrLabel57;
        private XRLabel xrLabel56;
        private XRLabel xrLabel49;
        private XRLabel xrLabel46;
        private XRLabel xrLabel41;
        private XRLabel xrLabel37;
        private XRLabel xrLabel59;
        private XRLabel xrLabel58;
        private XRLabel xrLabel60;
        private XRLabel xrLabel1;
        private XRLabel xrLabel91;
        private XRLabel xrLabel83;
        private XRLabel xrLabel81;
        private XRLabel xrLabel23;
        private XRLabel lblDescricao;
        private XRLabel xrLabel25;
        private XRLabel xrLabel26;
        private XRLabel xrLabel27;
        private XRLabel xrLabel28;
        private XRLabel xrLabel30;
        private DetailReportBand DetailReport;
        private DetailBand Detail1;
        private XRLabel xrLabel92;
        private XRLabel xrLabel84;
        private XRLabel xrLabel82;
        private XRLabel xrLabel75;
        private XRLabel descricao;
        private XRLabel xrLabel33;
        private XRLabel xrLabel34;
        private XRLabel xrLabel35;
        private XRLabel xrLabel36;
        private XRLabel xrLabel38;
        private XRLabel xrLabel24;
        private XRLabel xrLabel39;
        /// <summary>
        /// Shown only when the movement has no animals. Processar always sets it to the opposite of
        /// the animais band, so exactly one of the two appears.
        /// </summary>
        private DetailReportBand objetos;
        private DetailBand Detail2;
        private GroupHeaderBand GroupHeader1;
        private XRLabel xrLabel32;
        private XRLabel xrLabel90;
        private XRLabel xrLabel87;
        private XRLabel xrLabel86;
        private XRLabel xrLabel110;
        private XRLabel xrLabel6;
        private XRLabel xrLabel7;
        private SubBand DefeitoDiagnosticoBand;
        private XRLabel xrLabel108;
        private XRLabel xrLabel109;
        private XRLabel xrLabel107;
        private XRLabel xrLabel106;
        private XRLabel xrLabel40;
        private XRLabel xrLabel62;
        private XRLabel xrLabel61;
        private XRLabel xrLabel42;
        private XRLabel xrLabel67;
        private XRLabel xrLabel43;
        private XRLabel xrLabel65;
        private XRLabel xrLabel66;
        private XRLabel xrLabel44;
        private XRLabel xrLabel100;
        private XRLabel xrLabel101;
        private XRLabel xrLabel45;
        private XRLabel xrLabel47;
        private XRLabel xrLabel102;
        private XRLabel xrLabel117;
        private XRLabel xrLabel118;
        private XRLabel xrLabel135;
        private XRLabel xrLabel136;
        private DetailReportBand DetailReport2;
        private DetailBand Detail3;
        private GroupHeaderBand GroupHeader2;
        private XRLabel xrLabel74;
        private XRLabel xrLabel73;
        private XRLabel xrLabel72;
        private XRLabel xrLabel69;
        private XRLabel xrLabel68;
        private XRLabel xrLabel96;
        private XRLabel xrLabel95;
        private XRLabel xrLabel89;
        private XRLabel xrLabel70;
        private GroupFooterBand GroupFooter2;
        private GroupFooterBand GroupFooter3;
        private XRLabel lblMensagemRodape;
        /// <summary>
        /// Shown only when the movement has at least one animal.
        /// </summary>
        private DetailReportBand animais;
        private DetailBand Detail5;
        private XRLabel xrLabel54;
        private XRLabel xrLabel55;
        private XRLabel xrLabel71;
        private XRLabel xrLabel77;
        private GroupHeaderBand GroupHeader4;
        private XRLabel xrLabel48;

        /// <summary>
        /// The movement is stored before InitializeComponent runs, so the field is already set by
        /// the time the report can be processed.
        /// </summary>
        public RelatorioOrdemServico(MovimentacaoReport movimentacaoReport)
        {
            _movimentacaoReport = movimentacaoReport;
            InitializeComponent();
        }

        #region IRelatorio Members

        /// <summary>
        /// Descricao and ExibirNoModuloRelatorios return fixed values, so this report always
        /// reports the same title and always asks to be left out of the reports module.
        /// </summary>
        public int Id { get; set; }
        public string Descricao { get { return "Ordem de Serviço"; } }
        public IParametros Parametros { get; set; }
        public bool ExibirNoModuloRelatorios { get { return false; } }

        /// <summary>
        /// Each call changes this instance in place (footer, data source, band and logo visibility)
        /// and returns it rather than a new report.
        /// </summary>
        public XtraReport Processar()
        {
            lblMensagemRodape.Text = "Emitido por Contoso Software Ltda®  www.contoso.example";

            // Computed once and used for both bands, which keeps their visibility mutually
            // exclusive. With two animals, animais is shown and objetos hidden; with zero animals,
            // the reverse. Animais must not be null for Any to run.
            var exibirAnimais = _movimentacaoReport.Animais.Any();

            // Wrapping the movement in a one-element list makes the report iterate a single
            // record, so the main Detail band prints once for this movement.
            DataSource = new List<MovimentacaoReport>
                {
                    _movimentacaoReport
                };
            animais.Visible = exibirAnimais;
            objetos.Visible = !exibirAnimais;

            ExibirLogotipo();
            return this;
        }

        #endregion

        /// <summary>
        /// The logo is loaded only when the issuer image array is non-null and has at least one
        /// byte; those bytes are decompressed and then converted to an image. If there are no
        /// bytes, the picture box keeps whatever image it already had. The following two lines then
        /// show exactly one of the logo and the text details, based on whether an image ended up
        /// set.
        /// </summary>
        private void ExibirLogotipo()
        {
            if (_movimentacaoReport.Emitente.Imagem.IsNotNull() && _movimentacaoReport.Emitente.Imagem.Length > 0)
                logotipoEmitente.Image = HelperImage.ToImage(HelperImage.Decompress(_movimentacaoReport.Emitente.Imagem));

            // With no image, the issuer's rich-text details are shown in place of the logo.
            dadosEmitente.Visible = logotipoEmitente.Image.IsNull();
            logotipoEmitente.Visible = !logotipoEmitente.Image.IsNull();
        }

        #region Disposable

        /// <summary>
        /// Releases the components container before the base report's own disposal. When disposing
        /// is false, only the base class runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
