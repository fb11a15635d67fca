/*
 * Builds a printable daily summary of fiscal document totals, grouped by date and broken down by
 * CFOP and CST/CSOSN, for a chosen document origin and date range. The constructor creates four
 * input view models and adds them to Parametros in a fixed order. ObterRelatorio then reads their
 * current values, fetches a single ResumoDiarioPorCfopDto from the movimentação module service,
 * and binds it to the main report and to two embedded subreports. The parameters must hold
 * selections before ObterRelatorio runs, because it dereferences the selected combo items
 * directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Model.TiposFiltroData;
using MelriRa.Infrastructure.Crosscutting.Report.Events;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels.Tipos;

namespace Otus.Modulo.Relatorios.Reports.Movimentacao {
    public class ResumoDiarioPorCfopCst : XtraReport, IRelatorioParametros, IRelatorioGeracaoAutomatica {

        private readonly DataViewModel _dataFinal;
        private readonly DataViewModel _dataInicial;
        private readonly ComboBoxViewModel _tiposFiltroData;
        private readonly ComboBoxViewModel _tipoMovimentacao;
        /// <summary>
        /// Holds the origin, start date, end date and date-type inputs, added in that order by the
        /// constructor.
        /// </summary>
        public IList<TipoViewModelBase> Parametros { get; protected set; } = new List<TipoViewModelBase>();
        private bool _favorito;

        private System.ComponentModel.IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private BindingSource bindingSource1;
        private DetailReportBand DetailReport;
        private DetailBand Detail1;
        private XRLabel xrLabel4;
        private XRLabel xrLabel3;
        private XRLabel xrLabel2;
        private GroupHeaderBand GroupHeader1;
        private XRLabel xrLabel1;
        private XRLabel xrLabel7;
        private XRLabel xrLabel6;
        private XRLabel xrLabel5;
        private GroupFooterBand GroupFooter1;
        private XRLabel xrLabel9;
        private XRLabel xrLabel8;
        private XRPanel xrPanel1;
        private XRLabel labelOrigem;
        private XRLabel xrLabel13;
        private XRLabel xrLabel12;
        private GroupFooterBand GroupFooter2;
        private DetailBand Detail2;
        private DetailReportBand DetailReport1;
        private DetailReportBand DetailReport2;
        private DetailBand Detail3;
        private XRSubreport xrSubreport1;
        private XRSubreport xrSubreport2;

        /// <summary>
        /// The saida flag only decides which origin list the "Origem" combo offers: output
        /// documents when true, input documents when false.
        /// </summary>
        public ResumoDiarioPorCfopCst(bool saida)
        {
            InitializeComponent();

            var tipoMovimentacao = saida ? ObterListaTiposMovimentacaoSaida() : ObterListaTiposMovimentacaoEntrada();
            _tipoMovimentacao = new ComboBoxViewModel(new ComboBoxDto { Titulo = "Origem", Opcoes = tipoMovimentacao }, "");
            Parametros.Add(_tipoMovimentacao);

            _dataInicial = new DataViewModel(new TipoDto {Titulo = "Data inicial"});
            Parametros.Add(_dataInicial);

            _dataFinal = new DataViewModel(new TipoDto {Titulo = "Data final"});
            Parametros.Add(_dataFinal);

            var listaFiltroData = new List<CodigoDescricaoDto>(TiposFiltroData.Dados.Select(x => new CodigoDescricaoDto {Codigo = x.Codigo, Descricao = x.Descricao}));
            _tiposFiltroData = new ComboBoxViewModel(new ComboBoxDto { Titulo = "Tipo de data", Opcoes = listaFiltroData }, "");
            Parametros.Add(_tiposFiltroData);
        }

        /// <summary>
        /// Always starts with electronic invoice (3) and ends with the "all output documents"
        /// option (101). In between, an MEI system gets only code 15, giving three options; any
        /// other system gets codes 6, 8, 7 and 5, giving six.
        /// </summary>
        private static IEnumerable<CodigoDescricaoDto> ObterListaTiposMovimentacaoSaida() {
            var flags = new List<CodigoDescricaoDto> {
                                                         new CodigoDescricaoDto {Descricao = "Nota fiscal eletrônica", Codigo = 3},

            };
            if (DadosSistema.IsMEI) {
                flags.Add(new CodigoDescricaoDto {Descricao = "Registro de venda", Codigo = 15});
            }
            else {
                flags.Add(new CodigoDescricaoDto {Descricao = "Cupom fiscal", Codigo = 6});
                flags.Add(new CodigoDescricaoDto {Descricao = "Nota fiscal de consumidor eletrônica", Codigo = 8});
                flags.Add(new CodigoDescricaoDto {Descricao = "Cupom fiscal eletrônico", Codigo = 7});
                flags.Add(new CodigoDescricaoDto {Descricao = "Nota manual", Codigo = 5});
            }

            flags.Add(new CodigoDescricaoDto { Descricao = "Todos os documentos fiscais de saída", Codigo = 101 });
            return flags;
        }

        /// <summary>
        /// Fixed list of three input origins, ending with the "all input documents" option (102).
        /// </summary>
        private static IEnumerable<CodigoDescricaoDto> ObterListaTiposMovimentacaoEntrada() {
            return new List<CodigoDescricaoDto> {
                                                     new CodigoDescricaoDto {Descricao = "Nota fiscal eletrônica", Codigo = 11},
                                                     new CodigoDescricaoDto {Descricao = "Nota fiscal de compra", Codigo = 10},
                                                     new CodigoDescricaoDto { Descricao = "Todos os documentos fiscais de entrada", Codigo = 102 }

                                                 };
        }


        public string TituloRelatorio
        {
            get { return "Resumo diário por CFOP e CST/CSOSN"; }
        }

        /// <summary>
        /// Formats both dates as day/month/year, e.g. "De 01/03/2024 até 31/03/2024"; time parts
        /// are dropped.
        /// </summary>
        public string SubTituloRelatorio => string.Format("De {0:dd/MM/yyyy} até {1:dd/MM/yyyy}", _dataInicial.DataHora, _dataFinal.DataHora);


        public bool Retrato => true;

        public string DescricaoDetalhada
        {
            get
            {
                return "Resumo diário de valores acumulados por CFOP e CST/CSOSN com resumo de documentos cancelados e inutilizados.";
            }
        }

        public bool Favorito
        {
            get { return _favorito; }
            // Publishes FavoritouRelatorioEvent on every assignment, even if the value does not
            // change.
            set
            {
                _favorito = value;
                DadosSistema.GetEventPublisher().Publish(new FavoritouRelatorioEvent(this, value));
            }
        }


        public async Task<XtraReport> ObterRelatorio()
        {
            // Passes the whole selected origin item to the service, but only the Codigo of the
            // selected date-filter type.
            var item = await DadosSistema.GetService().Canal<IMovimentacaoRelatorioModuleService, Task<ResumoDiarioPorCfopDto>>(service =>
                service.ObterTotalizacaoCfopPorDia(_tipoMovimentacao.ComboBox.ItemSelecionado, _dataInicial.DataHora, _dataFinal.DataHora, _tiposFiltroData.ComboBox.ItemSelecionado.Codigo));

            // Wraps the single DTO in a one-element list so the report has one root record; the
            // detail bands then iterate its ItensResumoDiarioPorCfop collection.
            DataSource = new List<ResumoDiarioPorCfopDto>(new[] { item });
            labelOrigem.Text = _tipoMovimentacao.ComboBox.ItemSelecionado.Descricao;
            // Both subreports get the same one-element list, so the shared DataSource must be
            // assigned before these two lines run.
            xrSubreport1.ReportSource.DataSource = DataSource;
            xrSubreport2.ReportSource.DataSource = DataSource;

            return this;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout is in tenths of a millimetre on a 1900 × 2970 page. DetailReport groups items by
        /// Data in ascending order, and xrLabel8's running Group summary restarts for each date.
        /// xrLabel4's summary has no running mode, so each row shows its own Total formatted with
        /// two decimals. DetailReport1 walks the same items with no group header, so the summary in
        /// its footer covers the whole range. DetailReport2 only hosts the two side-by-side
        /// subreports.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            XRSummary xrSummary1 = new XRSummary();
            XRSummary xrSummary2 = new XRSummary();
            XRSummary xrSummary3 = new XRSummary();
            this.Detail = new DetailBand();
            this.labelOrigem = new XRLabel();
            this.TopMargin = new TopMarginBand();
            this.BottomMargin = new BottomMarginBand();
            this.DetailReport = new DetailReportBand();
            this.Detail1 = new DetailBand();
            this.xrLabel4 = new XRLabel();
            this.xrLabel3 = new XRLabel();
            this.xrLabel2 = new XRLabel();
            this.GroupHeader1 = new GroupHeaderBand();
            this.xrPanel1 = new XRPanel();
            this.xrLabel5 = new XRLabel();
            this.xrLabel6 = new XRLabel();
            this.xrLabel7 = new XRLabel();
            this.xrLabel1 = new XRLabel();
            this.GroupFooter1 = new GroupFooterBand();
            this.xrLabel9 = new XRLabel();
            this.xrLabel8 = new XRLabel();
            this.bindingSource1 = new BindingSource(this.components);
            this.xrLabel13 = new XRLabel();
            this.xrLabel12 = new XRLabel();
            this.GroupFooter2 = new GroupFooterBand();
            this.Detail2 = new DetailBand();
            this.DetailReport1 = new DetailReportBand();
            this.DetailReport2 = new DetailReportBand();
            this.Detail3 = new DetailBand();
            this.xrSubreport2 = new XRSubreport();
            this.xrSubreport1 = new XRSubreport();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            this.Detail.Controls.AddRange(new XRControl[] {
            this.labelOrigem});
            this.Detail.Dpi = 254F;
            this.Detail.Font = new System.Drawing.Font("Segoe UI Semibold", 12F);
            this.Detail.HeightF = 58.42F;
            this.Detail.Name = "Detail";
            this.Detail.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            this.Detail.StylePriority.UseFont = false;
            this.Detail.TextAlignment = TextAlignment.TopLeft;
            // 
            // labelOrigem
            // 
            this.labelOrigem.Borders = BorderSide.Bottom;
            this.labelOrigem.Dpi = 254F;
            this.labelOrigem.LocationFloat = new DevExpress.Utils.PointFloat(0.000110106F, 0F);
            this.labelOrigem.Name = "labelOrigem";
            this.labelOrigem.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.labelOrigem.SizeF = new System.Drawing.SizeF(1900F, 58.42F);
            this.labelOrigem.StylePriority.UseBorders = false;
            this.labelOrigem.Text = "labelOrigem";
            // 
            // TopMargin
            // 
            this.TopMargin.Dpi = 254F;
            this.TopMargin.HeightF = 1F;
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
            // DetailReport
            // 
            this.DetailReport.Bands.AddRange(new Band[] {
            this.Detail1,
            this.GroupHeader1,
            this.GroupFooter1});
            this.DetailReport.DataMember = "ItensResumoDiarioPorCfop";
            this.DetailReport.DataSource = this.bindingSource1;
            this.DetailReport.Dpi = 254F;
            this.DetailReport.Level = 0;
            this.DetailReport.Name = "DetailReport";
            // 
            // Detail1
            // 
            this.Detail1.Controls.AddRange(new XRControl[] {
            this.xrLabel4,
            this.xrLabel3,
            this.xrLabel2});
            this.Detail1.Dpi = 254F;
            this.Detail1.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.Detail1.HeightF = 58.42F;
            this.Detail1.Name = "Detail1";
            this.Detail1.StylePriority.UseFont = false;
            // 
            // xrLabel4
            // 
            this.xrLabel4.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "ItensResumoDiarioPorCfop.Total", "{0:n2}")});
            this.xrLabel4.Dpi = 254F;
            this.xrLabel4.LocationFloat = new DevExpress.Utils.PointFloat(709.6154F, 0F);
            this.xrLabel4.Name = "xrLabel4";
            this.xrLabel4.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel4.SizeF = new System.Drawing.SizeF(1190.384F, 58.42F);
            this.xrLabel4.StylePriority.UseTextAlignment = false;
            xrSummary1.FormatString = "{0:n2}";
            this.xrLabel4.Summary = xrSummary1;
            this.xrLabel4.TextAlignment = TextAlignment.MiddleRight;
            // 
            // xrLabel3
            // 
            this.xrLabel3.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "ItensResumoDiarioPorCfop.CstCsosn")});
            this.xrLabel3.Dpi = 254F;
            this.xrLabel3.LocationFloat = new DevExpress.Utils.PointFloat(462.7652F, 0F);
            this.xrLabel3.Name = "xrLabel3";
            this.xrLabel3.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel3.SizeF = new System.Drawing.SizeF(246.8502F, 58.42F);
            this.xrLabel3.StylePriority.UseTextAlignment = false;
            this.xrLabel3.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabel2
            // 
            this.xrLabel2.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "ItensResumoDiarioPorCfop.Cfop")});
            this.xrLabel2.Dpi = 254F;
            this.xrLabel2.LocationFloat = new DevExpress.Utils.PointFloat(105.8333F, 0F);
            this.xrLabel2.Name = "xrLabel2";
            this.xrLabel2.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel2.SizeF = new System.Drawing.SizeF(356.9319F, 58.42F);
            this.xrLabel2.StylePriority.UseTextAlignment = false;
            this.xrLabel2.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // GroupHeader1
            // 
            this.GroupHeader1.Controls.AddRange(new XRControl[] {
            this.xrPanel1,
            this.xrLabel1});
            this.GroupHeader1.Dpi = 254F;
            this.GroupHeader1.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            this.GroupHeader1.GroupFields.AddRange(new GroupField[] {
            new GroupField("Data", XRColumnSortOrder.Ascending)});
            this.GroupHeader1.HeightF = 116.42F;
            this.GroupHeader1.Name = "GroupHeader1";
            this.GroupHeader1.StylePriority.UseFont = false;
            // 
            // xrPanel1
            // 
            this.xrPanel1.BackColor = System.Drawing.Color.Gainsboro;
            this.xrPanel1.Controls.AddRange(new XRControl[] {
            this.xrLabel5,
            this.xrLabel6,
            this.xrLabel7});
            this.xrPanel1.Dpi = 254F;
            this.xrPanel1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 58.41998F);
            this.xrPanel1.Name = "xrPanel1";
            this.xrPanel1.SizeF = new System.Drawing.SizeF(1900F, 58F);
            this.xrPanel1.StylePriority.UseBackColor = false;
            // 
            // xrLabel5
            // 
            this.xrLabel5.BackColor = System.Drawing.Color.Transparent;
            this.xrLabel5.Dpi = 254F;
            this.xrLabel5.LocationFloat = new DevExpress.Utils.PointFloat(105.8333F, 0F);
            this.xrLabel5.Name = "xrLabel5";
            this.xrLabel5.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel5.SizeF = new System.Drawing.SizeF(356.9319F, 58.42F);
            this.xrLabel5.StylePriority.UseBackColor = false;
            this.xrLabel5.Text = "CFOP";
            // 
            // xrLabel6
            // 
            this.xrLabel6.BackColor = System.Drawing.Color.Transparent;
            this.xrLabel6.Dpi = 254F;
            this.xrLabel6.LocationFloat = new DevExpress.Utils.PointFloat(462.7652F, 0F);
            this.xrLabel6.Name = "xrLabel6";
            this.xrLabel6.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel6.SizeF = new System.Drawing.SizeF(246.8502F, 58.42F);
            this.xrLabel6.StylePriority.UseBackColor = false;
            this.xrLabel6.StylePriority.UseTextAlignment = false;
            this.xrLabel6.Text = "CST/CSOSN";
            this.xrLabel6.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel7
            // 
            this.xrLabel7.BackColor = System.Drawing.Color.Transparent;
            this.xrLabel7.Dpi = 254F;
            this.xrLabel7.LocationFloat = new DevExpress.Utils.PointFloat(709.6154F, 0F);
            this.xrLabel7.Name = "xrLabel7";
            this.xrLabel7.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel7.SizeF = new System.Drawing.SizeF(1190.384F, 58.42F);
            this.xrLabel7.StylePriority.UseBackColor = false;
            this.xrLabel7.StylePriority.UseTextAlignment = false;
            this.xrLabel7.Text = "Total";
            this.xrLabel7.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel1
            // 
            this.xrLabel1.BackColor = System.Drawing.Color.Silver;
            this.xrLabel1.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "ItensResumoDiarioPorCfop.Data", "{0:dd/MM/yyyy}")});
            this.xrLabel1.Dpi = 254F;
            this.xrLabel1.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            this.xrLabel1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrLabel1.Name = "xrLabel1";
            this.xrLabel1.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel1.SizeF = new System.Drawing.SizeF(1900F, 58.42F);
            this.xrLabel1.StylePriority.UseBackColor = false;
            this.xrLabel1.StylePriority.UseFont = false;
            this.xrLabel1.StylePriority.UseTextAlignment = false;
            this.xrLabel1.TextAlignment = TextAlignment.TopLeft;
            // 
            // GroupFooter1
            // 
            this.GroupFooter1.Controls.AddRange(new XRControl[] {
            this.xrLabel9,
            this.xrLabel8});
            this.GroupFooter1.Dpi = 254F;
            this.GroupFooter1.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            this.GroupFooter1.HeightF = 58.42001F;
            this.GroupFooter1.Name = "GroupFooter1";
            this.GroupFooter1.StylePriority.UseFont = false;
            // 
            // xrLabel9
            // 
            this.xrLabel9.BackColor = System.Drawing.Color.Gainsboro;
            this.xrLabel9.Dpi = 254F;
            this.xrLabel9.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrLabel9.Name = "xrLabel9";
            this.xrLabel9.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel9.SizeF = new System.Drawing.SizeF(1394.886F, 58.42F);
            this.xrLabel9.StylePriority.UseBackColor = false;
            this.xrLabel9.StylePriority.UseTextAlignment = false;
            this.xrLabel9.Text = "Total diário";
            this.xrLabel9.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel8
            // 
            this.xrLabel8.BackColor = System.Drawing.Color.Gainsboro;
            this.xrLabel8.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "ItensResumoDiarioPorCfop.Total")});
            this.xrLabel8.Dpi = 254F;
            this.xrLabel8.LocationFloat = new DevExpress.Utils.PointFloat(1394.886F, 0F);
            this.xrLabel8.Name = "xrLabel8";
            this.xrLabel8.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel8.SizeF = new System.Drawing.SizeF(505.1133F, 58.42001F);
            this.xrLabel8.StylePriority.UseBackColor = false;
            this.xrLabel8.StylePriority.UseTextAlignment = false;
            xrSummary2.FormatString = "{0:n2}";
            xrSummary2.Running = SummaryRunning.Group;
            this.xrLabel8.Summary = xrSummary2;
            this.xrLabel8.TextAlignment = TextAlignment.MiddleRight;
            // 
            // bindingSource1
            // 
            this.bindingSource1.DataSource = typeof(ResumoDiarioPorCfopDto);
            // 
            // xrLabel13
            // 
            this.xrLabel13.BackColor = System.Drawing.Color.Silver;
            this.xrLabel13.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "ItensResumoDiarioPorCfop.Total")});
            this.xrLabel13.Dpi = 254F;
            this.xrLabel13.LocationFloat = new DevExpress.Utils.PointFloat(1394.887F, 25.00002F);
            this.xrLabel13.Name = "xrLabel13";
            this.xrLabel13.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel13.SizeF = new System.Drawing.SizeF(505.1133F, 58.41998F);
            this.xrLabel13.StylePriority.UseBackColor = false;
            this.xrLabel13.StylePriority.UseTextAlignment = false;
            xrSummary3.FormatString = "{0:n2}";
            xrSummary3.Running = SummaryRunning.Group;
            this.xrLabel13.Summary = xrSummary3;
            this.xrLabel13.TextAlignment = TextAlignment.MiddleRight;
            // 
            // xrLabel12
            // 
            this.xrLabel12.BackColor = System.Drawing.Color.Silver;
            this.xrLabel12.Dpi = 254F;
            this.xrLabel12.LocationFloat = new DevExpress.Utils.PointFloat(0.0001220703F, 25F);
            this.xrLabel12.Name = "xrLabel12";
            this.xrLabel12.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel12.SizeF = new System.Drawing.SizeF(1394.886F, 58.42F);
            this.xrLabel12.StylePriority.UseBackColor = false;
            this.xrLabel12.StylePriority.UseTextAlignment = false;
            this.xrLabel12.Text = "Total de documentos concluídos";
            this.xrLabel12.TextAlignment = TextAlignment.TopRight;
            // 
            // GroupFooter2
            // 
            this.GroupFooter2.Controls.AddRange(new XRControl[] {
            this.xrLabel12,
            this.xrLabel13});
            this.GroupFooter2.Dpi = 254F;
            this.GroupFooter2.Expanded = false;
            this.GroupFooter2.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            this.GroupFooter2.HeightF = 83.42F;
            this.GroupFooter2.Name = "GroupFooter2";
            this.GroupFooter2.StylePriority.UseFont = false;
            // 
            // Detail2
            // 
            this.Detail2.Dpi = 254F;
            this.Detail2.Expanded = false;
            this.Detail2.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            this.Detail2.HeightF = 0F;
            this.Detail2.Name = "Detail2";
            this.Detail2.StylePriority.UseFont = false;
            // 
            // DetailReport1
            // 
            this.DetailReport1.Bands.AddRange(new Band[] {
            this.Detail2,
            this.GroupFooter2});
            this.DetailReport1.DataMember = "ItensResumoDiarioPorCfop";
            this.DetailReport1.Dpi = 254F;
            this.DetailReport1.Expanded = false;
            this.DetailReport1.Level = 1;
            this.DetailReport1.Name = "DetailReport1";
            // 
            // DetailReport2
            // 
            this.DetailReport2.Bands.AddRange(new Band[] {
            this.Detail3});
            this.DetailReport2.Dpi = 254F;
            this.DetailReport2.Expanded = false;
            this.DetailReport2.Level = 2;
            this.DetailReport2.Name = "DetailReport2";
            // 
            // Detail3
            // 
            this.Detail3.Controls.AddRange(new XRControl[] {
            this.xrSubreport2,
            this.xrSubreport1});
            this.Detail3.Dpi = 254F;
            this.Detail3.HeightF = 92.09424F;
            this.Detail3.Name = "Detail3";
            // 
            // xrSubreport2
            // 
            this.xrSubreport2.Dpi = 254F;
            this.xrSubreport2.LocationFloat = new DevExpress.Utils.PointFloat(975F, 33.67424F);
            this.xrSubreport2.Name = "xrSubreport2";
            this.xrSubreport2.ReportSource = new ResumoTotalPorCfop();
            this.xrSubreport2.SizeF = new System.Drawing.SizeF(925F, 58.42F);
            // 
            // xrSubreport1
            // 
            this.xrSubreport1.Dpi = 254F;
            this.xrSubreport1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 33.67422F);
            this.xrSubreport1.Name = "xrSubreport1";
            this.xrSubreport1.ReportSource = new ResumoDocumentosCanceladosInutilizados();
            this.xrSubreport1.SizeF = new System.Drawing.SizeF(925F, 58.42F);
            // 
            // ResumoDiarioPorCfopCst
            // 
            this.Bands.AddRange(new Band[] {
            this.Detail,
            this.TopMargin,
            this.BottomMargin,
            this.DetailReport,
            this.DetailReport1,
            this.DetailReport2});
            this.DataSource = this.bindingSource1;
            this.Dpi = 254F;
            this.Margins = new System.Drawing.Printing.Margins(0, 0, 1, 0);
            this.PageHeight = 2970;
            this.PageWidth = 1900;
            this.PaperKind = System.Drawing.Printing.PaperKind.Custom;
            this.ReportUnit = ReportUnit.TenthsOfAMillimeter;
            this.Version = "15.2";
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }
    }
}
