/*
 * Builds an A4 receipt of a person's available service credits with the DevExpress reporting
 * engine. The constructor keeps the credit rows and the person name, and InitializeComponent lays
 * out the page: a group header with company, CNPJ, person and column titles; one detail row per
 * credit showing service, unit, quantity and price; and a footer with a report-wide price total
 * and the print time. Processar must run before the report is shown, because it fills the header
 * and footer text and binds the actual rows.
 */
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using Otus.Infraestrutura.Models;

namespace Otus.Modulo.Pessoas.Reports
{
    public class ComprovanteCreditoServico : XtraReport, IRelatorio
    {
        /// <summary>
        /// Rows that Processar binds as the data source, each becoming one detail line.
        /// </summary>
        private readonly IEnumerable<CreditoServicoDto> _dtos;
        private readonly string _nomePessoa;

        private System.ComponentModel.IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private XRLabel xrLabel1;
        private BindingSource bindingSource1;
        private XRLabel Empresa;
        private XRLabel CNPJ;
        private XRPanel xrPanel1;
        private XRLabel nomePessoa;
        private XRLabel xrLabel2;
        private XRLabel xrLabel54;
        private XRLabel xrLabel3;
        private XRLabel xrLabel32;
        private ReportFooterBand ReportFooter;
        private XRLabel lblDataImpressao;
        private XRLabel xrLabel5;
        private XRLabel xrLabel7;
        private XRLabel xrLabel6;
        private GroupHeaderBand GroupHeader2;
        private XRLabel xrLabel8;
        private XRLabel xrLabel10;
        private XRLabel xrLabel9;
        private XRLabel xrLabel4;

        public ComprovanteCreditoServico(IEnumerable<CreditoServicoDto> dtos, string nomePessoa)
        {
            _dtos = dtos;
            _nomePessoa = nomePessoa;

            InitializeComponent();
        }

        public int Id { get; set; }
        public string Descricao => "Comprovante crédito disponível em serviços (A4)";
        public IParametros Parametros { get; set; }
        public bool ExibirNoModuloRelatorios => false;

        public XtraReport Processar()
        {
            Empresa.Text = DadosSistema.EmpresaLogada.Nome;
            CNPJ.Text = DadosSistema.EmpresaLogada.CpfCnpjFormatado;
            // Taken when Processar runs, not when the report object is built.
            lblDataImpressao.Text = HelperDate.FormatarData(System.DateTime.Now, FormatoData.DiaMesAnoHora);
            nomePessoa.Text = _nomePessoa;

            // Replaces bindingSource1, which only supplied the CreditoServicoDto schema at design
            // time.
            DataSource = _dtos;

            return this;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Units are tenths of a millimetre, so columns start at 0, 924.81, 1120.60 and 1607.54 and
        /// end at 1900, the 2100 page width minus the 100 margin on each side.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            XRSummary xrSummary1 = new XRSummary();
            Detail = new DetailBand();
            xrLabel32 = new XRLabel();
            xrLabel3 = new XRLabel();
            xrLabel7 = new XRLabel();
            xrPanel1 = new XRPanel();
            nomePessoa = new XRLabel();
            Empresa = new XRLabel();
            CNPJ = new XRLabel();
            xrLabel1 = new XRLabel();
            TopMargin = new TopMarginBand();
            BottomMargin = new BottomMarginBand();
            bindingSource1 = new BindingSource(components);
            xrLabel6 = new XRLabel();
            xrLabel2 = new XRLabel();
            xrLabel54 = new XRLabel();
            ReportFooter = new ReportFooterBand();
            lblDataImpressao = new XRLabel();
            xrLabel5 = new XRLabel();
            GroupHeader2 = new GroupHeaderBand();
            xrLabel4 = new XRLabel();
            xrLabel8 = new XRLabel();
            xrLabel9 = new XRLabel();
            xrLabel10 = new XRLabel();
            ((System.ComponentModel.ISupportInitialize)bindingSource1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this).BeginInit();
            // 
            // Detail
            // 
            Detail.Controls.AddRange(new XRControl[] { xrLabel8, xrLabel32, xrLabel3, xrLabel7 });
            Detail.Dpi = 254F;
            Detail.Font = new Font("Segoe UI", 10F, FontStyle.Regular, GraphicsUnit.Point, 0);
            Detail.HeightF = 43F;
            Detail.Name = "Detail";
            Detail.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            Detail.StylePriority.UseFont = false;
            Detail.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrLabel32
            // 
            xrLabel32.Borders = BorderSide.Left | BorderSide.Bottom;
            xrLabel32.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Servico.ProdutoServico.Descricao") });
            xrLabel32.Dpi = 254F;
            xrLabel32.Font = new Font("Segoe UI", 9F);
            xrLabel32.LocationFloat = new PointFloat(0F, 0F);
            xrLabel32.Name = "xrLabel32";
            xrLabel32.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel32.SizeF = new SizeF(924.8113F, 43F);
            xrLabel32.StylePriority.UseBorders = false;
            xrLabel32.StylePriority.UseFont = false;
            xrLabel32.StylePriority.UseTextAlignment = false;
            xrLabel32.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabel3
            // 
            xrLabel3.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            xrLabel3.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "QuantidadeCredito") });
            xrLabel3.Dpi = 254F;
            xrLabel3.Font = new Font("Segoe UI", 9F);
            xrLabel3.LocationFloat = new PointFloat(1120.604F, 0F);
            xrLabel3.Name = "xrLabel3";
            xrLabel3.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel3.SizeF = new SizeF(486.9376F, 43F);
            xrLabel3.StylePriority.UseBorders = false;
            xrLabel3.StylePriority.UseFont = false;
            xrLabel3.StylePriority.UseTextAlignment = false;
            xrLabel3.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabel7
            // 
            xrLabel7.Borders = BorderSide.Left | BorderSide.Bottom;
            xrLabel7.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Servico.ProdutoServico.UnidadeMedida.Sigla", "{0:n2}") });
            xrLabel7.Dpi = 254F;
            xrLabel7.Font = new Font("Segoe UI", 9F);
            xrLabel7.LocationFloat = new PointFloat(924.8113F, 0F);
            xrLabel7.Name = "xrLabel7";
            xrLabel7.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel7.SizeF = new SizeF(195.792F, 43F);
            xrLabel7.StylePriority.UseBorders = false;
            xrLabel7.StylePriority.UseFont = false;
            xrLabel7.StylePriority.UseTextAlignment = false;
            xrLabel7.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrPanel1
            // 
            xrPanel1.Borders = BorderSide.All;
            xrPanel1.Controls.AddRange(new XRControl[] { nomePessoa, Empresa, CNPJ, xrLabel1 });
            xrPanel1.Dpi = 254F;
            xrPanel1.LocationFloat = new PointFloat(0F, 0F);
            xrPanel1.Name = "xrPanel1";
            xrPanel1.SizeF = new SizeF(1900F, 370.4167F);
            xrPanel1.StylePriority.UseBorders = false;
            // 
            // nomePessoa
            // 
            nomePessoa.Borders = BorderSide.None;
            nomePessoa.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "NomeDocumentoToText") });
            nomePessoa.Dpi = 254F;
            nomePessoa.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            nomePessoa.LocationFloat = new PointFloat(7.999996F, 186.2434F);
            nomePessoa.Name = "nomePessoa";
            nomePessoa.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            nomePessoa.SizeF = new SizeF(1889F, 69.00327F);
            nomePessoa.StylePriority.UseBorders = false;
            nomePessoa.StylePriority.UseFont = false;
            nomePessoa.StylePriority.UseTextAlignment = false;
            nomePessoa.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // Empresa
            // 
            Empresa.Borders = BorderSide.None;
            Empresa.Dpi = 254F;
            Empresa.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            Empresa.LocationFloat = new PointFloat(5F, 29.10417F);
            Empresa.Name = "Empresa";
            Empresa.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            Empresa.SizeF = new SizeF(1891F, 58.42F);
            Empresa.StylePriority.UseBorders = false;
            Empresa.StylePriority.UseFont = false;
            Empresa.Text = "Empresa";
            // 
            // CNPJ
            // 
            CNPJ.Borders = BorderSide.None;
            CNPJ.Dpi = 254F;
            CNPJ.Font = new Font("Segoe UI", 10F, FontStyle.Regular, GraphicsUnit.Point, 0);
            CNPJ.LocationFloat = new PointFloat(4F, 87.52417F);
            CNPJ.Name = "CNPJ";
            CNPJ.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            CNPJ.SizeF = new SizeF(1893F, 58.41998F);
            CNPJ.StylePriority.UseBorders = false;
            CNPJ.StylePriority.UseFont = false;
            CNPJ.Text = "CNPJ";
            // 
            // xrLabel1
            // 
            xrLabel1.Borders = BorderSide.None;
            xrLabel1.Dpi = 254F;
            xrLabel1.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrLabel1.LocationFloat = new PointFloat(8F, 270.2466F);
            xrLabel1.Name = "xrLabel1";
            xrLabel1.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel1.SizeF = new SizeF(1889F, 58.42F);
            xrLabel1.StylePriority.UseBorders = false;
            xrLabel1.StylePriority.UseFont = false;
            xrLabel1.StylePriority.UseTextAlignment = false;
            xrLabel1.Text = "Crédito disponível em serviços";
            xrLabel1.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // TopMargin
            // 
            TopMargin.Dpi = 254F;
            TopMargin.HeightF = 50F;
            TopMargin.Name = "TopMargin";
            TopMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            TopMargin.TextAlignment = TextAlignment.TopLeft;
            // 
            // BottomMargin
            // 
            BottomMargin.Dpi = 254F;
            BottomMargin.HeightF = 50.27083F;
            BottomMargin.Name = "BottomMargin";
            BottomMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            BottomMargin.TextAlignment = TextAlignment.TopLeft;
            // 
            // bindingSource1
            // 
            bindingSource1.DataSource = typeof(CreditoServicoDto);
            // 
            // xrLabel6
            // 
            xrLabel6.BackColor = Color.LightGray;
            xrLabel6.Borders = BorderSide.Left | BorderSide.Bottom;
            xrLabel6.Dpi = 254F;
            xrLabel6.Font = new Font("Segoe UI", 8F, FontStyle.Bold);
            xrLabel6.LocationFloat = new PointFloat(924.8113F, 370.4167F);
            xrLabel6.Name = "xrLabel6";
            xrLabel6.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel6.SizeF = new SizeF(195.792F, 50F);
            xrLabel6.StylePriority.UseBackColor = false;
            xrLabel6.StylePriority.UseBorders = false;
            xrLabel6.StylePriority.UseFont = false;
            xrLabel6.StylePriority.UseTextAlignment = false;
            xrLabel6.Text = "Und";
            xrLabel6.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabel2
            // 
            xrLabel2.BackColor = Color.LightGray;
            xrLabel2.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            xrLabel2.Dpi = 254F;
            xrLabel2.Font = new Font("Segoe UI", 8F, FontStyle.Bold);
            xrLabel2.LocationFloat = new PointFloat(1120.603F, 370.4167F);
            xrLabel2.Name = "xrLabel2";
            xrLabel2.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel2.SizeF = new SizeF(486.9377F, 50F);
            xrLabel2.StylePriority.UseBackColor = false;
            xrLabel2.StylePriority.UseBorders = false;
            xrLabel2.StylePriority.UseFont = false;
            xrLabel2.StylePriority.UseTextAlignment = false;
            xrLabel2.Text = "Quantidade de crédito";
            xrLabel2.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabel54
            // 
            xrLabel54.BackColor = Color.LightGray;
            xrLabel54.Borders = BorderSide.Left | BorderSide.Bottom;
            xrLabel54.Dpi = 254F;
            xrLabel54.Font = new Font("Segoe UI", 8F, FontStyle.Bold);
            xrLabel54.LocationFloat = new PointFloat(0F, 370.4167F);
            xrLabel54.Name = "xrLabel54";
            xrLabel54.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel54.SizeF = new SizeF(924.8113F, 50F);
            xrLabel54.StylePriority.UseBackColor = false;
            xrLabel54.StylePriority.UseBorders = false;
            xrLabel54.StylePriority.UseFont = false;
            xrLabel54.StylePriority.UseTextAlignment = false;
            xrLabel54.Text = "Serviço";
            xrLabel54.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // ReportFooter
            // 
            ReportFooter.Controls.AddRange(new XRControl[] { xrLabel10, xrLabel9, lblDataImpressao, xrLabel5 });
            ReportFooter.Dpi = 254F;
            ReportFooter.HeightF = 234.5032F;
            ReportFooter.Name = "ReportFooter";
            // 
            // lblDataImpressao
            // 
            lblDataImpressao.Borders = BorderSide.Right | BorderSide.Bottom;
            lblDataImpressao.Dpi = 254F;
            lblDataImpressao.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblDataImpressao.LocationFloat = new PointFloat(1607.541F, 70.25F);
            lblDataImpressao.Name = "lblDataImpressao";
            lblDataImpressao.Padding = new PaddingInfo(5, 21, 0, 0, 254F);
            lblDataImpressao.SizeF = new SizeF(292.4591F, 164.2532F);
            lblDataImpressao.StylePriority.UseBorders = false;
            lblDataImpressao.StylePriority.UseFont = false;
            lblDataImpressao.StylePriority.UsePadding = false;
            lblDataImpressao.StylePriority.UseTextAlignment = false;
            lblDataImpressao.Text = "lblDataImpressao";
            lblDataImpressao.TextAlignment = TextAlignment.BottomRight;
            // 
            // xrLabel5
            // 
            xrLabel5.Borders = BorderSide.Left | BorderSide.Bottom;
            xrLabel5.Dpi = 254F;
            xrLabel5.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrLabel5.LocationFloat = new PointFloat(0F, 70.25F);
            xrLabel5.Name = "xrLabel5";
            xrLabel5.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel5.SizeF = new SizeF(1607.541F, 164.2532F);
            xrLabel5.StylePriority.UseBorders = false;
            xrLabel5.StylePriority.UseFont = false;
            xrLabel5.StylePriority.UseTextAlignment = false;
            xrLabel5.Text = "Data de impressão:";
            xrLabel5.TextAlignment = TextAlignment.BottomRight;
            // 
            // GroupHeader2
            // 
            GroupHeader2.Controls.AddRange(new XRControl[] { xrLabel4, xrPanel1, xrLabel54, xrLabel2, xrLabel6 });
            GroupHeader2.Dpi = 254F;
            GroupHeader2.HeightF = 420.4167F;
            GroupHeader2.Name = "GroupHeader2";
            // 
            // xrLabel4
            // 
            xrLabel4.BackColor = Color.LightGray;
            xrLabel4.Borders = BorderSide.Right | BorderSide.Bottom;
            xrLabel4.Dpi = 254F;
            xrLabel4.Font = new Font("Segoe UI", 8F, FontStyle.Bold);
            xrLabel4.LocationFloat = new PointFloat(1607.541F, 370.4167F);
            xrLabel4.Name = "xrLabel4";
            xrLabel4.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel4.SizeF = new SizeF(292.4591F, 50F);
            xrLabel4.StylePriority.UseBackColor = false;
            xrLabel4.StylePriority.UseBorders = false;
            xrLabel4.StylePriority.UseFont = false;
            xrLabel4.StylePriority.UseTextAlignment = false;
            xrLabel4.Text = "Preço";
            xrLabel4.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabel8
            // 
            xrLabel8.Borders = BorderSide.Right | BorderSide.Bottom;
            xrLabel8.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Preco", "{0:n2}") });
            xrLabel8.Dpi = 254F;
            xrLabel8.Font = new Font("Segoe UI", 9F);
            xrLabel8.LocationFloat = new PointFloat(1607.541F, 0F);
            xrLabel8.Name = "xrLabel8";
            xrLabel8.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel8.SizeF = new SizeF(292.4591F, 43F);
            xrLabel8.StylePriority.UseBorders = false;
            xrLabel8.StylePriority.UseFont = false;
            xrLabel8.StylePriority.UseTextAlignment = false;
            xrLabel8.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabel9
            // 
            xrLabel9.Borders = BorderSide.Left;
            xrLabel9.Dpi = 254F;
            xrLabel9.Font = new Font("Segoe UI", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            xrLabel9.LocationFloat = new PointFloat(0F, 0F);
            xrLabel9.Name = "xrLabel9";
            xrLabel9.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel9.SizeF = new SizeF(1607.541F, 70.25F);
            xrLabel9.StylePriority.UseBorders = false;
            xrLabel9.StylePriority.UseFont = false;
            xrLabel9.StylePriority.UseTextAlignment = false;
            xrLabel9.Text = "Total:";
            xrLabel9.TextAlignment = TextAlignment.BottomRight;
            // 
            // xrLabel10
            // 
            xrLabel10.Borders = BorderSide.Right;
            xrLabel10.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Preco") });
            xrLabel10.Dpi = 254F;
            xrLabel10.Font = new Font("Segoe UI", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            xrLabel10.LocationFloat = new PointFloat(1607.541F, 0F);
            xrLabel10.Name = "xrLabel10";
            xrLabel10.Padding = new PaddingInfo(5, 21, 0, 0, 254F);
            xrLabel10.SizeF = new SizeF(292.4591F, 70.24999F);
            xrLabel10.StylePriority.UseBorders = false;
            xrLabel10.StylePriority.UseFont = false;
            xrLabel10.StylePriority.UsePadding = false;
            xrLabel10.StylePriority.UseTextAlignment = false;
            xrSummary1.FormatString = "{0:n2}";
            xrSummary1.Running = SummaryRunning.Report;
            xrLabel10.Summary = xrSummary1;
            xrLabel10.TextAlignment = TextAlignment.BottomCenter;
            // 
            // ComprovanteCreditoServico
            // 
            Bands.AddRange(new Band[] { Detail, TopMargin, BottomMargin, ReportFooter, GroupHeader2 });
            DataSource = bindingSource1;
            Dpi = 254F;
            Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            Margins = new Margins(100, 100, 50, 50);
            PageHeight = 2970;
            PageWidth = 2100;
            PaperKind = PaperKind.A4;
            ReportUnit = ReportUnit.TenthsOfAMillimeter;
            Version = "15.2";
            ((System.ComponentModel.ISupportInitialize)bindingSource1).EndInit();
            ((System.ComponentModel.ISupportInitialize)this).EndInit();
        }
    }
}
