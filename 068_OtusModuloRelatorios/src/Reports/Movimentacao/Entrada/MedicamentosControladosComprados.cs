/*
 * Builds a landscape DevExpress report of controlled medicines bought, grouped by company, and
 * exposes its filter inputs through Parametros. The constructor creates the filter view models and
 * adds them to Parametros in display order. ObterRelatorio then reads their current selections,
 * queries the service, filters and sorts the rows, and binds them as the DataSource.
 * InitializeComponent lays out a company group header, one detail row per record, and a footer
 * with the group's quantity summary.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Threading.Tasks;
using System.ComponentModel.DataAnnotations;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Model.ClassesTerapeuticas;
using MelriRa.Infrastructure.Crosscutting.Model.TiposFiltroData;
using MelriRa.Infrastructure.Crosscutting.Report;
using MelriRa.Infrastructure.Crosscutting.Report.Events;
using MelriRa.Infrastructure.Crosscutting.ViewModels.Interfaces;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels.Tipos;

namespace Otus.Modulo.Relatorios.Reports.Movimentacao.Entrada
{
    public class MedicamentosControladosComprados : XtraReport, IRelatorioParametros
    {
        /// <summary>
        /// Filled only by the constructor, in the order the inputs are added.
        /// </summary>
        public IList<TipoViewModelBase> Parametros { get; protected set; } = new List<TipoViewModelBase>();

        private readonly DataViewModel _dataFinal;
        private readonly DataViewModel _dataInicial;
        private readonly ComboBoxViewModel _classeTerapeuticaComboBox;
        private readonly ComboBoxViewModel _ordenadoresComboBox;
        /// <summary>
        /// Always created but added to Parametros only for a head office in a matrix/branch setup;
        /// otherwise its default false Valor is still passed to the service.
        /// </summary>
        private readonly BoleanoViewModel _consolidado;
        private readonly ComboBoxViewModel _tiposFiltroData;

        /// <summary>
        /// Owns bindingSource1 so that Dispose releases it.
        /// </summary>
        private IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        /// <summary>
        /// Groups rows by CnpjEmpresa, then Empresa, both ascending, and prints both above the
        /// column titles.
        /// </summary>
        private GroupHeaderBand GroupHeader1;
        private XRLabel xrLabel20;
        private XRLabel xrLabel22;
        private XRLabel xrLabel1;
        private XRLabel xrLabel2;
        private XRLabel xrLabel3;
        private XRLabel xrLabel23;
        private XRLabel xrLabel4;
        private XRLabel xrLabel5;
        private XRLabel xrLabel9;
        private XRLabel xrLabel6;
        private XRLabel xrLabel8;
        private XRLabel xrLabel7;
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
        /// <summary>
        /// Bound to Quantidade with a summary that restarts at each company group, formatted with
        /// two decimals.
        /// </summary>
        private XRLabel xrLabel19;
        /// <summary>
        /// Typed as MedicamentoControladoMovimentadoDto for layout binding; ObterRelatorio replaces
        /// it as the DataSource.
        /// </summary>
        private System.Windows.Forms.BindingSource bindingSource1;

        public MedicamentosControladosComprados()
        {
            InitializeComponent();

            _consolidado = new BoleanoViewModel(new BoleanoDto { Titulo = "Consolidado", Valor = false }, "");
            if (DadosSistema.IsMatrizFilial && DadosSistema.IsMatriz)
            {
                Parametros.Add(_consolidado);
            }

            _dataInicial = new DataViewModel(new TipoDto { Titulo = "Data inicial" });
            Parametros.Add(_dataInicial);

            _dataFinal = new DataViewModel(new TipoDto { Titulo = "Data final" });
            Parametros.Add(_dataFinal);

            // The selected option's Codigo becomes the service's last argument.
            var comboCampoData = new List<CodigoDescricaoDto>(TiposFiltroData.Dados.Select(x => new CodigoDescricaoDto { Codigo = x.Codigo, Descricao = x.Descricao }));
            _tiposFiltroData = new ComboBoxViewModel(new ComboBoxDto { Titulo = "Tipo de data", Opcoes = comboCampoData }, "");
            Parametros.Add(_tiposFiltroData);

            // Each class's Codigo is later compared with every returned row's ClasseTerapeutica.
            var combopClasseTerapeutica = new List<ClasseTerapeutica>
            {
                new Antimicrobiano(), new SujeitoAControleEspecial(), new NaoInformado()
            };

            _classeTerapeuticaComboBox = new ComboBoxViewModel(new ComboBoxDto { Titulo = "Classe terapêutica", Opcoes = combopClasseTerapeutica.Select(x => new CodigoDescricaoDto { Codigo = x.Codigo, Descricao = x.Descricao }) }, "");
            Parametros.Add(_classeTerapeuticaComboBox);

            // Codes 1, 2 and 3 must match the ordering branches in ObterRelatorio.
            var ordenadoresComboBox = new List<CodigoDescricaoDto>
            {
                new CodigoDescricaoDto{Codigo = 1, Descricao = "Código interno"},
                new CodigoDescricaoDto{Codigo = 2, Descricao = "Descrição"},
                new CodigoDescricaoDto{Codigo = 3, Descricao = "Lote"},
            };

            _ordenadoresComboBox = new ComboBoxViewModel(new ComboBoxDto { Titulo = "Ordenação", Opcoes = ordenadoresComboBox }, "");
            Parametros.Add(_ordenadoresComboBox);
        }

        public string TituloRelatorio => "Medicamentos controlados comprados";

        /// <summary>
        /// Reads the selected class and both dates directly, so it expects a class to have been
        /// chosen.
        /// </summary>
        public string SubTituloRelatorio => $"Classe terapêutica: {_classeTerapeuticaComboBox.ComboBox.ItemSelecionado.Descricao}. De {_dataInicial.DataHora:dd/MM/yyyy} até {_dataFinal.DataHora:dd/MM/yyyy}";

        public bool Retrato => false;

        public string DescricaoDetalhada => "Listagem de medicamentos controlados comprados com filtro por período e classe terapêutica com lote.";

        private bool _favorito;
        /// <summary>
        /// Each assignment publishes FavoritouRelatorioEvent with this report, even when the value
        /// does not change.
        /// </summary>
        public bool Favorito
        {
            get => _favorito;
            set
            {
                _favorito = value;
                DadosSistema.GetEventPublisher().Publish(new FavoritouRelatorioEvent(this, value));
            }
        }

        /// <summary>
        /// Needs every combo selection set first, because each is dereferenced when the service
        /// call is built.
        /// </summary>
        public async Task<XtraReport> ObterRelatorio()
        {
            // Rows are filtered again after the call, keeping only those whose ClasseTerapeutica
            // equals the selected class Codigo.
            var dadosFarmaciaHistorico = (await DadosSistema.GetService().Canal(x => x.MedicamentosControladosComprados(_dataInicial.DataHora, _dataFinal.DataHora, _classeTerapeuticaComboBox.ComboBox.ItemSelecionado, _consolidado.Valor, _tiposFiltroData.ComboBox.ItemSelecionado.Codigo))).Where(x => x.ClasseTerapeutica.Equals(_classeTerapeuticaComboBox.ComboBox.ItemSelecionado.Codigo)).ToListEmptyWhenNull();

            // Code 1 sorts Codigo as text, so 10 comes before 9; code 2 sorts by Descricao; any
            // other code, 3 included, sorts by Lote.
            DataSource = _ordenadoresComboBox.ComboBox.ItemSelecionado.Codigo == 1 ? dadosFarmaciaHistorico.OrderBy(x => x.Codigo.ToString()) :
                         _ordenadoresComboBox.ComboBox.ItemSelecionado.Codigo == 2 ? dadosFarmaciaHistorico.OrderBy(x => x.Descricao) : dadosFarmaciaHistorico.OrderBy(x => x.Lote);
            // Returns the same instance, now bound to the sorted rows.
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
        /// All sizes are in tenths of a millimetre at 254 dpi on a 2770 by 2159 custom page with no
        /// margins. Each detail column shares its x position and width with a header title, for
        /// example Lote at 2267.292 with width 322.7913, so moving one requires moving the other.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            var xrSummary1 = new XRSummary();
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
            xrLabel20 = new XRLabel();
            xrLabel22 = new XRLabel();
            xrLabel1 = new XRLabel();
            xrLabel2 = new XRLabel();
            xrLabel3 = new XRLabel();
            xrLabel23 = new XRLabel();
            xrLabel4 = new XRLabel();
            xrLabel5 = new XRLabel();
            xrLabel9 = new XRLabel();
            xrLabel6 = new XRLabel();
            xrLabel8 = new XRLabel();
            xrLabel7 = new XRLabel();
            GroupFooter1 = new GroupFooterBand();
            xrLabel19 = new XRLabel();
            bindingSource1 = new System.Windows.Forms.BindingSource(components);
            ((ISupportInitialize)bindingSource1).BeginInit();
            ((ISupportInitialize)this).BeginInit();
            // 
            // Detail
            // 
            Detail.Controls.AddRange(new XRControl[] { xrLabel10, xrLabel11, xrLabel12, xrLabel13, xrLabel14, xrLabel15, xrLabel16, xrLabel17, xrLabel18 });
            Detail.Dpi = 254F;
            Detail.Font = new Font("Segoe UI", 10F);
            Detail.HeightF = 55F;
            Detail.Name = "Detail";
            Detail.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            Detail.StylePriority.UseFont = false;
            Detail.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrLabel10
            // 
            xrLabel10.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Origem") });
            xrLabel10.Dpi = 254F;
            xrLabel10.LocationFloat = new DevExpress.Utils.PointFloat(0.0001220703F, 0F);
            xrLabel10.Name = "xrLabel10";
            xrLabel10.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel10.SizeF = new SizeF(502.7083F, 55F);
            // 
            // xrLabel11
            // 
            xrLabel11.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Numero") });
            xrLabel11.Dpi = 254F;
            xrLabel11.LocationFloat = new DevExpress.Utils.PointFloat(502.7084F, 0F);
            xrLabel11.Name = "xrLabel11";
            xrLabel11.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel11.SizeF = new SizeF(237.1252F, 55F);
            // 
            // xrLabel12
            // 
            xrLabel12.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Serie") });
            xrLabel12.Dpi = 254F;
            xrLabel12.LocationFloat = new DevExpress.Utils.PointFloat(740.8336F, 0F);
            xrLabel12.Name = "xrLabel12";
            xrLabel12.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel12.SizeF = new SizeF(116.4167F, 55F);
            // 
            // xrLabel13
            // 
            xrLabel13.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "DataVenda", "{0:dd/MM/yyyy}") });
            xrLabel13.Dpi = 254F;
            xrLabel13.LocationFloat = new DevExpress.Utils.PointFloat(857.2503F, 0F);
            xrLabel13.Name = "xrLabel13";
            xrLabel13.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel13.SizeF = new SizeF(206.3749F, 55F);
            // 
            // xrLabel14
            // 
            xrLabel14.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Codigo") });
            xrLabel14.Dpi = 254F;
            xrLabel14.LocationFloat = new DevExpress.Utils.PointFloat(1063.625F, 0F);
            xrLabel14.Name = "xrLabel14";
            xrLabel14.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel14.SizeF = new SizeF(224.8959F, 55F);
            // 
            // xrLabel15
            // 
            xrLabel15.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "RegistroMinisterioSaude") });
            xrLabel15.Dpi = 254F;
            xrLabel15.LocationFloat = new DevExpress.Utils.PointFloat(1288.521F, 0F);
            xrLabel15.Name = "xrLabel15";
            xrLabel15.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel15.SizeF = new SizeF(273.2291F, 55F);
            // 
            // xrLabel16
            // 
            xrLabel16.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Descricao") });
            xrLabel16.Dpi = 254F;
            xrLabel16.LocationFloat = new DevExpress.Utils.PointFloat(1561.75F, 0F);
            xrLabel16.Name = "xrLabel16";
            xrLabel16.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel16.SizeF = new SizeF(705.5416F, 55F);
            // 
            // xrLabel17
            // 
            xrLabel17.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Lote") });
            xrLabel17.Dpi = 254F;
            xrLabel17.LocationFloat = new DevExpress.Utils.PointFloat(2267.292F, 0F);
            xrLabel17.Name = "xrLabel17";
            xrLabel17.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel17.SizeF = new SizeF(322.7913F, 55F);
            // 
            // xrLabel18
            // 
            xrLabel18.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Quantidade", "{0:n2}") });
            xrLabel18.Dpi = 254F;
            xrLabel18.LocationFloat = new DevExpress.Utils.PointFloat(2590.083F, 0F);
            xrLabel18.Name = "xrLabel18";
            xrLabel18.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel18.SizeF = new SizeF(179.9167F, 55F);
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
            GroupHeader1.Controls.AddRange(new XRControl[] { xrLabel20, xrLabel22, xrLabel1, xrLabel2, xrLabel3, xrLabel23, xrLabel4, xrLabel5, xrLabel9, xrLabel6, xrLabel8, xrLabel7 });
            GroupHeader1.Dpi = 254F;
            GroupHeader1.Font = new Font("Segoe UI", 12F);
            GroupHeader1.GroupFields.AddRange(new GroupField[] { new GroupField("CnpjEmpresa", XRColumnSortOrder.Ascending), new GroupField("Empresa", XRColumnSortOrder.Ascending) });
            GroupHeader1.HeightF = 118.3092F;
            GroupHeader1.Name = "GroupHeader1";
            GroupHeader1.StylePriority.UseFont = false;
            // 
            // xrLabel20
            // 
            xrLabel20.Borders = BorderSide.Top;
            xrLabel20.Dpi = 254F;
            xrLabel20.Font = new Font("Segoe UI", 12F, FontStyle.Bold);
            xrLabel20.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrLabel20.Name = "xrLabel20";
            xrLabel20.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel20.SizeF = new SizeF(201.0834F, 58.42001F);
            xrLabel20.StylePriority.UseBorders = false;
            xrLabel20.StylePriority.UseFont = false;
            xrLabel20.Text = "Empresa:";
            // 
            // xrLabel22
            // 
            xrLabel22.Borders = BorderSide.Top;
            xrLabel22.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "CnpjEmpresa") });
            xrLabel22.Dpi = 254F;
            xrLabel22.Font = new Font("Segoe UI", 12F, FontStyle.Bold);
            xrLabel22.LocationFloat = new DevExpress.Utils.PointFloat(201.0833F, 0F);
            xrLabel22.Name = "xrLabel22";
            xrLabel22.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel22.SizeF = new SizeF(492.125F, 58.42F);
            xrLabel22.StylePriority.UseBorders = false;
            xrLabel22.StylePriority.UseFont = false;
            // 
            // xrLabel1
            // 
            xrLabel1.Dpi = 254F;
            xrLabel1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 59.8892F);
            xrLabel1.Name = "xrLabel1";
            xrLabel1.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel1.SizeF = new SizeF(502.7083F, 58.42F);
            xrLabel1.Text = "Origem";
            // 
            // xrLabel2
            // 
            xrLabel2.Dpi = 254F;
            xrLabel2.LocationFloat = new DevExpress.Utils.PointFloat(502.7082F, 59.8892F);
            xrLabel2.Name = "xrLabel2";
            xrLabel2.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel2.SizeF = new SizeF(238.1251F, 58.42F);
            xrLabel2.Text = "Documento";
            // 
            // xrLabel3
            // 
            xrLabel3.Dpi = 254F;
            xrLabel3.LocationFloat = new DevExpress.Utils.PointFloat(740.8333F, 59.8892F);
            xrLabel3.Name = "xrLabel3";
            xrLabel3.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel3.SizeF = new SizeF(116.4167F, 58.42001F);
            xrLabel3.Text = "Série";
            // 
            // xrLabel23
            // 
            xrLabel23.Borders = BorderSide.Top;
            xrLabel23.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Empresa") });
            xrLabel23.Dpi = 254F;
            xrLabel23.Font = new Font("Segoe UI", 12F, FontStyle.Bold);
            xrLabel23.LocationFloat = new DevExpress.Utils.PointFloat(693.2082F, 0F);
            xrLabel23.Name = "xrLabel23";
            xrLabel23.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel23.SizeF = new SizeF(2076.792F, 58.41999F);
            xrLabel23.StylePriority.UseBorders = false;
            xrLabel23.StylePriority.UseFont = false;
            // 
            // xrLabel4
            // 
            xrLabel4.Dpi = 254F;
            xrLabel4.LocationFloat = new DevExpress.Utils.PointFloat(857.2501F, 59.88921F);
            xrLabel4.Name = "xrLabel4";
            xrLabel4.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel4.SizeF = new SizeF(206.3749F, 58.42F);
            xrLabel4.Text = "Data";
            // 
            // xrLabel5
            // 
            xrLabel5.Dpi = 254F;
            xrLabel5.LocationFloat = new DevExpress.Utils.PointFloat(1063.625F, 59.88921F);
            xrLabel5.Name = "xrLabel5";
            xrLabel5.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel5.SizeF = new SizeF(224.8959F, 58.42F);
            xrLabel5.Text = "Código";
            // 
            // xrLabel9
            // 
            xrLabel9.Dpi = 254F;
            xrLabel9.LocationFloat = new DevExpress.Utils.PointFloat(1288.521F, 59.88919F);
            xrLabel9.Name = "xrLabel9";
            xrLabel9.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel9.SizeF = new SizeF(273.2291F, 58.41999F);
            xrLabel9.Text = "Registro MS";
            // 
            // xrLabel6
            // 
            xrLabel6.Dpi = 254F;
            xrLabel6.LocationFloat = new DevExpress.Utils.PointFloat(1561.75F, 58.42001F);
            xrLabel6.Name = "xrLabel6";
            xrLabel6.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel6.SizeF = new SizeF(705.5416F, 58.41999F);
            xrLabel6.Text = "Descrição";
            // 
            // xrLabel8
            // 
            xrLabel8.Dpi = 254F;
            xrLabel8.LocationFloat = new DevExpress.Utils.PointFloat(2267.292F, 59.88919F);
            xrLabel8.Name = "xrLabel8";
            xrLabel8.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel8.SizeF = new SizeF(322.7913F, 58.41999F);
            xrLabel8.Text = "Lote";
            // 
            // xrLabel7
            // 
            xrLabel7.Dpi = 254F;
            xrLabel7.LocationFloat = new DevExpress.Utils.PointFloat(2590.083F, 59.88921F);
            xrLabel7.Name = "xrLabel7";
            xrLabel7.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel7.SizeF = new SizeF(179.9167F, 58.42F);
            xrLabel7.StylePriority.UseTextAlignment = false;
            xrLabel7.Text = "Qtd";
            xrLabel7.TextAlignment = TextAlignment.TopRight;
            // 
            // GroupFooter1
            // 
            GroupFooter1.Controls.AddRange(new XRControl[] { xrLabel19 });
            GroupFooter1.Dpi = 254F;
            GroupFooter1.Font = new Font("Segoe UI", 10F, FontStyle.Bold);
            GroupFooter1.HeightF = 78.27086F;
            GroupFooter1.Name = "GroupFooter1";
            GroupFooter1.StylePriority.UseFont = false;
            // 
            // xrLabel19
            // 
            xrLabel19.Borders = BorderSide.Top;
            xrLabel19.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Quantidade") });
            xrLabel19.Dpi = 254F;
            xrLabel19.LocationFloat = new DevExpress.Utils.PointFloat(2539.812F, 12.68753F);
            xrLabel19.Name = "xrLabel19";
            xrLabel19.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel19.SizeF = new SizeF(230.1875F, 65.58333F);
            xrLabel19.StylePriority.UseBorders = false;
            xrLabel19.StylePriority.UseTextAlignment = false;
            xrSummary1.FormatString = "{0:n2}";
            xrSummary1.Running = SummaryRunning.Group;
            xrLabel19.Summary = xrSummary1;
            xrLabel19.TextAlignment = TextAlignment.TopRight;
            // 
            // bindingSource1
            // 
            bindingSource1.DataSource = typeof(MedicamentoControladoMovimentadoDto);
            // 
            // MedicamentosControladosComprados
            // 
            Bands.AddRange(new Band[] { Detail, TopMargin, BottomMargin, GroupHeader1, GroupFooter1 });
            DataSource = bindingSource1;
            Dpi = 254F;
            Landscape = true;
            Margins = new Margins(0, 0, 0, 0);
            PageHeight = 2159;
            PageWidth = 2770;
            PaperKind = PaperKind.Custom;
            ReportUnit = ReportUnit.TenthsOfAMillimeter;
            Version = "15.2";
            ((ISupportInitialize)bindingSource1).EndInit();
            ((ISupportInitialize)this).EndInit();
        }
    }
}
