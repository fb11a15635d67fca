/*
 * Builds a portrait A4 report that lists, for each room and guest, the meals forecast for one
 * chosen day. The constructor registers a single date parameter. The host sets that date and then
 * calls ObterRelatorio, which fetches the forecasts through the hospitality service channel and
 * binds them to the report. Hidden labels in each guest row hold the meal values, and BeforePrint
 * handlers use them to suppress a meal's check box when its value is "0".
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Threading.Tasks;
using DevExpress.DataAccess.ObjectBinding;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Report.Events;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels.Tipos;

namespace Otus.Modulo.Relatorios.Reports.Hospedagem
{
    public class PrevisaoRefeicaoDiaria : XtraReport, IRelatorioParametros, IRelatorioGeracaoAutomatica
    {
        /// <summary>
        /// Only entry in Parametros; its DataHora drives both the service query and the subtitle.
        /// </summary>
        private readonly DataViewModel _dataInicial;
        private bool _favorito;

        private IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private ObjectDataSource objectDataSource1;
        private DetailReportBand DetailReport;
        private DetailBand Detail1;
        private XRLabel xrLabel21;
        private XRCheckBox xrCheckBox3;
        private XRCheckBox xrCheckBox2;
        private XRCheckBox xrCheckBox1;
        private XRTable xrTable2;
        private XRTableRow xrTableRow2;
        private XRTableCell tituloCafe;
        private XRTableCell tituloAlmoco;
        private XRTableCell tituloJanta;
        private GroupHeaderBand GroupHeader1;
        private XRLabel xrLabel1;
        private XRTableCell xrTableCell1;
        private XRTableCell xrTableCell2;
        private XRLabel janta;
        private XRLabel almoco;
        private XRLabel cafe;
        private XRControlStyle xrControlStyle1;
        private XRControlStyle xrControlStyle2;
        private XRPanel xrPanel1;

        public IList<TipoViewModelBase> Parametros { get; protected set; } = new List<TipoViewModelBase>();

        public PrevisaoRefeicaoDiaria()
        {
            InitializeComponent();

            _dataInicial = new DataViewModel(new TipoDto { Titulo = "Data" });
            Parametros.Add(_dataInicial);
        }

        public string TituloRelatorio
        {
            get { return "Previsões de refeição por dia"; }
        }

        public string SubTituloRelatorio
        {
            // The date is formatted day/month/four-digit year, so the subtitle reflects whatever
            // date was set before rendering.
            get { return $"Refeições do dia {_dataInicial.DataHora:dd/MM/yyyy}."; }
        }

        public bool Retrato
        {
            get { return true; }
        }

        /// <summary>
        /// Call only after the date parameter is set; returns this same instance, now bound to live
        /// data.
        /// </summary>
        public async Task<XtraReport> ObterRelatorio()
        {
            IEnumerable<PrevisaoRefeicaoHospedagemDto> dados =
                await DadosSistema.GetService().Canal((IHospedagemModuleService x) => x.ObterPrevisaoPorDiaReferencia(_dataInicial.DataHora));

            // Replaces the design-time objectDataSource1. The DetailReport band then walks each
            // DTO's Hospedes member to produce one row per guest.
            DataSource = new List<PrevisaoRefeicaoHospedagemDto>(dados);

            return this;
        }

        public bool Favorito
        {
            get { return _favorito; }
            set
            {
                _favorito = value;
                // Publishes on every assignment, even when the value is unchanged.
                DadosSistema.GetEventPublisher().Publish(new FavoritouRelatorioEvent(this, value));
            }
        }

        public string DescricaoDetalhada
        {
            get { return "Previsões de refeição por dia."; }
        }

        /// <summary>
        /// The check box prints unless the hidden cafe label's text is exactly "0"; any other text,
        /// including empty, leaves it shown.
        /// </summary>
        private void xrCheckBox1_BeforePrint(object sender, PrintEventArgs e)
        {
            e.Cancel = cafe.Text.Equals("0");
        }

        private void xrCheckBox2_BeforePrint(object sender, PrintEventArgs e)
        {
            e.Cancel = almoco.Text.Equals("0");
        }

        private void xrCheckBox3_BeforePrint(object sender, PrintEventArgs e)
        {
            e.Cancel = janta.Text.Equals("0");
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
        /// Wires the three BeforePrint handlers besides laying out bands, so renaming a handler
        /// requires updating it here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.Detail = new DetailBand();
            this.TopMargin = new TopMarginBand();
            this.BottomMargin = new BottomMarginBand();
            this.DetailReport = new DetailReportBand();
            this.Detail1 = new DetailBand();
            this.xrPanel1 = new XRPanel();
            this.xrLabel1 = new XRLabel();
            this.xrLabel21 = new XRLabel();
            this.xrCheckBox1 = new XRCheckBox();
            this.xrCheckBox3 = new XRCheckBox();
            this.xrCheckBox2 = new XRCheckBox();
            this.almoco = new XRLabel();
            this.cafe = new XRLabel();
            this.janta = new XRLabel();
            this.xrTable2 = new XRTable();
            this.xrTableRow2 = new XRTableRow();
            this.xrTableCell1 = new XRTableCell();
            this.xrTableCell2 = new XRTableCell();
            this.tituloCafe = new XRTableCell();
            this.tituloAlmoco = new XRTableCell();
            this.tituloJanta = new XRTableCell();
            this.GroupHeader1 = new GroupHeaderBand();
            this.xrControlStyle1 = new XRControlStyle();
            this.xrControlStyle2 = new XRControlStyle();
            this.objectDataSource1 = new ObjectDataSource(this.components);
            ((ISupportInitialize)(this.xrTable2)).BeginInit();
            ((ISupportInitialize)(this.objectDataSource1)).BeginInit();
            ((ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            this.Detail.Dpi = 100F;
            this.Detail.Expanded = false;
            this.Detail.HeightF = 0F;
            this.Detail.Name = "Detail";
            this.Detail.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            this.Detail.TextAlignment = TextAlignment.TopLeft;
            // 
            // TopMargin
            // 
            this.TopMargin.Dpi = 100F;
            this.TopMargin.HeightF = 0F;
            this.TopMargin.Name = "TopMargin";
            this.TopMargin.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            this.TopMargin.TextAlignment = TextAlignment.TopLeft;
            // 
            // BottomMargin
            // 
            this.BottomMargin.Dpi = 100F;
            this.BottomMargin.HeightF = 8F;
            this.BottomMargin.Name = "BottomMargin";
            this.BottomMargin.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            this.BottomMargin.TextAlignment = TextAlignment.TopLeft;
            // 
            // DetailReport
            // 
            this.DetailReport.Bands.AddRange(new Band[] {
            this.Detail1});
            this.DetailReport.DataMember = "Hospedes";
            this.DetailReport.Dpi = 100F;
            this.DetailReport.Level = 0;
            this.DetailReport.Name = "DetailReport";
            // 
            // Detail1
            // 
            this.Detail1.Controls.AddRange(new XRControl[] {
            this.xrPanel1});
            this.Detail1.Dpi = 100F;
            this.Detail1.HeightF = 27.25001F;
            this.Detail1.KeepTogether = true;
            this.Detail1.Name = "Detail1";
            // 
            // xrPanel1
            // 
            this.xrPanel1.Borders = ((BorderSide)(((BorderSide.Left | BorderSide.Right)
            | BorderSide.Bottom)));
            this.xrPanel1.Controls.AddRange(new XRControl[] {
            this.xrLabel1,
            this.xrLabel21,
            this.xrCheckBox1,
            this.xrCheckBox3,
            this.xrCheckBox2,
            this.almoco,
            this.cafe,
            this.janta});
            this.xrPanel1.Dpi = 100F;
            this.xrPanel1.EvenStyleName = "xrControlStyle1";
            this.xrPanel1.LocationFloat = new PointFloat(0F, 0F);
            this.xrPanel1.Name = "xrPanel1";
            this.xrPanel1.OddStyleName = "xrControlStyle2";
            this.xrPanel1.SizeF = new SizeF(825.9997F, 27.25001F);
            this.xrPanel1.StylePriority.UseBorders = false;
            // 
            // xrLabel1
            // 
            this.xrLabel1.Borders = BorderSide.None;
            this.xrLabel1.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Hospedes.Quarto")});
            this.xrLabel1.Dpi = 100F;
            this.xrLabel1.Font = new Font("Segoe UI Semibold", 10F);
            this.xrLabel1.LocationFloat = new PointFloat(2.000031F, 2F);
            this.xrLabel1.Name = "xrLabel1";
            this.xrLabel1.Padding = new PaddingInfo(5, 2, 0, 0, 100F);
            this.xrLabel1.SizeF = new SizeF(80.04118F, 22F);
            this.xrLabel1.StylePriority.UseBorders = false;
            this.xrLabel1.StylePriority.UseFont = false;
            this.xrLabel1.StylePriority.UsePadding = false;
            this.xrLabel1.StylePriority.UseTextAlignment = false;
            this.xrLabel1.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabel21
            // 
            this.xrLabel21.Borders = BorderSide.None;
            this.xrLabel21.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Hospedes.NomeHospede")});
            this.xrLabel21.Dpi = 100F;
            this.xrLabel21.Font = new Font("Segoe UI Semibold", 10F);
            this.xrLabel21.LocationFloat = new PointFloat(82.04121F, 2F);
            this.xrLabel21.Name = "xrLabel21";
            this.xrLabel21.Padding = new PaddingInfo(5, 2, 0, 0, 100F);
            this.xrLabel21.SizeF = new SizeF(323.9583F, 22F);
            this.xrLabel21.StylePriority.UseBorders = false;
            this.xrLabel21.StylePriority.UseFont = false;
            this.xrLabel21.StylePriority.UsePadding = false;
            this.xrLabel21.StylePriority.UseTextAlignment = false;
            this.xrLabel21.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrCheckBox1
            // 
            this.xrCheckBox1.BorderColor = Color.Black;
            this.xrCheckBox1.BorderDashStyle = BorderDashStyle.Solid;
            this.xrCheckBox1.Borders = BorderSide.None;
            this.xrCheckBox1.Dpi = 100F;
            this.xrCheckBox1.Font = new Font("Segoe UI", 9.75F);
            this.xrCheckBox1.GlyphAlignment = HorzAlignment.Center;
            this.xrCheckBox1.LocationFloat = new PointFloat(405.9995F, 2F);
            this.xrCheckBox1.Name = "xrCheckBox1";
            this.xrCheckBox1.Padding = new PaddingInfo(8, 0, 0, 0, 100F);
            this.xrCheckBox1.SizeF = new SizeF(140.6668F, 22F);
            this.xrCheckBox1.StylePriority.UseBackColor = false;
            this.xrCheckBox1.StylePriority.UseBorderColor = false;
            this.xrCheckBox1.StylePriority.UseBorderDashStyle = false;
            this.xrCheckBox1.StylePriority.UseBorders = false;
            this.xrCheckBox1.StylePriority.UseFont = false;
            this.xrCheckBox1.StylePriority.UsePadding = false;
            this.xrCheckBox1.BeforePrint += new PrintEventHandler(this.xrCheckBox1_BeforePrint);
            // 
            // xrCheckBox3
            // 
            this.xrCheckBox3.BorderDashStyle = BorderDashStyle.Solid;
            this.xrCheckBox3.Borders = BorderSide.None;
            this.xrCheckBox3.Dpi = 100F;
            this.xrCheckBox3.Font = new Font("Segoe UI", 9.75F);
            this.xrCheckBox3.GlyphAlignment = HorzAlignment.Center;
            this.xrCheckBox3.LocationFloat = new PointFloat(682.3333F, 1.999994F);
            this.xrCheckBox3.Name = "xrCheckBox3";
            this.xrCheckBox3.Padding = new PaddingInfo(8, 0, 0, 0, 100F);
            this.xrCheckBox3.SizeF = new SizeF(141.6664F, 22F);
            this.xrCheckBox3.StylePriority.UseBorderDashStyle = false;
            this.xrCheckBox3.StylePriority.UseBorders = false;
            this.xrCheckBox3.StylePriority.UseFont = false;
            this.xrCheckBox3.StylePriority.UsePadding = false;
            this.xrCheckBox3.BeforePrint += new PrintEventHandler(this.xrCheckBox3_BeforePrint);
            // 
            // xrCheckBox2
            // 
            this.xrCheckBox2.BorderDashStyle = BorderDashStyle.Solid;
            this.xrCheckBox2.Borders = BorderSide.None;
            this.xrCheckBox2.Dpi = 100F;
            this.xrCheckBox2.Font = new Font("Segoe UI", 9.75F);
            this.xrCheckBox2.GlyphAlignment = HorzAlignment.Center;
            this.xrCheckBox2.LocationFloat = new PointFloat(546.6663F, 2.000002F);
            this.xrCheckBox2.Name = "xrCheckBox2";
            this.xrCheckBox2.Padding = new PaddingInfo(8, 0, 0, 0, 100F);
            this.xrCheckBox2.SizeF = new SizeF(135.6669F, 22F);
            this.xrCheckBox2.StylePriority.UsePadding = false;
            this.xrCheckBox2.BeforePrint += new PrintEventHandler(this.xrCheckBox2_BeforePrint);
            // 
            // almoco
            // 
            this.almoco.Borders = BorderSide.None;
            this.almoco.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Hospedes.Almoco")});
            this.almoco.Dpi = 100F;
            this.almoco.Font = new Font("Segoe UI Semibold", 10F);
            this.almoco.LocationFloat = new PointFloat(546.6663F, 23.99999F);
            this.almoco.Name = "almoco";
            this.almoco.Padding = new PaddingInfo(5, 2, 0, 0, 100F);
            this.almoco.SizeF = new SizeF(10.98511F, 2.003204F);
            this.almoco.StylePriority.UseBorders = false;
            this.almoco.StylePriority.UseFont = false;
            this.almoco.StylePriority.UsePadding = false;
            this.almoco.StylePriority.UseTextAlignment = false;
            this.almoco.TextAlignment = TextAlignment.MiddleLeft;
            this.almoco.Visible = false;
            // 
            // cafe
            // 
            this.cafe.Borders = BorderSide.None;
            this.cafe.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Hospedes.Cafe")});
            this.cafe.Dpi = 100F;
            this.cafe.Font = new Font("Segoe UI Semibold", 10F);
            this.cafe.LocationFloat = new PointFloat(405.9995F, 23.99998F);
            this.cafe.Name = "cafe";
            this.cafe.Padding = new PaddingInfo(5, 2, 0, 0, 100F);
            this.cafe.SizeF = new SizeF(12.82593F, 2.003204F);
            this.cafe.StylePriority.UseBorders = false;
            this.cafe.StylePriority.UseFont = false;
            this.cafe.StylePriority.UsePadding = false;
            this.cafe.StylePriority.UseTextAlignment = false;
            this.cafe.TextAlignment = TextAlignment.MiddleLeft;
            this.cafe.Visible = false;
            // 
            // janta
            // 
            this.janta.Borders = BorderSide.None;
            this.janta.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Hospedes.Janta")});
            this.janta.Dpi = 100F;
            this.janta.Font = new Font("Segoe UI Semibold", 10F);
            this.janta.LocationFloat = new PointFloat(812.1207F, 23.99998F);
            this.janta.Name = "janta";
            this.janta.Padding = new PaddingInfo(5, 2, 0, 0, 100F);
            this.janta.SizeF = new SizeF(11.87897F, 2.003204F);
            this.janta.StylePriority.UseBorders = false;
            this.janta.StylePriority.UseFont = false;
            this.janta.StylePriority.UsePadding = false;
            this.janta.StylePriority.UseTextAlignment = false;
            this.janta.TextAlignment = TextAlignment.MiddleLeft;
            this.janta.Visible = false;
            // 
            // xrTable2
            // 
            this.xrTable2.Dpi = 100F;
            this.xrTable2.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.xrTable2.LocationFloat = new PointFloat(0F, 0F);
            this.xrTable2.Name = "xrTable2";
            this.xrTable2.Rows.AddRange(new XRTableRow[] {
            this.xrTableRow2});
            this.xrTable2.SizeF = new SizeF(825.9998F, 25F);
            this.xrTable2.StylePriority.UseFont = false;
            // 
            // xrTableRow2
            // 
            this.xrTableRow2.Cells.AddRange(new XRTableCell[] {
            this.xrTableCell1,
            this.xrTableCell2,
            this.tituloCafe,
            this.tituloAlmoco,
            this.tituloJanta});
            this.xrTableRow2.Dpi = 100F;
            this.xrTableRow2.Name = "xrTableRow2";
            this.xrTableRow2.Weight = 1D;
            // 
            // xrTableCell1
            // 
            this.xrTableCell1.BackColor = Color.Gainsboro;
            this.xrTableCell1.Borders = ((BorderSide)(((BorderSide.Left | BorderSide.Top)
            | BorderSide.Bottom)));
            this.xrTableCell1.Dpi = 100F;
            this.xrTableCell1.Font = new Font("Segoe UI Semibold", 12F);
            this.xrTableCell1.Name = "xrTableCell1";
            this.xrTableCell1.Padding = new PaddingInfo(4, 2, 0, 0, 100F);
            this.xrTableCell1.StylePriority.UseBackColor = false;
            this.xrTableCell1.StylePriority.UseBorders = false;
            this.xrTableCell1.StylePriority.UseFont = false;
            this.xrTableCell1.StylePriority.UsePadding = false;
            this.xrTableCell1.StylePriority.UseTextAlignment = false;
            this.xrTableCell1.Text = "Quarto";
            this.xrTableCell1.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell1.Weight = 0.2865926148322535D;
            // 
            // xrTableCell2
            // 
            this.xrTableCell2.BackColor = Color.Gainsboro;
            this.xrTableCell2.Borders = ((BorderSide)((BorderSide.Top | BorderSide.Bottom)));
            this.xrTableCell2.Dpi = 100F;
            this.xrTableCell2.Font = new Font("Segoe UI Semibold", 12F);
            this.xrTableCell2.Name = "xrTableCell2";
            this.xrTableCell2.Padding = new PaddingInfo(4, 2, 0, 0, 100F);
            this.xrTableCell2.StylePriority.UseBackColor = false;
            this.xrTableCell2.StylePriority.UseBorders = false;
            this.xrTableCell2.StylePriority.UseFont = false;
            this.xrTableCell2.StylePriority.UsePadding = false;
            this.xrTableCell2.StylePriority.UseTextAlignment = false;
            this.xrTableCell2.Text = "Nome do hóspede";
            this.xrTableCell2.TextAlignment = TextAlignment.MiddleLeft;
            this.xrTableCell2.Weight = 1.1599534481556508D;
            // 
            // tituloCafe
            // 
            this.tituloCafe.BackColor = Color.Gainsboro;
            this.tituloCafe.Borders = ((BorderSide)((BorderSide.Top | BorderSide.Bottom)));
            this.tituloCafe.Dpi = 100F;
            this.tituloCafe.Font = new Font("Segoe UI Semibold", 12F);
            this.tituloCafe.Name = "tituloCafe";
            this.tituloCafe.Padding = new PaddingInfo(4, 2, 0, 0, 100F);
            this.tituloCafe.StylePriority.UseBackColor = false;
            this.tituloCafe.StylePriority.UseBorders = false;
            this.tituloCafe.StylePriority.UseFont = false;
            this.tituloCafe.StylePriority.UsePadding = false;
            this.tituloCafe.StylePriority.UseTextAlignment = false;
            this.tituloCafe.Text = "Café";
            this.tituloCafe.TextAlignment = TextAlignment.MiddleCenter;
            this.tituloCafe.Weight = 0.5036661067608204D;
            // 
            // tituloAlmoco
            // 
            this.tituloAlmoco.BackColor = Color.Gainsboro;
            this.tituloAlmoco.Borders = ((BorderSide)((BorderSide.Top | BorderSide.Bottom)));
            this.tituloAlmoco.Dpi = 100F;
            this.tituloAlmoco.Font = new Font("Segoe UI Semibold", 12F);
            this.tituloAlmoco.Name = "tituloAlmoco";
            this.tituloAlmoco.Padding = new PaddingInfo(8, 2, 0, 0, 100F);
            this.tituloAlmoco.StylePriority.UseBackColor = false;
            this.tituloAlmoco.StylePriority.UseBorders = false;
            this.tituloAlmoco.StylePriority.UseFont = false;
            this.tituloAlmoco.StylePriority.UsePadding = false;
            this.tituloAlmoco.StylePriority.UseTextAlignment = false;
            this.tituloAlmoco.Text = "Almoço";
            this.tituloAlmoco.TextAlignment = TextAlignment.MiddleCenter;
            this.tituloAlmoco.Weight = 0.5072474356800909D;
            // 
            // tituloJanta
            // 
            this.tituloJanta.BackColor = Color.Gainsboro;
            this.tituloJanta.Borders = ((BorderSide)(((BorderSide.Top | BorderSide.Right)
            | BorderSide.Bottom)));
            this.tituloJanta.Dpi = 100F;
            this.tituloJanta.Font = new Font("Segoe UI Semibold", 12F);
            this.tituloJanta.Name = "tituloJanta";
            this.tituloJanta.Padding = new PaddingInfo(8, 2, 0, 0, 100F);
            this.tituloJanta.StylePriority.UseBackColor = false;
            this.tituloJanta.StylePriority.UseBorders = false;
            this.tituloJanta.StylePriority.UseFont = false;
            this.tituloJanta.StylePriority.UsePadding = false;
            this.tituloJanta.StylePriority.UseTextAlignment = false;
            this.tituloJanta.Text = "Janta";
            this.tituloJanta.TextAlignment = TextAlignment.MiddleCenter;
            this.tituloJanta.Weight = 0.5000847792651099D;
            // 
            // GroupHeader1
            // 
            this.GroupHeader1.Controls.AddRange(new XRControl[] {
            this.xrTable2});
            this.GroupHeader1.Dpi = 100F;
            this.GroupHeader1.HeightF = 25F;
            this.GroupHeader1.KeepTogether = true;
            this.GroupHeader1.Name = "GroupHeader1";
            // 
            // xrControlStyle1
            // 
            this.xrControlStyle1.Name = "xrControlStyle1";
            this.xrControlStyle1.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // xrControlStyle2
            // 
            this.xrControlStyle2.BackColor = Color.Gainsboro;
            this.xrControlStyle2.BorderColor = Color.Black;
            this.xrControlStyle2.ForeColor = Color.Black;
            this.xrControlStyle2.Name = "xrControlStyle2";
            this.xrControlStyle2.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // objectDataSource1
            // 
            this.objectDataSource1.DataSource = typeof(PrevisaoRefeicaoHospedagemDto);
            this.objectDataSource1.Name = "objectDataSource1";
            // 
            // PrevisaoRefeicaoDiaria
            // 
            this.Bands.AddRange(new Band[] {
            this.Detail,
            this.TopMargin,
            this.BottomMargin,
            this.GroupHeader1,
            this.DetailReport});
            this.ComponentStorage.AddRange(new IComponent[] {
            this.objectDataSource1});
            this.DataSource = this.objectDataSource1;
            this.Margins = new Margins(0, 0, 0, 8);
            this.PageHeight = 1169;
            this.PageWidth = 827;
            this.PaperKind = PaperKind.A4;
            this.StyleSheet.AddRange(new XRControlStyle[] {
            this.xrControlStyle1,
            this.xrControlStyle2});
            this.Version = "15.2";
            ((ISupportInitialize)(this.xrTable2)).EndInit();
            ((ISupportInitialize)(this.objectDataSource1)).EndInit();
            ((ISupportInitialize)(this)).EndInit();
        }
    }
}
