/*
 * Builds a printable stock check report: one block per product, with its movements. The
 * constructor registers two parameters, a product selection and a divergence-only flag, in
 * Parametros. ObterRelatorio sends the selected product's Referencia to the remote report service
 * and optionally keeps only rows whose Valido is false. It then binds the rows as DataSource and
 * returns the same instance. InitializeComponent defines the layout, nested entry and exit lists
 * and formatting rules. The Favorito setter publishes an event.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Threading.Tasks;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.ViewModels.Tipos;
using Otus.Infraestrutura.Models;
using DevExpress.DataAccess.ObjectBinding;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Report.Events;

namespace Otus.Modulo.Relatorios.Reports.ProdutoServico
{
    public class ConferenciaEstoque : XtraReport, IRelatorioParametros, IViewModelItemImprimirRelatorio, IViewModelImprimir, System.IDisposable, IRelatorioGeracaoAutomatica
    {
        /// <summary>
        /// When Valor is true, ObterRelatorio keeps only rows whose Valido is false.
        /// </summary>
        private readonly BoleanoViewModel _mostrarSomenteDivergencia;
        /// <summary>
        /// Its Referencia is the only argument passed to the service call.
        /// </summary>
        private readonly SelecaoProdutoServicoEmpresaViewModel _produtoServicoEmpresa;
        /// <summary>
        /// Filled by the constructor in a fixed order: the product selection first, then the
        /// divergence flag.
        /// </summary>
        public IList<TipoViewModelBase> Parametros { get; protected set; } = new List<TipoViewModelBase>();

        private IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private ObjectDataSource objectDataSource1;
        private XRLabel xrLabel21;
        private XRLabel xrLabel2;
        private XRLabel xrLabel1;
        private DetailReportBand DetailReport;
        private DetailBand Detail1;
        private XRLabel xrLabel12;
        private XRLabel xrLabel6;
        private XRLabel xrLabel5;
        private XRLabel xrLabel4;
        private XRLabel xrLabel3;
        private DetailReportBand DetailReport1;
        private DetailBand Detail2;
        private XRLabel xrLabel22;
        private XRLabel xrLabel26;
        private XRLabel xrLabel20;
        private XRLabel xrLabel25;
        private XRLabel xrLabel17;
        private GroupHeaderBand GroupHeader2;
        private XRLabel xrLabel28;
        private GroupHeaderBand GroupHeader1;
        private XRLabel xrLabel29;
        private XRLabel xrLabel15;
        private XRLabel xrLabel30;
        private CalculatedField descricaoQtdEntradaTipoProduto;
        private XRLabel xrLabel31;
        private CalculatedField qtdEntradaTipoProduto;
        private XRLabel xrLabel32;
        private XRLabel xrLabel34;
        private XRLabel xrLabel33;
        private CalculatedField qtdSaidaTipoProduto;
        private CalculatedField descricaoQtdSaidaTipoProduto;
        private XRLabel xrLabel35;
        private XRLabel xrLabel24;
        private XRLabel xrLabel19;
        private XRLabel xrLabel18;
        private XRLabel xrLabel14;
        private XRLabel xrLabel13;
        private XRLabel xrLabel7;
        private XRLabel xrLabel8;
        private XRLabel xrLabel9;
        private XRLabel xrLabel10;
        private XRLabel xrLabel11;
        private XRLabel xrLabel27;
        private XRLabel xrLabel36;
        private XRLabel xrLabel37;
        private XRLabel xrLabel38;
        private XRLabel xrLabel39;
        private XRLabel xrLabel40;
        private FormattingRule movimentacoesEntradaVisivel;
        private FormattingRule movimentacoesSaidaVisivel;
        private XRLabel xrLabel43;
        private XRLabel xrLabel42;
        private FormattingRule qtdEntradaTipoProdutoVisivel;
        private XRLabel xrLabel41;
        private FormattingRule qtdSaidaTipoProdutoVisivel;
        private XRLabel xrLabel44;
        private FormattingRule invalido;
        private FormattingRule semRegistros;

        public ConferenciaEstoque()
        {
            // Sets DataSource to the designer object data source; ObterRelatorio later replaces it
            // with the fetched rows.
            InitializeComponent();

            _produtoServicoEmpresa =
                new SelecaoProdutoServicoEmpresaViewModel(new SelecaoDto { Titulo = "Produto" }, "ProdutoServicoListaView");
            Parametros.Add(_produtoServicoEmpresa);

            // Starts false, so by default every returned row is bound.
            _mostrarSomenteDivergencia = new BoleanoViewModel(new BoleanoDto { Titulo = "Mostrar somente produtos com divergência na quantidade", Valor = false}, "");
            Parametros.Add(_mostrarSomenteDivergencia);
        }

        public string TituloRelatorio => "Conferência de estoque";

        public string SubTituloRelatorio => string.Empty;

        public bool Retrato => true;

        /// <summary>
        /// Each call fetches again and overwrites DataSource on this same instance, so earlier
        /// results are not kept.
        /// </summary>
        public async Task<XtraReport> ObterRelatorio()
        {
            var dados =
                await DadosSistema.GetService()
                    .Canal<IProdutoServicoRelatorioModuleService, Task<IEnumerable<RelatorioConferenciaEstoqueDto>>>(
                        x =>
                        {
                            return x.ObterConferenciaEstoques(
                                _produtoServicoEmpresa.Referencia);
                        });

            // Where is deferred, so the filter runs when the report enumerates the rows; for
            // example, three rows with one marked Valido false and the flag set bind only that one
            // row.
            DataSource = _mostrarSomenteDivergencia.Valor ? dados.Where(x => x.Valido == false) : dados;

            return this;
        }

        public string DescricaoDetalhada =>
            "Conferência das quantidades em estoque. Se o produto não for informado, o relatório irá ignorar estes filtro.";

        private bool _favorito;

        public bool Favorito
        {
            get { return _favorito; }
            // Publishes on every assignment, even when the value is unchanged.
            set
            {
                _favorito = value;
                DadosSistema.GetEventPublisher().Publish(new FavoritouRelatorioEvent(this, value));
            }
        }

        /// <summary>
        /// The designer container also owns objectDataSource1, because it was created with
        /// components, so both are released here before the base report.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Detail rows are sorted by CodigoInterno ascending and kept together with their nested
        /// lists. The entry list is level 0 and the exit list is level 1, and each is hidden when
        /// its collection count is 0. The rules qtdEntradaTipoProdutoVisivel and
        /// qtdSaidaTipoProdutoVisivel hide the calculated lines and their +/- signs when the value
        /// is 0. semRegistros hides labels when the data source has no rows, and invalido colours
        /// the header light coral when Valido is false. Units are tenths of a millimetre on an A4
        /// page of 2100 by 2970.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            var resources = new ComponentResourceManager(typeof(ConferenciaEstoque));
            Detail = new DetailBand();
            xrLabel44 = new XRLabel();
            qtdSaidaTipoProdutoVisivel = new FormattingRule();
            xrLabel43 = new XRLabel();
            xrLabel42 = new XRLabel();
            qtdEntradaTipoProdutoVisivel = new FormattingRule();
            xrLabel41 = new XRLabel();
            xrLabel35 = new XRLabel();
            xrLabel34 = new XRLabel();
            xrLabel33 = new XRLabel();
            xrLabel32 = new XRLabel();
            xrLabel31 = new XRLabel();
            xrLabel15 = new XRLabel();
            xrLabel30 = new XRLabel();
            invalido = new FormattingRule();
            xrLabel29 = new XRLabel();
            xrLabel26 = new XRLabel();
            xrLabel20 = new XRLabel();
            xrLabel25 = new XRLabel();
            xrLabel17 = new XRLabel();
            xrLabel22 = new XRLabel();
            xrLabel21 = new XRLabel();
            xrLabel2 = new XRLabel();
            xrLabel1 = new XRLabel();
            TopMargin = new TopMarginBand();
            BottomMargin = new BottomMarginBand();
            DetailReport = new DetailReportBand();
            Detail1 = new DetailBand();
            xrLabel12 = new XRLabel();
            xrLabel6 = new XRLabel();
            xrLabel5 = new XRLabel();
            xrLabel4 = new XRLabel();
            xrLabel3 = new XRLabel();
            GroupHeader2 = new GroupHeaderBand();
            xrLabel24 = new XRLabel();
            xrLabel19 = new XRLabel();
            xrLabel18 = new XRLabel();
            xrLabel14 = new XRLabel();
            xrLabel13 = new XRLabel();
            xrLabel28 = new XRLabel();
            objectDataSource1 = new ObjectDataSource(components);
            movimentacoesEntradaVisivel = new FormattingRule();
            DetailReport1 = new DetailReportBand();
            Detail2 = new DetailBand();
            xrLabel7 = new XRLabel();
            xrLabel8 = new XRLabel();
            xrLabel9 = new XRLabel();
            xrLabel10 = new XRLabel();
            xrLabel11 = new XRLabel();
            GroupHeader1 = new GroupHeaderBand();
            xrLabel27 = new XRLabel();
            xrLabel36 = new XRLabel();
            xrLabel37 = new XRLabel();
            xrLabel38 = new XRLabel();
            xrLabel39 = new XRLabel();
            xrLabel40 = new XRLabel();
            movimentacoesSaidaVisivel = new FormattingRule();
            descricaoQtdEntradaTipoProduto = new CalculatedField();
            qtdEntradaTipoProduto = new CalculatedField();
            qtdSaidaTipoProduto = new CalculatedField();
            descricaoQtdSaidaTipoProduto = new CalculatedField();
            semRegistros = new FormattingRule();
            ((ISupportInitialize)objectDataSource1).BeginInit();
            ((ISupportInitialize)this).BeginInit();
            //
            // Detail
            //
            Detail.Controls.AddRange(new XRControl[] {
                xrLabel44, xrLabel43, xrLabel42, xrLabel41, xrLabel35, xrLabel34, xrLabel33, xrLabel32, xrLabel31, xrLabel15,
                xrLabel30, xrLabel29, xrLabel26, xrLabel20, xrLabel25, xrLabel17, xrLabel22, xrLabel21, xrLabel2, xrLabel1 });
            Detail.Dpi = 254F;
            Detail.Font = new Font("Segoe UI", 10F);
            Detail.HeightF = 499.9189F;
            Detail.KeepTogetherWithDetailReports = true;
            Detail.Name = "Detail";
            Detail.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            Detail.SortFields.AddRange(new GroupField[] { new GroupField("CodigoInterno", XRColumnSortOrder.Ascending) });
            Detail.StylePriority.UseFont = false;
            Detail.TextAlignment = TextAlignment.TopLeft;
            //
            // xrLabel44
            //
            xrLabel44.BorderDashStyle = BorderDashStyle.Dot;
            xrLabel44.Borders = BorderSide.None;
            xrLabel44.Dpi = 254F;
            xrLabel44.Font = new Font("Segoe UI", 10F);
            xrLabel44.FormattingRules.Add(semRegistros);
            xrLabel44.FormattingRules.Add(qtdSaidaTipoProdutoVisivel);
            xrLabel44.LocationFloat = new PointFloat(96.10464F, 324.6591F);
            xrLabel44.Name = "xrLabel44";
            xrLabel44.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel44.SizeF = new SizeF(52.29155F, 58.41997F);
            xrLabel44.StylePriority.UseBorderDashStyle = false;
            xrLabel44.StylePriority.UseBorders = false;
            xrLabel44.StylePriority.UseFont = false;
            xrLabel44.StylePriority.UseTextAlignment = false;
            xrLabel44.Text = "-";
            xrLabel44.TextAlignment = TextAlignment.TopCenter;
            //
            // qtdSaidaTipoProdutoVisivel
            //
            qtdSaidaTipoProdutoVisivel.Condition = "[qtdSaidaTipoProduto] == 0";
            qtdSaidaTipoProdutoVisivel.Formatting.Visible = DefaultBoolean.False;
            qtdSaidaTipoProdutoVisivel.Name = "qtdSaidaTipoProdutoVisivel";
            //
            // xrLabel43
            //
            xrLabel43.BorderDashStyle = BorderDashStyle.Dot;
            xrLabel43.Borders = BorderSide.None;
            xrLabel43.Dpi = 254F;
            xrLabel43.Font = new Font("Segoe UI", 10F);
            xrLabel43.FormattingRules.Add(semRegistros);
            xrLabel43.LocationFloat = new PointFloat(96.10411F, 207.819F);
            xrLabel43.Name = "xrLabel43";
            xrLabel43.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel43.SizeF = new SizeF(52.29155F, 58.41997F);
            xrLabel43.StylePriority.UseBorderDashStyle = false;
            xrLabel43.StylePriority.UseBorders = false;
            xrLabel43.StylePriority.UseFont = false;
            xrLabel43.StylePriority.UseTextAlignment = false;
            xrLabel43.Text = "-";
            xrLabel43.TextAlignment = TextAlignment.TopCenter;
            //
            // xrLabel42
            //
            xrLabel42.BorderDashStyle = BorderDashStyle.Dot;
            xrLabel42.Borders = BorderSide.None;
            xrLabel42.Dpi = 254F;
            xrLabel42.Font = new Font("Segoe UI", 10F);
            xrLabel42.FormattingRules.Add(semRegistros);
            xrLabel42.FormattingRules.Add(qtdEntradaTipoProdutoVisivel);
            xrLabel42.LocationFloat = new PointFloat(96.10452F, 266.2391F);
            xrLabel42.Name = "xrLabel42";
            xrLabel42.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel42.SizeF = new SizeF(52.29155F, 58.41997F);
            xrLabel42.StylePriority.UseBorderDashStyle = false;
            xrLabel42.StylePriority.UseBorders = false;
            xrLabel42.StylePriority.UseFont = false;
            xrLabel42.StylePriority.UseTextAlignment = false;
            xrLabel42.Text = "+";
            xrLabel42.TextAlignment = TextAlignment.TopCenter;
            //
            // qtdEntradaTipoProdutoVisivel
            //
            qtdEntradaTipoProdutoVisivel.Condition = "[qtdEntradaTipoProduto] == 0";
            qtdEntradaTipoProdutoVisivel.Formatting.Visible = DefaultBoolean.False;
            qtdEntradaTipoProdutoVisivel.Name = "qtdEntradaTipoProdutoVisivel";
            //
            // xrLabel41
            //
            xrLabel41.BorderDashStyle = BorderDashStyle.Dot;
            xrLabel41.Borders = BorderSide.None;
            xrLabel41.Dpi = 254F;
            xrLabel41.Font = new Font("Segoe UI", 10F);
            xrLabel41.FormattingRules.Add(semRegistros);
            xrLabel41.LocationFloat = new PointFloat(96.10411F, 149.3991F);
            xrLabel41.Name = "xrLabel41";
            xrLabel41.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel41.SizeF = new SizeF(52.29155F, 58.41997F);
            xrLabel41.StylePriority.UseBorderDashStyle = false;
            xrLabel41.StylePriority.UseBorders = false;
            xrLabel41.StylePriority.UseFont = false;
            xrLabel41.StylePriority.UseTextAlignment = false;
            xrLabel41.Text = "+";
            xrLabel41.TextAlignment = TextAlignment.TopCenter;
            //
            // xrLabel35
            //
            xrLabel35.BorderDashStyle = BorderDashStyle.Dot;
            xrLabel35.Borders = BorderSide.None;
            xrLabel35.Dpi = 254F;
            xrLabel35.Font = new Font("Segoe UI", 10F);
            xrLabel35.FormattingRules.Add(semRegistros);
            xrLabel35.LocationFloat = new PointFloat(148.3957F, 207.819F);
            xrLabel35.Name = "xrLabel35";
            xrLabel35.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel35.SizeF = new SizeF(939.0417F, 58.41995F);
            xrLabel35.StylePriority.UseBorderDashStyle = false;
            xrLabel35.StylePriority.UseBorders = false;
            xrLabel35.StylePriority.UseFont = false;
            xrLabel35.Text = "Quantidade movimentação de saída";
            //
            // xrLabel34
            //
            xrLabel34.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "qtdSaidaTipoProduto", "{0:n}") });
            xrLabel34.Dpi = 254F;
            xrLabel34.FormattingRules.Add(qtdSaidaTipoProdutoVisivel);
            xrLabel34.LocationFloat = new PointFloat(1087.438F, 324.6591F);
            xrLabel34.Name = "xrLabel34";
            xrLabel34.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel34.SizeF = new SizeF(635F, 58.41998F);
            xrLabel34.StylePriority.UseTextAlignment = false;
            xrLabel34.Text = "xrLabel34";
            xrLabel34.TextAlignment = TextAlignment.TopRight;
            //
            // xrLabel33
            //
            xrLabel33.BorderDashStyle = BorderDashStyle.Dot;
            xrLabel33.Borders = BorderSide.None;
            xrLabel33.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "descricaoQtdSaidaTipoProduto") });
            xrLabel33.Dpi = 254F;
            xrLabel33.FormattingRules.Add(qtdSaidaTipoProdutoVisivel);
            xrLabel33.LocationFloat = new PointFloat(148.3961F, 324.6591F);
            xrLabel33.Name = "xrLabel33";
            xrLabel33.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel33.SizeF = new SizeF(939.0417F, 58.41998F);
            xrLabel33.StylePriority.UseBorderDashStyle = false;
            xrLabel33.StylePriority.UseBorders = false;
            xrLabel33.Text = "xrLabel33";
            //
            // xrLabel32
            //
            xrLabel32.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "qtdEntradaTipoProduto", "{0:n}") });
            xrLabel32.Dpi = 254F;
            xrLabel32.FormattingRules.Add(qtdEntradaTipoProdutoVisivel);
            xrLabel32.LocationFloat = new PointFloat(1087.438F, 266.239F);
            xrLabel32.Name = "xrLabel32";
            xrLabel32.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel32.SizeF = new SizeF(635F, 58.42F);
            xrLabel32.StylePriority.UseTextAlignment = false;
            xrLabel32.Text = "xrLabel32";
            xrLabel32.TextAlignment = TextAlignment.TopRight;
            //
            // xrLabel31
            //
            xrLabel31.BorderDashStyle = BorderDashStyle.Dot;
            xrLabel31.Borders = BorderSide.None;
            xrLabel31.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "descricaoQtdEntradaTipoProduto") });
            xrLabel31.Dpi = 254F;
            xrLabel31.FormattingRules.Add(qtdEntradaTipoProdutoVisivel);
            xrLabel31.LocationFloat = new PointFloat(148.3961F, 266.239F);
            xrLabel31.Name = "xrLabel31";
            xrLabel31.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel31.SizeF = new SizeF(939.0417F, 58.42007F);
            xrLabel31.StylePriority.UseBorderDashStyle = false;
            xrLabel31.StylePriority.UseBorders = false;
            //
            // xrLabel15
            //
            xrLabel15.BorderDashStyle = BorderDashStyle.Dot;
            xrLabel15.Borders = BorderSide.None;
            xrLabel15.Dpi = 254F;
            xrLabel15.Font = new Font("Segoe UI", 10F);
            xrLabel15.FormattingRules.Add(semRegistros);
            xrLabel15.LocationFloat = new PointFloat(148.3958F, 90.97919F);
            xrLabel15.Name = "xrLabel15";
            xrLabel15.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel15.SizeF = new SizeF(939.0417F, 58.41998F);
            xrLabel15.StylePriority.UseBorderDashStyle = false;
            xrLabel15.StylePriority.UseBorders = false;
            xrLabel15.StylePriority.UseFont = false;
            xrLabel15.Text = "Quantidade inicial";
            //
            // xrLabel30
            //
            xrLabel30.Borders = BorderSide.Top | BorderSide.Bottom;
            xrLabel30.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "CodigoInterno", "Código interno: {0}") });
            xrLabel30.Dpi = 254F;
            xrLabel30.Font = new Font("Segoe UI Semibold", 11F);
            xrLabel30.FormattingRules.Add(invalido);
            xrLabel30.FormattingRules.Add(semRegistros);
            xrLabel30.LocationFloat = new PointFloat(0F, 25.00001F);
            xrLabel30.Name = "xrLabel30";
            xrLabel30.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel30.SizeF = new SizeF(603.2503F, 58.42F);
            xrLabel30.StylePriority.UseBorders = false;
            xrLabel30.StylePriority.UseFont = false;
            xrLabel30.Text = "xrLabel30";
            //
            // invalido
            //
            invalido.Condition = "[Valido] == False";
            invalido.Formatting.BackColor = Color.LightCoral;
            invalido.Name = "invalido";
            //
            // xrLabel29
            //
            xrLabel29.Borders = BorderSide.Top | BorderSide.Bottom;
            xrLabel29.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Descricao", "Descrição: {0}") });
            xrLabel29.Dpi = 254F;
            xrLabel29.Font = new Font("Segoe UI Semibold", 11F);
            xrLabel29.FormattingRules.Add(invalido);
            xrLabel29.FormattingRules.Add(semRegistros);
            xrLabel29.LocationFloat = new PointFloat(603.2499F, 25.00001F);
            xrLabel29.Name = "xrLabel29";
            xrLabel29.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel29.SizeF = new SizeF(1496.75F, 58.41999F);
            xrLabel29.StylePriority.UseBorders = false;
            xrLabel29.StylePriority.UseFont = false;
            //
            // xrLabel26
            //
            xrLabel26.Dpi = 254F;
            xrLabel26.FormattingRules.Add(semRegistros);
            xrLabel26.LocationFloat = new PointFloat(148.3956F, 441.499F);
            xrLabel26.Name = "xrLabel26";
            xrLabel26.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel26.SizeF = new SizeF(939.0417F, 58.41998F);
            xrLabel26.Text = "Quantidade calculada";
            //
            // xrLabel20
            //
            xrLabel20.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Quantidade", "{0:n}") });
            xrLabel20.Dpi = 254F;
            xrLabel20.LocationFloat = new PointFloat(1087.438F, 441.499F);
            xrLabel20.Name = "xrLabel20";
            xrLabel20.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel20.SizeF = new SizeF(635F, 58.41998F);
            xrLabel20.StylePriority.UseTextAlignment = false;
            xrLabel20.TextAlignment = TextAlignment.TopRight;
            //
            // xrLabel25
            //
            xrLabel25.Borders = BorderSide.Top;
            xrLabel25.Dpi = 254F;
            xrLabel25.FormattingRules.Add(semRegistros);
            xrLabel25.LocationFloat = new PointFloat(148.3957F, 383.079F);
            xrLabel25.Name = "xrLabel25";
            xrLabel25.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel25.SizeF = new SizeF(939.0416F, 58.41998F);
            xrLabel25.StylePriority.UseBorders = false;
            xrLabel25.Text = "Quantidade";
            //
            // xrLabel17
            //
            xrLabel17.BorderDashStyle = BorderDashStyle.Dot;
            xrLabel17.Borders = BorderSide.None;
            xrLabel17.Dpi = 254F;
            xrLabel17.Font = new Font("Segoe UI", 10F);
            xrLabel17.FormattingRules.Add(semRegistros);
            xrLabel17.LocationFloat = new PointFloat(148.3958F, 149.3992F);
            xrLabel17.Name = "xrLabel17";
            xrLabel17.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel17.SizeF = new SizeF(939.0417F, 58.41995F);
            xrLabel17.StylePriority.UseBorderDashStyle = false;
            xrLabel17.StylePriority.UseBorders = false;
            xrLabel17.StylePriority.UseFont = false;
            xrLabel17.Text = "Quantidade movimentação de entrada";
            //
            // xrLabel22
            //
            xrLabel22.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Rotatividade.QuantidadeInicial", "{0:n}") });
            xrLabel22.Dpi = 254F;
            xrLabel22.Font = new Font("Segoe UI", 10F);
            xrLabel22.LocationFloat = new PointFloat(1087.438F, 90.97919F);
            xrLabel22.Name = "xrLabel22";
            xrLabel22.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel22.SizeF = new SizeF(635F, 58.42001F);
            xrLabel22.StylePriority.UseFont = false;
            xrLabel22.StylePriority.UseTextAlignment = false;
            xrLabel22.TextAlignment = TextAlignment.TopRight;
            //
            // xrLabel21
            //
            xrLabel21.Borders = BorderSide.Top;
            xrLabel21.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Estoque.Quantidade", "{0:n}") });
            xrLabel21.Dpi = 254F;
            xrLabel21.FormattingRules.Add(semRegistros);
            xrLabel21.LocationFloat = new PointFloat(1087.438F, 383.079F);
            xrLabel21.Name = "xrLabel21";
            xrLabel21.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel21.SizeF = new SizeF(634.9999F, 58.41992F);
            xrLabel21.StylePriority.UseBorders = false;
            xrLabel21.StylePriority.UseTextAlignment = false;
            xrLabel21.TextAlignment = TextAlignment.TopRight;
            //
            // xrLabel2
            //
            xrLabel2.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "QuantidadeSaidaMovimentacao", "{0:n}") });
            xrLabel2.Dpi = 254F;
            xrLabel2.LocationFloat = new PointFloat(1087.438F, 207.819F);
            xrLabel2.Name = "xrLabel2";
            xrLabel2.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel2.SizeF = new SizeF(635.0001F, 58.41998F);
            xrLabel2.StylePriority.UseTextAlignment = false;
            xrLabel2.Text = "xrLabel2";
            xrLabel2.TextAlignment = TextAlignment.TopRight;
            //
            // xrLabel1
            //
            xrLabel1.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "QuantidadeEntradaMovimentacao", "{0:n}") });
            xrLabel1.Dpi = 254F;
            xrLabel1.Font = new Font("Segoe UI", 10F);
            xrLabel1.LocationFloat = new PointFloat(1087.438F, 149.3991F);
            xrLabel1.Name = "xrLabel1";
            xrLabel1.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel1.SizeF = new SizeF(635F, 58.41998F);
            xrLabel1.StylePriority.UseFont = false;
            xrLabel1.StylePriority.UseTextAlignment = false;
            xrLabel1.Text = "xrLabel1";
            xrLabel1.TextAlignment = TextAlignment.TopRight;
            //
            // TopMargin
            //
            TopMargin.Dpi = 254F;
            TopMargin.HeightF = 0F;
            TopMargin.Name = "TopMargin";
            TopMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            TopMargin.TextAlignment = TextAlignment.TopLeft;
            //
            // BottomMargin
            //
            BottomMargin.Dpi = 254F;
            BottomMargin.HeightF = 10.16007F;
            BottomMargin.Name = "BottomMargin";
            BottomMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            BottomMargin.TextAlignment = TextAlignment.TopLeft;
            //
            // DetailReport
            //
            DetailReport.Bands.AddRange(new Band[] { Detail1, GroupHeader2 });
            DetailReport.DataMember = "MovimentacoesEntrada";
            DetailReport.DataSource = objectDataSource1;
            DetailReport.Dpi = 254F;
            DetailReport.FormattingRules.Add(movimentacoesEntradaVisivel);
            DetailReport.Level = 0;
            DetailReport.Name = "DetailReport";
            //
            // Detail1
            //
            Detail1.Controls.AddRange(new XRControl[] { xrLabel12, xrLabel6, xrLabel5, xrLabel4, xrLabel3 });
            Detail1.Dpi = 254F;
            Detail1.Font = new Font("Segoe UI", 9F);
            Detail1.HeightF = 58.42F;
            Detail1.Name = "Detail1";
            Detail1.StylePriority.UseFont = false;
            //
            // xrLabel12
            //
            xrLabel12.Borders = BorderSide.None;
            xrLabel12.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "MovimentacoesEntrada.Situacao") });
            xrLabel12.Dpi = 254F;
            xrLabel12.LocationFloat = new PointFloat(603.2503F, 0F);
            xrLabel12.Name = "xrLabel12";
            xrLabel12.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel12.SizeF = new SizeF(296.1044F, 58.42F);
            xrLabel12.StylePriority.UseBorders = false;
            xrLabel12.Text = "xrLabel12";
            //
            // xrLabel6
            //
            xrLabel6.Borders = BorderSide.None;
            xrLabel6.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "MovimentacoesEntrada.MovimentouEstoque") });
            xrLabel6.Dpi = 254F;
            xrLabel6.LocationFloat = new PointFloat(1195.459F, 0F);
            xrLabel6.Name = "xrLabel6";
            xrLabel6.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel6.SizeF = new SizeF(349.0211F, 58.42F);
            xrLabel6.StylePriority.UseBorders = false;
            xrLabel6.StylePriority.UseTextAlignment = false;
            xrLabel6.Text = "xrLabel6";
            xrLabel6.TextAlignment = TextAlignment.TopCenter;
            //
            // xrLabel5
            //
            xrLabel5.Borders = BorderSide.None;
            xrLabel5.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "MovimentacoesEntrada.Quantidade", "{0:n}") });
            xrLabel5.Dpi = 254F;
            xrLabel5.LocationFloat = new PointFloat(1544.48F, 0F);
            xrLabel5.Name = "xrLabel5";
            xrLabel5.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel5.SizeF = new SizeF(355.2275F, 58.42F);
            xrLabel5.StylePriority.UseBorders = false;
            xrLabel5.StylePriority.UseTextAlignment = false;
            xrLabel5.Text = "xrLabel5";
            xrLabel5.TextAlignment = TextAlignment.TopRight;
            //
            // xrLabel4
            //
            xrLabel4.Borders = BorderSide.None;
            xrLabel4.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "MovimentacoesEntrada.Numero") });
            xrLabel4.Dpi = 254F;
            xrLabel4.LocationFloat = new PointFloat(899.3547F, 0F);
            xrLabel4.Name = "xrLabel4";
            xrLabel4.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel4.SizeF = new SizeF(296.1045F, 58.42F);
            xrLabel4.StylePriority.UseBorders = false;
            xrLabel4.Text = "xrLabel4";
            //
            // xrLabel3
            //
            xrLabel3.Borders = BorderSide.None;
            xrLabel3.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "MovimentacoesEntrada.Tipo") });
            xrLabel3.Dpi = 254F;
            xrLabel3.LocationFloat = new PointFloat(148.3958F, 0F);
            xrLabel3.Name = "xrLabel3";
            xrLabel3.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel3.SizeF = new SizeF(454.8545F, 58.42F);
            xrLabel3.StylePriority.UseBorders = false;
            xrLabel3.Text = "xrLabel3";
            //
            // GroupHeader2
            //
            GroupHeader2.Controls.AddRange(new XRControl[] { xrLabel24, xrLabel19, xrLabel18, xrLabel14, xrLabel13, xrLabel28 });
            GroupHeader2.Dpi = 254F;
            GroupHeader2.HeightF = 120.6733F;
            GroupHeader2.Name = "GroupHeader2";
            //
            // xrLabel24
            //
            xrLabel24.Borders = BorderSide.Bottom;
            xrLabel24.Dpi = 254F;
            xrLabel24.Font = new Font("Segoe UI", 10F);
            xrLabel24.LocationFloat = new PointFloat(1195.459F, 72.83664F);
            xrLabel24.Name = "xrLabel24";
            xrLabel24.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel24.SizeF = new SizeF(349.0211F, 47.83666F);
            xrLabel24.StylePriority.UseBorders = false;
            xrLabel24.StylePriority.UseFont = false;
            xrLabel24.StylePriority.UseTextAlignment = false;
            xrLabel24.Text = "Movimentou estoque";
            xrLabel24.TextAlignment = TextAlignment.TopCenter;
            //
            // xrLabel19
            //
            xrLabel19.Borders = BorderSide.Bottom;
            xrLabel19.Dpi = 254F;
            xrLabel19.Font = new Font("Segoe UI", 10F);
            xrLabel19.LocationFloat = new PointFloat(1544.48F, 72.83664F);
            xrLabel19.Name = "xrLabel19";
            xrLabel19.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel19.SizeF = new SizeF(355.2275F, 47.83666F);
            xrLabel19.StylePriority.UseBorders = false;
            xrLabel19.StylePriority.UseFont = false;
            xrLabel19.StylePriority.UseTextAlignment = false;
            xrLabel19.Text = "Quantidade";
            xrLabel19.TextAlignment = TextAlignment.TopCenter;
            //
            // xrLabel18
            //
            xrLabel18.Borders = BorderSide.Bottom;
            xrLabel18.Dpi = 254F;
            xrLabel18.Font = new Font("Segoe UI", 10F);
            xrLabel18.LocationFloat = new PointFloat(899.3547F, 72.83664F);
            xrLabel18.Name = "xrLabel18";
            xrLabel18.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel18.SizeF = new SizeF(296.1045F, 47.83666F);
            xrLabel18.StylePriority.UseBorders = false;
            xrLabel18.StylePriority.UseFont = false;
            xrLabel18.StylePriority.UseTextAlignment = false;
            xrLabel18.Text = "Número";
            xrLabel18.TextAlignment = TextAlignment.TopLeft;
            //
            // xrLabel14
            //
            xrLabel14.Borders = BorderSide.Bottom;
            xrLabel14.Dpi = 254F;
            xrLabel14.Font = new Font("Segoe UI", 10F);
            xrLabel14.LocationFloat = new PointFloat(603.2506F, 72.83664F);
            xrLabel14.Name = "xrLabel14";
            xrLabel14.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel14.SizeF = new SizeF(296.1045F, 47.83666F);
            xrLabel14.StylePriority.UseBorders = false;
            xrLabel14.StylePriority.UseFont = false;
            xrLabel14.StylePriority.UseTextAlignment = false;
            xrLabel14.Text = "Situação";
            xrLabel14.TextAlignment = TextAlignment.TopLeft;
            //
            // xrLabel13
            //
            xrLabel13.Borders = BorderSide.Bottom;
            xrLabel13.Dpi = 254F;
            xrLabel13.Font = new Font("Segoe UI", 10F);
            xrLabel13.LocationFloat = new PointFloat(148.3961F, 72.83664F);
            xrLabel13.Name = "xrLabel13";
            xrLabel13.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel13.SizeF = new SizeF(454.8545F, 47.83666F);
            xrLabel13.StylePriority.UseBorders = false;
            xrLabel13.StylePriority.UseFont = false;
            xrLabel13.StylePriority.UseTextAlignment = false;
            xrLabel13.Text = "Tipo";
            xrLabel13.TextAlignment = TextAlignment.TopLeft;
            //
            // xrLabel28
            //
            xrLabel28.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel28.Borders = BorderSide.Top;
            xrLabel28.Dpi = 254F;
            xrLabel28.Font = new Font("Segoe UI Semibold", 10F);
            xrLabel28.LocationFloat = new PointFloat(148.3961F, 25.00001F);
            xrLabel28.Name = "xrLabel28";
            xrLabel28.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel28.SizeF = new SizeF(1751.312F, 47.83667F);
            xrLabel28.StylePriority.UseBorderDashStyle = false;
            xrLabel28.StylePriority.UseBorders = false;
            xrLabel28.StylePriority.UseFont = false;
            xrLabel28.StylePriority.UseTextAlignment = false;
            xrLabel28.Text = "Entradas";
            xrLabel28.TextAlignment = TextAlignment.TopCenter;
            //
            // objectDataSource1
            //
            objectDataSource1.DataSource = typeof(RelatorioConferenciaEstoqueDto);
            objectDataSource1.Name = "objectDataSource1";
            //
            // movimentacoesEntradaVisivel
            //
            movimentacoesEntradaVisivel.Condition = "[MovimentacoesEntrada].Count()  ==  0";
            movimentacoesEntradaVisivel.Formatting.Visible = DefaultBoolean.False;
            movimentacoesEntradaVisivel.Name = "movimentacoesEntradaVisivel";
            //
            // DetailReport1
            //
            DetailReport1.Bands.AddRange(new Band[] { Detail2, GroupHeader1 });
            DetailReport1.DataMember = "MovimentacoesSaida";
            DetailReport1.DataSource = objectDataSource1;
            DetailReport1.Dpi = 254F;
            DetailReport1.FormattingRules.Add(movimentacoesSaidaVisivel);
            DetailReport1.Level = 1;
            DetailReport1.Name = "DetailReport1";
            //
            // Detail2
            //
            Detail2.Controls.AddRange(new XRControl[] { xrLabel7, xrLabel8, xrLabel9, xrLabel10, xrLabel11 });
            Detail2.Dpi = 254F;
            Detail2.HeightF = 58.42004F;
            Detail2.Name = "Detail2";
            //
            // xrLabel7
            //
            xrLabel7.Borders = BorderSide.None;
            xrLabel7.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "MovimentacoesSaida.Tipo") });
            xrLabel7.Dpi = 254F;
            xrLabel7.Font = new Font("Segoe UI", 9F);
            xrLabel7.LocationFloat = new PointFloat(148.3959F, 0F);
            xrLabel7.Name = "xrLabel7";
            xrLabel7.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel7.SizeF = new SizeF(454.8545F, 58.42F);
            xrLabel7.StylePriority.UseBorders = false;
            xrLabel7.StylePriority.UseFont = false;
            //
            // xrLabel8
            //
            xrLabel8.Borders = BorderSide.None;
            xrLabel8.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "MovimentacoesSaida.Numero") });
            xrLabel8.Dpi = 254F;
            xrLabel8.Font = new Font("Segoe UI", 9F);
            xrLabel8.LocationFloat = new PointFloat(899.3548F, 0F);
            xrLabel8.Name = "xrLabel8";
            xrLabel8.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel8.SizeF = new SizeF(296.1045F, 58.42F);
            xrLabel8.StylePriority.UseBorders = false;
            xrLabel8.StylePriority.UseFont = false;
            //
            // xrLabel9
            //
            xrLabel9.Borders = BorderSide.None;
            xrLabel9.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "MovimentacoesSaida.Quantidade", "{0:n}") });
            xrLabel9.Dpi = 254F;
            xrLabel9.Font = new Font("Segoe UI", 9F);
            xrLabel9.LocationFloat = new PointFloat(1544.48F, 0F);
            xrLabel9.Name = "xrLabel9";
            xrLabel9.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel9.SizeF = new SizeF(355.2275F, 58.42F);
            xrLabel9.StylePriority.UseBorders = false;
            xrLabel9.StylePriority.UseFont = false;
            xrLabel9.StylePriority.UseTextAlignment = false;
            xrLabel9.TextAlignment = TextAlignment.TopRight;
            //
            // xrLabel10
            //
            xrLabel10.Borders = BorderSide.None;
            xrLabel10.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "MovimentacoesSaida.MovimentouEstoque") });
            xrLabel10.Dpi = 254F;
            xrLabel10.Font = new Font("Segoe UI", 9F);
            xrLabel10.LocationFloat = new PointFloat(1195.459F, 0F);
            xrLabel10.Name = "xrLabel10";
            xrLabel10.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel10.SizeF = new SizeF(349.0211F, 58.42F);
            xrLabel10.StylePriority.UseBorders = false;
            xrLabel10.StylePriority.UseFont = false;
            xrLabel10.StylePriority.UseTextAlignment = false;
            xrLabel10.TextAlignment = TextAlignment.TopCenter;
            //
            // xrLabel11
            //
            xrLabel11.Borders = BorderSide.None;
            xrLabel11.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "MovimentacoesSaida.Situacao") });
            xrLabel11.Dpi = 254F;
            xrLabel11.Font = new Font("Segoe UI", 9F);
            xrLabel11.LocationFloat = new PointFloat(603.2504F, 0F);
            xrLabel11.Name = "xrLabel11";
            xrLabel11.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel11.SizeF = new SizeF(296.1044F, 58.42F);
            xrLabel11.StylePriority.UseBorders = false;
            xrLabel11.StylePriority.UseFont = false;
            //
            // GroupHeader1
            //
            GroupHeader1.Controls.AddRange(new XRControl[] { xrLabel27, xrLabel36, xrLabel37, xrLabel38, xrLabel39, xrLabel40 });
            GroupHeader1.Dpi = 254F;
            GroupHeader1.HeightF = 116.8401F;
            GroupHeader1.Name = "GroupHeader1";
            //
            // xrLabel27
            //
            xrLabel27.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel27.Borders = BorderSide.Top;
            xrLabel27.Dpi = 254F;
            xrLabel27.Font = new Font("Segoe UI Semibold", 10F);
            xrLabel27.LocationFloat = new PointFloat(148.3959F, 21.16683F);
            xrLabel27.Name = "xrLabel27";
            xrLabel27.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel27.SizeF = new SizeF(1751.312F, 47.83667F);
            xrLabel27.StylePriority.UseBorderDashStyle = false;
            xrLabel27.StylePriority.UseBorders = false;
            xrLabel27.StylePriority.UseFont = false;
            xrLabel27.StylePriority.UseTextAlignment = false;
            xrLabel27.Text = "Saídas";
            xrLabel27.TextAlignment = TextAlignment.TopCenter;
            //
            // xrLabel36
            //
            xrLabel36.Borders = BorderSide.Bottom;
            xrLabel36.Dpi = 254F;
            xrLabel36.Font = new Font("Segoe UI", 10F);
            xrLabel36.LocationFloat = new PointFloat(148.3958F, 69.00338F);
            xrLabel36.Name = "xrLabel36";
            xrLabel36.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel36.SizeF = new SizeF(454.8545F, 47.83666F);
            xrLabel36.StylePriority.UseBorders = false;
            xrLabel36.StylePriority.UseFont = false;
            xrLabel36.StylePriority.UseTextAlignment = false;
            xrLabel36.Text = "Tipo";
            xrLabel36.TextAlignment = TextAlignment.TopLeft;
            //
            // xrLabel37
            //
            xrLabel37.BorderDashStyle = BorderDashStyle.Solid;
            xrLabel37.Borders = BorderSide.Bottom;
            xrLabel37.Dpi = 254F;
            xrLabel37.Font = new Font("Segoe UI", 10F);
            xrLabel37.LocationFloat = new PointFloat(603.2503F, 69.00338F);
            xrLabel37.Name = "xrLabel37";
            xrLabel37.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel37.SizeF = new SizeF(296.1045F, 47.83666F);
            xrLabel37.StylePriority.UseBorderDashStyle = false;
            xrLabel37.StylePriority.UseBorders = false;
            xrLabel37.StylePriority.UseFont = false;
            xrLabel37.StylePriority.UseTextAlignment = false;
            xrLabel37.Text = "Situação";
            xrLabel37.TextAlignment = TextAlignment.TopLeft;
            //
            // xrLabel38
            //
            xrLabel38.BorderDashStyle = BorderDashStyle.Solid;
            xrLabel38.Borders = BorderSide.Bottom;
            xrLabel38.Dpi = 254F;
            xrLabel38.Font = new Font("Segoe UI", 10F);
            xrLabel38.LocationFloat = new PointFloat(899.3548F, 69.00338F);
            xrLabel38.Name = "xrLabel38";
            xrLabel38.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel38.SizeF = new SizeF(296.1045F, 47.83666F);
            xrLabel38.StylePriority.UseBorderDashStyle = false;
            xrLabel38.StylePriority.UseBorders = false;
            xrLabel38.StylePriority.UseFont = false;
            xrLabel38.StylePriority.UseTextAlignment = false;
            xrLabel38.Text = "Número";
            xrLabel38.TextAlignment = TextAlignment.TopLeft;
            //
            // xrLabel39
            //
            xrLabel39.BorderDashStyle = BorderDashStyle.Solid;
            xrLabel39.Borders = BorderSide.Bottom;
            xrLabel39.Dpi = 254F;
            xrLabel39.Font = new Font("Segoe UI", 10F);
            xrLabel39.LocationFloat = new PointFloat(1544.48F, 69.00338F);
            xrLabel39.Name = "xrLabel39";
            xrLabel39.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel39.SizeF = new SizeF(355.2275F, 47.83666F);
            xrLabel39.StylePriority.UseBorderDashStyle = false;
            xrLabel39.StylePriority.UseBorders = false;
            xrLabel39.StylePriority.UseFont = false;
            xrLabel39.StylePriority.UseTextAlignment = false;
            xrLabel39.Text = "Quantidade";
            xrLabel39.TextAlignment = TextAlignment.TopCenter;
            //
            // xrLabel40
            //
            xrLabel40.BorderDashStyle = BorderDashStyle.Solid;
            xrLabel40.Borders = BorderSide.Bottom;
            xrLabel40.Dpi = 254F;
            xrLabel40.Font = new Font("Segoe UI", 10F);
            xrLabel40.LocationFloat = new PointFloat(1195.459F, 69.00338F);
            xrLabel40.Name = "xrLabel40";
            xrLabel40.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel40.SizeF = new SizeF(349.0211F, 47.83666F);
            xrLabel40.StylePriority.UseBorderDashStyle = false;
            xrLabel40.StylePriority.UseBorders = false;
            xrLabel40.StylePriority.UseFont = false;
            xrLabel40.StylePriority.UseTextAlignment = false;
            xrLabel40.Text = "Movimentou estoque";
            xrLabel40.TextAlignment = TextAlignment.TopCenter;
            //
            // movimentacoesSaidaVisivel
            //
            movimentacoesSaidaVisivel.Condition = "[MovimentacoesSaida].Count()  ==  0";
            movimentacoesSaidaVisivel.Formatting.Visible = DefaultBoolean.False;
            movimentacoesSaidaVisivel.Name = "movimentacoesSaidaVisivel";
            //
            // descricaoQtdEntradaTipoProduto
            //
            descricaoQtdEntradaTipoProduto.Expression = resources.GetString("descricaoQtdEntradaTipoProduto.Expression");
            descricaoQtdEntradaTipoProduto.FieldType = FieldType.String;
            descricaoQtdEntradaTipoProduto.Name = "descricaoQtdEntradaTipoProduto";
            //
            // qtdEntradaTipoProduto
            //
            qtdEntradaTipoProduto.Expression = resources.GetString("qtdEntradaTipoProduto.Expression");
            qtdEntradaTipoProduto.FieldType = FieldType.Decimal;
            qtdEntradaTipoProduto.Name = "qtdEntradaTipoProduto";
            //
            // qtdSaidaTipoProduto
            //
            qtdSaidaTipoProduto.Expression = resources.GetString("qtdSaidaTipoProduto.Expression");
            qtdSaidaTipoProduto.FieldType = FieldType.Decimal;
            qtdSaidaTipoProduto.Name = "qtdSaidaTipoProduto";
            //
            // descricaoQtdSaidaTipoProduto
            //
            descricaoQtdSaidaTipoProduto.Expression = resources.GetString("descricaoQtdSaidaTipoProduto.Expression");
            descricaoQtdSaidaTipoProduto.FieldType = FieldType.String;
            descricaoQtdSaidaTipoProduto.Name = "descricaoQtdSaidaTipoProduto";
            //
            // semRegistros
            //
            semRegistros.Condition = "[DataSource.RowCount] == 0";
            semRegistros.Formatting.Visible = DefaultBoolean.False;
            semRegistros.Name = "semRegistros";
            //
            // ConferenciaEstoque
            //
            Bands.AddRange(new Band[] { Detail, TopMargin, BottomMargin, DetailReport, DetailReport1 });
            CalculatedFields.AddRange(new CalculatedField[] { descricaoQtdEntradaTipoProduto, qtdEntradaTipoProduto, qtdSaidaTipoProduto, descricaoQtdSaidaTipoProduto });
            ComponentStorage.AddRange(new IComponent[] { objectDataSource1 });
            DataSource = objectDataSource1;
            Dpi = 254F;
            Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            FormattingRuleSheet.AddRange(new FormattingRule[] { movimentacoesEntradaVisivel, movimentacoesSaidaVisivel, qtdEntradaTipoProdutoVisivel, qtdSaidaTipoProdutoVisivel, invalido, semRegistros });
            Margins = new Margins(0, 0, 0, 10);
            PageHeight = 2970;
            PageWidth = 2100;
            PaperKind = PaperKind.A4;
            ReportUnit = ReportUnit.TenthsOfAMillimeter;
            Version = "15.2";
            ((ISupportInitialize)objectDataSource1).EndInit();
            ((ISupportInitialize)this).EndInit();
        }
    }
}
