/*
 * Builds a receipt report for narrow roll paper from one receipt object supplied through
 * Parametros.Objeto. Processar binds that object as a one-row data source and shows the company
 * logo when it can be decoded. It then fills the installments subreport and either the payment or
 * the receipt subreport, hiding the other one. Last, it applies the constructor's margin and
 * roll-paper settings and renders the document. The constructor runs InitializeComponent, which
 * creates the bands and controls that Processar configures.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Printing;
using System.Windows;
using DevExpress.XtraReports.UI;
using PaddingInfo = DevExpress.XtraPrinting.PaddingInfo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Reports.Interfaces;

namespace Otus.Infraestrutura.Reports
{
    public class Recibo79Mm80Mm : XtraReport, IRelatorio
    {
        /// <summary>
        /// Left margin in report units (tenths of a millimeter). Processar writes it to
        /// Margins.Left, replacing the designer's value of 11.
        /// </summary>
        private readonly int _margemEsquerdaImpressoraNaoFiscal;
        /// <summary>
        /// Replaces the designer's RollPaper = true when Processar runs.
        /// </summary>
        private readonly bool _rollPaper;

        public Recibo79Mm80Mm(int margemEsquerdaImpressoraNaoFiscal, bool rollPaper)
        {            
            _margemEsquerdaImpressoraNaoFiscal = margemEsquerdaImpressoraNaoFiscal;
            _rollPaper = rollPaper;
            
            InitializeComponent();
        }

        public int Id { get; set; }

        public string Descricao { get; set; }

        public IParametros Parametros { get; set; }

        public bool ExibirNoModuloRelatorios
        {
            // Always false, so this report is not listed in the reports module.
            get { return false; }
        }

        public XtraReport Processar()
        {
            try
            {
                // The as-cast gives null for any other type. The list then holds a single null
                // item and the receipt branch runs. A null Parametros throws, and the catch below
                // handles it.
                var recibo = Parametros.Objeto as IDadosRelatorioRecibo;

                // A one-item list yields one detail row. The same DataSource is handed to every
                // subreport.
                DataSource = new List<IDadosRelatorioRecibo> { recibo };

                ExibirLogotipo();

                parcelas.ReportSource = new Recibo79Mm80MmParcelas { DataSource = DataSource };

                // Payments never show the debt balance, whatever the configuration says.
                if (recibo != null && recibo.IsPagamento)
                {
                    subReportPagamento.ReportSource = new Recibo79Mm80MmPagamento { DataSource = DataSource };

                    subReportRecebimento.Visible = false;
                    lblSaldoDevedor.Visible = false;
                    saldoDevedor.Visible = false;
                }
                else
                {
                    subReportRecebimento.ReportSource = new Recibo79Mm80MmRecebimento { DataSource = DataSource };

                    subReportPagamento.Visible = false;

                    ExibirSaldoDevedor();
                }                

                // Margins and paper mode are set before CreateDocument so that the layout uses
                // them.
                ShowPrintMarginsWarning = false;
                Margins.Left = _margemEsquerdaImpressoraNaoFiscal;
                RollPaper = _rollPaper;                

                CreateDocument();
            }
            catch (Exception ex)
            {
                // Any failure is only shown to the user. The report is still returned, possibly
                // without a generated document.
                DialogoFactory.MostrarDialogoConfirma(ex.Message, false, HorizontalAlignment.Center);
            }

            return this;
        }

        private void ExibirLogotipo()
        {
            // Hidden first, so every early return leaves the logo off.
            logotipoEmitente.Visible = false;

            // The stored image is compressed. A null or empty array leaves the text header in
            // place.
            if (HelperObject.IsNull(DadosSistema.EmpresaLogada.Imagem) || DadosSistema.EmpresaLogada.Imagem.Length == 0)
                return;

            logotipoEmitente.Image = HelperImage.ToImage(HelperImage.Decompress(DadosSistema.EmpresaLogada.Imagem));

            if (logotipoEmitente.Image == null)
                return;

            logotipoEmitente.Visible = true;

            // The name and CPF/CNPJ labels are hidden only when a decoded logo is actually shown.
            xrLabel3.Visible = false;
            xrLabel4.Visible = false;
        }

        private void ExibirSaldoDevedor()
        {
            // The label and its value follow the same configuration flag, so they appear or
            // disappear together.
            lblSaldoDevedor.Visible = DadosSistema.ConfiguracaoDto.Financeiro.ImprimirSaldoDevedorRecibo.Valor;
            saldoDevedor.Visible = DadosSistema.ConfiguracaoDto.Financeiro.ImprimirSaldoDevedorRecibo.Valor;
        }

        #region Component Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Declaração Variáveis

        private IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private XRLabel xrLabel1;
        private XRLabel xrLabel2;
        private XRLabel xrLabel4;
        private XRLabel xrLabel3;
        private XRLabel xrLabel7;
        private XRLabel xrLabel8;
        private XRLabel xrLabel9;
        private XRLabel xrLabel11;
        private XRLabel xrLabel12;
        private System.Windows.Forms.BindingSource bindingSource2;
        private XRLabel xrLabel14;
        private XRLabel xrLabel13;
        private XRPageInfo xrPageInfo1;
        private XRLabel xrLabel15;
        private XRSubreport parcelas;
        private XRLabel saldoDevedor;
        private XRLabel lblSaldoDevedor;
        private XRLabel xrLabel16;
        private XRLabel xrLabel10;
        private XRSubreport subReportPagamento;
        private XRSubreport subReportRecebimento;
        private XRPictureBox logotipoEmitente;

        #endregion

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            Detail = new DetailBand();
            subReportRecebimento = new XRSubreport();
            subReportPagamento = new XRSubreport();
            xrLabel16 = new XRLabel();
            xrLabel10 = new XRLabel();
            saldoDevedor = new XRLabel();
            lblSaldoDevedor = new XRLabel();
            parcelas = new XRSubreport();
            xrLabel15 = new XRLabel();
            xrPageInfo1 = new XRPageInfo();
            xrLabel14 = new XRLabel();
            xrLabel13 = new XRLabel();
            xrLabel1 = new XRLabel();
            xrLabel2 = new XRLabel();
            xrLabel4 = new XRLabel();
            xrLabel3 = new XRLabel();
            xrLabel7 = new XRLabel();
            xrLabel8 = new XRLabel();
            xrLabel9 = new XRLabel();
            xrLabel11 = new XRLabel();
            xrLabel12 = new XRLabel();
            TopMargin = new TopMarginBand();
            BottomMargin = new BottomMarginBand();
            bindingSource2 = new System.Windows.Forms.BindingSource(components);
            logotipoEmitente = new XRPictureBox();
            ((System.ComponentModel.ISupportInitialize)(bindingSource2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            Detail.Controls.AddRange(new XRControl[] { logotipoEmitente, subReportRecebimento, subReportPagamento, xrLabel16, xrLabel10, saldoDevedor, lblSaldoDevedor, parcelas, xrLabel15, xrPageInfo1, xrLabel14, xrLabel13, xrLabel1, xrLabel2, xrLabel4, xrLabel3, xrLabel7, xrLabel8, xrLabel9, xrLabel11, xrLabel12 });
            Detail.Dpi = 254F;
            Detail.HeightF = 1487.436F;
            Detail.Name = "Detail";
            Detail.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            Detail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // subReportRecebimento
            // 
            subReportRecebimento.CanShrink = true;
            subReportRecebimento.Dpi = 254F;
            subReportRecebimento.LocationFloat = new DevExpress.Utils.PointFloat(24.99962F, 372.8294F);
            subReportRecebimento.LockedInUserDesigner = true;
            subReportRecebimento.Name = "subReportRecebimento";
            subReportRecebimento.SizeF = new System.Drawing.SizeF(693.6086F, 160F);
            // 
            // subReportPagamento
            // 
            subReportPagamento.CanShrink = true;
            subReportPagamento.Dpi = 254F;
            subReportPagamento.LocationFloat = new DevExpress.Utils.PointFloat(24.99962F, 370.7917F);
            subReportPagamento.LockedInUserDesigner = true;
            subReportPagamento.Name = "subReportPagamento";
            subReportPagamento.SizeF = new System.Drawing.SizeF(693.6086F, 160F);
            // 
            // xrLabel16
            // 
            xrLabel16.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "NomeUsuario") });
            xrLabel16.Dpi = 254F;
            xrLabel16.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            xrLabel16.LocationFloat = new DevExpress.Utils.PointFloat(422.2748F, 1168.238F);
            xrLabel16.Name = "xrLabel16";
            xrLabel16.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel16.SizeF = new System.Drawing.SizeF(296.3334F, 40F);
            xrLabel16.StylePriority.UseFont = false;
            xrLabel16.StylePriority.UseTextAlignment = false;
            xrLabel16.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel10
            // 
            xrLabel10.Dpi = 254F;
            xrLabel10.Font = new System.Drawing.Font("Segoe UI Semibold", 8.25F);
            xrLabel10.LocationFloat = new DevExpress.Utils.PointFloat(24.99962F, 1168.238F);
            xrLabel10.Name = "xrLabel10";
            xrLabel10.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel10.SizeF = new System.Drawing.SizeF(285.7499F, 40F);
            xrLabel10.StylePriority.UseFont = false;
            xrLabel10.Text = "Usuário:";
            // 
            // saldoDevedor
            // 
            saldoDevedor.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "SaldoDevedor", "{0:c2}") });
            saldoDevedor.Dpi = 254F;
            saldoDevedor.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            saldoDevedor.LocationFloat = new DevExpress.Utils.PointFloat(422.6752F, 1208.238F);
            saldoDevedor.Name = "saldoDevedor";
            saldoDevedor.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            saldoDevedor.SizeF = new System.Drawing.SizeF(296.3334F, 40F);
            saldoDevedor.StylePriority.UseFont = false;
            saldoDevedor.StylePriority.UseTextAlignment = false;
            saldoDevedor.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            saldoDevedor.Visible = false;
            // 
            // lblSaldoDevedor
            // 
            lblSaldoDevedor.Dpi = 254F;
            lblSaldoDevedor.Font = new System.Drawing.Font("Segoe UI Semibold", 8.25F);
            lblSaldoDevedor.LocationFloat = new DevExpress.Utils.PointFloat(24.99962F, 1208.238F);
            lblSaldoDevedor.Name = "lblSaldoDevedor";
            lblSaldoDevedor.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            lblSaldoDevedor.SizeF = new System.Drawing.SizeF(285.7499F, 40F);
            lblSaldoDevedor.StylePriority.UseFont = false;
            lblSaldoDevedor.Text = "Saldo devedor:";
            lblSaldoDevedor.Visible = false;
            // 
            // parcelas
            // 
            parcelas.CanShrink = true;
            parcelas.Dpi = 254F;
            parcelas.LocationFloat = new DevExpress.Utils.PointFloat(24.99962F, 698.1211F);
            parcelas.LockedInUserDesigner = true;
            parcelas.Name = "parcelas";
            parcelas.SizeF = new System.Drawing.SizeF(693.6086F, 359.3043F);
            // 
            // xrLabel15
            // 
            xrLabel15.Dpi = 254F;
            xrLabel15.Font = new System.Drawing.Font("Segoe UI", 14.25F);
            xrLabel15.LocationFloat = new DevExpress.Utils.PointFloat(266.1711F, 291.2049F);
            xrLabel15.Name = "xrLabel15";
            xrLabel15.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel15.SizeF = new System.Drawing.SizeF(214.3125F, 79.58676F);
            xrLabel15.StylePriority.UseFont = false;
            xrLabel15.StylePriority.UseTextAlignment = false;
            xrLabel15.Text = "Valor:";
            xrLabel15.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrPageInfo1
            // 
            xrPageInfo1.Dpi = 254F;
            xrPageInfo1.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            xrPageInfo1.Format = "{0:dd/MM/yyyy HH:mm}";
            xrPageInfo1.LocationFloat = new DevExpress.Utils.PointFloat(422.2748F, 1128.238F);
            xrPageInfo1.Name = "xrPageInfo1";
            xrPageInfo1.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrPageInfo1.PageInfo = DevExpress.XtraPrinting.PageInfo.DateTime;
            xrPageInfo1.SizeF = new System.Drawing.SizeF(296.7336F, 40F);
            xrPageInfo1.StylePriority.UseFont = false;
            xrPageInfo1.StylePriority.UseTextAlignment = false;
            xrPageInfo1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel14
            // 
            xrLabel14.Dpi = 254F;
            xrLabel14.Font = new System.Drawing.Font("Segoe UI Semibold", 8.25F);
            xrLabel14.LocationFloat = new DevExpress.Utils.PointFloat(25.79998F, 1128.238F);
            xrLabel14.Name = "xrLabel14";
            xrLabel14.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel14.SizeF = new System.Drawing.SizeF(285.7499F, 40F);
            xrLabel14.StylePriority.UseFont = false;
            xrLabel14.Text = "Data impressão:";
            // 
            // xrLabel13
            // 
            xrLabel13.Dpi = 254F;
            xrLabel13.Font = new System.Drawing.Font("Segoe UI Semibold", 8.25F);
            xrLabel13.LocationFloat = new DevExpress.Utils.PointFloat(25.39961F, 1088.238F);
            xrLabel13.Name = "xrLabel13";
            xrLabel13.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel13.SizeF = new System.Drawing.SizeF(285.7499F, 40F);
            xrLabel13.StylePriority.UseFont = false;
            xrLabel13.Text = "Data recebimento:";
            // 
            // xrLabel1
            // 
            xrLabel1.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dash;
            xrLabel1.Borders = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel1.Dpi = 254F;
            xrLabel1.Font = new System.Drawing.Font("Segoe UI", 15.75F);
            xrLabel1.LocationFloat = new DevExpress.Utils.PointFloat(25.40004F, 206F);
            xrLabel1.Name = "xrLabel1";
            xrLabel1.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel1.SizeF = new System.Drawing.SizeF(693.2086F, 74.29506F);
            xrLabel1.StylePriority.UseBorderDashStyle = false;
            xrLabel1.StylePriority.UseBorders = false;
            xrLabel1.StylePriority.UseFont = false;
            xrLabel1.StylePriority.UseTextAlignment = false;
            xrLabel1.Text = "Recibo";
            xrLabel1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLabel2
            // 
            xrLabel2.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Valor", "{0:c2}") });
            xrLabel2.Dpi = 254F;
            xrLabel2.Font = new System.Drawing.Font("Segoe UI", 14.25F);
            xrLabel2.LocationFloat = new DevExpress.Utils.PointFloat(480.4836F, 291.2049F);
            xrLabel2.Multiline = true;
            xrLabel2.Name = "xrLabel2";
            xrLabel2.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel2.SizeF = new System.Drawing.SizeF(238.125F, 79.58673F);
            xrLabel2.StylePriority.UseFont = false;
            xrLabel2.StylePriority.UseTextAlignment = false;
            xrLabel2.Text = "xrLabel2";
            xrLabel2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel4
            // 
            xrLabel4.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "CpfCnpjEmitente") });
            xrLabel4.Dpi = 254F;
            xrLabel4.Font = new System.Drawing.Font("Segoe UI Semibold", 8.25F);
            xrLabel4.LocationFloat = new DevExpress.Utils.PointFloat(25.40002F, 64.40002F);
            xrLabel4.Name = "xrLabel4";
            xrLabel4.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel4.SizeF = new System.Drawing.SizeF(693.2085F, 45F);
            xrLabel4.StylePriority.UseFont = false;
            xrLabel4.StylePriority.UseTextAlignment = false;
            xrLabel4.Text = "xrLabel4";
            xrLabel4.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // xrLabel3
            // 
            xrLabel3.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
            xrLabel3.Borders = DevExpress.XtraPrinting.BorderSide.None;
            xrLabel3.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "NomeEmitente") });
            xrLabel3.Dpi = 254F;
            xrLabel3.Font = new System.Drawing.Font("Segoe UI Semibold", 9.75F);
            xrLabel3.LocationFloat = new DevExpress.Utils.PointFloat(24.99962F, 19.40002F);
            xrLabel3.Name = "xrLabel3";
            xrLabel3.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel3.SizeF = new System.Drawing.SizeF(693.6089F, 45.00001F);
            xrLabel3.StylePriority.UseBorderDashStyle = false;
            xrLabel3.StylePriority.UseBorders = false;
            xrLabel3.StylePriority.UseFont = false;
            xrLabel3.StylePriority.UseTextAlignment = false;
            xrLabel3.Text = "xrLabel3";
            xrLabel3.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // xrLabel7
            // 
            xrLabel7.Dpi = 254F;
            xrLabel7.Font = new System.Drawing.Font("Segoe UI Semibold", 8.25F);
            xrLabel7.LocationFloat = new DevExpress.Utils.PointFloat(25.4F, 532.8294F);
            xrLabel7.Name = "xrLabel7";
            xrLabel7.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel7.SizeF = new System.Drawing.SizeF(293.6875F, 40F);
            xrLabel7.StylePriority.UseFont = false;
            xrLabel7.Text = "A importância de:";
            // 
            // xrLabel8
            // 
            xrLabel8.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "ValorExtenso") });
            xrLabel8.Dpi = 254F;
            xrLabel8.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            xrLabel8.LocationFloat = new DevExpress.Utils.PointFloat(25.40002F, 572.8294F);
            xrLabel8.Name = "xrLabel8";
            xrLabel8.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel8.SizeF = new System.Drawing.SizeF(693.2084F, 80F);
            xrLabel8.StylePriority.UseFont = false;
            // 
            // xrLabel9
            // 
            xrLabel9.Dpi = 254F;
            xrLabel9.Font = new System.Drawing.Font("Segoe UI Semibold", 8.25F);
            xrLabel9.LocationFloat = new DevExpress.Utils.PointFloat(25.40002F, 658.1211F);
            xrLabel9.Name = "xrLabel9";
            xrLabel9.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel9.SizeF = new System.Drawing.SizeF(693.2086F, 40F);
            xrLabel9.StylePriority.UseFont = false;
            xrLabel9.Text = "Referente ao pagamento da(s) parcela(s):";
            // 
            // xrLabel11
            // 
            xrLabel11.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "DataRecebimento", "{0:dd/MM/yyyy}") });
            xrLabel11.Dpi = 254F;
            xrLabel11.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            xrLabel11.LocationFloat = new DevExpress.Utils.PointFloat(422.6752F, 1088.238F);
            xrLabel11.Name = "xrLabel11";
            xrLabel11.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel11.SizeF = new System.Drawing.SizeF(296.3334F, 40F);
            xrLabel11.StylePriority.UseFont = false;
            xrLabel11.StylePriority.UseTextAlignment = false;
            xrLabel11.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel12
            // 
            xrLabel12.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            xrLabel12.Dpi = 254F;
            xrLabel12.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            xrLabel12.LocationFloat = new DevExpress.Utils.PointFloat(25.40004F, 1383.02F);
            xrLabel12.Name = "xrLabel12";
            xrLabel12.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel12.SizeF = new System.Drawing.SizeF(693.6086F, 39.99988F);
            xrLabel12.StylePriority.UseBorders = false;
            xrLabel12.StylePriority.UseFont = false;
            xrLabel12.StylePriority.UseTextAlignment = false;
            xrLabel12.Text = "Assinatura";
            xrLabel12.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // TopMargin
            // 
            TopMargin.Dpi = 254F;
            TopMargin.HeightF = 0F;
            TopMargin.Name = "TopMargin";
            TopMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            TopMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // BottomMargin
            // 
            BottomMargin.Dpi = 254F;
            BottomMargin.HeightF = 107.0447F;
            BottomMargin.Name = "BottomMargin";
            BottomMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            BottomMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // bindingSource2
            // 
            this.bindingSource2.DataSource = typeof(IDadosRelatorioRecibo);
            // 
            // logotipoEmitente
            // 
            logotipoEmitente.Dpi = 254F;
            logotipoEmitente.LocationFloat = new DevExpress.Utils.PointFloat(66.33332F, 0F);
            logotipoEmitente.Name = "logotipoEmitente";
            logotipoEmitente.SizeF = new System.Drawing.SizeF(612.6826F, 195F);
            logotipoEmitente.Sizing = DevExpress.XtraPrinting.ImageSizeMode.StretchImage;
            // 
            // Recibo79Mm80Mm
            // 
            Bands.AddRange(new Band[] { Detail, TopMargin, BottomMargin });
            DataSource = bindingSource2;
            this.Dpi = 254F;
            Margins = new System.Drawing.Printing.Margins(11, 0, 0, 107);
            PageHeight = 2969;
            PageWidth = 800;
            PaperKind = System.Drawing.Printing.PaperKind.Custom;
            ReportUnit = DevExpress.XtraReports.UI.ReportUnit.TenthsOfAMillimeter;
            RollPaper = true;
            ScriptsSource = "\r\nprivate void dataImpressao_GetValue(object sender, DevExpress.XtraReports.UI.GetValueEventArgs e) {\r\n\r\n}\r\n";
            Version = "15.2";
            ((System.ComponentModel.ISupportInitialize)(bindingSource2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }
        #endregion
    }
}
