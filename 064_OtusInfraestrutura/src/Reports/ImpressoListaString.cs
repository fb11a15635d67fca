/*
 * Defines a DevExpress report that prints a list as one text row per item on a narrow custom page
 * measured in tenths of a millimetre. It is used as a fluent builder: Criar makes a blank
 * instance, ComListaImpresso and ComConfiguracaoImpressoraNaoFiscal store inputs on it, and Build
 * passes them to the private constructor to make a second, configured instance. Processar then
 * renders that instance's document.
 */
using DevExpress.XtraPrinting;
using System.Drawing;
using System.Drawing.Printing;

namespace Otus.Infraestrutura.Reports {
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Drawing;
  using DevExpress.DataAccess.ObjectBinding;
  using DevExpress.XtraReports.UI;
  using MelriRa.Infrastructure.Crosscutting.Config;
  using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
  using MelriRa.Infrastructure.Crosscutting.Report.Models;

  public class ImpressoListaString : XtraReport, IRelatorio {
    private IContainer components;
    private DetailBand Detail;
    private TopMarginBand TopMargin;
    private BottomMarginBand BottomMargin;
    private XRLabel xrLabel1;
    private ObjectDataSource objectDataSource1;

    public ImpressoListaString() {
      this.InitializeComponent();
    }

    /// <summary>
    /// ListaImpresso must be set before Build, because listaImpresso is dereferenced here without a
    /// null check.
    /// </summary>
    private ImpressoListaString(
      ListaImpresso listaImpresso,
      ConfiguracaoImpressoraNaoFiscal configuracaoImpressoraNaoFiscal
      ) {
      this.InitializeComponent();

      // Replaces the design-time ObjectDataSource with the real rows; xrLabel1 binds to each row's
      // Informacao member.
      this.DataSource = listaImpresso.Lista;

      this.ShowPrintMarginsWarning = false;
      this.ShowPrintStatusDialog = false;
      this.RequestParameters = false;

      // Units are tenths of a millimetre, so 50 is 5 mm. A null configuration falls back to 50,
      // not the designer's 55.
      this.Margins.Left = configuracaoImpressoraNaoFiscal?.RetornarMargemEsquerda() ?? 50;
    }

    public int Id { get; set; }

    public string Descricao => @"Impresso customizado";

    public IParametros Parametros { get; set; }

    public bool ExibirNoModuloRelatorios => false;

    public static ImpressoListaString Criar() =>
      new ImpressoListaString();

    public ImpressoListaString ComListaImpresso(ListaImpresso listaImpresso) {
      ListaImpresso = listaImpresso;

      return this;
    }

    public ImpressoListaString ComConfiguracaoImpressoraNaoFiscal(ConfiguracaoImpressoraNaoFiscal configuracaoImpressoraNaoFiscal) {
      ConfiguracaoImpressoraNaoFiscal = configuracaoImpressoraNaoFiscal;

      return this;
    }

    /// <summary>
    /// The builder instance keeps the blank designer layout; only the returned object carries the
    /// data and margin.
    /// </summary>
    public ImpressoListaString Build() =>
       new ImpressoListaString(ListaImpresso, ConfiguracaoImpressoraNaoFiscal);

    public ConfiguracaoImpressoraNaoFiscal ConfiguracaoImpressoraNaoFiscal { get; set; }
    public ListaImpresso ListaImpresso { get; set; }

    public XtraReport Processar() {
      // Builds the pages now, so the returned report is already rendered when the caller gets it.
      CreateDocument();

      return this;
    }

    protected override void Dispose(bool disposing) {
      if (disposing && this.components != null) {
        this.components.Dispose();
      }

      base.Dispose(disposing);
    }

    private void InitializeComponent() {
      this.components = new Container();
      this.Detail = new DetailBand();
      this.xrLabel1 = new XRLabel();
      this.TopMargin = new TopMarginBand();
      this.BottomMargin = new BottomMarginBand();
      this.objectDataSource1 = new ObjectDataSource(this.components);
      ((ISupportInitialize)this.objectDataSource1).BeginInit();
      ((ISupportInitialize)this).BeginInit();

      // Detail
      this.Detail.Controls.AddRange(new XRControl[] { this.xrLabel1 });
      this.Detail.Dpi = 254F;
      this.Detail.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
      this.Detail.HeightF = 32F;
      this.Detail.Name = "Detail";
      this.Detail.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
      this.Detail.StylePriority.UseFont = false;
      this.Detail.TextAlignment = TextAlignment.TopLeft;

      // xrLabel1
      this.xrLabel1.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Informacao") });
      this.xrLabel1.Dpi = 254F;
      this.xrLabel1.Font = new Font("Arial", 8F);
      this.xrLabel1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
      this.xrLabel1.Name = "xrLabel1";
      this.xrLabel1.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
      this.xrLabel1.SizeF = new SizeF(699F, 32F);
      this.xrLabel1.StylePriority.UseFont = false;
      this.xrLabel1.StylePriority.UsePadding = false;
      this.xrLabel1.StylePriority.UseTextAlignment = false;
      this.xrLabel1.TextAlignment = TextAlignment.MiddleLeft;

      // TopMargin
      this.TopMargin.Dpi = 254F;
      this.TopMargin.HeightF = 0F;
      this.TopMargin.Name = "TopMargin";
      this.TopMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
      this.TopMargin.TextAlignment = TextAlignment.TopLeft;

      // BottomMargin
      this.BottomMargin.Dpi = 254F;
      this.BottomMargin.HeightF = 0F;
      this.BottomMargin.Name = "BottomMargin";
      this.BottomMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
      this.BottomMargin.TextAlignment = TextAlignment.TopLeft;

      // objectDataSource1
      this.objectDataSource1.DataSource = typeof(LinhaImpresso);
      this.objectDataSource1.Name = "objectDataSource1";

      // ImpressoListaString
      this.Bands.AddRange(new Band[] { this.Detail, this.TopMargin, this.BottomMargin });
      this.ComponentStorage.AddRange(new IComponent[] { this.objectDataSource1 });
      this.DataSource = this.objectDataSource1;
      this.Dpi = 254F;
      this.Font = new Font("Times New Roman", 6.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
      this.Margins = new Margins(55, 46, 0, 0);
      this.PageHeight = 2794;
      this.PageWidth = 800;
      this.PaperKind = PaperKind.Custom;
      this.ReportUnit = ReportUnit.TenthsOfAMillimeter;
      this.Version = "15.2";

      ((ISupportInitialize)this.objectDataSource1).EndInit();
      ((ISupportInitialize)this).EndInit();
    }
  }
}
