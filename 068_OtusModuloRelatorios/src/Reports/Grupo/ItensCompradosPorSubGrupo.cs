/*
 * Builds a DevExpress report of purchased items grouped by subgroup, with quantity, unit cost and
 * total cost per item, totals per subgroup and grand totals. The constructor creates the parameter
 * view models the host fills in. ObterRelatorio then reads their current values, asks the remote
 * group-report service for the rows, sorts them by the chosen option and binds them as the data
 * source. InitializeComponent lays out the bands, bindings and summaries. Parameters must hold
 * values before ObterRelatorio runs, because it reads them directly.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Cadastros.Grupos;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Report.Events;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels.Tipos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Style;

namespace Otus.Modulo.Relatorios.Reports.Grupo
{
    public class ItensCompradosPorSubGrupo : XtraReport, IRelatorioParametros, IRelatorioGeracaoAutomatica
    {
        /// <summary>
        /// Kept as fields so ObterRelatorio and SubTituloRelatorio can read whatever values the
        /// user set after construction.
        /// </summary>
        private readonly DataViewModel _dataInicial;
        private readonly BoleanoViewModel _consolidado;
        private readonly DataViewModel _dataFinal;
        private readonly SelecaoViewModel<SubGrupoDto> _subGrupo;
        private readonly ComboBoxViewModel _ordenacoesComboBox;
        private bool _favorito;

        private IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private XRLabel xrLabel1;
        private XRLabel xrLabel3;
        private XRLabel xrLabel10;
        private XRLabel xrLabel12;
        private System.Windows.Forms.BindingSource bindingSource1;
        private GroupHeaderBand GroupHeader1;
        private XRLabel xrLabel24;
        private XRLabel xrLabel20;
        private XRLabel xrLabel19;
        private XRLabel xrLabel14;
        private GroupFooterBand GroupFooter1;
        private XRLabel xrLabel26;
        private XRLabel lblDescricaoGrupo;
        private XRLabel xrLabel30;
        private ReportFooterBand ReportFooter;
        private XRLabel xrLabel35;
        private XRLabel xrLabel31;

        /// <summary>
        /// Filled in the constructor in a fixed order: consolidation (only when added), subgroup,
        /// start date, end date, ordering.
        /// </summary>
        public IList<TipoViewModelBase> Parametros { get; protected set; } = new List<TipoViewModelBase>();

        public ItensCompradosPorSubGrupo()
        {
            InitializeComponent();

            _consolidado = new BoleanoViewModel(new BoleanoDto { Titulo = "Consolidado", Valor = false }, string.Empty);

            // Consolidation is offered only when both flags are true. In every other case
            // _consolidado keeps its default of false, and that false is still sent to the
            // service.
            if (DadosSistema.IsMatrizFilial && DadosSistema.IsMatriz)
            {
                Parametros.Add(_consolidado);
            }

            _subGrupo = new SelecaoViewModel<SubGrupoDto>(new SelecaoDto { Titulo = "SubGrupo" }, "ProdutoServicoSubGrupoListaView", true);
            Parametros.Add(_subGrupo);


            _dataInicial = new DataViewModel(new TipoDto { Titulo = "Data inicial" });
            Parametros.Add(_dataInicial);

            _dataFinal = new DataViewModel(new TipoDto { Titulo = "Data final" });
            Parametros.Add(_dataFinal);

            // These Codigo values are the ones matched by the switch in ObterRelatorio, so adding
            // or renumbering an option means changing both places.
            var opcoes = new List<CodigoDescricaoDto>
            {
                new CodigoDescricaoDto {Codigo = 1, Descricao = "Código interno"},
                new CodigoDescricaoDto {Codigo = 2, Descricao = "Descrição"},
                new CodigoDescricaoDto {Codigo = 3, Descricao = "Quantidade (crescente)"},
                new CodigoDescricaoDto {Codigo = 4, Descricao = "Quantidade (decrescente)"},
                new CodigoDescricaoDto {Codigo = 5, Descricao = "Preço de custo total (crescente)"},
                new CodigoDescricaoDto {Codigo = 6, Descricao = "Preço de custo total (decrescente)"}
            };

            _ordenacoesComboBox = new ComboBoxViewModel(new ComboBoxDto { Titulo = "Ordenação", Opcoes = opcoes }, string.Empty);
            Parametros.Add(_ordenacoesComboBox);
        }

        public string TituloRelatorio => "Itens comprados por subgrupo";
        /// <summary>
        /// Evaluated on each read, so it shows the dates current at that moment, formatted
        /// day/month/year.
        /// </summary>
        public string SubTituloRelatorio => string.Format("De {0:dd/MM/yyyy} até {1:dd/MM/yyyy}", _dataInicial.DataHora, _dataFinal.DataHora);
        public bool Retrato => true;

        public async Task<XtraReport> ObterRelatorio()
        {
            var itens = await DadosSistema.GetService().Canal<IGrupoRelatorioModuleService, Task<IEnumerable<ItemCompradoPorSubGrupoDto>>>(
                    x => x.ObterItensCompradosPorSubGrupo(_dataInicial.DataHora, _dataFinal.DataHora, _consolidado.Valor, _subGrupo.Referencia));

            // A code outside 1–6 matches no case and keeps the order returned by the service.
            switch (_ordenacoesComboBox.ComboBox.ItemSelecionado.Codigo)
            {
                case 1:
                    // The code goes through ToInt so it sorts as an integer rather than as text.
                    itens = itens.OrderBy(x => x.CodigoInterno.ToInt());
                    break;
                case 2:
                    itens = itens.OrderBy(x => x.Descricao);
                    break;
                case 3:
                    itens = itens.OrderBy(x => x.Quantidade);
                    break;
                case 4:
                    itens = itens.OrderByDescending(x => x.Quantidade);
                    break;
                case 5:
                    itens = itens.OrderBy(x => x.CustoTotal);
                    break;
                case 6:
                    itens = itens.OrderByDescending(x => x.CustoTotal);
                    break;
            }

            // GroupHeader1 also sorts groups by SubGrupo ascending, so the ordering chosen here
            // decides the row order inside each subgroup.
            DataSource = itens;
            return this;
        }

        public string DescricaoDetalhada => "Relação de itens comprados por subgrupo.";

        public bool Favorito
        {
            get => _favorito;

            set
            {
                _favorito = value;
                // Publishes on every assignment, even when the value does not change.
                DadosSistema.GetEventPublisher().Publish(new FavoritouRelatorioEvent(this, value));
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
        /// Units are tenths of a millimetre at Dpi 254. The page is 2159 by 2770 with zero margins.
        /// The columns are description 0–1430, quantity 1430–1582, unit cost 1582–1933 and total
        /// 1933–2159. Group footer summaries restart for each subgroup, and report footer summaries
        /// run over all rows. The design-time bindingSource1 is replaced by ObterRelatorio's
        /// DataSource assignment.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            XRSummary xrSummary1 = new XRSummary();
            XRSummary xrSummary2 = new XRSummary();
            XRSummary xrSummary3 = new XRSummary();
            XRSummary xrSummary4 = new XRSummary();
            this.Detail = new DetailBand();
            this.xrLabel1 = new XRLabel();
            this.xrLabel3 = new XRLabel();
            this.xrLabel10 = new XRLabel();
            this.xrLabel12 = new XRLabel();
            this.TopMargin = new TopMarginBand();
            this.BottomMargin = new BottomMarginBand();
            this.bindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            this.GroupHeader1 = new GroupHeaderBand();
            this.lblDescricaoGrupo = new XRLabel();
            this.xrLabel24 = new XRLabel();
            this.xrLabel20 = new XRLabel();
            this.xrLabel19 = new XRLabel();
            this.xrLabel14 = new XRLabel();
            this.GroupFooter1 = new GroupFooterBand();
            this.xrLabel30 = new XRLabel();
            this.xrLabel26 = new XRLabel();
            this.ReportFooter = new ReportFooterBand();
            this.xrLabel35 = new XRLabel();
            this.xrLabel31 = new XRLabel();
            ((ISupportInitialize)(this.bindingSource1)).BeginInit();
            ((ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            this.Detail.Controls.AddRange(new XRControl[] {
            this.xrLabel1,
            this.xrLabel3,
            this.xrLabel10,
            this.xrLabel12});
            this.Detail.Dpi = 254F;
            this.Detail.Font = new Font("Segoe UI", 10F);
            this.Detail.HeightF = 63.5F;
            this.Detail.KeepTogether = true;
            this.Detail.Name = "Detail";
            this.Detail.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            this.Detail.StylePriority.UseFont = false;
            this.Detail.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrLabel1
            // 
            this.xrLabel1.Borders = BorderSide.None;
            this.xrLabel1.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "CodigoDescricao")});
            this.xrLabel1.Dpi = 254F;
            this.xrLabel1.Font = new Font("Segoe UI", 10F);
            this.xrLabel1.LocationFloat = new PointFloat(0F, 0F);
            this.xrLabel1.Name = "xrLabel1";
            this.xrLabel1.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel1.SizeF = new SizeF(1430.097F, 63.5F);
            this.xrLabel1.StylePriority.UseBorders = false;
            this.xrLabel1.StylePriority.UseFont = false;
            this.xrLabel1.StylePriority.UsePadding = false;
            this.xrLabel1.StylePriority.UseTextAlignment = false;
            this.xrLabel1.Text = "xrTableCell1";
            this.xrLabel1.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrLabel3
            // 
            this.xrLabel3.Borders = BorderSide.None;
            this.xrLabel3.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "CustoTotal", "{0:n2}")});
            this.xrLabel3.Dpi = 254F;
            this.xrLabel3.Font = new Font("Segoe UI", 10F);
            this.xrLabel3.LocationFloat = new PointFloat(1933F, 0F);
            this.xrLabel3.Name = "xrLabel3";
            this.xrLabel3.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel3.SizeF = new SizeF(226F, 63.5F);
            this.xrLabel3.StylePriority.UseBorders = false;
            this.xrLabel3.StylePriority.UseFont = false;
            this.xrLabel3.StylePriority.UsePadding = false;
            this.xrLabel3.StylePriority.UseTextAlignment = false;
            this.xrLabel3.Text = "xrTableCell3";
            this.xrLabel3.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel10
            // 
            this.xrLabel10.Borders = BorderSide.None;
            this.xrLabel10.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "PrecoCusto", "{0:n2}")});
            this.xrLabel10.Dpi = 254F;
            this.xrLabel10.Font = new Font("Segoe UI", 10F);
            this.xrLabel10.LocationFloat = new PointFloat(1581.938F, 0F);
            this.xrLabel10.Name = "xrLabel10";
            this.xrLabel10.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel10.SizeF = new SizeF(351.0621F, 63.5F);
            this.xrLabel10.StylePriority.UseBorders = false;
            this.xrLabel10.StylePriority.UseFont = false;
            this.xrLabel10.StylePriority.UsePadding = false;
            this.xrLabel10.StylePriority.UseTextAlignment = false;
            this.xrLabel10.Text = "xrTableCell10";
            this.xrLabel10.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel12
            // 
            this.xrLabel12.Borders = BorderSide.None;
            this.xrLabel12.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Quantidade", "{0:n3}")});
            this.xrLabel12.Dpi = 254F;
            this.xrLabel12.Font = new Font("Segoe UI", 10F);
            this.xrLabel12.LocationFloat = new PointFloat(1430.097F, 0F);
            this.xrLabel12.Name = "xrLabel12";
            this.xrLabel12.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel12.SizeF = new SizeF(151.8413F, 63.5F);
            this.xrLabel12.StylePriority.UseBorders = false;
            this.xrLabel12.StylePriority.UseFont = false;
            this.xrLabel12.StylePriority.UsePadding = false;
            this.xrLabel12.StylePriority.UseTextAlignment = false;
            this.xrLabel12.Text = "xrTableCell12";
            this.xrLabel12.TextAlignment = TextAlignment.TopRight;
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
            this.BottomMargin.HeightF = 0F;
            this.BottomMargin.Name = "BottomMargin";
            this.BottomMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            this.BottomMargin.TextAlignment = TextAlignment.TopLeft;
            // 
            // bindingSource1
            // 
            this.bindingSource1.DataSource = typeof(ItemVendidoPorSubGrupoDto);
            // 
            // GroupHeader1
            // 
            this.GroupHeader1.Controls.AddRange(new XRControl[] {
            this.lblDescricaoGrupo,
            this.xrLabel24,
            this.xrLabel20,
            this.xrLabel19,
            this.xrLabel14});
            this.GroupHeader1.Dpi = 254F;
            this.GroupHeader1.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.GroupHeader1.GroupFields.AddRange(new GroupField[] {
            new GroupField("SubGrupo", XRColumnSortOrder.Ascending)});
            this.GroupHeader1.HeightF = 116.84F;
            this.GroupHeader1.Name = "GroupHeader1";
            this.GroupHeader1.RepeatEveryPage = true;
            this.GroupHeader1.StylePriority.UseFont = false;
            // 
            // lblDescricaoGrupo
            // 
            this.lblDescricaoGrupo.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "SubGrupo")});
            this.lblDescricaoGrupo.Dpi = 254F;
            this.lblDescricaoGrupo.Font = new Font("Segoe UI", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblDescricaoGrupo.LocationFloat = new PointFloat(0F, 0F);
            this.lblDescricaoGrupo.Name = "lblDescricaoGrupo";
            this.lblDescricaoGrupo.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.lblDescricaoGrupo.SizeF = new SizeF(2159F, 58.42F);
            this.lblDescricaoGrupo.StylePriority.UseFont = false;
            // 
            // xrLabel24
            // 
            this.xrLabel24.Dpi = 254F;
            this.xrLabel24.LocationFloat = new PointFloat(1430.097F, 58.42001F);
            this.xrLabel24.Name = "xrLabel24";
            this.xrLabel24.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel24.SizeF = new SizeF(151.8412F, 58.42001F);
            this.xrLabel24.StylePriority.UseTextAlignment = false;
            this.xrLabel24.Text = "Qtde";
            this.xrLabel24.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel20
            // 
            this.xrLabel20.Dpi = 254F;
            this.xrLabel20.LocationFloat = new PointFloat(1581.938F, 58.42001F);
            this.xrLabel20.Name = "xrLabel20";
            this.xrLabel20.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel20.SizeF = new SizeF(351.0621F, 58.42001F);
            this.xrLabel20.StylePriority.UseTextAlignment = false;
            this.xrLabel20.Text = "Preço de custo";
            this.xrLabel20.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel19
            // 
            this.xrLabel19.Dpi = 254F;
            this.xrLabel19.LocationFloat = new PointFloat(1933F, 58.42F);
            this.xrLabel19.Name = "xrLabel19";
            this.xrLabel19.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel19.SizeF = new SizeF(226F, 58.42F);
            this.xrLabel19.StylePriority.UseTextAlignment = false;
            this.xrLabel19.Text = "Custo Total";
            this.xrLabel19.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel14
            // 
            this.xrLabel14.Dpi = 254F;
            this.xrLabel14.LocationFloat = new PointFloat(0F, 58.42001F);
            this.xrLabel14.Name = "xrLabel14";
            this.xrLabel14.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel14.SizeF = new SizeF(1430.097F, 58.42001F);
            this.xrLabel14.Text = "Descrição";
            // 
            // GroupFooter1
            // 
            this.GroupFooter1.Controls.AddRange(new XRControl[] {
            this.xrLabel30,
            this.xrLabel26});
            this.GroupFooter1.Dpi = 254F;
            this.GroupFooter1.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.GroupFooter1.HeightF = 68.79166F;
            this.GroupFooter1.KeepTogether = true;
            this.GroupFooter1.Name = "GroupFooter1";
            this.GroupFooter1.StylePriority.UseFont = false;
            // 
            // xrLabel30
            // 
            this.xrLabel30.Borders = BorderSide.Top;
            this.xrLabel30.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Quantidade")});
            this.xrLabel30.Dpi = 254F;
            this.xrLabel30.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel30.LocationFloat = new PointFloat(1430.097F, 5.291667F);
            this.xrLabel30.Name = "xrLabel30";
            this.xrLabel30.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel30.SizeF = new SizeF(151.8414F, 63.5F);
            this.xrLabel30.StylePriority.UseBorders = false;
            this.xrLabel30.StylePriority.UseFont = false;
            this.xrLabel30.StylePriority.UsePadding = false;
            this.xrLabel30.StylePriority.UseTextAlignment = false;
            xrSummary1.FormatString = "{0:n2}";
            xrSummary1.Running = SummaryRunning.Group;
            this.xrLabel30.Summary = xrSummary1;
            this.xrLabel30.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel26
            // 
            this.xrLabel26.Borders = BorderSide.Top;
            this.xrLabel26.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "CustoTotal")});
            this.xrLabel26.Dpi = 254F;
            this.xrLabel26.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel26.LocationFloat = new PointFloat(1581.938F, 5.291667F);
            this.xrLabel26.Name = "xrLabel26";
            this.xrLabel26.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel26.SizeF = new SizeF(577.062F, 63.5F);
            this.xrLabel26.StylePriority.UseBorders = false;
            this.xrLabel26.StylePriority.UseFont = false;
            this.xrLabel26.StylePriority.UsePadding = false;
            this.xrLabel26.StylePriority.UseTextAlignment = false;
            xrSummary2.FormatString = "{0:n2}";
            xrSummary2.Running = SummaryRunning.Group;
            this.xrLabel26.Summary = xrSummary2;
            this.xrLabel26.TextAlignment = TextAlignment.TopRight;
            // 
            // ReportFooter
            // 
            this.ReportFooter.Controls.AddRange(new XRControl[] {
            this.xrLabel35,
            this.xrLabel31});
            this.ReportFooter.Dpi = 254F;
            this.ReportFooter.Font = new Font("Segoe UI", 12F, FontStyle.Bold);
            this.ReportFooter.HeightF = 87.00002F;
            this.ReportFooter.Name = "ReportFooter";
            this.ReportFooter.StylePriority.UseFont = false;
            // 
            // xrLabel35
            // 
            this.xrLabel35.BackColor = Color.Gainsboro;
            this.xrLabel35.Borders = ((BorderSide)(((BorderSide.Top | BorderSide.Right) | BorderSide.Bottom)));
            this.xrLabel35.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "CustoTotal")});
            this.xrLabel35.Dpi = 254F;
            this.xrLabel35.LocationFloat = new PointFloat(1581.937F, 25.00001F);
            this.xrLabel35.Name = "xrLabel35";
            this.xrLabel35.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel35.SizeF = new SizeF(577.0626F, 62F);
            this.xrLabel35.StylePriority.UseBackColor = false;
            this.xrLabel35.StylePriority.UseBorders = false;
            this.xrLabel35.StylePriority.UseTextAlignment = false;
            xrSummary3.FormatString = "{0:0.00}";
            xrSummary3.Running = SummaryRunning.Report;
            this.xrLabel35.Summary = xrSummary3;
            this.xrLabel35.TextAlignment = TextAlignment.MiddleRight;
            // 
            // xrLabel31
            // 
            this.xrLabel31.BackColor = Color.Gainsboro;
            this.xrLabel31.Borders = ((BorderSide)(((BorderSide.Left | BorderSide.Top) | BorderSide.Bottom)));
            this.xrLabel31.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Quantidade")});
            this.xrLabel31.Dpi = 254F;
            this.xrLabel31.LocationFloat = new PointFloat(1430.096F, 25.00001F);
            this.xrLabel31.Name = "xrLabel31";
            this.xrLabel31.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel31.SizeF = new SizeF(151.8414F, 62F);
            this.xrLabel31.StylePriority.UseBackColor = false;
            this.xrLabel31.StylePriority.UseBorders = false;
            this.xrLabel31.StylePriority.UseTextAlignment = false;
            xrSummary4.FormatString = "{0:0.00}";
            xrSummary4.Running = SummaryRunning.Report;
            this.xrLabel31.Summary = xrSummary4;
            this.xrLabel31.TextAlignment = TextAlignment.MiddleRight;
            // 
            // ItensCompradosPorSubGrupo
            // 
            this.Bands.AddRange(new Band[] {
            this.Detail,
            this.TopMargin,
            this.BottomMargin,
            this.GroupHeader1,
            this.GroupFooter1,
            this.ReportFooter});
            this.DataSource = this.bindingSource1;
            this.Dpi = 254F;
            this.Font = new Font("Segoe UI", 10F);
            this.Margins = new System.Drawing.Printing.Margins(0, 0, 0, 0);
            this.PageHeight = 2770;
            this.PageWidth = 2159;
            this.PaperKind = System.Drawing.Printing.PaperKind.Custom;
            this.ReportUnit = ReportUnit.TenthsOfAMillimeter;
            this.Version = "15.2";
            ((ISupportInitialize)(this.bindingSource1)).EndInit();
            ((ISupportInitialize)(this)).EndInit();
        }
    }
}
