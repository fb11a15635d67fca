/*
 * Builds a customer-copy installment slip for 56–58 mm receipt printers from one installment-plan
 * record. Processar reads that record from Parametros, wraps it in a one-item list as the data
 * source, and then generates the document. The main band prints once with the issuer header,
 * title, issue date, operator and customer. A nested band repeats for each entry of CarneItens,
 * printing its due date, value, reference and an ITF-14 barcode of the reference.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows;
using System.Windows.Forms;
using DevExpress.XtraReports.UI;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Reports.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.PontoDeVendas.Reports
{
    public class ParcelamentoViaCliente56Mm57Mm58Mm : XtraReport, IRelatorio
    {
        private readonly bool _rollPaper;
        private readonly int _margemEsquerdaImpressoraNaoFiscal;
        private IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private BindingSource bindingSource1;
        private DetailReportBand DetailReport;
        private DetailBand Detail1;
        private CalculatedField parcela;
        private FormattingRule multa;
        private FormattingRule juro;
        private XRLabel xrLabel28;
        private XRLabel xrLabel42;
        private XRLabel xrLabel41;
        private XRLabel xrLabel40;
        private XRLabel xrLabel39;
        private XRLabel xrLabel38;
        private XRLabel xrLabel33;
        private XRLabel xrLabel30;
        private XRLabel xrLabel29;
        private CalculatedField Total;
        private CalculatedField QuantidadeParcelas;
        private XRPanel painelEmitente;
        private XRLabel xrLabel10;
        private XRLabel xrLabel1;
        private XRLabel xrLabel3;
        private XRPictureBox logotipoEmitente;
        private XRLabel xrLabel6;
        private XRLabel xrLabel9;
        private XRLabel xrLabel8;
        private XRLabel xrLabel17;
        private XRLabel xrLabel19;
        private XRLabel xrLabel31;
        private XRLabel xrLabel32;
        private XRBarCode xrBarCode1;
        private XRLine xrLine1;
        private XRRichText xrRichText1;

        /// <summary>
        /// Both values are stored before InitializeComponent runs, but they are only applied in
        /// Processar, after the designer defaults.
        /// </summary>
        public ParcelamentoViaCliente56Mm57Mm58Mm(bool rollPaper, int margemEsquerdaImpressoraNaoFiscal)
        {
            _rollPaper = rollPaper;
            _margemEsquerdaImpressoraNaoFiscal = margemEsquerdaImpressoraNaoFiscal;
            InitializeComponent();
        }

        #region IRelatorio
        public int Id { get; set; }
        public string Descricao { get; set; }
        public IParametros Parametros { get; set; }
        public bool ExibirNoModuloRelatorios { get { return false; } }

        /// <summary>
        /// Errors are shown in a dialog instead of being thrown. The report instance is returned
        /// either way, so callers get it even if generation failed.
        /// </summary>
        public XtraReport Processar()
        {
            try
            {
                var carne = Parametros.Objeto as IDadosRelatorioCarne40Colunas;
                // The report expects a list, so the single record is wrapped as its only row, and
                // the main band prints once.
                DataSource = new List<IDadosRelatorioCarne40Colunas> { carne };
                RollPaper = _rollPaper;
                // This overrides the designer's left margin of 7 tenths of a millimetre with the
                // caller's printer offset.
                Margins.Left = _margemEsquerdaImpressoraNaoFiscal;
                ExibirLogotipo();
                ShowPrintMarginsWarning = false;
                // This must run last, because the data source, paper mode and margins must already
                // be set when the pages are built.
                CreateDocument();
            }
            catch (Exception ex)
            {
                DialogoFactory.MostrarDialogoConfirma(ex.Message, false, System.Windows.HorizontalAlignment.Center);
            }
            return this;
        }

        /// <summary>
        /// The logo stays hidden when the company image is null or empty, or when it cannot be
        /// decoded.
        /// </summary>
        private void ExibirLogotipo()
        {
            logotipoEmitente.Visible = false;
            if (HelperObject.IsNull(DadosSistema.EmpresaLogada.Imagem) || DadosSistema.EmpresaLogada.Imagem.Length == 0)
                return;
            logotipoEmitente.Image = HelperImage.ToImage(HelperImage.Decompress(DadosSistema.EmpresaLogada.Imagem));
            if (logotipoEmitente.Image == null)
                return;
            logotipoEmitente.Visible = true;
            painelEmitente.Visible = false;
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// All sizes are in tenths of a millimetre at 254 dpi. The page is 570 wide and the bands
        /// are 500 wide, so a 57 mm page holds a 50 mm content area.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            var itF14Generator1 = new DevExpress.XtraPrinting.BarCode.ITF14Generator();
            var resources = new ComponentResourceManager(typeof(ParcelamentoViaCliente56Mm57Mm58Mm));
            Detail = new DetailBand();
            painelEmitente = new XRPanel();
            logotipoEmitente = new XRPictureBox();
            xrLabel10 = new XRLabel();
            xrLabel1 = new XRLabel();
            xrLabel3 = new XRLabel();
            xrLabel28 = new XRLabel();
            xrLabel42 = new XRLabel();
            xrLabel41 = new XRLabel();
            xrLabel40 = new XRLabel();
            xrLabel39 = new XRLabel();
            xrLabel38 = new XRLabel();
            xrLabel33 = new XRLabel();
            xrLabel30 = new XRLabel();
            xrLabel29 = new XRLabel();
            juro = new FormattingRule();
            multa = new FormattingRule();
            TopMargin = new TopMarginBand();
            BottomMargin = new BottomMarginBand();
            DetailReport = new DetailReportBand();
            Detail1 = new DetailBand();
            xrLabel6 = new XRLabel();
            xrLabel9 = new XRLabel();
            xrLabel8 = new XRLabel();
            xrLabel17 = new XRLabel();
            xrLabel19 = new XRLabel();
            xrLabel31 = new XRLabel();
            xrLabel32 = new XRLabel();
            xrBarCode1 = new XRBarCode();
            xrLine1 = new XRLine();
            xrRichText1 = new XRRichText();
            bindingSource1 = new BindingSource(components);
            parcela = new CalculatedField();
            Total = new CalculatedField();
            QuantidadeParcelas = new CalculatedField();
            ((ISupportInitialize)xrRichText1).BeginInit();
            ((ISupportInitialize)bindingSource1).BeginInit();
            ((ISupportInitialize)this).BeginInit();
            // 
            // Detail
            // 
            Detail.Controls.AddRange(new XRControl[] { painelEmitente, xrLabel28, xrLabel42, xrLabel41, xrLabel40, xrLabel39, xrLabel38, xrLabel33, xrLabel30, xrLabel29 });
            Detail.Dpi = 254F;
            Detail.Font = new Font("Segoe UI", 9F);
            Detail.HeightF = 479.4316F;
            Detail.Name = "Detail";
            Detail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            Detail.StylePriority.UseFont = false;
            Detail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // painelEmitente
            // 
            painelEmitente.Controls.AddRange(new XRControl[] { logotipoEmitente, xrLabel10, xrLabel1, xrLabel3 });
            painelEmitente.Dpi = 254F;
            painelEmitente.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            painelEmitente.Name = "painelEmitente";
            painelEmitente.SizeF = new SizeF(500F, 148F);
            // 
            // logotipoEmitente
            // 
            logotipoEmitente.Dpi = 254F;
            logotipoEmitente.LocationFloat = new DevExpress.Utils.PointFloat(37.5F, 0F);
            logotipoEmitente.Name = "logotipoEmitente";
            logotipoEmitente.SizeF = new SizeF(432.5834F, 148F);
            logotipoEmitente.Sizing = DevExpress.XtraPrinting.ImageSizeMode.StretchImage;
            // 
            // xrLabel10
            // 
            xrLabel10.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "EnderecoEmitente") });
            xrLabel10.Dpi = 254F;
            xrLabel10.Font = new Font("Segoe UI", 9F);
            xrLabel10.LocationFloat = new DevExpress.Utils.PointFloat(0F, 103F);
            xrLabel10.Multiline = true;
            xrLabel10.Name = "xrLabel10";
            xrLabel10.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel10.SizeF = new SizeF(500F, 45F);
            xrLabel10.StylePriority.UseFont = false;
            xrLabel10.StylePriority.UseTextAlignment = false;
            xrLabel10.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // xrLabel1
            // 
            xrLabel1.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "FantasiaEmitente") });
            xrLabel1.Dpi = 254F;
            xrLabel1.Font = new Font("Segoe UI Semibold", 9.75F);
            xrLabel1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrLabel1.Multiline = true;
            xrLabel1.Name = "xrLabel1";
            xrLabel1.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel1.SizeF = new SizeF(500F, 58F);
            xrLabel1.StylePriority.UseFont = false;
            xrLabel1.StylePriority.UseTextAlignment = false;
            xrLabel1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLabel3
            // 
            xrLabel3.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "TelefoneEmitente") });
            xrLabel3.Dpi = 254F;
            xrLabel3.Font = new Font("Segoe UI", 9.75F);
            xrLabel3.LocationFloat = new DevExpress.Utils.PointFloat(0F, 57.99999F);
            xrLabel3.Multiline = true;
            xrLabel3.Name = "xrLabel3";
            xrLabel3.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel3.SizeF = new SizeF(500F, 45F);
            xrLabel3.StylePriority.UseFont = false;
            xrLabel3.StylePriority.UseTextAlignment = false;
            xrLabel3.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLabel28
            // 
            xrLabel28.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dash;
            xrLabel28.Borders = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel28.Dpi = 254F;
            xrLabel28.Font = new Font("Segoe UI", 12F);
            xrLabel28.LocationFloat = new DevExpress.Utils.PointFloat(0F, 148F);
            xrLabel28.Multiline = true;
            xrLabel28.Name = "xrLabel28";
            xrLabel28.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel28.SizeF = new SizeF(500F, 120F);
            xrLabel28.StylePriority.UseBorderDashStyle = false;
            xrLabel28.StylePriority.UseBorders = false;
            xrLabel28.StylePriority.UseFont = false;
            xrLabel28.StylePriority.UseTextAlignment = false;
            xrLabel28.Text = "PARCELAMENTO\r\nVia cliente";
            xrLabel28.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLabel42
            // 
            xrLabel42.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "DocumentoCliente") });
            xrLabel42.Dpi = 254F;
            xrLabel42.Font = new Font("Segoe UI", 8.25F);
            xrLabel42.LocationFloat = new DevExpress.Utils.PointFloat(181.3755F, 418.2506F);
            xrLabel42.Name = "xrLabel42";
            xrLabel42.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel42.SizeF = new SizeF(318.6245F, 42F);
            xrLabel42.StylePriority.UseFont = false;
            xrLabel42.StylePriority.UseTextAlignment = false;
            xrLabel42.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel41
            // 
            xrLabel41.Dpi = 254F;
            xrLabel41.Font = new Font("Segoe UI Semibold", 8.25F);
            xrLabel41.LocationFloat = new DevExpress.Utils.PointFloat(0F, 418.2506F);
            xrLabel41.Name = "xrLabel41";
            xrLabel41.Padding = new DevExpress.XtraPrinting.PaddingInfo(10, 5, 0, 0, 254F);
            xrLabel41.SizeF = new SizeF(181.3755F, 42F);
            xrLabel41.StylePriority.UseFont = false;
            xrLabel41.StylePriority.UsePadding = false;
            xrLabel41.StylePriority.UseTextAlignment = false;
            xrLabel41.Text = "CPF/CNPJ:";
            xrLabel41.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel40
            // 
            xrLabel40.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "NomeCliente") });
            xrLabel40.Dpi = 254F;
            xrLabel40.Font = new Font("Segoe UI", 8.25F);
            xrLabel40.LocationFloat = new DevExpress.Utils.PointFloat(181.3755F, 376.2505F);
            xrLabel40.Name = "xrLabel40";
            xrLabel40.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel40.SizeF = new SizeF(318.6245F, 42F);
            xrLabel40.StylePriority.UseFont = false;
            xrLabel40.StylePriority.UseTextAlignment = false;
            xrLabel40.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel39
            // 
            xrLabel39.Dpi = 254F;
            xrLabel39.Font = new Font("Segoe UI Semibold", 8.25F);
            xrLabel39.LocationFloat = new DevExpress.Utils.PointFloat(0F, 376.2506F);
            xrLabel39.Name = "xrLabel39";
            xrLabel39.Padding = new DevExpress.XtraPrinting.PaddingInfo(10, 5, 0, 0, 254F);
            xrLabel39.SizeF = new SizeF(181.3755F, 42F);
            xrLabel39.StylePriority.UseFont = false;
            xrLabel39.StylePriority.UsePadding = false;
            xrLabel39.StylePriority.UseTextAlignment = false;
            xrLabel39.Text = "Cliente:";
            xrLabel39.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel38
            // 
            xrLabel38.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Operador") });
            xrLabel38.Dpi = 254F;
            xrLabel38.Font = new Font("Segoe UI", 8.25F);
            xrLabel38.LocationFloat = new DevExpress.Utils.PointFloat(181.3754F, 334.2506F);
            xrLabel38.Name = "xrLabel38";
            xrLabel38.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel38.SizeF = new SizeF(318.6246F, 42F);
            xrLabel38.StylePriority.UseFont = false;
            xrLabel38.StylePriority.UseTextAlignment = false;
            xrLabel38.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel33
            // 
            xrLabel33.Dpi = 254F;
            xrLabel33.Font = new Font("Segoe UI Semibold", 8.25F);
            xrLabel33.LocationFloat = new DevExpress.Utils.PointFloat(0F, 334.2506F);
            xrLabel33.Name = "xrLabel33";
            xrLabel33.Padding = new DevExpress.XtraPrinting.PaddingInfo(10, 5, 0, 0, 254F);
            xrLabel33.SizeF = new SizeF(181.3743F, 42F);
            xrLabel33.StylePriority.UseFont = false;
            xrLabel33.StylePriority.UsePadding = false;
            xrLabel33.StylePriority.UseTextAlignment = false;
            xrLabel33.Text = "Operador:";
            xrLabel33.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel30
            // 
            xrLabel30.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "DataInicioEmissao", "{0:dd/MM/yyyy}") });
            xrLabel30.Dpi = 254F;
            xrLabel30.Font = new Font("Segoe UI", 8.25F);
            xrLabel30.LocationFloat = new DevExpress.Utils.PointFloat(181.3754F, 292.2506F);
            xrLabel30.Name = "xrLabel30";
            xrLabel30.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel30.SizeF = new SizeF(318.6246F, 42F);
            xrLabel30.StylePriority.UseFont = false;
            xrLabel30.StylePriority.UseTextAlignment = false;
            xrLabel30.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel29
            // 
            xrLabel29.Dpi = 254F;
            xrLabel29.Font = new Font("Segoe UI Semibold", 8.25F);
            xrLabel29.LocationFloat = new DevExpress.Utils.PointFloat(0F, 292.2506F);
            xrLabel29.Name = "xrLabel29";
            xrLabel29.Padding = new DevExpress.XtraPrinting.PaddingInfo(10, 5, 0, 0, 254F);
            xrLabel29.SizeF = new SizeF(181.3754F, 42F);
            xrLabel29.StylePriority.UseFont = false;
            xrLabel29.StylePriority.UsePadding = false;
            xrLabel29.StylePriority.UseTextAlignment = false;
            xrLabel29.Text = "Emissão:";
            xrLabel29.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // juro
            // 
            juro.Condition = "[Juro] <= 0";
            juro.Formatting.Visible = DevExpress.Utils.DefaultBoolean.False;
            juro.Name = "juro";
            // 
            // multa
            // 
            multa.Condition = "[Multa] <= 0";
            multa.Formatting.Visible = DevExpress.Utils.DefaultBoolean.False;
            multa.Name = "multa";
            // 
            // TopMargin
            // 
            TopMargin.Dpi = 254F;
            TopMargin.HeightF = 0F;
            TopMargin.Name = "TopMargin";
            TopMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            TopMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // BottomMargin
            // 
            BottomMargin.Dpi = 254F;
            BottomMargin.HeightF = 89F;
            BottomMargin.Name = "BottomMargin";
            BottomMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            BottomMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // DetailReport
            // 
            DetailReport.Bands.AddRange(new Band[] { Detail1 });
            DetailReport.DataMember = "CarneItens";
            DetailReport.DataSource = bindingSource1;
            DetailReport.Dpi = 254F;
            DetailReport.Level = 0;
            DetailReport.Name = "DetailReport";
            // 
            // Detail1
            // 
            Detail1.Controls.AddRange(new XRControl[] { xrLabel6, xrLabel9, xrLabel8, xrLabel17, xrLabel19, xrLabel31, xrLabel32, xrBarCode1, xrLine1, xrRichText1 });
            Detail1.Dpi = 254F;
            Detail1.Font = new Font("Segoe UI", 9.75F);
            Detail1.HeightF = 264.5833F;
            Detail1.Name = "Detail1";
            Detail1.StylePriority.UseFont = false;
            // 
            // xrLabel6
            // 
            xrLabel6.Dpi = 254F;
            xrLabel6.Font = new Font("Segoe UI Semibold", 8F);
            xrLabel6.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrLabel6.Name = "xrLabel6";
            xrLabel6.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel6.SizeF = new SizeF(185.671F, 44F);
            xrLabel6.StylePriority.UseFont = false;
            xrLabel6.StylePriority.UseTextAlignment = false;
            xrLabel6.Text = "Documento";
            xrLabel6.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel9
            // 
            xrLabel9.Dpi = 254F;
            xrLabel9.Font = new Font("Segoe UI Semibold", 8F);
            xrLabel9.LocationFloat = new DevExpress.Utils.PointFloat(351.8333F, 8.010864E-05F);
            xrLabel9.Name = "xrLabel9";
            xrLabel9.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 14, 0, 0, 254F);
            xrLabel9.SizeF = new SizeF(148.1667F, 44F);
            xrLabel9.StylePriority.UseFont = false;
            xrLabel9.StylePriority.UsePadding = false;
            xrLabel9.StylePriority.UseTextAlignment = false;
            xrLabel9.Text = "Valor";
            xrLabel9.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // xrLabel8
            // 
            xrLabel8.Dpi = 254F;
            xrLabel8.Font = new Font("Segoe UI Semibold", 8F);
            xrLabel8.LocationFloat = new DevExpress.Utils.PointFloat(185.671F, 6.29425E-05F);
            xrLabel8.Name = "xrLabel8";
            xrLabel8.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel8.SizeF = new SizeF(166.16F, 44F);
            xrLabel8.StylePriority.UseFont = false;
            xrLabel8.StylePriority.UseTextAlignment = false;
            xrLabel8.Text = "Vencimento";
            xrLabel8.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLabel17
            // 
            xrLabel17.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "CarneItens.Vencimento", "{0:dd/MM/yyyy}") });
            xrLabel17.Dpi = 254F;
            xrLabel17.Font = new Font("Segoe UI", 8F);
            xrLabel17.LocationFloat = new DevExpress.Utils.PointFloat(185.671F, 44.00006F);
            xrLabel17.Name = "xrLabel17";
            xrLabel17.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel17.SizeF = new SizeF(166.1623F, 44F);
            xrLabel17.StylePriority.UseFont = false;
            xrLabel17.StylePriority.UseTextAlignment = false;
            xrLabel17.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // xrLabel19
            // 
            xrLabel19.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "CarneItens.ValorParcela", "{0:#,0.00}") });
            xrLabel19.Dpi = 254F;
            xrLabel19.Font = new Font("Segoe UI", 8F);
            xrLabel19.LocationFloat = new DevExpress.Utils.PointFloat(351.8333F, 44.00006F);
            xrLabel19.Name = "xrLabel19";
            xrLabel19.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 14, 0, 0, 254F);
            xrLabel19.SizeF = new SizeF(148.1667F, 44F);
            xrLabel19.StylePriority.UseFont = false;
            xrLabel19.StylePriority.UsePadding = false;
            xrLabel19.StylePriority.UseTextAlignment = false;
            xrLabel19.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel31
            // 
            xrLabel31.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "CarneItens.Referencia") });
            xrLabel31.Dpi = 254F;
            xrLabel31.Font = new Font("Segoe UI", 8F);
            xrLabel31.LocationFloat = new DevExpress.Utils.PointFloat(169.3333F, 95.00009F);
            xrLabel31.Name = "xrLabel31";
            xrLabel31.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 16, 0, 0, 254F);
            xrLabel31.SizeF = new SizeF(330.6667F, 37.83676F);
            xrLabel31.StylePriority.UseFont = false;
            xrLabel31.StylePriority.UsePadding = false;
            xrLabel31.StylePriority.UseTextAlignment = false;
            xrLabel31.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel32
            // 
            xrLabel32.Dpi = 254F;
            xrLabel32.Font = new Font("Segoe UI Semibold", 8F);
            xrLabel32.LocationFloat = new DevExpress.Utils.PointFloat(0F, 95.00006F);
            xrLabel32.Name = "xrLabel32";
            xrLabel32.Padding = new DevExpress.XtraPrinting.PaddingInfo(11, 5, 0, 0, 254F);
            xrLabel32.SizeF = new SizeF(169.3333F, 37.83679F);
            xrLabel32.StylePriority.UseFont = false;
            xrLabel32.StylePriority.UsePadding = false;
            xrLabel32.StylePriority.UseTextAlignment = false;
            xrLabel32.Text = "Referência:";
            xrLabel32.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrBarCode1
            // 
            xrBarCode1.Alignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            xrBarCode1.AutoModule = true;
            xrBarCode1.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "CarneItens.Referencia") });
            xrBarCode1.Dpi = 254F;
            xrBarCode1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 132.8369F);
            xrBarCode1.LockedInUserDesigner = true;
            xrBarCode1.Module = 1.2F;
            xrBarCode1.Name = "xrBarCode1";
            xrBarCode1.Padding = new DevExpress.XtraPrinting.PaddingInfo(25, 25, 0, 0, 254F);
            xrBarCode1.ShowText = false;
            xrBarCode1.SizeF = new SizeF(500F, 66.14587F);
            xrBarCode1.StylePriority.UsePadding = false;
            itF14Generator1.WideNarrowRatio = 3F;
            xrBarCode1.Symbology = itF14Generator1;
            // 
            // xrLine1
            // 
            xrLine1.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dash;
            xrLine1.Dpi = 254F;
            xrLine1.LineStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            xrLine1.LineWidth = 3;
            xrLine1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 211.3749F);
            xrLine1.Name = "xrLine1";
            xrLine1.SizeF = new SizeF(500F, 5.291672F);
            xrLine1.StylePriority.UseBorderDashStyle = false;
            // 
            // xrRichText1
            // 
            xrRichText1.Dpi = 254F;
            xrRichText1.Font = new Font("Segoe UI", 9.75F);
            xrRichText1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 44.00005F);
            xrRichText1.Name = "xrRichText1";
            xrRichText1.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrRichText1.SerializableRtfString = resources.GetString("xrRichText1.SerializableRtfString");
            xrRichText1.SizeF = new SizeF(185.6709F, 44F);
            xrRichText1.StylePriority.UsePadding = false;
            // 
            // bindingSource1
            // 
            bindingSource1.DataSource = typeof(IDadosRelatorioCarne40Colunas);
            // 
            // parcela
            // 
            parcela.DataMember = "CarneItens";
            parcela.Expression = "Concat([Ordem], '/', [].Max([Ordem]))";
            parcela.Name = "parcela";
            // 
            // Total
            // 
            Total.Expression = "[CarneItens][].Sum([ValorParcela])";
            Total.Name = "Total";
            // 
            // QuantidadeParcelas
            // 
            QuantidadeParcelas.Expression = "[CarneItens].Count()";
            QuantidadeParcelas.Name = "QuantidadeParcelas";
            // 
            // ParcelamentoViaCliente56Mm57Mm58Mm
            // 
            Bands.AddRange(new Band[] { Detail, TopMargin, BottomMargin, DetailReport });
            CalculatedFields.AddRange(new CalculatedField[] { parcela, Total, QuantidadeParcelas });
            DataSource = bindingSource1;
            Dpi = 254F;
            Font = new Font("Times New Roman", 9.75F, System.Drawing.FontStyle.Bold);
            FormattingRuleSheet.AddRange(new FormattingRule[] { multa, juro });
            Margins = new System.Drawing.Printing.Margins(7, 0, 0, 89);
            PageHeight = 2969;
            PageWidth = 570;
            PaperKind = System.Drawing.Printing.PaperKind.Custom;
            ReportUnit = ReportUnit.TenthsOfAMillimeter;
            RollPaper = true;
            Version = "15.2";
            ((ISupportInitialize)xrRichText1).EndInit();
            ((ISupportInitialize)bindingSource1).EndInit();
            ((ISupportInitialize)this).EndInit();
        }
    }
}
