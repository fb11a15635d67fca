/*
 * Builds a DevExpress report that prints one product's technical sheet. It shows a company header,
 * cost and price totals and the total production time, then for each production step its raw
 * materials with group totals and its collaborators. Processar fills the header from the logged-in
 * company, binds the report to a one-item list holding the constructor's DTO, and renders the
 * document. ObterRelatorio runs Processar through Task.Factory.StartNew. While rendering,
 * lblQuantidade_BeforePrint rewrites a material's quantity as hours:minutes when its
 * MostrarQuantidadeEmHora flag is set.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.Industrias;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels.Tipos;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Otus.Modulo.ProdutosServicos.Reports
{
    public class ProdutoProduzidoFichaTecnica : XtraReport, IViewModelItemImprimirRelatorio, IViewModelImprimir
    {
        /// <summary>
        /// The single record the report prints. Processar dereferences ProdutoEmpresa.FichaTecnica
        /// on it without a null check.
        /// </summary>
        private readonly ProdutoServicoEmpresaDto _dto;

        private IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private BindingSource bindingSource1;
        private DetailReportBand DetailReport;
        private DetailBand Detail1;
        private XRLabel xrLabel2;
        private DetailReportBand DetailReport1;
        private DetailBand Detail2;
        private XRLabel xrLabel3;
        private XRLabel xrLabel8;
        private XRLabel xrLabel7;
        private XRLabel xrLabel6;
        private XRLabel lblQuantidade;
        private XRLabel xrLabel4;
        private GroupHeaderBand GroupHeader1;
        private XRLabel xrLabel14;
        private XRLabel xrLabel13;
        private XRLabel xrLabel12;
        private XRLabel xrLabel11;
        private XRLabel xrLabel10;
        private XRLabel xrLabel9;
        private XRLabel xrLabel17;
        private GroupFooterBand GroupFooter1;
        private XRLabel xrLabel15;
        private CalculatedField tempo;
        private XRLabel xrLabel28;
        private XRLabel xrLabel27;
        private XRLabel xrLabel26;
        private XRLabel xrLabel25;
        private XRLabel xrLabel23;
        private XRLabel xrLabel22;
        private XRLabel xrLabel21;
        private XRLabel xrLabel20;
        private FormattingRule formattingRule1;
        private XRLabel xrLabel24;
        private XRLabel xrLabel19;
        private XRLabel lblTempo;
        private XRLabel xrLabel16;
        private XRLabel xrLabel18;
        private XRLabel xrLabel1;
        private CalculatedField toTextAllCaps;
        private XRLabel xrLabel29;
        private DetailReportBand DetailReport2;
        private DetailBand Detail3;
        private XRLabel xrLabel31;
        private GroupHeaderBand GroupHeader2;
        private XRLabel xrLabel30;
        private SubBand SubBand1;
        private XRLabel xrLabel32;
        private PageHeaderBand PageHeader;
        private XRLabel SubTitulo;
        private XRLabel Titulo;
        private XRLabel Fantasia;
        private XRLabel CNPJ;
        private XRLabel Empresa;
        private PageFooterBand PageFooter;
        private XRPageInfo xrPageInfo1;
        private XRLabel xrLabel45;
        private XRLabel DataEmissao;
        /// <summary>
        /// Hidden label bound to MostrarQuantidadeEmHora, used as the per-row flag in
        /// lblQuantidade_BeforePrint.
        /// </summary>
        private XRLabel lblIsHora;
        private CalculatedField calculatedField1;

        /// <summary>
        /// Starts empty; nothing in this class adds to it.
        /// </summary>
        public IList<TipoViewModelBase> Parametros { get; protected set; } = new List<TipoViewModelBase>();

        /// <summary>
        /// Only stores the DTO and builds the layout; nothing is bound or rendered until Processar
        /// runs.
        /// </summary>
        public ProdutoProduzidoFichaTecnica(ProdutoServicoEmpresaDto dto)
        {
            _dto = dto;
            InitializeComponent();
        }

        /// <summary>
        /// Processar also copies this into DisplayName.
        /// </summary>
        public string TituloRelatorio => "Ficha técnica";
        public string SubTituloRelatorio => string.Empty;
        public bool Retrato => true;
        public string DescricaoDetalhada { get; } = "Ficha técnica";

        public async Task<XtraReport> ObterRelatorio() => await Task.Factory.StartNew<ProdutoProduzidoFichaTecnica>(Processar);

        public ProdutoProduzidoFichaTecnica Processar()
        {
            Empresa.Text = DadosSistema.EmpresaLogada.Nome;
            Fantasia.Text = DadosSistema.EmpresaLogada.Fantasia;
            CNPJ.Text = DadosSistema.EmpresaLogada.CpfCnpjFormatado;

            Titulo.Text = TituloRelatorio;
            if (!string.IsNullOrEmpty(TituloRelatorio))
            {
                DisplayName = TituloRelatorio;
            }

            SubTitulo.Text = SubTituloRelatorio;
            DataEmissao.Text = $"Gerado em {DateTime.Now:d' de 'MMMM' de 'yyyy}";

            // lblTempo is not data-bound; it gets its text here from CalculoTempo.
            CalculoTempo calculoTempo = new CalculoTempo(_dto.ProdutoEmpresa.FichaTecnica.TempoProducao);
            lblTempo.Text = calculoTempo.TempoString;

            // Replaces the binding source set at the end of InitializeComponent. With one item,
            // the Detail band prints once, and the nested DataMember paths resolve against this
            // DTO.
            DataSource = new List<ProdutoServicoEmpresaDto>()
            {
                _dto
            };

            ShowPrintMarginsWarning = false;
            // Scales the rendered pages so the content fits one page wide.
            PrintingSystem.Document.AutoFitToPagesWidth = 1;
            // Renders synchronously, so the returned report already holds its pages.
            CreateDocument();
            return this;
        }

        private void lblQuantidade_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            // The bound boolean arrives as text, so it is compared with the string "True". Any
            // other value leaves the plain quantity.
            if (lblIsHora.Text != "True")
                return;

            try
            {
                decimal quant = HelperString.ToDecimal(lblQuantidade.Text, 10, 0);
                int hrs = (int)quant;
                // Example: a quantity of 2.75 gives hrs = 2 and min = round(0.75 × 60) = 45.
                int min = (int)Math.Round(((quant - hrs) * 60), MidpointRounding.AwayFromZero);
                lblQuantidade.Text = $"{HelperString.CopiarTexto(HelperInteger.ToStringLeftZero(hrs, 3), 3)}:{HelperString.CopiarTexto(HelperInteger.ToStringLeftZero(min, 2), 2)}";
            }
            catch { }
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
        /// Units are tenths of a millimetre on A4 portrait. formattingRule1 hides a step's material
        /// header, rows and footer when the step has no materials. calculatedField1 yields 0 for
        /// rows flagged as hours, so xrLabel29's per-group sum counts only the other quantities.
        /// For example, rows of 3 and 2.5 (hours) sum to 3.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            XRSummary xrSummary1 = new XRSummary();
            XRSummary xrSummary2 = new XRSummary();
            XRSummary xrSummary3 = new XRSummary();
            Detail = new DetailBand();
            xrLabel1 = new XRLabel();
            lblTempo = new XRLabel();
            xrLabel16 = new XRLabel();
            xrLabel24 = new XRLabel();
            xrLabel19 = new XRLabel();
            xrLabel28 = new XRLabel();
            xrLabel27 = new XRLabel();
            xrLabel26 = new XRLabel();
            xrLabel25 = new XRLabel();
            xrLabel23 = new XRLabel();
            xrLabel22 = new XRLabel();
            xrLabel21 = new XRLabel();
            xrLabel20 = new XRLabel();
            TopMargin = new TopMarginBand();
            BottomMargin = new BottomMarginBand();
            bindingSource1 = new BindingSource(components);
            DetailReport = new DetailReportBand();
            Detail1 = new DetailBand();
            xrLabel17 = new XRLabel();
            xrLabel2 = new XRLabel();
            DetailReport1 = new DetailReportBand();
            Detail2 = new DetailBand();
            lblIsHora = new XRLabel();
            xrLabel8 = new XRLabel();
            xrLabel7 = new XRLabel();
            xrLabel6 = new XRLabel();
            lblQuantidade = new XRLabel();
            xrLabel4 = new XRLabel();
            xrLabel3 = new XRLabel();
            formattingRule1 = new FormattingRule();
            SubBand1 = new SubBand();
            xrLabel32 = new XRLabel();
            GroupHeader1 = new GroupHeaderBand();
            xrLabel14 = new XRLabel();
            xrLabel13 = new XRLabel();
            xrLabel12 = new XRLabel();
            xrLabel11 = new XRLabel();
            xrLabel10 = new XRLabel();
            xrLabel9 = new XRLabel();
            GroupFooter1 = new GroupFooterBand();
            xrLabel29 = new XRLabel();
            xrLabel18 = new XRLabel();
            xrLabel15 = new XRLabel();
            DetailReport2 = new DetailReportBand();
            Detail3 = new DetailBand();
            xrLabel31 = new XRLabel();
            GroupHeader2 = new GroupHeaderBand();
            xrLabel30 = new XRLabel();
            tempo = new CalculatedField();
            toTextAllCaps = new CalculatedField();
            PageHeader = new PageHeaderBand();
            SubTitulo = new XRLabel();
            Titulo = new XRLabel();
            Fantasia = new XRLabel();
            CNPJ = new XRLabel();
            Empresa = new XRLabel();
            PageFooter = new PageFooterBand();
            xrPageInfo1 = new XRPageInfo();
            xrLabel45 = new XRLabel();
            DataEmissao = new XRLabel();
            calculatedField1 = new CalculatedField();
            ((ISupportInitialize)bindingSource1).BeginInit();
            ((ISupportInitialize)this).BeginInit();
            // 
            // Detail
            // 
            Detail.Controls.AddRange(new XRControl[] {
                xrLabel1,
                lblTempo,
                xrLabel16,
                xrLabel24,
                xrLabel19,
                xrLabel28,
                xrLabel27,
                xrLabel26,
                xrLabel25,
                xrLabel23,
                xrLabel22,
                xrLabel21,
                xrLabel20});
            Detail.Dpi = 254F;
            Detail.Font = new Font("Segoe UI Semibold", 12F);
            Detail.HeightF = 462.1284F;
            Detail.Name = "Detail";
            Detail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            Detail.StylePriority.UseFont = false;
            Detail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrLabel1
            // 
            xrLabel1.BackColor = Color.Gray;
            xrLabel1.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "toTextAllCaps")});
            xrLabel1.Dpi = 254F;
            xrLabel1.Font = new Font("Segoe UI Semibold", 14F);
            xrLabel1.ForeColor = Color.White;
            xrLabel1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrLabel1.Name = "xrLabel1";
            xrLabel1.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel1.SizeF = new SizeF(1900F, 58.42F);
            xrLabel1.StylePriority.UseBackColor = false;
            xrLabel1.StylePriority.UseFont = false;
            xrLabel1.StylePriority.UseForeColor = false;
            xrLabel1.StylePriority.UseTextAlignment = false;
            xrLabel1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // lblTempo
            // 
            lblTempo.BackColor = Color.Transparent;
            lblTempo.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dot;
            lblTempo.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            lblTempo.Dpi = 254F;
            lblTempo.Font = new Font("Segoe UI Semibold", 10F);
            lblTempo.LocationFloat = new DevExpress.Utils.PointFloat(1547.949F, 84.16326F);
            lblTempo.Name = "lblTempo";
            lblTempo.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            lblTempo.SizeF = new SizeF(254F, 58.42F);
            lblTempo.StylePriority.UseBackColor = false;
            lblTempo.StylePriority.UseBorderDashStyle = false;
            lblTempo.StylePriority.UseBorders = false;
            lblTempo.StylePriority.UseFont = false;
            lblTempo.StylePriority.UseTextAlignment = false;
            lblTempo.Text = "xrLabel20";
            lblTempo.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // xrLabel16
            // 
            xrLabel16.BackColor = Color.Transparent;
            xrLabel16.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dot;
            xrLabel16.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel16.Dpi = 254F;
            xrLabel16.Font = new Font("Segoe UI", 10F);
            xrLabel16.LocationFloat = new DevExpress.Utils.PointFloat(100.2304F, 84.16326F);
            xrLabel16.Multiline = true;
            xrLabel16.Name = "xrLabel16";
            xrLabel16.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel16.SizeF = new SizeF(1447.719F, 58.42001F);
            xrLabel16.StylePriority.UseBackColor = false;
            xrLabel16.StylePriority.UseBorderDashStyle = false;
            xrLabel16.StylePriority.UseBorders = false;
            xrLabel16.StylePriority.UseFont = false;
            xrLabel16.StylePriority.UseTextAlignment = false;
            xrLabel16.Text = "Tempo de produção para a quantidade prevista";
            xrLabel16.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel24
            // 
            xrLabel24.BackColor = Color.Gray;
            xrLabel24.Borders = DevExpress.XtraPrinting.BorderSide.None;
            xrLabel24.Dpi = 254F;
            xrLabel24.ForeColor = Color.White;
            xrLabel24.LocationFloat = new DevExpress.Utils.PointFloat(1346.729F, 403.7084F);
            xrLabel24.Name = "xrLabel24";
            xrLabel24.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel24.SizeF = new SizeF(553.2709F, 58.41995F);
            xrLabel24.StylePriority.UseBackColor = false;
            xrLabel24.StylePriority.UseBorders = false;
            xrLabel24.StylePriority.UseForeColor = false;
            xrLabel24.StylePriority.UseTextAlignment = false;
            xrLabel24.Text = "Tempo estimado da etapa";
            xrLabel24.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // xrLabel19
            // 
            xrLabel19.BackColor = Color.Gray;
            xrLabel19.Borders = DevExpress.XtraPrinting.BorderSide.None;
            xrLabel19.Dpi = 254F;
            xrLabel19.ForeColor = Color.White;
            xrLabel19.LocationFloat = new DevExpress.Utils.PointFloat(0F, 403.7084F);
            xrLabel19.Name = "xrLabel19";
            xrLabel19.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel19.SizeF = new SizeF(1346.729F, 58.41995F);
            xrLabel19.StylePriority.UseBackColor = false;
            xrLabel19.StylePriority.UseBorders = false;
            xrLabel19.StylePriority.UseForeColor = false;
            xrLabel19.StylePriority.UseTextAlignment = false;
            xrLabel19.Text = "Etapas de produção";
            xrLabel19.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel28
            // 
            xrLabel28.BackColor = Color.Transparent;
            xrLabel28.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dot;
            xrLabel28.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel28.Dpi = 254F;
            xrLabel28.Font = new Font("Segoe UI", 10F);
            xrLabel28.LocationFloat = new DevExpress.Utils.PointFloat(100.2304F, 317.8433F);
            xrLabel28.Name = "xrLabel28";
            xrLabel28.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel28.SizeF = new SizeF(1447.719F, 58.42003F);
            xrLabel28.StylePriority.UseBackColor = false;
            xrLabel28.StylePriority.UseBorderDashStyle = false;
            xrLabel28.StylePriority.UseBorders = false;
            xrLabel28.StylePriority.UseFont = false;
            xrLabel28.StylePriority.UseTextAlignment = false;
            xrLabel28.Text = "Preço venda";
            xrLabel28.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel27
            // 
            xrLabel27.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dot;
            xrLabel27.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel27.Dpi = 254F;
            xrLabel27.Font = new Font("Segoe UI", 10F);
            xrLabel27.LocationFloat = new DevExpress.Utils.PointFloat(100.2304F, 259.4232F);
            xrLabel27.Name = "xrLabel27";
            xrLabel27.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel27.SizeF = new SizeF(1447.719F, 58.42009F);
            xrLabel27.StylePriority.UseBorderDashStyle = false;
            xrLabel27.StylePriority.UseBorders = false;
            xrLabel27.StylePriority.UseFont = false;
            xrLabel27.StylePriority.UseTextAlignment = false;
            xrLabel27.Text = "Outros custos";
            xrLabel27.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel26
            // 
            xrLabel26.BackColor = Color.Transparent;
            xrLabel26.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dot;
            xrLabel26.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel26.Dpi = 254F;
            xrLabel26.Font = new Font("Segoe UI", 10F);
            xrLabel26.LocationFloat = new DevExpress.Utils.PointFloat(100.2304F, 201.0031F);
            xrLabel26.Multiline = true;
            xrLabel26.Name = "xrLabel26";
            xrLabel26.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel26.SizeF = new SizeF(1447.719F, 58.42001F);
            xrLabel26.StylePriority.UseBackColor = false;
            xrLabel26.StylePriority.UseBorderDashStyle = false;
            xrLabel26.StylePriority.UseBorders = false;
            xrLabel26.StylePriority.UseFont = false;
            xrLabel26.StylePriority.UseTextAlignment = false;
            xrLabel26.Text = "Preço custo\r\n";
            xrLabel26.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel25
            // 
            xrLabel25.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dot;
            xrLabel25.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel25.Dpi = 254F;
            xrLabel25.Font = new Font("Segoe UI", 10F);
            xrLabel25.LocationFloat = new DevExpress.Utils.PointFloat(100.2304F, 142.5832F);
            xrLabel25.Multiline = true;
            xrLabel25.Name = "xrLabel25";
            xrLabel25.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel25.SizeF = new SizeF(1447.719F, 58.42001F);
            xrLabel25.StylePriority.UseBorderDashStyle = false;
            xrLabel25.StylePriority.UseBorders = false;
            xrLabel25.StylePriority.UseFont = false;
            xrLabel25.StylePriority.UseTextAlignment = false;
            xrLabel25.Text = "Custo total matérias-primas";
            xrLabel25.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel23
            // 
            xrLabel23.BackColor = Color.Transparent;
            xrLabel23.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dot;
            xrLabel23.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel23.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "Preco.Venda.Valor", "{0:n2}")});
            xrLabel23.Dpi = 254F;
            xrLabel23.Font = new Font("Segoe UI Semibold", 10F);
            xrLabel23.LocationFloat = new DevExpress.Utils.PointFloat(1547.949F, 317.8433F);
            xrLabel23.Name = "xrLabel23";
            xrLabel23.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel23.SizeF = new SizeF(254F, 58.42F);
            xrLabel23.StylePriority.UseBackColor = false;
            xrLabel23.StylePriority.UseBorderDashStyle = false;
            xrLabel23.StylePriority.UseBorders = false;
            xrLabel23.StylePriority.UseFont = false;
            xrLabel23.StylePriority.UseTextAlignment = false;
            xrLabel23.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // xrLabel22
            // 
            xrLabel22.BackColor = Color.Transparent;
            xrLabel22.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dot;
            xrLabel22.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel22.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "Preco.Custo.Valor", "{0:n4}")});
            xrLabel22.Dpi = 254F;
            xrLabel22.Font = new Font("Segoe UI Semibold", 10F);
            xrLabel22.LocationFloat = new DevExpress.Utils.PointFloat(1547.949F, 201.0031F);
            xrLabel22.Name = "xrLabel22";
            xrLabel22.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel22.SizeF = new SizeF(254F, 58.42F);
            xrLabel22.StylePriority.UseBackColor = false;
            xrLabel22.StylePriority.UseBorderDashStyle = false;
            xrLabel22.StylePriority.UseBorders = false;
            xrLabel22.StylePriority.UseFont = false;
            xrLabel22.StylePriority.UseTextAlignment = false;
            xrLabel22.Text = "xrLabel22";
            xrLabel22.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // xrLabel21
            // 
            xrLabel21.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dot;
            xrLabel21.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel21.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "ProdutoEmpresa.FichaTecnica.OutrosCustos", "{0:n2}")});
            xrLabel21.Dpi = 254F;
            xrLabel21.Font = new Font("Segoe UI Semibold", 10F);
            xrLabel21.LocationFloat = new DevExpress.Utils.PointFloat(1547.949F, 259.4232F);
            xrLabel21.Name = "xrLabel21";
            xrLabel21.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel21.SizeF = new SizeF(254F, 58.42F);
            xrLabel21.StylePriority.UseBorderDashStyle = false;
            xrLabel21.StylePriority.UseBorders = false;
            xrLabel21.StylePriority.UseFont = false;
            xrLabel21.StylePriority.UseTextAlignment = false;
            xrLabel21.Text = "xrLabel21";
            xrLabel21.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // xrLabel20
            // 
            xrLabel20.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dot;
            xrLabel20.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel20.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "ProdutoEmpresa.FichaTecnica.ValorCustoMateriaPrima", "{0:n4}")});
            xrLabel20.Dpi = 254F;
            xrLabel20.Font = new Font("Segoe UI Semibold", 10F);
            xrLabel20.LocationFloat = new DevExpress.Utils.PointFloat(1547.949F, 142.5832F);
            xrLabel20.Name = "xrLabel20";
            xrLabel20.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel20.SizeF = new SizeF(254F, 58.42F);
            xrLabel20.StylePriority.UseBorderDashStyle = false;
            xrLabel20.StylePriority.UseBorders = false;
            xrLabel20.StylePriority.UseFont = false;
            xrLabel20.StylePriority.UseTextAlignment = false;
            xrLabel20.Text = "xrLabel20";
            xrLabel20.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // TopMargin
            // 
            TopMargin.Dpi = 254F;
            TopMargin.HeightF = 50F;
            TopMargin.Name = "TopMargin";
            TopMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            TopMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // BottomMargin
            // 
            BottomMargin.Dpi = 254F;
            BottomMargin.HeightF = 120F;
            BottomMargin.Name = "BottomMargin";
            BottomMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            BottomMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // bindingSource1
            // 
            bindingSource1.DataSource = typeof(ProdutoServicoEmpresaDto);
            // 
            // DetailReport
            // 
            DetailReport.Bands.AddRange(new Band[] {
                Detail1,
                DetailReport1,
                DetailReport2});
            DetailReport.DataMember = "ProdutoEmpresa.FichaTecnica.EtapasProducao";
            DetailReport.Dpi = 254F;
            DetailReport.Level = 0;
            DetailReport.Name = "DetailReport";
            // 
            // Detail1
            // 
            Detail1.Controls.AddRange(new XRControl[] {
                xrLabel17,
                xrLabel2});
            Detail1.Dpi = 254F;
            Detail1.Font = new Font("Segoe UI", 11F);
            Detail1.HeightF = 65.00002F;
            Detail1.Name = "Detail1";
            Detail1.StylePriority.UseFont = false;
            // 
            // xrLabel17
            // 
            xrLabel17.BackColor = Color.Silver;
            xrLabel17.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "ProdutoEmpresa.FichaTecnica.EtapasProducao.tempo")});
            xrLabel17.Dpi = 254F;
            xrLabel17.LocationFloat = new DevExpress.Utils.PointFloat(1646F, 6.580002F);
            xrLabel17.Name = "xrLabel17";
            xrLabel17.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel17.SizeF = new SizeF(254F, 58.42F);
            xrLabel17.StylePriority.UseBackColor = false;
            xrLabel17.StylePriority.UseTextAlignment = false;
            xrLabel17.Text = "xrLabel17";
            xrLabel17.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel2
            // 
            xrLabel2.BackColor = Color.Silver;
            xrLabel2.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "ProdutoEmpresa.FichaTecnica.EtapasProducao.Descricao")});
            xrLabel2.Dpi = 254F;
            xrLabel2.LocationFloat = new DevExpress.Utils.PointFloat(52.91667F, 6.580025F);
            xrLabel2.Name = "xrLabel2";
            xrLabel2.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel2.SizeF = new SizeF(1593.083F, 58.42F);
            xrLabel2.StylePriority.UseBackColor = false;
            xrLabel2.Text = "xrLabel2";
            // 
            // DetailReport1
            // 
            DetailReport1.Bands.AddRange(new Band[] {
                Detail2,
                GroupHeader1,
                GroupFooter1});
            DetailReport1.DataMember = "ProdutoEmpresa.FichaTecnica.EtapasProducao.MateriasPrimas";
            DetailReport1.Dpi = 254F;
            DetailReport1.Level = 1;
            DetailReport1.Name = "DetailReport1";
            // 
            // Detail2
            // 
            Detail2.Controls.AddRange(new XRControl[] {
                lblIsHora,
                xrLabel8,
                xrLabel7,
                xrLabel6,
                lblQuantidade,
                xrLabel4,
                xrLabel3});
            Detail2.Dpi = 254F;
            Detail2.Font = new Font("Segoe UI", 10F);
            Detail2.FormattingRules.Add(formattingRule1);
            Detail2.HeightF = 58.42F;
            Detail2.Name = "Detail2";
            Detail2.StylePriority.UseFont = false;
            Detail2.SubBands.AddRange(new SubBand[] {
                SubBand1});
            // 
            // lblIsHora
            // 
            lblIsHora.Borders = DevExpress.XtraPrinting.BorderSide.None;
            lblIsHora.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "ProdutoEmpresa.FichaTecnica.EtapasProducao.MateriasPrimas.MostrarQuantidadeEmHora")});
            lblIsHora.Dpi = 254F;
            lblIsHora.Font = new Font("Segoe UI", 9F);
            lblIsHora.LocationFloat = new DevExpress.Utils.PointFloat(989.8333F, 0F);
            lblIsHora.Name = "lblIsHora";
            lblIsHora.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            lblIsHora.SizeF = new SizeF(47.33331F, 58.42F);
            lblIsHora.StylePriority.UseBorders = false;
            lblIsHora.StylePriority.UseFont = false;
            lblIsHora.StylePriority.UseTextAlignment = false;
            lblIsHora.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            lblIsHora.Visible = false;
            // 
            // xrLabel8
            // 
            xrLabel8.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "ProdutoEmpresa.FichaTecnica.EtapasProducao.MateriasPrimas.PercentualPerda", "{0:n2}")});
            xrLabel8.Dpi = 254F;
            xrLabel8.LocationFloat = new DevExpress.Utils.PointFloat(1714.792F, 0F);
            xrLabel8.Name = "xrLabel8";
            xrLabel8.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel8.SizeF = new SizeF(185.2084F, 58.42F);
            xrLabel8.StylePriority.UseTextAlignment = false;
            xrLabel8.Text = "xrLabel8";
            xrLabel8.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel7
            // 
            xrLabel7.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "ProdutoEmpresa.FichaTecnica.EtapasProducao.MateriasPrimas.Total", "{0:n4}")});
            xrLabel7.Dpi = 254F;
            xrLabel7.LocationFloat = new DevExpress.Utils.PointFloat(1460.792F, 0F);
            xrLabel7.Name = "xrLabel7";
            xrLabel7.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel7.SizeF = new SizeF(254F, 58.42F);
            xrLabel7.StylePriority.UseTextAlignment = false;
            xrLabel7.Text = "xrLabel7";
            xrLabel7.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel6
            // 
            xrLabel6.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "ProdutoEmpresa.FichaTecnica.EtapasProducao.MateriasPrimas.PrecoCusto", "{0:n4}")});
            xrLabel6.Dpi = 254F;
            xrLabel6.LocationFloat = new DevExpress.Utils.PointFloat(1206.792F, 0F);
            xrLabel6.Name = "xrLabel6";
            xrLabel6.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel6.SizeF = new SizeF(254F, 58.42F);
            xrLabel6.StylePriority.UseTextAlignment = false;
            xrLabel6.Text = "xrLabel6";
            xrLabel6.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // lblQuantidade
            // 
            lblQuantidade.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "ProdutoEmpresa.FichaTecnica.EtapasProducao.MateriasPrimas.Quantidade")});
            lblQuantidade.Dpi = 254F;
            lblQuantidade.LocationFloat = new DevExpress.Utils.PointFloat(989.8333F, 0F);
            lblQuantidade.Name = "lblQuantidade";
            lblQuantidade.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            lblQuantidade.SizeF = new SizeF(216.9583F, 58.42F);
            lblQuantidade.StylePriority.UseTextAlignment = false;
            lblQuantidade.Text = "lblQuantidade";
            lblQuantidade.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            lblQuantidade.BeforePrint += new System.Drawing.Printing.PrintEventHandler(lblQuantidade_BeforePrint);
            // 
            // xrLabel4
            // 
            xrLabel4.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "ProdutoEmpresa.FichaTecnica.EtapasProducao.MateriasPrimas.UnidadeMedida")});
            xrLabel4.Dpi = 254F;
            xrLabel4.LocationFloat = new DevExpress.Utils.PointFloat(848.3123F, 0F);
            xrLabel4.Name = "xrLabel4";
            xrLabel4.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel4.SizeF = new SizeF(141.521F, 58.42F);
            xrLabel4.StylePriority.UseTextAlignment = false;
            xrLabel4.Text = "xrLabel4";
            xrLabel4.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // xrLabel3
            // 
            xrLabel3.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "ProdutoEmpresa.FichaTecnica.EtapasProducao.MateriasPrimas.Descricao")});
            xrLabel3.Dpi = 254F;
            xrLabel3.LocationFloat = new DevExpress.Utils.PointFloat(111.125F, 0F);
            xrLabel3.Name = "xrLabel3";
            xrLabel3.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel3.SizeF = new SizeF(737.1873F, 58.42F);
            xrLabel3.Text = "xrLabel3";
            // 
            // formattingRule1
            // 
            formattingRule1.Condition = "[MateriasPrimas].Count()  == 0";
            formattingRule1.DataMember = "ProdutoEmpresa.FichaTecnica.EtapasProducao";
            formattingRule1.Formatting.Visible = DevExpress.Utils.DefaultBoolean.False;
            formattingRule1.Name = "formattingRule1";
            // 
            // SubBand1
            // 
            SubBand1.Controls.AddRange(new XRControl[] {
                xrLabel32});
            SubBand1.Dpi = 254F;
            SubBand1.HeightF = 5.291667F;
            SubBand1.Name = "SubBand1";
            // 
            // xrLabel32
            // 
            xrLabel32.CanShrink = true;
            xrLabel32.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "ProdutoEmpresa.FichaTecnica.EtapasProducao.MateriasPrimas.Observacao")});
            xrLabel32.Dpi = 254F;
            xrLabel32.LocationFloat = new DevExpress.Utils.PointFloat(198.4375F, 0F);
            xrLabel32.Multiline = true;
            xrLabel32.Name = "xrLabel32";
            xrLabel32.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 96F);
            xrLabel32.SizeF = new SizeF(1701.562F, 5.291667F);
            xrLabel32.StylePriority.UseTextAlignment = false;
            xrLabel32.Text = "xrLabel32";
            xrLabel32.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // GroupHeader1
            // 
            GroupHeader1.Controls.AddRange(new XRControl[] {
                xrLabel14,
                xrLabel13,
                xrLabel12,
                xrLabel11,
                xrLabel10,
                xrLabel9});
            GroupHeader1.Dpi = 254F;
            GroupHeader1.Font = new Font("Segoe UI Semibold", 9.75F);
            GroupHeader1.FormattingRules.Add(formattingRule1);
            GroupHeader1.HeightF = 58.42004F;
            GroupHeader1.Name = "GroupHeader1";
            GroupHeader1.StylePriority.UseFont = false;
            // 
            // xrLabel14
            // 
            xrLabel14.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel14.Dpi = 254F;
            xrLabel14.LocationFloat = new DevExpress.Utils.PointFloat(1714.792F, 1.525879E-05F);
            xrLabel14.Name = "xrLabel14";
            xrLabel14.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel14.SizeF = new SizeF(185.2085F, 58.42003F);
            xrLabel14.StylePriority.UseBorders = false;
            xrLabel14.StylePriority.UseTextAlignment = false;
            xrLabel14.Text = "% Perda";
            xrLabel14.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel13
            // 
            xrLabel13.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel13.Dpi = 254F;
            xrLabel13.LocationFloat = new DevExpress.Utils.PointFloat(1460.792F, 0F);
            xrLabel13.Name = "xrLabel13";
            xrLabel13.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel13.SizeF = new SizeF(254F, 58.42F);
            xrLabel13.StylePriority.UseBorders = false;
            xrLabel13.StylePriority.UseTextAlignment = false;
            xrLabel13.Text = "Custo total";
            xrLabel13.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel12
            // 
            xrLabel12.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel12.Dpi = 254F;
            xrLabel12.LocationFloat = new DevExpress.Utils.PointFloat(1206.792F, 1.525879E-05F);
            xrLabel12.Name = "xrLabel12";
            xrLabel12.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel12.SizeF = new SizeF(254F, 58.42F);
            xrLabel12.StylePriority.UseBorders = false;
            xrLabel12.StylePriority.UseTextAlignment = false;
            xrLabel12.Text = "Preço custo";
            xrLabel12.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel11
            // 
            xrLabel11.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel11.Dpi = 254F;
            xrLabel11.LocationFloat = new DevExpress.Utils.PointFloat(989.8333F, 1.525879E-05F);
            xrLabel11.Name = "xrLabel11";
            xrLabel11.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel11.SizeF = new SizeF(216.9584F, 58.42F);
            xrLabel11.StylePriority.UseBorders = false;
            xrLabel11.StylePriority.UseTextAlignment = false;
            xrLabel11.Text = "Quantidade";
            xrLabel11.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // xrLabel10
            // 
            xrLabel10.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel10.Dpi = 254F;
            xrLabel10.LocationFloat = new DevExpress.Utils.PointFloat(848.3122F, 0F);
            xrLabel10.Name = "xrLabel10";
            xrLabel10.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel10.SizeF = new SizeF(141.5211F, 58.41998F);
            xrLabel10.StylePriority.UseBorders = false;
            xrLabel10.StylePriority.UseTextAlignment = false;
            xrLabel10.Text = "Unidade";
            xrLabel10.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // xrLabel9
            // 
            xrLabel9.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel9.Dpi = 254F;
            xrLabel9.LocationFloat = new DevExpress.Utils.PointFloat(111.125F, 0F);
            xrLabel9.Name = "xrLabel9";
            xrLabel9.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel9.SizeF = new SizeF(737.1873F, 58.42F);
            xrLabel9.StylePriority.UseBorders = false;
            xrLabel9.Text = "Matéria-prima";
            // 
            // GroupFooter1
            // 
            GroupFooter1.Controls.AddRange(new XRControl[] {
                xrLabel29,
                xrLabel18,
                xrLabel15});
            GroupFooter1.Dpi = 254F;
            GroupFooter1.Font = new Font("Segoe UI Semibold", 10F);
            GroupFooter1.FormattingRules.Add(formattingRule1);
            GroupFooter1.HeightF = 58.42F;
            GroupFooter1.Name = "GroupFooter1";
            GroupFooter1.StylePriority.UseFont = false;
            // 
            // xrLabel29
            // 
            xrLabel29.Borders = DevExpress.XtraPrinting.BorderSide.None;
            xrLabel29.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "ProdutoEmpresa.FichaTecnica.EtapasProducao.MateriasPrimas.calculatedField1")});
            xrLabel29.Dpi = 254F;
            xrLabel29.LocationFloat = new DevExpress.Utils.PointFloat(989.8333F, 0F);
            xrLabel29.Name = "xrLabel29";
            xrLabel29.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel29.SizeF = new SizeF(216.9587F, 58.42F);
            xrLabel29.StylePriority.UseBorders = false;
            xrLabel29.StylePriority.UseTextAlignment = false;
            xrSummary1.FormatString = "{0:0.########}";
            xrSummary1.Running = SummaryRunning.Group;
            xrLabel29.Summary = xrSummary1;
            xrLabel29.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // xrLabel18
            // 
            xrLabel18.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            xrLabel18.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "ProdutoEmpresa.FichaTecnica.EtapasProducao.MateriasPrimas.PercentualPerda")});
            xrLabel18.Dpi = 254F;
            xrLabel18.LocationFloat = new DevExpress.Utils.PointFloat(1714.792F, 0F);
            xrLabel18.Name = "xrLabel18";
            xrLabel18.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel18.SizeF = new SizeF(185.2084F, 58.42F);
            xrLabel18.StylePriority.UseBorders = false;
            xrLabel18.StylePriority.UseTextAlignment = false;
            xrSummary2.FormatString = "{0:n2}";
            xrSummary2.Running = SummaryRunning.Group;
            xrLabel18.Summary = xrSummary2;
            xrLabel18.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel15
            // 
            xrLabel15.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            xrLabel15.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "ProdutoEmpresa.FichaTecnica.EtapasProducao.MateriasPrimas.Total")});
            xrLabel15.Dpi = 254F;
            xrLabel15.LocationFloat = new DevExpress.Utils.PointFloat(100.2304F, 0F);
            xrLabel15.Name = "xrLabel15";
            xrLabel15.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel15.SizeF = new SizeF(1614.562F, 58.42F);
            xrLabel15.StylePriority.UseBorders = false;
            xrLabel15.StylePriority.UseTextAlignment = false;
            xrSummary3.FormatString = "{0:n4}";
            xrSummary3.Running = SummaryRunning.Group;
            xrLabel15.Summary = xrSummary3;
            xrLabel15.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // DetailReport2
            // 
            DetailReport2.Bands.AddRange(new Band[] {
                Detail3,
                GroupHeader2});
            DetailReport2.DataMember = "ProdutoEmpresa.FichaTecnica.EtapasProducao.Colaboradores";
            DetailReport2.Dpi = 254F;
            DetailReport2.Level = 0;
            DetailReport2.Name = "DetailReport2";
            // 
            // Detail3
            // 
            Detail3.Controls.AddRange(new XRControl[] {
                xrLabel31});
            Detail3.Dpi = 254F;
            Detail3.HeightF = 58.42F;
            Detail3.Name = "Detail3";
            // 
            // xrLabel31
            // 
            xrLabel31.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "ProdutoEmpresa.FichaTecnica.EtapasProducao.Colaboradores.PessoaNome")});
            xrLabel31.Dpi = 254F;
            xrLabel31.Font = new Font("Segoe UI", 10F);
            xrLabel31.LocationFloat = new DevExpress.Utils.PointFloat(111.125F, 0F);
            xrLabel31.Name = "xrLabel31";
            xrLabel31.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel31.SizeF = new SizeF(1788.875F, 58.42F);
            xrLabel31.StylePriority.UseFont = false;
            // 
            // GroupHeader2
            // 
            GroupHeader2.Controls.AddRange(new XRControl[] {
                xrLabel30});
            GroupHeader2.Dpi = 254F;
            GroupHeader2.HeightF = 58.42F;
            GroupHeader2.Name = "GroupHeader2";
            // 
            // xrLabel30
            // 
            xrLabel30.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel30.Dpi = 254F;
            xrLabel30.Font = new Font("Segoe UI Semibold", 9.75F);
            xrLabel30.LocationFloat = new DevExpress.Utils.PointFloat(111.125F, 0F);
            xrLabel30.Name = "xrLabel30";
            xrLabel30.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel30.SizeF = new SizeF(1788.875F, 58.42F);
            xrLabel30.StylePriority.UseBorders = false;
            xrLabel30.StylePriority.UseFont = false;
            xrLabel30.Text = "Colaborador(es)";
            // 
            // tempo
            // 
            tempo.DataMember = "ProdutoEmpresa.FichaTecnica.EtapasProducao";
            tempo.Expression = "Concat(PadLeft([Hora], 2, '0'), ':', PadLeft([Minuto], 2, '0'), ':', PadLeft([Segundo], 2, '0'))";
            tempo.Name = "tempo";
            // 
            // toTextAllCaps
            // 
            toTextAllCaps.Expression = "Upper([ProdutoServico.ToText])";
            toTextAllCaps.Name = "toTextAllCaps";
            // 
            // PageHeader
            // 
            PageHeader.Controls.AddRange(new XRControl[] {
                SubTitulo,
                Titulo,
                Fantasia,
                CNPJ,
                Empresa});
            PageHeader.Dpi = 254F;
            PageHeader.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            PageHeader.HeightF = 357.4925F;
            PageHeader.Name = "PageHeader";
            PageHeader.StylePriority.UseFont = false;
            // 
            // SubTitulo
            // 
            SubTitulo.Dpi = 254F;
            SubTitulo.Font = new Font("Segoe UI", 14F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            SubTitulo.LocationFloat = new DevExpress.Utils.PointFloat(0F, 275.2599F);
            SubTitulo.Name = "SubTitulo";
            SubTitulo.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            SubTitulo.SizeF = new SizeF(1900F, 58.42001F);
            SubTitulo.StylePriority.UseFont = false;
            SubTitulo.StylePriority.UseTextAlignment = false;
            SubTitulo.Text = "SubTitulo";
            SubTitulo.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // Titulo
            // 
            Titulo.Dpi = 254F;
            Titulo.Font = new Font("Segoe UI", 19F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            Titulo.LocationFloat = new DevExpress.Utils.PointFloat(0F, 175.26F);
            Titulo.Name = "Titulo";
            Titulo.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            Titulo.SizeF = new SizeF(1900F, 99.99998F);
            Titulo.StylePriority.UseFont = false;
            Titulo.StylePriority.UseTextAlignment = false;
            Titulo.Text = "Titulo";
            Titulo.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // Fantasia
            // 
            Fantasia.Dpi = 254F;
            Fantasia.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            Fantasia.LocationFloat = new DevExpress.Utils.PointFloat(0F, 116.84F);
            Fantasia.Name = "Fantasia";
            Fantasia.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            Fantasia.SizeF = new SizeF(1900F, 58.42F);
            Fantasia.StylePriority.UseFont = false;
            Fantasia.Text = "Fantasia";
            Fantasia.WordWrap = false;
            // 
            // CNPJ
            // 
            CNPJ.Dpi = 254F;
            CNPJ.Font = new Font("Segoe UI", 12F);
            CNPJ.LocationFloat = new DevExpress.Utils.PointFloat(0F, 58.42F);
            CNPJ.Name = "CNPJ";
            CNPJ.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            CNPJ.SizeF = new SizeF(423.625F, 58.41998F);
            CNPJ.StylePriority.UseFont = false;
            CNPJ.Text = "CNPJ";
            // 
            // Empresa
            // 
            Empresa.Dpi = 254F;
            Empresa.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            Empresa.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            Empresa.Name = "Empresa";
            Empresa.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            Empresa.SizeF = new SizeF(1900F, 58.42F);
            Empresa.StylePriority.UseFont = false;
            Empresa.Text = "Empresa";
            Empresa.WordWrap = false;
            // 
            // PageFooter
            // 
            PageFooter.Controls.AddRange(new XRControl[] {
                xrPageInfo1,
                xrLabel45,
                DataEmissao});
            PageFooter.Dpi = 254F;
            PageFooter.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            PageFooter.HeightF = 116.84F;
            PageFooter.Name = "PageFooter";
            PageFooter.StylePriority.UseFont = false;
            // 
            // xrPageInfo1
            // 
            xrPageInfo1.Dpi = 254F;
            xrPageInfo1.Format = " Página {0} de {1}";
            xrPageInfo1.LocationFloat = new DevExpress.Utils.PointFloat(1520F, 58.41996F);
            xrPageInfo1.Name = "xrPageInfo1";
            xrPageInfo1.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrPageInfo1.SizeF = new SizeF(380F, 58.42F);
            xrPageInfo1.StylePriority.UseTextAlignment = false;
            xrPageInfo1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // xrLabel45
            // 
            xrLabel45.Dpi = 254F;
            xrLabel45.LocationFloat = new DevExpress.Utils.PointFloat(380.0004F, 58.41996F);
            xrLabel45.Name = "xrLabel45";
            xrLabel45.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel45.SizeF = new SizeF(1140F, 58.42F);
            xrLabel45.StylePriority.UseTextAlignment = false;
            xrLabel45.Text = "Desenvolvido por Empresa Exemplo LTDA®  www.empresa-exemplo.example";
            xrLabel45.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // DataEmissao
            // 
            DataEmissao.Dpi = 254F;
            DataEmissao.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            DataEmissao.Name = "DataEmissao";
            DataEmissao.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            DataEmissao.SizeF = new SizeF(1900F, 58.42F);
            DataEmissao.StylePriority.UseTextAlignment = false;
            DataEmissao.Text = "DataEmissao";
            DataEmissao.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // calculatedField1
            // 
            calculatedField1.DataMember = "ProdutoEmpresa.FichaTecnica.EtapasProducao.MateriasPrimas";
            calculatedField1.DisplayName = "QuantidadeProduto";
            calculatedField1.Expression = "Iif([MostrarQuantidadeEmHora] == True, 0, [Quantidade])";
            calculatedField1.Name = "calculatedField1";
            // 
            // ProdutoProduzidoFichaTecnica
            // 
            Bands.AddRange(new Band[] {
                Detail,
                TopMargin,
                BottomMargin,
                DetailReport,
                PageHeader,
                PageFooter});
            CalculatedFields.AddRange(new CalculatedField[] {
                tempo,
                toTextAllCaps,
                calculatedField1});
            DataSource = bindingSource1;
            Dpi = 254F;
            FormattingRuleSheet.AddRange(new FormattingRule[] {
                formattingRule1});
            Margins = new System.Drawing.Printing.Margins(100, 100, 50, 120);
            PageHeight = 2970;
            PageWidth = 2100;
            PaperKind = System.Drawing.Printing.PaperKind.A4;
            ReportUnit = ReportUnit.TenthsOfAMillimeter;
            Version = "15.2";
            ((ISupportInitialize)bindingSource1).EndInit();
            ((ISupportInitialize)this).EndInit();
        }
    }
}
