/*
 * Builds a portrait A4 report of fuel tanks from `TanqueDto` rows. The header band has two rows of
 * captions; "Estoque" spans the Volume and Nível columns. Each detail row shows number,
 * description, capacity, stock and percent level, sorted by `Numero`. `InitializeComponent` binds
 * the layout to an `ObjectDataSource` typed as `TanqueDto`. At runtime that source is replaced,
 * either by `ComDataSource` with caller data or by `ObterRelatorio` with tanks fetched through the
 * service channel.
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
using MelriRa.Application.Main.Dto.Cadastros.PostosCombustiveis;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Report;
using MelriRa.Infrastructure.Crosscutting.Report.Events;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels.Tipos;

namespace Otus.Modulo.Relatorios.Reports.PostoCombustivel
{
    public class ResumoPeriodoTanques : XtraReport, IRelatorioParametros
    {
        /// <summary>
        /// Backing field for `Favorito`; only the property setter publishes the change.
        /// </summary>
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
        private XRLabel xrLabel16;
        private XRLabel xrLabel24;
        private XRControlStyle evenStyle;
        private XRControlStyle oddStyle;
        private XRLabel xrLabel11;
        private XRLabel xrLabel14;
        private XRLabel xrLabel3;
        private XRLabel xrLabel1;
        private ReportHeaderBand ReportHeader;
        private XRLabel xrLabel12;
        private XRLabel xrLabel13;
        private XRLabel xrLabel9;
        private XRLabel xrLabel10;
        private XRLabel xrLabel7;

        public IList<TipoViewModelBase> Parametros { get; protected set; } = new List<TipoViewModelBase>();

        public ResumoPeriodoTanques()
        {
            InitializeComponent();
        }

        public string TituloRelatorio
        {
            get { return "Resumo simplificado tanques"; }
        }

        public string SubTituloRelatorio
        {
            get { return string.Empty; }
        }

        public bool Retrato
        {
            get { return true; }
        }

        public string DescricaoDetalhada
        {
            get { return "Relatório do resumo dos tanques."; }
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

                // Publishes on every assignment, even when the value is unchanged.
                DadosSistema.GetEventPublisher()
                    .Publish(new FavoritouRelatorioEvent(this, value));
            }
        }

        public ResumoPeriodoTanques ComDataSource(object dataSource)
        {
            // Replaces the design-time `objectDataSource1` and returns this instance so calls can
            // be chained.
            DataSource = dataSource;
            return this;
        }

        public async Task<XtraReport> ObterRelatorio()
        {
            // If the awaited call throws, the exception leaves `ObterRelatorio` and `DataSource`
            // is not reassigned.
            DataSource = await DadosSistema.GetService()
                    .Canal<IPostoCombustivelRelatorioModuleService, Task<IEnumerable<TanqueDto>>>(service =>
                    {
                        return service.ObterTanques();
                    }
                );

            return this;
        }

        protected override void Dispose(bool disposing)
        {
            // `components` owns `objectDataSource1`, which is constructed with this container.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Dpi 254 with `ReportUnit.TenthsOfAMillimeter` puts coordinates in tenths of a
        /// millimetre. `PageWidth` 2100 is 210 mm, and a detail row is 58.42. The header's 116.84
        /// is two such rows, and `xrLabel7` spans 1351.417 + 748.58 ≈ 2100.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.Detail = new DetailBand();
            this.xrLabel12 = new XRLabel();
            this.xrLabel13 = new XRLabel();
            this.xrLabel3 = new XRLabel();
            this.xrLabel1 = new XRLabel();
            this.xrLabel14 = new XRLabel();
            this.xrLabel24 = new XRLabel();
            this.xrLabel16 = new XRLabel();
            this.xrLabel11 = new XRLabel();
            this.TopMargin = new TopMarginBand();
            this.BottomMargin = new BottomMarginBand();
            this.objectDataSource1 = new ObjectDataSource(this.components);
            this.Title = new XRControlStyle();
            this.FieldCaption = new XRControlStyle();
            this.PageInfo = new XRControlStyle();
            this.DataField = new XRControlStyle();
            this.evenStyle = new XRControlStyle();
            this.oddStyle = new XRControlStyle();
            this.ReportHeader = new ReportHeaderBand();
            this.xrLabel9 = new XRLabel();
            this.xrLabel10 = new XRLabel();
            this.xrLabel7 = new XRLabel();
            ((ISupportInitialize)(this.objectDataSource1)).BeginInit();
            ((ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            this.Detail.Controls.AddRange(new XRControl[] {
            this.xrLabel12,
            this.xrLabel13,
            this.xrLabel3,
            this.xrLabel1,
            this.xrLabel14});
            this.Detail.Dpi = 254F;
            this.Detail.Font = new Font("Segoe UI", 10F);
            this.Detail.HeightF = 58.42001F;
            this.Detail.KeepTogetherWithDetailReports = true;
            this.Detail.Name = "Detail";
            this.Detail.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            this.Detail.SortFields.AddRange(new GroupField[] {
            new GroupField("Numero", XRColumnSortOrder.Ascending)});
            this.Detail.StylePriority.UseBorderColor = false;
            this.Detail.StylePriority.UseBorderDashStyle = false;
            this.Detail.StylePriority.UseBorders = false;
            this.Detail.StylePriority.UseBorderWidth = false;
            this.Detail.StylePriority.UseFont = false;
            this.Detail.StylePriority.UseForeColor = false;
            this.Detail.StylePriority.UsePadding = false;
            this.Detail.StylePriority.UseTextAlignment = false;
            this.Detail.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrLabel12
            // 
            this.xrLabel12.BackColor = Color.Transparent;
            this.xrLabel12.Borders = BorderSide.None;
            this.xrLabel12.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "NivelPercentualEstoque")});
            this.xrLabel12.Dpi = 254F;
            this.xrLabel12.Font = new Font("Segoe UI Semibold", 11F);
            this.xrLabel12.LocationFloat = new PointFloat(1740.167F, 0F);
            this.xrLabel12.Name = "xrLabel12";
            this.xrLabel12.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel12.SizeF = new SizeF(359.6455F, 58.42F);
            this.xrLabel12.StylePriority.UseBackColor = false;
            this.xrLabel12.StylePriority.UseBorders = false;
            this.xrLabel12.StylePriority.UseFont = false;
            this.xrLabel12.StylePriority.UseTextAlignment = false;
            this.xrLabel12.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabel13
            // 
            this.xrLabel13.BackColor = Color.Transparent;
            this.xrLabel13.Borders = BorderSide.None;
            this.xrLabel13.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "QuantidadeEstoque", "{0:n3}")});
            this.xrLabel13.Dpi = 254F;
            this.xrLabel13.Font = new Font("Segoe UI Semibold", 11F);
            this.xrLabel13.LocationFloat = new PointFloat(1351.417F, 0F);
            this.xrLabel13.Name = "xrLabel13";
            this.xrLabel13.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel13.SizeF = new SizeF(388.7495F, 58.42F);
            this.xrLabel13.StylePriority.UseBackColor = false;
            this.xrLabel13.StylePriority.UseBorders = false;
            this.xrLabel13.StylePriority.UseFont = false;
            this.xrLabel13.StylePriority.UseTextAlignment = false;
            this.xrLabel13.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabel3
            // 
            this.xrLabel3.BackColor = Color.Transparent;
            this.xrLabel3.Borders = BorderSide.None;
            this.xrLabel3.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "CapacidadeNominal", "{0:n3}")});
            this.xrLabel3.Dpi = 254F;
            this.xrLabel3.Font = new Font("Segoe UI Semibold", 11F);
            this.xrLabel3.LocationFloat = new PointFloat(843.6047F, 0F);
            this.xrLabel3.Name = "xrLabel3";
            this.xrLabel3.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel3.SizeF = new SizeF(507.8126F, 58.42F);
            this.xrLabel3.StylePriority.UseBackColor = false;
            this.xrLabel3.StylePriority.UseBorders = false;
            this.xrLabel3.StylePriority.UseFont = false;
            this.xrLabel3.StylePriority.UseTextAlignment = false;
            this.xrLabel3.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabel1
            // 
            this.xrLabel1.BackColor = Color.Transparent;
            this.xrLabel1.Borders = BorderSide.None;
            this.xrLabel1.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Descricao")});
            this.xrLabel1.Dpi = 254F;
            this.xrLabel1.Font = new Font("Segoe UI Semibold", 11F);
            this.xrLabel1.LocationFloat = new PointFloat(166.4998F, 0F);
            this.xrLabel1.Name = "xrLabel1";
            this.xrLabel1.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel1.SizeF = new SizeF(677.1049F, 58.42F);
            this.xrLabel1.StylePriority.UseBackColor = false;
            this.xrLabel1.StylePriority.UseBorders = false;
            this.xrLabel1.StylePriority.UseFont = false;
            this.xrLabel1.StylePriority.UseTextAlignment = false;
            this.xrLabel1.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel14
            // 
            this.xrLabel14.BackColor = Color.Transparent;
            this.xrLabel14.Borders = BorderSide.None;
            this.xrLabel14.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Bombas.Numero")});
            this.xrLabel14.Dpi = 254F;
            this.xrLabel14.Font = new Font("Segoe UI Semibold", 11F);
            this.xrLabel14.LocationFloat = new PointFloat(0F, 0F);
            this.xrLabel14.Name = "xrLabel14";
            this.xrLabel14.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel14.SizeF = new SizeF(166.4998F, 58.42F);
            this.xrLabel14.StylePriority.UseBackColor = false;
            this.xrLabel14.StylePriority.UseBorders = false;
            this.xrLabel14.StylePriority.UseFont = false;
            this.xrLabel14.StylePriority.UseTextAlignment = false;
            this.xrLabel14.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabel24
            // 
            this.xrLabel24.BackColor = Color.Gainsboro;
            this.xrLabel24.Borders = BorderSide.None;
            this.xrLabel24.Dpi = 254F;
            this.xrLabel24.Font = new Font("Segoe UI Semibold", 11F);
            this.xrLabel24.LocationFloat = new PointFloat(166.4998F, 0F);
            this.xrLabel24.Name = "xrLabel24";
            this.xrLabel24.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel24.SizeF = new SizeF(677.1049F, 116.84F);
            this.xrLabel24.StylePriority.UseBackColor = false;
            this.xrLabel24.StylePriority.UseBorders = false;
            this.xrLabel24.StylePriority.UseFont = false;
            this.xrLabel24.StylePriority.UseTextAlignment = false;
            this.xrLabel24.Text = "Descrição";
            this.xrLabel24.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel16
            // 
            this.xrLabel16.BackColor = Color.Gainsboro;
            this.xrLabel16.Borders = BorderSide.None;
            this.xrLabel16.Dpi = 254F;
            this.xrLabel16.Font = new Font("Segoe UI Semibold", 11F);
            this.xrLabel16.LocationFloat = new PointFloat(0F, 0F);
            this.xrLabel16.Name = "xrLabel16";
            this.xrLabel16.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel16.SizeF = new SizeF(166.4998F, 116.84F);
            this.xrLabel16.StylePriority.UseBackColor = false;
            this.xrLabel16.StylePriority.UseBorders = false;
            this.xrLabel16.StylePriority.UseFont = false;
            this.xrLabel16.StylePriority.UseTextAlignment = false;
            this.xrLabel16.Text = "Número";
            this.xrLabel16.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabel11
            // 
            this.xrLabel11.BackColor = Color.Gainsboro;
            this.xrLabel11.Borders = BorderSide.None;
            this.xrLabel11.Dpi = 254F;
            this.xrLabel11.Font = new Font("Segoe UI Semibold", 11F);
            this.xrLabel11.LocationFloat = new PointFloat(843.6047F, 0F);
            this.xrLabel11.Name = "xrLabel11";
            this.xrLabel11.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel11.SizeF = new SizeF(507.8127F, 116.84F);
            this.xrLabel11.StylePriority.UseBackColor = false;
            this.xrLabel11.StylePriority.UseBorders = false;
            this.xrLabel11.StylePriority.UseFont = false;
            this.xrLabel11.StylePriority.UseTextAlignment = false;
            this.xrLabel11.Text = "Capacidade";
            this.xrLabel11.TextAlignment = TextAlignment.MiddleCenter;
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
            this.BottomMargin.HeightF = 13.22917F;
            this.BottomMargin.Name = "BottomMargin";
            this.BottomMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            this.BottomMargin.TextAlignment = TextAlignment.TopLeft;
            // 
            // objectDataSource1
            // 
            this.objectDataSource1.DataSource = typeof(TanqueDto);
            this.objectDataSource1.Name = "objectDataSource1";
            // 
            // Title
            // 
            this.Title.BackColor = Color.Transparent;
            this.Title.BorderColor = Color.Black;
            this.Title.Borders = BorderSide.None;
            this.Title.BorderWidth = 1F;
            this.Title.Font = new Font("Times New Roman", 20F, FontStyle.Bold);
            this.Title.ForeColor = Color.Maroon;
            this.Title.Name = "Title";
            // 
            // FieldCaption
            // 
            this.FieldCaption.BackColor = Color.Transparent;
            this.FieldCaption.BorderColor = Color.Black;
            this.FieldCaption.Borders = BorderSide.None;
            this.FieldCaption.BorderWidth = 1F;
            this.FieldCaption.Font = new Font("Arial", 10F, FontStyle.Bold);
            this.FieldCaption.ForeColor = Color.Maroon;
            this.FieldCaption.Name = "FieldCaption";
            // 
            // PageInfo
            // 
            this.PageInfo.BackColor = Color.Transparent;
            this.PageInfo.BorderColor = Color.Black;
            this.PageInfo.Borders = BorderSide.None;
            this.PageInfo.BorderWidth = 1F;
            this.PageInfo.Font = new Font("Times New Roman", 10F, FontStyle.Bold);
            this.PageInfo.ForeColor = Color.Black;
            this.PageInfo.Name = "PageInfo";
            // 
            // DataField
            // 
            this.DataField.BackColor = Color.Transparent;
            this.DataField.BorderColor = Color.Black;
            this.DataField.Borders = BorderSide.None;
            this.DataField.BorderWidth = 1F;
            this.DataField.Font = new Font("Times New Roman", 10F);
            this.DataField.ForeColor = Color.Black;
            this.DataField.Name = "DataField";
            this.DataField.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            // 
            // evenStyle
            // 
            this.evenStyle.BackColor = Color.Gainsboro;
            this.evenStyle.Name = "evenStyle";
            this.evenStyle.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            // 
            // oddStyle
            // 
            this.oddStyle.Name = "oddStyle";
            this.oddStyle.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            // 
            // ReportHeader
            // 
            this.ReportHeader.Controls.AddRange(new XRControl[] {
            this.xrLabel9,
            this.xrLabel10,
            this.xrLabel7,
            this.xrLabel16,
            this.xrLabel24,
            this.xrLabel11});
            this.ReportHeader.Dpi = 254F;
            this.ReportHeader.HeightF = 116.84F;
            this.ReportHeader.Name = "ReportHeader";
            // 
            // xrLabel9
            // 
            this.xrLabel9.BackColor = Color.Gainsboro;
            this.xrLabel9.Borders = BorderSide.None;
            this.xrLabel9.Dpi = 254F;
            this.xrLabel9.Font = new Font("Segoe UI Semibold", 11F);
            this.xrLabel9.LocationFloat = new PointFloat(1351.417F, 58.42001F);
            this.xrLabel9.Name = "xrLabel9";
            this.xrLabel9.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel9.SizeF = new SizeF(388.7498F, 58.41999F);
            this.xrLabel9.StylePriority.UseBackColor = false;
            this.xrLabel9.StylePriority.UseBorders = false;
            this.xrLabel9.StylePriority.UseFont = false;
            this.xrLabel9.StylePriority.UseTextAlignment = false;
            this.xrLabel9.Text = "Volume";
            this.xrLabel9.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabel10
            // 
            this.xrLabel10.BackColor = Color.Gainsboro;
            this.xrLabel10.Borders = BorderSide.None;
            this.xrLabel10.Dpi = 254F;
            this.xrLabel10.Font = new Font("Segoe UI Semibold", 11F);
            this.xrLabel10.LocationFloat = new PointFloat(1740.167F, 58.42001F);
            this.xrLabel10.Name = "xrLabel10";
            this.xrLabel10.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel10.SizeF = new SizeF(359.833F, 58.42001F);
            this.xrLabel10.StylePriority.UseBackColor = false;
            this.xrLabel10.StylePriority.UseBorders = false;
            this.xrLabel10.StylePriority.UseFont = false;
            this.xrLabel10.StylePriority.UseTextAlignment = false;
            this.xrLabel10.Text = "Nível";
            this.xrLabel10.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabel7
            // 
            this.xrLabel7.BackColor = Color.DarkGray;
            this.xrLabel7.Borders = BorderSide.None;
            this.xrLabel7.Dpi = 254F;
            this.xrLabel7.Font = new Font("Segoe UI Semibold", 11F);
            this.xrLabel7.LocationFloat = new PointFloat(1351.417F, 0F);
            this.xrLabel7.Name = "xrLabel7";
            this.xrLabel7.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel7.SizeF = new SizeF(748.5826F, 58.42F);
            this.xrLabel7.StylePriority.UseBackColor = false;
            this.xrLabel7.StylePriority.UseBorders = false;
            this.xrLabel7.StylePriority.UseFont = false;
            this.xrLabel7.StylePriority.UseTextAlignment = false;
            this.xrLabel7.Text = "Estoque";
            this.xrLabel7.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // ResumoPeriodoTanques
            // 
            this.Bands.AddRange(new Band[] {
            this.Detail,
            this.TopMargin,
            this.BottomMargin,
            this.ReportHeader});
            this.ComponentStorage.AddRange(new IComponent[] {
            this.objectDataSource1});
            this.DataSource = this.objectDataSource1;
            this.Dpi = 254F;
            this.Font = new Font("Segoe UI", 10F);
            this.Margins = new Margins(0, 0, 0, 13);
            this.PageHeight = 2970;
            this.PageWidth = 2100;
            this.PaperKind = PaperKind.A4;
            this.ReportUnit = ReportUnit.TenthsOfAMillimeter;
            this.StyleSheet.AddRange(new XRControlStyle[] {
            this.Title,
            this.FieldCaption,
            this.PageInfo,
            this.DataField,
            this.evenStyle,
            this.oddStyle});
            this.Version = "15.2";
            ((ISupportInitialize)(this.objectDataSource1)).EndInit();
            ((ISupportInitialize)(this)).EndInit();
        }
    }
}
