/*
 * Builds a DevExpress report that totals values per ECF, grouped by the NumeroFabricacao field,
 * over a date range. The constructor creates three user-editable parameters and exposes them
 * through Parametros. ObterRelatorio reads those values, so they must be set before it is called.
 * It loads the rows from a remote service and switches bands on or off to produce either one total
 * line per ECF or dated detail lines with a per-ECF subtotal. A grand total is always shown in the
 * report footer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using DevExpress.Data.Filtering;
using DevExpress.DataAccess.ObjectBinding;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.Parameters;
using DevExpress.XtraReports.UI;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels.Tipos;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using System.Threading.Tasks;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Report.Events;

namespace Otus.Modulo.Relatorios.Reports.Movimentacao.Saida {
  public class TotalizacaoPorEcf : XtraReport, IRelatorioParametros, IRelatorioGeracaoAutomatica {
    private readonly DataViewModel _dataInicial;
    private readonly DataViewModel _dataFinal;
    private readonly BoleanoViewModel _mostrarTotalPorData;
    private bool _favorito;
    private IContainer components;
    private DetailBand Detail;
    private TopMarginBand TopMargin;
    private BottomMarginBand BottomMargin;
    private ObjectDataSource objectDataSource1;
    private XRControlStyle Title;
    private XRControlStyle FieldCaption;
    private XRControlStyle PageInfo;
    private XRControlStyle DataField;
    private XRLabel xrLabel3;
    private XRLabel xrLabel2;
    private GroupHeaderBand GroupHeader1;
    private XRLabel xrLabel1;
    private ReportFooterBand ReportFooter;
    private XRLabel xrLabel6;
    private XRLabel xrLabel5;
    private GroupHeaderBand CabecalhoListaPrincipal;
    private XRLabel xrLabel8;
    private XRLabel xrLabel7;
    private GroupHeaderBand CabecalhoListaItens;
    private XRLine xrLine1;
    private XRLabel xrECF;
    private XRLabel xrTotal;
    private GroupFooterBand RodapeItens;
    private XRLabel xrLabel10;
    public IList<TipoViewModelBase> Parametros { get; protected set; } = new List<TipoViewModelBase>();

    public TotalizacaoPorEcf() {
      InitializeComponent();

      // The order of additions fixes the order of Parametros: start date, end date, then the
      // per-date toggle.
      _dataInicial = new DataViewModel(new TipoDto {Titulo = "Data inicial"});
      Parametros.Add(_dataInicial);

      _dataFinal = new DataViewModel(new TipoDto {Titulo = "Data final"});
      Parametros.Add(_dataFinal);

      _mostrarTotalPorData = new BoleanoViewModel(new BoleanoDto { Titulo = "Mostrar total por data", Valor = false}, "");
      Parametros.Add(_mostrarTotalPorData);
    }

    public string TituloRelatorio => "Totalização por ECF";

    public string SubTituloRelatorio => $"De {_dataInicial.DataHora:dd/MM/yyyy} até {_dataFinal.DataHora:dd/MM/yyyy}";

    public bool Retrato => true;

    public async Task<XtraReport> ObterRelatorio() {
      // Replaces the design-time objectDataSource1 with the service result, so the bindings to
      // NumeroFabricacao, DataMovimento and Valor must match TotalizacaoPorEcfDto.
      DataSource = await DadosSistema.GetService().Canal<MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo.IMovimentacaoRelatorioModuleService, Task<IEnumerable<TotalizacaoPorEcfDto>>>(x => x.ObterTotalizacaoPorEcf(_dataInicial.DataHora, _dataFinal.DataHora));

      // When the toggle is true, each ECF shows its dated detail rows, the "ECF: " label, a dashed
      // separator and a subtotal footer.
      Detail.Visible = _mostrarTotalPorData.Valor;
      RodapeItens.Visible = _mostrarTotalPorData.Valor;
      xrECF.Visible = _mostrarTotalPorData.Valor;
      CabecalhoListaItens.Visible = _mostrarTotalPorData.Valor;

      // When the toggle is false, the detail bands are hidden, the column header appears, and
      // xrTotal shows the sum of Valor for the group on the ECF's own line.
      xrTotal.Visible = !_mostrarTotalPorData.Valor;
      CabecalhoListaPrincipal.Visible = !_mostrarTotalPorData.Valor;

      return this;
    }

    public string DescricaoDetalhada => "Exibe o total líquido acumulado em cada ECF em um período.";

    public bool Favorito {
      get => _favorito;
      set {
        _favorito = value;
        // The event is published on every assignment, even when the value does not change.
        DadosSistema.GetEventPublisher().Publish(new FavoritouRelatorioEvent(this, value));
      }
    }

    protected override void Dispose(bool disposing) {
      if (disposing && components != null) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Layout uses tenths of a millimetre on A4 (2100 × 2970). xrLabel5 is a summary running over
    /// the whole report, so the footer total covers all ECFs in either mode.
    /// </summary>
    private void InitializeComponent() {
      components = new Container();
      var xrSummary1 = new XRSummary();
      var xrSummary2 = new XRSummary();
      var xrSummary3 = new XRSummary();
      Detail = new DetailBand();
      TopMargin = new TopMarginBand();
      BottomMargin = new BottomMarginBand();
      objectDataSource1 = new ObjectDataSource(components);
      Title = new XRControlStyle();
      FieldCaption = new XRControlStyle();
      PageInfo = new XRControlStyle();
      DataField = new XRControlStyle();
      GroupHeader1 = new GroupHeaderBand();
      xrLabel1 = new XRLabel();
      xrLabel2 = new XRLabel();
      xrLabel3 = new XRLabel();
      ReportFooter = new ReportFooterBand();
      xrLabel5 = new XRLabel();
      xrLabel6 = new XRLabel();
      CabecalhoListaPrincipal = new GroupHeaderBand();
      xrLabel7 = new XRLabel();
      xrLabel8 = new XRLabel();
      CabecalhoListaItens = new GroupHeaderBand();
      xrLine1 = new XRLine();
      xrECF = new XRLabel();
      RodapeItens = new GroupFooterBand();
      xrTotal = new XRLabel();
      xrLabel10 = new XRLabel();
      ((ISupportInitialize)objectDataSource1).BeginInit();
      ((ISupportInitialize)this).BeginInit();
      //
      // Detail
      //
      Detail.Controls.AddRange(new XRControl[] {xrLabel3, xrLabel2});
      Detail.Dpi = 254F;
      Detail.HeightF = 58.42F;
      Detail.Name = "Detail";
      Detail.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
      Detail.TextAlignment = TextAlignment.TopLeft;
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
      BottomMargin.HeightF = 5.291667F;
      BottomMargin.Name = "BottomMargin";
      BottomMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
      BottomMargin.TextAlignment = TextAlignment.TopLeft;
      //
      // objectDataSource1
      //
      objectDataSource1.DataSource = typeof(TotalizacaoPorEcfDto);
      objectDataSource1.Name = "objectDataSource1";
      //
      // Title
      //
      Title.BackColor = Color.Transparent;
      Title.BorderColor = Color.Black;
      Title.Borders = BorderSide.None;
      Title.BorderWidth = 1F;
      Title.Font = new Font("Times New Roman", 20F, FontStyle.Bold);
      Title.ForeColor = Color.Maroon;
      Title.Name = "Title";
      //
      // FieldCaption
      //
      FieldCaption.BackColor = Color.Transparent;
      FieldCaption.BorderColor = Color.Black;
      FieldCaption.Borders = BorderSide.None;
      FieldCaption.BorderWidth = 1F;
      FieldCaption.Font = new Font("Arial", 10F, FontStyle.Bold);
      FieldCaption.ForeColor = Color.Maroon;
      FieldCaption.Name = "FieldCaption";
      //
      // PageInfo
      //
      PageInfo.BackColor = Color.Transparent;
      PageInfo.BorderColor = Color.Black;
      PageInfo.Borders = BorderSide.None;
      PageInfo.BorderWidth = 1F;
      PageInfo.Font = new Font("Times New Roman", 10F, FontStyle.Bold);
      PageInfo.ForeColor = Color.Black;
      PageInfo.Name = "PageInfo";
      //
      // DataField
      //
      DataField.BackColor = Color.Transparent;
      DataField.BorderColor = Color.Black;
      DataField.Borders = BorderSide.None;
      DataField.BorderWidth = 1F;
      DataField.Font = new Font("Times New Roman", 10F);
      DataField.ForeColor = Color.Black;
      DataField.Name = "DataField";
      DataField.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
      //
      // GroupHeader1
      //
      GroupHeader1.Controls.AddRange(new XRControl[] {xrECF, xrTotal, xrLabel1});
      GroupHeader1.Dpi = 254F;
      GroupHeader1.Font = new Font("Segoe UI", 10F);
      GroupHeader1.GroupFields.AddRange(new[] {new GroupField("NumeroFabricacao", XRColumnSortOrder.Ascending)});
      GroupHeader1.HeightF = 58.42F;
      GroupHeader1.Level = 1;
      GroupHeader1.Name = "GroupHeader1";
      GroupHeader1.StylePriority.UseFont = false;
      //
      // xrLabel1
      //
      xrLabel1.BorderDashStyle = BorderDashStyle.Dash;
      xrLabel1.Borders = BorderSide.None;
      xrLabel1.DataBindings.AddRange(new[] {new XRBinding("Text", null, "NumeroFabricacao")});
      xrLabel1.Dpi = 254F;
      xrLabel1.LocationFloat = new PointFloat(250F, 0F);
      xrLabel1.Name = "xrLabel1";
      xrLabel1.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
      xrLabel1.SizeF = new SizeF(1053.604F, 58.42F);
      xrLabel1.StylePriority.UseBorderDashStyle = false;
      xrLabel1.StylePriority.UseBorders = false;
      xrLabel1.StylePriority.UseTextAlignment = false;
      xrLabel1.Text = "xrLabel1";
      xrLabel1.TextAlignment = TextAlignment.BottomLeft;
      //
      // xrLabel2
      //
      xrLabel2.DataBindings.AddRange(new[] {new XRBinding("Text", null, "DataMovimento", "{0:dd/MM/yyyy}")});
      xrLabel2.Dpi = 254F;
      xrLabel2.LocationFloat = new PointFloat(832.6461F, 0F);
      xrLabel2.Name = "xrLabel2";
      xrLabel2.Padding = new PaddingInfo(2, 2, 0, 0, 96F);
      xrLabel2.SizeF = new SizeF(470.9582F, 58.42F);
      xrLabel2.StylePriority.UseTextAlignment = false;
      xrLabel2.Text = "xrLabel2";
      xrLabel2.TextAlignment = TextAlignment.MiddleLeft;
      //
      // xrLabel3
      //
      xrLabel3.DataBindings.AddRange(new[] {new XRBinding("Text", null, "Valor", "{0:n2}")});
      xrLabel3.Dpi = 254F;
      xrLabel3.LocationFloat = new PointFloat(1303.604F, 0F);
      xrLabel3.Name = "xrLabel3";
      xrLabel3.Padding = new PaddingInfo(2, 2, 0, 0, 96F);
      xrLabel3.SizeF = new SizeF(374.3538F, 58.42F);
      xrLabel3.StylePriority.UseTextAlignment = false;
      xrLabel3.Text = "xrLabel3";
      xrLabel3.TextAlignment = TextAlignment.MiddleRight;
      //
      // ReportFooter
      //
      ReportFooter.Controls.AddRange(new XRControl[] {xrLabel6, xrLabel5});
      ReportFooter.Dpi = 254F;
      ReportFooter.HeightF = 97.89587F;
      ReportFooter.Name = "ReportFooter";
      //
      // xrLabel5
      //
      xrLabel5.BorderDashStyle = BorderDashStyle.Solid;
      xrLabel5.Borders = BorderSide.Top;
      xrLabel5.DataBindings.AddRange(new[] {new XRBinding("Text", null, "Valor")});
      xrLabel5.Dpi = 254F;
      xrLabel5.Font = new Font("Segoe UI Semibold", 12F);
      xrLabel5.LocationFloat = new PointFloat(1258.625F, 25.00001F);
      xrLabel5.Name = "xrLabel5";
      xrLabel5.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
      xrLabel5.SizeF = new SizeF(419.3328F, 58.42F);
      xrLabel5.StylePriority.UseBorderDashStyle = false;
      xrLabel5.StylePriority.UseBorders = false;
      xrLabel5.StylePriority.UseFont = false;
      xrLabel5.StylePriority.UseTextAlignment = false;
      xrSummary1.FormatString = "{0:c2}";
      xrSummary1.Running = SummaryRunning.Report;
      xrLabel5.Summary = xrSummary1;
      xrLabel5.TextAlignment = TextAlignment.MiddleRight;
      //
      // xrLabel6
      //
      xrLabel6.BorderDashStyle = BorderDashStyle.Solid;
      xrLabel6.Borders = BorderSide.Top;
      xrLabel6.Dpi = 254F;
      xrLabel6.Font = new Font("Segoe UI Semibold", 12F);
      xrLabel6.LocationFloat = new PointFloat(832.6461F, 25.00001F);
      xrLabel6.Name = "xrLabel6";
      xrLabel6.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
      xrLabel6.SizeF = new SizeF(425.9794F, 58.42F);
      xrLabel6.StylePriority.UseBorderDashStyle = false;
      xrLabel6.StylePriority.UseBorders = false;
      xrLabel6.StylePriority.UseFont = false;
      xrLabel6.StylePriority.UseTextAlignment = false;
      xrLabel6.Text = "Total";
      xrLabel6.TextAlignment = TextAlignment.TopRight;
      //
      // CabecalhoListaPrincipal
      //
      CabecalhoListaPrincipal.Controls.AddRange(new XRControl[] {xrLabel8, xrLabel7});
      CabecalhoListaPrincipal.Dpi = 254F;
      CabecalhoListaPrincipal.HeightF = 58.42F;
      CabecalhoListaPrincipal.Level = 2;
      CabecalhoListaPrincipal.Name = "CabecalhoListaPrincipal";
      //
      // xrLabel7
      //
      xrLabel7.BorderDashStyle = BorderDashStyle.Solid;
      xrLabel7.Borders = BorderSide.Bottom;
      xrLabel7.Dpi = 254F;
      xrLabel7.Font = new Font("Segoe UI", 11F);
      xrLabel7.LocationFloat = new PointFloat(250F, 0F);
      xrLabel7.Name = "xrLabel7";
      xrLabel7.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
      xrLabel7.SizeF = new SizeF(1053.604F, 58.42F);
      xrLabel7.StylePriority.UseBorderDashStyle = false;
      xrLabel7.StylePriority.UseBorders = false;
      xrLabel7.StylePriority.UseFont = false;
      xrLabel7.Text = "ECF - Número de fabricação";
      //
      // xrLabel8
      //
      xrLabel8.BorderDashStyle = BorderDashStyle.Solid;
      xrLabel8.Borders = BorderSide.Bottom;
      xrLabel8.Dpi = 254F;
      xrLabel8.Font = new Font("Segoe UI", 11F);
      xrLabel8.LocationFloat = new PointFloat(1303.604F, 0F);
      xrLabel8.Name = "xrLabel8";
      xrLabel8.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
      xrLabel8.SizeF = new SizeF(374.354F, 58.42F);
      xrLabel8.StylePriority.UseBorderDashStyle = false;
      xrLabel8.StylePriority.UseBorders = false;
      xrLabel8.StylePriority.UseFont = false;
      xrLabel8.StylePriority.UseTextAlignment = false;
      xrLabel8.Text = "Total líquido";
      xrLabel8.TextAlignment = TextAlignment.TopRight;
      //
      // CabecalhoListaItens
      //
      CabecalhoListaItens.Controls.AddRange(new XRControl[] {xrLine1});
      CabecalhoListaItens.Dpi = 254F;
      CabecalhoListaItens.HeightF = 5.291667F;
      CabecalhoListaItens.Name = "CabecalhoListaItens";
      //
      // xrLine1
      //
      xrLine1.BorderDashStyle = BorderDashStyle.Solid;
      xrLine1.Dpi = 254F;
      xrLine1.LineStyle = DashStyle.Dash;
      xrLine1.LocationFloat = new PointFloat(153.4583F, 0F);
      xrLine1.Name = "xrLine1";
      xrLine1.SizeF = new SizeF(1524.5F, 5.291667F);
      xrLine1.StylePriority.UseBorderDashStyle = false;
      //
      // xrECF
      //
      xrECF.BorderDashStyle = BorderDashStyle.Solid;
      xrECF.Borders = BorderSide.None;
      xrECF.Dpi = 254F;
      xrECF.Font = new Font("Segoe UI", 11F);
      xrECF.LocationFloat = new PointFloat(153.4583F, 0F);
      xrECF.Name = "xrECF";
      xrECF.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
      xrECF.SizeF = new SizeF(96.54167F, 58.42F);
      xrECF.StylePriority.UseBorderDashStyle = false;
      xrECF.StylePriority.UseBorders = false;
      xrECF.StylePriority.UseFont = false;
      xrECF.StylePriority.UseTextAlignment = false;
      xrECF.Text = "ECF: ";
      xrECF.TextAlignment = TextAlignment.BottomLeft;
      //
      // RodapeItens
      //
      RodapeItens.Controls.AddRange(new XRControl[] {xrLabel10});
      RodapeItens.Dpi = 254F;
      RodapeItens.HeightF = 58.42F;
      RodapeItens.Level = 1;
      RodapeItens.Name = "RodapeItens";
      //
      // xrTotal
      //
      xrTotal.BorderDashStyle = BorderDashStyle.Dash;
      xrTotal.Borders = BorderSide.None;
      xrTotal.DataBindings.AddRange(new[] {new XRBinding("Text", null, "Valor")});
      xrTotal.Dpi = 254F;
      xrTotal.LocationFloat = new PointFloat(1303.604F, 0F);
      xrTotal.Name = "xrTotal";
      xrTotal.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
      xrTotal.SizeF = new SizeF(374.354F, 58.42F);
      xrTotal.StylePriority.UseBorderDashStyle = false;
      xrTotal.StylePriority.UseBorders = false;
      xrTotal.StylePriority.UseTextAlignment = false;
      xrSummary2.FormatString = "{0:c2}";
      xrSummary2.Running = SummaryRunning.Group;
      xrTotal.Summary = xrSummary2;
      xrTotal.TextAlignment = TextAlignment.BottomRight;
      //
      // xrLabel10
      //
      xrLabel10.BorderDashStyle = BorderDashStyle.Dash;
      xrLabel10.Borders = BorderSide.Top;
      xrLabel10.DataBindings.AddRange(new[] {new XRBinding("Text", null, "Valor")});
      xrLabel10.Dpi = 254F;
      xrLabel10.Font = new Font("Segoe UI", 11F);
      xrLabel10.LocationFloat = new PointFloat(832.6461F, 0F);
      xrLabel10.Name = "xrLabel10";
      xrLabel10.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
      xrLabel10.SizeF = new SizeF(845.3122F, 58.42F);
      xrLabel10.StylePriority.UseBorderDashStyle = false;
      xrLabel10.StylePriority.UseBorders = false;
      xrLabel10.StylePriority.UseFont = false;
      xrLabel10.StylePriority.UseTextAlignment = false;
      xrSummary3.FormatString = "{0:c2}";
      xrSummary3.Running = SummaryRunning.Group;
      xrLabel10.Summary = xrSummary3;
      xrLabel10.TextAlignment = TextAlignment.BottomRight;
      //
      // TotalizacaoPorEcf
      //
      Bands.AddRange(new Band[] {Detail, TopMargin, BottomMargin, GroupHeader1, ReportFooter, CabecalhoListaPrincipal, CabecalhoListaItens, RodapeItens});
      ComponentStorage.AddRange(new IComponent[] {objectDataSource1});
      DataSource = objectDataSource1;
      Dpi = 254F;
      Font = new Font("Segoe UI", 10F);
      Margins = new System.Drawing.Printing.Margins(0, 0, 0, 5);
      PageHeight = 2970;
      PageWidth = 2100;
      PaperKind = System.Drawing.Printing.PaperKind.A4;
      ReportUnit = ReportUnit.TenthsOfAMillimeter;
      StyleSheet.AddRange(new[] {Title, FieldCaption, PageInfo, DataField});
      Version = "15.2";
      ((ISupportInitialize)objectDataSource1).EndInit();
      ((ISupportInitialize)this).EndInit();
    }
  }
}
