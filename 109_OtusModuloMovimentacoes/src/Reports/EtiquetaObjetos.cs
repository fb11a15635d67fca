/*
 * Turns one movement into a sheet of object labels printed with a DevExpress report. The
 * constructor stores the movement and builds the layout. Processar then flattens the movement into
 * one row per object, binds those rows and renders the document. Each row repeats the movement's
 * header data, so the labels differ only in the object fields.
 */
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.Interfaces;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;

namespace Otus.Modulo.Movimentacoes.Reports
{
	public class EtiquetaObjetos : RelatorioMovimentacao
	{
		private readonly MovimentacaoDto _movimentacaoDto;
		private IContainer components;
		private DetailBand Detail;
		private TopMarginBand TopMargin;
		private BottomMarginBand BottomMargin;
		private System.Windows.Forms.BindingSource bindingSource1;
		private XRShape xrShape1;
		private XRLabel xrLabel39;
		private XRLabel xrLabel41;
		private XRLabel xrLabel8;
		private XRLabel xrLabel9;
		private XRLabel xrLabel7;
		private XRLabel xrLabel6;
		private XRLabel xrLabel3;
		private XRLabel xrLabel2;
		private XRLabel xrLabel1;
		private XRLabel xrLabel5;
		private XRLabel xrLabel4;
		private XRLabel xrLabel17;
		private XRLabel xrLabel18;
		private XRLabel xrLabel14;
		private XRLabel xrLabel13;
		private XRLabel xrLabel12;
		private XRLabel xrLabel11;
		private XRLabel xrLabel10;

		public override string Descricao => "Etiqueta de objetos";

		public override bool ExibirNoModuloRelatorios => false;

		/// <summary>
		/// Only stores the movement; nothing is read from it until Processar runs.
		/// </summary>
		public EtiquetaObjetos(MovimentacaoDto movimentacaoDto)
		{
			this._movimentacaoDto = movimentacaoDto;
			this.InitializeComponent();
		}

		public override XtraReport Processar()
		{
			// An empty object list would produce a report with no labels, so it is rejected before
			// any row is built.
			if (!this._movimentacaoDto.Objetos.Any<MovimentacaoObjetoDto>())
			{
				throw new Exception("Movimentação sem objetos");
			}

			List<EtiquetaObjetoDto> value = new List<EtiquetaObjetoDto>();
			foreach (MovimentacaoObjetoDto current in this._movimentacaoDto.Objetos)
			{
				// When the delivery address is an EnderecoDtoNull, the main address is used
				// instead. Telefone joins three texts with single spaces, so empty parts leave
				// extra spaces.
				value.Add(new EtiquetaObjetoDto
				{
					Numero = this._movimentacaoDto.Numero,
					DataEmissao = this._movimentacaoDto.DataHoraEmissao,
					DataPrevisao = this._movimentacaoDto.DataHoraPrevisao,
					Cliente = this._movimentacaoDto.Pessoa.Nome,
					Endereco = (HelperObject.IsNot<EnderecoDtoNull>(this._movimentacaoDto.Pessoa.EnderecoEntregaPrincipal) ? this._movimentacaoDto.Pessoa.EnderecoEntregaPrincipal.ToText : this._movimentacaoDto.Pessoa.EnderecoPrincipal.ToText),
					Telefone = string.Format("{0} {1} {2}", new object[]
					{
						this._movimentacaoDto.Pessoa.CelularesToText,
						this._movimentacaoDto.Pessoa.TelefonePrincipal.ToText,
						this._movimentacaoDto.Pessoa.TelefoneWhatsApp.ToText
					}),
					Emitente = this._movimentacaoDto.Empresa.Nome,
					Prioridade = this._movimentacaoDto.Prioridade.Descricao,
					DescricaoObjeto = current.Objeto.Descricao,
					DadosObjeto = current.DadosCompletosToText
				});
			}

			// This replaces the design-time bindingSource and must come before CreateDocument,
			// which renders one Detail band per row.
			this.DataSource = value;
			this.ShowPrintMarginsWarning = false;
			base.CreateDocument();

			return this;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Sizes are in tenths of a millimetre (Dpi 254, TenthsOfAMillimeter), so A4 is 2100 by
		/// 2970 and each label band is 545.04, about 54.5 mm, high. Each caption at x≈25 pairs with
		/// a bound value at x≈204. Numero uses {0:000000000}, so 123 prints as 000000123.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			DevExpress.XtraPrinting.Shape.ShapeRectangle shapeRectangle1 = new DevExpress.XtraPrinting.Shape.ShapeRectangle();
			this.Detail = new DetailBand();
			this.xrLabel14 = new XRLabel();
			this.xrLabel13 = new XRLabel();
			this.xrLabel12 = new XRLabel();
			this.xrLabel11 = new XRLabel();
			this.xrLabel10 = new XRLabel();
			this.xrLabel17 = new XRLabel();
			this.xrLabel18 = new XRLabel();
			this.xrLabel5 = new XRLabel();
			this.xrLabel4 = new XRLabel();
			this.xrLabel8 = new XRLabel();
			this.xrLabel9 = new XRLabel();
			this.xrLabel7 = new XRLabel();
			this.xrLabel6 = new XRLabel();
			this.xrLabel3 = new XRLabel();
			this.xrLabel2 = new XRLabel();
			this.xrLabel1 = new XRLabel();
			this.xrLabel41 = new XRLabel();
			this.xrLabel39 = new XRLabel();
			this.xrShape1 = new XRShape();
			this.TopMargin = new TopMarginBand();
			this.BottomMargin = new BottomMarginBand();
			this.bindingSource1 = new System.Windows.Forms.BindingSource(this.components);
			((ISupportInitialize)(this.bindingSource1)).BeginInit();
			((ISupportInitialize)(this)).BeginInit();
			this.Detail.Controls.AddRange(new XRControl[]
			{
				this.xrLabel14,
				this.xrLabel13,
				this.xrLabel12,
				this.xrLabel11,
				this.xrLabel10,
				this.xrLabel17,
				this.xrLabel18,
				this.xrLabel5,
				this.xrLabel4,
				this.xrLabel8,
				this.xrLabel9,
				this.xrLabel7,
				this.xrLabel6,
				this.xrLabel3,
				this.xrLabel2,
				this.xrLabel1,
				this.xrLabel41,
				this.xrLabel39,
				this.xrShape1
			});
			this.Detail.Dpi = 254f;
			this.Detail.HeightF = 545.0417f;
			this.Detail.MultiColumn.Layout = ColumnLayout.AcrossThenDown;
			this.Detail.MultiColumn.Mode = MultiColumnMode.UseColumnCount;
			this.Detail.Name = "Detail";
			this.Detail.Padding = new PaddingInfo(0, 0, 0, 0, 254f);
			this.Detail.TextAlignment = TextAlignment.TopLeft;
			this.xrLabel14.Borders = BorderSide.None;
			this.xrLabel14.CanGrow = false;
			this.xrLabel14.DataBindings.AddRange(new XRBinding[]
			{
				new XRBinding("Text", null, "Prioridade")
			});
			this.xrLabel14.Dpi = 254f;
			this.xrLabel14.Font = new Font("Segoe UI Semibold", 11f);
			this.xrLabel14.LocationFloat = new DevExpress.Utils.PointFloat(648.2742f, 303.6874f);
			this.xrLabel14.Name = "xrLabel14";
			this.xrLabel14.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
			this.xrLabel14.SizeF = new SizeF(233.4366f, 57.93747f);
			this.xrLabel14.StylePriority.UseBorders = false;
			this.xrLabel14.StylePriority.UseFont = false;
			this.xrLabel14.StylePriority.UseTextAlignment = false;
			this.xrLabel14.TextAlignment = TextAlignment.MiddleLeft;
			this.xrLabel14.WordWrap = false;
			this.xrLabel13.Borders = BorderSide.None;
			this.xrLabel13.Dpi = 254f;
			this.xrLabel13.Font = new Font("Segoe UI", 9f);
			this.xrLabel13.LocationFloat = new DevExpress.Utils.PointFloat(469.4999f, 303.6874f);
			this.xrLabel13.Multiline = true;
			this.xrLabel13.Name = "xrLabel13";
			this.xrLabel13.Padding = new PaddingInfo(5, 10, 0, 0, 254f);
			this.xrLabel13.SizeF = new SizeF(178.7739f, 57.93747f);
			this.xrLabel13.StylePriority.UseBorders = false;
			this.xrLabel13.StylePriority.UseFont = false;
			this.xrLabel13.StylePriority.UsePadding = false;
			this.xrLabel13.StylePriority.UseTextAlignment = false;
			this.xrLabel13.Text = "Prioridade:";
			this.xrLabel13.TextAlignment = TextAlignment.MiddleRight;
			this.xrLabel12.Borders = BorderSide.None;
			this.xrLabel12.CanGrow = false;
			this.xrLabel12.DataBindings.AddRange(new XRBinding[]
			{
				new XRBinding("Text", null, "DadosObjeto")
			});
			this.xrLabel12.Dpi = 254f;
			this.xrLabel12.Font = new Font("Segoe UI Semibold", 11f);
			this.xrLabel12.LocationFloat = new DevExpress.Utils.PointFloat(203.7742f, 419.5624f);
			this.xrLabel12.Name = "xrLabel12";
			this.xrLabel12.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
			this.xrLabel12.SizeF = new SizeF(1619.225f, 115.875f);
			this.xrLabel12.StylePriority.UseBorders = false;
			this.xrLabel12.StylePriority.UseFont = false;
			this.xrLabel12.StylePriority.UseTextAlignment = false;
			this.xrLabel12.TextAlignment = TextAlignment.TopLeft;
			this.xrLabel11.Borders = BorderSide.None;
			this.xrLabel11.CanGrow = false;
			this.xrLabel11.DataBindings.AddRange(new XRBinding[]
			{
				new XRBinding("Text", null, "DescricaoObjeto")
			});
			this.xrLabel11.Dpi = 254f;
			this.xrLabel11.Font = new Font("Segoe UI Semibold", 11f);
			this.xrLabel11.LocationFloat = new DevExpress.Utils.PointFloat(203.7742f, 361.6249f);
			this.xrLabel11.Name = "xrLabel11";
			this.xrLabel11.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
			this.xrLabel11.SizeF = new SizeF(1619.225f, 57.93747f);
			this.xrLabel11.StylePriority.UseBorders = false;
			this.xrLabel11.StylePriority.UseFont = false;
			this.xrLabel11.StylePriority.UseTextAlignment = false;
			this.xrLabel11.TextAlignment = TextAlignment.TopLeft;
			this.xrLabel11.WordWrap = false;
			this.xrLabel10.Borders = BorderSide.None;
			this.xrLabel10.Dpi = 254f;
			this.xrLabel10.Font = new Font("Segoe UI", 9f);
			this.xrLabel10.LocationFloat = new DevExpress.Utils.PointFloat(24.99989f, 361.6249f);
			this.xrLabel10.Multiline = true;
			this.xrLabel10.Name = "xrLabel10";
			this.xrLabel10.Padding = new PaddingInfo(5, 10, 0, 0, 254f);
			this.xrLabel10.SizeF = new SizeF(178.774f, 57.93747f);
			this.xrLabel10.StylePriority.UseBorders = false;
			this.xrLabel10.StylePriority.UseFont = false;
			this.xrLabel10.StylePriority.UsePadding = false;
			this.xrLabel10.StylePriority.UseTextAlignment = false;
			this.xrLabel10.Text = "Objeto:";
			this.xrLabel10.TextAlignment = TextAlignment.MiddleRight;
			this.xrLabel17.Borders = BorderSide.None;
			this.xrLabel17.CanGrow = false;
			this.xrLabel17.DataBindings.AddRange(new XRBinding[]
			{
				new XRBinding("Text", null, "DataPrevisao", "{0:dd/MM/yyyy}")
			});
			this.xrLabel17.Dpi = 254f;
			this.xrLabel17.Font = new Font("Segoe UI Semibold", 11f);
			this.xrLabel17.LocationFloat = new DevExpress.Utils.PointFloat(1589.563f, 303.6874f);
			this.xrLabel17.Name = "xrLabel17";
			this.xrLabel17.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
			this.xrLabel17.SizeF = new SizeF(233.4366f, 57.93747f);
			this.xrLabel17.StylePriority.UseBorders = false;
			this.xrLabel17.StylePriority.UseFont = false;
			this.xrLabel17.StylePriority.UseTextAlignment = false;
			this.xrLabel17.TextAlignment = TextAlignment.MiddleLeft;
			this.xrLabel17.WordWrap = false;
			this.xrLabel18.Borders = BorderSide.None;
			this.xrLabel18.Dpi = 254f;
			this.xrLabel18.Font = new Font("Segoe UI", 9f);
			this.xrLabel18.LocationFloat = new DevExpress.Utils.PointFloat(1410.789f, 303.6874f);
			this.xrLabel18.Multiline = true;
			this.xrLabel18.Name = "xrLabel18";
			this.xrLabel18.Padding = new PaddingInfo(5, 10, 0, 0, 254f);
			this.xrLabel18.SizeF = new SizeF(178.774f, 57.93747f);
			this.xrLabel18.StylePriority.UseBorders = false;
			this.xrLabel18.StylePriority.UseFont = false;
			this.xrLabel18.StylePriority.UsePadding = false;
			this.xrLabel18.StylePriority.UseTextAlignment = false;
			this.xrLabel18.Text = "Previsão:";
			this.xrLabel18.TextAlignment = TextAlignment.MiddleRight;
			this.xrLabel5.Borders = BorderSide.None;
			this.xrLabel5.CanGrow = false;
			this.xrLabel5.DataBindings.AddRange(new XRBinding[]
			{
				new XRBinding("Text", null, "Telefone")
			});
			this.xrLabel5.Dpi = 254f;
			this.xrLabel5.Font = new Font("Segoe UI Semibold", 11f);
			this.xrLabel5.LocationFloat = new DevExpress.Utils.PointFloat(203.7739f, 245.7499f);
			this.xrLabel5.Name = "xrLabel5";
			this.xrLabel5.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
			this.xrLabel5.SizeF = new SizeF(1619.226f, 57.93748f);
			this.xrLabel5.StylePriority.UseBorders = false;
			this.xrLabel5.StylePriority.UseFont = false;
			this.xrLabel5.StylePriority.UseTextAlignment = false;
			this.xrLabel5.TextAlignment = TextAlignment.TopLeft;
			this.xrLabel4.Borders = BorderSide.None;
			this.xrLabel4.Dpi = 254f;
			this.xrLabel4.Font = new Font("Segoe UI", 9f);
			this.xrLabel4.LocationFloat = new DevExpress.Utils.PointFloat(25.00005f, 245.7499f);
			this.xrLabel4.Multiline = true;
			this.xrLabel4.Name = "xrLabel4";
			this.xrLabel4.Padding = new PaddingInfo(5, 10, 0, 0, 254f);
			this.xrLabel4.SizeF = new SizeF(178.774f, 57.9375f);
			this.xrLabel4.StylePriority.UseBorders = false;
			this.xrLabel4.StylePriority.UseFont = false;
			this.xrLabel4.StylePriority.UsePadding = false;
			this.xrLabel4.StylePriority.UseTextAlignment = false;
			this.xrLabel4.Text = "Telefone:";
			this.xrLabel4.TextAlignment = TextAlignment.MiddleRight;
			this.xrLabel8.Borders = BorderSide.None;
			this.xrLabel8.Dpi = 254f;
			this.xrLabel8.Font = new Font("Segoe UI", 9f);
			this.xrLabel8.LocationFloat = new DevExpress.Utils.PointFloat(951.0415f, 303.6874f);
			this.xrLabel8.Multiline = true;
			this.xrLabel8.Name = "xrLabel8";
			this.xrLabel8.Padding = new PaddingInfo(5, 10, 0, 0, 254f);
			this.xrLabel8.SizeF = new SizeF(178.774f, 57.93747f);
			this.xrLabel8.StylePriority.UseBorders = false;
			this.xrLabel8.StylePriority.UseFont = false;
			this.xrLabel8.StylePriority.UsePadding = false;
			this.xrLabel8.StylePriority.UseTextAlignment = false;
			this.xrLabel8.Text = "Emissão:";
			this.xrLabel8.TextAlignment = TextAlignment.MiddleRight;
			this.xrLabel9.Borders = BorderSide.None;
			this.xrLabel9.CanGrow = false;
			this.xrLabel9.DataBindings.AddRange(new XRBinding[]
			{
				new XRBinding("Text", null, "DataEmissao", "{0:dd/MM/yyyy}")
			});
			this.xrLabel9.Dpi = 254f;
			this.xrLabel9.Font = new Font("Segoe UI Semibold", 11f);
			this.xrLabel9.LocationFloat = new DevExpress.Utils.PointFloat(1129.816f, 303.6874f);
			this.xrLabel9.Name = "xrLabel9";
			this.xrLabel9.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
			this.xrLabel9.SizeF = new SizeF(254.6032f, 57.93747f);
			this.xrLabel9.StylePriority.UseBorders = false;
			this.xrLabel9.StylePriority.UseFont = false;
			this.xrLabel9.StylePriority.UseTextAlignment = false;
			this.xrLabel9.TextAlignment = TextAlignment.MiddleLeft;
			this.xrLabel9.WordWrap = false;
			this.xrLabel7.Borders = BorderSide.None;
			this.xrLabel7.CanGrow = false;
			this.xrLabel7.DataBindings.AddRange(new XRBinding[]
			{
				new XRBinding("Text", null, "Numero", "{0:000000000}")
			});
			this.xrLabel7.Dpi = 254f;
			this.xrLabel7.Font = new Font("Segoe UI Semibold", 11f);
			this.xrLabel7.LocationFloat = new DevExpress.Utils.PointFloat(203.7739f, 303.6874f);
			this.xrLabel7.Name = "xrLabel7";
			this.xrLabel7.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
			this.xrLabel7.SizeF = new SizeF(254.6032f, 57.93747f);
			this.xrLabel7.StylePriority.UseBorders = false;
			this.xrLabel7.StylePriority.UseFont = false;
			this.xrLabel7.StylePriority.UseTextAlignment = false;
			this.xrLabel7.TextAlignment = TextAlignment.MiddleLeft;
			this.xrLabel7.WordWrap = false;
			this.xrLabel6.Borders = BorderSide.None;
			this.xrLabel6.Dpi = 254f;
			this.xrLabel6.Font = new Font("Segoe UI", 9f);
			this.xrLabel6.LocationFloat = new DevExpress.Utils.PointFloat(24.99993f, 303.6874f);
			this.xrLabel6.Multiline = true;
			this.xrLabel6.Name = "xrLabel6";
			this.xrLabel6.Padding = new PaddingInfo(5, 10, 0, 0, 254f);
			this.xrLabel6.SizeF = new SizeF(178.774f, 57.9375f);
			this.xrLabel6.StylePriority.UseBorders = false;
			this.xrLabel6.StylePriority.UseFont = false;
			this.xrLabel6.StylePriority.UsePadding = false;
			this.xrLabel6.StylePriority.UseTextAlignment = false;
			this.xrLabel6.Text = "DAV-OS:";
			this.xrLabel6.TextAlignment = TextAlignment.MiddleRight;
			this.xrLabel3.Borders = BorderSide.None;
			this.xrLabel3.CanGrow = false;
			this.xrLabel3.DataBindings.AddRange(new XRBinding[]
			{
				new XRBinding("Text", null, "Emitente")
			});
			this.xrLabel3.Dpi = 254f;
			this.xrLabel3.Font = new Font("Segoe UI Semibold", 11f);
			this.xrLabel3.LocationFloat = new DevExpress.Utils.PointFloat(25.00001f, 8.999994f);
			this.xrLabel3.Name = "xrLabel3";
			this.xrLabel3.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
			this.xrLabel3.SizeF = new SizeF(1798f, 53.9375f);
			this.xrLabel3.StylePriority.UseBorders = false;
			this.xrLabel3.StylePriority.UseFont = false;
			this.xrLabel3.StylePriority.UseTextAlignment = false;
			this.xrLabel3.TextAlignment = TextAlignment.MiddleCenter;
			this.xrLabel3.WordWrap = false;
			this.xrLabel2.Borders = BorderSide.None;
			this.xrLabel2.CanGrow = false;
			this.xrLabel2.DataBindings.AddRange(new XRBinding[]
			{
				new XRBinding("Text", null, "Endereco")
			});
			this.xrLabel2.Dpi = 254f;
			this.xrLabel2.Font = new Font("Segoe UI Semibold", 11f);
			this.xrLabel2.LocationFloat = new DevExpress.Utils.PointFloat(203.7741f, 129.875f);
			this.xrLabel2.Name = "xrLabel2";
			this.xrLabel2.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
			this.xrLabel2.SizeF = new SizeF(1619.225f, 115.875f);
			this.xrLabel2.StylePriority.UseBorders = false;
			this.xrLabel2.StylePriority.UseFont = false;
			this.xrLabel2.StylePriority.UseTextAlignment = false;
			this.xrLabel2.TextAlignment = TextAlignment.BottomJustify;
			this.xrLabel1.Borders = BorderSide.None;
			this.xrLabel1.Dpi = 254f;
			this.xrLabel1.Font = new Font("Segoe UI", 9f);
			this.xrLabel1.LocationFloat = new DevExpress.Utils.PointFloat(25.00005f, 129.875f);
			this.xrLabel1.Multiline = true;
			this.xrLabel1.Name = "xrLabel1";
			this.xrLabel1.Padding = new PaddingInfo(5, 10, 0, 0, 254f);
			this.xrLabel1.SizeF = new SizeF(178.774f, 57.9375f);
			this.xrLabel1.StylePriority.UseBorders = false;
			this.xrLabel1.StylePriority.UseFont = false;
			this.xrLabel1.StylePriority.UsePadding = false;
			this.xrLabel1.StylePriority.UseTextAlignment = false;
			this.xrLabel1.Text = "Endereço:";
			this.xrLabel1.TextAlignment = TextAlignment.MiddleRight;
			this.xrLabel41.Borders = BorderSide.None;
			this.xrLabel41.CanGrow = false;
			this.xrLabel41.DataBindings.AddRange(new XRBinding[]
			{
				new XRBinding("Text", null, "Cliente")
			});
			this.xrLabel41.Dpi = 254f;
			this.xrLabel41.Font = new Font("Segoe UI Semibold", 11f);
			this.xrLabel41.LocationFloat = new DevExpress.Utils.PointFloat(203.774f, 71.93752f);
			this.xrLabel41.Name = "xrLabel41";
			this.xrLabel41.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
			this.xrLabel41.SizeF = new SizeF(1619.226f, 57.93748f);
			this.xrLabel41.StylePriority.UseBorders = false;
			this.xrLabel41.StylePriority.UseFont = false;
			this.xrLabel41.StylePriority.UseTextAlignment = false;
			this.xrLabel41.TextAlignment = TextAlignment.TopLeft;
			this.xrLabel41.WordWrap = false;
			this.xrLabel39.Borders = BorderSide.None;
			this.xrLabel39.Dpi = 254f;
			this.xrLabel39.Font = new Font("Segoe UI", 9f);
			this.xrLabel39.LocationFloat = new DevExpress.Utils.PointFloat(25.00001f, 71.93751f);
			this.xrLabel39.Multiline = true;
			this.xrLabel39.Name = "xrLabel39";
			this.xrLabel39.Padding = new PaddingInfo(5, 10, 0, 0, 254f);
			this.xrLabel39.SizeF = new SizeF(178.774f, 57.9375f);
			this.xrLabel39.StylePriority.UseBorders = false;
			this.xrLabel39.StylePriority.UseFont = false;
			this.xrLabel39.StylePriority.UsePadding = false;
			this.xrLabel39.StylePriority.UseTextAlignment = false;
			this.xrLabel39.Text = "Cliente:";
			this.xrLabel39.TextAlignment = TextAlignment.MiddleRight;
			this.xrShape1.Dpi = 254f;
			this.xrShape1.LineStyle = System.Drawing.Drawing2D.DashStyle.Dash;
			this.xrShape1.LocationFloat = new DevExpress.Utils.PointFloat(7f, 4f);
			this.xrShape1.Name = "xrShape1";
			this.xrShape1.Shape = shapeRectangle1;
			this.xrShape1.SizeF = new SizeF(1838f, 535.4374f);
			this.TopMargin.Dpi = 254f;
			this.TopMargin.HeightF = 101f;
			this.TopMargin.Name = "TopMargin";
			this.TopMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254f);
			this.TopMargin.TextAlignment = TextAlignment.TopLeft;
			this.BottomMargin.Dpi = 254f;
			this.BottomMargin.HeightF = 80f;
			this.BottomMargin.Name = "BottomMargin";
			this.BottomMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254f);
			this.BottomMargin.TextAlignment = TextAlignment.TopLeft;
			this.bindingSource1.DataSource = typeof(EtiquetaObjetoDto);
			this.Bands.AddRange(new Band[]
			{
				this.Detail,
				this.TopMargin,
				this.BottomMargin
			});
			this.DataSource = this.bindingSource1;
			this.Dpi = 254f;
			this.Margins = new System.Drawing.Printing.Margins(151, 101, 101, 80);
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
