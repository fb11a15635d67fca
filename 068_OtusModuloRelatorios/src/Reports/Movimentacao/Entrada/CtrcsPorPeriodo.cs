/*
 * Builds a landscape A4 report listing transport documents for a date range, grouped by emitter.
 * The constructor registers three parameters: an emitter selection, a start date and an end date.
 * ObterRelatorio reads their current values, asks a remote movement service for matching
 * MovimentacaoCtrcDto rows and makes those rows the report's data source. Rows are grouped by
 * Emissor.Nome in ascending order, with a header block for each emitter and one detail line per
 * document. Totals of Total are shown for each emitter group and for the whole report. The
 * parameters must be filled in before ObterRelatorio runs, because their values are read only at
 * that moment.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Report.Events;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels.Tipos;

namespace Otus.Modulo.Relatorios.Reports.Movimentacao.Entrada
{
    public class CtrcsPorPeriodo : XtraReport, IRelatorioParametros
    {        
        /// <summary>
        /// Emitter selection parameter; its Referencia is sent as the emitter filter.
        /// </summary>
        private readonly SelecaoViewModel<PessoaDto> _pessoa;
        private readonly DataViewModel _dataInicial;
        private readonly DataViewModel _dataFinal;
        private bool _favorito;

        private IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private GroupHeaderBand GroupHeader1;
        private XRLabel xrLabel5;
        private XRLabel xrLabel4;
        private XRLabel xrLabel3;
        private XRLabel xrLabel2;
        private XRLabel xrLabel1;
        private BindingSource bindingSource1;
        private XRLine xrLine1;
        private XRLabel xrLabel13;
        private XRLabel xrLabel12;
        private XRLabel xrLabel11;
        private XRLabel xrLabel10;
        private XRLabel xrLabel9;
        private XRLabel xrLabel8;
        private XRLabel xrLabel7;
        private XRLabel xrLabel6;
        private GroupFooterBand GroupFooter1;
        private XRLabel xrLabel31;
        private XRLabel xrLabel30;
        private XRLine xrLine2;
        private ReportFooterBand ReportFooter;
        private XRLabel xrLabel37;
        private XRLabel xrLabel36;
        private XRLine xrLine3;
        private XRLabel xrLabel24;
        private XRLabel xrLabel23;
        private XRLabel xrLabel22;
        private XRLabel xrLabel21;
        private XRLabel xrLabel20;
        private XRLabel xrLabel19;
        private XRLabel xrLabel18;
        private XRLabel xrLabel16;
        private XRLabel xrLabel15;
        private XRLabel xrLabel14;
        private XRLabel xrLabel17;

        /// <summary>
        /// Filled by the constructor with emitter, start date and end date, in that order. These
        /// are the same instances that ObterRelatorio and SubTituloRelatorio read.
        /// </summary>
        public IList<TipoViewModelBase> Parametros { get; protected set; }= new List<TipoViewModelBase>();

        public CtrcsPorPeriodo()
        {
            InitializeComponent();

            _pessoa = new SelecaoViewModel<PessoaDto>(new SelecaoDto { Titulo = "Emissor" }, "PessoaListaView", true);
            Parametros.Add(_pessoa);

            _dataInicial = new DataViewModel(new TipoDto { Titulo = "Data inicial" });            
            Parametros.Add(_dataInicial);

            _dataFinal = new DataViewModel(new TipoDto { Titulo = "Data final" });
            Parametros.Add(_dataFinal);
        }

        public string TituloRelatorio => "Conhecimentos de transporte rodoviário de cargas por período";

        /// <summary>
        /// Reads both date parameters each time it is called, so it always reflects their current
        /// values, formatted as day/month/year.
        /// </summary>
        public string SubTituloRelatorio => $"De {_dataInicial.DataHora:dd/MM/yyyy} até {_dataFinal.DataHora:dd/MM/yyyy}";

        /// <summary>
        /// Agrees with Landscape = true in the layout.
        /// </summary>
        public bool Retrato => false;

        public async Task<XtraReport> ObterRelatorio()
        {
            // Replaces the design-time binding source with the fetched rows. The emitter reference
            // is passed exactly as selected, even when no emitter was chosen.
            DataSource = await DadosSistema.GetService().Canal<IMovimentacaoEntradaRelatorioModuleService, Task<IEnumerable<MovimentacaoCtrcDto>>>(x => x.ObterMovimentacoesCtrc(_pessoa.Referencia, _dataInicial.DataHora, _dataFinal.DataHora));
            return this;
        }

        public string DescricaoDetalhada => "Lista de conhecimentos rodoviários de cargas por período. \nSe o emissor não for informado o relatório irá ignorar este filtro.";

        public bool Favorito
        {
            get => _favorito;
            // Publishes the event on every assignment, even when the value is unchanged.
            set
            {
                _favorito = value;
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
        /// The layout is in tenths of a millimetre at 254 dpi. Each header column label shares its
        /// X position and width with the matching detail label, for example 230.1875 for Modelo, so
        /// headings line up with their values.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            XRSummary xrSummary1 = new XRSummary();
            XRSummary xrSummary2 = new XRSummary();
            Detail = new DetailBand();
            xrLabel24 = new XRLabel();
            xrLabel23 = new XRLabel();
            xrLabel22 = new XRLabel();
            xrLabel21 = new XRLabel();
            xrLabel20 = new XRLabel();
            xrLabel19 = new XRLabel();
            xrLabel18 = new XRLabel();
            TopMargin = new TopMarginBand();
            BottomMargin = new BottomMarginBand();
            GroupHeader1 = new GroupHeaderBand();
            xrLabel16 = new XRLabel();
            xrLabel15 = new XRLabel();
            xrLabel14 = new XRLabel();
            xrLine1 = new XRLine();
            xrLabel13 = new XRLabel();
            xrLabel12 = new XRLabel();
            xrLabel11 = new XRLabel();
            xrLabel10 = new XRLabel();
            xrLabel9 = new XRLabel();
            xrLabel8 = new XRLabel();
            xrLabel7 = new XRLabel();
            xrLabel6 = new XRLabel();
            xrLabel5 = new XRLabel();
            xrLabel4 = new XRLabel();
            xrLabel3 = new XRLabel();
            xrLabel2 = new XRLabel();
            xrLabel1 = new XRLabel();
            bindingSource1 = new BindingSource(components);
            GroupFooter1 = new GroupFooterBand();
            xrLabel31 = new XRLabel();
            xrLabel30 = new XRLabel();
            xrLine2 = new XRLine();
            ReportFooter = new ReportFooterBand();
            xrLine3 = new XRLine();
            xrLabel37 = new XRLabel();
            xrLabel36 = new XRLabel();
            xrLabel17 = new XRLabel();
            ((ISupportInitialize)bindingSource1).BeginInit();
            ((ISupportInitialize)this).BeginInit();
            // 
            // Detail
            // 
            Detail.Controls.AddRange(new XRControl[] {
                xrLabel17,
                xrLabel24,
                xrLabel23,
                xrLabel22,
                xrLabel21,
                xrLabel20,
                xrLabel19,
                xrLabel18});
            Detail.Dpi = 254F;
            Detail.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            Detail.HeightF = 58.42F;
            Detail.Name = "Detail";
            Detail.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            Detail.StylePriority.UseFont = false;
            Detail.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrLabel24
            // 
            xrLabel24.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "ChaveCte")});
            xrLabel24.Dpi = 254F;
            xrLabel24.LocationFloat = new PointFloat(1736.021F, 0F);
            xrLabel24.Name = "xrLabel24";
            xrLabel24.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel24.SizeF = new SizeF(911.3545F, 58.42F);
            xrLabel24.Text = "xrLabel24";
            // 
            // xrLabel23
            // 
            xrLabel23.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "SituacaoToText")});
            xrLabel23.Dpi = 254F;
            xrLabel23.LocationFloat = new PointFloat(994.8337F, 0F);
            xrLabel23.Name = "xrLabel23";
            xrLabel23.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel23.SizeF = new SizeF(741.1873F, 58.42F);
            xrLabel23.TextTrimming = StringTrimming.EllipsisCharacter;
            xrLabel23.WordWrap = false;
            // 
            // xrLabel22
            // 
            xrLabel22.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "OperacaoFiscal.Cfop.Codigo")});
            xrLabel22.Dpi = 254F;
            xrLabel22.LocationFloat = new PointFloat(822.8543F, 0F);
            xrLabel22.Name = "xrLabel22";
            xrLabel22.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel22.SizeF = new SizeF(171.9794F, 58.42F);
            xrLabel22.StylePriority.UseTextAlignment = false;
            xrLabel22.Text = "xrLabel22";
            xrLabel22.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel21
            // 
            xrLabel21.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "DataEmissao", "{0:dd/MM/yyyy}")});
            xrLabel21.Dpi = 254F;
            xrLabel21.LocationFloat = new PointFloat(563.5627F, 0F);
            xrLabel21.Name = "xrLabel21";
            xrLabel21.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel21.SizeF = new SizeF(259.2916F, 58.42F);
            xrLabel21.StylePriority.UseTextAlignment = false;
            xrLabel21.Text = "xrLabel21";
            xrLabel21.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel20
            // 
            xrLabel20.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "Serie")});
            xrLabel20.Dpi = 254F;
            xrLabel20.LocationFloat = new PointFloat(396.8751F, 0F);
            xrLabel20.Name = "xrLabel20";
            xrLabel20.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel20.SizeF = new SizeF(166.6877F, 58.42F);
            xrLabel20.StylePriority.UseTextAlignment = false;
            xrLabel20.Text = "xrLabel20";
            xrLabel20.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel19
            // 
            xrLabel19.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "Modelo.Modelo")});
            xrLabel19.Dpi = 254F;
            xrLabel19.LocationFloat = new PointFloat(230.1875F, 0F);
            xrLabel19.Name = "xrLabel19";
            xrLabel19.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel19.SizeF = new SizeF(166.6876F, 58.42F);
            xrLabel19.StylePriority.UseTextAlignment = false;
            xrLabel19.Text = "xrLabel19";
            xrLabel19.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel18
            // 
            xrLabel18.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "Numero")});
            xrLabel18.Dpi = 254F;
            xrLabel18.LocationFloat = new PointFloat(0F, 0F);
            xrLabel18.Name = "xrLabel18";
            xrLabel18.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel18.SizeF = new SizeF(230.1875F, 58.42F);
            xrLabel18.Text = "xrLabel18";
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
                xrLabel16,
                xrLabel15,
                xrLabel14,
                xrLine1,
                xrLabel13,
                xrLabel12,
                xrLabel11,
                xrLabel10,
                xrLabel9,
                xrLabel8,
                xrLabel7,
                xrLabel6,
                xrLabel5,
                xrLabel4,
                xrLabel3,
                xrLabel2,
                xrLabel1});
            GroupHeader1.Dpi = 254F;
            GroupHeader1.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            GroupHeader1.GroupFields.AddRange(new GroupField[] {
                new GroupField("Emissor.Nome", XRColumnSortOrder.Ascending)});
            GroupHeader1.HeightF = 221.92F;
            GroupHeader1.Name = "GroupHeader1";
            GroupHeader1.StylePriority.UseFont = false;
            // 
            // xrLabel16
            // 
            xrLabel16.Dpi = 254F;
            xrLabel16.LocationFloat = new PointFloat(822.8543F, 158.2083F);
            xrLabel16.Name = "xrLabel16";
            xrLabel16.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel16.SizeF = new SizeF(171.9794F, 58.42001F);
            xrLabel16.StylePriority.UseTextAlignment = false;
            xrLabel16.Text = "CFOP";
            xrLabel16.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel15
            // 
            xrLabel15.Dpi = 254F;
            xrLabel15.LocationFloat = new PointFloat(396.8751F, 158.2083F);
            xrLabel15.Name = "xrLabel15";
            xrLabel15.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel15.SizeF = new SizeF(166.6876F, 58.42001F);
            xrLabel15.StylePriority.UseTextAlignment = false;
            xrLabel15.Text = "Série";
            xrLabel15.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel14
            // 
            xrLabel14.Dpi = 254F;
            xrLabel14.LocationFloat = new PointFloat(230.1875F, 158.2083F);
            xrLabel14.Name = "xrLabel14";
            xrLabel14.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel14.SizeF = new SizeF(166.6876F, 58.42001F);
            xrLabel14.StylePriority.UseTextAlignment = false;
            xrLabel14.Text = "Modelo";
            xrLabel14.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLine1
            // 
            xrLine1.BorderDashStyle = BorderDashStyle.Solid;
            xrLine1.Dpi = 254F;
            xrLine1.LineStyle = DashStyle.Dash;
            xrLine1.LineWidth = 3;
            xrLine1.LocationFloat = new PointFloat(0F, 216.6283F);
            xrLine1.Name = "xrLine1";
            xrLine1.SizeF = new SizeF(2944.813F, 5.291672F);
            xrLine1.StylePriority.UseBorderDashStyle = false;
            // 
            // xrLabel13
            // 
            xrLabel13.Dpi = 254F;
            xrLabel13.LocationFloat = new PointFloat(2647.376F, 158.2083F);
            xrLabel13.Name = "xrLabel13";
            xrLabel13.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel13.SizeF = new SizeF(297.6245F, 58.42001F);
            xrLabel13.StylePriority.UseTextAlignment = false;
            xrLabel13.Text = "Valor total";
            xrLabel13.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel12
            // 
            xrLabel12.Dpi = 254F;
            xrLabel12.LocationFloat = new PointFloat(1736.021F, 158.2083F);
            xrLabel12.Name = "xrLabel12";
            xrLabel12.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel12.SizeF = new SizeF(911.3545F, 58.42001F);
            xrLabel12.StylePriority.UseTextAlignment = false;
            xrLabel12.Text = "Chave CT-e";
            xrLabel12.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrLabel11
            // 
            xrLabel11.Dpi = 254F;
            xrLabel11.LocationFloat = new PointFloat(994.8337F, 158.2083F);
            xrLabel11.Name = "xrLabel11";
            xrLabel11.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel11.SizeF = new SizeF(741.1873F, 58.42001F);
            xrLabel11.Text = "Situação";
            // 
            // xrLabel10
            // 
            xrLabel10.Dpi = 254F;
            xrLabel10.LocationFloat = new PointFloat(563.5627F, 158.2083F);
            xrLabel10.Name = "xrLabel10";
            xrLabel10.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel10.SizeF = new SizeF(259.2916F, 58.42001F);
            xrLabel10.StylePriority.UseTextAlignment = false;
            xrLabel10.Text = "Emissão";
            xrLabel10.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel9
            // 
            xrLabel9.Dpi = 254F;
            xrLabel9.LocationFloat = new PointFloat(0F, 158.2083F);
            xrLabel9.Name = "xrLabel9";
            xrLabel9.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel9.SizeF = new SizeF(230.1875F, 58.42F);
            xrLabel9.Text = "Número";
            // 
            // xrLabel8
            // 
            xrLabel8.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "Emissor.EnderecoPrincipal.ToText")});
            xrLabel8.Dpi = 254F;
            xrLabel8.LocationFloat = new PointFloat(230.1875F, 58.42001F);
            xrLabel8.Name = "xrLabel8";
            xrLabel8.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel8.SizeF = new SizeF(2714.626F, 58.41999F);
            // 
            // xrLabel7
            // 
            xrLabel7.Dpi = 254F;
            xrLabel7.LocationFloat = new PointFloat(0F, 58.42001F);
            xrLabel7.Name = "xrLabel7";
            xrLabel7.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel7.SizeF = new SizeF(230.1875F, 58.42F);
            xrLabel7.Text = "Endereço:";
            // 
            // xrLabel6
            // 
            xrLabel6.Borders = BorderSide.Top;
            xrLabel6.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "Emissor.TelefonePrincipal.ToText")});
            xrLabel6.Dpi = 254F;
            xrLabel6.LocationFloat = new PointFloat(2022.416F, 0F);
            xrLabel6.Name = "xrLabel6";
            xrLabel6.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel6.SizeF = new SizeF(922.3972F, 58.42F);
            xrLabel6.StylePriority.UseBorders = false;
            // 
            // xrLabel5
            // 
            xrLabel5.Borders = BorderSide.Top;
            xrLabel5.Dpi = 254F;
            xrLabel5.LocationFloat = new PointFloat(1812.396F, 0F);
            xrLabel5.Name = "xrLabel5";
            xrLabel5.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel5.SizeF = new SizeF(210.02F, 58.42F);
            xrLabel5.StylePriority.UseBorders = false;
            xrLabel5.Text = "Telefone:";
            // 
            // xrLabel4
            // 
            xrLabel4.Borders = BorderSide.Top;
            xrLabel4.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "Emissor.CpfCnpjFormatado")});
            xrLabel4.Dpi = 254F;
            xrLabel4.LocationFloat = new PointFloat(1354.667F, 0F);
            xrLabel4.Name = "xrLabel4";
            xrLabel4.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel4.SizeF = new SizeF(457.7291F, 58.42F);
            xrLabel4.StylePriority.UseBorders = false;
            // 
            // xrLabel3
            // 
            xrLabel3.Borders = BorderSide.Top;
            xrLabel3.Dpi = 254F;
            xrLabel3.LocationFloat = new PointFloat(1105.958F, 0F);
            xrLabel3.Name = "xrLabel3";
            xrLabel3.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel3.SizeF = new SizeF(248.7084F, 58.42F);
            xrLabel3.StylePriority.UseBorders = false;
            xrLabel3.Text = "Documento:";
            // 
            // xrLabel2
            // 
            xrLabel2.Borders = BorderSide.Top;
            xrLabel2.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "Emissor.Nome")});
            xrLabel2.Dpi = 254F;
            xrLabel2.LocationFloat = new PointFloat(190.5F, 0F);
            xrLabel2.Name = "xrLabel2";
            xrLabel2.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel2.SizeF = new SizeF(915.4583F, 58.42F);
            xrLabel2.StylePriority.UseBorders = false;
            // 
            // xrLabel1
            // 
            xrLabel1.Borders = BorderSide.Top;
            xrLabel1.Dpi = 254F;
            xrLabel1.LocationFloat = new PointFloat(0F, 0F);
            xrLabel1.Name = "xrLabel1";
            xrLabel1.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel1.SizeF = new SizeF(190.5F, 58.42F);
            xrLabel1.StylePriority.UseBorders = false;
            xrLabel1.Text = "Emissor:";
            // 
            // bindingSource1
            // 
            bindingSource1.DataSource = typeof(MovimentacaoCtrcDto);
            // 
            // GroupFooter1
            // 
            GroupFooter1.Controls.AddRange(new XRControl[] {
                xrLabel31,
                xrLabel30,
                xrLine2});
            GroupFooter1.Dpi = 254F;
            GroupFooter1.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            GroupFooter1.HeightF = 127F;
            GroupFooter1.Name = "GroupFooter1";
            GroupFooter1.StylePriority.UseFont = false;
            // 
            // xrLabel31
            // 
            xrLabel31.Dpi = 254F;
            xrLabel31.LocationFloat = new PointFloat(2470.333F, 5.291667F);
            xrLabel31.Name = "xrLabel31";
            xrLabel31.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel31.SizeF = new SizeF(177.0425F, 58.42F);
            xrLabel31.StylePriority.UseTextAlignment = false;
            xrLabel31.Text = "Total:";
            xrLabel31.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel30
            // 
            xrLabel30.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "Total")});
            xrLabel30.Dpi = 254F;
            xrLabel30.LocationFloat = new PointFloat(2647.376F, 5.291667F);
            xrLabel30.Name = "xrLabel30";
            xrLabel30.Padding = new PaddingInfo(5, 10, 0, 0, 254F);
            xrLabel30.SizeF = new SizeF(297.6245F, 58.42F);
            xrLabel30.StylePriority.UsePadding = false;
            xrLabel30.StylePriority.UseTextAlignment = false;
            xrSummary1.FormatString = "{0:n2}";
            xrSummary1.Running = SummaryRunning.Group;
            xrLabel30.Summary = xrSummary1;
            xrLabel30.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLine2
            // 
            xrLine2.Dpi = 254F;
            xrLine2.LineWidth = 3;
            xrLine2.LocationFloat = new PointFloat(2470.333F, 0F);
            xrLine2.Name = "xrLine2";
            xrLine2.SizeF = new SizeF(474.4797F, 5.291667F);
            // 
            // ReportFooter
            // 
            ReportFooter.Controls.AddRange(new XRControl[] {
                xrLine3,
                xrLabel37,
                xrLabel36});
            ReportFooter.Dpi = 254F;
            ReportFooter.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            ReportFooter.HeightF = 100F;
            ReportFooter.Name = "ReportFooter";
            ReportFooter.StylePriority.UseFont = false;
            // 
            // xrLine3
            // 
            xrLine3.BorderDashStyle = BorderDashStyle.Solid;
            xrLine3.Dpi = 254F;
            xrLine3.LineWidth = 3;
            xrLine3.LocationFloat = new PointFloat(0.1870243F, 0F);
            xrLine3.Name = "xrLine3";
            xrLine3.SizeF = new SizeF(2944.813F, 5.291672F);
            xrLine3.StylePriority.UseBorderDashStyle = false;
            // 
            // xrLabel37
            // 
            xrLabel37.Dpi = 254F;
            xrLabel37.LocationFloat = new PointFloat(2029.084F, 16.57998F);
            xrLabel37.Name = "xrLabel37";
            xrLabel37.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel37.SizeF = new SizeF(618.2917F, 58.42F);
            xrLabel37.StylePriority.UseTextAlignment = false;
            xrLabel37.Text = "Total no período:";
            xrLabel37.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel36
            // 
            xrLabel36.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "Total")});
            xrLabel36.Dpi = 254F;
            xrLabel36.LocationFloat = new PointFloat(2647.376F, 16.57998F);
            xrLabel36.Name = "xrLabel36";
            xrLabel36.Padding = new PaddingInfo(5, 10, 0, 0, 254F);
            xrLabel36.SizeF = new SizeF(297.6245F, 58.42F);
            xrLabel36.StylePriority.UsePadding = false;
            xrLabel36.StylePriority.UseTextAlignment = false;
            xrSummary2.FormatString = "{0:n2}";
            xrSummary2.Running = SummaryRunning.Report;
            xrLabel36.Summary = xrSummary2;
            xrLabel36.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel17
            // 
            xrLabel17.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "Total", "{0:n2}")});
            xrLabel17.Dpi = 254F;
            xrLabel17.LocationFloat = new PointFloat(2647.376F, 0F);
            xrLabel17.Name = "xrLabel17";
            xrLabel17.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel17.SizeF = new SizeF(297.6245F, 58.42F);
            xrLabel17.StylePriority.UseTextAlignment = false;
            xrLabel17.TextAlignment = TextAlignment.TopRight;
            xrLabel17.TextTrimming = StringTrimming.EllipsisCharacter;
            xrLabel17.WordWrap = false;
            // 
            // CtrcsPorPeriodo
            // 
            Bands.AddRange(new Band[] {
                Detail,
                TopMargin,
                BottomMargin,
                GroupHeader1,
                GroupFooter1,
                ReportFooter});
            DataSource = bindingSource1;
            Dpi = 254F;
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
    }
 
}
