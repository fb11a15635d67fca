/*
 * Builds a printable summary of chained production orders with DevExpress XtraReports. Each order
 * prints its header data and produced product, then nested bands list the raw-material items of
 * every stage with a per-stage total, and a footer subreport summarises the items. Callers
 * construct it with the orders and then await ObterRelatorio, which attaches the data before the
 * report is shown. Items measured in hours get their text rewritten before printing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Industrias.OrdensProducao;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.Interfaces;

namespace Otus.Modulo.OrdensProducao.Reports
{
    public class ImpressoOrdensProducaoCadeia : XtraReport, IViewModelItemImprimirRelatorio, IViewModelImprimir
    {
        /// <summary>
        /// Orders to print; each use (subtitle, data source, item list) enumerates the sequence
        /// again.
        /// </summary>
        private readonly IEnumerable<OrdemProducaoDto> _dtos;

        private System.ComponentModel.IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private BindingSource bindingSource1;
        private CalculatedField toText;
        private CalculatedField descricaoMateriaPrima;
        private DetailReportBand DetailReport;
        private DetailBand Detail1;
        private DetailReportBand DetailReport1;
        private DetailBand Detail2;
        private ReportHeaderBand ReportHeader1;
        private XRLabel xrLabel22;
        private XRLabel xrLabel21;
        private XRLabel xrLabel18;
        private XRLabel xrLabel15;
        private XRLabel xrLabel11;
        private XRLabel xrLabel1;
        private XRLabel xrLabel5;
        private XRLabel xrLabel23;
        private XRLabel xrLabel16;
        private XRLabel xrLabel6;
        private XRLabel xrLabel17;
        private XRLabel xrLabel44;
        private XRLabel xrLabel13;
        private XRLabel xrLabel14;
        private XRLabel xrLabel10;
        private XRLabel xrLabel43;
        private XRLabel xrLabel7;
        private XRLabel xrLabel8;
        private XRLabel lblQtd;
        private XRLabel xrLabel2;
        private XRLabel lblUnidade;
        private XRLabel lblQtdUtilizada;
        private XRLine xrLine1;
        private GroupFooterBand GroupFooter1;
        private XRLabel lblTotalQtdNecessaria;
        private ReportFooterBand ReportFooter;
        private XRSubreport xrSubreport1;
        private XRLabel xrLabel4;
        private XRPictureBox imagem;
        private CalculatedField QuantidadeProduto;

        /// <summary>
        /// Only stores the orders; no data is bound until ObterRelatorio runs.
        /// </summary>
        public ImpressoOrdensProducaoCadeia(IEnumerable<OrdemProducaoDto> dtos)
        {
            _dtos = dtos;

            InitializeComponent();
        }

        public string TituloRelatorio => "Ordens de produção em cadeia resumido";
        /// <summary>
        /// Numbers are sorted ascending and joined with slashes, e.g. orders 12 and 5 give
        /// "Números: 5/12".
        /// </summary>
        public string SubTituloRelatorio => $"Números: {string.Join("/", _dtos.OrderBy(x => x.Numero).Select(x => x.Numero))}";
        public bool Retrato => true;

        public async Task<XtraReport> ObterRelatorio()
        {
            return await Task.Factory.StartNew(() =>
            {
                // Replaces the design-time bindingSource1 data source with the sorted orders.
                DataSource = _dtos.OrderBy(x => x.Numero);

                // Flattens the items of every stage of every order into one list for the
                // ResumoMateriaPrima subreport.
                var listaMateriaPrima = _dtos.SelectMany(x => x.Etapas.SelectMany(y => y.Itens)).ToListEmptyWhenNull();

                ((ResumoMateriaPrima) xrSubreport1.ReportSource).DataSource = listaMateriaPrima;

                return this;
            });
        }

        private void lblQtdUtilizada_BeforePrint(object sender, PrintEventArgs e)
        {
            // Only rows whose unit is "H" are rewritten; every other row keeps its bound quantity
            // text.
            if (lblUnidade.Text != "H") return;

            // Any parsing or formatting failure is swallowed, so the label keeps its bound text.
            try
            {
                var inteiro = (int) lblQtdUtilizada.Text.ToDecimal(10, 0);
                var minutos = (int) Math.Round((lblQtdUtilizada.Text.ToDecimal(10, 0) - inteiro) * 100) * 60;

                lblQtdUtilizada.Text = $"{(inteiro.ToStringLeftZero(3)).CopiarTexto(3)}:{minutos.ToStringLeftZero(2).CopiarTexto(2)}";
            }
            catch
            {
            }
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
        /// Lays the report out in tenths of a millimetre. Stages bind to "Etapas" and items to
        /// "Etapas.Itens". The group footer sums QuantidadeProduto, which is zero for "H" items, so
        /// hours never enter the total.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            XRSummary xrSummary1 = new XRSummary();
            this.Detail = new DetailBand();
            this.xrLabel4 = new XRLabel();
            this.imagem = new XRPictureBox();
            this.xrLine1 = new XRLine();
            this.xrLabel13 = new XRLabel();
            this.xrLabel14 = new XRLabel();
            this.xrLabel10 = new XRLabel();
            this.xrLabel43 = new XRLabel();
            this.xrLabel22 = new XRLabel();
            this.xrLabel21 = new XRLabel();
            this.xrLabel18 = new XRLabel();
            this.xrLabel15 = new XRLabel();
            this.xrLabel11 = new XRLabel();
            this.xrLabel1 = new XRLabel();
            this.xrLabel5 = new XRLabel();
            this.xrLabel23 = new XRLabel();
            this.xrLabel16 = new XRLabel();
            this.xrLabel6 = new XRLabel();
            this.xrLabel17 = new XRLabel();
            this.xrLabel44 = new XRLabel();
            this.TopMargin = new TopMarginBand();
            this.BottomMargin = new BottomMarginBand();
            this.bindingSource1 = new BindingSource(this.components);
            this.toText = new CalculatedField();
            this.descricaoMateriaPrima = new CalculatedField();
            this.DetailReport = new DetailReportBand();
            this.Detail1 = new DetailBand();
            this.DetailReport1 = new DetailReportBand();
            this.Detail2 = new DetailBand();
            this.xrLabel2 = new XRLabel();
            this.lblUnidade = new XRLabel();
            this.lblQtdUtilizada = new XRLabel();
            this.ReportHeader1 = new ReportHeaderBand();
            this.xrLabel7 = new XRLabel();
            this.xrLabel8 = new XRLabel();
            this.lblQtd = new XRLabel();
            this.GroupFooter1 = new GroupFooterBand();
            this.lblTotalQtdNecessaria = new XRLabel();
            this.ReportFooter = new ReportFooterBand();
            this.xrSubreport1 = new XRSubreport();
            this.QuantidadeProduto = new CalculatedField();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            this.Detail.Controls.AddRange(new XRControl[] {
            this.xrLabel4,
            this.imagem,
            this.xrLine1,
            this.xrLabel13,
            this.xrLabel14,
            this.xrLabel10,
            this.xrLabel43,
            this.xrLabel22,
            this.xrLabel21,
            this.xrLabel18,
            this.xrLabel15,
            this.xrLabel11,
            this.xrLabel1,
            this.xrLabel5,
            this.xrLabel23,
            this.xrLabel16,
            this.xrLabel6,
            this.xrLabel17,
            this.xrLabel44});
            this.Detail.Dpi = 254F;
            this.Detail.HeightF = 513.9266F;
            this.Detail.Name = "Detail";
            this.Detail.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            this.Detail.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrLabel4
            // 
            this.xrLabel4.BorderDashStyle = BorderDashStyle.Dot;
            this.xrLabel4.Borders = BorderSide.Bottom;
            this.xrLabel4.Dpi = 254F;
            this.xrLabel4.Font = new Font("Segoe UI Semibold", 11F);
            this.xrLabel4.LocationFloat = new DevExpress.Utils.PointFloat(1646F, 227.5416F);
            this.xrLabel4.Name = "xrLabel4";
            this.xrLabel4.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel4.SizeF = new SizeF(253.9996F, 58.42003F);
            this.xrLabel4.StylePriority.UseBorderDashStyle = false;
            this.xrLabel4.StylePriority.UseBorders = false;
            this.xrLabel4.StylePriority.UseFont = false;
            this.xrLabel4.StylePriority.UseTextAlignment = false;
            this.xrLabel4.Text = "Imagem";
            this.xrLabel4.TextAlignment = TextAlignment.TopCenter;
            // 
            // imagem
            // 
            this.imagem.Borders = BorderSide.None;
            this.imagem.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Image", null, "Imagem")});
            this.imagem.Dpi = 254F;
            this.imagem.LocationFloat = new DevExpress.Utils.PointFloat(1646F, 285.9616F);
            this.imagem.Name = "imagem";
            this.imagem.SizeF = new SizeF(253.9996F, 227.965F);
            this.imagem.Sizing = ImageSizeMode.Squeeze;
            this.imagem.StylePriority.UseBorders = false;
            // 
            // xrLine1
            // 
            this.xrLine1.Dpi = 254F;
            this.xrLine1.LineWidth = 3;
            this.xrLine1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 9F);
            this.xrLine1.Name = "xrLine1";
            this.xrLine1.SizeF = new SizeF(1900F, 5.291667F);
            // 
            // xrLabel13
            // 
            this.xrLabel13.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "ProdutoProduzidoDescricao")});
            this.xrLabel13.Dpi = 254F;
            this.xrLabel13.Font = new Font("Segoe UI", 11F);
            this.xrLabel13.LocationFloat = new DevExpress.Utils.PointFloat(0F, 285.9616F);
            this.xrLabel13.Name = "xrLabel13";
            this.xrLabel13.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel13.SizeF = new SizeF(1070.522F, 58.41995F);
            this.xrLabel13.StylePriority.UseFont = false;
            this.xrLabel13.Text = "xrLabel13";
            // 
            // xrLabel14
            // 
            this.xrLabel14.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "ProdutoProduzido.EstoqueSaida.Quantidade", "{0:0.####}")});
            this.xrLabel14.Dpi = 254F;
            this.xrLabel14.Font = new Font("Segoe UI", 11F);
            this.xrLabel14.LocationFloat = new DevExpress.Utils.PointFloat(1438.001F, 285.9616F);
            this.xrLabel14.Name = "xrLabel14";
            this.xrLabel14.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel14.SizeF = new SizeF(207.9993F, 58.41995F);
            this.xrLabel14.StylePriority.UseFont = false;
            this.xrLabel14.StylePriority.UseTextAlignment = false;
            this.xrLabel14.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel10
            // 
            this.xrLabel10.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "ProdutoProduzido.UnidadeMedida")});
            this.xrLabel10.Dpi = 254F;
            this.xrLabel10.Font = new Font("Segoe UI", 11F);
            this.xrLabel10.LocationFloat = new DevExpress.Utils.PointFloat(1070.522F, 285.9616F);
            this.xrLabel10.Name = "xrLabel10";
            this.xrLabel10.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel10.SizeF = new SizeF(158.458F, 58.41995F);
            this.xrLabel10.StylePriority.UseFont = false;
            this.xrLabel10.StylePriority.UseTextAlignment = false;
            this.xrLabel10.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel43
            // 
            this.xrLabel43.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Quantidade", "{0:0.####}")});
            this.xrLabel43.Dpi = 254F;
            this.xrLabel43.Font = new Font("Segoe UI", 11F);
            this.xrLabel43.LocationFloat = new DevExpress.Utils.PointFloat(1228.98F, 285.9616F);
            this.xrLabel43.Name = "xrLabel43";
            this.xrLabel43.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel43.SizeF = new SizeF(209.0209F, 58.42F);
            this.xrLabel43.StylePriority.UseFont = false;
            this.xrLabel43.StylePriority.UseTextAlignment = false;
            this.xrLabel43.Text = "xrLabel14";
            this.xrLabel43.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel22
            // 
            this.xrLabel22.Borders = BorderSide.None;
            this.xrLabel22.Dpi = 254F;
            this.xrLabel22.Font = new Font("Segoe UI", 12F);
            this.xrLabel22.LocationFloat = new DevExpress.Utils.PointFloat(0F, 39.28162F);
            this.xrLabel22.Name = "xrLabel22";
            this.xrLabel22.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel22.SizeF = new SizeF(214.3124F, 58.42F);
            this.xrLabel22.StylePriority.UseBorders = false;
            this.xrLabel22.StylePriority.UseFont = false;
            this.xrLabel22.StylePriority.UseTextAlignment = false;
            this.xrLabel22.Text = "Descrição:";
            this.xrLabel22.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrLabel21
            // 
            this.xrLabel21.Borders = BorderSide.None;
            this.xrLabel21.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Descricao")});
            this.xrLabel21.Dpi = 254F;
            this.xrLabel21.Font = new Font("Segoe UI Semibold", 12F);
            this.xrLabel21.LocationFloat = new DevExpress.Utils.PointFloat(214.3122F, 39.28162F);
            this.xrLabel21.Name = "xrLabel21";
            this.xrLabel21.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel21.SizeF = new SizeF(1685.688F, 58.42F);
            this.xrLabel21.StylePriority.UseBorders = false;
            this.xrLabel21.StylePriority.UseFont = false;
            this.xrLabel21.Text = "xrLabel21";
            // 
            // xrLabel18
            // 
            this.xrLabel18.Borders = BorderSide.None;
            this.xrLabel18.Dpi = 254F;
            this.xrLabel18.Font = new Font("Segoe UI", 12F);
            this.xrLabel18.LocationFloat = new DevExpress.Utils.PointFloat(0F, 97.70161F);
            this.xrLabel18.Name = "xrLabel18";
            this.xrLabel18.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel18.SizeF = new SizeF(336.0208F, 58.42F);
            this.xrLabel18.StylePriority.UseBorders = false;
            this.xrLabel18.StylePriority.UseFont = false;
            this.xrLabel18.StylePriority.UseTextAlignment = false;
            this.xrLabel18.Text = "Data de emissão:";
            this.xrLabel18.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrLabel15
            // 
            this.xrLabel15.Borders = BorderSide.None;
            this.xrLabel15.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "DataHoraEmissao", "{0:dd/MM/yyyy}")});
            this.xrLabel15.Dpi = 254F;
            this.xrLabel15.Font = new Font("Segoe UI Semibold", 12F);
            this.xrLabel15.LocationFloat = new DevExpress.Utils.PointFloat(336.0206F, 97.70161F);
            this.xrLabel15.Name = "xrLabel15";
            this.xrLabel15.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel15.SizeF = new SizeF(283.1041F, 58.42F);
            this.xrLabel15.StylePriority.UseBorders = false;
            this.xrLabel15.StylePriority.UseFont = false;
            this.xrLabel15.StylePriority.UseTextAlignment = false;
            this.xrLabel15.Text = "xrLabel15";
            this.xrLabel15.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel11
            // 
            this.xrLabel11.Borders = BorderSide.None;
            this.xrLabel11.Dpi = 254F;
            this.xrLabel11.Font = new Font("Segoe UI", 12F);
            this.xrLabel11.LocationFloat = new DevExpress.Utils.PointFloat(1175.041F, 97.70161F);
            this.xrLabel11.Name = "xrLabel11";
            this.xrLabel11.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel11.SizeF = new SizeF(209.0208F, 58.42F);
            this.xrLabel11.StylePriority.UseBorders = false;
            this.xrLabel11.StylePriority.UseFont = false;
            this.xrLabel11.StylePriority.UseTextAlignment = false;
            this.xrLabel11.Text = "Situação:";
            this.xrLabel11.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrLabel1
            // 
            this.xrLabel1.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Situacao.Descricao")});
            this.xrLabel1.Dpi = 254F;
            this.xrLabel1.Font = new Font("Segoe UI Semibold", 12F);
            this.xrLabel1.LocationFloat = new DevExpress.Utils.PointFloat(1384.062F, 97.70161F);
            this.xrLabel1.Name = "xrLabel1";
            this.xrLabel1.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel1.SizeF = new SizeF(515.9377F, 58.42F);
            this.xrLabel1.StylePriority.UseFont = false;
            this.xrLabel1.StylePriority.UseTextAlignment = false;
            this.xrLabel1.Text = "xrLabel4";
            this.xrLabel1.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrLabel5
            // 
            this.xrLabel5.Borders = BorderSide.None;
            this.xrLabel5.Dpi = 254F;
            this.xrLabel5.Font = new Font("Segoe UI", 12F);
            this.xrLabel5.LocationFloat = new DevExpress.Utils.PointFloat(0F, 156.1216F);
            this.xrLabel5.Name = "xrLabel5";
            this.xrLabel5.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel5.SizeF = new SizeF(254F, 58.41999F);
            this.xrLabel5.StylePriority.UseBorders = false;
            this.xrLabel5.StylePriority.UseFont = false;
            this.xrLabel5.StylePriority.UseTextAlignment = false;
            this.xrLabel5.Text = "Observação:";
            this.xrLabel5.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrLabel23
            // 
            this.xrLabel23.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Observacao")});
            this.xrLabel23.Dpi = 254F;
            this.xrLabel23.Font = new Font("Segoe UI Semibold", 12F);
            this.xrLabel23.LocationFloat = new DevExpress.Utils.PointFloat(253.9998F, 156.1216F);
            this.xrLabel23.Name = "xrLabel23";
            this.xrLabel23.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel23.SizeF = new SizeF(1646F, 58.41999F);
            this.xrLabel23.StylePriority.UseFont = false;
            this.xrLabel23.StylePriority.UseTextAlignment = false;
            this.xrLabel23.Text = "xrLabel23";
            this.xrLabel23.TextAlignment = TextAlignment.TopJustify;
            // 
            // xrLabel16
            // 
            this.xrLabel16.BorderDashStyle = BorderDashStyle.Dot;
            this.xrLabel16.Borders = BorderSide.Bottom;
            this.xrLabel16.Dpi = 254F;
            this.xrLabel16.Font = new Font("Segoe UI Semibold", 11F);
            this.xrLabel16.LocationFloat = new DevExpress.Utils.PointFloat(0F, 227.5416F);
            this.xrLabel16.Name = "xrLabel16";
            this.xrLabel16.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel16.SizeF = new SizeF(1070.522F, 58.42003F);
            this.xrLabel16.StylePriority.UseBorderDashStyle = false;
            this.xrLabel16.StylePriority.UseBorders = false;
            this.xrLabel16.StylePriority.UseFont = false;
            this.xrLabel16.Text = "Produto produzido";
            // 
            // xrLabel6
            // 
            this.xrLabel6.BorderDashStyle = BorderDashStyle.Dot;
            this.xrLabel6.Borders = BorderSide.Bottom;
            this.xrLabel6.Dpi = 254F;
            this.xrLabel6.Font = new Font("Segoe UI Semibold", 11F);
            this.xrLabel6.LocationFloat = new DevExpress.Utils.PointFloat(1070.522F, 227.5416F);
            this.xrLabel6.Name = "xrLabel6";
            this.xrLabel6.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel6.SizeF = new SizeF(158.4583F, 58.42003F);
            this.xrLabel6.StylePriority.UseBorderDashStyle = false;
            this.xrLabel6.StylePriority.UseBorders = false;
            this.xrLabel6.StylePriority.UseFont = false;
            this.xrLabel6.StylePriority.UseTextAlignment = false;
            this.xrLabel6.Text = "Unidade";
            this.xrLabel6.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel17
            // 
            this.xrLabel17.BorderDashStyle = BorderDashStyle.Dot;
            this.xrLabel17.Borders = BorderSide.Bottom;
            this.xrLabel17.Dpi = 254F;
            this.xrLabel17.Font = new Font("Segoe UI Semibold", 11F);
            this.xrLabel17.LocationFloat = new DevExpress.Utils.PointFloat(1228.98F, 227.5416F);
            this.xrLabel17.Name = "xrLabel17";
            this.xrLabel17.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel17.SizeF = new SizeF(209.0209F, 58.42003F);
            this.xrLabel17.StylePriority.UseBorderDashStyle = false;
            this.xrLabel17.StylePriority.UseBorders = false;
            this.xrLabel17.StylePriority.UseFont = false;
            this.xrLabel17.StylePriority.UseTextAlignment = false;
            this.xrLabel17.Text = "Prevista";
            this.xrLabel17.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel44
            // 
            this.xrLabel44.BorderDashStyle = BorderDashStyle.Dot;
            this.xrLabel44.Borders = BorderSide.Bottom;
            this.xrLabel44.Dpi = 254F;
            this.xrLabel44.Font = new Font("Segoe UI Semibold", 11F);
            this.xrLabel44.LocationFloat = new DevExpress.Utils.PointFloat(1438.001F, 227.5416F);
            this.xrLabel44.Name = "xrLabel44";
            this.xrLabel44.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel44.SizeF = new SizeF(207.9993F, 58.42003F);
            this.xrLabel44.StylePriority.UseBorderDashStyle = false;
            this.xrLabel44.StylePriority.UseBorders = false;
            this.xrLabel44.StylePriority.UseFont = false;
            this.xrLabel44.StylePriority.UseTextAlignment = false;
            this.xrLabel44.Text = "Produzida";
            this.xrLabel44.TextAlignment = TextAlignment.TopCenter;
            // 
            // TopMargin
            // 
            this.TopMargin.Dpi = 254F;
            this.TopMargin.HeightF = 0F;
            this.TopMargin.Name = "TopMargin";
            this.TopMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            this.TopMargin.TextAlignment = TextAlignment.TopLeft;
            // 
            // BottomMargin
            // 
            this.BottomMargin.Dpi = 254F;
            this.BottomMargin.HeightF = 65.29931F;
            this.BottomMargin.Name = "BottomMargin";
            this.BottomMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            this.BottomMargin.TextAlignment = TextAlignment.TopLeft;
            // 
            // bindingSource1
            // 
            this.bindingSource1.DataSource = typeof(OrdemProducaoDto);
            // 
            // toText
            // 
            this.toText.DataMember = "FichaTecnicaDto.EtapasProducao";
            this.toText.Expression = "Concat(PadLeft([Hora], 2, '0'), ':', PadLeft([Minuto], 2, '0'), ':', PadLeft([Segundo], 2, '0'))";
            this.toText.Name = "toText";
            // 
            // descricaoMateriaPrima
            // 
            this.descricaoMateriaPrima.DataMember = "Itens";
            this.descricaoMateriaPrima.Expression = "Iif([PossuiOrdemProducaoVinculada] == False, [ProdutoDescricao] ,[OrdemProducaoVinculadaDescricao])";
            this.descricaoMateriaPrima.FieldType = FieldType.String;
            this.descricaoMateriaPrima.Name = "descricaoMateriaPrima";
            // 
            // DetailReport
            // 
            this.DetailReport.Bands.AddRange(new Band[] {
            this.Detail1,
            this.DetailReport1});
            this.DetailReport.DataMember = "Etapas";
            this.DetailReport.DataSource = this.bindingSource1;
            this.DetailReport.Dpi = 254F;
            this.DetailReport.Level = 0;
            this.DetailReport.Name = "DetailReport";
            // 
            // Detail1
            // 
            this.Detail1.Dpi = 254F;
            this.Detail1.HeightF = 0F;
            this.Detail1.Name = "Detail1";
            // 
            // DetailReport1
            // 
            this.DetailReport1.Bands.AddRange(new Band[] {
            this.Detail2,
            this.ReportHeader1,
            this.GroupFooter1});
            this.DetailReport1.DataMember = "Etapas.Itens";
            this.DetailReport1.DataSource = this.bindingSource1;
            this.DetailReport1.Dpi = 254F;
            this.DetailReport1.Level = 0;
            this.DetailReport1.Name = "DetailReport1";
            // 
            // Detail2
            // 
            this.Detail2.Controls.AddRange(new XRControl[] {
            this.xrLabel2,
            this.lblUnidade,
            this.lblQtdUtilizada});
            this.Detail2.Dpi = 254F;
            this.Detail2.HeightF = 58.42F;
            this.Detail2.Name = "Detail2";
            // 
            // xrLabel2
            // 
            this.xrLabel2.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Etapas.Itens.ProdutoDescricao")});
            this.xrLabel2.Dpi = 254F;
            this.xrLabel2.LocationFloat = new DevExpress.Utils.PointFloat(44.97827F, 0F);
            this.xrLabel2.Name = "xrLabel2";
            this.xrLabel2.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel2.SizeF = new SizeF(1388.334F, 58.42F);
            this.xrLabel2.StylePriority.UseTextAlignment = false;
            this.xrLabel2.TextAlignment = TextAlignment.BottomLeft;
            // 
            // lblUnidade
            // 
            this.lblUnidade.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Etapas.Itens.UnidadeMedida")});
            this.lblUnidade.Dpi = 254F;
            this.lblUnidade.LocationFloat = new DevExpress.Utils.PointFloat(1433.312F, 0F);
            this.lblUnidade.Name = "lblUnidade";
            this.lblUnidade.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.lblUnidade.SizeF = new SizeF(166.6873F, 58.41998F);
            this.lblUnidade.StylePriority.UseTextAlignment = false;
            this.lblUnidade.TextAlignment = TextAlignment.BottomCenter;
            // 
            // lblQtdUtilizada
            // 
            this.lblQtdUtilizada.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Etapas.Itens.QuantidadeNecessaria", "{0:0.########}")});
            this.lblQtdUtilizada.Dpi = 254F;
            this.lblQtdUtilizada.LocationFloat = new DevExpress.Utils.PointFloat(1600F, 0F);
            this.lblQtdUtilizada.Name = "lblQtdUtilizada";
            this.lblQtdUtilizada.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.lblQtdUtilizada.SizeF = new SizeF(300F, 58.42F);
            this.lblQtdUtilizada.StylePriority.UseTextAlignment = false;
            this.lblQtdUtilizada.TextAlignment = TextAlignment.BottomRight;
            this.lblQtdUtilizada.BeforePrint += new PrintEventHandler(this.lblQtdUtilizada_BeforePrint);
            // 
            // ReportHeader1
            // 
            this.ReportHeader1.Controls.AddRange(new XRControl[] {
            this.xrLabel7,
            this.xrLabel8,
            this.lblQtd});
            this.ReportHeader1.Dpi = 254F;
            this.ReportHeader1.HeightF = 58.42001F;
            this.ReportHeader1.Name = "ReportHeader1";
            // 
            // xrLabel7
            // 
            this.xrLabel7.BorderDashStyle = BorderDashStyle.Dot;
            this.xrLabel7.Borders = BorderSide.Bottom;
            this.xrLabel7.Dpi = 254F;
            this.xrLabel7.Font = new Font("Segoe UI Semibold", 10F);
            this.xrLabel7.LocationFloat = new DevExpress.Utils.PointFloat(44.97884F, 0F);
            this.xrLabel7.Name = "xrLabel7";
            this.xrLabel7.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel7.SizeF = new SizeF(1388.333F, 58.42001F);
            this.xrLabel7.StylePriority.UseBorderDashStyle = false;
            this.xrLabel7.StylePriority.UseBorders = false;
            this.xrLabel7.StylePriority.UseFont = false;
            this.xrLabel7.StylePriority.UseTextAlignment = false;
            this.xrLabel7.Text = "Matéria-prima";
            this.xrLabel7.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel8
            // 
            this.xrLabel8.BorderDashStyle = BorderDashStyle.Dot;
            this.xrLabel8.Borders = BorderSide.Bottom;
            this.xrLabel8.Dpi = 254F;
            this.xrLabel8.Font = new Font("Segoe UI Semibold", 10F);
            this.xrLabel8.LocationFloat = new DevExpress.Utils.PointFloat(1433.312F, 0F);
            this.xrLabel8.Name = "xrLabel8";
            this.xrLabel8.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel8.SizeF = new SizeF(166.6874F, 58.42001F);
            this.xrLabel8.StylePriority.UseBorderDashStyle = false;
            this.xrLabel8.StylePriority.UseBorders = false;
            this.xrLabel8.StylePriority.UseFont = false;
            this.xrLabel8.StylePriority.UseTextAlignment = false;
            this.xrLabel8.Text = "Unidade";
            this.xrLabel8.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // lblQtd
            // 
            this.lblQtd.BorderDashStyle = BorderDashStyle.Dot;
            this.lblQtd.Borders = BorderSide.Bottom;
            this.lblQtd.Dpi = 254F;
            this.lblQtd.Font = new Font("Segoe UI Semibold", 10F);
            this.lblQtd.LocationFloat = new DevExpress.Utils.PointFloat(1600F, 0F);
            this.lblQtd.Name = "lblQtd";
            this.lblQtd.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.lblQtd.SizeF = new SizeF(299.9999F, 58.42001F);
            this.lblQtd.StylePriority.UseBorderDashStyle = false;
            this.lblQtd.StylePriority.UseBorders = false;
            this.lblQtd.StylePriority.UseFont = false;
            this.lblQtd.StylePriority.UseTextAlignment = false;
            this.lblQtd.Text = "Qtd necessária";
            this.lblQtd.TextAlignment = TextAlignment.MiddleRight;
            // 
            // GroupFooter1
            // 
            this.GroupFooter1.Controls.AddRange(new XRControl[] {
            this.lblTotalQtdNecessaria});
            this.GroupFooter1.Dpi = 254F;
            this.GroupFooter1.HeightF = 58.42F;
            this.GroupFooter1.Name = "GroupFooter1";
            // 
            // lblTotalQtdNecessaria
            // 
            this.lblTotalQtdNecessaria.Borders = BorderSide.Top;
            this.lblTotalQtdNecessaria.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Etapas.Itens.QuantidadeProduto")});
            this.lblTotalQtdNecessaria.Dpi = 254F;
            this.lblTotalQtdNecessaria.Font = new Font("Segoe UI", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblTotalQtdNecessaria.LocationFloat = new DevExpress.Utils.PointFloat(1600F, 0F);
            this.lblTotalQtdNecessaria.Name = "lblTotalQtdNecessaria";
            this.lblTotalQtdNecessaria.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.lblTotalQtdNecessaria.SizeF = new SizeF(300F, 58.42F);
            this.lblTotalQtdNecessaria.StylePriority.UseBorders = false;
            this.lblTotalQtdNecessaria.StylePriority.UseFont = false;
            this.lblTotalQtdNecessaria.StylePriority.UseTextAlignment = false;
            xrSummary1.FormatString = "{0:0.########}";
            xrSummary1.Running = SummaryRunning.Group;
            this.lblTotalQtdNecessaria.Summary = xrSummary1;
            this.lblTotalQtdNecessaria.TextAlignment = TextAlignment.BottomRight;
            // 
            // ReportFooter
            // 
            this.ReportFooter.Controls.AddRange(new XRControl[] {
            this.xrSubreport1});
            this.ReportFooter.Dpi = 254F;
            this.ReportFooter.HeightF = 113.7708F;
            this.ReportFooter.Name = "ReportFooter";
            // 
            // xrSubreport1
            // 
            this.xrSubreport1.Dpi = 254F;
            this.xrSubreport1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 55.35084F);
            this.xrSubreport1.Name = "xrSubreport1";
            this.xrSubreport1.ReportSource = new ResumoMateriaPrima();
            this.xrSubreport1.SizeF = new SizeF(1900F, 58.41999F);
            // 
            // QuantidadeProduto
            // 
            this.QuantidadeProduto.DataMember = "Etapas.Itens";
            this.QuantidadeProduto.Expression = "Iif([UnidadeMedida] == 'H', 0, [QuantidadeNecessaria])";
            this.QuantidadeProduto.Name = "QuantidadeProduto";
            // 
            // ImpressoOrdensProducaoCadeia
            // 
            this.Bands.AddRange(new Band[] {
            this.Detail,
            this.TopMargin,
            this.BottomMargin,
            this.DetailReport,
            this.ReportFooter});
            this.CalculatedFields.AddRange(new CalculatedField[] {
            this.toText,
            this.descricaoMateriaPrima,
            this.QuantidadeProduto});
            this.DataSource = this.bindingSource1;
            this.Dpi = 254F;
            this.Font = new Font("Segoe UI", 10F);
            this.Margins = new Margins(0, 0, 0, 65);
            this.PageHeight = 2794;
            this.PageWidth = 1900;
            this.PaperKind = PaperKind.Custom;
            this.ReportUnit = ReportUnit.TenthsOfAMillimeter;
            this.Version = "15.2";
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }
    }
}
