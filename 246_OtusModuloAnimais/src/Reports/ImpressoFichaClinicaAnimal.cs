/*
 * Builds a printable clinical sheet for one animal. The constructor stores the animal and lays out
 * the bands. Processar must then be called: it fills the company header and footer, binds the
 * animal as a one-item list and renders the pages. Owner, custom fields, pet data, vaccinations,
 * weighings and consultations print as detail bands, each bound to the animal or one of its
 * collections. ExibirLogotipo shows either the company logo or its text block in the header, never
 * both.
 */
using System;
using Otus.Infraestrutura.Models;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Cadastros.Animais;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Report.Models;

namespace Otus.Modulo.Animais.Reports
{
	public class ImpressoFichaClinicaAnimal : Relatorio
	{
		/// <summary>
		/// Processar wraps this animal in a one-element list, so the report and its detail bands
		/// walk exactly one record.
		/// </summary>
		private readonly AnimalDto _animal;
		private IContainer components;
		private DetailBand Detail;
		private TopMarginBand TopMargin;
		private BottomMarginBand BottomMargin;
		private GroupHeaderBand GroupHeader1;
		private XRLabel xrLabel39;
		private BindingSource bindingSource1;
		private BindingSource bindingSource2;
		private XRLabel xrLabel14;
		private XRLabel xrLabel13;
		private XRLabel xrLabel12;
		private XRLabel xrLabel11;
		private XRLabel xrLabel10;
		private XRLabel xrLabel9;
		private XRLabel xrLabel6;
		private XRLabel xrLabel5;
		private XRLabel xrLabel4;
		private XRLabel xrLabel3;
		private XRLabel xrLabel2;
		private DetailReportBand DetailReport1;
		private DetailBand Detail2;
		private XRLabel xrLabel22;
		private XRLabel xrLabel21;
		private XRLabel xrLabel20;
		private XRLabel xrLabel19;
		private XRLabel xrLabel18;
		private XRLabel xrLabel17;
		private XRLabel xrLabel16;
		private XRLabel xrLabel1;
		private XRPictureBox logotipoEmitente;
		private XRLabel xrLabel30;
		private XRLabel xrLabel27;
		private XRLabel xrLabel26;
		private XRLabel xrLabel25;
		private XRLabel xrLabel24;
		private XRLabel xrLabel23;
		private XRLabel xrLabel8;
		private XRLabel xrLabel7;
		private XRLabel xrLabel15;
		/// <summary>
		/// Turns Castrado into the text 'Sim' or 'Não'.
		/// </summary>
		private CalculatedField castrado;
		private XRLabel xrLabel29;
		private XRLabel xrLabel28;
		private XRLabel xrLabel32;
		private XRLabel xrLabel31;
		private DetailReportBand DetailReport;
		private DetailBand Detail1;
		private XRLabel xrLabel33;
		private XRLabel xrLabel34;
		private XRLabel xrLabel35;
		private XRLabel xrLabel37;
		private XRLabel xrLabel40;
		private DetailReportBand DetailReport2;
		private DetailBand Detail3;
		private XRLabel xrLabel36;
		private XRLabel xrLabel38;
		private XRLabel xrLabel41;
		private XRLabel xrLabel42;
		private XRLabel xrLabel43;
		private XRLabel xrLabel44;
		private XRLabel xrLabel45;
		private XRCrossBandLine xrCrossBandLine3;
		private PageFooterBand PageFooter;
		private XRCrossBandLine xrCrossBandLine1;
		private XRLabel municipioDataHora;
		private XRLabel xrLabel47;
		private XRLabel xrLabel46;
		private GroupHeaderBand GroupHeader3;
		private GroupHeaderBand GroupHeader2;
		private GroupHeaderBand GroupHeader4;
		private XRLabel xrLabel49;
		/// <summary>
		/// Gives each vaccination row '- Aplicada' or '- Não aplicada', and xrLabel49 prints it.
		/// </summary>
		private CalculatedField vacinaAplicada;
		private DetailReportBand DetailReport3;
		private DetailBand Detail4;
		private DetailReportBand DetailReport4;
		private DetailBand Detail5;
		private DetailReportBand detailCampoPersonalizado;
		private DetailBand Detail6;
		private XRRichText xrRichText24;
		private ReportHeaderBand ReportHeader;
		private XRLabel xrLabel48;
		private XRLabel cnpjCpfEmitente;
		private XRLabel telefone;
		private XRLabel razaoSocial;
		private XRLabel fantasia;

		public ImpressoFichaClinicaAnimal(AnimalDto animal)
		{
            _animal = animal;
			InitializeComponent();
		}

		public override string Descricao { get { return "Ficha clínica"; } }

		/// <summary>
		/// Keeps the sheet out of the reports module listing, since it needs an animal passed to
		/// the constructor.
		/// </summary>
		public override bool ExibirNoModuloRelatorios { get { return false; } }

		public override XtraReport Processar()
		{
			// The logged-in company supplies the header and footer, so its Municipio and Uf must
			// be set.
			var empresaLogada = DadosSistema.EmpresaLogada;

			// For example, IsCpf true makes the header line read "Cpf: " followed by the formatted
			// number.
			var nomeTipo = empresaLogada.IsCpf ? "Cpf:" : "Cnpj:";

			DataSource = new List<AnimalDto> { _animal };

			ExibirLogotipo();

			razaoSocial.Text = empresaLogada.Nome;
			fantasia.Text = empresaLogada.Fantasia;
			telefone.Text = string.Format("Telefone: {0}", empresaLogada.Telefone);
			cnpjCpfEmitente.Text = string.Format("{0} {1}", nomeTipo, empresaLogada.CpfCnpjFormatado);
			// Gives "<city>-<state code>, <today's date in long form>", using only the date part
			// of the clock.
			municipioDataHora.Text = string.Format("{0}-{1}, {2}",
				empresaLogada.Municipio.Nome,
				empresaLogada.Municipio.Uf.Sigla,
				HelperDate.FormatarData(DateTime.Now.Date, FormatoData.ExtensoBrasilCidade));

			// The section shows only when at least one field has ExibirImpressao set. A null
			// animal, Personalizado or Campos gives false and hides it.
			detailCampoPersonalizado.Visible = _animal?.Personalizado?.Campos?.Any(x => x.ExibirImpressao) ?? false;
            // Joins the flagged fields' ToText values one per line. A null anywhere on the path
            // joins an empty list, so the text is empty.
            xrRichText24.Text = string.Join("\n", _animal?.Personalizado?.Campos?.Where(x => x.ExibirImpressao).Select(x => x.ToText) ?? new List<string>());

            ShowPrintMarginsWarning = false;

			// Renders the pages now, so every text and visibility change must come before this
			// call.
			CreateDocument();

			return this;
		}

		private void ExibirLogotipo()
		{
			var empresaLogada = DadosSistema.EmpresaLogada;

			var cpfCnpj = empresaLogada.CpfCnpj;

			// Decodes a logo only when the company has a non-empty image, decompressing the stored
			// bytes before converting them.
			if (HelperObject.IsNotNull(empresaLogada.Imagem) && empresaLogada.Imagem.Length > 0 && empresaLogada.CpfCnpj.Equals(cpfCnpj))
			{
				logotipoEmitente.Image = HelperImage.ToImage(HelperImage.Decompress(empresaLogada.Imagem));
			}

			// The logo and the text labels share the header area. With an image the four labels
			// hide and the picture shows; without one it is the reverse.
			cnpjCpfEmitente.Visible = HelperObject.IsNull(logotipoEmitente.Image);
			telefone.Visible = HelperObject.IsNull(logotipoEmitente.Image);
			fantasia.Visible = HelperObject.IsNull(logotipoEmitente.Image);
			razaoSocial.Visible = HelperObject.IsNull(logotipoEmitente.Image);
			logotipoEmitente.Visible = !HelperObject.IsNull(logotipoEmitente.Image);
		}

		/// <summary>
		/// Disposes the components container, which owns the binding sources, before the base
		/// report is released.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// Lays out an A4 page in tenths of a millimetre. Each detail band's Level sets its print
		/// order: owner 0, custom fields 1, pet 2, vaccinations 3, weighings 4, consultations 5.
		/// </summary>
		private void InitializeComponent()
		{
			components = new Container();
			var resources = new ComponentResourceManager(typeof(ImpressoFichaClinicaAnimal));
			Detail = new DetailBand();
			xrLabel32 = new XRLabel();
			xrLabel31 = new XRLabel();
			xrLabel29 = new XRLabel();
			xrLabel28 = new XRLabel();
			xrLabel30 = new XRLabel();
			xrLabel27 = new XRLabel();
			xrLabel26 = new XRLabel();
			xrLabel25 = new XRLabel();
			xrLabel24 = new XRLabel();
			xrLabel23 = new XRLabel();
			xrLabel8 = new XRLabel();
			xrLabel7 = new XRLabel();
			xrLabel15 = new XRLabel();
			xrLabel14 = new XRLabel();
			xrLabel13 = new XRLabel();
			xrLabel12 = new XRLabel();
			xrLabel11 = new XRLabel();
			xrLabel10 = new XRLabel();
			xrLabel9 = new XRLabel();
			xrLabel6 = new XRLabel();
			xrLabel5 = new XRLabel();
			xrLabel4 = new XRLabel();
			xrLabel3 = new XRLabel();
			xrLabel2 = new XRLabel();
			TopMargin = new TopMarginBand();
			BottomMargin = new BottomMarginBand();
			GroupHeader1 = new GroupHeaderBand();
			fantasia = new XRLabel();
			cnpjCpfEmitente = new XRLabel();
			telefone = new XRLabel();
			razaoSocial = new XRLabel();
			xrLabel39 = new XRLabel();
			logotipoEmitente = new XRPictureBox();
			xrLabel1 = new XRLabel();
			bindingSource1 = new BindingSource(components);
			bindingSource2 = new BindingSource(components);
			DetailReport1 = new DetailReportBand();
			Detail2 = new DetailBand();
			xrLabel22 = new XRLabel();
			xrLabel21 = new XRLabel();
			xrLabel20 = new XRLabel();
			GroupHeader3 = new GroupHeaderBand();
			xrLabel16 = new XRLabel();
			xrLabel17 = new XRLabel();
			xrLabel19 = new XRLabel();
			xrLabel18 = new XRLabel();
			castrado = new CalculatedField();
			DetailReport = new DetailReportBand();
			Detail1 = new DetailBand();
			xrLabel49 = new XRLabel();
			xrLabel47 = new XRLabel();
			xrLabel40 = new XRLabel();
			xrLabel37 = new XRLabel();
			GroupHeader2 = new GroupHeaderBand();
			xrLabel33 = new XRLabel();
			xrLabel34 = new XRLabel();
			xrLabel46 = new XRLabel();
			xrLabel35 = new XRLabel();
			DetailReport2 = new DetailReportBand();
			Detail3 = new DetailBand();
			xrLabel43 = new XRLabel();
			xrLabel44 = new XRLabel();
			xrLabel45 = new XRLabel();
			GroupHeader4 = new GroupHeaderBand();
			xrLabel36 = new XRLabel();
			xrLabel41 = new XRLabel();
			xrLabel42 = new XRLabel();
			xrLabel38 = new XRLabel();
			xrCrossBandLine3 = new XRCrossBandLine();
			PageFooter = new PageFooterBand();
			municipioDataHora = new XRLabel();
			xrCrossBandLine1 = new XRCrossBandLine();
			vacinaAplicada = new CalculatedField();
			DetailReport3 = new DetailReportBand();
			Detail4 = new DetailBand();
			DetailReport4 = new DetailReportBand();
			Detail5 = new DetailBand();
			detailCampoPersonalizado = new DetailReportBand();
			Detail6 = new DetailBand();
			xrRichText24 = new XRRichText();
			ReportHeader = new ReportHeaderBand();
			xrLabel48 = new XRLabel();
			((ISupportInitialize)(bindingSource1)).BeginInit();
			((ISupportInitialize)(bindingSource2)).BeginInit();
			((ISupportInitialize)(xrRichText24)).BeginInit();
			((ISupportInitialize)(this)).BeginInit();
			// 
			// Detail
			// 
			Detail.Dpi = 254F;
			Detail.Expanded = false;
			Detail.HeightF = 0F;
			Detail.Name = "Detail";
			Detail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
			Detail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
			// 
			// xrLabel32
			// 
			xrLabel32.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
			xrLabel32.Borders = DevExpress.XtraPrinting.BorderSide.None;
			xrLabel32.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Proprietario.EnderecoPrincipal.ToText")});
			xrLabel32.Dpi = 254F;
			xrLabel32.Font = new Font("Segoe UI", 9F);
			xrLabel32.LocationFloat = new DevExpress.Utils.PointFloat(170.9378F, 159.3853F);
			xrLabel32.Name = "xrLabel32";
			xrLabel32.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			xrLabel32.SizeF = new SizeF(1819.562F, 55.77425F);
			xrLabel32.StylePriority.UseBorderDashStyle = false;
			xrLabel32.StylePriority.UseBorders = false;
			xrLabel32.StylePriority.UseFont = false;
			xrLabel32.StylePriority.UseTextAlignment = false;
			xrLabel32.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
			// 
			// xrLabel31
			// 
			xrLabel31.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
			xrLabel31.Borders = DevExpress.XtraPrinting.BorderSide.None;
			xrLabel31.Dpi = 254F;
			xrLabel31.Font = new Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
			xrLabel31.LocationFloat = new DevExpress.Utils.PointFloat(3.000019F, 159.3853F);
			xrLabel31.Name = "xrLabel31";
			xrLabel31.Padding = new DevExpress.XtraPrinting.PaddingInfo(11, 5, 0, 0, 254F);
			xrLabel31.SizeF = new SizeF(167.9378F, 55.77428F);
			xrLabel31.StylePriority.UseBorderDashStyle = false;
			xrLabel31.StylePriority.UseBorders = false;
			xrLabel31.StylePriority.UseFont = false;
			xrLabel31.StylePriority.UsePadding = false;
			xrLabel31.StylePriority.UseTextAlignment = false;
			xrLabel31.Text = "Endereço:";
			xrLabel31.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
			// 
			// xrLabel29
			// 
			xrLabel29.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
			xrLabel29.Borders = DevExpress.XtraPrinting.BorderSide.None;
			xrLabel29.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Telefone")});
			xrLabel29.Dpi = 254F;
			xrLabel29.Font = new Font("Segoe UI", 9F);
			xrLabel29.LocationFloat = new DevExpress.Utils.PointFloat(170.9375F, 103.6109F);
			xrLabel29.Name = "xrLabel29";
			xrLabel29.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			xrLabel29.SizeF = new SizeF(1819.563F, 55.77424F);
			xrLabel29.StylePriority.UseBorderDashStyle = false;
			xrLabel29.StylePriority.UseBorders = false;
			xrLabel29.StylePriority.UseFont = false;
			xrLabel29.StylePriority.UseTextAlignment = false;
			xrLabel29.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
			// 
			// xrLabel28
			// 
			xrLabel28.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
			xrLabel28.Borders = DevExpress.XtraPrinting.BorderSide.None;
			xrLabel28.Dpi = 254F;
			xrLabel28.Font = new Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
			xrLabel28.LocationFloat = new DevExpress.Utils.PointFloat(3.000019F, 103.6109F);
			xrLabel28.Name = "xrLabel28";
			xrLabel28.Padding = new DevExpress.XtraPrinting.PaddingInfo(11, 5, 0, 0, 254F);
			xrLabel28.SizeF = new SizeF(167.9375F, 55.77427F);
			xrLabel28.StylePriority.UseBorderDashStyle = false;
			xrLabel28.StylePriority.UseBorders = false;
			xrLabel28.StylePriority.UseFont = false;
			xrLabel28.StylePriority.UsePadding = false;
			xrLabel28.StylePriority.UseTextAlignment = false;
			xrLabel28.Text = "Telefone:";
			xrLabel28.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
			// 
			// xrLabel30
			// 
			xrLabel30.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
			xrLabel30.Borders = DevExpress.XtraPrinting.BorderSide.None;
			xrLabel30.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Microchip")});
			xrLabel30.Dpi = 254F;
			xrLabel30.Font = new Font("Segoe UI", 9F);
			xrLabel30.LocationFloat = new DevExpress.Utils.PointFloat(1677.017F, 107.2564F);
			xrLabel30.Name = "xrLabel30";
			xrLabel30.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			xrLabel30.SizeF = new SizeF(313.4839F, 57.42004F);
			xrLabel30.StylePriority.UseBorderDashStyle = false;
			xrLabel30.StylePriority.UseBorders = false;
			xrLabel30.StylePriority.UseFont = false;
			xrLabel30.StylePriority.UseTextAlignment = false;
			xrLabel30.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
			// 
			// xrLabel27
			// 
			xrLabel27.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dash;
			xrLabel27.Borders = DevExpress.XtraPrinting.BorderSide.None;
			xrLabel27.Dpi = 254F;
			xrLabel27.Font = new Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
			xrLabel27.LocationFloat = new DevExpress.Utils.PointFloat(1501.559F, 107.2564F);
			xrLabel27.Name = "xrLabel27";
			xrLabel27.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			xrLabel27.SizeF = new SizeF(175.4578F, 57.42004F);
			xrLabel27.StylePriority.UseBorderDashStyle = false;
			xrLabel27.StylePriority.UseBorders = false;
			xrLabel27.StylePriority.UseFont = false;
			xrLabel27.StylePriority.UseTextAlignment = false;
			xrLabel27.Text = "Microchip:";
			xrLabel27.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
			// 
			// xrLabel26
			// 
			xrLabel26.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
			xrLabel26.Borders = DevExpress.XtraPrinting.BorderSide.None;
			xrLabel26.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "SexoToText")});
			xrLabel26.Dpi = 254F;
			xrLabel26.Font = new Font("Segoe UI", 9F);
			xrLabel26.LocationFloat = new DevExpress.Utils.PointFloat(1677.017F, 164.6766F);
			xrLabel26.Name = "xrLabel26";
			xrLabel26.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			xrLabel26.SizeF = new SizeF(313.4834F, 58.42004F);
			xrLabel26.StylePriority.UseBorderDashStyle = false;
			xrLabel26.StylePriority.UseBorders = false;
			xrLabel26.StylePriority.UseFont = false;
			xrLabel26.StylePriority.UseTextAlignment = false;
			xrLabel26.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
			// 
			// xrLabel25
			// 
			xrLabel25.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
			xrLabel25.Borders = DevExpress.XtraPrinting.BorderSide.None;
			xrLabel25.Dpi = 254F;
			xrLabel25.Font = new Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
			xrLabel25.LocationFloat = new DevExpress.Utils.PointFloat(1501.559F, 164.6766F);
			xrLabel25.Name = "xrLabel25";
			xrLabel25.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			xrLabel25.SizeF = new SizeF(175.4578F, 58.42001F);
			xrLabel25.StylePriority.UseBorderDashStyle = false;
			xrLabel25.StylePriority.UseBorders = false;
			xrLabel25.StylePriority.UseFont = false;
			xrLabel25.StylePriority.UseTextAlignment = false;
			xrLabel25.Text = "Sexo:";
			xrLabel25.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
			// 
			// xrLabel24
			// 
			xrLabel24.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
			xrLabel24.Borders = DevExpress.XtraPrinting.BorderSide.None;
			xrLabel24.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "DataNascimento", "{0:dd/MM/yyyy}")});
			xrLabel24.Dpi = 254F;
			xrLabel24.Font = new Font("Segoe UI", 9F);
			xrLabel24.LocationFloat = new DevExpress.Utils.PointFloat(1706.12F, 47.83663F);
			xrLabel24.Name = "xrLabel24";
			xrLabel24.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			xrLabel24.SizeF = new SizeF(284.3792F, 58.4201F);
			xrLabel24.StylePriority.UseBorderDashStyle = false;
			xrLabel24.StylePriority.UseBorders = false;
			xrLabel24.StylePriority.UseFont = false;
			xrLabel24.StylePriority.UseTextAlignment = false;
			xrLabel24.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
			// 
			// xrLabel23
			// 
			xrLabel23.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dash;
			xrLabel23.Borders = DevExpress.XtraPrinting.BorderSide.None;
			xrLabel23.Dpi = 254F;
			xrLabel23.Font = new Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
			xrLabel23.LocationFloat = new DevExpress.Utils.PointFloat(1501.559F, 47.83671F);
			xrLabel23.Name = "xrLabel23";
			xrLabel23.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			xrLabel23.SizeF = new SizeF(204.5613F, 58.42002F);
			xrLabel23.StylePriority.UseBorderDashStyle = false;
			xrLabel23.StylePriority.UseBorders = false;
			xrLabel23.StylePriority.UseFont = false;
			xrLabel23.StylePriority.UseTextAlignment = false;
			xrLabel23.Text = "Nascimento:";
			xrLabel23.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
			// 
			// xrLabel8
			// 
			xrLabel8.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
			xrLabel8.Borders = DevExpress.XtraPrinting.BorderSide.None;
			xrLabel8.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Observacao")});
			xrLabel8.Dpi = 254F;
			xrLabel8.Font = new Font("Segoe UI", 9F);
			xrLabel8.LocationFloat = new DevExpress.Utils.PointFloat(225.2998F, 223.0966F);
			xrLabel8.Name = "xrLabel8";
			xrLabel8.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			xrLabel8.SizeF = new SizeF(1765.2F, 58.42001F);
			xrLabel8.StylePriority.UseBorderDashStyle = false;
			xrLabel8.StylePriority.UseBorders = false;
			xrLabel8.StylePriority.UseFont = false;
			xrLabel8.StylePriority.UseTextAlignment = false;
			xrLabel8.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
			// 
			// xrLabel7
			// 
			xrLabel7.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
			xrLabel7.Borders = DevExpress.XtraPrinting.BorderSide.None;
			xrLabel7.Dpi = 254F;
			xrLabel7.Font = new Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
			xrLabel7.LocationFloat = new DevExpress.Utils.PointFloat(3.000039F, 223.0966F);
			xrLabel7.Name = "xrLabel7";
			xrLabel7.Padding = new DevExpress.XtraPrinting.PaddingInfo(11, 5, 0, 0, 254F);
			xrLabel7.SizeF = new SizeF(222.2998F, 58.42004F);
			xrLabel7.StylePriority.UseBorderDashStyle = false;
			xrLabel7.StylePriority.UseBorders = false;
			xrLabel7.StylePriority.UseFont = false;
			xrLabel7.StylePriority.UsePadding = false;
			xrLabel7.StylePriority.UseTextAlignment = false;
			xrLabel7.Text = "Observações:";
			xrLabel7.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
			// 
			// xrLabel15
			// 
			xrLabel15.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dash;
			xrLabel15.Borders = DevExpress.XtraPrinting.BorderSide.None;
			xrLabel15.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "EspecieAnimal.Descricao")});
			xrLabel15.Dpi = 254F;
			xrLabel15.Font = new Font("Segoe UI", 9F);
			xrLabel15.LocationFloat = new DevExpress.Utils.PointFloat(140.373F, 106.2567F);
			xrLabel15.Name = "xrLabel15";
			xrLabel15.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			xrLabel15.SizeF = new SizeF(1361.186F, 58.42008F);
			xrLabel15.StylePriority.UseBorderDashStyle = false;
			xrLabel15.StylePriority.UseBorders = false;
			xrLabel15.StylePriority.UseFont = false;
			xrLabel15.StylePriority.UseTextAlignment = false;
			xrLabel15.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
			// 
			// xrLabel14
			// 
			xrLabel14.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
			xrLabel14.Borders = DevExpress.XtraPrinting.BorderSide.None;
			xrLabel14.Dpi = 254F;
			xrLabel14.Font = new Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
			xrLabel14.LocationFloat = new DevExpress.Utils.PointFloat(3.000039F, 106.2567F);
			xrLabel14.Name = "xrLabel14";
			xrLabel14.Padding = new DevExpress.XtraPrinting.PaddingInfo(11, 5, 0, 0, 254F);
			xrLabel14.SizeF = new SizeF(137.373F, 58.42001F);
			xrLabel14.StylePriority.UseBorderDashStyle = false;
			xrLabel14.StylePriority.UseBorders = false;
			xrLabel14.StylePriority.UseFont = false;
			xrLabel14.StylePriority.UsePadding = false;
			xrLabel14.StylePriority.UseTextAlignment = false;
			xrLabel14.Text = "Espécie:";
			xrLabel14.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
			// 
			// xrLabel13
			// 
			xrLabel13.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
			xrLabel13.Borders = DevExpress.XtraPrinting.BorderSide.None;
			xrLabel13.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "RacaAnimal.Descricao")});
			xrLabel13.Dpi = 254F;
			xrLabel13.Font = new Font("Segoe UI", 9F);
			xrLabel13.LocationFloat = new DevExpress.Utils.PointFloat(99.38361F, 164.6766F);
			xrLabel13.Name = "xrLabel13";
			xrLabel13.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			xrLabel13.SizeF = new SizeF(1402.175F, 58.42001F);
			xrLabel13.StylePriority.UseBorderDashStyle = false;
			xrLabel13.StylePriority.UseBorders = false;
			xrLabel13.StylePriority.UseFont = false;
			xrLabel13.StylePriority.UseTextAlignment = false;
			xrLabel13.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
			// 
			// xrLabel12
			// 
			xrLabel12.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
			xrLabel12.Borders = DevExpress.XtraPrinting.BorderSide.None;
			xrLabel12.Dpi = 254F;
			xrLabel12.Font = new Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
			xrLabel12.LocationFloat = new DevExpress.Utils.PointFloat(3.000039F, 164.6767F);
			xrLabel12.Name = "xrLabel12";
			xrLabel12.Padding = new DevExpress.XtraPrinting.PaddingInfo(11, 5, 0, 0, 254F);
			xrLabel12.SizeF = new SizeF(96.38425F, 58.42007F);
			xrLabel12.StylePriority.UseBorderDashStyle = false;
			xrLabel12.StylePriority.UseBorders = false;
			xrLabel12.StylePriority.UseFont = false;
			xrLabel12.StylePriority.UsePadding = false;
			xrLabel12.StylePriority.UseTextAlignment = false;
			xrLabel12.Text = "Raça:";
			xrLabel12.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
			// 
			// xrLabel11
			// 
			xrLabel11.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
			xrLabel11.Borders = DevExpress.XtraPrinting.BorderSide.None;
			xrLabel11.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Nome")});
			xrLabel11.Dpi = 254F;
			xrLabel11.Font = new Font("Segoe UI", 9F);
			xrLabel11.LocationFloat = new DevExpress.Utils.PointFloat(125.9588F, 47.83663F);
			xrLabel11.Name = "xrLabel11";
			xrLabel11.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			xrLabel11.SizeF = new SizeF(1375.6F, 58.42004F);
			xrLabel11.StylePriority.UseBorderDashStyle = false;
			xrLabel11.StylePriority.UseBorders = false;
			xrLabel11.StylePriority.UseFont = false;
			xrLabel11.StylePriority.UseTextAlignment = false;
			xrLabel11.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
			// 
			// xrLabel10
			// 
			xrLabel10.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
			xrLabel10.Borders = DevExpress.XtraPrinting.BorderSide.None;
			xrLabel10.Dpi = 254F;
			xrLabel10.Font = new Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
			xrLabel10.LocationFloat = new DevExpress.Utils.PointFloat(3.000039F, 47.83663F);
			xrLabel10.Name = "xrLabel10";
			xrLabel10.Padding = new DevExpress.XtraPrinting.PaddingInfo(11, 5, 0, 0, 254F);
			xrLabel10.SizeF = new SizeF(122.9588F, 58.42007F);
			xrLabel10.StylePriority.UseBorderDashStyle = false;
			xrLabel10.StylePriority.UseBorders = false;
			xrLabel10.StylePriority.UseFont = false;
			xrLabel10.StylePriority.UsePadding = false;
			xrLabel10.StylePriority.UseTextAlignment = false;
			xrLabel10.Text = "Nome:";
			xrLabel10.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
			// 
			// xrLabel9
			// 
			xrLabel9.BackColor = Color.Transparent;
			xrLabel9.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
			xrLabel9.Borders = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
			xrLabel9.Dpi = 254F;
			xrLabel9.Font = new Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
			xrLabel9.LocationFloat = new DevExpress.Utils.PointFloat(3.000019F, 0F);
			xrLabel9.Multiline = true;
			xrLabel9.Name = "xrLabel9";
			xrLabel9.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			xrLabel9.SizeF = new SizeF(1987.5F, 47.83665F);
			xrLabel9.StylePriority.UseBackColor = false;
			xrLabel9.StylePriority.UseBorderDashStyle = false;
			xrLabel9.StylePriority.UseBorders = false;
			xrLabel9.StylePriority.UseFont = false;
			xrLabel9.StylePriority.UseTextAlignment = false;
			xrLabel9.Text = "PET";
			xrLabel9.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
			// 
			// xrLabel6
			// 
			xrLabel6.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
			xrLabel6.Borders = DevExpress.XtraPrinting.BorderSide.None;
			xrLabel6.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Proprietario.CpfCnpjFormatado")});
			xrLabel6.Dpi = 254F;
			xrLabel6.Font = new Font("Segoe UI", 9F);
			xrLabel6.LocationFloat = new DevExpress.Utils.PointFloat(1597.499F, 47.83671F);
			xrLabel6.Name = "xrLabel6";
			xrLabel6.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			xrLabel6.SizeF = new SizeF(393.0011F, 55.77425F);
			xrLabel6.StylePriority.UseBorderDashStyle = false;
			xrLabel6.StylePriority.UseBorders = false;
			xrLabel6.StylePriority.UseFont = false;
			xrLabel6.StylePriority.UseTextAlignment = false;
			xrLabel6.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
			// 
			// xrLabel5
			// 
			xrLabel5.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dash;
			xrLabel5.Borders = DevExpress.XtraPrinting.BorderSide.None;
			xrLabel5.Dpi = 254F;
			xrLabel5.Font = new Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
			xrLabel5.LocationFloat = new DevExpress.Utils.PointFloat(1394.791F, 47.83671F);
			xrLabel5.Name = "xrLabel5";
			xrLabel5.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			xrLabel5.SizeF = new SizeF(202.7078F, 55.77425F);
			xrLabel5.StylePriority.UseBorderDashStyle = false;
			xrLabel5.StylePriority.UseBorders = false;
			xrLabel5.StylePriority.UseFont = false;
			xrLabel5.StylePriority.UseTextAlignment = false;
			xrLabel5.Text = "Documento:";
			xrLabel5.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
			// 
			// xrLabel4
			// 
			xrLabel4.BackColor = Color.Transparent;
			xrLabel4.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
			xrLabel4.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
			xrLabel4.Dpi = 254F;
			xrLabel4.Font = new Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
			xrLabel4.LocationFloat = new DevExpress.Utils.PointFloat(2.999999F, 0F);
			xrLabel4.Name = "xrLabel4";
			xrLabel4.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			xrLabel4.SizeF = new SizeF(1987.5F, 47.83667F);
			xrLabel4.StylePriority.UseBackColor = false;
			xrLabel4.StylePriority.UseBorderDashStyle = false;
			xrLabel4.StylePriority.UseBorders = false;
			xrLabel4.StylePriority.UseFont = false;
			xrLabel4.StylePriority.UseTextAlignment = false;
			xrLabel4.Text = "PROPRIETÁRIO";
			xrLabel4.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
			// 
			// xrLabel3
			// 
			xrLabel3.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
			xrLabel3.Borders = DevExpress.XtraPrinting.BorderSide.None;
			xrLabel3.Dpi = 254F;
			xrLabel3.Font = new Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
			xrLabel3.LocationFloat = new DevExpress.Utils.PointFloat(3.000019F, 47.83671F);
			xrLabel3.Name = "xrLabel3";
			xrLabel3.Padding = new DevExpress.XtraPrinting.PaddingInfo(11, 5, 0, 0, 254F);
			xrLabel3.SizeF = new SizeF(122.9583F, 55.77424F);
			xrLabel3.StylePriority.UseBorderDashStyle = false;
			xrLabel3.StylePriority.UseBorders = false;
			xrLabel3.StylePriority.UseFont = false;
			xrLabel3.StylePriority.UsePadding = false;
			xrLabel3.StylePriority.UseTextAlignment = false;
			xrLabel3.Text = "Nome:";
			xrLabel3.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
			// 
			// xrLabel2
			// 
			xrLabel2.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dash;
			xrLabel2.Borders = DevExpress.XtraPrinting.BorderSide.None;
			xrLabel2.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Proprietario.Nome")});
			xrLabel2.Dpi = 254F;
			xrLabel2.Font = new Font("Segoe UI", 9F);
			xrLabel2.LocationFloat = new DevExpress.Utils.PointFloat(125.9583F, 47.83671F);
			xrLabel2.Name = "xrLabel2";
			xrLabel2.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			xrLabel2.SizeF = new SizeF(1268.833F, 55.77425F);
			xrLabel2.StylePriority.UseBorderDashStyle = false;
			xrLabel2.StylePriority.UseBorders = false;
			xrLabel2.StylePriority.UseFont = false;
			xrLabel2.StylePriority.UseTextAlignment = false;
			xrLabel2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
			// 
			// TopMargin
			// 
			TopMargin.Dpi = 254F;
			TopMargin.HeightF = 46F;
			TopMargin.Name = "TopMargin";
			TopMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
			TopMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
			// 
			// BottomMargin
			// 
			BottomMargin.Dpi = 254F;
			BottomMargin.HeightF = 50F;
			BottomMargin.Name = "BottomMargin";
			BottomMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
			BottomMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
			// 
			// GroupHeader1
			// 
			GroupHeader1.Controls.AddRange(new XRControl[] {
            fantasia,
            cnpjCpfEmitente,
            telefone,
            razaoSocial,
            xrLabel39,
            logotipoEmitente,
            xrLabel1});
			GroupHeader1.Dpi = 254F;
			GroupHeader1.Font = new Font("Segoe UI", 9.75F);
			GroupHeader1.HeightF = 401.9214F;
			GroupHeader1.Name = "GroupHeader1";
			GroupHeader1.StylePriority.UseFont = false;
			// 
			// fantasia
			// 
			fantasia.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dash;
			fantasia.Borders = DevExpress.XtraPrinting.BorderSide.None;
			fantasia.Dpi = 254F;
			fantasia.Font = new Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
			fantasia.LocationFloat = new DevExpress.Utils.PointFloat(2.999877F, 54.33775F);
			fantasia.Name = "fantasia";
			fantasia.Padding = new DevExpress.XtraPrinting.PaddingInfo(11, 5, 0, 0, 254F);
			fantasia.SizeF = new SizeF(1987.498F, 43.96909F);
			fantasia.StylePriority.UseBorderDashStyle = false;
			fantasia.StylePriority.UseBorders = false;
			fantasia.StylePriority.UseFont = false;
			fantasia.StylePriority.UsePadding = false;
			fantasia.StylePriority.UseTextAlignment = false;
			fantasia.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
			// 
			// cnpjCpfEmitente
			// 
			cnpjCpfEmitente.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dash;
			cnpjCpfEmitente.Borders = DevExpress.XtraPrinting.BorderSide.None;
			cnpjCpfEmitente.Dpi = 254F;
			cnpjCpfEmitente.Font = new Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
			cnpjCpfEmitente.LocationFloat = new DevExpress.Utils.PointFloat(3.001089F, 98.30684F);
			cnpjCpfEmitente.Name = "cnpjCpfEmitente";
			cnpjCpfEmitente.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 11, 0, 0, 254F);
			cnpjCpfEmitente.SizeF = new SizeF(1987.498F, 43.96909F);
			cnpjCpfEmitente.StylePriority.UseBorderDashStyle = false;
			cnpjCpfEmitente.StylePriority.UseBorders = false;
			cnpjCpfEmitente.StylePriority.UseFont = false;
			cnpjCpfEmitente.StylePriority.UsePadding = false;
			cnpjCpfEmitente.StylePriority.UseTextAlignment = false;
			cnpjCpfEmitente.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
			// 
			// telefone
			// 
			telefone.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dash;
			telefone.Borders = DevExpress.XtraPrinting.BorderSide.None;
			telefone.Dpi = 254F;
			telefone.Font = new Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
			telefone.LocationFloat = new DevExpress.Utils.PointFloat(2.999877F, 142.2759F);
			telefone.Name = "telefone";
			telefone.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 11, 0, 0, 254F);
			telefone.SizeF = new SizeF(1987.499F, 43.96909F);
			telefone.StylePriority.UseBorderDashStyle = false;
			telefone.StylePriority.UseBorders = false;
			telefone.StylePriority.UseFont = false;
			telefone.StylePriority.UsePadding = false;
			telefone.StylePriority.UseTextAlignment = false;
			telefone.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
			// 
			// razaoSocial
			// 
			razaoSocial.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dash;
			razaoSocial.Borders = DevExpress.XtraPrinting.BorderSide.None;
			razaoSocial.Dpi = 254F;
			razaoSocial.Font = new Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
			razaoSocial.LocationFloat = new DevExpress.Utils.PointFloat(3.001089F, 10.36866F);
			razaoSocial.Name = "razaoSocial";
			razaoSocial.Padding = new DevExpress.XtraPrinting.PaddingInfo(11, 5, 0, 0, 254F);
			razaoSocial.SizeF = new SizeF(1987.498F, 43.96909F);
			razaoSocial.StylePriority.UseBorderDashStyle = false;
			razaoSocial.StylePriority.UseBorders = false;
			razaoSocial.StylePriority.UseFont = false;
			razaoSocial.StylePriority.UsePadding = false;
			razaoSocial.StylePriority.UseTextAlignment = false;
			razaoSocial.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
			// 
			// xrLabel39
			// 
			xrLabel39.Borders = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
			xrLabel39.Dpi = 254F;
			xrLabel39.Font = new Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
			xrLabel39.LocationFloat = new DevExpress.Utils.PointFloat(2.999999F, 280.4839F);
			xrLabel39.Multiline = true;
			xrLabel39.Name = "xrLabel39";
			xrLabel39.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			xrLabel39.SizeF = new SizeF(1987.5F, 121.4375F);
			xrLabel39.StylePriority.UseBorders = false;
			xrLabel39.StylePriority.UseFont = false;
			xrLabel39.StylePriority.UseTextAlignment = false;
			xrLabel39.Text = "FICHA CLÍNICA";
			xrLabel39.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
			// 
			// logotipoEmitente
			// 
			logotipoEmitente.Dpi = 254F;
			logotipoEmitente.LocationFloat = new DevExpress.Utils.PointFloat(550F, 10.37F);
			logotipoEmitente.Name = "logotipoEmitente";
			logotipoEmitente.SizeF = new SizeF(900F, 260F);
			logotipoEmitente.Sizing = ImageSizeMode.StretchImage;
			// 
			// xrLabel1
			// 
			xrLabel1.Borders = DevExpress.XtraPrinting.BorderSide.Top;
			xrLabel1.Dpi = 254F;
			xrLabel1.Font = new Font("Times New Roman", 6F);
			xrLabel1.LocationFloat = new DevExpress.Utils.PointFloat(2.999999F, 0F);
			xrLabel1.Multiline = true;
			xrLabel1.Name = "xrLabel1";
			xrLabel1.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			xrLabel1.SizeF = new SizeF(1987.5F, 280.4839F);
			xrLabel1.StylePriority.UseBorders = false;
			xrLabel1.StylePriority.UseFont = false;
			// 
			// bindingSource1
			// 
			bindingSource1.DataSource = typeof(AnimalDto);
			// 
			// DetailReport1
			// 
			DetailReport1.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            Detail2,
            GroupHeader3});
			DetailReport1.DataMember = "Pesagens";
			DetailReport1.DataSource = bindingSource1;
			DetailReport1.Dpi = 254F;
			DetailReport1.Expanded = false;
			DetailReport1.Level = 4;
			DetailReport1.Name = "DetailReport1";
			// 
			// Detail2
			// 
			Detail2.Controls.AddRange(new XRControl[] {
            xrLabel22,
            xrLabel21,
            xrLabel20});
			Detail2.Dpi = 254F;
			Detail2.HeightF = 68.05476F;
			Detail2.Name = "Detail2";
			// 
			// xrLabel22
			// 
			xrLabel22.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Pesagens.DataPesagem", "{0:dd/MM/yyyy}")});
			xrLabel22.Dpi = 254F;
			xrLabel22.Font = new Font("Segoe UI", 9F);
			xrLabel22.LocationFloat = new DevExpress.Utils.PointFloat(3.001116F, 0F);
			xrLabel22.Name = "xrLabel22";
			xrLabel22.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			xrLabel22.SizeF = new SizeF(641.1766F, 68.05476F);
			xrLabel22.StylePriority.UseFont = false;
			xrLabel22.StylePriority.UseTextAlignment = false;
			xrLabel22.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
			// 
			// xrLabel21
			// 
			xrLabel21.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
			xrLabel21.Borders = DevExpress.XtraPrinting.BorderSide.None;
			xrLabel21.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Pesagens.Observacao")});
			xrLabel21.Dpi = 254F;
			xrLabel21.Font = new Font("Segoe UI", 9F);
			xrLabel21.LocationFloat = new DevExpress.Utils.PointFloat(644.1777F, 0F);
			xrLabel21.Name = "xrLabel21";
			xrLabel21.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			xrLabel21.SizeF = new SizeF(670.9281F, 68.05476F);
			xrLabel21.StylePriority.UseBorderDashStyle = false;
			xrLabel21.StylePriority.UseBorders = false;
			xrLabel21.StylePriority.UseFont = false;
			xrLabel21.StylePriority.UseTextAlignment = false;
			xrLabel21.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
			// 
			// xrLabel20
			// 
			xrLabel20.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
			xrLabel20.Borders = DevExpress.XtraPrinting.BorderSide.None;
			xrLabel20.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Pesagens.Peso", "{0:n}")});
			xrLabel20.Dpi = 254F;
			xrLabel20.Font = new Font("Segoe UI", 9F);
			xrLabel20.LocationFloat = new DevExpress.Utils.PointFloat(1315.106F, 0F);
			xrLabel20.Name = "xrLabel20";
			xrLabel20.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			xrLabel20.SizeF = new SizeF(675.3945F, 68.05476F);
			xrLabel20.StylePriority.UseBorderDashStyle = false;
			xrLabel20.StylePriority.UseBorders = false;
			xrLabel20.StylePriority.UseFont = false;
			xrLabel20.StylePriority.UseTextAlignment = false;
			xrLabel20.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
			// 
			// GroupHeader3
			// 
			GroupHeader3.Controls.AddRange(new XRControl[] {
            xrLabel16,
            xrLabel17,
            xrLabel19,
            xrLabel18});
			GroupHeader3.Dpi = 254F;
			GroupHeader3.HeightF = 114.0445F;
			GroupHeader3.Name = "GroupHeader3";
			// 
			// xrLabel16
			// 
			xrLabel16.BackColor = Color.Silver;
			xrLabel16.Borders = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
			xrLabel16.Dpi = 254F;
			xrLabel16.Font = new Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			xrLabel16.LocationFloat = new DevExpress.Utils.PointFloat(2.999878F, 15.72531F);
			xrLabel16.Name = "xrLabel16";
			xrLabel16.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 5, 0, 0, 254F);
			xrLabel16.SizeF = new SizeF(1987.5F, 50.48248F);
			xrLabel16.StylePriority.UseBackColor = false;
			xrLabel16.StylePriority.UseBorders = false;
			xrLabel16.StylePriority.UseFont = false;
			xrLabel16.StylePriority.UsePadding = false;
			xrLabel16.StylePriority.UseTextAlignment = false;
			xrLabel16.Text = "PESAGENS";
			xrLabel16.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
			// 
			// xrLabel17
			// 
			xrLabel17.BackColor = Color.Gainsboro;
			xrLabel17.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
			xrLabel17.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
			xrLabel17.Dpi = 254F;
			xrLabel17.Font = new Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
			xrLabel17.LocationFloat = new DevExpress.Utils.PointFloat(1315.105F, 66.20785F);
			xrLabel17.Name = "xrLabel17";
			xrLabel17.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			xrLabel17.SizeF = new SizeF(675.394F, 47.83665F);
			xrLabel17.StylePriority.UseBackColor = false;
			xrLabel17.StylePriority.UseBorderDashStyle = false;
			xrLabel17.StylePriority.UseBorders = false;
			xrLabel17.StylePriority.UseFont = false;
			xrLabel17.StylePriority.UseTextAlignment = false;
			xrLabel17.Text = "Peso(Kg)";
			xrLabel17.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
			// 
			// xrLabel19
			// 
			xrLabel19.BackColor = Color.Gainsboro;
			xrLabel19.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
			xrLabel19.Borders = DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
			xrLabel19.Dpi = 254F;
			xrLabel19.Font = new Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
			xrLabel19.LocationFloat = new DevExpress.Utils.PointFloat(644.1769F, 66.20779F);
			xrLabel19.Name = "xrLabel19";
			xrLabel19.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			xrLabel19.SizeF = new SizeF(670.9282F, 47.83667F);
			xrLabel19.StylePriority.UseBackColor = false;
			xrLabel19.StylePriority.UseBorderDashStyle = false;
			xrLabel19.StylePriority.UseBorders = false;
			xrLabel19.StylePriority.UseFont = false;
			xrLabel19.StylePriority.UseTextAlignment = false;
			xrLabel19.Text = "Observação";
			xrLabel19.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
			// 
			// xrLabel18
			// 
			xrLabel18.BackColor = Color.Gainsboro;
			xrLabel18.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
			xrLabel18.Borders = DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
			xrLabel18.Dpi = 254F;
			xrLabel18.Font = new Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
			xrLabel18.LocationFloat = new DevExpress.Utils.PointFloat(2.999878F, 66.20778F);
			xrLabel18.Name = "xrLabel18";
			xrLabel18.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			xrLabel18.SizeF = new SizeF(641.1766F, 47.83666F);
			xrLabel18.StylePriority.UseBackColor = false;
			xrLabel18.StylePriority.UseBorderDashStyle = false;
			xrLabel18.StylePriority.UseBorders = false;
			xrLabel18.StylePriority.UseFont = false;
			xrLabel18.StylePriority.UseTextAlignment = false;
			xrLabel18.Text = "Data";
			xrLabel18.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
			// 
			// castrado
			// 
			castrado.Expression = "Iif([Castrado]==true, \'Sim\', \'Não\')";
			castrado.Name = "castrado";
			// 
			// DetailReport
			// 
			DetailReport.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            Detail1,
            GroupHeader2});
			DetailReport.DataMember = "Vacinacoes";
			DetailReport.DataSource = bindingSource1;
			DetailReport.Dpi = 254F;
			DetailReport.Expanded = false;
			DetailReport.Level = 3;
			DetailReport.Name = "DetailReport";
			// 
			// Detail1
			// 
			Detail1.Controls.AddRange(new XRControl[] {
            xrLabel49,
            xrLabel47,
            xrLabel40,
            xrLabel37});
			Detail1.Dpi = 254F;
			Detail1.HeightF = 68.05476F;
			Detail1.Name = "Detail1";
			// 
			// xrLabel49
			// 
			xrLabel49.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
			xrLabel49.Borders = DevExpress.XtraPrinting.BorderSide.None;
			xrLabel49.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Vacinacoes.vacinaAplicada", "{0:n}")});
			xrLabel49.Dpi = 254F;
			xrLabel49.Font = new Font("Segoe UI", 9F);
			xrLabel49.LocationFloat = new DevExpress.Utils.PointFloat(331.9684F, 0F);
			xrLabel49.Name = "xrLabel49";
			xrLabel49.Padding = new DevExpress.XtraPrinting.PaddingInfo(10, 5, 0, 0, 254F);
			xrLabel49.SizeF = new SizeF(312.2093F, 68.05476F);
			xrLabel49.StylePriority.UseBorderDashStyle = false;
			xrLabel49.StylePriority.UseBorders = false;
			xrLabel49.StylePriority.UseFont = false;
			xrLabel49.StylePriority.UsePadding = false;
			xrLabel49.StylePriority.UseTextAlignment = false;
			xrLabel49.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
			// 
			// xrLabel47
			// 
			xrLabel47.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
			xrLabel47.Borders = DevExpress.XtraPrinting.BorderSide.None;
			xrLabel47.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Vacinacoes.Veterinario.Nome", "{0:n}")});
			xrLabel47.Dpi = 254F;
			xrLabel47.Font = new Font("Segoe UI", 9F);
			xrLabel47.LocationFloat = new DevExpress.Utils.PointFloat(644.1777F, 0F);
			xrLabel47.Name = "xrLabel47";
			xrLabel47.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			xrLabel47.SizeF = new SizeF(670.9268F, 68.05476F);
			xrLabel47.StylePriority.UseBorderDashStyle = false;
			xrLabel47.StylePriority.UseBorders = false;
			xrLabel47.StylePriority.UseFont = false;
			xrLabel47.StylePriority.UseTextAlignment = false;
			xrLabel47.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
			// 
			// xrLabel40
			// 
			xrLabel40.Borders = DevExpress.XtraPrinting.BorderSide.None;
			xrLabel40.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Vacinacoes.DataAplicacao", "{0:dd/MM/yyyy}")});
			xrLabel40.Dpi = 254F;
			xrLabel40.Font = new Font("Segoe UI", 9F);
			xrLabel40.LocationFloat = new DevExpress.Utils.PointFloat(3.000382F, 0F);
			xrLabel40.Name = "xrLabel40";
			xrLabel40.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			xrLabel40.SizeF = new SizeF(328.9681F, 68.05476F);
			xrLabel40.StylePriority.UseBorderDashStyle = false;
			xrLabel40.StylePriority.UseBorders = false;
			xrLabel40.StylePriority.UseFont = false;
			xrLabel40.StylePriority.UsePadding = false;
			xrLabel40.StylePriority.UseTextAlignment = false;
			xrLabel40.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
			// 
			// xrLabel37
			// 
			xrLabel37.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
			xrLabel37.Borders = DevExpress.XtraPrinting.BorderSide.None;
			xrLabel37.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Vacinacoes.Observacao", "{0:n}")});
			xrLabel37.Dpi = 254F;
			xrLabel37.Font = new Font("Segoe UI", 9F);
			xrLabel37.LocationFloat = new DevExpress.Utils.PointFloat(1315.105F, 0F);
			xrLabel37.Name = "xrLabel37";
			xrLabel37.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			xrLabel37.SizeF = new SizeF(675.3949F, 68.05476F);
			xrLabel37.StylePriority.UseBorderDashStyle = false;
			xrLabel37.StylePriority.UseBorders = false;
			xrLabel37.StylePriority.UseFont = false;
			xrLabel37.StylePriority.UseTextAlignment = false;
			xrLabel37.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
			// 
			// GroupHeader2
			// 
			GroupHeader2.Controls.AddRange(new XRControl[] {
            xrLabel33,
            xrLabel34,
            xrLabel46,
            xrLabel35});
			GroupHeader2.Dpi = 254F;
			GroupHeader2.HeightF = 98.3192F;
			GroupHeader2.Name = "GroupHeader2";
			// 
			// xrLabel33
			// 
			xrLabel33.BackColor = Color.Silver;
			xrLabel33.Borders = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
			xrLabel33.Dpi = 254F;
			xrLabel33.Font = new Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			xrLabel33.LocationFloat = new DevExpress.Utils.PointFloat(2.999992F, 0F);
			xrLabel33.Name = "xrLabel33";
			xrLabel33.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 5, 0, 0, 254F);
			xrLabel33.SizeF = new SizeF(1987.5F, 50.48248F);
			xrLabel33.StylePriority.UseBackColor = false;
			xrLabel33.StylePriority.UseBorderDashStyle = false;
			xrLabel33.StylePriority.UseBorders = false;
			xrLabel33.StylePriority.UseFont = false;
			xrLabel33.StylePriority.UsePadding = false;
			xrLabel33.StylePriority.UseTextAlignment = false;
			xrLabel33.Text = "VACINAÇÕES";
			xrLabel33.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
			// 
			// xrLabel34
			// 
			xrLabel34.BackColor = Color.Gainsboro;
			xrLabel34.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
			xrLabel34.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
			xrLabel34.Dpi = 254F;
			xrLabel34.Font = new Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
			xrLabel34.LocationFloat = new DevExpress.Utils.PointFloat(1315.105F, 50.48238F);
			xrLabel34.Name = "xrLabel34";
			xrLabel34.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			xrLabel34.SizeF = new SizeF(675.394F, 47.83665F);
			xrLabel34.StylePriority.UseBackColor = false;
			xrLabel34.StylePriority.UseBorderDashStyle = false;
			xrLabel34.StylePriority.UseBorders = false;
			xrLabel34.StylePriority.UseFont = false;
			xrLabel34.StylePriority.UseTextAlignment = false;
			xrLabel34.Text = "Observação";
			xrLabel34.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
			// 
			// xrLabel46
			// 
			xrLabel46.BackColor = Color.Gainsboro;
			xrLabel46.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
			xrLabel46.Borders = DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
			xrLabel46.Dpi = 254F;
			xrLabel46.Font = new Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
			xrLabel46.LocationFloat = new DevExpress.Utils.PointFloat(644.1766F, 50.48247F);
			xrLabel46.Name = "xrLabel46";
			xrLabel46.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			xrLabel46.SizeF = new SizeF(670.928F, 47.83666F);
			xrLabel46.StylePriority.UseBackColor = false;
			xrLabel46.StylePriority.UseBorderDashStyle = false;
			xrLabel46.StylePriority.UseBorders = false;
			xrLabel46.StylePriority.UseFont = false;
			xrLabel46.StylePriority.UseTextAlignment = false;
			xrLabel46.Text = "Veterinário";
			xrLabel46.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
			// 
			// xrLabel35
			// 
			xrLabel35.BackColor = Color.Gainsboro;
			xrLabel35.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
			xrLabel35.Borders = DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
			xrLabel35.Dpi = 254F;
			xrLabel35.Font = new Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
			xrLabel35.LocationFloat = new DevExpress.Utils.PointFloat(3.000382F, 50.48238F);
			xrLabel35.Name = "xrLabel35";
			xrLabel35.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			xrLabel35.SizeF = new SizeF(641.1752F, 47.83665F);
			xrLabel35.StylePriority.UseBackColor = false;
			xrLabel35.StylePriority.UseBorderDashStyle = false;
			xrLabel35.StylePriority.UseBorders = false;
			xrLabel35.StylePriority.UseFont = false;
			xrLabel35.StylePriority.UseTextAlignment = false;
			xrLabel35.Text = "Data aplicação";
			xrLabel35.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
			// 
			// DetailReport2
			// 
			DetailReport2.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            Detail3,
            GroupHeader4});
			DetailReport2.DataMember = "Consultas";
			DetailReport2.DataSource = bindingSource1;
			DetailReport2.Dpi = 254F;
			DetailReport2.Expanded = false;
			DetailReport2.Level = 5;
			DetailReport2.Name = "DetailReport2";
			// 
			// Detail3
			// 
			Detail3.Controls.AddRange(new XRControl[] {
            xrLabel43,
            xrLabel44,
            xrLabel45});
			Detail3.Dpi = 254F;
			Detail3.HeightF = 68.05476F;
			Detail3.Name = "Detail3";
			// 
			// xrLabel43
			// 
			xrLabel43.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
			xrLabel43.Borders = DevExpress.XtraPrinting.BorderSide.None;
			xrLabel43.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Consultas.Veterinario.Nome", "{0:n}")});
			xrLabel43.Dpi = 254F;
			xrLabel43.Font = new Font("Segoe UI", 9F);
			xrLabel43.LocationFloat = new DevExpress.Utils.PointFloat(644.1755F, 0F);
			xrLabel43.Name = "xrLabel43";
			xrLabel43.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			xrLabel43.SizeF = new SizeF(675.3959F, 68.05475F);
			xrLabel43.StylePriority.UseBorderDashStyle = false;
			xrLabel43.StylePriority.UseBorders = false;
			xrLabel43.StylePriority.UseFont = false;
			xrLabel43.StylePriority.UseTextAlignment = false;
			xrLabel43.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
			// 
			// xrLabel44
			// 
			xrLabel44.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
			xrLabel44.Borders = DevExpress.XtraPrinting.BorderSide.None;
			xrLabel44.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Consultas.Anamnese")});
			xrLabel44.Dpi = 254F;
			xrLabel44.Font = new Font("Segoe UI", 9F);
			xrLabel44.LocationFloat = new DevExpress.Utils.PointFloat(1319.571F, 0F);
			xrLabel44.Name = "xrLabel44";
			xrLabel44.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			xrLabel44.SizeF = new SizeF(670.9282F, 68.05476F);
			xrLabel44.StylePriority.UseBorderDashStyle = false;
			xrLabel44.StylePriority.UseBorders = false;
			xrLabel44.StylePriority.UseFont = false;
			xrLabel44.StylePriority.UseTextAlignment = false;
			xrLabel44.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
			// 
			// xrLabel45
			// 
			xrLabel45.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Consultas.DataConsulta", "{0:dd/MM/yyyy HH:mm}")});
			xrLabel45.Dpi = 254F;
			xrLabel45.Font = new Font("Segoe UI", 9F);
			xrLabel45.LocationFloat = new DevExpress.Utils.PointFloat(2.999877F, 0F);
			xrLabel45.Name = "xrLabel45";
			xrLabel45.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			xrLabel45.SizeF = new SizeF(641.1756F, 68.05475F);
			xrLabel45.StylePriority.UseFont = false;
			xrLabel45.StylePriority.UseTextAlignment = false;
			xrLabel45.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
			// 
			// GroupHeader4
			// 
			GroupHeader4.Controls.AddRange(new XRControl[] {
            xrLabel36,
            xrLabel41,
            xrLabel42,
            xrLabel38});
			GroupHeader4.Dpi = 254F;
			GroupHeader4.HeightF = 114.0445F;
			GroupHeader4.Name = "GroupHeader4";
			// 
			// xrLabel36
			// 
			xrLabel36.BackColor = Color.Silver;
			xrLabel36.Borders = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
			xrLabel36.Dpi = 254F;
			xrLabel36.Font = new Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			xrLabel36.LocationFloat = new DevExpress.Utils.PointFloat(3.000379F, 15.72531F);
			xrLabel36.Name = "xrLabel36";
			xrLabel36.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 5, 0, 0, 254F);
			xrLabel36.SizeF = new SizeF(1987.499F, 50.48248F);
			xrLabel36.StylePriority.UseBackColor = false;
			xrLabel36.StylePriority.UseBorders = false;
			xrLabel36.StylePriority.UseFont = false;
			xrLabel36.StylePriority.UsePadding = false;
			xrLabel36.StylePriority.UseTextAlignment = false;
			xrLabel36.Text = "CONSULTAS";
			xrLabel36.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
			// 
			// xrLabel41
			// 
			xrLabel41.BackColor = Color.Gainsboro;
			xrLabel41.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
			xrLabel41.Borders = DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
			xrLabel41.Dpi = 254F;
			xrLabel41.Font = new Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
			xrLabel41.LocationFloat = new DevExpress.Utils.PointFloat(3.001116F, 66.20778F);
			xrLabel41.Name = "xrLabel41";
			xrLabel41.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			xrLabel41.SizeF = new SizeF(641.1758F, 47.83667F);
			xrLabel41.StylePriority.UseBackColor = false;
			xrLabel41.StylePriority.UseBorderDashStyle = false;
			xrLabel41.StylePriority.UseBorders = false;
			xrLabel41.StylePriority.UseFont = false;
			xrLabel41.StylePriority.UseTextAlignment = false;
			xrLabel41.Text = "Data";
			xrLabel41.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
			// 
			// xrLabel42
			// 
			xrLabel42.BackColor = Color.Gainsboro;
			xrLabel42.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
			xrLabel42.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
			xrLabel42.Dpi = 254F;
			xrLabel42.Font = new Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
			xrLabel42.LocationFloat = new DevExpress.Utils.PointFloat(1319.571F, 66.20778F);
			xrLabel42.Name = "xrLabel42";
			xrLabel42.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			xrLabel42.SizeF = new SizeF(670.9281F, 47.83669F);
			xrLabel42.StylePriority.UseBackColor = false;
			xrLabel42.StylePriority.UseBorderDashStyle = false;
			xrLabel42.StylePriority.UseBorders = false;
			xrLabel42.StylePriority.UseFont = false;
			xrLabel42.StylePriority.UseTextAlignment = false;
			xrLabel42.Text = "Anamnese";
			xrLabel42.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
			// 
			// xrLabel38
			// 
			xrLabel38.BackColor = Color.Gainsboro;
			xrLabel38.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
			xrLabel38.Borders = DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
			xrLabel38.Dpi = 254F;
			xrLabel38.Font = new Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
			xrLabel38.LocationFloat = new DevExpress.Utils.PointFloat(644.1766F, 66.20778F);
			xrLabel38.Name = "xrLabel38";
			xrLabel38.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			xrLabel38.SizeF = new SizeF(675.3948F, 47.83665F);
			xrLabel38.StylePriority.UseBackColor = false;
			xrLabel38.StylePriority.UseBorderDashStyle = false;
			xrLabel38.StylePriority.UseBorders = false;
			xrLabel38.StylePriority.UseFont = false;
			xrLabel38.StylePriority.UseTextAlignment = false;
			xrLabel38.Text = "Veterinário";
			xrLabel38.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
			// 
			// xrCrossBandLine3
			// 
			xrCrossBandLine3.Dpi = 254F;
			xrCrossBandLine3.EndBand = PageFooter;
			xrCrossBandLine3.EndPointFloat = new DevExpress.Utils.PointFloat(1990.5F, 139F);
			xrCrossBandLine3.LocationFloat = new DevExpress.Utils.PointFloat(1990.5F, 0F);
			xrCrossBandLine3.Name = "xrCrossBandLine3";
			xrCrossBandLine3.StartBand = GroupHeader1;
			xrCrossBandLine3.StartPointFloat = new DevExpress.Utils.PointFloat(1990.5F, 0F);
			xrCrossBandLine3.WidthF = 3F;
			// 
			// PageFooter
			// 
			PageFooter.Controls.AddRange(new XRControl[] {
            municipioDataHora});
			PageFooter.Dpi = 254F;
			PageFooter.Expanded = false;
			PageFooter.HeightF = 139F;
			PageFooter.Name = "PageFooter";
			// 
			// municipioDataHora
			// 
			municipioDataHora.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
			municipioDataHora.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
			municipioDataHora.Dpi = 254F;
			municipioDataHora.Font = new Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
			municipioDataHora.LocationFloat = new DevExpress.Utils.PointFloat(3.000059F, 25F);
			municipioDataHora.Name = "municipioDataHora";
			municipioDataHora.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 21, 0, 20, 254F);
			municipioDataHora.SizeF = new SizeF(1987.5F, 113.9824F);
			municipioDataHora.StylePriority.UseBorderDashStyle = false;
			municipioDataHora.StylePriority.UseBorders = false;
			municipioDataHora.StylePriority.UseFont = false;
			municipioDataHora.StylePriority.UsePadding = false;
			municipioDataHora.StylePriority.UseTextAlignment = false;
			municipioDataHora.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomRight;
			// 
			// xrCrossBandLine1
			// 
			xrCrossBandLine1.Dpi = 254F;
			xrCrossBandLine1.EndBand = BottomMargin;
			xrCrossBandLine1.EndPointFloat = new DevExpress.Utils.PointFloat(0F, 0F);
			xrCrossBandLine1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
			xrCrossBandLine1.Name = "xrCrossBandLine1";
			xrCrossBandLine1.StartBand = GroupHeader1;
			xrCrossBandLine1.StartPointFloat = new DevExpress.Utils.PointFloat(0F, 0F);
			xrCrossBandLine1.WidthF = 3F;
			// 
			// vacinaAplicada
			// 
			vacinaAplicada.DataMember = "Vacinacoes";
			vacinaAplicada.Expression = "Iif([Aplicada]==true, \'- Aplicada\',\'- Não aplicada\')";
			vacinaAplicada.Name = "vacinaAplicada";
			// 
			// DetailReport3
			// 
			DetailReport3.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            Detail4});
			DetailReport3.Dpi = 254F;
			DetailReport3.Expanded = false;
			DetailReport3.Level = 2;
			DetailReport3.Name = "DetailReport3";
			// 
			// Detail4
			// 
			Detail4.Controls.AddRange(new XRControl[] {
            xrLabel9,
            xrLabel10,
            xrLabel11,
            xrLabel12,
            xrLabel13,
            xrLabel14,
            xrLabel15,
            xrLabel7,
            xrLabel8,
            xrLabel23,
            xrLabel24,
            xrLabel25,
            xrLabel26,
            xrLabel27,
            xrLabel30});
			Detail4.Dpi = 254F;
			Detail4.HeightF = 302.6832F;
			Detail4.Name = "Detail4";
			// 
			// DetailReport4
			// 
			DetailReport4.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            Detail5});
			DetailReport4.Dpi = 254F;
			DetailReport4.Expanded = false;
			DetailReport4.Level = 0;
			DetailReport4.Name = "DetailReport4";
			// 
			// Detail5
			// 
			Detail5.Controls.AddRange(new XRControl[] {
            xrLabel4,
            xrLabel3,
            xrLabel2,
            xrLabel5,
            xrLabel6,
            xrLabel28,
            xrLabel29,
            xrLabel31,
            xrLabel32});
			Detail5.Dpi = 254F;
			Detail5.HeightF = 235.4792F;
			Detail5.Name = "Detail5";
			// 
			// detailCampoPersonalizado
			// 
			detailCampoPersonalizado.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            Detail6,
            ReportHeader});
			detailCampoPersonalizado.DataMember = "Personalizado.Campos";
			detailCampoPersonalizado.DataSource = bindingSource1;
			detailCampoPersonalizado.Dpi = 254F;
			detailCampoPersonalizado.Expanded = false;
			detailCampoPersonalizado.FilterString = "[ExibirImpressao] = True";
			detailCampoPersonalizado.Level = 1;
			detailCampoPersonalizado.Name = "detailCampoPersonalizado";
			// 
			// Detail6
			// 
			Detail6.Controls.AddRange(new XRControl[] {
            xrRichText24});
			Detail6.Dpi = 254F;
			Detail6.HeightF = 53.16655F;
			Detail6.Name = "Detail6";
			// 
			// xrRichText24
			// 
			xrRichText24.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
			xrRichText24.Borders = DevExpress.XtraPrinting.BorderSide.None;
			xrRichText24.Dpi = 254F;
			xrRichText24.Font = new Font("Segoe UI", 9F);
			xrRichText24.LocationFloat = new DevExpress.Utils.PointFloat(3.001109F, 0F);
			xrRichText24.Name = "xrRichText24";
			xrRichText24.Padding = new DevExpress.XtraPrinting.PaddingInfo(11, 5, 0, 0, 254F);
			xrRichText24.SerializableRtfString = resources.GetString("xrRichText24.SerializableRtfString");
			xrRichText24.SizeF = new SizeF(1987.498F, 53.16655F);
			xrRichText24.StylePriority.UseBorderDashStyle = false;
			xrRichText24.StylePriority.UseBorders = false;
			xrRichText24.StylePriority.UseFont = false;
			xrRichText24.StylePriority.UsePadding = false;
			// 
			// ReportHeader
			// 
			ReportHeader.Controls.AddRange(new XRControl[] {
            xrLabel48});
			ReportHeader.Dpi = 254F;
			ReportHeader.HeightF = 47.83655F;
			ReportHeader.Name = "ReportHeader";
			// 
			// xrLabel48
			// 
			xrLabel48.BackColor = Color.Transparent;
			xrLabel48.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
			xrLabel48.Borders = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
			xrLabel48.Dpi = 254F;
			xrLabel48.Font = new Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
			xrLabel48.LocationFloat = new DevExpress.Utils.PointFloat(3.001109F, 0F);
			xrLabel48.Multiline = true;
			xrLabel48.Name = "xrLabel48";
			xrLabel48.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			xrLabel48.SizeF = new SizeF(1987.498F, 47.83655F);
			xrLabel48.StylePriority.UseBackColor = false;
			xrLabel48.StylePriority.UseBorderDashStyle = false;
			xrLabel48.StylePriority.UseBorders = false;
			xrLabel48.StylePriority.UseFont = false;
			xrLabel48.StylePriority.UseTextAlignment = false;
			xrLabel48.Text = "OUTRAS INFORMAÇÕES";
			xrLabel48.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
			// 
			// ImpressoFichaClinicaAnimal
			// 
			Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            Detail,
            TopMargin,
            BottomMargin,
            GroupHeader1,
            DetailReport1,
            DetailReport,
            DetailReport2,
            PageFooter,
            DetailReport3,
            DetailReport4,
            detailCampoPersonalizado});
			CalculatedFields.AddRange(new CalculatedField[] {
            castrado,
            vacinaAplicada});
			CrossBandControls.AddRange(new XRCrossBandControl[] {
            xrCrossBandLine1,
            xrCrossBandLine3});
			DataSource = bindingSource1;
			Dpi = 254F;
			Margins = new System.Drawing.Printing.Margins(49, 56, 46, 50);
			PageHeight = 2970;
			PageWidth = 2100;
			PaperKind = System.Drawing.Printing.PaperKind.A4;
			ReportUnit = ReportUnit.TenthsOfAMillimeter;
			Version = "15.2";
			((ISupportInitialize)(bindingSource1)).EndInit();
			((ISupportInitialize)(bindingSource2)).EndInit();
			((ISupportInitialize)(xrRichText24)).EndInit();
			((ISupportInitialize)(this)).EndInit();
		}
	}
}
