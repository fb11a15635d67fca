/*
 * Builds a DevExpress report over one turnover view model. A detail report band walks its Itens
 * and prints each item's sign, description and value to three decimals, then a footer prints
 * "Quantidade saldo =" with Rotatividade.QuantidadeSaldo. Callers chain Criar,
 * ComRotatividadeViewModel and Build.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using DevExpress.DataAccess.ObjectBinding;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;

namespace Otus.Modulo.ProdutosServicos.ViewModels.OutrasInformacoes.Reports
{
    public class Rotatividade : XtraReport
    {
        private IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private ObjectDataSource objectDataSource1;
        private XRLabel xrLabel9;
        private ObjectDataSource objectDataSource2;
        private DetailReportBand DetailReport;
        private DetailBand Detail1;
        private XRLabel xrLabel17;
        private XRLabel xrLabel16;
        private GroupFooterBand GroupFooter1;
        private XRLabel xrLabel8;
        private XRLabel xrLabel19;
        private XRLabel xrLabel18;

        public Rotatividade()
        {
            InitializeComponent();
        }

        public static Rotatividade Criar()
        {
            return new Rotatividade();
        }

        public Rotatividade ComRotatividadeViewModel(RotatividadeViewModel rotatividade)
        {
            // Replaces the design-time objectDataSource2 with a one-element list, so the report
            // gets exactly one record, and its Itens feed the detail band.
            DataSource = new List<RotatividadeViewModel>() { rotatividade };

            return this;
        }

        public XtraReport Build()
        {

            // Renders pages from whatever DataSource is set at this point, so data must be
            // attached first.
            CreateDocument();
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
        /// Units are tenths of a millimetre at 254 dpi, so A4 is 2100 by 2970.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ObjectConstructorInfo objectConstructorInfo1 = new ObjectConstructorInfo();
            this.Detail = new DetailBand();
            this.xrLabel9 = new XRLabel();
            this.TopMargin = new TopMarginBand();
            this.BottomMargin = new BottomMarginBand();
            this.objectDataSource1 = new ObjectDataSource(this.components);
            this.DetailReport = new DetailReportBand();
            this.Detail1 = new DetailBand();
            this.xrLabel16 = new XRLabel();
            this.xrLabel17 = new XRLabel();
            this.GroupFooter1 = new GroupFooterBand();
            this.xrLabel18 = new XRLabel();
            this.xrLabel19 = new XRLabel();
            this.xrLabel8 = new XRLabel();
            this.objectDataSource2 = new ObjectDataSource(this.components);
            ((ISupportInitialize)(this.objectDataSource1)).BeginInit();
            ((ISupportInitialize)(this.objectDataSource2)).BeginInit();
            ((ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            this.Detail.Dpi = 254F;
            this.Detail.Font = new Font("Segoe UI", 10F);
            this.Detail.HeightF = 0F;
            this.Detail.Name = "Detail";
            this.Detail.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            this.Detail.StylePriority.UseFont = false;
            this.Detail.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrLabel9
            // 
            this.xrLabel9.BorderDashStyle = BorderDashStyle.Dash;
            this.xrLabel9.Borders = BorderSide.None;
            this.xrLabel9.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Itens.Sinal")});
            this.xrLabel9.Dpi = 254F;
            this.xrLabel9.Font = new Font("Segoe UI", 14F);
            this.xrLabel9.LocationFloat = new PointFloat(215.3334F, 0F);
            this.xrLabel9.Name = "xrLabel9";
            this.xrLabel9.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel9.SizeF = new SizeF(84.66667F, 70F);
            this.xrLabel9.StylePriority.UseBorderDashStyle = false;
            this.xrLabel9.StylePriority.UseBorders = false;
            this.xrLabel9.StylePriority.UseFont = false;
            this.xrLabel9.StylePriority.UseTextAlignment = false;
            this.xrLabel9.TextAlignment = TextAlignment.MiddleCenter;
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
            this.BottomMargin.HeightF = 0F;
            this.BottomMargin.Name = "BottomMargin";
            this.BottomMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            this.BottomMargin.TextAlignment = TextAlignment.TopLeft;
            // 
            // objectDataSource1
            // 
            this.objectDataSource1.Constructor = objectConstructorInfo1;
            this.objectDataSource1.DataSource = typeof(RotatividadeDto);
            this.objectDataSource1.Name = "objectDataSource1";
            // 
            // DetailReport
            // 
            this.DetailReport.Bands.AddRange(new Band[] {
            this.Detail1,
            this.GroupFooter1});
            this.DetailReport.DataMember = "Itens";
            this.DetailReport.DataSource = this.objectDataSource2;
            this.DetailReport.Dpi = 254F;
            this.DetailReport.Level = 0;
            this.DetailReport.Name = "DetailReport";
            // 
            // Detail1
            // 
            this.Detail1.Controls.AddRange(new XRControl[] {
            this.xrLabel17,
            this.xrLabel16,
            this.xrLabel9});
            this.Detail1.Dpi = 254F;
            this.Detail1.HeightF = 70F;
            this.Detail1.Name = "Detail1";
            // 
            // xrLabel16
            // 
            this.xrLabel16.BorderDashStyle = BorderDashStyle.Dash;
            this.xrLabel16.Borders = BorderSide.Bottom;
            this.xrLabel16.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Itens.Descricao")});
            this.xrLabel16.Dpi = 254F;
            this.xrLabel16.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel16.LocationFloat = new PointFloat(300F, 0F);
            this.xrLabel16.Name = "xrLabel16";
            this.xrLabel16.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel16.SizeF = new SizeF(1081.667F, 70F);
            this.xrLabel16.StylePriority.UseBorderDashStyle = false;
            this.xrLabel16.StylePriority.UseBorders = false;
            this.xrLabel16.StylePriority.UseFont = false;
            this.xrLabel16.StylePriority.UseTextAlignment = false;
            this.xrLabel16.TextAlignment = TextAlignment.BottomLeft;
            // 
            // xrLabel17
            // 
            this.xrLabel17.BorderDashStyle = BorderDashStyle.Dash;
            this.xrLabel17.Borders = BorderSide.Bottom;
            this.xrLabel17.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Itens.Valor", "{0:n3}")});
            this.xrLabel17.Dpi = 254F;
            this.xrLabel17.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel17.LocationFloat = new PointFloat(1381.667F, 0F);
            this.xrLabel17.Name = "xrLabel17";
            this.xrLabel17.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel17.SizeF = new SizeF(418.0416F, 70F);
            this.xrLabel17.StylePriority.UseBorderDashStyle = false;
            this.xrLabel17.StylePriority.UseBorders = false;
            this.xrLabel17.StylePriority.UseFont = false;
            this.xrLabel17.StylePriority.UseTextAlignment = false;
            this.xrLabel17.TextAlignment = TextAlignment.MiddleRight;
            // 
            // GroupFooter1
            // 
            this.GroupFooter1.Controls.AddRange(new XRControl[] {
            this.xrLabel8,
            this.xrLabel19,
            this.xrLabel18});
            this.GroupFooter1.Dpi = 254F;
            this.GroupFooter1.HeightF = 70F;
            this.GroupFooter1.Name = "GroupFooter1";
            // 
            // xrLabel18
            // 
            this.xrLabel18.BorderDashStyle = BorderDashStyle.Dash;
            this.xrLabel18.Borders = BorderSide.None;
            this.xrLabel18.Dpi = 254F;
            this.xrLabel18.Font = new Font("Segoe UI Semibold", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel18.LocationFloat = new PointFloat(300.0002F, 0F);
            this.xrLabel18.Name = "xrLabel18";
            this.xrLabel18.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel18.SizeF = new SizeF(1081.667F, 69.99998F);
            this.xrLabel18.StylePriority.UseBorderDashStyle = false;
            this.xrLabel18.StylePriority.UseBorders = false;
            this.xrLabel18.StylePriority.UseFont = false;
            this.xrLabel18.StylePriority.UseTextAlignment = false;
            this.xrLabel18.Text = "Quantidade saldo";
            this.xrLabel18.TextAlignment = TextAlignment.BottomLeft;
            // 
            // xrLabel19
            // 
            this.xrLabel19.BorderDashStyle = BorderDashStyle.Dash;
            this.xrLabel19.Borders = BorderSide.None;
            this.xrLabel19.Dpi = 254F;
            this.xrLabel19.Font = new Font("Segoe UI Semibold", 12F);
            this.xrLabel19.LocationFloat = new PointFloat(215.3334F, 0F);
            this.xrLabel19.Name = "xrLabel19";
            this.xrLabel19.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel19.SizeF = new SizeF(84.66667F, 70F);
            this.xrLabel19.StylePriority.UseBorderDashStyle = false;
            this.xrLabel19.StylePriority.UseBorders = false;
            this.xrLabel19.StylePriority.UseFont = false;
            this.xrLabel19.StylePriority.UseTextAlignment = false;
            this.xrLabel19.Text = "=";
            this.xrLabel19.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabel8
            // 
            this.xrLabel8.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Rotatividade.QuantidadeSaldo", "{0:n3}")});
            this.xrLabel8.Dpi = 254F;
            this.xrLabel8.Font = new Font("Segoe UI Semibold", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel8.ForeColor = Color.DarkBlue;
            this.xrLabel8.LocationFloat = new PointFloat(1381.667F, 0F);
            this.xrLabel8.Name = "xrLabel8";
            this.xrLabel8.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel8.SizeF = new SizeF(418.0416F, 69.99998F);
            this.xrLabel8.StylePriority.UseFont = false;
            this.xrLabel8.StylePriority.UseForeColor = false;
            this.xrLabel8.StylePriority.UseTextAlignment = false;
            this.xrLabel8.TextAlignment = TextAlignment.MiddleRight;
            // 
            // objectDataSource2
            // 
            this.objectDataSource2.DataSource = typeof(RotatividadeViewModel);
            this.objectDataSource2.Name = "objectDataSource2";
            // 
            // Rotatividade
            // 
            this.Bands.AddRange(new Band[] {
            this.Detail,
            this.TopMargin,
            this.BottomMargin,
            this.DetailReport});
            this.ComponentStorage.AddRange(new IComponent[] {
            this.objectDataSource1,
            this.objectDataSource2});
            this.DataSource = this.objectDataSource2;
            this.Dpi = 254F;
            this.Margins = new Margins(0, 0, 0, 0);
            this.PageHeight = 2970;
            this.PageWidth = 2100;
            this.PaperKind = PaperKind.A4;
            this.ReportUnit = ReportUnit.TenthsOfAMillimeter;
            this.Version = "15.2";
            ((ISupportInitialize)(this.objectDataSource1)).EndInit();
            ((ISupportInitialize)(this.objectDataSource2)).EndInit();
            ((ISupportInitialize)(this)).EndInit();
        }
    }
}
