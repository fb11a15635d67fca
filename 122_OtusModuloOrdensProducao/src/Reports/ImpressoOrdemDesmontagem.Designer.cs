using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using DevExpress.DataAccess.ObjectBinding;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Industrias.OrdensProducao;

namespace Otus.Modulo.OrdensProducao.Reports
{
    partial class ImpressoOrdemDesmontagem
    {
        private IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private GroupHeaderBand GroupHeader1;
        private XRLabel lblProdutoProduzidoDescricao;
        private XRLabel lblProdutoProduzidoQuantidade;
        private XRLabel xrLabel2;
        private XRLabel xrLabel1;
        private XRLabel lblQuantidade;
        private XRLabel xrLabel6;
        private ObjectDataSource objectDataSource1;
        private XRLine xrLine5;
        private XRLabel lblUnidade;
        private XRLabel xrLabel3;
        private XRLabel xrLabel4;
        private XRLabel xrLabel10;
        private XRLabel xrLabel21;
        private XRLine xrLine1;
        private XRLabel xrLabel9;
        private XRLabel xrLabel15;
        private XRLabel xrLabel13;
        private XRLabel xrLabel11;
        private XRLabel xrLabel14;
        private XRLabel xrLabel25;
        private XRLine xrLine2;
        private XRLine xrLine3;
        private XRLine xrLine4;
        private XRRichText xrRichText1;
        private XRRichText lblProdutoProduzidoEstoque;
        private XRLabel lblProdutoProduzidoUnidade;
        private XRLabel xrLabel8;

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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ImpressoOrdemDesmontagem));
            Detail = new DetailBand();
            xrRichText1 = new XRRichText();
            lblUnidade = new XRLabel();
            xrLine5 = new XRLine();
            lblQuantidade = new XRLabel();
            xrLabel6 = new XRLabel();
            TopMargin = new TopMarginBand();
            BottomMargin = new BottomMarginBand();
            GroupHeader1 = new GroupHeaderBand();
            lblProdutoProduzidoUnidade = new XRLabel();
            xrLabel8 = new XRLabel();
            lblProdutoProduzidoEstoque = new XRRichText();
            xrLabel15 = new XRLabel();
            xrLabel13 = new XRLabel();
            xrLabel11 = new XRLabel();
            xrLabel14 = new XRLabel();
            xrLabel25 = new XRLabel();
            xrLine2 = new XRLine();
            xrLine3 = new XRLine();
            xrLine4 = new XRLine();
            xrLine1 = new XRLine();
            xrLabel9 = new XRLabel();
            xrLabel3 = new XRLabel();
            xrLabel4 = new XRLabel();
            xrLabel10 = new XRLabel();
            xrLabel21 = new XRLabel();
            xrLabel2 = new XRLabel();
            xrLabel1 = new XRLabel();
            lblProdutoProduzidoQuantidade = new XRLabel();
            lblProdutoProduzidoDescricao = new XRLabel();
            objectDataSource1 = new ObjectDataSource(components);
            ((ISupportInitialize)xrRichText1).BeginInit();
            ((ISupportInitialize)lblProdutoProduzidoEstoque).BeginInit();
            ((ISupportInitialize)objectDataSource1).BeginInit();
            ((ISupportInitialize)this).BeginInit();
            // 
            // Detail
            // 
            Detail.Controls.AddRange(new XRControl[] { xrRichText1, lblUnidade, xrLine5, lblQuantidade, xrLabel6 });
            Detail.Dpi = 254F;
            Detail.HeightF = 116.84F;
            Detail.Name = "Detail";
            Detail.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            Detail.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrRichText1
            // 
            xrRichText1.CanShrink = true;
            xrRichText1.DataBindings.AddRange(new XRBinding[] { new XRBinding("Rtf", null, "ToText") });
            xrRichText1.Dpi = 254F;
            xrRichText1.Font = new Font("Segoe UI", 10F);
            xrRichText1.LocationFloat = new PointFloat(52.91667F, 58.41996F);
            xrRichText1.Name = "xrRichText1";
            xrRichText1.SerializableRtfString = resources.GetString("xrRichText1.SerializableRtfString");
            xrRichText1.SizeF = new SizeF(1560.918F, 58.42F);
            xrRichText1.BeforePrint += new PrintEventHandler(xrRichText1_BeforePrint);
            // 
            // lblUnidade
            // 
            lblUnidade.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "UnidadeMedida") });
            lblUnidade.Dpi = 254F;
            lblUnidade.LocationFloat = new PointFloat(1151.835F, 0F);
            lblUnidade.Name = "lblUnidade";
            lblUnidade.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            lblUnidade.SizeF = new SizeF(166.6871F, 58.42F);
            lblUnidade.StylePriority.UseTextAlignment = false;
            lblUnidade.Text = "lblUnidade";
            lblUnidade.TextAlignment = TextAlignment.BottomCenter;
            // 
            // xrLine5
            // 
            xrLine5.Dpi = 254F;
            xrLine5.LineWidth = 3;
            xrLine5.LocationFloat = new PointFloat(1613.835F, 53.12822F);
            xrLine5.Name = "xrLine5";
            xrLine5.SizeF = new SizeF(264.9983F, 5.291668F);
            // 
            // lblQuantidade
            // 
            lblQuantidade.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "EstoqueUtilizado.Quantidade") });
            lblQuantidade.Dpi = 254F;
            lblQuantidade.LocationFloat = new PointFloat(1318.522F, 0F);
            lblQuantidade.Name = "lblQuantidade";
            lblQuantidade.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            lblQuantidade.SizeF = new SizeF(295.3124F, 58.42F);
            lblQuantidade.StylePriority.UseTextAlignment = false;
            lblQuantidade.TextAlignment = TextAlignment.BottomCenter;
            lblQuantidade.BeforePrint += new PrintEventHandler(lblQuantidade_BeforePrint);
            // 
            // xrLabel6
            // 
            xrLabel6.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "ProdutoDescricao") });
            xrLabel6.Dpi = 254F;
            xrLabel6.LocationFloat = new PointFloat(0F, 0F);
            xrLabel6.Name = "xrLabel6";
            xrLabel6.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel6.SizeF = new SizeF(1151.835F, 58.42F);
            xrLabel6.StylePriority.UseTextAlignment = false;
            xrLabel6.Text = "xrLabel6";
            xrLabel6.TextAlignment = TextAlignment.BottomLeft;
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
            BottomMargin.HeightF = 0F;
            BottomMargin.Name = "BottomMargin";
            BottomMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            BottomMargin.TextAlignment = TextAlignment.TopLeft;
            // 
            // GroupHeader1
            // 
            GroupHeader1.Controls.AddRange(new XRControl[] { lblProdutoProduzidoUnidade, xrLabel8, lblProdutoProduzidoEstoque, xrLabel15, xrLabel13, xrLabel11, xrLabel14, xrLabel25, xrLine2, xrLine3, xrLine4, xrLine1, xrLabel9, xrLabel3, xrLabel4, xrLabel10, xrLabel21, xrLabel2, xrLabel1, lblProdutoProduzidoQuantidade, lblProdutoProduzidoDescricao });
            GroupHeader1.Dpi = 254F;
            GroupHeader1.Font = new Font("Segoe UI", 11F);
            GroupHeader1.HeightF = 567.2292F;
            GroupHeader1.Name = "GroupHeader1";
            GroupHeader1.StylePriority.UseFont = false;
            // 
            // lblProdutoProduzidoUnidade
            // 
            lblProdutoProduzidoUnidade.Dpi = 254F;
            lblProdutoProduzidoUnidade.Font = new Font("Segoe UI Semibold", 11F);
            lblProdutoProduzidoUnidade.LocationFloat = new PointFloat(1714.751F, 58.42001F);
            lblProdutoProduzidoUnidade.Name = "lblProdutoProduzidoUnidade";
            lblProdutoProduzidoUnidade.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            lblProdutoProduzidoUnidade.SizeF = new SizeF(174.1235F, 58.41998F);
            lblProdutoProduzidoUnidade.StylePriority.UseFont = false;
            lblProdutoProduzidoUnidade.Text = "lblProdutoProduzidoUnidade";
            // 
            // xrLabel8
            // 
            xrLabel8.Dpi = 254F;
            xrLabel8.LocationFloat = new PointFloat(1613.835F, 58.42001F);
            xrLabel8.Name = "xrLabel8";
            xrLabel8.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel8.SizeF = new SizeF(100.9165F, 58.41998F);
            xrLabel8.Text = "Und:";
            // 
            // lblProdutoProduzidoEstoque
            // 
            lblProdutoProduzidoEstoque.Dpi = 254F;
            lblProdutoProduzidoEstoque.Font = new Font("Segoe UI", 10F);
            lblProdutoProduzidoEstoque.LocationFloat = new PointFloat(100.9166F, 116.84F);
            lblProdutoProduzidoEstoque.Name = "lblProdutoProduzidoEstoque";
            lblProdutoProduzidoEstoque.SerializableRtfString = resources.GetString("lblProdutoProduzidoEstoque.SerializableRtfString");
            lblProdutoProduzidoEstoque.SizeF = new SizeF(1560.918F, 58.42F);
            // 
            // xrLabel15
            // 
            xrLabel15.Dpi = 254F;
            xrLabel15.Font = new Font("Segoe UI", 11F);
            xrLabel15.LocationFloat = new PointFloat(142.3338F, 410.5088F);
            xrLabel15.Name = "xrLabel15";
            xrLabel15.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel15.SizeF = new SizeF(481.5417F, 58.42F);
            xrLabel15.StylePriority.UseFont = false;
            xrLabel15.StylePriority.UseTextAlignment = false;
            xrLabel15.Text = "____/____/________  ____:____";
            xrLabel15.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel13
            // 
            xrLabel13.Dpi = 254F;
            xrLabel13.Font = new Font("Segoe UI", 11F);
            xrLabel13.LocationFloat = new PointFloat(142.3338F, 280.8629F);
            xrLabel13.Name = "xrLabel13";
            xrLabel13.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel13.SizeF = new SizeF(481.5417F, 58.42F);
            xrLabel13.StylePriority.UseFont = false;
            xrLabel13.StylePriority.UseTextAlignment = false;
            xrLabel13.Text = "____/____/________  ____:____";
            xrLabel13.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel11
            // 
            xrLabel11.Dpi = 254F;
            xrLabel11.Font = new Font("Segoe UI", 11F);
            xrLabel11.LocationFloat = new PointFloat(2.104604F, 280.8629F);
            xrLabel11.Name = "xrLabel11";
            xrLabel11.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel11.SizeF = new SizeF(140.2292F, 58.42F);
            xrLabel11.StylePriority.UseFont = false;
            xrLabel11.StylePriority.UseTextAlignment = false;
            xrLabel11.Text = "Início:";
            xrLabel11.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel14
            // 
            xrLabel14.Dpi = 254F;
            xrLabel14.Font = new Font("Segoe UI", 11F);
            xrLabel14.LocationFloat = new PointFloat(2.104604F, 410.5088F);
            xrLabel14.Name = "xrLabel14";
            xrLabel14.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel14.SizeF = new SizeF(140.2292F, 58.42F);
            xrLabel14.StylePriority.UseFont = false;
            xrLabel14.StylePriority.UseTextAlignment = false;
            xrLabel14.Text = "Fim:";
            xrLabel14.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel25
            // 
            xrLabel25.Dpi = 254F;
            xrLabel25.Font = new Font("Segoe UI", 11F);
            xrLabel25.LocationFloat = new PointFloat(636.3334F, 280.8629F);
            xrLabel25.Name = "xrLabel25";
            xrLabel25.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel25.SizeF = new SizeF(293.6875F, 58.42F);
            xrLabel25.StylePriority.UseFont = false;
            xrLabel25.StylePriority.UseTextAlignment = false;
            xrLabel25.Text = "Colaboradores:";
            xrLabel25.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLine2
            // 
            xrLine2.Dpi = 254F;
            xrLine2.LineWidth = 3;
            xrLine2.LocationFloat = new PointFloat(930.0209F, 333.9913F);
            xrLine2.Name = "xrLine2";
            xrLine2.SizeF = new SizeF(958.8535F, 5.291656F);
            // 
            // xrLine3
            // 
            xrLine3.Dpi = 254F;
            xrLine3.LineWidth = 3;
            xrLine3.LocationFloat = new PointFloat(930.0209F, 400.3594F);
            xrLine3.Name = "xrLine3";
            xrLine3.SizeF = new SizeF(958.8535F, 5.291656F);
            // 
            // xrLine4
            // 
            xrLine4.Dpi = 254F;
            xrLine4.LineWidth = 3;
            xrLine4.LocationFloat = new PointFloat(930.0209F, 463.6371F);
            xrLine4.Name = "xrLine4";
            xrLine4.SizeF = new SizeF(958.8535F, 5.291656F);
            // 
            // xrLine1
            // 
            xrLine1.Dpi = 254F;
            xrLine1.LineWidth = 3;
            xrLine1.LocationFloat = new PointFloat(473.6042F, 257.2809F);
            xrLine1.Name = "xrLine1";
            xrLine1.SizeF = new SizeF(349.9167F, 5.291656F);
            // 
            // xrLabel9
            // 
            xrLabel9.Dpi = 254F;
            xrLabel9.LocationFloat = new PointFloat(0F, 204.1525F);
            xrLabel9.Name = "xrLabel9";
            xrLabel9.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel9.SizeF = new SizeF(473.6042F, 58.42F);
            xrLabel9.Text = "Quantidade à desmontar:";
            // 
            // xrLabel3
            // 
            xrLabel3.Borders = BorderSide.Bottom;
            xrLabel3.Dpi = 254F;
            xrLabel3.Font = new Font("Segoe UI Semibold", 10F);
            xrLabel3.LocationFloat = new PointFloat(0F, 508.8092F);
            xrLabel3.Name = "xrLabel3";
            xrLabel3.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel3.SizeF = new SizeF(1151.834F, 58.41998F);
            xrLabel3.StylePriority.UseBorders = false;
            xrLabel3.StylePriority.UseFont = false;
            xrLabel3.StylePriority.UseTextAlignment = false;
            xrLabel3.Text = "Matéria-prima";
            xrLabel3.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel4
            // 
            xrLabel4.Borders = BorderSide.Bottom;
            xrLabel4.Dpi = 254F;
            xrLabel4.Font = new Font("Segoe UI Semibold", 10F);
            xrLabel4.LocationFloat = new PointFloat(1151.834F, 508.8092F);
            xrLabel4.Name = "xrLabel4";
            xrLabel4.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel4.SizeF = new SizeF(166.6874F, 58.42001F);
            xrLabel4.StylePriority.UseBorders = false;
            xrLabel4.StylePriority.UseFont = false;
            xrLabel4.StylePriority.UseTextAlignment = false;
            xrLabel4.Text = "Unidade";
            xrLabel4.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabel10
            // 
            xrLabel10.Borders = BorderSide.Bottom;
            xrLabel10.Dpi = 254F;
            xrLabel10.Font = new Font("Segoe UI Semibold", 10F);
            xrLabel10.LocationFloat = new PointFloat(1318.522F, 508.8092F);
            xrLabel10.Name = "xrLabel10";
            xrLabel10.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel10.SizeF = new SizeF(295.3129F, 58.42001F);
            xrLabel10.StylePriority.UseBorders = false;
            xrLabel10.StylePriority.UseFont = false;
            xrLabel10.StylePriority.UseTextAlignment = false;
            xrLabel10.Text = "Qtd utilizada";
            xrLabel10.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabel21
            // 
            xrLabel21.Borders = BorderSide.Bottom;
            xrLabel21.Dpi = 254F;
            xrLabel21.Font = new Font("Segoe UI Semibold", 10F);
            xrLabel21.LocationFloat = new PointFloat(1613.835F, 508.8092F);
            xrLabel21.Name = "xrLabel21";
            xrLabel21.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel21.SizeF = new SizeF(264.9983F, 58.42001F);
            xrLabel21.StylePriority.UseBorders = false;
            xrLabel21.StylePriority.UseFont = false;
            xrLabel21.StylePriority.UseTextAlignment = false;
            xrLabel21.Text = "Qtd retornada";
            xrLabel21.TextAlignment = TextAlignment.MiddleRight;
            // 
            // xrLabel2
            // 
            xrLabel2.Dpi = 254F;
            xrLabel2.LocationFloat = new PointFloat(0F, 58.42001F);
            xrLabel2.Name = "xrLabel2";
            xrLabel2.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel2.SizeF = new SizeF(425.9791F, 58.41999F);
            xrLabel2.Text = "Quantidade produzida:";
            // 
            // xrLabel1
            // 
            xrLabel1.Dpi = 254F;
            xrLabel1.LocationFloat = new PointFloat(0F, 0F);
            xrLabel1.Name = "xrLabel1";
            xrLabel1.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel1.SizeF = new SizeF(362.4792F, 58.42F);
            xrLabel1.Text = "Produto produzido:";
            // 
            // lblProdutoProduzidoQuantidade
            // 
            lblProdutoProduzidoQuantidade.Dpi = 254F;
            lblProdutoProduzidoQuantidade.Font = new Font("Segoe UI Semibold", 11F);
            lblProdutoProduzidoQuantidade.LocationFloat = new PointFloat(425.9791F, 58.42001F);
            lblProdutoProduzidoQuantidade.Name = "lblProdutoProduzidoQuantidade";
            lblProdutoProduzidoQuantidade.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            lblProdutoProduzidoQuantidade.SizeF = new SizeF(1187.855F, 58.41998F);
            lblProdutoProduzidoQuantidade.StylePriority.UseFont = false;
            lblProdutoProduzidoQuantidade.Text = "lblProdutoProduzidoQuantidade";
            // 
            // lblProdutoProduzidoDescricao
            // 
            lblProdutoProduzidoDescricao.Dpi = 254F;
            lblProdutoProduzidoDescricao.Font = new Font("Segoe UI Semibold", 11F);
            lblProdutoProduzidoDescricao.LocationFloat = new PointFloat(362.4792F, 0F);
            lblProdutoProduzidoDescricao.Name = "lblProdutoProduzidoDescricao";
            lblProdutoProduzidoDescricao.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            lblProdutoProduzidoDescricao.SizeF = new SizeF(1526.395F, 58.42F);
            lblProdutoProduzidoDescricao.StylePriority.UseFont = false;
            lblProdutoProduzidoDescricao.Text = "lblProdutoProduzidoDescricao";
            // 
            // objectDataSource1
            // 
            objectDataSource1.DataSource = typeof(ItemOrdemDesmontagemDto);
            objectDataSource1.Name = "objectDataSource1";
            // 
            // ImpressoOrdemDesmontagem
            // 
            Bands.AddRange(new Band[] { Detail, TopMargin, BottomMargin, GroupHeader1 });
            ComponentStorage.AddRange(new IComponent[] { objectDataSource1 });
            DataSource = objectDataSource1;
            Dpi = 254F;
            Font = new Font("Segoe UI", 10F);
            Margins = new Margins(0, 0, 0, 0);
            PageHeight = 2700;
            PageWidth = 1900;
            PaperKind = PaperKind.Custom;
            ReportUnit = ReportUnit.TenthsOfAMillimeter;
            Version = "15.2";
            ((ISupportInitialize)xrRichText1).EndInit();
            ((ISupportInitialize)lblProdutoProduzidoEstoque).EndInit();
            ((ISupportInitialize)objectDataSource1).EndInit();
            ((ISupportInitialize)this).EndInit();
        }
    }
}
