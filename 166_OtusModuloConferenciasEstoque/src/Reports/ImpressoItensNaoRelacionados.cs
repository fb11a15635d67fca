/*
 * Prints an A4 DevExpress report with one table row per stock-count item, showing code,
 * description, cost, total cost, system quantity and informed quantity. The constructor keeps the
 * items and builds the bands. Processar must run before the report is shown, because it binds the
 * items and fills the date and user labels in the page footer. A group footer sums total cost and
 * both quantities per page.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using MelriRa.Application.Main.Dto.Auxiliares.ConferenciasEstoque;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Report.Models;
using System;
using DevExpress.DataAccess.ObjectBinding;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using Otus.Infraestrutura.Models;

namespace Otus.Modulo.ConferenciasEstoque.Reports
{
    public class ImpressoItensNaoRelacionados : Relatorio
    {
        /// <summary>
        /// Set once in the constructor and bound as the report's data only when Processar runs.
        /// </summary>
        private readonly List<ItemConferenciaEstoqueDto> _conferencia;
        private IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private ObjectDataSource objectDataSource1;
        private XRPageInfo xrPageInfo1;
        private XRLabel xrLabel13;
        private XRLabel lblDataAtual;
        private XRLabel xrLabel14;
        private XRLabel xrLabel15;
        private PageFooterBand PageFooter;
        private XRLabel xrLabel18;
        private XRLabel xrLabel1;
        private XRLabel xrLabel2;
        private XRLabel tituloDestinatario;
        private XRLabel tituloSituacao;
        private XRTable xrTable1;
        private XRTableRow xrTableRow1;
        private XRTableCell xrTableCell1;
        private XRTableCell xrTableCell2;
        private XRTableCell xrTableCell5;
        private XRTableCell xrTableCell6;
        private PageHeaderBand PageHeader;
        private XRLabel usuario;
        private XRTableCell xrTableCell3;
        private XRTableCell xrTableCell4;
        private XRLabel xrLabel4;
        private XRLabel xrLabel3;
        private GroupFooterBand GroupFooter1;
        private XRLabel xrLabel6;
        private XRLabel xrLabel5;
        private XRLabel xrLabel12;

        public ImpressoItensNaoRelacionados(IEnumerable<ItemConferenciaEstoqueDto> conferencia)
        {
            _conferencia = conferencia.ToListEmptyWhenNull();
            InitializeComponent();
        }

        public override int Id { get; set; }

        public override string Descricao => "Relatório de itens não relacionados na conferência de estoque";

        public override IParametros Parametros { get; set; }

        public override bool ExibirNoModuloRelatorios
        {
            get { return false; }
        }

        public override XtraReport Processar()
        {
            // Replaces objectDataSource1, which InitializeComponent set only to describe the item
            // type, with the real rows.
            DataSource = _conferencia;
            // In a custom format, '/' is the culture's date separator, so the printed separator
            // follows the current culture.
            lblDataAtual.Text = DateTime.Today.ToString("dd/MM/yyyy");
            usuario.Text = string.Format(string.Format("Usuário: {0}", DadosSistema.NomeUsuario.ToStringEmptyWhenNull()));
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
        /// The report uses tenths of a millimetre at 254 DPI. An A4 width of 2100 minus the 50 left
        /// and 50 right margins leaves 2000, which is the width of the table and header row.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            XRSummary xrSummary1 = new XRSummary();
            XRSummary xrSummary2 = new XRSummary();
            XRSummary xrSummary3 = new XRSummary();
            Detail = new DetailBand();
            xrTable1 = new XRTable();
            xrTableRow1 = new XRTableRow();
            xrTableCell1 = new XRTableCell();
            xrTableCell2 = new XRTableCell();
            xrTableCell3 = new XRTableCell();
            xrTableCell4 = new XRTableCell();
            xrTableCell5 = new XRTableCell();
            xrTableCell6 = new XRTableCell();
            TopMargin = new TopMarginBand();
            BottomMargin = new BottomMarginBand();
            objectDataSource1 = new ObjectDataSource(components);
            xrPageInfo1 = new XRPageInfo();
            xrLabel13 = new XRLabel();
            lblDataAtual = new XRLabel();
            xrLabel14 = new XRLabel();
            xrLabel15 = new XRLabel();
            PageFooter = new PageFooterBand();
            usuario = new XRLabel();
            xrLabel18 = new XRLabel();
            xrLabel1 = new XRLabel();
            xrLabel2 = new XRLabel();
            tituloDestinatario = new XRLabel();
            tituloSituacao = new XRLabel();
            PageHeader = new PageHeaderBand();
            xrLabel4 = new XRLabel();
            xrLabel3 = new XRLabel();
            GroupFooter1 = new GroupFooterBand();
            xrLabel6 = new XRLabel();
            xrLabel5 = new XRLabel();
            xrLabel12 = new XRLabel();
            ((ISupportInitialize)xrTable1).BeginInit();
            ((ISupportInitialize)objectDataSource1).BeginInit();
            ((ISupportInitialize)this).BeginInit();
            // 
            // Detail
            // 
            Detail.Controls.AddRange(new XRControl[] { xrTable1 });
            Detail.Dpi = 254F;
            Detail.HeightF = 52.91667F;
            Detail.Name = "Detail";
            Detail.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            Detail.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrTable1
            // 
            xrTable1.Dpi = 254F;
            xrTable1.LocationFloat = new PointFloat(0F, 0F);
            xrTable1.Name = "xrTable1";
            xrTable1.Rows.AddRange(new XRTableRow[] { xrTableRow1 });
            xrTable1.SizeF = new SizeF(2000F, 52.91667F);
            // 
            // xrTableRow1
            // 
            xrTableRow1.Cells.AddRange(new XRTableCell[] { xrTableCell1, xrTableCell2, xrTableCell3, xrTableCell4, xrTableCell5, xrTableCell6 });
            xrTableRow1.Dpi = 254F;
            xrTableRow1.Name = "xrTableRow1";
            xrTableRow1.Weight = 11.5D;
            // 
            // xrTableCell1
            // 
            xrTableCell1.BorderDashStyle = BorderDashStyle.Dot;
            xrTableCell1.Borders = BorderSide.Left | BorderSide.Bottom;
            xrTableCell1.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Codigo") });
            xrTableCell1.Dpi = 254F;
            xrTableCell1.Font = new Font("Segoe UI", 10F);
            xrTableCell1.Name = "xrTableCell1";
            xrTableCell1.Padding = new PaddingInfo(5, 0, 0, 0, 254F);
            xrTableCell1.StylePriority.UseBorderDashStyle = false;
            xrTableCell1.StylePriority.UseBorders = false;
            xrTableCell1.StylePriority.UseFont = false;
            xrTableCell1.StylePriority.UsePadding = false;
            xrTableCell1.Weight = 0.09961187523391501D;
            // 
            // xrTableCell2
            // 
            xrTableCell2.BorderDashStyle = BorderDashStyle.Dot;
            xrTableCell2.Borders = BorderSide.Bottom;
            xrTableCell2.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Descricao") });
            xrTableCell2.Dpi = 254F;
            xrTableCell2.Font = new Font("Segoe UI", 10F);
            xrTableCell2.Name = "xrTableCell2";
            xrTableCell2.Padding = new PaddingInfo(5, 0, 0, 0, 254F);
            xrTableCell2.StylePriority.UseBorderDashStyle = false;
            xrTableCell2.StylePriority.UseBorders = false;
            xrTableCell2.StylePriority.UseFont = false;
            xrTableCell2.StylePriority.UsePadding = false;
            xrTableCell2.Weight = 0.26371577117567924D;
            // 
            // xrTableCell3
            // 
            xrTableCell3.BorderDashStyle = BorderDashStyle.Dot;
            xrTableCell3.Borders = BorderSide.Bottom;
            xrTableCell3.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Custo", "{0:n2}") });
            xrTableCell3.Dpi = 254F;
            xrTableCell3.Font = new Font("Segoe UI", 10F);
            xrTableCell3.Name = "xrTableCell3";
            xrTableCell3.Padding = new PaddingInfo(5, 0, 0, 0, 254F);
            xrTableCell3.StylePriority.UseBorderDashStyle = false;
            xrTableCell3.StylePriority.UseBorders = false;
            xrTableCell3.StylePriority.UseFont = false;
            xrTableCell3.StylePriority.UsePadding = false;
            xrTableCell3.StylePriority.UseTextAlignment = false;
            xrTableCell3.TextAlignment = TextAlignment.TopRight;
            xrTableCell3.Weight = 0.047733794327646795D;
            // 
            // xrTableCell4
            // 
            xrTableCell4.BorderDashStyle = BorderDashStyle.Dot;
            xrTableCell4.Borders = BorderSide.Bottom;
            xrTableCell4.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "CustoTotal", "{0:n2}") });
            xrTableCell4.Dpi = 254F;
            xrTableCell4.Font = new Font("Segoe UI", 10F);
            xrTableCell4.Name = "xrTableCell4";
            xrTableCell4.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrTableCell4.StylePriority.UseBorderDashStyle = false;
            xrTableCell4.StylePriority.UseBorders = false;
            xrTableCell4.StylePriority.UseFont = false;
            xrTableCell4.StylePriority.UsePadding = false;
            xrTableCell4.StylePriority.UseTextAlignment = false;
            xrTableCell4.TextAlignment = TextAlignment.TopRight;
            xrTableCell4.Weight = 0.07572879762506331D;
            // 
            // xrTableCell5
            // 
            xrTableCell5.BorderDashStyle = BorderDashStyle.Dot;
            xrTableCell5.Borders = BorderSide.Bottom;
            xrTableCell5.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "EstoqueSistema.Quantidade", "{0:#.###}") });
            xrTableCell5.Dpi = 254F;
            xrTableCell5.Font = new Font("Segoe UI", 10F);
            xrTableCell5.Name = "xrTableCell5";
            xrTableCell5.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrTableCell5.StylePriority.UseBorderDashStyle = false;
            xrTableCell5.StylePriority.UseBorders = false;
            xrTableCell5.StylePriority.UseFont = false;
            xrTableCell5.StylePriority.UsePadding = false;
            xrTableCell5.StylePriority.UseTextAlignment = false;
            xrTableCell5.TextAlignment = TextAlignment.TopRight;
            xrTableCell5.Weight = 0.10394951804155698D;
            // 
            // xrTableCell6
            // 
            xrTableCell6.BorderDashStyle = BorderDashStyle.Dot;
            xrTableCell6.Borders = BorderSide.Right | BorderSide.Bottom;
            xrTableCell6.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "EstoqueInformado.Quantidade", "{0:#.###}") });
            xrTableCell6.Dpi = 254F;
            xrTableCell6.Font = new Font("Segoe UI", 10F);
            xrTableCell6.Name = "xrTableCell6";
            xrTableCell6.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrTableCell6.StylePriority.UseBorderDashStyle = false;
            xrTableCell6.StylePriority.UseBorders = false;
            xrTableCell6.StylePriority.UseFont = false;
            xrTableCell6.StylePriority.UsePadding = false;
            xrTableCell6.StylePriority.UseTextAlignment = false;
            xrTableCell6.TextAlignment = TextAlignment.TopRight;
            xrTableCell6.Weight = 0.11008168188062714D;
            // 
            // TopMargin
            // 
            TopMargin.Dpi = 254F;
            TopMargin.HeightF = 87F;
            TopMargin.Name = "TopMargin";
            TopMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            TopMargin.TextAlignment = TextAlignment.TopLeft;
            // 
            // BottomMargin
            // 
            BottomMargin.Dpi = 254F;
            BottomMargin.HeightF = 101F;
            BottomMargin.Name = "BottomMargin";
            BottomMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            BottomMargin.TextAlignment = TextAlignment.TopLeft;
            // 
            // objectDataSource1
            // 
            objectDataSource1.DataSource = typeof(ItemConferenciaEstoqueDto);
            objectDataSource1.Name = "objectDataSource1";
            // 
            // xrPageInfo1
            // 
            xrPageInfo1.Dpi = 254F;
            xrPageInfo1.Font = new Font("Segoe UI", 10F);
            xrPageInfo1.LocationFloat = new PointFloat(1767.166F, 0F);
            xrPageInfo1.Name = "xrPageInfo1";
            xrPageInfo1.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrPageInfo1.SizeF = new SizeF(232.834F, 52.81081F);
            xrPageInfo1.StylePriority.UseFont = false;
            xrPageInfo1.StylePriority.UseTextAlignment = false;
            xrPageInfo1.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel13
            // 
            xrLabel13.Dpi = 254F;
            xrLabel13.Font = new Font("Segoe UI", 10F);
            xrLabel13.LocationFloat = new PointFloat(1645.458F, 0F);
            xrLabel13.Name = "xrLabel13";
            xrLabel13.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel13.SizeF = new SizeF(121.708F, 50.48249F);
            xrLabel13.StylePriority.UseFont = false;
            xrLabel13.Text = "Página:";
            // 
            // lblDataAtual
            // 
            lblDataAtual.Dpi = 254F;
            lblDataAtual.Font = new Font("Segoe UI", 10F);
            lblDataAtual.LocationFloat = new PointFloat(1767.166F, 100.6474F);
            lblDataAtual.Name = "lblDataAtual";
            lblDataAtual.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            lblDataAtual.SizeF = new SizeF(232.8337F, 60.85425F);
            lblDataAtual.StylePriority.UseFont = false;
            lblDataAtual.StylePriority.UseTextAlignment = false;
            lblDataAtual.Text = "lblDataAtual";
            lblDataAtual.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel14
            // 
            xrLabel14.Dpi = 254F;
            xrLabel14.Font = new Font("Segoe UI", 10F);
            xrLabel14.LocationFloat = new PointFloat(1326.479F, 100.6474F);
            xrLabel14.Name = "xrLabel14";
            xrLabel14.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel14.SizeF = new SizeF(440.6869F, 60.85423F);
            xrLabel14.StylePriority.UseFont = false;
            xrLabel14.StylePriority.UseTextAlignment = false;
            xrLabel14.Text = "Gerado em:";
            xrLabel14.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel15
            // 
            xrLabel15.Dpi = 254F;
            xrLabel15.Font = new Font("Segoe UI", 10F);
            xrLabel15.LocationFloat = new PointFloat(1326.479F, 161.5017F);
            xrLabel15.Name = "xrLabel15";
            xrLabel15.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel15.SizeF = new SizeF(673.5212F, 50.48251F);
            xrLabel15.StylePriority.UseFont = false;
            xrLabel15.StylePriority.UseTextAlignment = false;
            xrLabel15.Text = "Empresa Exemplo - www.empresa.example";
            xrLabel15.TextAlignment = TextAlignment.TopRight;
            // 
            // PageFooter
            // 
            PageFooter.Controls.AddRange(new XRControl[] { usuario, xrLabel15, xrLabel14, lblDataAtual, xrLabel13, xrPageInfo1 });
            PageFooter.Dpi = 254F;
            PageFooter.Font = new Font("Segoe UI Light", 10F);
            PageFooter.HeightF = 211.9842F;
            PageFooter.Name = "PageFooter";
            PageFooter.StylePriority.UseFont = false;
            // 
            // usuario
            // 
            usuario.Dpi = 254F;
            usuario.Font = new Font("Segoe UI", 10F);
            usuario.LocationFloat = new PointFloat(1326.479F, 52.81081F);
            usuario.Name = "usuario";
            usuario.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            usuario.SizeF = new SizeF(673.5206F, 47.83666F);
            usuario.StylePriority.UseFont = false;
            usuario.StylePriority.UseTextAlignment = false;
            usuario.Text = "usuario";
            usuario.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel18
            // 
            xrLabel18.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel18.Borders = BorderSide.None;
            xrLabel18.Dpi = 254F;
            xrLabel18.Font = new Font("Segoe UI", 19F);
            xrLabel18.LocationFloat = new PointFloat(0.0006459554F, 0F);
            xrLabel18.Name = "xrLabel18";
            xrLabel18.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel18.SizeF = new SizeF(1999.999F, 129.8575F);
            xrLabel18.StylePriority.UseBorderDashStyle = false;
            xrLabel18.StylePriority.UseBorders = false;
            xrLabel18.StylePriority.UseFont = false;
            xrLabel18.StylePriority.UseTextAlignment = false;
            xrLabel18.Text = "Itens não relacionados na conferência de estoque";
            xrLabel18.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabel1
            // 
            xrLabel1.BackColor = Color.LightGray;
            xrLabel1.Borders = BorderSide.Top;
            xrLabel1.Dpi = 254F;
            xrLabel1.Font = new Font("Segoe UI", 12F);
            xrLabel1.LocationFloat = new PointFloat(0F, 242.3576F);
            xrLabel1.Name = "xrLabel1";
            xrLabel1.Padding = new PaddingInfo(13, 5, 0, 0, 254F);
            xrLabel1.SizeF = new SizeF(291.041F, 52.99998F);
            xrLabel1.StylePriority.UseBackColor = false;
            xrLabel1.StylePriority.UseBorders = false;
            xrLabel1.StylePriority.UseFont = false;
            xrLabel1.StylePriority.UsePadding = false;
            xrLabel1.Text = "Código";
            // 
            // xrLabel2
            // 
            xrLabel2.BackColor = Color.LightGray;
            xrLabel2.Borders = BorderSide.Top;
            xrLabel2.Dpi = 254F;
            xrLabel2.Font = new Font("Segoe UI", 12F);
            xrLabel2.LocationFloat = new PointFloat(291.041F, 242.3576F);
            xrLabel2.Name = "xrLabel2";
            xrLabel2.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel2.SizeF = new SizeF(745.8212F, 52.99995F);
            xrLabel2.StylePriority.UseBackColor = false;
            xrLabel2.StylePriority.UseBorders = false;
            xrLabel2.StylePriority.UseFont = false;
            xrLabel2.StylePriority.UseTextAlignment = false;
            xrLabel2.Text = "Descrição";
            xrLabel2.TextAlignment = TextAlignment.TopLeft;
            // 
            // tituloDestinatario
            // 
            tituloDestinatario.BackColor = Color.LightGray;
            tituloDestinatario.Borders = BorderSide.Top;
            tituloDestinatario.Dpi = 254F;
            tituloDestinatario.Font = new Font("Segoe UI", 12F);
            tituloDestinatario.LocationFloat = new PointFloat(1389.199F, 242.3576F);
            tituloDestinatario.Name = "tituloDestinatario";
            tituloDestinatario.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            tituloDestinatario.SizeF = new SizeF(296.6504F, 53.00981F);
            tituloDestinatario.StylePriority.UseBackColor = false;
            tituloDestinatario.StylePriority.UseBorders = false;
            tituloDestinatario.StylePriority.UseFont = false;
            tituloDestinatario.StylePriority.UseTextAlignment = false;
            tituloDestinatario.Text = "Qtd. sistema";
            tituloDestinatario.TextAlignment = TextAlignment.TopCenter;
            // 
            // tituloSituacao
            // 
            tituloSituacao.BackColor = Color.LightGray;
            tituloSituacao.Borders = BorderSide.Top;
            tituloSituacao.Dpi = 254F;
            tituloSituacao.Font = new Font("Segoe UI", 12F);
            tituloSituacao.LocationFloat = new PointFloat(1685.849F, 242.3674F);
            tituloSituacao.Name = "tituloSituacao";
            tituloSituacao.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            tituloSituacao.SizeF = new SizeF(314.1501F, 53.00003F);
            tituloSituacao.StylePriority.UseBackColor = false;
            tituloSituacao.StylePriority.UseBorders = false;
            tituloSituacao.StylePriority.UseFont = false;
            tituloSituacao.StylePriority.UseTextAlignment = false;
            tituloSituacao.Text = "Qtd. física/real";
            tituloSituacao.TextAlignment = TextAlignment.TopRight;
            // 
            // PageHeader
            // 
            PageHeader.Controls.AddRange(new XRControl[] { xrLabel4, xrLabel3, xrLabel18, tituloSituacao, tituloDestinatario, xrLabel2, xrLabel1 });
            PageHeader.Dpi = 254F;
            PageHeader.HeightF = 295.3675F;
            PageHeader.Name = "PageHeader";
            // 
            // xrLabel4
            // 
            xrLabel4.BackColor = Color.LightGray;
            xrLabel4.Borders = BorderSide.Top;
            xrLabel4.Dpi = 254F;
            xrLabel4.Font = new Font("Segoe UI", 12F);
            xrLabel4.LocationFloat = new PointFloat(1173.085F, 242.3675F);
            xrLabel4.Name = "xrLabel4";
            xrLabel4.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel4.SizeF = new SizeF(216.1144F, 52.99998F);
            xrLabel4.StylePriority.UseBackColor = false;
            xrLabel4.StylePriority.UseBorders = false;
            xrLabel4.StylePriority.UseFont = false;
            xrLabel4.StylePriority.UseTextAlignment = false;
            xrLabel4.Text = "Custo total";
            xrLabel4.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel3
            // 
            xrLabel3.BackColor = Color.LightGray;
            xrLabel3.Borders = BorderSide.Top;
            xrLabel3.Dpi = 254F;
            xrLabel3.Font = new Font("Segoe UI", 12F);
            xrLabel3.LocationFloat = new PointFloat(1036.862F, 242.3576F);
            xrLabel3.Name = "xrLabel3";
            xrLabel3.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel3.SizeF = new SizeF(136.2223F, 52.99995F);
            xrLabel3.StylePriority.UseBackColor = false;
            xrLabel3.StylePriority.UseBorders = false;
            xrLabel3.StylePriority.UseFont = false;
            xrLabel3.StylePriority.UseTextAlignment = false;
            xrLabel3.Text = "Custo";
            xrLabel3.TextAlignment = TextAlignment.TopRight;
            // 
            // GroupFooter1
            // 
            GroupFooter1.Controls.AddRange(new XRControl[] { xrLabel6, xrLabel5, xrLabel12 });
            GroupFooter1.Dpi = 254F;
            GroupFooter1.HeightF = 58.42F;
            GroupFooter1.Name = "GroupFooter1";
            // 
            // xrLabel6
            // 
            xrLabel6.Borders = BorderSide.Top;
            xrLabel6.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "EstoqueInformado.Quantidade") });
            xrLabel6.Dpi = 254F;
            xrLabel6.Font = new Font("Segoe UI", 12F);
            xrLabel6.LocationFloat = new PointFloat(1685.849F, 0F);
            xrLabel6.Name = "xrLabel6";
            xrLabel6.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel6.SizeF = new SizeF(314.1501F, 58.42F);
            xrLabel6.StylePriority.UseBorders = false;
            xrLabel6.StylePriority.UseFont = false;
            xrLabel6.StylePriority.UseTextAlignment = false;
            xrSummary1.FormatString = "{0:#.###}";
            xrSummary1.Running = SummaryRunning.Page;
            xrLabel6.Summary = xrSummary1;
            xrLabel6.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel5
            // 
            xrLabel5.Borders = BorderSide.Top;
            xrLabel5.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "EstoqueSistema.Quantidade") });
            xrLabel5.Dpi = 254F;
            xrLabel5.Font = new Font("Segoe UI", 12F);
            xrLabel5.LocationFloat = new PointFloat(1389.199F, 0F);
            xrLabel5.Name = "xrLabel5";
            xrLabel5.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel5.SizeF = new SizeF(296.6506F, 58.42F);
            xrLabel5.StylePriority.UseBorders = false;
            xrLabel5.StylePriority.UseFont = false;
            xrLabel5.StylePriority.UseTextAlignment = false;
            xrSummary2.FormatString = "{0:#.###}";
            xrSummary2.Running = SummaryRunning.Page;
            xrLabel5.Summary = xrSummary2;
            xrLabel5.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel12
            // 
            xrLabel12.Borders = BorderSide.Top;
            xrLabel12.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "CustoTotal") });
            xrLabel12.Dpi = 254F;
            xrLabel12.Font = new Font("Segoe UI", 12F);
            xrLabel12.LocationFloat = new PointFloat(1029.982F, 0F);
            xrLabel12.Name = "xrLabel12";
            xrLabel12.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel12.SizeF = new SizeF(359.2172F, 58.42F);
            xrLabel12.StylePriority.UseBorders = false;
            xrLabel12.StylePriority.UseFont = false;
            xrLabel12.StylePriority.UseTextAlignment = false;
            xrSummary3.FormatString = "{0:n2}";
            xrSummary3.Running = SummaryRunning.Page;
            xrLabel12.Summary = xrSummary3;
            xrLabel12.TextAlignment = TextAlignment.TopRight;
            // 
            // ImpressoItensNaoRelacionados
            // 
            Bands.AddRange(new Band[] { Detail, TopMargin, BottomMargin, PageFooter, PageHeader, GroupFooter1 });
            ComponentStorage.AddRange(new IComponent[] { objectDataSource1 });
            DataSource = objectDataSource1;
            Dpi = 254F;
            Margins = new System.Drawing.Printing.Margins(50, 50, 87, 101);
            PageHeight = 2970;
            PageWidth = 2100;
            PaperKind = System.Drawing.Printing.PaperKind.A4;
            ReportUnit = ReportUnit.TenthsOfAMillimeter;
            Version = "15.2";
            ((ISupportInitialize)xrTable1).EndInit();
            ((ISupportInitialize)objectDataSource1).EndInit();
            ((ISupportInitialize)this).EndInit();
        }
    }
}
