/*
 * Builds a DevExpress report of scheduled delivery items, grouped by company, production
 * environment and item code. The constructor creates the filter parameter view models and adds
 * them to Parametros. ObterRelatorio reads their current values, fetches the items from the
 * delivery report service, writes the distinct order count into the footer label and binds the
 * items as the data source. SubTituloRelatorio reads the same view models, so it expects a status
 * to be selected. Setting Favorito publishes an event through the system event publisher.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesEntrega;
using MelriRa.Infrastructure.Crosscutting.Report.Events;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels.Tipos;
using Prism.Events;

namespace Otus.Modulo.Relatorios.Reports.Delivery
{
    public class EntregasProgramadas : XtraReport, IRelatorioParametros
    {
        /// <summary>
        /// Shared by the constructor, SubTituloRelatorio and ObterRelatorio; the service call
        /// always uses whatever values the user left in them.
        /// </summary>
        private readonly BoleanoViewModel _consolidado;
        private readonly DataHoraViewModel _dataFinal;
        private readonly DataHoraViewModel _dataInicial;
        private readonly ComboBoxViewModel _situacoesComboBox;

        private bool _favorito;

        private IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private BindingSource bindingSource1;
        private GroupHeaderBand GroupHeader1;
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
        private XRLabel xrLabel2;
        private XRLabel xrLabel1;
        private GroupHeaderBand GroupHeader2;
        private XRLabel xrLabel64;
        private XRLabel xrLabel6;
        private XRLabel xrLabel7;
        private XRLabel xrLabel16;
        private XRLabel xrLabel15;
        private XRLabel xrLabel3;
        private XRLabel xrLabel8;
        private XRLabel xrLabel10;
        private XRLabel xrLabel5;
        private XRLabel xrLabel14;
        private XRLabel xrLabel9;
        private XRLabel xrLabel4;
        private GroupHeaderBand GroupHeader3;
        private GroupFooterBand GroupFooter1;
        private XRLabel xrLabel11;
        private XRLabel xrLabel12;
        private ReportFooterBand ReportFooter;
        private XRLabel xrLabel17;
        private XRLabel lblQuantidadePedidos;

        public EntregasProgramadas()
        {
            InitializeComponent();

            // Created in every case, even when it is not offered as a parameter, so ObterRelatorio
            // can still read Valor, which then stays false.
            _consolidado = new BoleanoViewModel(new BoleanoDto { Titulo = "Consolidado", Valor = false });
            if (DadosSistema.IsMatrizFilial && DadosSistema.IsMatriz)
            {
                Parametros.Add(_consolidado);
            }

            _dataInicial = new DataHoraViewModel(new TipoDto { Titulo = "Data/Hora inicial entrega programada" })
            {
                // Together with the end value below, the default range covers the current day,
                // starting at midnight.
                DataHora = DateTime.Now.Date
            };
            Parametros.Add(_dataInicial);

            _dataFinal = new DataHoraViewModel(new TipoDto { Titulo = "Data/Hora final entrega programada" })
            {
                DataHora = HelperDate.ToFinalDia(DateTime.Now)
            };
            Parametros.Add(_dataFinal);

            // The "Todas" entry with code 0 is placed before the real statuses. Whichever item is
            // selected is passed unchanged to the service.
            var situacoes = new List<SituacaoEntregaDto>
            {
                new SituacaoEntregaDto { Codigo = 0, Descricao = "Todas" }
            };
            situacoes.AddRange(SituacoesEntrega.Dados);
            _situacoesComboBox = new ComboBoxViewModel(new ComboBoxDto
            {
                Titulo = "Situação da entrega",
                Opcoes = situacoes.Select(item => new MelriRa.Infrastructure.Crosscutting.Dto.CodigoDescricaoDto
                {
                    Codigo = item.Codigo,
                    Descricao = item.Descricao
                })
            });
            Parametros.Add(_situacoesComboBox);
        }

        public string TituloRelatorio
        {
            get
            {
                return "Itens por ambiente de produção";
            }
        }

        public string SubTituloRelatorio
        {
            get
            {
                return string.Format("Situação das entregas: {0}. De {1:dd/MM/yyyy HH:mm} até {2:dd/MM/yyyy HH:mm}",
                        _situacoesComboBox.ComboBox.ItemSelecionado.Descricao, _dataInicial.DataHora, _dataFinal.DataHora);
            }
        }

        public bool Retrato
        {
            get
            {
                return true;
            }
        }

        public string DescricaoDetalhada
        {
            get
            {
                return "Relação de itens por ambiente de produção lançados no Delivery, com filtro por período de entrega programada e situação.";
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
                _favorito = value;
                // Publishes on every set, even when the value does not change.
                DadosSistema.GetEventPublisher().Publish(new FavoritouRelatorioEvent(this, value));
            }
        }

        /// <summary>
        /// The initializer runs before the constructor body, so the list already exists when the
        /// constructor adds parameters to it.
        /// </summary>
        public IList<TipoViewModelBase> Parametros { get; protected set; } = new List<TipoViewModelBase>();

        public async Task<XtraReport> ObterRelatorio()
        {
            var response = await DadosSistema.GetService().Canal<IDeliveryRelatorioModuleService, Task<IEnumerable<ItemEntregaProgramadaDto>>>(service =>
                   service.ObterItensPorAmbienteProducao(_dataInicial.DataHora, _dataFinal.DataHora, _consolidado.Valor, _situacoesComboBox.ComboBox.ItemSelecionado));

            // Counts distinct order numbers, not item rows. For example, items with Numero 10, 10
            // and 12 give "2".
            lblQuantidadePedidos.Text = response.GroupBy(x => x.Numero).Count().ToString();

            // Replaces the design-time bindingSource1 with the fetched items, so the bands group
            // and print this list.
            DataSource = response;

            return this;
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container, which owns bindingSource1, before the base report
            // disposes its bands.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout in tenths of a millimetre at 254 dpi on A4 (2100 by 2970). GroupHeader1
        /// (level 2) is the outermost group and sorts by CnpjEmpresa and Empresa. GroupHeader2
        /// (level 1) groups by DescricaoAmbienteProducao, and GroupHeader3 (level 0) groups by
        /// CodigoInternoItem. GroupFooter1 closes each item group with a per-group count of detail
        /// rows and a per-group summary of Quantidade formatted as n2. The formatting rules are
        /// only added to the rule sheet here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            XRSummary xrSummary1 = new XRSummary();
            XRSummary xrSummary2 = new XRSummary();
            this.Detail = new DetailBand();
            this.xrLabel10 = new XRLabel();
            this.xrLabel5 = new XRLabel();
            this.xrLabel3 = new XRLabel();
            this.xrLabel63 = new XRLabel();
            this.xrLabel2 = new XRLabel();
            this.xrLabel1 = new XRLabel();
            this.TopMargin = new TopMarginBand();
            this.BottomMargin = new BottomMarginBand();
            this.GroupHeader1 = new GroupHeaderBand();
            this.xrLabel46 = new XRLabel();
            this.xrLabel45 = new XRLabel();
            this.xrLabel44 = new XRLabel();
            this.xrLabel14 = new XRLabel();
            this.bindingSource1 = new BindingSource(this.components);
            this.seriais = new FormattingRule();
            this.gradeSeriais = new FormattingRule();
            this.grades = new FormattingRule();
            this.loteSeriais = new FormattingRule();
            this.loteGradeSeriais = new FormattingRule();
            this.loteGrades = new FormattingRule();
            this.lotes = new FormattingRule();
            this.componentes = new FormattingRule();
            this.abastecimentos = new FormattingRule();
            this.GroupHeader2 = new GroupHeaderBand();
            this.xrLabel16 = new XRLabel();
            this.xrLabel15 = new XRLabel();
            this.xrLabel9 = new XRLabel();
            this.xrLabel4 = new XRLabel();
            this.xrLabel8 = new XRLabel();
            this.xrLabel64 = new XRLabel();
            this.xrLabel6 = new XRLabel();
            this.xrLabel7 = new XRLabel();
            this.GroupHeader3 = new GroupHeaderBand();
            this.GroupFooter1 = new GroupFooterBand();
            this.xrLabel12 = new XRLabel();
            this.xrLabel11 = new XRLabel();
            this.ReportFooter = new ReportFooterBand();
            this.lblQuantidadePedidos = new XRLabel();
            this.xrLabel17 = new XRLabel();
            ((ISupportInitialize)(this.bindingSource1)).BeginInit();
            ((ISupportInitialize)(this)).BeginInit();
            //
            // Detail
            //
            this.Detail.Controls.AddRange(new XRControl[] {
                this.xrLabel10,
                this.xrLabel5,
                this.xrLabel3,
                this.xrLabel63,
                this.xrLabel2,
                this.xrLabel1});
            this.Detail.Dpi = 254F;
            this.Detail.Font = new Font("Segoe UI", 10F);
            this.Detail.HeightF = 58F;
            this.Detail.Name = "Detail";
            this.Detail.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            this.Detail.StylePriority.UseFont = false;
            this.Detail.TextAlignment = TextAlignment.TopLeft;
            //
            // xrLabel10
            //
            this.xrLabel10.BorderColor = Color.Black;
            this.xrLabel10.Borders = BorderSide.None;
            this.xrLabel10.BorderWidth = 1F;
            this.xrLabel10.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "PessoaNome")});
            this.xrLabel10.Dpi = 254F;
            this.xrLabel10.LocationFloat = new PointFloat(523.8333F, 0F);
            this.xrLabel10.Name = "xrLabel10";
            this.xrLabel10.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel10.SizeF = new SizeF(587.3757F, 58F);
            this.xrLabel10.StylePriority.UseBorderColor = false;
            this.xrLabel10.StylePriority.UseBorders = false;
            this.xrLabel10.StylePriority.UseBorderWidth = false;
            //
            // xrLabel5
            //
            this.xrLabel5.BorderColor = Color.Black;
            this.xrLabel5.Borders = BorderSide.None;
            this.xrLabel5.BorderWidth = 1F;
            this.xrLabel5.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "DataHoraEntregaRetirada", "{0:dd/MM/yyyy HH:mm}")});
            this.xrLabel5.Dpi = 254F;
            this.xrLabel5.LocationFloat = new PointFloat(214.2708F, 0F);
            this.xrLabel5.Name = "xrLabel5";
            this.xrLabel5.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel5.SizeF = new SizeF(309.5625F, 58F);
            this.xrLabel5.StylePriority.UseBorderColor = false;
            this.xrLabel5.StylePriority.UseBorders = false;
            this.xrLabel5.StylePriority.UseBorderWidth = false;
            //
            // xrLabel3
            //
            this.xrLabel3.BorderColor = Color.Black;
            this.xrLabel3.Borders = BorderSide.None;
            this.xrLabel3.BorderWidth = 1F;
            this.xrLabel3.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "CodigoInternoItem")});
            this.xrLabel3.Dpi = 254F;
            this.xrLabel3.LocationFloat = new PointFloat(1111.209F, 0F);
            this.xrLabel3.Name = "xrLabel3";
            this.xrLabel3.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel3.SizeF = new SizeF(158.75F, 58F);
            this.xrLabel3.StylePriority.UseBorderColor = false;
            this.xrLabel3.StylePriority.UseBorders = false;
            this.xrLabel3.StylePriority.UseBorderWidth = false;
            //
            // xrLabel63
            //
            this.xrLabel63.BorderColor = Color.Black;
            this.xrLabel63.Borders = BorderSide.None;
            this.xrLabel63.BorderWidth = 1F;
            this.xrLabel63.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "Numero")});
            this.xrLabel63.Dpi = 254F;
            this.xrLabel63.LocationFloat = new PointFloat(0.0009918213F, 0F);
            this.xrLabel63.Name = "xrLabel63";
            this.xrLabel63.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel63.SizeF = new SizeF(214.2698F, 58F);
            this.xrLabel63.StylePriority.UseBorderColor = false;
            this.xrLabel63.StylePriority.UseBorders = false;
            this.xrLabel63.StylePriority.UseBorderWidth = false;
            //
            // xrLabel2
            //
            this.xrLabel2.BorderColor = Color.Black;
            this.xrLabel2.Borders = BorderSide.None;
            this.xrLabel2.BorderWidth = 1F;
            this.xrLabel2.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "Quantidade", "{0:n2}")});
            this.xrLabel2.Dpi = 254F;
            this.xrLabel2.LocationFloat = new PointFloat(1883.041F, 0F);
            this.xrLabel2.Name = "xrLabel2";
            this.xrLabel2.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel2.SizeF = new SizeF(216.9585F, 58F);
            this.xrLabel2.StylePriority.UseBorderColor = false;
            this.xrLabel2.StylePriority.UseBorders = false;
            this.xrLabel2.StylePriority.UseBorderWidth = false;
            this.xrLabel2.StylePriority.UseTextAlignment = false;
            this.xrLabel2.TextAlignment = TextAlignment.TopRight;
            //
            // xrLabel1
            //
            this.xrLabel1.BorderColor = Color.Black;
            this.xrLabel1.Borders = BorderSide.None;
            this.xrLabel1.BorderWidth = 1F;
            this.xrLabel1.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "DescricaoItem")});
            this.xrLabel1.Dpi = 254F;
            this.xrLabel1.LocationFloat = new PointFloat(1269.959F, 0F);
            this.xrLabel1.Name = "xrLabel1";
            this.xrLabel1.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel1.SizeF = new SizeF(613.082F, 58F);
            this.xrLabel1.StylePriority.UseBorderColor = false;
            this.xrLabel1.StylePriority.UseBorders = false;
            this.xrLabel1.StylePriority.UseBorderWidth = false;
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
            this.BottomMargin.HeightF = 21.16667F;
            this.BottomMargin.Name = "BottomMargin";
            this.BottomMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            this.BottomMargin.TextAlignment = TextAlignment.TopLeft;
            //
            // GroupHeader1
            //
            this.GroupHeader1.Controls.AddRange(new XRControl[] {
                this.xrLabel46,
                this.xrLabel45,
                this.xrLabel44});
            this.GroupHeader1.Dpi = 254F;
            this.GroupHeader1.Font = new Font("Segoe UI", 12F);
            this.GroupHeader1.GroupFields.AddRange(new GroupField[] {
                new GroupField("CnpjEmpresa", XRColumnSortOrder.Ascending),
                new GroupField("Empresa", XRColumnSortOrder.Ascending)});
            this.GroupHeader1.HeightF = 58.42F;
            this.GroupHeader1.Level = 2;
            this.GroupHeader1.Name = "GroupHeader1";
            this.GroupHeader1.RepeatEveryPage = true;
            this.GroupHeader1.StylePriority.UseFont = false;
            //
            // xrLabel46
            //
            this.xrLabel46.Borders = BorderSide.Top;
            this.xrLabel46.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "Empresa")});
            this.xrLabel46.Dpi = 254F;
            this.xrLabel46.Font = new Font("Segoe UI", 12F, FontStyle.Bold);
            this.xrLabel46.LocationFloat = new PointFloat(709.0833F, 0F);
            this.xrLabel46.Name = "xrLabel46";
            this.xrLabel46.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel46.SizeF = new SizeF(1390.917F, 58.42F);
            this.xrLabel46.StylePriority.UseBorders = false;
            this.xrLabel46.StylePriority.UseFont = false;
            //
            // xrLabel45
            //
            this.xrLabel45.Borders = BorderSide.Top;
            this.xrLabel45.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "CpfCnpjEmpresa")});
            this.xrLabel45.Dpi = 254F;
            this.xrLabel45.Font = new Font("Segoe UI", 12F, FontStyle.Bold);
            this.xrLabel45.LocationFloat = new PointFloat(195.7917F, 0F);
            this.xrLabel45.Name = "xrLabel45";
            this.xrLabel45.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel45.SizeF = new SizeF(513.2917F, 58.42F);
            this.xrLabel45.StylePriority.UseBorders = false;
            this.xrLabel45.StylePriority.UseFont = false;
            //
            // xrLabel44
            //
            this.xrLabel44.Borders = BorderSide.Top;
            this.xrLabel44.Dpi = 254F;
            this.xrLabel44.Font = new Font("Segoe UI", 12F, FontStyle.Bold);
            this.xrLabel44.LocationFloat = new PointFloat(0F, 0F);
            this.xrLabel44.Name = "xrLabel44";
            this.xrLabel44.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel44.SizeF = new SizeF(195.7917F, 58.42F);
            this.xrLabel44.StylePriority.UseBorders = false;
            this.xrLabel44.StylePriority.UseFont = false;
            this.xrLabel44.Text = "Empresa:";
            //
            // xrLabel14
            //
            this.xrLabel14.Borders = BorderSide.Top;
            this.xrLabel14.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "Quantidade")});
            this.xrLabel14.Dpi = 254F;
            this.xrLabel14.LocationFloat = new PointFloat(608.5427F, 0F);
            this.xrLabel14.Name = "xrLabel14";
            this.xrLabel14.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel14.SizeF = new SizeF(1491.457F, 58.42001F);
            this.xrLabel14.StylePriority.UseBorders = false;
            this.xrLabel14.StylePriority.UseTextAlignment = false;
            xrSummary1.FormatString = "{0:n2}";
            xrSummary1.Running = SummaryRunning.Group;
            this.xrLabel14.Summary = xrSummary1;
            this.xrLabel14.TextAlignment = TextAlignment.TopRight;
            //
            // bindingSource1
            //
            this.bindingSource1.DataSource = typeof(ItemEntregaProgramadaDto);
            //
            // seriais
            //
            this.seriais.Condition = "[Seriais][].Count() > 0";
            this.seriais.Formatting.Visible = DefaultBoolean.True;
            this.seriais.Name = "seriais";
            //
            // gradeSeriais
            //
            this.gradeSeriais.Condition = "[Seriais][].Count() > 0";
            this.gradeSeriais.DataMember = "Grades";
            this.gradeSeriais.Formatting.Visible = DefaultBoolean.True;
            this.gradeSeriais.Name = "gradeSeriais";
            //
            // grades
            //
            this.grades.Condition = "[Grades][].Count() > 0";
            this.grades.Formatting.Visible = DefaultBoolean.True;
            this.grades.Name = "grades";
            //
            // loteSeriais
            //
            this.loteSeriais.Condition = "[Seriais][].Count() > 0";
            this.loteSeriais.DataMember = "Lotes";
            this.loteSeriais.Formatting.Visible = DefaultBoolean.True;
            this.loteSeriais.Name = "loteSeriais";
            //
            // loteGradeSeriais
            //
            this.loteGradeSeriais.Condition = "[Seriais][].Count() > 0";
            this.loteGradeSeriais.DataMember = "Lotes.Grades";
            this.loteGradeSeriais.Formatting.Visible = DefaultBoolean.True;
            this.loteGradeSeriais.Name = "loteGradeSeriais";
            //
            // loteGrades
            //
            this.loteGrades.Condition = "[Grades][].Count() > 0";
            this.loteGrades.DataMember = "Lotes";
            this.loteGrades.Formatting.Visible = DefaultBoolean.True;
            this.loteGrades.Name = "loteGrades";
            //
            // lotes
            //
            this.lotes.Condition = "[Lotes][].Count() > 0";
            this.lotes.Formatting.Visible = DefaultBoolean.True;
            this.lotes.Name = "lotes";
            //
            // componentes
            //
            this.componentes.Condition = "[Componentes][].Count() > 0";
            this.componentes.Formatting.Visible = DefaultBoolean.True;
            this.componentes.Name = "componentes";
            //
            // abastecimentos
            //
            this.abastecimentos.Condition = "[Abastecimentos][].Count() > 0";
            this.abastecimentos.Formatting.Visible = DefaultBoolean.True;
            this.abastecimentos.Name = "abastecimentos";
            //
            // GroupHeader2
            //
            this.GroupHeader2.Controls.AddRange(new XRControl[] {
                this.xrLabel16,
                this.xrLabel15});
            this.GroupHeader2.Dpi = 254F;
            this.GroupHeader2.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.GroupHeader2.GroupFields.AddRange(new GroupField[] {
                new GroupField("DescricaoAmbienteProducao", XRColumnSortOrder.Ascending)});
            this.GroupHeader2.HeightF = 115.0175F;
            this.GroupHeader2.Level = 1;
            this.GroupHeader2.Name = "GroupHeader2";
            this.GroupHeader2.StylePriority.UseFont = false;
            //
            // xrLabel16
            //
            this.xrLabel16.BorderColor = Color.Black;
            this.xrLabel16.Borders = BorderSide.All;
            this.xrLabel16.BorderWidth = 1F;
            this.xrLabel16.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "DescricaoAmbienteProducao")});
            this.xrLabel16.Dpi = 254F;
            this.xrLabel16.Font = new Font("Segoe UI Semibold", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel16.LocationFloat = new PointFloat(246.0626F, 25F);
            this.xrLabel16.Name = "xrLabel16";
            this.xrLabel16.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel16.SizeF = new SizeF(1853.937F, 70.15994F);
            this.xrLabel16.StylePriority.UseBorderColor = false;
            this.xrLabel16.StylePriority.UseBorders = false;
            this.xrLabel16.StylePriority.UseBorderWidth = false;
            this.xrLabel16.StylePriority.UseFont = false;
            //
            // xrLabel15
            //
            this.xrLabel15.Borders = ((BorderSide)(((BorderSide.Left | BorderSide.Top)
            | BorderSide.Bottom)));
            this.xrLabel15.Dpi = 254F;
            this.xrLabel15.Font = new Font("Segoe UI Semibold", 12F, FontStyle.Bold);
            this.xrLabel15.LocationFloat = new PointFloat(0F, 25F);
            this.xrLabel15.Name = "xrLabel15";
            this.xrLabel15.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel15.SizeF = new SizeF(246.0626F, 70.15994F);
            this.xrLabel15.StylePriority.UseBorders = false;
            this.xrLabel15.StylePriority.UseFont = false;
            this.xrLabel15.Text = "Ambiente:";
            //
            // xrLabel9
            //
            this.xrLabel9.BorderDashStyle = BorderDashStyle.Dash;
            this.xrLabel9.Borders = BorderSide.Bottom;
            this.xrLabel9.Dpi = 254F;
            this.xrLabel9.LocationFloat = new PointFloat(523.8348F, 0F);
            this.xrLabel9.Name = "xrLabel9";
            this.xrLabel9.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel9.SizeF = new SizeF(587.375F, 58.42F);
            this.xrLabel9.StylePriority.UseBorderDashStyle = false;
            this.xrLabel9.StylePriority.UseBorders = false;
            this.xrLabel9.StylePriority.UseTextAlignment = false;
            this.xrLabel9.Text = "Pessoa";
            this.xrLabel9.TextAlignment = TextAlignment.MiddleLeft;
            //
            // xrLabel4
            //
            this.xrLabel4.BorderDashStyle = BorderDashStyle.Dash;
            this.xrLabel4.Borders = BorderSide.Bottom;
            this.xrLabel4.Dpi = 254F;
            this.xrLabel4.LocationFloat = new PointFloat(214.2715F, 0F);
            this.xrLabel4.Name = "xrLabel4";
            this.xrLabel4.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel4.SizeF = new SizeF(309.5625F, 58.42001F);
            this.xrLabel4.StylePriority.UseBorderDashStyle = false;
            this.xrLabel4.StylePriority.UseBorders = false;
            this.xrLabel4.StylePriority.UseTextAlignment = false;
            this.xrLabel4.Text = "Data programada";
            this.xrLabel4.TextAlignment = TextAlignment.MiddleLeft;
            //
            // xrLabel8
            //
            this.xrLabel8.BorderDashStyle = BorderDashStyle.Dash;
            this.xrLabel8.Borders = BorderSide.Bottom;
            this.xrLabel8.Dpi = 254F;
            this.xrLabel8.LocationFloat = new PointFloat(1111.21F, 0F);
            this.xrLabel8.Name = "xrLabel8";
            this.xrLabel8.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel8.SizeF = new SizeF(158.75F, 58.42F);
            this.xrLabel8.StylePriority.UseBorderDashStyle = false;
            this.xrLabel8.StylePriority.UseBorders = false;
            this.xrLabel8.StylePriority.UseTextAlignment = false;
            this.xrLabel8.Text = "Código";
            this.xrLabel8.TextAlignment = TextAlignment.MiddleLeft;
            //
            // xrLabel64
            //
            this.xrLabel64.BorderDashStyle = BorderDashStyle.Dash;
            this.xrLabel64.Borders = BorderSide.Bottom;
            this.xrLabel64.Dpi = 254F;
            this.xrLabel64.LocationFloat = new PointFloat(0.0006459554F, 0F);
            this.xrLabel64.Name = "xrLabel64";
            this.xrLabel64.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel64.SizeF = new SizeF(214.2708F, 58.42001F);
            this.xrLabel64.StylePriority.UseBorderDashStyle = false;
            this.xrLabel64.StylePriority.UseBorders = false;
            this.xrLabel64.StylePriority.UseTextAlignment = false;
            this.xrLabel64.Text = "Pedido";
            this.xrLabel64.TextAlignment = TextAlignment.MiddleLeft;
            //
            // xrLabel6
            //
            this.xrLabel6.BorderDashStyle = BorderDashStyle.Dash;
            this.xrLabel6.Borders = BorderSide.Bottom;
            this.xrLabel6.Dpi = 254F;
            this.xrLabel6.LocationFloat = new PointFloat(1269.96F, 0F);
            this.xrLabel6.Name = "xrLabel6";
            this.xrLabel6.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel6.SizeF = new SizeF(613.0814F, 58.41998F);
            this.xrLabel6.StylePriority.UseBorderDashStyle = false;
            this.xrLabel6.StylePriority.UseBorders = false;
            this.xrLabel6.StylePriority.UseTextAlignment = false;
            this.xrLabel6.Text = "Descrição";
            this.xrLabel6.TextAlignment = TextAlignment.MiddleLeft;
            //
            // xrLabel7
            //
            this.xrLabel7.BorderDashStyle = BorderDashStyle.Dash;
            this.xrLabel7.Borders = BorderSide.Bottom;
            this.xrLabel7.Dpi = 254F;
            this.xrLabel7.LocationFloat = new PointFloat(1883.042F, 0F);
            this.xrLabel7.Name = "xrLabel7";
            this.xrLabel7.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel7.SizeF = new SizeF(216.9584F, 58.42F);
            this.xrLabel7.StylePriority.UseBorderDashStyle = false;
            this.xrLabel7.StylePriority.UseBorders = false;
            this.xrLabel7.StylePriority.UseTextAlignment = false;
            this.xrLabel7.Text = "Quantidade";
            this.xrLabel7.TextAlignment = TextAlignment.MiddleRight;
            //
            // GroupHeader3
            //
            this.GroupHeader3.Controls.AddRange(new XRControl[] {
                this.xrLabel7,
                this.xrLabel4,
                this.xrLabel9,
                this.xrLabel6,
                this.xrLabel8,
                this.xrLabel64});
            this.GroupHeader3.Dpi = 254F;
            this.GroupHeader3.Font = new Font("Segoe UI", 9.75F);
            this.GroupHeader3.GroupFields.AddRange(new GroupField[] {
                new GroupField("CodigoInternoItem", XRColumnSortOrder.Ascending)});
            this.GroupHeader3.HeightF = 58.42001F;
            this.GroupHeader3.Name = "GroupHeader3";
            this.GroupHeader3.StylePriority.UseFont = false;
            //
            // GroupFooter1
            //
            this.GroupFooter1.Controls.AddRange(new XRControl[] {
                this.xrLabel12,
                this.xrLabel11,
                this.xrLabel14});
            this.GroupFooter1.Dpi = 254F;
            this.GroupFooter1.Font = new Font("Segoe UI Semibold", 12F);
            this.GroupFooter1.HeightF = 127F;
            this.GroupFooter1.Name = "GroupFooter1";
            this.GroupFooter1.StylePriority.UseFont = false;
            //
            // xrLabel12
            //
            this.xrLabel12.Borders = BorderSide.Top;
            this.xrLabel12.Dpi = 254F;
            this.xrLabel12.Font = new Font("Segoe UI Semibold", 12F, FontStyle.Bold);
            this.xrLabel12.LocationFloat = new PointFloat(0.0009891192F, 0F);
            this.xrLabel12.Name = "xrLabel12";
            this.xrLabel12.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel12.SizeF = new SizeF(428.583F, 58.42001F);
            this.xrLabel12.StylePriority.UseBorders = false;
            this.xrLabel12.StylePriority.UseFont = false;
            this.xrLabel12.Text = "Pedidos do produto:";
            //
            // xrLabel11
            //
            this.xrLabel11.Borders = BorderSide.Top;
            this.xrLabel11.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "Quantidade")});
            this.xrLabel11.Dpi = 254F;
            this.xrLabel11.LocationFloat = new PointFloat(428.584F, 0F);
            this.xrLabel11.Name = "xrLabel11";
            this.xrLabel11.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel11.SizeF = new SizeF(179.9587F, 58.42001F);
            this.xrLabel11.StylePriority.UseBorders = false;
            this.xrLabel11.StylePriority.UseTextAlignment = false;
            xrSummary2.Func = SummaryFunc.Count;
            xrSummary2.Running = SummaryRunning.Group;
            this.xrLabel11.Summary = xrSummary2;
            this.xrLabel11.TextAlignment = TextAlignment.TopLeft;
            //
            // ReportFooter
            //
            this.ReportFooter.Controls.AddRange(new XRControl[] {
                this.lblQuantidadePedidos,
                this.xrLabel17});
            this.ReportFooter.Dpi = 254F;
            this.ReportFooter.Font = new Font("Segoe UI Semibold", 14F);
            this.ReportFooter.HeightF = 92.60416F;
            this.ReportFooter.Name = "ReportFooter";
            this.ReportFooter.StylePriority.UseFont = false;
            //
            // lblQuantidadePedidos
            //
            this.lblQuantidadePedidos.Borders = BorderSide.Top;
            this.lblQuantidadePedidos.Dpi = 254F;
            this.lblQuantidadePedidos.Font = new Font("Segoe UI Semibold", 14F, FontStyle.Bold);
            this.lblQuantidadePedidos.LocationFloat = new PointFloat(574.1038F, 0F);
            this.lblQuantidadePedidos.Name = "lblQuantidadePedidos";
            this.lblQuantidadePedidos.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.lblQuantidadePedidos.SizeF = new SizeF(1525.897F, 79.58668F);
            this.lblQuantidadePedidos.StylePriority.UseBorders = false;
            this.lblQuantidadePedidos.StylePriority.UseFont = false;
            //
            // xrLabel17
            //
            this.xrLabel17.Borders = BorderSide.Top;
            this.xrLabel17.Dpi = 254F;
            this.xrLabel17.Font = new Font("Segoe UI Semibold", 14F, FontStyle.Bold);
            this.xrLabel17.LocationFloat = new PointFloat(0F, 0F);
            this.xrLabel17.Name = "xrLabel17";
            this.xrLabel17.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel17.SizeF = new SizeF(574.1038F, 79.58668F);
            this.xrLabel17.StylePriority.UseBorders = false;
            this.xrLabel17.StylePriority.UseFont = false;
            this.xrLabel17.Text = "Quantidade de pedidos: ";
            //
            // EntregasProgramadas
            //
            this.Bands.AddRange(new Band[] {
                this.Detail,
                this.TopMargin,
                this.BottomMargin,
                this.GroupHeader1,
                this.GroupHeader2,
                this.GroupHeader3,
                this.GroupFooter1,
                this.ReportFooter});
            this.DataSource = this.bindingSource1;
            this.Dpi = 254F;
            this.FormattingRuleSheet.AddRange(new FormattingRule[] {
                this.seriais,
                this.grades,
                this.gradeSeriais,
                this.lotes,
                this.loteSeriais,
                this.loteGrades,
                this.loteGradeSeriais,
                this.componentes,
                this.abastecimentos});
            this.Margins = new System.Drawing.Printing.Margins(0, 0, 0, 21);
            this.PageHeight = 2970;
            this.PageWidth = 2100;
            this.PaperKind = System.Drawing.Printing.PaperKind.A4;
            this.ReportUnit = ReportUnit.TenthsOfAMillimeter;
            this.Version = "15.2";
            ((ISupportInitialize)(this.bindingSource1)).EndInit();
            ((ISupportInitialize)(this)).EndInit();
        }
    }
}
