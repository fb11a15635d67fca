/*
 * Builds a narrow receipt report that lists a person's service credits. It shows three columns
 * (service, credit quantity, price), a total of the prices, and a header carrying the logged-in
 * company, the person's name and the print time. The constructor stores the credit rows and the
 * person's name, then InitializeComponent lays out every band and control. Processar must run
 * before the report is shown: it fills the header and footer labels and swaps the design-time data
 * source for the stored rows. All sizes use 254 dpi with tenths of a millimetre, so a width of 652
 * is 65.2 mm of paper.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Models;

namespace Otus.Modulo.Pessoas.Reports
{
    /// <summary>
    /// Report layout built in code and exposed through IRelatorio, so callers can take its
    /// description and the finished XtraReport from Processar.
    /// </summary>
    public class ComprovanteCreditoServico40Colunas : XtraReport, IRelatorio
    {
        /// <summary>
        /// Rows shown in the detail band, one table row per item. They reach the report only when
        /// Processar assigns them to DataSource.
        /// </summary>
        private readonly IEnumerable<CreditoServicoDto> _dtos;
        /// <summary>
        /// Text Processar puts in the centred name label of the header panel.
        /// </summary>
        private readonly string _nomePessoa;

        /// <summary>
        /// Container that owns bindingSource1 and is released in Dispose.
        /// </summary>
        private IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private XRLabel xrLabel1;
        /// <summary>
        /// Design-time data source typed as CreditoServicoDto, so the field bindings below resolve
        /// against that type's members.
        /// </summary>
        private BindingSource bindingSource1;
        private XRLabel nomePessoa;
        private XRLabel Empresa;
        private XRLabel CNPJ;
        private XRPanel xrPanel1;
        private XRLabel xrLabel54;
        private XRLabel xrLabel2;
        private ReportFooterBand ReportFooter;
        private XRLabel lblDataImpressao;
        private GroupHeaderBand GroupHeader2;
        private XRLabel xrLabel4;
        private XRLabel xrLabel9;
        private XRLabel xrLabel10;
        private XRTable xrTable1;
        private XRTableRow xrTableRow1;
        private XRTableCell xrTableCell1;
        private XRTableCell xrTableCell3;
        private XRTableCell xrTableCell2;

        /// <summary>
        /// Fields are assigned before InitializeComponent runs. The layout does not read them,
        /// though; nothing data-driven is filled until Processar.
        /// </summary>
        public ComprovanteCreditoServico40Colunas (IEnumerable<CreditoServicoDto> dtos, string nomePessoa)
        {
            _dtos = dtos;
            _nomePessoa = nomePessoa;
            InitializeComponent ();
        }

        /// <summary>
        /// Plain settable identifier required by IRelatorio; nothing in this class reads or sets
        /// it.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Fixed label that identifies this report through the IRelatorio contract.
        /// </summary>
        public string Descricao
        {
            get { return "Comprovante crédito disponível em serviços (40 colunas)"; }
        }

        public IParametros Parametros { get; set; }

        /// <summary>
        /// Returns false in every case.
        /// </summary>
        public bool ExibirNoModuloRelatorios
        {
            get { return false; }
        }

        /// <summary>
        /// Returns the same instance, now filled. Calling it again re-reads the company and the
        /// clock and assigns the stored rows again.
        /// </summary>
        public XtraReport Processar ()
        {
            // Company name and formatted CPF/CNPJ come from the logged-in company in DadosSistema
            // when Processar runs, not when the report is constructed.
            Empresa.Text    = DadosSistema.EmpresaLogada.Nome;
            CNPJ.Text       = DadosSistema.EmpresaLogada.CpfCnpjFormatado;

            // The timestamp is taken when Processar runs, formatted down to the minute by
            // HelperDate.
            lblDataImpressao.Text = string.Format ("Data de impressão: {0}", HelperDate.FormatarData (DateTime.Now, FormatoData.DataHoraProMinuto));

            nomePessoa.Text = _nomePessoa;

            // Replaces the typed bindingSource1 set in InitializeComponent with the real rows.
            // Without this step, the detail and total bindings would have no records to print.
            DataSource = _dtos;

            return this;
        }

        /// <summary>
        /// Disposes the container, and with it bindingSource1, only on an explicit dispose. The
        /// base report is always disposed.
        /// </summary>
        protected override void Dispose (bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose ();
            }
            base.Dispose (disposing);
        }

        /// <summary>
        /// Creates every band and control, then sets their layout and bindings. The
        /// BeginInit/EndInit pairs around this work hold back initialization of the binding source,
        /// the table and the report until all properties are set.
        /// </summary>
        private void InitializeComponent ()
        {
            components = new Container ();
            // Summary object later attached to the footer total label; it is created early so it
            // can be configured and assigned in that label's block.
            XRSummary xrSummary1 = new XRSummary ();
            Detail = new DetailBand ();
            xrPanel1 = new XRPanel ();
            Empresa = new XRLabel ();
            CNPJ = new XRLabel ();
            nomePessoa = new XRLabel ();
            xrLabel1 = new XRLabel ();
            TopMargin = new TopMarginBand ();
            BottomMargin = new BottomMarginBand ();
            // Passing components makes the container own the binding source, so Dispose releases
            // it.
            bindingSource1 = new BindingSource (components);
            xrLabel2 = new XRLabel ();
            xrLabel54 = new XRLabel ();
            ReportFooter = new ReportFooterBand ();
            lblDataImpressao = new XRLabel ();
            GroupHeader2 = new GroupHeaderBand ();
            xrLabel4 = new XRLabel ();
            xrLabel9 = new XRLabel ();
            xrLabel10 = new XRLabel ();
            xrTableCell2 = new XRTableCell ();
            xrTableCell3 = new XRTableCell ();
            xrTableCell1 = new XRTableCell ();
            xrTableRow1 = new XRTableRow ();
            xrTable1 = new XRTable ();
            ((ISupportInitialize)bindingSource1).BeginInit ();
            ((ISupportInitialize)xrTable1).BeginInit ();
            ((ISupportInitialize)this).BeginInit ();

            // The detail band holds only the table. Its height of 55.5625 equals the table's
            // height, so the rows stack with no gap between them.
            Detail.Controls.AddRange (new XRControl[] { xrTable1 });
            Detail.Dpi = 254F;
            Detail.Font = new Font ("Segoe UI", 10F, FontStyle.Regular, GraphicsUnit.Point, 0);
            Detail.HeightF = 55.5625F;
            Detail.Name = "Detail";
            Detail.Padding = new PaddingInfo (0, 0, 0, 0, 254F);
            Detail.StylePriority.UseFont = false;
            Detail.TextAlignment = TextAlignment.TopLeft;

            // The bordered panel spans the full printable width of 652 and a height of 354.9059.
            // The column-header row starts exactly at that height.
            xrPanel1.Borders = BorderSide.All;
            xrPanel1.Controls.AddRange (new XRControl[] { Empresa, CNPJ, nomePessoa, xrLabel1 });
            xrPanel1.Dpi = 254F;
            xrPanel1.LocationFloat = new PointFloat (0.0002826055F, 0F);
            xrPanel1.Name = "xrPanel1";
            xrPanel1.SizeF = new SizeF (652F, 354.9059F);
            xrPanel1.StylePriority.UseBorders = false;

            Empresa.Borders = BorderSide.None;
            Empresa.Dpi = 254F;
            Empresa.Font = new Font ("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            // Header labels stack with no overlap: Empresa starts at y 29.10 and is 58.42 tall, so
            // it ends at 87.52, which is where CNPJ begins.
            Empresa.LocationFloat = new PointFloat (6.999878F, 29.10417F);
            Empresa.Name = "Empresa";
            Empresa.Padding = new PaddingInfo (5, 5, 0, 0, 254F);
            Empresa.SizeF = new SizeF (639.0001F, 58.42001F);
            Empresa.StylePriority.UseBorders = false;
            Empresa.StylePriority.UseFont = false;
            Empresa.Text = "Empresa";

            CNPJ.Borders = BorderSide.None;
            CNPJ.Dpi = 254F;
            CNPJ.Font = new Font ("Segoe UI", 10F, FontStyle.Regular, GraphicsUnit.Point, 0);
            CNPJ.LocationFloat = new PointFloat (6.999878F, 87.52417F);
            CNPJ.Name = "CNPJ";
            CNPJ.Padding = new PaddingInfo (5, 5, 0, 0, 254F);
            CNPJ.SizeF = new SizeF (639F, 58.41998F);
            CNPJ.StylePriority.UseBorders = false;
            CNPJ.StylePriority.UseFont = false;
            CNPJ.Text = "CNPJ";

            nomePessoa.Borders = BorderSide.None;
            // Besides its binding to NomeDocumentoToText, this label has its Text assigned in
            // Processar.
            nomePessoa.DataBindings.AddRange (new XRBinding[] { new XRBinding ("Text", null, "NomeDocumentoToText") });
            nomePessoa.Dpi = 254F;
            nomePessoa.LocationFloat = new PointFloat (3.999878F, 196.7675F);
            nomePessoa.Name = "nomePessoa";
            nomePessoa.Padding = new PaddingInfo (5, 5, 0, 0, 254F);
            nomePessoa.SizeF = new SizeF (642.0001F, 55.7742F);
            nomePessoa.StylePriority.UseBorders = false;
            nomePessoa.StylePriority.UseTextAlignment = false;
            nomePessoa.TextAlignment = TextAlignment.MiddleCenter;

            xrLabel1.Borders = BorderSide.None;
            xrLabel1.Dpi = 254F;
            xrLabel1.Font = new Font ("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrLabel1.LocationFloat = new PointFloat (3.999877F, 252.5417F);
            xrLabel1.Name = "xrLabel1";
            xrLabel1.Padding = new PaddingInfo (5, 5, 0, 0, 254F);
            xrLabel1.SizeF = new SizeF (642F, 58.42001F);
            xrLabel1.StylePriority.UseBorders = false;
            xrLabel1.StylePriority.UseFont = false;
            xrLabel1.StylePriority.UseTextAlignment = false;
            xrLabel1.Text = "Crédito em serviços";
            xrLabel1.TextAlignment = TextAlignment.MiddleCenter;

            TopMargin.Dpi = 254F;
            TopMargin.HeightF = 50F;
            TopMargin.Name = "TopMargin";
            TopMargin.Padding = new PaddingInfo (0, 0, 0, 0, 254F);
            TopMargin.TextAlignment = TextAlignment.TopLeft;

            BottomMargin.Dpi = 254F;
            BottomMargin.HeightF = 55F;
            BottomMargin.Name = "BottomMargin";
            BottomMargin.Padding = new PaddingInfo (0, 0, 0, 0, 254F);
            BottomMargin.TextAlignment = TextAlignment.TopLeft;

            // Sets only the item type of the binding source, not any records, so the designer
            // knows the field names while the report has no rows yet.
            bindingSource1.DataSource = typeof (CreditoServicoDto);

            xrLabel2.BackColor = Color.LightGray;
            xrLabel2.Borders = BorderSide.Left | BorderSide.Bottom;
            xrLabel2.Dpi = 254F;
            xrLabel2.Font = new Font ("Segoe UI", 8F, FontStyle.Bold);
            // The three header cells tile the width. Serviço covers 0 to 274.39, Qtd. de crédito
            // covers 274.39 to 489.67, and Preço covers 489.67 to 652.0. Only the last one adds a
            // right border, which closes the row.
            xrLabel2.LocationFloat = new PointFloat (274.3917F, 354.9059F);
            xrLabel2.Name = "xrLabel2";
            xrLabel2.Padding = new PaddingInfo (5, 5, 0, 0, 254F);
            xrLabel2.SizeF = new SizeF (215.2757F, 50F);
            xrLabel2.StylePriority.UseBackColor = false;
            xrLabel2.StylePriority.UseBorders = false;
            xrLabel2.StylePriority.UseFont = false;
            xrLabel2.StylePriority.UseTextAlignment = false;
            xrLabel2.Text = "Qtd. de crédito";
            xrLabel2.TextAlignment = TextAlignment.MiddleCenter;

            xrLabel54.BackColor = Color.LightGray;
            xrLabel54.Borders = BorderSide.Left | BorderSide.Bottom;
            xrLabel54.Dpi = 254F;
            xrLabel54.Font = new Font ("Segoe UI", 8F, FontStyle.Bold);
            xrLabel54.LocationFloat = new PointFloat (0.0002826055F, 354.9059F);
            xrLabel54.Name = "xrLabel54";
            xrLabel54.Padding = new PaddingInfo (5, 5, 0, 0, 254F);
            xrLabel54.SizeF = new SizeF (274.3914F, 50F);
            xrLabel54.StylePriority.UseBackColor = false;
            xrLabel54.StylePriority.UseBorders = false;
            xrLabel54.StylePriority.UseFont = false;
            xrLabel54.StylePriority.UseTextAlignment = false;
            xrLabel54.Text = "Serviço";
            xrLabel54.TextAlignment = TextAlignment.MiddleCenter;

            // The footer prints once after all rows. It holds the Total caption, the summed price
            // and the print-time line.
            ReportFooter.Controls.AddRange (new XRControl[] { xrLabel10, xrLabel9, lblDataImpressao });
            ReportFooter.Dpi = 254F;
            ReportFooter.HeightF = 183.2552F;
            ReportFooter.Name = "ReportFooter";

            lblDataImpressao.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            lblDataImpressao.Dpi = 254F;
            lblDataImpressao.Font = new Font ("Segoe UI", 10F);
            // The print-time label sits directly under the total row (y 54.375, the total's
            // height). Its left, right and bottom borders close the box the total row opens.
            lblDataImpressao.LocationFloat = new PointFloat (0F, 54.375F);
            lblDataImpressao.Name = "lblDataImpressao";
            lblDataImpressao.Padding = new PaddingInfo (5, 5, 0, 0, 254F);
            lblDataImpressao.SizeF = new SizeF (652.0002F, 103.8802F);
            lblDataImpressao.StylePriority.UseBorders = false;
            lblDataImpressao.StylePriority.UseFont = false;
            lblDataImpressao.StylePriority.UseTextAlignment = false;
            lblDataImpressao.Text = "lblDataImpressao";
            lblDataImpressao.TextAlignment = TextAlignment.BottomCenter;

            GroupHeader2.Controls.AddRange (new XRControl[] { xrLabel4, xrPanel1, xrLabel54, xrLabel2 });
            GroupHeader2.Dpi = 254F;
            // Header height 404.9059 is the panel's 354.9059 plus the 50-unit column-header row.
            // The header has no group fields set here.
            GroupHeader2.HeightF = 404.9059F;
            GroupHeader2.Name = "GroupHeader2";

            xrLabel4.BackColor = Color.LightGray;
            xrLabel4.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            xrLabel4.Dpi = 254F;
            xrLabel4.Font = new Font ("Segoe UI", 8F, FontStyle.Bold);
            xrLabel4.LocationFloat = new PointFloat (489.6674F, 354.9059F);
            xrLabel4.Name = "xrLabel4";
            xrLabel4.Padding = new PaddingInfo (5, 5, 0, 0, 254F);
            xrLabel4.SizeF = new SizeF (162.333F, 50F);
            xrLabel4.StylePriority.UseBackColor = false;
            xrLabel4.StylePriority.UseBorders = false;
            xrLabel4.StylePriority.UseFont = false;
            xrLabel4.StylePriority.UseTextAlignment = false;
            xrLabel4.Text = "Preço";
            xrLabel4.TextAlignment = TextAlignment.MiddleCenter;

            xrLabel9.Borders = BorderSide.Left;
            xrLabel9.Dpi = 254F;
            xrLabel9.Font = new Font ("Segoe UI", 10F, FontStyle.Bold);
            xrLabel9.LocationFloat = new PointFloat (0.0002826055F, 0F);
            xrLabel9.Name = "xrLabel9";
            xrLabel9.Padding = new PaddingInfo (5, 5, 0, 0, 254F);
            xrLabel9.SizeF = new SizeF (489.6675F, 54.375F);
            xrLabel9.StylePriority.UseBorders = false;
            xrLabel9.StylePriority.UseFont = false;
            xrLabel9.StylePriority.UseTextAlignment = false;
            xrLabel9.Text = "Total:";
            xrLabel9.TextAlignment = TextAlignment.BottomRight;

            xrLabel10.Borders = BorderSide.Right;
            // The Preco binding feeds the summary instead of showing a single value. The summary's
            // default function adds the bound values together.
            xrLabel10.DataBindings.AddRange (new XRBinding[] { new XRBinding ("Text", null, "Preco") });
            xrLabel10.Dpi = 254F;
            xrLabel10.Font = new Font ("Segoe UI", 10F, FontStyle.Bold);
            xrLabel10.LocationFloat = new PointFloat (489.6678F, 0F);
            xrLabel10.Name = "xrLabel10";
            xrLabel10.Padding = new PaddingInfo (5, 21, 0, 0, 254F);
            xrLabel10.SizeF = new SizeF (162.3322F, 54.375F);
            xrLabel10.StylePriority.UseBorders = false;
            xrLabel10.StylePriority.UseFont = false;
            xrLabel10.StylePriority.UsePadding = false;
            xrLabel10.StylePriority.UseTextAlignment = false;
            xrSummary1.FormatString = "{0:n2}";
            // Running over the whole report makes the footer show one total of all rows. For
            // example, prices 10 and 5.5 print as "15.50" because of the {0:n2} format.
            xrSummary1.Running = SummaryRunning.Report;
            xrLabel10.Summary = xrSummary1;
            xrLabel10.TextAlignment = TextAlignment.BottomCenter;

            xrTableCell2.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            // Each row's price uses the same {0:n2} format as the total, so both show two decimals
            // with group separators under the current culture.
            xrTableCell2.DataBindings.AddRange (new XRBinding[] { new XRBinding ("Text", null, "Preco", "{0:n2}") });
            xrTableCell2.Dpi = 254F;
            xrTableCell2.Font = new Font ("Segoe UI", 9F);
            xrTableCell2.Name = "xrTableCell2";
            xrTableCell2.Padding = new PaddingInfo (20, 5, 0, 0, 254F);
            xrTableCell2.StylePriority.UseBorders = false;
            xrTableCell2.StylePriority.UseFont = false;
            xrTableCell2.StylePriority.UsePadding = false;
            xrTableCell2.StylePriority.UseTextAlignment = false;
            xrTableCell2.TextAlignment = TextAlignment.MiddleCenter;
            // Cell weights are relative widths. Their sum is about 2.928, so this cell gets 652 ×
            // 0.729 / 2.928 ≈ 162.33, matching the Preço header. Likewise 1.232 gives ≈ 274.39 and
            // 0.967 gives ≈ 215.28.
            xrTableCell2.Weight = 0.7290494870276316D;

            xrTableCell3.Borders = BorderSide.Left | BorderSide.Bottom;
            xrTableCell3.DataBindings.AddRange (new XRBinding[] { new XRBinding ("Text", null, "QuantidadeCredito") });
            xrTableCell3.Dpi = 254F;
            xrTableCell3.Font = new Font ("Segoe UI", 9F);
            xrTableCell3.Name = "xrTableCell3";
            xrTableCell3.Padding = new PaddingInfo (10, 5, 0, 0, 254F);
            xrTableCell3.StylePriority.UseBorders = false;
            xrTableCell3.StylePriority.UseFont = false;
            xrTableCell3.StylePriority.UsePadding = false;
            xrTableCell3.StylePriority.UseTextAlignment = false;
            xrTableCell3.TextAlignment = TextAlignment.MiddleCenter;
            xrTableCell3.Weight = 0.9668189005610255D;

            xrTableCell1.Borders = BorderSide.Left | BorderSide.Bottom;
            xrTableCell1.DataBindings.AddRange (new XRBinding[] { new XRBinding ("Text", null, "Servico.ProdutoServico.Descricao") });
            xrTableCell1.Dpi = 254F;
            xrTableCell1.Font = new Font ("Segoe UI", 9F);
            xrTableCell1.Name = "xrTableCell1";
            xrTableCell1.Padding = new PaddingInfo (10, 5, 0, 0, 254F);
            xrTableCell1.StylePriority.UseBorders = false;
            xrTableCell1.StylePriority.UseFont = false;
            xrTableCell1.StylePriority.UsePadding = false;
            xrTableCell1.StylePriority.UseTextAlignment = false;
            xrTableCell1.TextAlignment = TextAlignment.MiddleLeft;
            xrTableCell1.Weight = 1.2323126837359282D;

            // Cell order here sets the column order on the page: description, quantity, price. It
            // must match the header labels left to right.
            xrTableRow1.Cells.AddRange (new XRTableCell[] { xrTableCell1, xrTableCell3, xrTableCell2 });
            xrTableRow1.Dpi = 254F;
            xrTableRow1.Name = "xrTableRow1";
            xrTableRow1.Weight = 1D;

            xrTable1.Dpi = 254F;
            xrTable1.Font = new Font ("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrTable1.LocationFloat = new PointFloat (0F, 0F);
            xrTable1.Name = "xrTable1";
            xrTable1.Rows.AddRange (new XRTableRow[] { xrTableRow1 });
            // Table width 652.0005 matches the printable width, so row borders line up with the
            // header and footer borders.
            xrTable1.SizeF = new SizeF (652.0005F, 55.5625F);
            xrTable1.StylePriority.UseFont = false;

            // Band order in this array does not set print order; each band's type decides where it
            // prints.
            Bands.AddRange (new Band[] { Detail, TopMargin, BottomMargin, ReportFooter, GroupHeader2 });
            DataSource = bindingSource1;
            Dpi = 254F;
            Font = new Font ("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            // Left margin 50 and right margin 98 on an 800-wide page leave 652 units of printable
            // width, the width every band's controls are sized to.
            Margins = new Margins (50, 98, 50, 55);
            PageHeight = 2970;
            PageWidth = 800;
            PaperKind = PaperKind.Custom;
            // Tenths of a millimetre together with Dpi 254 (254 tenths per inch) means coordinates
            // and page sizes share one unit. The page is 80 mm wide and 297 mm tall.
            ReportUnit = ReportUnit.TenthsOfAMillimeter;
            Version = "15.2";
            ((ISupportInitialize)bindingSource1).EndInit ();
            ((ISupportInitialize)xrTable1).EndInit ();
            ((ISupportInitialize)this).EndInit ();
        }
    }
}
