/*
 * Builds a landscape sales report that groups rows by Grupo and lists one detail line per
 * Subgrupo, with per-group and whole-report column totals. The constructor creates the filter view
 * models and exposes them through Parametros for a host to fill in. ObterRelatorio then reads
 * those same fields, awaits the grouping service for the rows, applies the chosen sort and binds
 * the result as DataSource. Parametros must be filled before ObterRelatorio is called, since
 * nothing else sets the filter values.
 */
using System.Linq;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Report.Events;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels.Tipos;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Otus.Modulo.Relatorios.Reports.Grupo
{
    public class VendasPorSubgrupo : XtraReport, IRelatorioParametros
    {
        private readonly DataViewModel _dataInicial;
        private readonly DataViewModel _dataFinal;
        private readonly SelecaoViewModel<MelriRa.Application.Main.Dto.Cadastros.Grupos.GrupoDto> _grupo;
        private readonly BoleanoViewModel _consolidado;
        private readonly ComboBoxViewModel _precoComboBox;
        private readonly ComboBoxViewModel _ordenacoesComboBox;
        private bool _favorito;

        private System.ComponentModel.IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private GroupHeaderBand GroupHeader1;
        private XRLabel lblGrupo;
        private XRLabel xrLabel1;
        private XRLabel xrLabel2;
        private XRLabel xrLabel3;
        private XRLabel xrLabel4;
        private XRLabel xrLabel5;
        private XRLabel xrLabel6;
        private XRLabel xrLabel7;
        private XRLabel xrLabel8;
        private XRLabel xrLabel9;
        private XRLabel xrLabel10;
        private XRLabel xrLabel11;
        private XRLabel xrLabel12;
        private XRLabel xrLabel13;
        private XRLabel xrLabel14;
        private XRLabel xrLabel15;
        private XRLabel xrLabel16;
        private XRLabel xrLabel17;
        private XRLabel xrLabel18;
        private GroupFooterBand GroupFooter1;
        private XRLabel xrLabel19;
        private XRLabel xrLabel26;
        private XRLabel xrLabel20;
        private XRLabel xrLabel21;
        private XRLabel xrLabel22;
        private XRLabel xrLabel24;
        private XRLabel xrLabel25;
        private XRLabel xrLabel23;
        private System.Windows.Forms.BindingSource bindingSource1;
        private ReportFooterBand ReportFooter;
        private XRLabel xrLabel33;
        private XRLabel xrLabel32;
        private XRLabel xrLabel31;
        private XRLabel xrLabel30;
        private XRLabel xrLabel29;
        private XRLabel xrLabel28;
        private XRLabel xrLabel27;

        public IList<TipoViewModelBase> Parametros { get; protected set; } = new List<TipoViewModelBase>();

        public VendasPorSubgrupo()
        {
            InitializeComponent();

            // The consolidated flag is always created, even when it is not offered. That way
            // ObterRelatorio can read it unconditionally and sends its default of false when the
            // option is hidden.
            _consolidado = new BoleanoViewModel(new BoleanoDto { Titulo = "Consolidado", Valor = false }, "");
            // Only a head office in a head-office/branch setup gets the consolidated option. Every
            // other installation sees four parameters instead of five.
            if (DadosSistema.IsMatrizFilial && DadosSistema.IsMatriz)
            {
                Parametros.Add(_consolidado);
            }
            _grupo = new SelecaoViewModel<MelriRa.Application.Main.Dto.Cadastros.Grupos.GrupoDto>(new SelecaoDto { Titulo = "Grupo" }, "GrupoListaView", true);
            Parametros.Add(_grupo);

            // The range starts at midnight today; the end value is passed through ToFinalDia.
            _dataInicial = new DataHoraViewModel(new TipoDto { Titulo = "Data inicial" }) { DataHora = DateTime.Now.Date };
            Parametros.Add(_dataInicial);

            _dataFinal = new DataHoraViewModel(new TipoDto { Titulo = "Data final" }) { DataHora = DateTime.Now.ToFinalDia() };
            Parametros.Add(_dataFinal);

            var tipoPrecoCusto = HelperEnum.ObterParDeValores<TipoPrecoCustoRelatorio>().Select(x => new CodigoDescricaoDto { Codigo = (int)x.Value, Descricao = x.Key });
            _precoComboBox = new ComboBoxViewModel(new ComboBoxDto { Titulo = "Tipo preço custo", Opcoes = tipoPrecoCusto }, "");
            Parametros.Add(_precoComboBox);

            // These codes are the only values the sort switch in ObterRelatorio recognises.
            IList<CodigoDescricaoDto> ordenacoes = new List<CodigoDescricaoDto>
            {
                new CodigoDescricaoDto {Codigo = 1, Descricao = "Quantidade (crescente)"},
                new CodigoDescricaoDto {Codigo = 2, Descricao = "Quantidade (decrescente)"},
                new CodigoDescricaoDto {Codigo = 3, Descricao = "Preço total (crescente)"},
                new CodigoDescricaoDto {Codigo = 4, Descricao = "Preço total (decrescente)"}
            };
            _ordenacoesComboBox = new ComboBoxViewModel(new ComboBoxDto { Titulo = "Ordenação", Opcoes = ordenacoes }, "");
            Parametros.Add(_ordenacoesComboBox);
        }

        public string TituloRelatorio
        {
            get
            {
                return "Vendas totais por grupo";
            }
        }

        public string SubTituloRelatorio
        {
            get
            {
                // Both bounds show date and time, because the range runs from midnight to the
                // value ToFinalDia produced.
                return $"De {_dataInicial.DataHora:dd/MM/yyyy HH:mm} até {_dataFinal.DataHora:dd/MM/yyyy HH:mm}";
            }
        }

        /// <summary>
        /// False here agrees with Landscape = true in InitializeComponent.
        /// </summary>
        public bool Retrato => false;

        public string DescricaoDetalhada
        {
            get
            {
                return "Resumo totalizado de vendas por subgrupo de produtos/serviços com filtro por período.";
            }
        }

        public bool Favorito
        {
            get
            {
                return _favorito;
            }
            set
            {
                // The event is published on every assignment, even when the value does not change.
                _favorito = value;
                DadosSistema.GetEventPublisher().Publish(new FavoritouRelatorioEvent(this, value));
            }
        }

        public async Task<XtraReport> ObterRelatorio()
        {

            // The service receives the dates, the selected group reference, the consolidated flag
            // and the cost-price type code. The cost-price combo box must have a selected item
            // here, because its Codigo is read directly.
            var vendasPorSubgrupo = await DadosSistema.GetService().Canal((IGrupoRelatorioModuleService service) => service.ObterVendasPorSubgrupo(_dataInicial.DataHora, _dataFinal.DataHora, _grupo.Referencia, _consolidado.Valor, _precoComboBox.ComboBox.ItemSelecionado.Codigo));

            // Any code other than 1 to 4 leaves the rows in the order the service returned them.
            // Rows are still grouped by Grupo ascending, so the chosen order applies inside each
            // group.
            switch (_ordenacoesComboBox.ComboBox.ItemSelecionado.Codigo)
            {
                case 1:
                    vendasPorSubgrupo = vendasPorSubgrupo.OrderBy(x => x.Quantidade);
                    break;
                case 2:
                    vendasPorSubgrupo = vendasPorSubgrupo.OrderByDescending(x => x.Quantidade);
                    break;
                case 3:
                    vendasPorSubgrupo = vendasPorSubgrupo.OrderBy(x => x.Total);
                    break;
                case 4:
                    vendasPorSubgrupo = vendasPorSubgrupo.OrderByDescending(x => x.Total);
                    break;
            }

            // This replaces bindingSource1, which InitializeComponent assigned only so the
            // designer knew the row type. The report's bindings resolve field names such as
            // Subgrupo and Total against these rows.
            DataSource = vendasPorSubgrupo;
            // The method returns this same instance, so calling it again re-queries the service
            // and rebinds the report.
            return this;
        }

        protected override void Dispose(bool disposing)
        {
            // components owns bindingSource1, so disposing it releases the binding source.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Units are tenths of a millimetre at 254 dpi on a custom 2770 x 2159 landscape page with
        /// zero margins. The nine columns fill the page width: 751.23 + 182.56 + 254 + 254 + 243.42
        /// + 293.69 + 238.13 + 330.73 + 222.25 ≈ 2770. The group footer totals each bound column
        /// per group, and the report footer does the same over all rows. The Markup column has an
        /// unbound footer label in the group footer and no label in the report footer. Detail
        /// values use n2 formatting, while report totals use 0.00 formatting.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            XRSummary xrSummary1 = new XRSummary();
            XRSummary xrSummary2 = new XRSummary();
            XRSummary xrSummary3 = new XRSummary();
            XRSummary xrSummary4 = new XRSummary();
            XRSummary xrSummary5 = new XRSummary();
            XRSummary xrSummary6 = new XRSummary();
            XRSummary xrSummary7 = new XRSummary();
            XRSummary xrSummary8 = new XRSummary();
            XRSummary xrSummary9 = new XRSummary();
            XRSummary xrSummary10 = new XRSummary();
            XRSummary xrSummary11 = new XRSummary();
            XRSummary xrSummary12 = new XRSummary();
            XRSummary xrSummary13 = new XRSummary();
            XRSummary xrSummary14 = new XRSummary();
            Detail = new DetailBand();
            xrLabel10 = new XRLabel();
            xrLabel11 = new XRLabel();
            xrLabel12 = new XRLabel();
            xrLabel13 = new XRLabel();
            xrLabel14 = new XRLabel();
            xrLabel15 = new XRLabel();
            xrLabel16 = new XRLabel();
            xrLabel17 = new XRLabel();
            xrLabel18 = new XRLabel();
            TopMargin = new TopMarginBand();
            BottomMargin = new BottomMarginBand();
            GroupHeader1 = new GroupHeaderBand();
            lblGrupo = new XRLabel();
            xrLabel1 = new XRLabel();
            xrLabel2 = new XRLabel();
            xrLabel3 = new XRLabel();
            xrLabel4 = new XRLabel();
            xrLabel5 = new XRLabel();
            xrLabel6 = new XRLabel();
            xrLabel7 = new XRLabel();
            xrLabel8 = new XRLabel();
            xrLabel9 = new XRLabel();
            GroupFooter1 = new GroupFooterBand();
            xrLabel19 = new XRLabel();
            xrLabel26 = new XRLabel();
            xrLabel20 = new XRLabel();
            xrLabel21 = new XRLabel();
            xrLabel22 = new XRLabel();
            xrLabel24 = new XRLabel();
            xrLabel25 = new XRLabel();
            xrLabel23 = new XRLabel();
            bindingSource1 = new System.Windows.Forms.BindingSource(components);
            ReportFooter = new ReportFooterBand();
            xrLabel33 = new XRLabel();
            xrLabel32 = new XRLabel();
            xrLabel31 = new XRLabel();
            xrLabel30 = new XRLabel();
            xrLabel29 = new XRLabel();
            xrLabel28 = new XRLabel();
            xrLabel27 = new XRLabel();
            ((System.ComponentModel.ISupportInitialize)bindingSource1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this).BeginInit();
            // 
            // Detail
            // 
            Detail.Controls.AddRange(new XRControl[] { xrLabel10, xrLabel11, xrLabel12, xrLabel13, xrLabel14, xrLabel15, xrLabel16, xrLabel17, xrLabel18 });
            Detail.Dpi = 254F;
            Detail.Font = new System.Drawing.Font("Segoe UI", 10F);
            Detail.HeightF = 55F;
            Detail.KeepTogether = true;
            Detail.Name = "Detail";
            Detail.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            Detail.StylePriority.UseFont = false;
            Detail.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrLabel10
            // 
            xrLabel10.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Subgrupo") });
            xrLabel10.Dpi = 254F;
            xrLabel10.LocationFloat = new PointFloat(0F, 0F);
            xrLabel10.Name = "xrLabel10";
            xrLabel10.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel10.SizeF = new System.Drawing.SizeF(751.2294F, 55F);
            // 
            // xrLabel11
            // 
            xrLabel11.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Quantidade", "{0:n2}") });
            xrLabel11.Dpi = 254F;
            xrLabel11.LocationFloat = new PointFloat(751.2294F, 0F);
            xrLabel11.Name = "xrLabel11";
            xrLabel11.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel11.SizeF = new System.Drawing.SizeF(182.5625F, 55F);
            xrLabel11.StylePriority.UseTextAlignment = false;
            xrLabel11.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel12
            // 
            xrLabel12.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Total", "{0:n2}") });
            xrLabel12.Dpi = 254F;
            xrLabel12.LocationFloat = new PointFloat(933.7919F, 0F);
            xrLabel12.Name = "xrLabel12";
            xrLabel12.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel12.SizeF = new System.Drawing.SizeF(253.9999F, 55F);
            xrLabel12.StylePriority.UseTextAlignment = false;
            xrLabel12.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel13
            // 
            xrLabel13.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "PercentualTotal", "{0:n2}") });
            xrLabel13.Dpi = 254F;
            xrLabel13.LocationFloat = new PointFloat(1187.792F, 0F);
            xrLabel13.Name = "xrLabel13";
            xrLabel13.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel13.SizeF = new System.Drawing.SizeF(254F, 55F);
            xrLabel13.StylePriority.UseTextAlignment = false;
            xrLabel13.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel14
            // 
            xrLabel14.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "CustoTotal", "{0:n2}") });
            xrLabel14.Dpi = 254F;
            xrLabel14.LocationFloat = new PointFloat(1441.792F, 0F);
            xrLabel14.Name = "xrLabel14";
            xrLabel14.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel14.SizeF = new System.Drawing.SizeF(243.4166F, 55F);
            xrLabel14.StylePriority.UseTextAlignment = false;
            xrLabel14.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel15
            // 
            xrLabel15.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "PercentualCusto", "{0:n2}") });
            xrLabel15.Dpi = 254F;
            xrLabel15.LocationFloat = new PointFloat(1685.209F, 0F);
            xrLabel15.Name = "xrLabel15";
            xrLabel15.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel15.SizeF = new System.Drawing.SizeF(293.6875F, 55F);
            xrLabel15.StylePriority.UseTextAlignment = false;
            xrLabel15.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel16
            // 
            xrLabel16.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Markup", "{0:n2}") });
            xrLabel16.Dpi = 254F;
            xrLabel16.LocationFloat = new PointFloat(1978.896F, 0F);
            xrLabel16.Name = "xrLabel16";
            xrLabel16.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel16.SizeF = new System.Drawing.SizeF(238.125F, 55F);
            xrLabel16.StylePriority.UseTextAlignment = false;
            xrLabel16.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel17
            // 
            xrLabel17.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "MargemContribuicao", "{0:n2}") });
            xrLabel17.Dpi = 254F;
            xrLabel17.LocationFloat = new PointFloat(2217.021F, 0F);
            xrLabel17.Name = "xrLabel17";
            xrLabel17.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel17.SizeF = new System.Drawing.SizeF(330.7292F, 55F);
            xrLabel17.StylePriority.UseTextAlignment = false;
            xrLabel17.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel18
            // 
            xrLabel18.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "PercentualMargem", "{0:n2}") });
            xrLabel18.Dpi = 254F;
            xrLabel18.LocationFloat = new PointFloat(2547.75F, 0F);
            xrLabel18.Name = "xrLabel18";
            xrLabel18.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel18.SizeF = new System.Drawing.SizeF(222.25F, 55F);
            xrLabel18.StylePriority.UseTextAlignment = false;
            xrLabel18.TextAlignment = TextAlignment.TopRight;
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
            BottomMargin.HeightF = 0F;
            BottomMargin.Name = "BottomMargin";
            BottomMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            BottomMargin.TextAlignment = TextAlignment.TopLeft;
            // 
            // GroupHeader1
            // 
            GroupHeader1.Controls.AddRange(new XRControl[] { lblGrupo, xrLabel1, xrLabel2, xrLabel3, xrLabel4, xrLabel5, xrLabel6, xrLabel7, xrLabel8, xrLabel9 });
            GroupHeader1.Dpi = 254F;
            GroupHeader1.Font = new System.Drawing.Font("Segoe UI", 12F);
            GroupHeader1.GroupFields.AddRange(new GroupField[] { new GroupField("Grupo", XRColumnSortOrder.Ascending) });
            GroupHeader1.HeightF = 116.84F;
            GroupHeader1.Name = "GroupHeader1";
            GroupHeader1.StylePriority.UseFont = false;
            // 
            // lblGrupo
            // 
            lblGrupo.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Grupo") });
            lblGrupo.Dpi = 254F;
            lblGrupo.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            lblGrupo.LocationFloat = new PointFloat(0F, 0F);
            lblGrupo.Name = "lblGrupo";
            lblGrupo.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            lblGrupo.SizeF = new System.Drawing.SizeF(2770F, 58.42F);
            lblGrupo.StylePriority.UseFont = false;
            // 
            // xrLabel1
            // 
            xrLabel1.Dpi = 254F;
            xrLabel1.LocationFloat = new PointFloat(0F, 58.42F);
            xrLabel1.Name = "xrLabel1";
            xrLabel1.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel1.SizeF = new System.Drawing.SizeF(254F, 58.42F);
            xrLabel1.Text = "Grupo";
            // 
            // xrLabel2
            // 
            xrLabel2.Dpi = 254F;
            xrLabel2.LocationFloat = new PointFloat(751.2294F, 58.42F);
            xrLabel2.Name = "xrLabel2";
            xrLabel2.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel2.SizeF = new System.Drawing.SizeF(182.5626F, 58.42F);
            xrLabel2.StylePriority.UseTextAlignment = false;
            xrLabel2.Text = "Qtd";
            xrLabel2.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel3
            // 
            xrLabel3.Dpi = 254F;
            xrLabel3.LocationFloat = new PointFloat(933.7919F, 58.42F);
            xrLabel3.Name = "xrLabel3";
            xrLabel3.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel3.SizeF = new System.Drawing.SizeF(254F, 58.42F);
            xrLabel3.StylePriority.UseTextAlignment = false;
            xrLabel3.Text = "Total";
            xrLabel3.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel4
            // 
            xrLabel4.Dpi = 254F;
            xrLabel4.LocationFloat = new PointFloat(1187.792F, 58.42F);
            xrLabel4.Name = "xrLabel4";
            xrLabel4.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel4.SizeF = new System.Drawing.SizeF(254F, 58.42F);
            xrLabel4.StylePriority.UseTextAlignment = false;
            xrLabel4.Text = "% Total";
            xrLabel4.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel5
            // 
            xrLabel5.Dpi = 254F;
            xrLabel5.LocationFloat = new PointFloat(1441.792F, 58.42F);
            xrLabel5.Name = "xrLabel5";
            xrLabel5.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel5.SizeF = new System.Drawing.SizeF(243.4166F, 58.42F);
            xrLabel5.StylePriority.UseTextAlignment = false;
            xrLabel5.Text = "Custo Merc.";
            xrLabel5.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel6
            // 
            xrLabel6.Dpi = 254F;
            xrLabel6.LocationFloat = new PointFloat(1685.209F, 58.42002F);
            xrLabel6.Name = "xrLabel6";
            xrLabel6.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel6.SizeF = new System.Drawing.SizeF(293.6875F, 58.41998F);
            xrLabel6.StylePriority.UseTextAlignment = false;
            xrLabel6.Text = "% Custo Merc.";
            xrLabel6.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel7
            // 
            xrLabel7.Dpi = 254F;
            xrLabel7.LocationFloat = new PointFloat(1978.896F, 58.42002F);
            xrLabel7.Name = "xrLabel7";
            xrLabel7.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel7.SizeF = new System.Drawing.SizeF(238.125F, 58.41999F);
            xrLabel7.StylePriority.UseTextAlignment = false;
            xrLabel7.Text = "Markup (%)";
            xrLabel7.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel8
            // 
            xrLabel8.Dpi = 254F;
            xrLabel8.LocationFloat = new PointFloat(2217.021F, 58.42002F);
            xrLabel8.Name = "xrLabel8";
            xrLabel8.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel8.SizeF = new System.Drawing.SizeF(330.7292F, 58.42F);
            xrLabel8.StylePriority.UseTextAlignment = false;
            xrLabel8.Text = "Margem Contrib.";
            xrLabel8.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel9
            // 
            xrLabel9.Dpi = 254F;
            xrLabel9.LocationFloat = new PointFloat(2547.75F, 58.42002F);
            xrLabel9.Name = "xrLabel9";
            xrLabel9.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel9.SizeF = new System.Drawing.SizeF(222.25F, 58.41999F);
            xrLabel9.StylePriority.UseTextAlignment = false;
            xrLabel9.Text = "% Margem";
            xrLabel9.TextAlignment = TextAlignment.TopRight;
            // 
            // GroupFooter1
            // 
            GroupFooter1.Controls.AddRange(new XRControl[] { xrLabel19, xrLabel26, xrLabel20, xrLabel21, xrLabel22, xrLabel24, xrLabel25, xrLabel23 });
            GroupFooter1.Dpi = 254F;
            GroupFooter1.Font = new System.Drawing.Font("Segoe UI", 12F);
            GroupFooter1.HeightF = 90.58333F;
            GroupFooter1.KeepTogether = true;
            GroupFooter1.Name = "GroupFooter1";
            GroupFooter1.StylePriority.UseFont = false;
            // 
            // xrLabel19
            // 
            xrLabel19.Borders = BorderSide.Top;
            xrLabel19.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Quantidade") });
            xrLabel19.Dpi = 254F;
            xrLabel19.LocationFloat = new PointFloat(751.2294F, 25F);
            xrLabel19.Name = "xrLabel19";
            xrLabel19.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel19.SizeF = new System.Drawing.SizeF(182.5625F, 65.58331F);
            xrLabel19.StylePriority.UseBorders = false;
            xrLabel19.StylePriority.UseTextAlignment = false;
            xrSummary1.FormatString = "{0:n2}";
            xrSummary1.Running = SummaryRunning.Group;
            xrLabel19.Summary = xrSummary1;
            xrLabel19.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel26
            // 
            xrLabel26.Borders = BorderSide.Top;
            xrLabel26.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Total") });
            xrLabel26.Dpi = 254F;
            xrLabel26.LocationFloat = new PointFloat(933.7919F, 25F);
            xrLabel26.Name = "xrLabel26";
            xrLabel26.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel26.SizeF = new System.Drawing.SizeF(254F, 65.58333F);
            xrLabel26.StylePriority.UseBorders = false;
            xrLabel26.StylePriority.UseTextAlignment = false;
            xrSummary2.FormatString = "{0:n2}";
            xrSummary2.Running = SummaryRunning.Group;
            xrLabel26.Summary = xrSummary2;
            xrLabel26.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel20
            // 
            xrLabel20.Borders = BorderSide.Top;
            xrLabel20.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "PercentualTotal") });
            xrLabel20.Dpi = 254F;
            xrLabel20.LocationFloat = new PointFloat(1187.792F, 25F);
            xrLabel20.Name = "xrLabel20";
            xrLabel20.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel20.SizeF = new System.Drawing.SizeF(254F, 65.58333F);
            xrLabel20.StylePriority.UseBorders = false;
            xrLabel20.StylePriority.UseTextAlignment = false;
            xrSummary3.FormatString = "{0:n2}";
            xrSummary3.Running = SummaryRunning.Group;
            xrLabel20.Summary = xrSummary3;
            xrLabel20.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel21
            // 
            xrLabel21.Borders = BorderSide.Top;
            xrLabel21.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "CustoTotal") });
            xrLabel21.Dpi = 254F;
            xrLabel21.LocationFloat = new PointFloat(1441.792F, 25.00001F);
            xrLabel21.Name = "xrLabel21";
            xrLabel21.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel21.SizeF = new System.Drawing.SizeF(243.4166F, 65.58331F);
            xrLabel21.StylePriority.UseBorders = false;
            xrLabel21.StylePriority.UseTextAlignment = false;
            xrSummary4.FormatString = "{0:n2}";
            xrSummary4.Running = SummaryRunning.Group;
            xrLabel21.Summary = xrSummary4;
            xrLabel21.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel22
            // 
            xrLabel22.Borders = BorderSide.Top;
            xrLabel22.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "PercentualCusto") });
            xrLabel22.Dpi = 254F;
            xrLabel22.LocationFloat = new PointFloat(1685.209F, 25.00001F);
            xrLabel22.Name = "xrLabel22";
            xrLabel22.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel22.SizeF = new System.Drawing.SizeF(293.6875F, 65.58331F);
            xrLabel22.StylePriority.UseBorders = false;
            xrLabel22.StylePriority.UseTextAlignment = false;
            xrSummary5.FormatString = "{0:n2}";
            xrSummary5.Running = SummaryRunning.Group;
            xrLabel22.Summary = xrSummary5;
            xrLabel22.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel24
            // 
            xrLabel24.Borders = BorderSide.Top;
            xrLabel24.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "MargemContribuicao") });
            xrLabel24.Dpi = 254F;
            xrLabel24.LocationFloat = new PointFloat(2217.021F, 25.00001F);
            xrLabel24.Name = "xrLabel24";
            xrLabel24.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel24.SizeF = new System.Drawing.SizeF(330.7292F, 65.58331F);
            xrLabel24.StylePriority.UseBorders = false;
            xrLabel24.StylePriority.UseTextAlignment = false;
            xrSummary6.FormatString = "{0:n2}";
            xrSummary6.Running = SummaryRunning.Group;
            xrLabel24.Summary = xrSummary6;
            xrLabel24.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel25
            // 
            xrLabel25.Borders = BorderSide.Top;
            xrLabel25.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "PercentualMargem") });
            xrLabel25.Dpi = 254F;
            xrLabel25.LocationFloat = new PointFloat(2547.75F, 25.00001F);
            xrLabel25.Name = "xrLabel25";
            xrLabel25.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel25.SizeF = new System.Drawing.SizeF(222.25F, 65.58331F);
            xrLabel25.StylePriority.UseBorders = false;
            xrLabel25.StylePriority.UseTextAlignment = false;
            xrSummary7.FormatString = "{0:n2}";
            xrSummary7.Running = SummaryRunning.Group;
            xrLabel25.Summary = xrSummary7;
            xrLabel25.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel23
            // 
            xrLabel23.Borders = BorderSide.Top;
            xrLabel23.Dpi = 254F;
            xrLabel23.LocationFloat = new PointFloat(1978.896F, 25F);
            xrLabel23.Name = "xrLabel23";
            xrLabel23.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel23.SizeF = new System.Drawing.SizeF(238.1248F, 65.58331F);
            xrLabel23.StylePriority.UseBorders = false;
            // 
            // bindingSource1
            // 
            bindingSource1.DataSource = typeof(VendasPorGrupoDto);
            // 
            // ReportFooter
            // 
            ReportFooter.Controls.AddRange(new XRControl[] { xrLabel33, xrLabel32, xrLabel31, xrLabel30, xrLabel29, xrLabel28, xrLabel27 });
            ReportFooter.Dpi = 254F;
            ReportFooter.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            ReportFooter.HeightF = 87.00001F;
            ReportFooter.Name = "ReportFooter";
            ReportFooter.StylePriority.UseFont = false;
            // 
            // xrLabel33
            // 
            xrLabel33.BackColor = System.Drawing.Color.Gainsboro;
            xrLabel33.Borders = BorderSide.Top | BorderSide.Right | BorderSide.Bottom;
            xrLabel33.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "PercentualMargem") });
            xrLabel33.Dpi = 254F;
            xrLabel33.LocationFloat = new PointFloat(2547.75F, 25.00001F);
            xrLabel33.Name = "xrLabel33";
            xrLabel33.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel33.SizeF = new System.Drawing.SizeF(222.2495F, 61.99999F);
            xrLabel33.StylePriority.UseBackColor = false;
            xrLabel33.StylePriority.UseBorders = false;
            xrLabel33.StylePriority.UseTextAlignment = false;
            xrSummary8.FormatString = "{0:0.00}";
            xrSummary8.Running = SummaryRunning.Report;
            xrLabel33.Summary = xrSummary8;
            xrLabel33.TextAlignment = TextAlignment.MiddleRight;
            // 
            // xrLabel32
            // 
            xrLabel32.BackColor = System.Drawing.Color.Gainsboro;
            xrLabel32.Borders = BorderSide.Left | BorderSide.Top | BorderSide.Bottom;
            xrLabel32.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "MargemContribuicao") });
            xrLabel32.Dpi = 254F;
            xrLabel32.LocationFloat = new PointFloat(2217.021F, 25.00001F);
            xrLabel32.Name = "xrLabel32";
            xrLabel32.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel32.SizeF = new System.Drawing.SizeF(330.7292F, 62F);
            xrLabel32.StylePriority.UseBackColor = false;
            xrLabel32.StylePriority.UseBorders = false;
            xrLabel32.StylePriority.UseTextAlignment = false;
            xrSummary9.FormatString = "{0:0.00}";
            xrSummary9.Running = SummaryRunning.Report;
            xrLabel32.Summary = xrSummary9;
            xrLabel32.TextAlignment = TextAlignment.MiddleRight;
            // 
            // xrLabel31
            // 
            xrLabel31.BackColor = System.Drawing.Color.Gainsboro;
            xrLabel31.Borders = BorderSide.Top | BorderSide.Right | BorderSide.Bottom;
            xrLabel31.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "PercentualCusto") });
            xrLabel31.Dpi = 254F;
            xrLabel31.LocationFloat = new PointFloat(1685.208F, 25.00001F);
            xrLabel31.Name = "xrLabel31";
            xrLabel31.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel31.SizeF = new System.Drawing.SizeF(293.6879F, 62F);
            xrLabel31.StylePriority.UseBackColor = false;
            xrLabel31.StylePriority.UseBorders = false;
            xrLabel31.StylePriority.UseTextAlignment = false;
            xrSummary10.FormatString = "{0:0.00}";
            xrSummary10.Running = SummaryRunning.Report;
            xrLabel31.Summary = xrSummary10;
            xrLabel31.TextAlignment = TextAlignment.MiddleRight;
            // 
            // xrLabel30
            // 
            xrLabel30.BackColor = System.Drawing.Color.Gainsboro;
            xrLabel30.Borders = BorderSide.Top | BorderSide.Bottom;
            xrLabel30.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "CustoTotal") });
            xrLabel30.Dpi = 254F;
            xrLabel30.LocationFloat = new PointFloat(1441.792F, 25.00001F);
            xrLabel30.Name = "xrLabel30";
            xrLabel30.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel30.SizeF = new System.Drawing.SizeF(243.4165F, 62F);
            xrLabel30.StylePriority.UseBackColor = false;
            xrLabel30.StylePriority.UseBorders = false;
            xrLabel30.StylePriority.UseTextAlignment = false;
            xrSummary11.FormatString = "{0:0.00}";
            xrSummary11.Running = SummaryRunning.Report;
            xrLabel30.Summary = xrSummary11;
            xrLabel30.TextAlignment = TextAlignment.MiddleRight;
            // 
            // xrLabel29
            // 
            xrLabel29.BackColor = System.Drawing.Color.Gainsboro;
            xrLabel29.Borders = BorderSide.Top | BorderSide.Bottom;
            xrLabel29.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "PercentualTotal") });
            xrLabel29.Dpi = 254F;
            xrLabel29.LocationFloat = new PointFloat(1187.792F, 25.00001F);
            xrLabel29.Name = "xrLabel29";
            xrLabel29.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel29.SizeF = new System.Drawing.SizeF(254F, 62F);
            xrLabel29.StylePriority.UseBackColor = false;
            xrLabel29.StylePriority.UseBorders = false;
            xrLabel29.StylePriority.UseTextAlignment = false;
            xrSummary12.FormatString = "{0:0.00}";
            xrSummary12.Running = SummaryRunning.Report;
            xrLabel29.Summary = xrSummary12;
            xrLabel29.TextAlignment = TextAlignment.MiddleRight;
            // 
            // xrLabel28
            // 
            xrLabel28.BackColor = System.Drawing.Color.Gainsboro;
            xrLabel28.Borders = BorderSide.Top | BorderSide.Bottom;
            xrLabel28.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Total") });
            xrLabel28.Dpi = 254F;
            xrLabel28.LocationFloat = new PointFloat(933.7915F, 25.00001F);
            xrLabel28.Name = "xrLabel28";
            xrLabel28.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel28.SizeF = new System.Drawing.SizeF(253.9999F, 62F);
            xrLabel28.StylePriority.UseBackColor = false;
            xrLabel28.StylePriority.UseBorders = false;
            xrLabel28.StylePriority.UseTextAlignment = false;
            xrSummary13.FormatString = "{0:0.00}";
            xrSummary13.Running = SummaryRunning.Report;
            xrLabel28.Summary = xrSummary13;
            xrLabel28.TextAlignment = TextAlignment.MiddleRight;
            // 
            // xrLabel27
            // 
            xrLabel27.BackColor = System.Drawing.Color.Gainsboro;
            xrLabel27.Borders = BorderSide.Left | BorderSide.Top | BorderSide.Bottom;
            xrLabel27.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Quantidade") });
            xrLabel27.Dpi = 254F;
            xrLabel27.LocationFloat = new PointFloat(751.229F, 25.00001F);
            xrLabel27.Name = "xrLabel27";
            xrLabel27.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel27.SizeF = new System.Drawing.SizeF(182.5625F, 62F);
            xrLabel27.StylePriority.UseBackColor = false;
            xrLabel27.StylePriority.UseBorders = false;
            xrLabel27.StylePriority.UseTextAlignment = false;
            xrSummary14.FormatString = "{0:0.00}";
            xrSummary14.Running = SummaryRunning.Report;
            xrLabel27.Summary = xrSummary14;
            xrLabel27.TextAlignment = TextAlignment.MiddleRight;
            // 
            // VendasPorSubgrupo
            // 
            Bands.AddRange(new Band[] { Detail, TopMargin, BottomMargin, GroupHeader1, GroupFooter1, ReportFooter });
            DataSource = bindingSource1;
            Dpi = 254F;
            Landscape = true;
            Margins = new System.Drawing.Printing.Margins(0, 0, 0, 0);
            PageHeight = 2159;
            PageWidth = 2770;
            PaperKind = System.Drawing.Printing.PaperKind.Custom;
            ReportUnit = ReportUnit.TenthsOfAMillimeter;
            Version = "15.2";
            ((System.ComponentModel.ISupportInitialize)bindingSource1).EndInit();
            ((System.ComponentModel.ISupportInitialize)this).EndInit();
        }
    }
}
