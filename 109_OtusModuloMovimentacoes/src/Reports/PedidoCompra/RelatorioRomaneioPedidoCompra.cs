/*
 * Builds a printable report for one MovimentacaoDto: a header with the document number, dates,
 * status and supplier, one row per entry in Itens, and a footer with totals and observations.
 * Processar gives the report a one-record data source and renders it. While rendering, the
 * BeforePrint handler rewrites the CPF/CNPJ values inside the DTO and chooses between the logo and
 * the rich-text issuer block. Two calculated fields fill in text: the address falls back from the
 * delivery address to the main address, and each item's description gets its typed note appended.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.Interfaces;
using DevExpress.XtraReports.UI;
using DevExpress.XtraPrinting;
using Otus.Infraestrutura.Models;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;

namespace Otus.Modulo.Movimentacoes.Reports.PedidoCompra {
  public class RelatorioRomaneioPedidoCompra : RelatorioMovimentacao {

    /// <summary>
    /// Held for the whole report life and changed in place by FormatarCpfCnpj, so the caller's
    /// object sees the formatted values.
    /// </summary>
    private readonly MovimentacaoDto _movimentacaoDto;

    private System.ComponentModel.IContainer components;
    private DetailBand Detail;
    private TopMarginBand TopMargin;
    private BottomMarginBand BottomMargin;
    private PageHeaderBand PageHeader;
    private XRLabel xrLabel39;
    private XRLabel xrLabel49;
    private XRLabel xrLabel48;
    private XRLabel xrLabel47;
    private XRLabel xrLabel46;
    private XRLabel xrLabel45;
    private XRLabel xrLabel44;
    private XRLabel xrLabel1;
    private XRLabel xrLabel9;
    private XRLabel xrLabel11;
    private XRLabel xrLabel10;
    private XRLabel xrLabel16;
    private XRLabel xrLabel15;
    private XRLabel xrLabel26;
    private XRLabel xrLabel25;
    private XRLabel xrLabel24;
    private XRLabel xrLabel21;
    private XRLabel xrLabel12;
    private System.Windows.Forms.BindingSource bindingSource1;
    private DetailReportBand DetailReport;
    private DetailBand Detail1;
    private XRLabel xrLabel34;
    private XRLabel xrLabel33;
    private XRLabel xrLabel32;
    private XRLabel xrLabel31;
    private ReportFooterBand ReportFooter;
    private XRLabel xrLabel62;
    private XRLabel xrLabel61;
    private XRRichText dadosEmitente;
    private XRPictureBox logotipoEmitente;
    private XRLabel xrLabel54;
    private XRCrossBandLine xrCrossBandLine1;
    private XRCrossBandLine xrCrossBandLine2;
    private CalculatedField EndereçoPrincipalOuEntrega;
    private XRLabel xrLabel23;
    private XRLabel xrLabel75;
    private XRLabel xrLabel77;
    private XRLabel xrLabel78;
    private XRLabel xrLabel80;
    private CalculatedField toDescricao;
    private XRCrossBandLine xrCrossBandLine3;
    private XRLine xrLine2;
    private XRLabel lblMensagemRodape;

    public RelatorioRomaneioPedidoCompra(MovimentacaoDto movimentacaoDto) {
      _movimentacaoDto = movimentacaoDto;

      InitializeComponent();
    }

    public override string Descricao => "Romaneio";

    public override bool ExibirNoModuloRelatorios => false;

    public override XtraReport Processar() {
      lblMensagemRodape.Text = "Emitido por Sistemas Exemplo S.A.®  www.sistemasexemplo.example";
      // Replaces the bindingSource1 data source set in InitializeComponent, so the report prints
      // exactly one record.
      DataSource = new List<MovimentacaoDto> { _movimentacaoDto };
      ShowPrintMarginsWarning = false;

      // Builds the pages now, which raises BeforePrint, so the formatting and logo choice happen
      // inside this call.
      CreateDocument();

      return this;
    }

    private void RelatorioPedidoCompra_BeforePrint(object sender, PrintEventArgs e) {
      FormatarCpfCnpj();
      ExibirLogotipo();
    }

    private void ExibirLogotipo() {
      if (!DadosSistema.EmpresaLogada.Imagem.IsNull()) {
        logotipoEmitente.Image = DadosSistema.EmpresaLogada.Imagem.Decompress().ToImage();
      }

      // The logo and the issuer text sit at the same position and size (930×260), so only one of
      // them is shown.
      dadosEmitente.Visible = logotipoEmitente.Image.IsNull();
      logotipoEmitente.Visible = !logotipoEmitente.Image.IsNull();
    }

    private void FormatarCpfCnpj() {
      // Pessoa is reached through MovimentacaoBaseDto. The header binding Pessoa.CpfCnpj then
      // shows the formatted value.
      _movimentacaoDto.Empresa.CpfCnpj = Formatar(_movimentacaoDto.Empresa.CpfCnpj);
      ((MovimentacaoBaseDto)_movimentacaoDto).Pessoa.CpfCnpj = Formatar(((MovimentacaoBaseDto)_movimentacaoDto).Pessoa.CpfCnpj);
    }

    protected override void Dispose(bool disposing) {
      if (disposing && components != null) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Positions are in tenths of a millimetre. The content width of 1898 is the A4 width of 2100
    /// minus the left and right margins of 102 and 100.
    /// </summary>
    private void InitializeComponent() {
      components = new System.ComponentModel.Container();
      var resources = new ComponentResourceManager(typeof(RelatorioRomaneioPedidoCompra));
      var summaryNumero = new XRSummary();
      var summaryQuantidadeItens = new XRSummary();
      var summarySomaQuantidades = new XRSummary();
      Detail = new DetailBand();
      TopMargin = new TopMarginBand();
      BottomMargin = new BottomMarginBand();
      PageHeader = new PageHeaderBand();
      xrLabel23 = new XRLabel();
      xrLabel1 = new XRLabel();
      xrLabel54 = new XRLabel();
      xrLabel39 = new XRLabel();
      xrLabel49 = new XRLabel();
      xrLabel48 = new XRLabel();
      xrLabel47 = new XRLabel();
      xrLabel46 = new XRLabel();
      xrLabel45 = new XRLabel();
      xrLabel44 = new XRLabel();
      xrLabel9 = new XRLabel();
      xrLabel11 = new XRLabel();
      xrLabel10 = new XRLabel();
      xrLabel16 = new XRLabel();
      xrLabel15 = new XRLabel();
      xrLabel26 = new XRLabel();
      xrLabel25 = new XRLabel();
      xrLabel24 = new XRLabel();
      xrLabel21 = new XRLabel();
      xrLabel12 = new XRLabel();
      dadosEmitente = new XRRichText();
      logotipoEmitente = new XRPictureBox();
      bindingSource1 = new System.Windows.Forms.BindingSource(components);
      DetailReport = new DetailReportBand();
      Detail1 = new DetailBand();
      xrLine2 = new XRLine();
      xrLabel34 = new XRLabel();
      xrLabel33 = new XRLabel();
      xrLabel32 = new XRLabel();
      xrLabel31 = new XRLabel();
      xrLabel75 = new XRLabel();
      ReportFooter = new ReportFooterBand();
      lblMensagemRodape = new XRLabel();
      xrLabel77 = new XRLabel();
      xrLabel78 = new XRLabel();
      xrLabel80 = new XRLabel();
      xrLabel62 = new XRLabel();
      xrLabel61 = new XRLabel();
      xrCrossBandLine1 = new XRCrossBandLine();
      xrCrossBandLine2 = new XRCrossBandLine();
      EndereçoPrincipalOuEntrega = new CalculatedField();
      toDescricao = new CalculatedField();
      xrCrossBandLine3 = new XRCrossBandLine();
      ((ISupportInitialize)dadosEmitente).BeginInit();
      ((ISupportInitialize)bindingSource1).BeginInit();
      ((ISupportInitialize)this).BeginInit();
      //
      // Detail
      //
      Detail.Dpi = 254F;
      Detail.Expanded = false;
      Detail.HeightF = 5F;
      Detail.Name = "Detail";
      Detail.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
      Detail.TextAlignment = TextAlignment.TopLeft;
      //
      // TopMargin
      //
      TopMargin.Dpi = 254F;
      TopMargin.HeightF = 101F;
      TopMargin.Name = "TopMargin";
      TopMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
      TopMargin.TextAlignment = TextAlignment.TopLeft;
      //
      // BottomMargin
      //
      BottomMargin.Dpi = 254F;
      BottomMargin.HeightF = 101F;
      BottomMargin.Name = "BottomMargin";
      BottomMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
      BottomMargin.TextAlignment = TextAlignment.TopLeft;
      //
      // PageHeader
      //
      PageHeader.Controls.AddRange(new XRControl[] {
        xrLabel23,
        xrLabel1,
        xrLabel54,
        xrLabel39,
        xrLabel49,
        xrLabel48,
        xrLabel47,
        xrLabel46,
        xrLabel45,
        xrLabel44,
        xrLabel9,
        xrLabel11,
        xrLabel10,
        xrLabel16,
        xrLabel15,
        xrLabel26,
        xrLabel25,
        xrLabel24,
        xrLabel21,
        xrLabel12,
        dadosEmitente,
        logotipoEmitente});
      PageHeader.Dpi = 254F;
      PageHeader.HeightF = 511.7497F;
      PageHeader.Name = "PageHeader";
      //
      // xrLabel23
      //
      xrLabel23.BackColor = Color.LightGray;
      xrLabel23.Borders = BorderSide.Bottom;
      xrLabel23.Dpi = 254F;
      xrLabel23.Font = new Font("Segoe UI", 8F, FontStyle.Bold);
      xrLabel23.LocationFloat = new DevExpress.Utils.PointFloat(0.002325441F, 461.7498F);
      xrLabel23.Name = "xrLabel23";
      xrLabel23.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
      xrLabel23.SizeF = new SizeF(88.21189F, 49.99994F);
      xrLabel23.StylePriority.UseBackColor = false;
      xrLabel23.StylePriority.UseBorders = false;
      xrLabel23.StylePriority.UseFont = false;
      xrLabel23.StylePriority.UseTextAlignment = false;
      xrLabel23.Text = "Item";
      xrLabel23.TextAlignment = TextAlignment.MiddleCenter;
      //
      // xrLabel1
      //
      xrLabel1.Borders = BorderSide.Left;
      xrLabel1.Dpi = 254F;
      xrLabel1.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
      xrLabel1.LocationFloat = new DevExpress.Utils.PointFloat(930F, 258.7498F);
      xrLabel1.Name = "xrLabel1";
      xrLabel1.Padding = new PaddingInfo(21, 0, 0, 0, 254F);
      xrLabel1.SizeF = new SizeF(182.0065F, 83F);
      xrLabel1.StylePriority.UseBorders = false;
      xrLabel1.StylePriority.UseFont = false;
      xrLabel1.StylePriority.UsePadding = false;
      xrLabel1.StylePriority.UseTextAlignment = false;
      xrLabel1.Text = "Situação:";
      xrLabel1.TextAlignment = TextAlignment.MiddleLeft;
      //
      // xrLabel54
      //
      xrLabel54.BackColor = Color.LightGray;
      xrLabel54.Borders = BorderSide.Left | BorderSide.Bottom;
      xrLabel54.Dpi = 254F;
      xrLabel54.Font = new Font("Segoe UI", 8F, FontStyle.Bold);
      xrLabel54.LocationFloat = new DevExpress.Utils.PointFloat(88.21421F, 461.7495F);
      xrLabel54.Name = "xrLabel54";
      xrLabel54.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
      xrLabel54.SizeF = new SizeF(268.6451F, 50F);
      xrLabel54.StylePriority.UseBackColor = false;
      xrLabel54.StylePriority.UseBorders = false;
      xrLabel54.StylePriority.UseFont = false;
      xrLabel54.StylePriority.UseTextAlignment = false;
      xrLabel54.Text = "Código";
      xrLabel54.TextAlignment = TextAlignment.MiddleCenter;
      //
      // xrLabel39
      //
      xrLabel39.Borders = BorderSide.Top | BorderSide.Right | BorderSide.Bottom;
      xrLabel39.Dpi = 254F;
      xrLabel39.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
      xrLabel39.LocationFloat = new DevExpress.Utils.PointFloat(0.002321402F, 0F);
      xrLabel39.Multiline = true;
      xrLabel39.Name = "xrLabel39";
      xrLabel39.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
      xrLabel39.SizeF = new SizeF(1897.998F, 81.75F);
      xrLabel39.StylePriority.UseBorders = false;
      xrLabel39.StylePriority.UseFont = false;
      xrLabel39.StylePriority.UseTextAlignment = false;
      xrLabel39.Text = "ROMANEIO";
      xrLabel39.TextAlignment = TextAlignment.MiddleCenter;
      //
      // xrLabel49
      //
      xrLabel49.Borders = BorderSide.Right | BorderSide.Bottom;
      xrLabel49.DataBindings.AddRange(new XRBinding[] {
        new XRBinding("Text", null, "DataHoraPrevisao", "{0:dd/MM/yyyy}")});
      xrLabel49.Dpi = 254F;
      xrLabel49.Font = new Font("Segoe UI Semibold", 10F);
      xrLabel49.LocationFloat = new DevExpress.Utils.PointFloat(1566.719F, 176.75F);
      xrLabel49.Name = "xrLabel49";
      xrLabel49.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
      xrLabel49.SizeF = new SizeF(331.2814F, 83F);
      xrLabel49.StylePriority.UseBorders = false;
      xrLabel49.StylePriority.UseFont = false;
      xrLabel49.StylePriority.UseTextAlignment = false;
      xrLabel49.TextAlignment = TextAlignment.MiddleLeft;
      //
      // xrLabel48
      //
      xrLabel48.Borders = BorderSide.Bottom;
      xrLabel48.Dpi = 254F;
      xrLabel48.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
      xrLabel48.LocationFloat = new DevExpress.Utils.PointFloat(1398.825F, 176.75F);
      xrLabel48.Name = "xrLabel48";
      xrLabel48.Padding = new PaddingInfo(21, 0, 0, 0, 254F);
      xrLabel48.SizeF = new SizeF(168.4346F, 83F);
      xrLabel48.StylePriority.UseBorders = false;
      xrLabel48.StylePriority.UseFont = false;
      xrLabel48.StylePriority.UsePadding = false;
      xrLabel48.StylePriority.UseTextAlignment = false;
      xrLabel48.Text = "Previsão:";
      xrLabel48.TextAlignment = TextAlignment.MiddleLeft;
      //
      // xrLabel47
      //
      xrLabel47.Borders = BorderSide.Right | BorderSide.Bottom;
      xrLabel47.DataBindings.AddRange(new XRBinding[] {
        new XRBinding("Text", null, "DataHoraEmissao", "{0:dd/MM/yyyy}")});
      xrLabel47.Dpi = 254F;
      xrLabel47.Font = new Font("Segoe UI Semibold", 10F);
      xrLabel47.LocationFloat = new DevExpress.Utils.PointFloat(1060.744F, 176.75F);
      xrLabel47.Name = "xrLabel47";
      xrLabel47.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
      xrLabel47.SizeF = new SizeF(338.0812F, 83F);
      xrLabel47.StylePriority.UseBorders = false;
      xrLabel47.StylePriority.UseFont = false;
      xrLabel47.StylePriority.UseTextAlignment = false;
      xrLabel47.TextAlignment = TextAlignment.MiddleLeft;
      //
      // xrLabel46
      //
      xrLabel46.Borders = BorderSide.Left | BorderSide.Bottom;
      xrLabel46.Dpi = 254F;
      xrLabel46.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
      xrLabel46.LocationFloat = new DevExpress.Utils.PointFloat(930F, 176.75F);
      xrLabel46.Name = "xrLabel46";
      xrLabel46.Padding = new PaddingInfo(21, 0, 0, 0, 254F);
      xrLabel46.SizeF = new SizeF(130.7437F, 83F);
      xrLabel46.StylePriority.UseBorders = false;
      xrLabel46.StylePriority.UseFont = false;
      xrLabel46.StylePriority.UsePadding = false;
      xrLabel46.StylePriority.UseTextAlignment = false;
      xrLabel46.Text = "Data:";
      xrLabel46.TextAlignment = TextAlignment.MiddleLeft;
      //
      // xrLabel45
      //
      xrLabel45.Borders = BorderSide.Right | BorderSide.Bottom;
      xrLabel45.DataBindings.AddRange(new XRBinding[] {
        new XRBinding("Text", null, "Numero", "{0:0000000000000}")});
      xrLabel45.Dpi = 254F;
      xrLabel45.Font = new Font("Segoe UI Semibold", 10F);
      xrLabel45.LocationFloat = new DevExpress.Utils.PointFloat(1263.113F, 81.75F);
      xrLabel45.Name = "xrLabel45";
      xrLabel45.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
      xrLabel45.SizeF = new SizeF(634.8877F, 95.00002F);
      xrLabel45.StylePriority.UseBorders = false;
      xrLabel45.StylePriority.UseFont = false;
      xrLabel45.StylePriority.UseTextAlignment = false;
      xrLabel45.Text = "xrLabel21";
      xrLabel45.TextAlignment = TextAlignment.MiddleLeft;
      //
      // xrLabel44
      //
      xrLabel44.Borders = BorderSide.Left | BorderSide.Bottom;
      xrLabel44.Dpi = 254F;
      xrLabel44.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
      xrLabel44.LocationFloat = new DevExpress.Utils.PointFloat(930F, 81.74996F);
      xrLabel44.Name = "xrLabel44";
      xrLabel44.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
      xrLabel44.SizeF = new SizeF(332.2347F, 95.00004F);
      xrLabel44.StylePriority.UseBorders = false;
      xrLabel44.StylePriority.UseFont = false;
      xrLabel44.StylePriority.UseTextAlignment = false;
      xrLabel44.Text = "Nº do documento:";
      xrLabel44.TextAlignment = TextAlignment.MiddleCenter;
      //
      // xrLabel9
      //
      xrLabel9.Borders = BorderSide.Right;
      xrLabel9.DataBindings.AddRange(new XRBinding[] {
        new XRBinding("Text", null, "Situacao.Descricao")});
      xrLabel9.Dpi = 254F;
      xrLabel9.Font = new Font("Segoe UI Semibold", 10F);
      xrLabel9.LocationFloat = new DevExpress.Utils.PointFloat(1112.007F, 258.7498F);
      xrLabel9.Name = "xrLabel9";
      xrLabel9.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
      xrLabel9.SizeF = new SizeF(785.9941F, 83.00002F);
      xrLabel9.StylePriority.UseBorders = false;
      xrLabel9.StylePriority.UseFont = false;
      xrLabel9.StylePriority.UseTextAlignment = false;
      xrLabel9.TextAlignment = TextAlignment.MiddleLeft;
      //
      // xrLabel11
      //
      xrLabel11.Borders = BorderSide.Top | BorderSide.Right | BorderSide.Bottom;
      xrLabel11.DataBindings.AddRange(new XRBinding[] {
        new XRBinding("Text", null, "Pessoa.CpfCnpj")});
      xrLabel11.Dpi = 254F;
      xrLabel11.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
      xrLabel11.LocationFloat = new DevExpress.Utils.PointFloat(1427.945F, 341.7498F);
      xrLabel11.Name = "xrLabel11";
      xrLabel11.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
      xrLabel11.SizeF = new SizeF(470.0554F, 60F);
      xrLabel11.StylePriority.UseBorders = false;
      xrLabel11.StylePriority.UseFont = false;
      xrLabel11.StylePriority.UseTextAlignment = false;
      xrLabel11.TextAlignment = TextAlignment.MiddleLeft;
      //
      // xrLabel10
      //
      xrLabel10.Borders = BorderSide.Top | BorderSide.Bottom;
      xrLabel10.Dpi = 254F;
      xrLabel10.Font = new Font("Segoe UI", 9F);
      xrLabel10.LocationFloat = new DevExpress.Utils.PointFloat(1252.033F, 341.7499F);
      xrLabel10.Name = "xrLabel10";
      xrLabel10.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
      xrLabel10.SizeF = new SizeF(175.9122F, 60F);
      xrLabel10.StylePriority.UseBorders = false;
      xrLabel10.StylePriority.UseFont = false;
      xrLabel10.StylePriority.UseTextAlignment = false;
      xrLabel10.Text = "CNPJ:";
      xrLabel10.TextAlignment = TextAlignment.MiddleCenter;
      //
      // xrLabel16
      //
      xrLabel16.Borders = BorderSide.Top | BorderSide.Right | BorderSide.Bottom;
      xrLabel16.DataBindings.AddRange(new XRBinding[] {
        new XRBinding("Text", null, "Pessoa.Nome")});
      xrLabel16.Dpi = 254F;
      xrLabel16.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
      xrLabel16.LocationFloat = new DevExpress.Utils.PointFloat(203.8625F, 341.7499F);
      xrLabel16.Name = "xrLabel16";
      xrLabel16.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
      xrLabel16.SizeF = new SizeF(1048.17F, 60F);
      xrLabel16.StylePriority.UseBorders = false;
      xrLabel16.StylePriority.UseFont = false;
      xrLabel16.StylePriority.UseTextAlignment = false;
      xrLabel16.TextAlignment = TextAlignment.MiddleLeft;
      xrLabel16.WordWrap = false;
      //
      // xrLabel15
      //
      xrLabel15.Borders = BorderSide.Top | BorderSide.Bottom;
      xrLabel15.Dpi = 254F;
      xrLabel15.Font = new Font("Segoe UI", 9F);
      xrLabel15.LocationFloat = new DevExpress.Utils.PointFloat(0F, 341.7498F);
      xrLabel15.Name = "xrLabel15";
      xrLabel15.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
      xrLabel15.SizeF = new SizeF(203.8625F, 60F);
      xrLabel15.StylePriority.UseBorders = false;
      xrLabel15.StylePriority.UseFont = false;
      xrLabel15.StylePriority.UseTextAlignment = false;
      xrLabel15.Text = "Fornecedor:";
      xrLabel15.TextAlignment = TextAlignment.MiddleCenter;
      //
      // xrLabel26
      //
      xrLabel26.BackColor = Color.LightGray;
      xrLabel26.Borders = BorderSide.Left | BorderSide.Bottom;
      xrLabel26.Dpi = 254F;
      xrLabel26.Font = new Font("Segoe UI", 8F, FontStyle.Bold);
      xrLabel26.LocationFloat = new DevExpress.Utils.PointFloat(1574.801F, 461.7495F);
      xrLabel26.Name = "xrLabel26";
      xrLabel26.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
      xrLabel26.SizeF = new SizeF(128.0603F, 50F);
      xrLabel26.StylePriority.UseBackColor = false;
      xrLabel26.StylePriority.UseBorders = false;
      xrLabel26.StylePriority.UseFont = false;
      xrLabel26.StylePriority.UseTextAlignment = false;
      xrLabel26.Text = "Und.";
      xrLabel26.TextAlignment = TextAlignment.MiddleCenter;
      //
      // xrLabel25
      //
      xrLabel25.BackColor = Color.LightGray;
      xrLabel25.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
      xrLabel25.Dpi = 254F;
      xrLabel25.Font = new Font("Segoe UI", 8F, FontStyle.Bold);
      xrLabel25.LocationFloat = new DevExpress.Utils.PointFloat(1702.861F, 461.7495F);
      xrLabel25.Name = "xrLabel25";
      xrLabel25.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
      xrLabel25.SizeF = new SizeF(195.1398F, 50F);
      xrLabel25.StylePriority.UseBackColor = false;
      xrLabel25.StylePriority.UseBorders = false;
      xrLabel25.StylePriority.UseFont = false;
      xrLabel25.StylePriority.UseTextAlignment = false;
      xrLabel25.Text = "Qtd.";
      xrLabel25.TextAlignment = TextAlignment.MiddleCenter;
      //
      // xrLabel24
      //
      xrLabel24.BackColor = Color.LightGray;
      xrLabel24.Borders = BorderSide.Left | BorderSide.Bottom;
      xrLabel24.Dpi = 254F;
      xrLabel24.Font = new Font("Segoe UI", 8F, FontStyle.Bold);
      xrLabel24.LocationFloat = new DevExpress.Utils.PointFloat(356.8593F, 461.7498F);
      xrLabel24.Name = "xrLabel24";
      xrLabel24.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
      xrLabel24.SizeF = new SizeF(1217.942F, 49.99985F);
      xrLabel24.StylePriority.UseBackColor = false;
      xrLabel24.StylePriority.UseBorders = false;
      xrLabel24.StylePriority.UseFont = false;
      xrLabel24.StylePriority.UseTextAlignment = false;
      xrLabel24.Text = "Descrição";
      xrLabel24.TextAlignment = TextAlignment.MiddleLeft;
      //
      // xrLabel21
      //
      xrLabel21.Borders = BorderSide.Right | BorderSide.Bottom;
      xrLabel21.DataBindings.AddRange(new XRBinding[] {
        new XRBinding("Text", null, "EndereçoPrincipalOuEntrega")});
      xrLabel21.Dpi = 254F;
      xrLabel21.Font = new Font("Segoe UI", 10F);
      xrLabel21.LocationFloat = new DevExpress.Utils.PointFloat(203.8625F, 401.7498F);
      xrLabel21.Name = "xrLabel21";
      xrLabel21.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
      xrLabel21.SizeF = new SizeF(1694.138F, 59.99997F);
      xrLabel21.StylePriority.UseBorders = false;
      xrLabel21.StylePriority.UseFont = false;
      xrLabel21.StylePriority.UseTextAlignment = false;
      xrLabel21.TextAlignment = TextAlignment.MiddleLeft;
      //
      // xrLabel12
      //
      xrLabel12.Borders = BorderSide.Bottom;
      xrLabel12.Dpi = 254F;
      xrLabel12.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
      xrLabel12.LocationFloat = new DevExpress.Utils.PointFloat(0.002329167F, 401.7498F);
      xrLabel12.Name = "xrLabel12";
      xrLabel12.Padding = new PaddingInfo(21, 0, 0, 0, 254F);
      xrLabel12.SizeF = new SizeF(203.8602F, 60F);
      xrLabel12.StylePriority.UseBorders = false;
      xrLabel12.StylePriority.UseFont = false;
      xrLabel12.StylePriority.UsePadding = false;
      xrLabel12.StylePriority.UseTextAlignment = false;
      xrLabel12.Text = "Endereço:";
      xrLabel12.TextAlignment = TextAlignment.MiddleLeft;
      //
      // dadosEmitente
      //
      dadosEmitente.Borders = BorderSide.None;
      dadosEmitente.Dpi = 254F;
      dadosEmitente.Font = new Font("Segoe UI Semibold", 10F);
      dadosEmitente.LocationFloat = new DevExpress.Utils.PointFloat(0F, 81.75F);
      dadosEmitente.Name = "dadosEmitente";
      dadosEmitente.Padding = new PaddingInfo(20, 20, 20, 20, 254F);
      dadosEmitente.SerializableRtfString = resources.GetString("dadosEmitente.SerializableRtfString");
      dadosEmitente.SizeF = new SizeF(930F, 260F);
      dadosEmitente.StylePriority.UseBorders = false;
      dadosEmitente.StylePriority.UseFont = false;
      dadosEmitente.StylePriority.UsePadding = false;
      //
      // logotipoEmitente
      //
      logotipoEmitente.Borders = BorderSide.None;
      logotipoEmitente.Dpi = 254F;
      logotipoEmitente.LocationFloat = new DevExpress.Utils.PointFloat(0F, 81.75002F);
      logotipoEmitente.Name = "logotipoEmitente";
      logotipoEmitente.SizeF = new SizeF(930F, 260F);
      logotipoEmitente.Sizing = ImageSizeMode.StretchImage;
      logotipoEmitente.StylePriority.UseBorders = false;
      //
      // bindingSource1
      //
      bindingSource1.DataSource = typeof(MovimentacaoDto);
      //
      // DetailReport
      //
      DetailReport.Bands.AddRange(new Band[] {
        Detail1});
      DetailReport.DataMember = "Itens";
      DetailReport.DataSource = bindingSource1;
      DetailReport.Dpi = 254F;
      DetailReport.Level = 0;
      DetailReport.Name = "DetailReport";
      //
      // Detail1
      //
      Detail1.Controls.AddRange(new XRControl[] {
        xrLine2,
        xrLabel34,
        xrLabel33,
        xrLabel32,
        xrLabel31,
        xrLabel75});
      Detail1.Dpi = 254F;
      Detail1.HeightF = 48F;
      Detail1.Name = "Detail1";
      //
      // xrLine2
      //
      xrLine2.BorderDashStyle = BorderDashStyle.Dot;
      xrLine2.Borders = BorderSide.None;
      xrLine2.Dpi = 254F;
      xrLine2.LineStyle = System.Drawing.Drawing2D.DashStyle.Dot;
      xrLine2.LineWidth = 3;
      xrLine2.LocationFloat = new DevExpress.Utils.PointFloat(0F, 43F);
      xrLine2.Name = "xrLine2";
      xrLine2.SizeF = new SizeF(1895.791F, 5F);
      xrLine2.StylePriority.UseBorderDashStyle = false;
      xrLine2.StylePriority.UseBorders = false;
      //
      // xrLabel34
      //
      xrLabel34.Borders = BorderSide.None;
      xrLabel34.DataBindings.AddRange(new XRBinding[] {
        new XRBinding("Text", null, "Itens.UnidadeMedida.Sigla")});
      xrLabel34.Dpi = 254F;
      xrLabel34.Font = new Font("Segoe UI", 9F);
      xrLabel34.LocationFloat = new DevExpress.Utils.PointFloat(1574.801F, 0F);
      xrLabel34.Name = "xrLabel34";
      xrLabel34.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
      xrLabel34.SizeF = new SizeF(128.0603F, 43F);
      xrLabel34.StylePriority.UseBorders = false;
      xrLabel34.StylePriority.UseFont = false;
      xrLabel34.StylePriority.UseTextAlignment = false;
      xrLabel34.TextAlignment = TextAlignment.TopCenter;
      //
      // xrLabel33
      //
      xrLabel33.Borders = BorderSide.None;
      xrLabel33.DataBindings.AddRange(new XRBinding[] {
        new XRBinding("Text", null, "Itens.Quantidade", "{0:#0.00#}")});
      xrLabel33.Dpi = 254F;
      xrLabel33.Font = new Font("Segoe UI", 9F);
      xrLabel33.LocationFloat = new DevExpress.Utils.PointFloat(1702.321F, 0F);
      xrLabel33.Name = "xrLabel33";
      xrLabel33.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
      xrLabel33.SizeF = new SizeF(195.1399F, 43F);
      xrLabel33.StylePriority.UseBorders = false;
      xrLabel33.StylePriority.UseFont = false;
      xrLabel33.StylePriority.UseTextAlignment = false;
      xrLabel33.Text = "xrLabel33";
      xrLabel33.TextAlignment = TextAlignment.TopCenter;
      //
      // xrLabel32
      //
      xrLabel32.Borders = BorderSide.None;
      xrLabel32.DataBindings.AddRange(new XRBinding[] {
        new XRBinding("Text", null, "Itens.toDescricao")});
      xrLabel32.Dpi = 254F;
      xrLabel32.Font = new Font("Segoe UI", 9F);
      xrLabel32.LocationFloat = new DevExpress.Utils.PointFloat(356.8593F, 0F);
      xrLabel32.Name = "xrLabel32";
      xrLabel32.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
      xrLabel32.SizeF = new SizeF(1217.942F, 43F);
      xrLabel32.StylePriority.UseBorders = false;
      xrLabel32.StylePriority.UseFont = false;
      xrLabel32.StylePriority.UseTextAlignment = false;
      xrLabel32.TextAlignment = TextAlignment.MiddleLeft;
      //
      // xrLabel31
      //
      xrLabel31.Borders = BorderSide.None;
      xrLabel31.DataBindings.AddRange(new XRBinding[] {
        new XRBinding("Text", null, "Itens.ProdutoServico.CodigoInterno")});
      xrLabel31.Dpi = 254F;
      xrLabel31.Font = new Font("Segoe UI", 9F);
      xrLabel31.LocationFloat = new DevExpress.Utils.PointFloat(88.21421F, 0F);
      xrLabel31.Name = "xrLabel31";
      xrLabel31.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
      xrLabel31.SizeF = new SizeF(268.6451F, 43F);
      xrLabel31.StylePriority.UseBorders = false;
      xrLabel31.StylePriority.UseFont = false;
      xrLabel31.StylePriority.UseTextAlignment = false;
      xrLabel31.TextAlignment = TextAlignment.TopCenter;
      //
      // xrLabel75
      //
      xrLabel75.Borders = BorderSide.None;
      xrLabel75.DataBindings.AddRange(new XRBinding[] {
        new XRBinding("Text", null, "Itens.Numero")});
      xrLabel75.Dpi = 254F;
      xrLabel75.Font = new Font("Segoe UI", 9F);
      xrLabel75.LocationFloat = new DevExpress.Utils.PointFloat(0.002326714F, 0F);
      xrLabel75.Name = "xrLabel75";
      xrLabel75.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
      xrLabel75.SizeF = new SizeF(88.21188F, 43F);
      xrLabel75.StylePriority.UseBorders = false;
      xrLabel75.StylePriority.UseFont = false;
      xrLabel75.StylePriority.UseTextAlignment = false;
      summaryNumero.Func = SummaryFunc.RunningSum;
      xrLabel75.Summary = summaryNumero;
      xrLabel75.TextAlignment = TextAlignment.TopCenter;
      //
      // ReportFooter
      //
      ReportFooter.Controls.AddRange(new XRControl[] {
        lblMensagemRodape,
        xrLabel77,
        xrLabel78,
        xrLabel80,
        xrLabel62,
        xrLabel61});
      ReportFooter.Dpi = 254F;
      ReportFooter.HeightF = 256.6576F;
      ReportFooter.Name = "ReportFooter";
      //
      // lblMensagemRodape
      //
      lblMensagemRodape.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
      lblMensagemRodape.CanGrow = false;
      lblMensagemRodape.Dpi = 254F;
      lblMensagemRodape.Font = new Font("Segoe UI", 6.75F);
      lblMensagemRodape.LocationFloat = new DevExpress.Utils.PointFloat(0.3380127F, 225.2468F);
      lblMensagemRodape.Multiline = true;
      lblMensagemRodape.Name = "lblMensagemRodape";
      lblMensagemRodape.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
      lblMensagemRodape.SizeF = new SizeF(1897.662F, 31.4108F);
      lblMensagemRodape.StylePriority.UseBorders = false;
      lblMensagemRodape.StylePriority.UseFont = false;
      lblMensagemRodape.StylePriority.UseTextAlignment = false;
      lblMensagemRodape.TextAlignment = TextAlignment.TopCenter;
      //
      // xrLabel77
      //
      xrLabel77.Borders = BorderSide.Left | BorderSide.Top;
      xrLabel77.Dpi = 254F;
      xrLabel77.Font = new Font("Segoe UI", 9F);
      xrLabel77.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
      xrLabel77.Name = "xrLabel77";
      xrLabel77.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
      xrLabel77.SizeF = new SizeF(607.5564F, 50F);
      xrLabel77.StylePriority.UseBorders = false;
      xrLabel77.StylePriority.UseFont = false;
      xrLabel77.StylePriority.UsePadding = false;
      xrLabel77.StylePriority.UseTextAlignment = false;
      xrLabel77.Text = "Quantidade de item(ns) não cancelado(s):";
      xrLabel77.TextAlignment = TextAlignment.MiddleLeft;
      //
      // xrLabel78
      //
      xrLabel78.Borders = BorderSide.Top;
      xrLabel78.DataBindings.AddRange(new XRBinding[] {
        new XRBinding("Text", null, "QuantidadeDeItensNaoCancelados")});
      xrLabel78.Dpi = 254F;
      xrLabel78.Font = new Font("Segoe UI", 9F);
      xrLabel78.LocationFloat = new DevExpress.Utils.PointFloat(607.5564F, 0F);
      xrLabel78.Name = "xrLabel78";
      xrLabel78.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
      xrLabel78.SizeF = new SizeF(1094.225F, 49.99998F);
      xrLabel78.StylePriority.UseBorders = false;
      xrLabel78.StylePriority.UseFont = false;
      xrLabel78.StylePriority.UseTextAlignment = false;
      summaryQuantidadeItens.Func = SummaryFunc.RunningSum;
      xrLabel78.Summary = summaryQuantidadeItens;
      xrLabel78.TextAlignment = TextAlignment.MiddleLeft;
      //
      // xrLabel80
      //
      xrLabel80.Borders = BorderSide.Top | BorderSide.Right;
      xrLabel80.DataBindings.AddRange(new XRBinding[] {
        new XRBinding("Text", null, "SomaDasQuantidadesDosItensNaoCancelados", "{0:#0.00#}")});
      xrLabel80.Dpi = 254F;
      xrLabel80.Font = new Font("Segoe UI Semibold", 9F);
      xrLabel80.LocationFloat = new DevExpress.Utils.PointFloat(1701.781F, 0F);
      xrLabel80.Name = "xrLabel80";
      xrLabel80.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
      xrLabel80.SizeF = new SizeF(196.219F, 50F);
      xrLabel80.StylePriority.UseBorders = false;
      xrLabel80.StylePriority.UseFont = false;
      xrLabel80.StylePriority.UseTextAlignment = false;
      summarySomaQuantidades.Func = SummaryFunc.RunningSum;
      xrLabel80.Summary = summarySomaQuantidades;
      xrLabel80.TextAlignment = TextAlignment.MiddleCenter;
      //
      // xrLabel62
      //
      xrLabel62.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
      xrLabel62.DataBindings.AddRange(new XRBinding[] {
        new XRBinding("Text", null, "Observacao", "{0:#,0.00}")});
      xrLabel62.Dpi = 254F;
      xrLabel62.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
      xrLabel62.LocationFloat = new DevExpress.Utils.PointFloat(0F, 99.99998F);
      xrLabel62.Name = "xrLabel62";
      xrLabel62.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
      xrLabel62.SizeF = new SizeF(1898F, 125.2468F);
      xrLabel62.StylePriority.UseBorders = false;
      xrLabel62.StylePriority.UseFont = false;
      xrLabel62.StylePriority.UseTextAlignment = false;
      xrLabel62.Text = "xrLabel62";
      xrLabel62.TextAlignment = TextAlignment.TopLeft;
      //
      // xrLabel61
      //
      xrLabel61.Borders = BorderSide.Left | BorderSide.Top | BorderSide.Right;
      xrLabel61.Dpi = 254F;
      xrLabel61.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
      xrLabel61.LocationFloat = new DevExpress.Utils.PointFloat(0.001958801F, 49.99997F);
      xrLabel61.Name = "xrLabel61";
      xrLabel61.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
      xrLabel61.SizeF = new SizeF(1897.998F, 50F);
      xrLabel61.StylePriority.UseBorders = false;
      xrLabel61.StylePriority.UseFont = false;
      xrLabel61.StylePriority.UseTextAlignment = false;
      xrLabel61.Text = "Observações:";
      xrLabel61.TextAlignment = TextAlignment.TopLeft;
      //
      // xrCrossBandLine1
      //
      xrCrossBandLine1.Dpi = 254F;
      xrCrossBandLine1.EndBand = ReportFooter;
      xrCrossBandLine1.EndPointFloat = new DevExpress.Utils.PointFloat(0F, 0F);
      xrCrossBandLine1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
      xrCrossBandLine1.Name = "xrCrossBandLine1";
      xrCrossBandLine1.StartBand = Detail;
      xrCrossBandLine1.StartPointFloat = new DevExpress.Utils.PointFloat(0F, 0F);
      xrCrossBandLine1.WidthF = 3F;
      //
      // xrCrossBandLine2
      //
      xrCrossBandLine2.Dpi = 254F;
      xrCrossBandLine2.EndBand = ReportFooter;
      xrCrossBandLine2.EndPointFloat = new DevExpress.Utils.PointFloat(1894.461F, 0F);
      xrCrossBandLine2.LocationFloat = new DevExpress.Utils.PointFloat(1894.461F, 0F);
      xrCrossBandLine2.Name = "xrCrossBandLine2";
      xrCrossBandLine2.StartBand = Detail;
      xrCrossBandLine2.StartPointFloat = new DevExpress.Utils.PointFloat(1894.461F, 0F);
      xrCrossBandLine2.WidthF = 3F;
      //
      // EndereçoPrincipalOuEntrega
      //
      EndereçoPrincipalOuEntrega.Expression = "Iif(IsNullOrEmpty([Pessoa.EnderecoEntregaPrincipal.ToText]), [Pessoa.EnderecoPrincipal.ToText], [Pessoa.EnderecoEntregaPrincipal.ToText])";
      EndereçoPrincipalOuEntrega.Name = "EndereçoPrincipalOuEntrega";
      //
      // toDescricao
      //
      toDescricao.DataMember = "Itens";
      toDescricao.Expression = "Iif(IsNullOrEmpty([ObservacaoDigitada]), [ProdutoServico.Descricao],Concat([ProdutoServico.Descricao], ' Obs.: ', [ObservacaoDigitada]))";
      toDescricao.Name = "toDescricao";
      //
      // xrCrossBandLine3
      //
      xrCrossBandLine3.Dpi = 254F;
      xrCrossBandLine3.EndBand = Detail;
      xrCrossBandLine3.EndPointFloat = new DevExpress.Utils.PointFloat(0F, 0F);
      xrCrossBandLine3.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
      xrCrossBandLine3.Name = "xrCrossBandLine3";
      xrCrossBandLine3.StartBand = PageHeader;
      xrCrossBandLine3.StartPointFloat = new DevExpress.Utils.PointFloat(0F, 0F);
      xrCrossBandLine3.WidthF = 3F;
      //
      // RelatorioRomaneioPedidoCompra
      //
      Bands.AddRange(new Band[] {
        Detail,
        TopMargin,
        BottomMargin,
        PageHeader,
        DetailReport,
        ReportFooter});
      CalculatedFields.AddRange(new CalculatedField[] {
        EndereçoPrincipalOuEntrega,
        toDescricao});
      CrossBandControls.AddRange(new XRCrossBandControl[] {
        xrCrossBandLine3,
        xrCrossBandLine2,
        xrCrossBandLine1});
      DataSource = bindingSource1;
      Dpi = 254F;
      Margins = new System.Drawing.Printing.Margins(102, 100, 101, 101);
      PageHeight = 2970;
      PageWidth = 2100;
      PaperKind = System.Drawing.Printing.PaperKind.A4;
      ReportUnit = ReportUnit.TenthsOfAMillimeter;
      Version = "15.2";
      BeforePrint += new PrintEventHandler(RelatorioPedidoCompra_BeforePrint);
      ((ISupportInitialize)dadosEmitente).EndInit();
      ((ISupportInitialize)bindingSource1).EndInit();
      ((ISupportInitialize)this).EndInit();
    }

  }
}
