/*
 * Builds a DevExpress report of fuel tanks with one detail row per TanqueDto, sorted ascending by
 * its Numero field. ObterRelatorio fetches the tank list through a service channel, binds it as
 * the data source and returns the report itself. The report header draws two-tier column captions,
 * and each detail label binds to one DTO property. Setting Favorito publishes an event.
 */
using System.Threading.Tasks;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Cadastros.PostosCombustiveis;
using MelriRa.Infrastructure.Crosscutting.Report.Events;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels.Tipos;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using DevExpress.DataAccess.ObjectBinding;
using DevExpress.Utils;
using DevExpress.XtraPrinting;

namespace Otus.Modulo.Relatorios.Reports.PostoCombustivel
{
    public class ResumoTanques : XtraReport, IRelatorioParametros, IViewModelItemImprimirRelatorio, IViewModelImprimir, IRelatorioGeracaoAutomatica
    {
        /// <summary>
        /// Backing field for Favorito.
        /// </summary>
        bool _favorito = false;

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
        private XRLabel xrLabel6;
        private XRLabel xrLabel4;
        private XRLabel xrLabel3;
        private XRLabel xrLabel1;
        private ReportHeaderBand ReportHeader;
        private XRLabel xrLabel5;
        private XRLabel xrLabel2;
        private XRLabel xrLabel12;
        private XRLabel xrLabel13;
        private XRLabel xrLabel9;
        private XRLabel xrLabel10;
        private XRLabel xrLabel8;
        private XRLabel xrLabel7;

        public ResumoTanques()
        {
            InitializeComponent();
        }

        public string TituloRelatorio => "Resumo dos tanques";
        public string SubTituloRelatorio => string.Empty;
        public bool Retrato => true;
        public IList<TipoViewModelBase> Parametros { get; protected set; } = new List<TipoViewModelBase>();
        public string DescricaoDetalhada => "Relatório do resumo dos tanques.";

        public bool Favorito
        {
            get { return _favorito; }
            set
            {
                _favorito = value;

                // Publishes on every assignment, even when the value does not change.
                DadosSistema.GetEventPublisher().Publish(new FavoritouRelatorioEvent(this, value));
            }
        }

        public async Task<XtraReport> ObterRelatorio()
        {
            // Assigning DataSource replaces objectDataSource1, which carries only the TanqueDto
            // type. The rows shown are whatever ObterTanques returns.
            DataSource = await DadosSistema.GetService().Canal<IPostoCombustivelRelatorioModuleService, Task<IEnumerable<TanqueDto>>>(service => service.ObterTanques());
           
            // Returns this same instance, so each call fetches the data again and rebinds this
            // report.
            return this;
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
        /// Units are tenths of a millimetre on an A4 page 2100 wide. The header is two rows of
        /// 58.42. Movimentações and Estoque each span a Volume/Nível pair. Detail labels reuse the
        /// header columns' x positions, and "{0:n3}" shows three decimals.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            Detail = new DetailBand();
            xrLabel12 = new XRLabel();
            xrLabel13 = new XRLabel();
            xrLabel6 = new XRLabel();
            xrLabel4 = new XRLabel();
            xrLabel3 = new XRLabel();
            xrLabel1 = new XRLabel();
            xrLabel14 = new XRLabel();
            xrLabel24 = new XRLabel();
            xrLabel16 = new XRLabel();
            xrLabel11 = new XRLabel();
            TopMargin = new TopMarginBand();
            BottomMargin = new BottomMarginBand();
            objectDataSource1 = new ObjectDataSource(components);
            Title = new XRControlStyle();
            FieldCaption = new XRControlStyle();
            PageInfo = new XRControlStyle();
            DataField = new XRControlStyle();
            evenStyle = new XRControlStyle();
            oddStyle = new XRControlStyle();
            ReportHeader = new ReportHeaderBand();
            xrLabel9 = new XRLabel();
            xrLabel10 = new XRLabel();
            xrLabel8 = new XRLabel();
            xrLabel7 = new XRLabel();
            xrLabel5 = new XRLabel();
            xrLabel2 = new XRLabel();
            ((ISupportInitialize)objectDataSource1).BeginInit();
            ((ISupportInitialize)this).BeginInit();
            // 
            // Detail
            // 
            Detail.Controls.AddRange(new XRControl[] { xrLabel12, xrLabel13, xrLabel6, xrLabel4, xrLabel3, xrLabel1, xrLabel14 });
            Detail.Dpi = 254F;
            Detail.Font = new Font("Segoe UI", 10F);
            Detail.HeightF = 58.42001F;
            Detail.KeepTogetherWithDetailReports = true;
            Detail.Name = "Detail";
            Detail.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            Detail.SortFields.AddRange(new GroupField[] { new GroupField("Numero", XRColumnSortOrder.Ascending) });
            Detail.StylePriority.UseBorderColor = false;
            Detail.StylePriority.UseBorderDashStyle = false;
            Detail.StylePriority.UseBorders = false;
            Detail.StylePriority.UseBorderWidth = false;
            Detail.StylePriority.UseFont = false;
            Detail.StylePriority.UseForeColor = false;
            Detail.StylePriority.UsePadding = false;
            Detail.StylePriority.UseTextAlignment = false;
            Detail.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrLabel12
            // 
            xrLabel12.BackColor = Color.Transparent;
            xrLabel12.Borders = BorderSide.None;
            xrLabel12.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "NivelPercentualEstoque") });
            xrLabel12.Dpi = 254F;
            xrLabel12.Font = new Font("Segoe UI Semibold", 11F);
            xrLabel12.LocationFloat = new PointFloat(1898.917F, 0F);
            xrLabel12.Name = "xrLabel12";
            xrLabel12.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel12.SizeF = new SizeF(200.896F, 58.42F);
            xrLabel12.StylePriority.UseBackColor = false;
            xrLabel12.StylePriority.UseBorders = false;
            xrLabel12.StylePriority.UseFont = false;
            xrLabel12.StylePriority.UseTextAlignment = false;
            xrLabel12.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabel13
            // 
            xrLabel13.BackColor = Color.Transparent;
            xrLabel13.Borders = BorderSide.None;
            xrLabel13.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "QuantidadeEstoque", "{0:n3}") });
            xrLabel13.Dpi = 254F;
            xrLabel13.Font = new Font("Segoe UI Semibold", 11F);
            xrLabel13.LocationFloat = new PointFloat(1594.646F, 0F);
            xrLabel13.Name = "xrLabel13";
            xrLabel13.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel13.SizeF = new SizeF(304.0834F, 58.42F);
            xrLabel13.StylePriority.UseBackColor = false;
            xrLabel13.StylePriority.UseBorders = false;
            xrLabel13.StylePriority.UseFont = false;
            xrLabel13.StylePriority.UseTextAlignment = false;
            xrLabel13.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabel6
            // 
            xrLabel6.BackColor = Color.Transparent;
            xrLabel6.Borders = BorderSide.None;
            xrLabel6.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "NivelPercentual") });
            xrLabel6.Dpi = 254F;
            xrLabel6.Font = new Font("Segoe UI Semibold", 11F);
            xrLabel6.LocationFloat = new PointFloat(1393.563F, 0F);
            xrLabel6.Name = "xrLabel6";
            xrLabel6.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel6.SizeF = new SizeF(201.083F, 58.42F);
            xrLabel6.StylePriority.UseBackColor = false;
            xrLabel6.StylePriority.UseBorders = false;
            xrLabel6.StylePriority.UseFont = false;
            xrLabel6.StylePriority.UseTextAlignment = false;
            xrLabel6.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabel4
            // 
            xrLabel4.BackColor = Color.Transparent;
            xrLabel4.Borders = BorderSide.None;
            xrLabel4.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Quantidade", "{0:n3}") });
            xrLabel4.Dpi = 254F;
            xrLabel4.Font = new Font("Segoe UI Semibold", 11F);
            xrLabel4.LocationFloat = new PointFloat(1089.48F, 0F);
            xrLabel4.Name = "xrLabel4";
            xrLabel4.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel4.SizeF = new SizeF(304.0834F, 58.42F);
            xrLabel4.StylePriority.UseBackColor = false;
            xrLabel4.StylePriority.UseBorders = false;
            xrLabel4.StylePriority.UseFont = false;
            xrLabel4.StylePriority.UseTextAlignment = false;
            xrLabel4.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabel3
            // 
            xrLabel3.BackColor = Color.Transparent;
            xrLabel3.Borders = BorderSide.None;
            xrLabel3.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "CapacidadeNominal", "{0:n3}") });
            xrLabel3.Dpi = 254F;
            xrLabel3.Font = new Font("Segoe UI Semibold", 11F);
            xrLabel3.LocationFloat = new PointFloat(843.6047F, 0F);
            xrLabel3.Name = "xrLabel3";
            xrLabel3.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel3.SizeF = new SizeF(245.875F, 58.42F);
            xrLabel3.StylePriority.UseBackColor = false;
            xrLabel3.StylePriority.UseBorders = false;
            xrLabel3.StylePriority.UseFont = false;
            xrLabel3.StylePriority.UseTextAlignment = false;
            xrLabel3.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabel1
            // 
            xrLabel1.BackColor = Color.Transparent;
            xrLabel1.Borders = BorderSide.None;
            xrLabel1.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Descricao") });
            xrLabel1.Dpi = 254F;
            xrLabel1.Font = new Font("Segoe UI Semibold", 11F);
            xrLabel1.LocationFloat = new PointFloat(166.4998F, 0F);
            xrLabel1.Name = "xrLabel1";
            xrLabel1.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel1.SizeF = new SizeF(677.1049F, 58.42F);
            xrLabel1.StylePriority.UseBackColor = false;
            xrLabel1.StylePriority.UseBorders = false;
            xrLabel1.StylePriority.UseFont = false;
            xrLabel1.StylePriority.UseTextAlignment = false;
            xrLabel1.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel14
            // 
            xrLabel14.BackColor = Color.Transparent;
            xrLabel14.Borders = BorderSide.None;
            xrLabel14.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Bombas.Numero") });
            xrLabel14.Dpi = 254F;
            xrLabel14.Font = new Font("Segoe UI Semibold", 11F);
            xrLabel14.LocationFloat = new PointFloat(0F, 0F);
            xrLabel14.Name = "xrLabel14";
            xrLabel14.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel14.SizeF = new SizeF(166.4998F, 58.42F);
            xrLabel14.StylePriority.UseBackColor = false;
            xrLabel14.StylePriority.UseBorders = false;
            xrLabel14.StylePriority.UseFont = false;
            xrLabel14.StylePriority.UseTextAlignment = false;
            xrLabel14.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabel24
            // 
            xrLabel24.BackColor = Color.Gainsboro;
            xrLabel24.Borders = BorderSide.None;
            xrLabel24.Dpi = 254F;
            xrLabel24.Font = new Font("Segoe UI Semibold", 11F);
            xrLabel24.LocationFloat = new PointFloat(166.4998F, 0F);
            xrLabel24.Name = "xrLabel24";
            xrLabel24.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel24.SizeF = new SizeF(642.7091F, 116.84F);
            xrLabel24.StylePriority.UseBackColor = false;
            xrLabel24.StylePriority.UseBorders = false;
            xrLabel24.StylePriority.UseFont = false;
            xrLabel24.StylePriority.UseTextAlignment = false;
            xrLabel24.Text = "Descrição";
            xrLabel24.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel16
            // 
            xrLabel16.BackColor = Color.Gainsboro;
            xrLabel16.Borders = BorderSide.None;
            xrLabel16.Dpi = 254F;
            xrLabel16.Font = new Font("Segoe UI Semibold", 11F);
            xrLabel16.LocationFloat = new PointFloat(0F, 0F);
            xrLabel16.Name = "xrLabel16";
            xrLabel16.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel16.SizeF = new SizeF(166.4998F, 116.84F);
            xrLabel16.StylePriority.UseBackColor = false;
            xrLabel16.StylePriority.UseBorders = false;
            xrLabel16.StylePriority.UseFont = false;
            xrLabel16.StylePriority.UseTextAlignment = false;
            xrLabel16.Text = "Número";
            xrLabel16.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabel11
            // 
            xrLabel11.BackColor = Color.Gainsboro;
            xrLabel11.Borders = BorderSide.None;
            xrLabel11.Dpi = 254F;
            xrLabel11.Font = new Font("Segoe UI Semibold", 11F);
            xrLabel11.LocationFloat = new PointFloat(809.209F, 0F);
            xrLabel11.Name = "xrLabel11";
            xrLabel11.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel11.SizeF = new SizeF(280.2708F, 116.84F);
            xrLabel11.StylePriority.UseBackColor = false;
            xrLabel11.StylePriority.UseBorders = false;
            xrLabel11.StylePriority.UseFont = false;
            xrLabel11.StylePriority.UseTextAlignment = false;
            xrLabel11.Text = "Capacidade";
            xrLabel11.TextAlignment = TextAlignment.MiddleCenter;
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
            BottomMargin.HeightF = 13.22917F;
            BottomMargin.Name = "BottomMargin";
            BottomMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            BottomMargin.TextAlignment = TextAlignment.TopLeft;
            // 
            // objectDataSource1
            // 
            objectDataSource1.DataSource = typeof(TanqueDto);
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
            // evenStyle
            // 
            evenStyle.BackColor = Color.Gainsboro;
            evenStyle.Name = "evenStyle";
            evenStyle.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            // 
            // oddStyle
            // 
            oddStyle.Name = "oddStyle";
            oddStyle.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            // 
            // ReportHeader
            // 
            ReportHeader.Controls.AddRange(new XRControl[] { xrLabel9, xrLabel10, xrLabel8, xrLabel7, xrLabel5, xrLabel2, xrLabel16, xrLabel24, xrLabel11 });
            ReportHeader.Dpi = 254F;
            ReportHeader.HeightF = 116.84F;
            ReportHeader.Name = "ReportHeader";
            // 
            // xrLabel9
            // 
            xrLabel9.BackColor = Color.Gainsboro;
            xrLabel9.Borders = BorderSide.None;
            xrLabel9.Dpi = 254F;
            xrLabel9.Font = new Font("Segoe UI Semibold", 11F);
            xrLabel9.LocationFloat = new PointFloat(1594.646F, 58.42001F);
            xrLabel9.Name = "xrLabel9";
            xrLabel9.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel9.SizeF = new SizeF(304.0834F, 58.42F);
            xrLabel9.StylePriority.UseBackColor = false;
            xrLabel9.StylePriority.UseBorders = false;
            xrLabel9.StylePriority.UseFont = false;
            xrLabel9.StylePriority.UseTextAlignment = false;
            xrLabel9.Text = "Volume";
            xrLabel9.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabel10
            // 
            xrLabel10.BackColor = Color.Gainsboro;
            xrLabel10.Borders = BorderSide.None;
            xrLabel10.Dpi = 254F;
            xrLabel10.Font = new Font("Segoe UI Semibold", 11F);
            xrLabel10.LocationFloat = new PointFloat(1898.73F, 58.42001F);
            xrLabel10.Name = "xrLabel10";
            xrLabel10.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel10.SizeF = new SizeF(201.0831F, 58.42F);
            xrLabel10.StylePriority.UseBackColor = false;
            xrLabel10.StylePriority.UseBorders = false;
            xrLabel10.StylePriority.UseFont = false;
            xrLabel10.StylePriority.UseTextAlignment = false;
            xrLabel10.Text = "Nível";
            xrLabel10.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabel8
            // 
            xrLabel8.BackColor = Color.Gainsboro;
            xrLabel8.Borders = BorderSide.None;
            xrLabel8.Dpi = 254F;
            xrLabel8.Font = new Font("Segoe UI Semibold", 11F);
            xrLabel8.LocationFloat = new PointFloat(1089.48F, 58.42001F);
            xrLabel8.Name = "xrLabel8";
            xrLabel8.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel8.SizeF = new SizeF(304.0834F, 58.42F);
            xrLabel8.StylePriority.UseBackColor = false;
            xrLabel8.StylePriority.UseBorders = false;
            xrLabel8.StylePriority.UseFont = false;
            xrLabel8.StylePriority.UseTextAlignment = false;
            xrLabel8.Text = "Volume";
            xrLabel8.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabel7
            // 
            xrLabel7.BackColor = Color.DarkGray;
            xrLabel7.Borders = BorderSide.None;
            xrLabel7.Dpi = 254F;
            xrLabel7.Font = new Font("Segoe UI Semibold", 11F);
            xrLabel7.LocationFloat = new PointFloat(1594.646F, 0F);
            xrLabel7.Name = "xrLabel7";
            xrLabel7.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel7.SizeF = new SizeF(505.1665F, 58.42F);
            xrLabel7.StylePriority.UseBackColor = false;
            xrLabel7.StylePriority.UseBorders = false;
            xrLabel7.StylePriority.UseFont = false;
            xrLabel7.StylePriority.UseTextAlignment = false;
            xrLabel7.Text = "Estoque";
            xrLabel7.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabel5
            // 
            xrLabel5.BackColor = Color.Gainsboro;
            xrLabel5.Borders = BorderSide.None;
            xrLabel5.Dpi = 254F;
            xrLabel5.Font = new Font("Segoe UI Semibold", 11F);
            xrLabel5.LocationFloat = new PointFloat(1393.563F, 58.42001F);
            xrLabel5.Name = "xrLabel5";
            xrLabel5.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel5.SizeF = new SizeF(201.0831F, 58.42F);
            xrLabel5.StylePriority.UseBackColor = false;
            xrLabel5.StylePriority.UseBorders = false;
            xrLabel5.StylePriority.UseFont = false;
            xrLabel5.StylePriority.UseTextAlignment = false;
            xrLabel5.Text = "Nível";
            xrLabel5.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabel2
            // 
            xrLabel2.BackColor = Color.DarkGray;
            xrLabel2.Borders = BorderSide.None;
            xrLabel2.Dpi = 254F;
            xrLabel2.Font = new Font("Segoe UI Semibold", 11F);
            xrLabel2.LocationFloat = new PointFloat(1089.48F, 0F);
            xrLabel2.Name = "xrLabel2";
            xrLabel2.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel2.SizeF = new SizeF(505.1665F, 58.42F);
            xrLabel2.StylePriority.UseBackColor = false;
            xrLabel2.StylePriority.UseBorders = false;
            xrLabel2.StylePriority.UseFont = false;
            xrLabel2.StylePriority.UseTextAlignment = false;
            xrLabel2.Text = "Movimentações";
            xrLabel2.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // ResumoTanques
            // 
            Bands.AddRange(new Band[] { Detail, TopMargin, BottomMargin, ReportHeader });
            ComponentStorage.AddRange(new IComponent[] { objectDataSource1 });
            DataSource = objectDataSource1;
            Dpi = 254F;
            Font = new Font("Segoe UI", 10F);
            Margins = new Margins(0, 0, 0, 13);
            PageHeight = 2970;
            PageWidth = 2100;
            PaperKind = PaperKind.A4;
            ReportUnit = ReportUnit.TenthsOfAMillimeter;
            StyleSheet.AddRange(new XRControlStyle[] { Title, FieldCaption, PageInfo, DataField, evenStyle, oddStyle });
            Version = "15.2";
            ((ISupportInitialize)objectDataSource1).EndInit();
            ((ISupportInitialize)this).EndInit();
        }
    }
}
