/*
 * Builds a portrait A4 report of one composite product with its prices and its list of components.
 * The constructor lays out the report, then adds one selection parameter whose callback rejects
 * any product whose type is not a composition. ObterRelatorio requests compositions for the
 * selected reference, makes them the DataSource and returns the report itself, so a product must
 * be selected before it is called. The Detail band prints each composition's header, and
 * DetailReport prints one row per item of its Componentes list, with footer sums.
 */
#region USINGS

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Report.Events;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels.Tipos;

#endregion

namespace Otus.Modulo.Relatorios.Reports.ProdutoServico
{
    public class Composicao : XtraReport, IRelatorioParametros, IRelatorioGeracaoAutomatica
    {
        #region ATTRIBUTES
        /// <summary>
        /// Selection parameter shared by the constructor, which registers it, and ObterRelatorio,
        /// which reads its Referencia.
        /// </summary>
        private readonly SelecaoProdutoServicoEmpresaViewModel _composicao;
        private bool _favorito;
        #endregion

        #region DESIGNER
        private IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private XRLabel xrLabel6;
        private XRLabel xrLabel5;
        private XRLabel xrLabel4;
        private XRLabel xrLabel3;
        private XRLabel xrLabel2;
        private XRLabel xrLabel1;
        private XRLabel xrLabel17;
        private XRLabel xrLabel15;
        private XRLabel xrLabel13;
        private XRLabel xrLabel11;
        private XRLabel xrLabel10;
        private XRLabel xrLabel9;
        private XRLabel xrLabel20;
        private XRLine xrLine2;
        private XRLabel xrLabel19;
        private GroupFooterBand GroupFooter2;
        private XRLabel xrLabel18;
        private XRLabel xrLabel16;
        private XRLabel xrLabel7;
        private XRLabel xrLabel12;
        private XRLabel xrLabel8;
        private XRLabel xrLabel14;
        private DetailBand Detail1;
        private DetailReportBand DetailReport;
        private BindingSource bindingSource1;
        private XRLabel xrLabel21;
        private XRLabel xrLabel23;
        private XRLabel xrLabel22;
        private XRLabel xrLabel24;
        private XRLabel xrLabel25;
        #endregion

        #region PROPERTIES
        public IList<TipoViewModelBase> Parametros { get; protected set; } = new List<TipoViewModelBase>();
        #endregion

        #region CONSTRUCTORS
        public Composicao()
        {
            InitializeComponent();

            // ValidarTipoComposicao is handed over as the selection callback, so a product of any
            // other type is refused at selection time.
            _composicao = new SelecaoProdutoServicoEmpresaViewModel(new SelecaoDto {Titulo = "Composição"}, "ProdutoServicoListaView", ValidarTipoComposicao);
            Parametros.Add(_composicao);
        }
        #endregion

        /// <summary>
        /// Rejection is signalled only by throwing; a composition passes silently.
        /// </summary>
        private void ValidarTipoComposicao(ProdutoServicoEmpresaDto produtoServicoEmpresa)
        {
            if (produtoServicoEmpresa.ProdutoServico.Tipo != TipoProdutoServico.Composicao)
            {
                throw new Exception("Produto selecionado diferente de composição!");
            }
        }

        #region INTERFACE IRELATORIOPARAMETROS
        public string TituloRelatorio
        {
            get { return "Composição"; }
        }

        public string SubTituloRelatorio
        {
            get { return string.Empty; }
        }

        public bool Retrato
        {
            get { return true; }
        }

        public async Task<XtraReport> ObterRelatorio()
        {
            // Each returned ComposicaoDto repeats the Detail band, and DetailReport then walks
            // that item's Componentes.
            var composicoes = await DadosSistema.GetService().Canal<IProdutoServicoRelatorioModuleService, Task<IEnumerable<ComposicaoDto>>>(x => x.ObterComposicoes(_composicao.Referencia));
            // Replaces the design-time binding source, which was typed as ComposicaoDto, so the
            // bound field names still match.
            DataSource = composicoes;
            return this;
        }

        public string DescricaoDetalhada
        {
            get { return "Relação de composição e componentes vinculados."; }
        }

        public bool Favorito
        {
            get { return _favorito; }
            set
            {
                _favorito = value; 
                // Publishes on every assignment, even when the value does not change.
                DadosSistema.GetEventPublisher().Publish(new FavoritouRelatorioEvent(this, value));
            }
        }
        #endregion

        #region DESIGNER METHODS
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// ReportUnit is tenths of a millimetre at 254 Dpi, so PageWidth 2100 by PageHeight 2970 is
        /// 210 by 297 mm, and a 58.42-unit row is 5.842 mm tall. The three summaries run per Group,
        /// so the footer totals of quantity, sale total and cost total restart for each composition
        /// instead of carrying over to the next.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            XRSummary xrSummary1 = new XRSummary();
            XRSummary xrSummary2 = new XRSummary();
            XRSummary xrSummary3 = new XRSummary();
            this.Detail = new DetailBand();
            this.xrLabel21 = new XRLabel();
            this.xrLabel1 = new XRLabel();
            this.xrLabel4 = new XRLabel();
            this.xrLabel2 = new XRLabel();
            this.xrLabel3 = new XRLabel();
            this.xrLabel5 = new XRLabel();
            this.xrLabel17 = new XRLabel();
            this.xrLabel15 = new XRLabel();
            this.xrLabel13 = new XRLabel();
            this.xrLabel11 = new XRLabel();
            this.xrLabel10 = new XRLabel();
            this.xrLabel9 = new XRLabel();
            this.xrLabel6 = new XRLabel();
            this.TopMargin = new TopMarginBand();
            this.BottomMargin = new BottomMarginBand();
            this.xrLabel20 = new XRLabel();
            this.xrLine2 = new XRLine();
            this.xrLabel19 = new XRLabel();
            this.GroupFooter2 = new GroupFooterBand();
            this.xrLabel23 = new XRLabel();
            this.xrLabel18 = new XRLabel();
            this.xrLabel16 = new XRLabel();
            this.xrLabel7 = new XRLabel();
            this.xrLabel12 = new XRLabel();
            this.xrLabel8 = new XRLabel();
            this.xrLabel14 = new XRLabel();
            this.Detail1 = new DetailBand();
            this.xrLabel22 = new XRLabel();
            this.DetailReport = new DetailReportBand();
            this.bindingSource1 = new BindingSource(this.components);
            this.xrLabel24 = new XRLabel();
            this.xrLabel25 = new XRLabel();
            ((ISupportInitialize)(this.bindingSource1)).BeginInit();
            ((ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            this.Detail.Controls.AddRange(new XRControl[] {
            this.xrLabel24,
            this.xrLabel21,
            this.xrLabel1,
            this.xrLabel4,
            this.xrLabel2,
            this.xrLabel3,
            this.xrLabel5,
            this.xrLabel17,
            this.xrLabel15,
            this.xrLabel13,
            this.xrLabel11,
            this.xrLabel10,
            this.xrLabel9,
            this.xrLabel6});
            this.Detail.Dpi = 254F;
            this.Detail.HeightF = 244F;
            this.Detail.Name = "Detail";
            this.Detail.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            this.Detail.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrLabel21
            // 
            this.xrLabel21.Dpi = 254F;
            this.xrLabel21.Font = new Font("Segoe UI Semibold", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel21.LocationFloat = new PointFloat(1421.506F, 185.1025F);
            this.xrLabel21.Name = "xrLabel21";
            this.xrLabel21.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel21.SizeF = new SizeF(228.7023F, 58.41998F);
            this.xrLabel21.StylePriority.UseFont = false;
            this.xrLabel21.StylePriority.UseTextAlignment = false;
            this.xrLabel21.Text = "Venda total";
            this.xrLabel21.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel1
            // 
            this.xrLabel1.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "CodigoDescricao")});
            this.xrLabel1.Dpi = 254F;
            this.xrLabel1.Font = new Font("Segoe UI", 12F, FontStyle.Bold);
            this.xrLabel1.LocationFloat = new PointFloat(2F, 0F);
            this.xrLabel1.Name = "xrLabel1";
            this.xrLabel1.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel1.SizeF = new SizeF(1419.4F, 58.42F);
            this.xrLabel1.StylePriority.UseFont = false;
            // 
            // xrLabel4
            // 
            this.xrLabel4.Dpi = 254F;
            this.xrLabel4.Font = new Font("Segoe UI", 12F, FontStyle.Bold);
            this.xrLabel4.LocationFloat = new PointFloat(1421.4F, 0F);
            this.xrLabel4.Name = "xrLabel4";
            this.xrLabel4.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel4.SizeF = new SizeF(327.5541F, 58.42F);
            this.xrLabel4.StylePriority.UseFont = false;
            this.xrLabel4.Text = "Preço de venda:";
            // 
            // xrLabel2
            // 
            this.xrLabel2.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "PrecoVenda", "{0:n2}")});
            this.xrLabel2.Dpi = 254F;
            this.xrLabel2.Font = new Font("Segoe UI", 12F, FontStyle.Bold);
            this.xrLabel2.LocationFloat = new PointFloat(1748.954F, 0F);
            this.xrLabel2.Name = "xrLabel2";
            this.xrLabel2.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel2.SizeF = new SizeF(350.6259F, 58.42F);
            this.xrLabel2.StylePriority.UseFont = false;
            this.xrLabel2.StylePriority.UseTextAlignment = false;
            this.xrLabel2.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel3
            // 
            this.xrLabel3.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "PrecoCusto", "{0:n2}")});
            this.xrLabel3.Dpi = 254F;
            this.xrLabel3.Font = new Font("Segoe UI", 12F, FontStyle.Bold);
            this.xrLabel3.LocationFloat = new PointFloat(1749.06F, 60.95998F);
            this.xrLabel3.Name = "xrLabel3";
            this.xrLabel3.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel3.SizeF = new SizeF(350.5197F, 58.42F);
            this.xrLabel3.StylePriority.UseFont = false;
            this.xrLabel3.StylePriority.UseTextAlignment = false;
            this.xrLabel3.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel5
            // 
            this.xrLabel5.Dpi = 254F;
            this.xrLabel5.Font = new Font("Segoe UI", 12F, FontStyle.Bold);
            this.xrLabel5.LocationFloat = new PointFloat(1421.506F, 60.96003F);
            this.xrLabel5.Name = "xrLabel5";
            this.xrLabel5.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel5.SizeF = new SizeF(327.5541F, 58.41999F);
            this.xrLabel5.StylePriority.UseFont = false;
            this.xrLabel5.StylePriority.UseTextAlignment = false;
            this.xrLabel5.Text = "Preço de custo:";
            this.xrLabel5.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel17
            // 
            this.xrLabel17.Dpi = 254F;
            this.xrLabel17.Font = new Font("Segoe UI Semibold", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel17.LocationFloat = new PointFloat(1883.622F, 185.1025F);
            this.xrLabel17.Name = "xrLabel17";
            this.xrLabel17.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel17.SizeF = new SizeF(216.3787F, 58.41998F);
            this.xrLabel17.StylePriority.UseFont = false;
            this.xrLabel17.StylePriority.UseTextAlignment = false;
            this.xrLabel17.Text = "Custo total";
            this.xrLabel17.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel15
            // 
            this.xrLabel15.Dpi = 254F;
            this.xrLabel15.Font = new Font("Segoe UI Semibold", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel15.LocationFloat = new PointFloat(1650.208F, 185.1025F);
            this.xrLabel15.Name = "xrLabel15";
            this.xrLabel15.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel15.SizeF = new SizeF(233.4132F, 58.41998F);
            this.xrLabel15.StylePriority.UseFont = false;
            this.xrLabel15.StylePriority.UseTextAlignment = false;
            this.xrLabel15.Text = "Preço custo";
            this.xrLabel15.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel13
            // 
            this.xrLabel13.Dpi = 254F;
            this.xrLabel13.Font = new Font("Segoe UI Semibold", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel13.LocationFloat = new PointFloat(1167.4F, 185.1025F);
            this.xrLabel13.Name = "xrLabel13";
            this.xrLabel13.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel13.SizeF = new SizeF(254F, 58.42F);
            this.xrLabel13.StylePriority.UseFont = false;
            this.xrLabel13.StylePriority.UseTextAlignment = false;
            this.xrLabel13.Text = "Preço venda";
            this.xrLabel13.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel11
            // 
            this.xrLabel11.Dpi = 254F;
            this.xrLabel11.Font = new Font("Segoe UI Semibold", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel11.LocationFloat = new PointFloat(990.1292F, 185.1025F);
            this.xrLabel11.Name = "xrLabel11";
            this.xrLabel11.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel11.SizeF = new SizeF(177.2709F, 58.41998F);
            this.xrLabel11.StylePriority.UseFont = false;
            this.xrLabel11.StylePriority.UseTextAlignment = false;
            this.xrLabel11.Text = "Qtd.";
            this.xrLabel11.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel10
            // 
            this.xrLabel10.Dpi = 254F;
            this.xrLabel10.Font = new Font("Segoe UI Semibold", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel10.LocationFloat = new PointFloat(187.8542F, 185.1025F);
            this.xrLabel10.Name = "xrLabel10";
            this.xrLabel10.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel10.SizeF = new SizeF(545.6292F, 58.41998F);
            this.xrLabel10.StylePriority.UseFont = false;
            this.xrLabel10.Text = "Descrição";
            // 
            // xrLabel9
            // 
            this.xrLabel9.Dpi = 254F;
            this.xrLabel9.Font = new Font("Segoe UI Semibold", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel9.LocationFloat = new PointFloat(0F, 185.1025F);
            this.xrLabel9.Name = "xrLabel9";
            this.xrLabel9.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel9.SizeF = new SizeF(187.8542F, 58.42F);
            this.xrLabel9.StylePriority.UseFont = false;
            this.xrLabel9.StylePriority.UseTextAlignment = false;
            this.xrLabel9.Text = "Código";
            this.xrLabel9.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrLabel6
            // 
            this.xrLabel6.Dpi = 254F;
            this.xrLabel6.Font = new Font("Segoe UI", 12F, FontStyle.Italic);
            this.xrLabel6.LocationFloat = new PointFloat(0F, 119.0625F);
            this.xrLabel6.Name = "xrLabel6";
            this.xrLabel6.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel6.SizeF = new SizeF(327.5541F, 58.42001F);
            this.xrLabel6.StylePriority.UseFont = false;
            this.xrLabel6.Text = "Componentes";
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
            this.BottomMargin.HeightF = 5F;
            this.BottomMargin.Name = "BottomMargin";
            this.BottomMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            this.BottomMargin.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrLabel20
            // 
            this.xrLabel20.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Componentes.CustoTotal")});
            this.xrLabel20.Dpi = 254F;
            this.xrLabel20.LocationFloat = new PointFloat(1883.622F, 7.620013F);
            this.xrLabel20.Name = "xrLabel20";
            this.xrLabel20.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel20.SizeF = new SizeF(216.3787F, 58.41999F);
            this.xrLabel20.StylePriority.UseTextAlignment = false;
            xrSummary1.FormatString = "{0:n2}";
            xrSummary1.Running = SummaryRunning.Group;
            this.xrLabel20.Summary = xrSummary1;
            this.xrLabel20.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLine2
            // 
            this.xrLine2.Dpi = 254F;
            this.xrLine2.LineWidth = 3;
            this.xrLine2.LocationFloat = new PointFloat(990.1292F, 0F);
            this.xrLine2.Name = "xrLine2";
            this.xrLine2.SizeF = new SizeF(1110.451F, 7.620013F);
            // 
            // xrLabel19
            // 
            this.xrLabel19.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Componentes.Quantidade")});
            this.xrLabel19.Dpi = 254F;
            this.xrLabel19.LocationFloat = new PointFloat(990.1292F, 7.620013F);
            this.xrLabel19.Name = "xrLabel19";
            this.xrLabel19.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel19.SizeF = new SizeF(177.2709F, 58.42F);
            this.xrLabel19.StylePriority.UseTextAlignment = false;
            xrSummary2.FormatString = "{0:n3}";
            xrSummary2.Running = SummaryRunning.Group;
            this.xrLabel19.Summary = xrSummary2;
            this.xrLabel19.TextAlignment = TextAlignment.TopCenter;
            // 
            // GroupFooter2
            // 
            this.GroupFooter2.Controls.AddRange(new XRControl[] {
            this.xrLabel23,
            this.xrLabel19,
            this.xrLine2,
            this.xrLabel20});
            this.GroupFooter2.Dpi = 254F;
            this.GroupFooter2.HeightF = 68.99998F;
            this.GroupFooter2.Name = "GroupFooter2";
            // 
            // xrLabel23
            // 
            this.xrLabel23.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Componentes.VendaTotal")});
            this.xrLabel23.Dpi = 254F;
            this.xrLabel23.LocationFloat = new PointFloat(1421.4F, 7.620014F);
            this.xrLabel23.Name = "xrLabel23";
            this.xrLabel23.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel23.SizeF = new SizeF(228.8082F, 58.41999F);
            this.xrLabel23.StylePriority.UseTextAlignment = false;
            xrSummary3.FormatString = "{0:n2}";
            xrSummary3.Running = SummaryRunning.Group;
            this.xrLabel23.Summary = xrSummary3;
            this.xrLabel23.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel18
            // 
            this.xrLabel18.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Componentes.CustoTotal", "{0:n2}")});
            this.xrLabel18.Dpi = 254F;
            this.xrLabel18.LocationFloat = new PointFloat(1883.622F, 0F);
            this.xrLabel18.Name = "xrLabel18";
            this.xrLabel18.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel18.SizeF = new SizeF(216.3782F, 58.42F);
            this.xrLabel18.StylePriority.UseTextAlignment = false;
            this.xrLabel18.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel16
            // 
            this.xrLabel16.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Componentes.PrecoCusto", "{0:n2}")});
            this.xrLabel16.Dpi = 254F;
            this.xrLabel16.LocationFloat = new PointFloat(1650.208F, 0F);
            this.xrLabel16.Name = "xrLabel16";
            this.xrLabel16.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel16.SizeF = new SizeF(233.4132F, 58.42F);
            this.xrLabel16.StylePriority.UseTextAlignment = false;
            this.xrLabel16.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel7
            // 
            this.xrLabel7.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Componentes.Codigo")});
            this.xrLabel7.Dpi = 254F;
            this.xrLabel7.LocationFloat = new PointFloat(0F, 0F);
            this.xrLabel7.Name = "xrLabel7";
            this.xrLabel7.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel7.SizeF = new SizeF(187.8542F, 58.42F);
            this.xrLabel7.StylePriority.UseTextAlignment = false;
            this.xrLabel7.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrLabel12
            // 
            this.xrLabel12.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Componentes.Quantidade", "{0:n3}")});
            this.xrLabel12.Dpi = 254F;
            this.xrLabel12.LocationFloat = new PointFloat(990.1292F, 0F);
            this.xrLabel12.Name = "xrLabel12";
            this.xrLabel12.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel12.SizeF = new SizeF(177.2709F, 58.42F);
            this.xrLabel12.StylePriority.UseTextAlignment = false;
            this.xrLabel12.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel8
            // 
            this.xrLabel8.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Componentes.Descricao")});
            this.xrLabel8.Dpi = 254F;
            this.xrLabel8.LocationFloat = new PointFloat(187.854F, 0F);
            this.xrLabel8.Name = "xrLabel8";
            this.xrLabel8.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel8.SizeF = new SizeF(545.6293F, 58.42F);
            // 
            // xrLabel14
            // 
            this.xrLabel14.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Componentes.PrecoVenda", "{0:n2}")});
            this.xrLabel14.Dpi = 254F;
            this.xrLabel14.LocationFloat = new PointFloat(1167.4F, 0F);
            this.xrLabel14.Name = "xrLabel14";
            this.xrLabel14.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel14.SizeF = new SizeF(254F, 58.42F);
            this.xrLabel14.StylePriority.UseTextAlignment = false;
            this.xrLabel14.TextAlignment = TextAlignment.TopRight;
            // 
            // Detail1
            // 
            this.Detail1.Controls.AddRange(new XRControl[] {
            this.xrLabel25,
            this.xrLabel22,
            this.xrLabel14,
            this.xrLabel8,
            this.xrLabel12,
            this.xrLabel7,
            this.xrLabel16,
            this.xrLabel18});
            this.Detail1.Dpi = 254F;
            this.Detail1.HeightF = 58.42F;
            this.Detail1.Name = "Detail1";
            // 
            // xrLabel22
            // 
            this.xrLabel22.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Componentes.VendaTotal", "{0:n2}")});
            this.xrLabel22.Dpi = 254F;
            this.xrLabel22.LocationFloat = new PointFloat(1421.4F, 0F);
            this.xrLabel22.Name = "xrLabel22";
            this.xrLabel22.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel22.SizeF = new SizeF(228.8083F, 58.42F);
            this.xrLabel22.StylePriority.UseTextAlignment = false;
            this.xrLabel22.TextAlignment = TextAlignment.TopRight;
            // 
            // DetailReport
            // 
            this.DetailReport.Bands.AddRange(new Band[] {
            this.Detail1,
            this.GroupFooter2});
            this.DetailReport.DataMember = "Componentes";
            this.DetailReport.DataSource = this.bindingSource1;
            this.DetailReport.Dpi = 254F;
            this.DetailReport.Level = 0;
            this.DetailReport.Name = "DetailReport";
            // 
            // bindingSource1
            // 
            this.bindingSource1.DataSource = typeof(ComposicaoDto);
            // 
            // xrLabel24
            // 
            this.xrLabel24.Dpi = 254F;
            this.xrLabel24.Font = new Font("Segoe UI Semibold", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel24.LocationFloat = new PointFloat(733.4833F, 185.1025F);
            this.xrLabel24.Name = "xrLabel24";
            this.xrLabel24.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel24.SizeF = new SizeF(256.6458F, 58.41998F);
            this.xrLabel24.StylePriority.UseFont = false;
            this.xrLabel24.StylePriority.UseTextAlignment = false;
            this.xrLabel24.Text = "Qtd. Disponível";
            this.xrLabel24.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel25
            // 
            this.xrLabel25.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Componentes.QuantidadeDisponivel", "{0:n3}")});
            this.xrLabel25.Dpi = 254F;
            this.xrLabel25.LocationFloat = new PointFloat(733.4833F, 0F);
            this.xrLabel25.Name = "xrLabel25";
            this.xrLabel25.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel25.SizeF = new SizeF(256.6458F, 58.42F);
            this.xrLabel25.StylePriority.UseTextAlignment = false;
            this.xrLabel25.TextAlignment = TextAlignment.TopCenter;
            // 
            // Composicao
            // 
            this.Bands.AddRange(new Band[] {
            this.Detail,
            this.TopMargin,
            this.BottomMargin,
            this.DetailReport});
            this.DataSource = this.bindingSource1;
            this.Dpi = 254F;
            this.Font = new Font("Segoe UI", 10F);
            this.Margins = new Margins(0, 0, 0, 5);
            this.PageHeight = 2970;
            this.PageWidth = 2100;
            this.PaperKind = PaperKind.A4;
            this.ReportUnit = ReportUnit.TenthsOfAMillimeter;
            this.Version = "15.2";
            ((ISupportInitialize)(this.bindingSource1)).EndInit();
            ((ISupportInitialize)(this)).EndInit();
        }
        #endregion
    }
}
