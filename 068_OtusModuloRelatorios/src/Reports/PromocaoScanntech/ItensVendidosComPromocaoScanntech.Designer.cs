namespace Otus.Modulo.Relatorios.Reports.PromocaoScanntech
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Printing;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows.Forms;
    using DevExpress.XtraPrinting;
    using DevExpress.XtraReports.UI;
    using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
    using MelriRa.Application.Main.Dto.Auxiliares.PromocoesScanntech;
    using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
    using MelriRa.Infrastructure.Crosscutting.Dto;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Report.Events;
    using Otus.Infraestrutura.Interfaces;
    using Otus.Infraestrutura.Models;
    using Otus.Infraestrutura.ViewModels.Tipos;

    public class ItensVendidosComPromocaoScanntech : XtraReport, IRelatorioParametros, IRelatorioGeracaoAutomatica
    {
        readonly DataViewModel _dataFinal;
        readonly BoleanoViewModel _consolidado;
        readonly DataViewModel _dataInicial;
        readonly ComboBoxViewModel _ordenacoesComboBox;
        readonly SelecaoPromocaoScanntechViewModel _promocaoScanntech;
        bool _favorito;
        private IContainer components = null;
        public IList<TipoViewModelBase> Parametros { get; protected set; } = new List<TipoViewModelBase>();

        public ItensVendidosComPromocaoScanntech()
        {
            InitializeComponent();

            _consolidado = new BoleanoViewModel(new BoleanoDto { Titulo = "Consolidado", Valor = false }, "");

            if (DadosSistema.IsMatrizFilial && DadosSistema.IsMatriz)
                Parametros.Add(_consolidado);

            _dataInicial = new DataViewModel(new TipoDto { Titulo = "Data inicial" });

            Parametros.Add(_dataInicial);

            _dataFinal = new DataViewModel(new TipoDto { Titulo = "Data final" });

            Parametros.Add(_dataFinal);

            _promocaoScanntech = new SelecaoPromocaoScanntechViewModel(new SelecaoDto { Titulo = "Promoção" }, "PromocaoScanntechListaView");
            Parametros.Add(_promocaoScanntech);

            var codigoDescricoes = new List<CodigoDescricaoDto>
            {
                new CodigoDescricaoDto { Codigo = 1, Descricao = "Código de barras" },
                new CodigoDescricaoDto { Codigo = 2, Descricao = "Data" }
            };

            _ordenacoesComboBox = new ComboBoxViewModel(new ComboBoxDto { Titulo = "Ordenação", Opcoes = codigoDescricoes }, "");
            Parametros.Add(_ordenacoesComboBox);
        }

        public string TituloRelatorio => "Itens vendidos com promocão Scanntech";

        public string SubTituloRelatorio => $"De {_dataInicial.DataHora:dd/MM/yyyy} até {_dataFinal.DataHora:dd/MM/yyyy}";

        public bool Retrato => false;

        public string DescricaoDetalhada =>
            "Relação de itens vendidos com promoção Scanntech, com filtro por período e promoção.\nSe a promoção não for informada, o relatório irá ignorar este filtro.";

        public bool Favorito
        {
            get => _favorito;
            set
            {
                _favorito = value;
                DadosSistema.GetEventPublisher().Publish(new FavoritouRelatorioEvent(this, value));
            }
        }

        public async Task<XtraReport> ObterRelatorio()
        {
            var itens = await DadosSistema.GetService()
                .Canal<IPromocaoScanntechModuleService, Task<IEnumerable<ItemPromocaoScanntechRelatorioDto>>>(service =>
                    service.ObterItensVendidosComPromocaoScanntech(_dataInicial.DataHora, _dataFinal.DataHora, _consolidado.Valor, _promocaoScanntech.Referencia));

            DataSource = _ordenacoesComboBox.ComboBox.ItemSelecionado.Codigo == 1 ? (object)itens.OrderBy(x => x.CodigoBarras.ToInt()) : itens.OrderBy(x => x.DataHora);

            return this;
        }

        #region Designer

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            var summary1 = new XRSummary();
            var summary2 = new XRSummary();
            Detail = new DetailBand();
            xrLabel8 = new XRLabel();
            xrLabel63 = new XRLabel();
            xrLabel5 = new XRLabel();
            xrLabel2 = new XRLabel();
            xrLabel1 = new XRLabel();
            TopMargin = new TopMarginBand();
            BottomMargin = new BottomMarginBand();
            GroupHeader1 = new GroupHeaderBand();
            xrLabel78 = new XRLabel();
            xrLabel65 = new XRLabel();
            xrLabel64 = new XRLabel();
            xrLabel46 = new XRLabel();
            xrLabel45 = new XRLabel();
            xrLabel44 = new XRLabel();
            xrLabel9 = new XRLabel();
            xrLabel7 = new XRLabel();
            GroupFooter1 = new GroupFooterBand();
            xrLabel12 = new XRLabel();
            xrLabel14 = new XRLabel();
            bindingSource1 = new BindingSource(components);
            seriais = new FormattingRule();
            gradeSeriais = new FormattingRule();
            grades = new FormattingRule();
            loteSeriais = new FormattingRule();
            loteGradeSeriais = new FormattingRule();
            loteGrades = new FormattingRule();
            lotes = new FormattingRule();
            componentes = new FormattingRule();
            abastecimentos = new FormattingRule();
            xrLabel10 = new XRLabel();
            xrLabel13 = new XRLabel();
            ((ISupportInitialize)bindingSource1).BeginInit();
            ((ISupportInitialize)this).BeginInit();
            // 
            // Detail
            // 
            Detail.Controls.AddRange(new XRControl[] {
            xrLabel13,
            xrLabel8,
            xrLabel63,
            xrLabel5,
            xrLabel2,
            xrLabel1});
            Detail.Dpi = 254F;
            Detail.Font = new Font("Segoe UI", 10F);
            Detail.HeightF = 58F;
            Detail.Name = "Detail";
            Detail.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            Detail.StylePriority.UseFont = false;
            Detail.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrLabel8
            // 
            xrLabel8.BorderColor = Color.LightGray;
            xrLabel8.Borders = BorderSide.Top;
            xrLabel8.BorderWidth = 2F;
            xrLabel8.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "DataHora", "{0:dd/MM/yyyy}")});
            xrLabel8.Dpi = 254F;
            xrLabel8.LocationFloat = new DevExpress.Utils.PointFloat(0.0009891192F, 0F);
            xrLabel8.Name = "xrLabel8";
            xrLabel8.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel8.SizeF = new SizeF(214.2698F, 58F);
            xrLabel8.StylePriority.UseBorderColor = false;
            xrLabel8.StylePriority.UseBorders = false;
            xrLabel8.StylePriority.UseBorderWidth = false;
            // 
            // xrLabel63
            // 
            xrLabel63.BorderColor = Color.LightGray;
            xrLabel63.Borders = BorderSide.Top;
            xrLabel63.BorderWidth = 2F;
            xrLabel63.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "CodigoBarras")});
            xrLabel63.Dpi = 254F;
            xrLabel63.LocationFloat = new DevExpress.Utils.PointFloat(214.2708F, 0F);
            xrLabel63.Name = "xrLabel63";
            xrLabel63.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel63.SizeF = new SizeF(332.6253F, 58F);
            xrLabel63.StylePriority.UseBorderColor = false;
            xrLabel63.StylePriority.UseBorders = false;
            xrLabel63.StylePriority.UseBorderWidth = false;
            // 
            // xrLabel5
            // 
            xrLabel5.BorderColor = Color.LightGray;
            xrLabel5.Borders = BorderSide.Top;
            xrLabel5.BorderWidth = 2F;
            xrLabel5.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Desconto", "{0:n2}")});
            xrLabel5.Dpi = 254F;
            xrLabel5.LocationFloat = new DevExpress.Utils.PointFloat(2648.667F, 0F);
            xrLabel5.Name = "xrLabel5";
            xrLabel5.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel5.SizeF = new SizeF(296.3328F, 58F);
            xrLabel5.StylePriority.UseBorderColor = false;
            xrLabel5.StylePriority.UseBorders = false;
            xrLabel5.StylePriority.UseBorderWidth = false;
            xrLabel5.StylePriority.UseTextAlignment = false;
            xrLabel5.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel2
            // 
            xrLabel2.BorderColor = Color.LightGray;
            xrLabel2.Borders = BorderSide.Top;
            xrLabel2.BorderWidth = 2F;
            xrLabel2.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Quantidade", "{0:#,0.00##}")});
            xrLabel2.Dpi = 254F;
            xrLabel2.LocationFloat = new DevExpress.Utils.PointFloat(2352.335F, 0F);
            xrLabel2.Name = "xrLabel2";
            xrLabel2.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel2.SizeF = new SizeF(296.332F, 58F);
            xrLabel2.StylePriority.UseBorderColor = false;
            xrLabel2.StylePriority.UseBorders = false;
            xrLabel2.StylePriority.UseBorderWidth = false;
            xrLabel2.StylePriority.UseTextAlignment = false;
            xrLabel2.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel1
            // 
            xrLabel1.BorderColor = Color.LightGray;
            xrLabel1.Borders = BorderSide.Top;
            xrLabel1.BorderWidth = 2F;
            xrLabel1.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Descricao")});
            xrLabel1.Dpi = 254F;
            xrLabel1.LocationFloat = new DevExpress.Utils.PointFloat(1466.271F, 0F);
            xrLabel1.Name = "xrLabel1";
            xrLabel1.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel1.SizeF = new SizeF(886.064F, 58F);
            xrLabel1.StylePriority.UseBorderColor = false;
            xrLabel1.StylePriority.UseBorders = false;
            xrLabel1.StylePriority.UseBorderWidth = false;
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
            GroupHeader1.Controls.AddRange(new XRControl[] {
            xrLabel10,
            xrLabel78,
            xrLabel65,
            xrLabel64,
            xrLabel46,
            xrLabel45,
            xrLabel44,
            xrLabel9,
            xrLabel7});
            GroupHeader1.Dpi = 254F;
            GroupHeader1.Font = new Font("Segoe UI", 12F);
            GroupHeader1.GroupFields.AddRange(new GroupField[] {
            new GroupField("CnpjEmpresa", XRColumnSortOrder.Ascending),
            new GroupField("Empresa", XRColumnSortOrder.Ascending)});
            GroupHeader1.HeightF = 116.84F;
            GroupHeader1.Name = "GroupHeader1";
            GroupHeader1.RepeatEveryPage = true;
            GroupHeader1.StylePriority.UseFont = false;
            // 
            // xrLabel78
            // 
            xrLabel78.Borders = BorderSide.Bottom;
            xrLabel78.Dpi = 254F;
            xrLabel78.LocationFloat = new DevExpress.Utils.PointFloat(214.2708F, 58.42001F);
            xrLabel78.Name = "xrLabel78";
            xrLabel78.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel78.SizeF = new SizeF(332.6253F, 58.42001F);
            xrLabel78.StylePriority.UseBorders = false;
            xrLabel78.Text = "Barras";
            // 
            // xrLabel65
            // 
            xrLabel65.Borders = BorderSide.Bottom;
            xrLabel65.Dpi = 254F;
            xrLabel65.LocationFloat = new DevExpress.Utils.PointFloat(1466.271F, 58.42004F);
            xrLabel65.Name = "xrLabel65";
            xrLabel65.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel65.SizeF = new SizeF(886.064F, 58.41998F);
            xrLabel65.StylePriority.UseBorders = false;
            xrLabel65.StylePriority.UseTextAlignment = false;
            xrLabel65.Text = "Descrição";
            xrLabel65.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrLabel64
            // 
            xrLabel64.Borders = BorderSide.Bottom;
            xrLabel64.Dpi = 254F;
            xrLabel64.LocationFloat = new DevExpress.Utils.PointFloat(0F, 58.42001F);
            xrLabel64.Name = "xrLabel64";
            xrLabel64.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel64.SizeF = new SizeF(214.2708F, 58.42001F);
            xrLabel64.StylePriority.UseBorders = false;
            xrLabel64.Text = "Data";
            // 
            // xrLabel46
            // 
            xrLabel46.Borders = BorderSide.Top;
            xrLabel46.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Empresa")});
            xrLabel46.Dpi = 254F;
            xrLabel46.Font = new Font("Segoe UI", 12F, FontStyle.Bold);
            xrLabel46.LocationFloat = new DevExpress.Utils.PointFloat(709.0833F, 0F);
            xrLabel46.Name = "xrLabel46";
            xrLabel46.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel46.SizeF = new SizeF(2235.917F, 58.42F);
            xrLabel46.StylePriority.UseBorders = false;
            xrLabel46.StylePriority.UseFont = false;
            // 
            // xrLabel45
            // 
            xrLabel45.Borders = BorderSide.Top;
            xrLabel45.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "CnpjEmpresa")});
            xrLabel45.Dpi = 254F;
            xrLabel45.Font = new Font("Segoe UI", 12F, FontStyle.Bold);
            xrLabel45.LocationFloat = new DevExpress.Utils.PointFloat(195.7917F, 0F);
            xrLabel45.Name = "xrLabel45";
            xrLabel45.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel45.SizeF = new SizeF(513.2917F, 58.42F);
            xrLabel45.StylePriority.UseBorders = false;
            xrLabel45.StylePriority.UseFont = false;
            // 
            // xrLabel44
            // 
            xrLabel44.Borders = BorderSide.Top;
            xrLabel44.Dpi = 254F;
            xrLabel44.Font = new Font("Segoe UI", 12F, FontStyle.Bold);
            xrLabel44.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrLabel44.Name = "xrLabel44";
            xrLabel44.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel44.SizeF = new SizeF(195.7917F, 58.42F);
            xrLabel44.StylePriority.UseBorders = false;
            xrLabel44.StylePriority.UseFont = false;
            xrLabel44.Text = "Empresa:";
            // 
            // xrLabel9
            // 
            xrLabel9.Borders = BorderSide.Bottom;
            xrLabel9.Dpi = 254F;
            xrLabel9.LocationFloat = new DevExpress.Utils.PointFloat(2648.667F, 58.41993F);
            xrLabel9.Name = "xrLabel9";
            xrLabel9.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel9.SizeF = new SizeF(296.3333F, 58.42001F);
            xrLabel9.StylePriority.UseBorders = false;
            xrLabel9.StylePriority.UseTextAlignment = false;
            xrLabel9.Text = "Desconto";
            xrLabel9.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel7
            // 
            xrLabel7.Borders = BorderSide.Bottom;
            xrLabel7.Dpi = 254F;
            xrLabel7.LocationFloat = new DevExpress.Utils.PointFloat(2352.335F, 58.41993F);
            xrLabel7.Name = "xrLabel7";
            xrLabel7.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel7.SizeF = new SizeF(296.332F, 58.42001F);
            xrLabel7.StylePriority.UseBorders = false;
            xrLabel7.StylePriority.UseTextAlignment = false;
            xrLabel7.Text = "Qtde vendida";
            xrLabel7.TextAlignment = TextAlignment.TopRight;
            // 
            // GroupFooter1
            // 
            GroupFooter1.Controls.AddRange(new XRControl[] {
            xrLabel12,
            xrLabel14});
            GroupFooter1.Dpi = 254F;
            GroupFooter1.Font = new Font("Segoe UI", 10F, FontStyle.Bold);
            GroupFooter1.HeightF = 70.19085F;
            GroupFooter1.Name = "GroupFooter1";
            GroupFooter1.StylePriority.UseFont = false;
            // 
            // xrLabel12
            // 
            xrLabel12.Borders = BorderSide.Top;
            xrLabel12.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Desconto")});
            xrLabel12.Dpi = 254F;
            xrLabel12.LocationFloat = new DevExpress.Utils.PointFloat(2648.667F, 11.77084F);
            xrLabel12.Name = "xrLabel12";
            xrLabel12.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel12.SizeF = new SizeF(296.3328F, 58.42001F);
            xrLabel12.StylePriority.UseBorders = false;
            xrLabel12.StylePriority.UseTextAlignment = false;
            summary1.FormatString = "{0:n2}";
            summary1.Running = SummaryRunning.Group;
            xrLabel12.Summary = summary1;
            xrLabel12.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel14
            // 
            xrLabel14.Borders = BorderSide.Top;
            xrLabel14.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Quantidade")});
            xrLabel14.Dpi = 254F;
            xrLabel14.LocationFloat = new DevExpress.Utils.PointFloat(2352.335F, 11.77084F);
            xrLabel14.Name = "xrLabel14";
            xrLabel14.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel14.SizeF = new SizeF(296.332F, 58.42001F);
            xrLabel14.StylePriority.UseBorders = false;
            xrLabel14.StylePriority.UseTextAlignment = false;
            summary2.FormatString = "{0:n2}";
            summary2.Running = SummaryRunning.Group;
            xrLabel14.Summary = summary2;
            xrLabel14.TextAlignment = TextAlignment.TopRight;
            // 
            // bindingSource1
            // 
            this.bindingSource1.DataSource = typeof(ItemPromocaoScanntechRelatorioDto);
            // 
            // seriais
            // 
            this.seriais.Condition = "[Seriais][].Count() > 0";
            this.seriais.Formatting.Visible = DevExpress.Utils.DefaultBoolean.True;
            this.seriais.Name = "seriais";
            // 
            // gradeSeriais
            // 
            this.gradeSeriais.Condition = "[Seriais][].Count() > 0";
            this.gradeSeriais.DataMember = "Grades";
            this.gradeSeriais.Formatting.Visible = DevExpress.Utils.DefaultBoolean.True;
            this.gradeSeriais.Name = "gradeSeriais";
            // 
            // grades
            // 
            this.grades.Condition = "[Grades][].Count() > 0";
            this.grades.Formatting.Visible = DevExpress.Utils.DefaultBoolean.True;
            this.grades.Name = "grades";
            // 
            // loteSeriais
            // 
            this.loteSeriais.Condition = "[Seriais][].Count() > 0";
            this.loteSeriais.DataMember = "Lotes";
            this.loteSeriais.Formatting.Visible = DevExpress.Utils.DefaultBoolean.True;
            this.loteSeriais.Name = "loteSeriais";
            // 
            // loteGradeSeriais
            // 
            this.loteGradeSeriais.Condition = "[Seriais][].Count() > 0";
            this.loteGradeSeriais.DataMember = "Lotes.Grades";
            this.loteGradeSeriais.Formatting.Visible = DevExpress.Utils.DefaultBoolean.True;
            this.loteGradeSeriais.Name = "loteGradeSeriais";
            // 
            // loteGrades
            // 
            this.loteGrades.Condition = "[Grades][].Count() > 0";
            this.loteGrades.DataMember = "Lotes";
            this.loteGrades.Formatting.Visible = DevExpress.Utils.DefaultBoolean.True;
            this.loteGrades.Name = "loteGrades";
            // 
            // lotes
            // 
            this.lotes.Condition = "[Lotes][].Count() > 0";
            this.lotes.Formatting.Visible = DevExpress.Utils.DefaultBoolean.True;
            this.lotes.Name = "lotes";
            // 
            // componentes
            // 
            this.componentes.Condition = "[Componentes][].Count() > 0";
            this.componentes.Formatting.Visible = DevExpress.Utils.DefaultBoolean.True;
            this.componentes.Name = "componentes";
            // 
            // abastecimentos
            // 
            this.abastecimentos.Condition = "[Abastecimentos][].Count() > 0";
            this.abastecimentos.Formatting.Visible = DevExpress.Utils.DefaultBoolean.True;
            this.abastecimentos.Name = "abastecimentos";
            // 
            // xrLabel10
            // 
            xrLabel10.Borders = BorderSide.Bottom;
            xrLabel10.Dpi = 254F;
            xrLabel10.LocationFloat = new DevExpress.Utils.PointFloat(546.8961F, 58.41996F);
            xrLabel10.Name = "xrLabel10";
            xrLabel10.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel10.SizeF = new SizeF(919.3751F, 58.42F);
            xrLabel10.StylePriority.UseBorders = false;
            xrLabel10.StylePriority.UseTextAlignment = false;
            xrLabel10.Text = "Título da promoção";
            xrLabel10.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrLabel13
            // 
            xrLabel13.BorderColor = Color.LightGray;
            xrLabel13.Borders = BorderSide.Top;
            xrLabel13.BorderWidth = 2F;
            xrLabel13.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "TituloPromocao")});
            xrLabel13.Dpi = 254F;
            xrLabel13.LocationFloat = new DevExpress.Utils.PointFloat(546.8961F, 0F);
            xrLabel13.Name = "xrLabel13";
            xrLabel13.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel13.SizeF = new SizeF(919.3751F, 58F);
            xrLabel13.StylePriority.UseBorderColor = false;
            xrLabel13.StylePriority.UseBorders = false;
            xrLabel13.StylePriority.UseBorderWidth = false;
            // 
            // ItensVendidosComPromocaoScanntech
            // 
            Bands.AddRange(new Band[] {
            Detail,
            TopMargin,
            BottomMargin,
            GroupHeader1,
            GroupFooter1});
            DataSource = this.bindingSource1;
            Dpi = 254F;
            FormattingRuleSheet.AddRange(new FormattingRule[] {
            seriais,
            grades,
            gradeSeriais,
            lotes,
            loteSeriais,
            loteGrades,
            loteGradeSeriais,
            componentes,
            abastecimentos});
            Landscape = true;
            Margins = new Margins(0, 0, 0, 0);
            PageHeight = 2100;
            PageWidth = 2970;
            PaperKind = PaperKind.A4;
            ReportUnit = ReportUnit.TenthsOfAMillimeter;
            Version = "15.2";
            ((ISupportInitialize)bindingSource1).EndInit();
            ((ISupportInitialize)this).EndInit();
        }

        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private XRLabel xrLabel5;
        private XRLabel xrLabel2;
        private XRLabel xrLabel1;
        private BindingSource bindingSource1;
        private GroupHeaderBand GroupHeader1;
        private XRLabel xrLabel9;
        private XRLabel xrLabel7;
        private GroupFooterBand GroupFooter1;
        private XRLabel xrLabel12;
        private XRLabel xrLabel14;
        private FormattingRule seriais;
        private FormattingRule grades;
        private FormattingRule gradeSeriais;
        private FormattingRule lotes;
        private FormattingRule loteSeriais;
        private FormattingRule loteGrades;
        private FormattingRule loteGradeSeriais;
        private XRLabel xrLabel46;
        private XRLabel xrLabel45;
        private XRLabel xrLabel44;
        private FormattingRule componentes;
        private FormattingRule abastecimentos;
        private XRLabel xrLabel63;
        private XRLabel xrLabel64;
        private XRLabel xrLabel65;
        private XRLabel xrLabel8;
        private XRLabel xrLabel78;
        private XRLabel xrLabel13;
        private XRLabel xrLabel10;
        #endregion
    }
}
