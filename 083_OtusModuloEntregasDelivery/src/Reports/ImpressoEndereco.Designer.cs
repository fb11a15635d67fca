using System.ComponentModel;
using System.Drawing;
using DevExpress.DataAccess.ObjectBinding;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Movimentacoes;

namespace Otus.Modulo.EntregasDelivery.Reports
{
    public partial class ImpressoEndereco
    {
        private IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private ReportHeaderBand ReportHeader;
        private XRLabel xrLabel2;
        private ObjectDataSource objectDataSource1;
        private XRLabel xrLabel4;
        private XRLabel xrLabel5;
        private XRLabel xrLabel6;
        private XRLabel xrLabel7;
        private XRLabel xrLabel8;
        private XRLabel xrLabel9;
        private XRLabel xrLabel10;
        private XRLabel xrLabel11;
        private XRLabel xrLabel12;
        private XRLabel xrLabel13;
        private XRLabel xrLabel14;
        private XRLine xrLine1;
        private ReportFooterBand ReportFooter;
        private XRPictureBox xrpMapaEndereco;
        private ObjectDataSource objectDataSource2;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ImpressoEndereco));
            Detail = new DetailBand();
            xrLabel4 = new XRLabel();
            xrLabel5 = new XRLabel();
            xrLabel6 = new XRLabel();
            xrLabel7 = new XRLabel();
            xrLabel8 = new XRLabel();
            xrLabel9 = new XRLabel();
            xrLabel10 = new XRLabel();
            xrLabel11 = new XRLabel();
            xrLabel12 = new XRLabel();
            xrLabel13 = new XRLabel();
            xrLabel14 = new XRLabel();
            xrLine1 = new XRLine();
            TopMargin = new TopMarginBand();
            BottomMargin = new BottomMarginBand();
            ReportHeader = new ReportHeaderBand();
            xrLabel2 = new XRLabel();
            objectDataSource1 = new ObjectDataSource(components);
            ReportFooter = new ReportFooterBand();
            xrpMapaEndereco = new XRPictureBox();
            objectDataSource2 = new ObjectDataSource(components);
            ((ISupportInitialize)objectDataSource1).BeginInit();
            ((ISupportInitialize)objectDataSource2).BeginInit();
            ((ISupportInitialize)this).BeginInit();
            // 
            // Detail
            // 
            Detail.Controls.AddRange(new XRControl[] {
                xrLabel4,
                xrLabel5,
                xrLabel6,
                xrLabel7,
                xrLabel8,
                xrLabel9,
                xrLabel10,
                xrLabel11,
                xrLabel12,
                xrLabel13,
                xrLabel14,
                xrLine1});
            Detail.Dpi = 254F;
            Detail.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            Detail.HeightF = 180.5516F;
            Detail.Name = "Detail";
            Detail.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            Detail.StylePriority.UseFont = false;
            Detail.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrLabel4
            // 
            xrLabel4.Dpi = 254F;
            xrLabel4.Font = new Font("Segoe UI Light", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrLabel4.LocationFloat = new PointFloat(0F, 0F);
            xrLabel4.Name = "xrLabel4";
            xrLabel4.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel4.SizeF = new SizeF(198.4375F, 58.42003F);
            xrLabel4.StylePriority.UseFont = false;
            xrLabel4.Text = "Endereço:";
            // 
            // xrLabel5
            // 
            xrLabel5.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "Logradouro")});
            xrLabel5.Dpi = 254F;
            xrLabel5.Font = new Font("Segoe UI Light", 11.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrLabel5.LocationFloat = new PointFloat(198.4375F, 0F);
            xrLabel5.Name = "xrLabel5";
            xrLabel5.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel5.SizeF = new SizeF(1264.975F, 58.42001F);
            xrLabel5.StylePriority.UseFont = false;
            // 
            // xrLabel6
            // 
            xrLabel6.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "Numero")});
            xrLabel6.Dpi = 254F;
            xrLabel6.Font = new Font("Segoe UI Light", 11.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrLabel6.LocationFloat = new PointFloat(1641F, 0F);
            xrLabel6.Name = "xrLabel6";
            xrLabel6.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel6.SizeF = new SizeF(210.208F, 58.42001F);
            xrLabel6.StylePriority.UseFont = false;
            // 
            // xrLabel7
            // 
            xrLabel7.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "Bairro")});
            xrLabel7.Dpi = 254F;
            xrLabel7.Font = new Font("Segoe UI Light", 11.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrLabel7.LocationFloat = new PointFloat(131.5504F, 58.41996F);
            xrLabel7.Name = "xrLabel7";
            xrLabel7.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel7.SizeF = new SizeF(820.4748F, 58.42F);
            xrLabel7.StylePriority.UseFont = false;
            // 
            // xrLabel8
            // 
            xrLabel8.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "Municipio.Nome")});
            xrLabel8.Dpi = 254F;
            xrLabel8.Font = new Font("Segoe UI Light", 11.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrLabel8.LocationFloat = new PointFloat(1120.617F, 58.42004F);
            xrLabel8.Name = "xrLabel8";
            xrLabel8.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel8.SizeF = new SizeF(520.3824F, 58.42F);
            xrLabel8.StylePriority.UseFont = false;
            // 
            // xrLabel9
            // 
            xrLabel9.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "Municipio.UF.Sigla")});
            xrLabel9.Dpi = 254F;
            xrLabel9.Font = new Font("Segoe UI Light", 11.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrLabel9.LocationFloat = new PointFloat(1641F, 58.41996F);
            xrLabel9.Name = "xrLabel9";
            xrLabel9.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel9.SizeF = new SizeF(210.2076F, 58.42F);
            xrLabel9.StylePriority.UseFont = false;
            // 
            // xrLabel10
            // 
            xrLabel10.Dpi = 254F;
            xrLabel10.Font = new Font("Segoe UI Light", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrLabel10.LocationFloat = new PointFloat(1463.412F, 0F);
            xrLabel10.Name = "xrLabel10";
            xrLabel10.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel10.SizeF = new SizeF(177.5879F, 58.42003F);
            xrLabel10.StylePriority.UseFont = false;
            xrLabel10.Text = "Número:";
            // 
            // xrLabel11
            // 
            xrLabel11.Dpi = 254F;
            xrLabel11.Font = new Font("Segoe UI Light", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrLabel11.LocationFloat = new PointFloat(0F, 58.41996F);
            xrLabel11.Name = "xrLabel11";
            xrLabel11.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel11.SizeF = new SizeF(131.5504F, 58.42007F);
            xrLabel11.StylePriority.UseFont = false;
            xrLabel11.Text = "Bairro:";
            // 
            // xrLabel12
            // 
            xrLabel12.Dpi = 254F;
            xrLabel12.Font = new Font("Segoe UI Light", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrLabel12.LocationFloat = new PointFloat(952.0252F, 58.42004F);
            xrLabel12.Name = "xrLabel12";
            xrLabel12.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel12.SizeF = new SizeF(168.5922F, 58.42001F);
            xrLabel12.StylePriority.UseFont = false;
            xrLabel12.Text = "Cidade:";
            // 
            // xrLabel13
            // 
            xrLabel13.Dpi = 254F;
            xrLabel13.Font = new Font("Segoe UI Light", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrLabel13.LocationFloat = new PointFloat(0F, 116.8399F);
            xrLabel13.Name = "xrLabel13";
            xrLabel13.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel13.SizeF = new SizeF(285.0089F, 58.42F);
            xrLabel13.StylePriority.UseFont = false;
            xrLabel13.Text = "Complemento:";
            // 
            // xrLabel14
            // 
            xrLabel14.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "Complemento")});
            xrLabel14.Dpi = 254F;
            xrLabel14.Font = new Font("Segoe UI Light", 11.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrLabel14.LocationFloat = new PointFloat(285.0089F, 116.8401F);
            xrLabel14.Name = "xrLabel14";
            xrLabel14.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel14.SizeF = new SizeF(835.6085F, 58.42F);
            xrLabel14.StylePriority.UseFont = false;
            // 
            // xrLine1
            // 
            xrLine1.Dpi = 254F;
            xrLine1.LineWidth = 3;
            xrLine1.LocationFloat = new PointFloat(0F, 175.2599F);
            xrLine1.Name = "xrLine1";
            xrLine1.SizeF = new SizeF(1856F, 5.291687F);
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
            BottomMargin.HeightF = 201F;
            BottomMargin.Name = "BottomMargin";
            BottomMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            BottomMargin.TextAlignment = TextAlignment.TopLeft;
            // 
            // ReportHeader
            // 
            ReportHeader.Controls.AddRange(new XRControl[] {
                xrLabel2});
            ReportHeader.Dpi = 254F;
            ReportHeader.HeightF = 84.87839F;
            ReportHeader.Name = "ReportHeader";
            // 
            // xrLabel2
            // 
            xrLabel2.Dpi = 254F;
            xrLabel2.Font = new Font("Segoe UI", 16F);
            xrLabel2.LocationFloat = new PointFloat(0F, 0F);
            xrLabel2.Name = "xrLabel2";
            xrLabel2.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel2.SizeF = new SizeF(1830.6F, 84.87839F);
            xrLabel2.StylePriority.UseFont = false;
            xrLabel2.StylePriority.UseTextAlignment = false;
            xrLabel2.Text = "Endereços para entrega";
            xrLabel2.TextAlignment = TextAlignment.TopCenter;
            // 
            // objectDataSource1
            // 
            objectDataSource1.DataSource = typeof(MovimentacaoDto);
            objectDataSource1.Name = "objectDataSource1";
            // 
            // ReportFooter
            // 
            ReportFooter.Controls.AddRange(new XRControl[] {
                xrpMapaEndereco});
            ReportFooter.Dpi = 254F;
            ReportFooter.HeightF = 977.9584F;
            ReportFooter.Name = "ReportFooter";
            // 
            // xrpMapaEndereco
            // 
            xrpMapaEndereco.Dpi = 254F;
            xrpMapaEndereco.Image = (Image)resources.GetObject("xrpMapaEndereco.Image");
            xrpMapaEndereco.LocationFloat = new PointFloat(0F, 0F);
            xrpMapaEndereco.Name = "xrpMapaEndereco";
            xrpMapaEndereco.SizeF = new SizeF(1856F, 977.9584F);
            xrpMapaEndereco.Sizing = ImageSizeMode.ZoomImage;
            // 
            // objectDataSource2
            // 
            objectDataSource2.DataSource = typeof(EnderecoDto);
            objectDataSource2.Name = "objectDataSource2";
            // 
            // ImpressoEndereco
            // 
            Bands.AddRange(new Band[] {
                Detail,
                TopMargin,
                BottomMargin,
                ReportHeader,
                ReportFooter});
            ComponentStorage.AddRange(new IComponent[] {
                objectDataSource1,
                objectDataSource2});
            DataSource = objectDataSource2;
            Dpi = 254F;
            Margins = new System.Drawing.Printing.Margins(201, 101, 101, 201);
            PageHeight = 2794;
            PageWidth = 2159;
            ReportUnit = ReportUnit.TenthsOfAMillimeter;
            Version = "15.1";
            ((ISupportInitialize)objectDataSource1).EndInit();
            ((ISupportInitialize)objectDataSource2).EndInit();
            ((ISupportInitialize)this).EndInit();
        }
    }
}
