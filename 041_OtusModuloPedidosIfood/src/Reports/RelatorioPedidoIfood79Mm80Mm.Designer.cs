using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using MelriRa.Infrastructure.Crosscutting.Dto.PedidosIfood;

namespace Otus.Modulo.PedidosIfood.Reports
{
    partial class RelatorioPedidoIfood79Mm80Mm
    {
        private IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private System.Windows.Forms.BindingSource bindingSource;
        private DetailReportBand DetalheDaVenda;
        private DetailBand bandaItens;
        private ReportHeaderBand bandCabecalho;
        private XRLabel xrLabel20;
        private XRLabel xrLabel17;
        private XRLabel xrLabel16;
        private GroupHeaderBand cabecalhoItens;
        private XRLabel xrLabel27;
        private XRLabel xrLabel24;
        private XRLabel xrLabel22;
        private XRRichText lblNome;
        private XRLabel consumidor;
        private XRLabel lblTitulo;
        private XRRichText xrRichText9;
        private XRRichText lblCelular;
        private XRLabel xrLabel5;
        private XRLabel xrLabel6;
        private DetailReportBand DetailReport;
        private DetailBand Detail1;
        private XRLabel lblEnderecoEmitente;
        private XRLabel lblTelefoneEmitente;
        private XRLabel lblDocumentoEmitente;
        private XRLabel lblNomeEmitente;
        private XRLine xrLine2;
        private XRLabel lblAdicionaisObservacoes;
        private XRRichText lblEndereco;
        private XRLabel xrLabel4;
        private XRLabel xrLabel8;
        private XRLabel xrLabel2;
        private XRLabel xrLabel1;
        private CalculatedField adicionaisObservacoes;
        private SubBand SubBand1;
        private XRLabel xrLabel3;
        private DetailReportBand DetailReport1;
        private DetailBand Detail2;
        private XRLabel xrLabel7;
        private XRLabel xrLabel9;
        private SubBand agendamento;
        private XRRichText xrRichText1;
        private XRLabel xrLabel12;
        private XRLabel xrLabel14;
        private XRLabel xrLabel13;
        private SubBand retirada;
        private XRLabel xrLabel23;
        private XRLabel xrLabel21;
        private XRLabel xrLabel19;
        private XRLabel xrLabel18;
        private XRLabel xrLabel15;
        private SubBand consumoInterno;
        private XRLabel xrLabel26;
        private XRLabel xrLabel25;
        private XRLabel xrLabel33;
        private XRLabel xrLabel32;
        private XRLabel xrLabel31;
        private XRLabel xrLabel30;
        private DetailReportBand informacoesAdicionais;
        private DetailBand Detail3;
        private XRLabel xrLabel11;
        private XRLabel xrLabel10;
        private ReportFooterBand ReportFooter;
        private XRLabel xrLabel35;
        private XRLabel xrLabel34;
        private XRLabel xrLabel28;
        private SubBand delivery;
        private XRLabel xrLabel36;
        private XRRichText lblCodigoValidadorEntrega;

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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(RelatorioPedidoIfood79Mm80Mm));
            Detail = new DetailBand();
            TopMargin = new TopMarginBand();
            BottomMargin = new BottomMarginBand();
            DetalheDaVenda = new DetailReportBand();
            bandaItens = new DetailBand();
            lblAdicionaisObservacoes = new XRLabel();
            xrLine2 = new XRLine();
            xrLabel20 = new XRLabel();
            xrLabel17 = new XRLabel();
            xrLabel16 = new XRLabel();
            cabecalhoItens = new GroupHeaderBand();
            xrLabel27 = new XRLabel();
            xrLabel24 = new XRLabel();
            xrLabel22 = new XRLabel();
            bindingSource = new System.Windows.Forms.BindingSource(components);
            bandCabecalho = new ReportHeaderBand();
            xrLabel14 = new XRLabel();
            xrLabel13 = new XRLabel();
            lblEnderecoEmitente = new XRLabel();
            lblTelefoneEmitente = new XRLabel();
            lblDocumentoEmitente = new XRLabel();
            lblNomeEmitente = new XRLabel();
            lblCelular = new XRRichText();
            xrRichText9 = new XRRichText();
            lblTitulo = new XRLabel();
            consumidor = new XRLabel();
            lblNome = new XRRichText();
            agendamento = new SubBand();
            xrRichText1 = new XRRichText();
            xrLabel12 = new XRLabel();
            retirada = new SubBand();
            xrLabel23 = new XRLabel();
            xrLabel21 = new XRLabel();
            xrLabel19 = new XRLabel();
            xrLabel18 = new XRLabel();
            xrLabel15 = new XRLabel();
            consumoInterno = new SubBand();
            xrLabel28 = new XRLabel();
            xrLabel26 = new XRLabel();
            xrLabel25 = new XRLabel();
            delivery = new SubBand();
            xrLabel36 = new XRLabel();
            lblEndereco = new XRRichText();
            xrLabel5 = new XRLabel();
            xrLabel6 = new XRLabel();
            DetailReport = new DetailReportBand();
            Detail1 = new DetailBand();
            xrLabel33 = new XRLabel();
            xrLabel32 = new XRLabel();
            xrLabel31 = new XRLabel();
            xrLabel30 = new XRLabel();
            xrLabel2 = new XRLabel();
            xrLabel1 = new XRLabel();
            xrLabel4 = new XRLabel();
            xrLabel8 = new XRLabel();
            SubBand1 = new SubBand();
            xrLabel3 = new XRLabel();
            DetailReport1 = new DetailReportBand();
            Detail2 = new DetailBand();
            xrLabel9 = new XRLabel();
            xrLabel7 = new XRLabel();
            adicionaisObservacoes = new CalculatedField();
            informacoesAdicionais = new DetailReportBand();
            Detail3 = new DetailBand();
            xrLabel11 = new XRLabel();
            xrLabel10 = new XRLabel();
            ReportFooter = new ReportFooterBand();
            xrLabel35 = new XRLabel();
            xrLabel34 = new XRLabel();
            lblCodigoValidadorEntrega = new XRRichText();
            ((ISupportInitialize)bindingSource).BeginInit();
            ((ISupportInitialize)lblCelular).BeginInit();
            ((ISupportInitialize)xrRichText9).BeginInit();
            ((ISupportInitialize)lblNome).BeginInit();
            ((ISupportInitialize)xrRichText1).BeginInit();
            ((ISupportInitialize)lblEndereco).BeginInit();
            ((ISupportInitialize)lblCodigoValidadorEntrega).BeginInit();
            ((ISupportInitialize)this).BeginInit();
            // 
            // Detail
            // 
            Detail.Dpi = 254F;
            Detail.Expanded = false;
            Detail.HeightF = 0F;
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
            BottomMargin.HeightF = 35F;
            BottomMargin.Name = "BottomMargin";
            BottomMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            BottomMargin.TextAlignment = TextAlignment.TopLeft;
            // 
            // DetalheDaVenda
            // 
            DetalheDaVenda.Bands.AddRange(new Band[] { bandaItens, cabecalhoItens });
            DetalheDaVenda.DataMember = "Itens";
            DetalheDaVenda.DataSource = bindingSource;
            DetalheDaVenda.Dpi = 254F;
            DetalheDaVenda.Level = 0;
            DetalheDaVenda.Name = "DetalheDaVenda";
            // 
            // bandaItens
            // 
            bandaItens.Controls.AddRange(new XRControl[] { lblAdicionaisObservacoes, xrLine2, xrLabel20, xrLabel17, xrLabel16 });
            bandaItens.Dpi = 254F;
            bandaItens.Font = new Font("Times New Roman", 7F);
            bandaItens.HeightF = 35.24792F;
            bandaItens.Name = "bandaItens";
            bandaItens.StylePriority.UseFont = false;
            // 
            // lblAdicionaisObservacoes
            // 
            lblAdicionaisObservacoes.AutoWidth = true;
            lblAdicionaisObservacoes.CanShrink = true;
            lblAdicionaisObservacoes.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Itens.adicionaisObservacoes") });
            lblAdicionaisObservacoes.Dpi = 254F;
            lblAdicionaisObservacoes.Font = new Font("Arial", 7F);
            lblAdicionaisObservacoes.LocationFloat = new PointFloat(24.99999F, 29.99999F);
            lblAdicionaisObservacoes.Multiline = true;
            lblAdicionaisObservacoes.Name = "lblAdicionaisObservacoes";
            lblAdicionaisObservacoes.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            lblAdicionaisObservacoes.SizeF = new SizeF(676.9978F, 5.247934F);
            lblAdicionaisObservacoes.StylePriority.UseFont = false;
            lblAdicionaisObservacoes.StylePriority.UsePadding = false;
            lblAdicionaisObservacoes.StylePriority.UseTextAlignment = false;
            lblAdicionaisObservacoes.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrLine2
            // 
            xrLine2.BorderDashStyle = BorderDashStyle.Dot;
            xrLine2.Borders = BorderSide.None;
            xrLine2.Dpi = 254F;
            xrLine2.LineStyle = DashStyle.Dot;
            xrLine2.LineWidth = 3;
            xrLine2.LocationFloat = new PointFloat(0F, 0F);
            xrLine2.Name = "xrLine2";
            xrLine2.SizeF = new SizeF(701.9992F, 5F);
            xrLine2.StylePriority.UseBorderDashStyle = false;
            xrLine2.StylePriority.UseBorders = false;
            // 
            // xrLabel20
            // 
            xrLabel20.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Itens.TotalLiquido", "{0:n2}") });
            xrLabel20.Dpi = 254F;
            xrLabel20.Font = new Font("Arial", 7F);
            xrLabel20.LocationFloat = new PointFloat(553.3751F, 4.999994F);
            xrLabel20.Name = "xrLabel20";
            xrLabel20.Padding = new PaddingInfo(5, 16, 0, 0, 254F);
            xrLabel20.SizeF = new SizeF(148.6241F, 25F);
            xrLabel20.StylePriority.UseFont = false;
            xrLabel20.StylePriority.UsePadding = false;
            xrLabel20.StylePriority.UseTextAlignment = false;
            xrLabel20.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel17
            // 
            xrLabel17.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Itens.Quantidade", "{0:#0.####}") });
            xrLabel17.Dpi = 254F;
            xrLabel17.Font = new Font("Arial", 7F);
            xrLabel17.LocationFloat = new PointFloat(434.6999F, 4.999994F);
            xrLabel17.Name = "xrLabel17";
            xrLabel17.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel17.SizeF = new SizeF(118.6749F, 25F);
            xrLabel17.StylePriority.UseFont = false;
            xrLabel17.StylePriority.UseTextAlignment = false;
            xrLabel17.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel16
            // 
            xrLabel16.AutoWidth = true;
            xrLabel16.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Itens.Descricao") });
            xrLabel16.Dpi = 254F;
            xrLabel16.Font = new Font("Arial", 7F);
            xrLabel16.LocationFloat = new PointFloat(0F, 4.999994F);
            xrLabel16.Multiline = true;
            xrLabel16.Name = "xrLabel16";
            xrLabel16.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel16.SizeF = new SizeF(434.6999F, 25F);
            xrLabel16.StylePriority.UseFont = false;
            xrLabel16.StylePriority.UsePadding = false;
            xrLabel16.StylePriority.UseTextAlignment = false;
            xrLabel16.TextAlignment = TextAlignment.TopLeft;
            // 
            // cabecalhoItens
            // 
            cabecalhoItens.Controls.AddRange(new XRControl[] { xrLabel27, xrLabel24, xrLabel22 });
            cabecalhoItens.Dpi = 254F;
            cabecalhoItens.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            cabecalhoItens.HeightF = 28F;
            cabecalhoItens.Name = "cabecalhoItens";
            cabecalhoItens.StylePriority.UseFont = false;
            // 
            // xrLabel27
            // 
            xrLabel27.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel27.Borders = BorderSide.Top;
            xrLabel27.Dpi = 254F;
            xrLabel27.Font = new Font("Arial", 6.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            xrLabel27.LocationFloat = new PointFloat(553.3748F, 0F);
            xrLabel27.Name = "xrLabel27";
            xrLabel27.Padding = new PaddingInfo(5, 16, 0, 0, 254F);
            xrLabel27.SizeF = new SizeF(148.6241F, 28F);
            xrLabel27.StylePriority.UseBorderDashStyle = false;
            xrLabel27.StylePriority.UseBorders = false;
            xrLabel27.StylePriority.UseFont = false;
            xrLabel27.StylePriority.UsePadding = false;
            xrLabel27.StylePriority.UseTextAlignment = false;
            xrLabel27.Text = "TOTAL";
            xrLabel27.TextAlignment = TextAlignment.BottomRight;
            // 
            // xrLabel24
            // 
            xrLabel24.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel24.Borders = BorderSide.Top;
            xrLabel24.Dpi = 254F;
            xrLabel24.Font = new Font("Arial", 6.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            xrLabel24.LocationFloat = new PointFloat(434.6999F, 0F);
            xrLabel24.Name = "xrLabel24";
            xrLabel24.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel24.SizeF = new SizeF(118.6749F, 28F);
            xrLabel24.StylePriority.UseBorderDashStyle = false;
            xrLabel24.StylePriority.UseBorders = false;
            xrLabel24.StylePriority.UseFont = false;
            xrLabel24.StylePriority.UsePadding = false;
            xrLabel24.StylePriority.UseTextAlignment = false;
            xrLabel24.Text = "QTD";
            xrLabel24.TextAlignment = TextAlignment.BottomCenter;
            // 
            // xrLabel22
            // 
            xrLabel22.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel22.Borders = BorderSide.Top;
            xrLabel22.Dpi = 254F;
            xrLabel22.Font = new Font("Arial", 6.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            xrLabel22.LocationFloat = new PointFloat(0F, 0F);
            xrLabel22.Name = "xrLabel22";
            xrLabel22.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel22.SizeF = new SizeF(434.6999F, 28F);
            xrLabel22.StylePriority.UseBorderDashStyle = false;
            xrLabel22.StylePriority.UseBorders = false;
            xrLabel22.StylePriority.UseFont = false;
            xrLabel22.StylePriority.UsePadding = false;
            xrLabel22.StylePriority.UseTextAlignment = false;
            xrLabel22.Text = "DESCRIÇÃO";
            xrLabel22.TextAlignment = TextAlignment.BottomLeft;
            // 
            // bindingSource
            // 
            bindingSource.DataSource = typeof(PedidoIfoodDto);
            // 
            // bandCabecalho
            // 
            bandCabecalho.Controls.AddRange(new XRControl[] { xrLabel14, xrLabel13, lblEnderecoEmitente, lblTelefoneEmitente, lblDocumentoEmitente, lblNomeEmitente, lblCelular, xrRichText9, lblTitulo, consumidor, lblNome });
            bandCabecalho.Dpi = 254F;
            bandCabecalho.Font = new Font("Arial", 8F);
            bandCabecalho.HeightF = 270.8562F;
            bandCabecalho.Name = "bandCabecalho";
            bandCabecalho.StylePriority.UseFont = false;
            bandCabecalho.SubBands.AddRange(new SubBand[] { agendamento, retirada, consumoInterno, delivery });
            // 
            // xrLabel14
            // 
            xrLabel14.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel14.Borders = BorderSide.None;
            xrLabel14.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "DataHora", "{0:dd/MM/yyyy HH:mm}") });
            xrLabel14.Dpi = 254F;
            xrLabel14.Font = new Font("Arial", 8F);
            xrLabel14.LocationFloat = new PointFloat(211.2649F, 238.8562F);
            xrLabel14.Name = "xrLabel14";
            xrLabel14.Padding = new PaddingInfo(5, 0, 0, 0, 254F);
            xrLabel14.SizeF = new SizeF(490.7328F, 32F);
            xrLabel14.StylePriority.UseBorderDashStyle = false;
            xrLabel14.StylePriority.UseBorders = false;
            xrLabel14.StylePriority.UseFont = false;
            xrLabel14.StylePriority.UsePadding = false;
            xrLabel14.StylePriority.UseTextAlignment = false;
            xrLabel14.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrLabel13
            // 
            xrLabel13.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel13.Borders = BorderSide.None;
            xrLabel13.Dpi = 254F;
            xrLabel13.Font = new Font("Arial", 8F);
            xrLabel13.LocationFloat = new PointFloat(0.0009840726F, 238.8562F);
            xrLabel13.Name = "xrLabel13";
            xrLabel13.Padding = new PaddingInfo(5, 0, 0, 0, 254F);
            xrLabel13.SizeF = new SizeF(211.2639F, 32F);
            xrLabel13.StylePriority.UseBorderDashStyle = false;
            xrLabel13.StylePriority.UseBorders = false;
            xrLabel13.StylePriority.UseFont = false;
            xrLabel13.StylePriority.UsePadding = false;
            xrLabel13.Text = "Data do pedido:";
            // 
            // lblEnderecoEmitente
            // 
            lblEnderecoEmitente.Dpi = 254F;
            lblEnderecoEmitente.Font = new Font("Arial", 8F);
            lblEnderecoEmitente.LocationFloat = new PointFloat(0F, 104F);
            lblEnderecoEmitente.Name = "lblEnderecoEmitente";
            lblEnderecoEmitente.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            lblEnderecoEmitente.SizeF = new SizeF(701.9978F, 34F);
            lblEnderecoEmitente.StylePriority.UseFont = false;
            lblEnderecoEmitente.StylePriority.UseTextAlignment = false;
            lblEnderecoEmitente.TextAlignment = TextAlignment.TopCenter;
            // 
            // lblTelefoneEmitente
            // 
            lblTelefoneEmitente.Dpi = 254F;
            lblTelefoneEmitente.Font = new Font("Arial", 8F);
            lblTelefoneEmitente.LocationFloat = new PointFloat(0F, 69.99998F);
            lblTelefoneEmitente.Name = "lblTelefoneEmitente";
            lblTelefoneEmitente.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            lblTelefoneEmitente.SizeF = new SizeF(701.9978F, 34F);
            lblTelefoneEmitente.StylePriority.UseFont = false;
            lblTelefoneEmitente.StylePriority.UseTextAlignment = false;
            lblTelefoneEmitente.TextAlignment = TextAlignment.TopCenter;
            // 
            // lblDocumentoEmitente
            // 
            lblDocumentoEmitente.Dpi = 254F;
            lblDocumentoEmitente.Font = new Font("Arial", 8F);
            lblDocumentoEmitente.LocationFloat = new PointFloat(0F, 35.99998F);
            lblDocumentoEmitente.Name = "lblDocumentoEmitente";
            lblDocumentoEmitente.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            lblDocumentoEmitente.SizeF = new SizeF(701.9978F, 34F);
            lblDocumentoEmitente.StylePriority.UseFont = false;
            lblDocumentoEmitente.StylePriority.UseTextAlignment = false;
            lblDocumentoEmitente.TextAlignment = TextAlignment.TopCenter;
            // 
            // lblNomeEmitente
            // 
            lblNomeEmitente.Dpi = 254F;
            lblNomeEmitente.Font = new Font("Arial", 8F, FontStyle.Bold);
            lblNomeEmitente.LocationFloat = new PointFloat(0F, 0F);
            lblNomeEmitente.Name = "lblNomeEmitente";
            lblNomeEmitente.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            lblNomeEmitente.SizeF = new SizeF(701.9979F, 35.99998F);
            lblNomeEmitente.StylePriority.UseFont = false;
            lblNomeEmitente.StylePriority.UseTextAlignment = false;
            lblNomeEmitente.TextAlignment = TextAlignment.TopCenter;
            // 
            // lblCelular
            // 
            lblCelular.Dpi = 254F;
            lblCelular.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            lblCelular.LocationFloat = new PointFloat(0F, 228.7115F);
            lblCelular.Name = "lblCelular";
            lblCelular.SerializableRtfString = resources.GetString("lblCelular.SerializableRtfString");
            lblCelular.SizeF = new SizeF(701.9978F, 5F);
            lblCelular.StylePriority.UseFont = false;
            // 
            // xrRichText9
            // 
            xrRichText9.BackColor = Color.Gainsboro;
            xrRichText9.BorderDashStyle = BorderDashStyle.Solid;
            xrRichText9.Borders = BorderSide.None;
            xrRichText9.Dpi = 254F;
            xrRichText9.Font = new Font("Arial", 8F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            xrRichText9.LocationFloat = new PointFloat(0F, 175.8365F);
            xrRichText9.Name = "xrRichText9";
            xrRichText9.Padding = new PaddingInfo(5, 0, 0, 0, 254F);
            xrRichText9.SerializableRtfString = resources.GetString("xrRichText9.SerializableRtfString");
            xrRichText9.SizeF = new SizeF(701.9979F, 42.58334F);
            xrRichText9.StylePriority.UseBackColor = false;
            xrRichText9.StylePriority.UseBorderDashStyle = false;
            xrRichText9.StylePriority.UseBorders = false;
            xrRichText9.StylePriority.UseFont = false;
            xrRichText9.StylePriority.UsePadding = false;
            // 
            // lblTitulo
            // 
            lblTitulo.BackColor = Color.Gainsboro;
            lblTitulo.BorderDashStyle = BorderDashStyle.Solid;
            lblTitulo.Dpi = 254F;
            lblTitulo.Font = new Font("Arial", 9F, FontStyle.Bold);
            lblTitulo.LocationFloat = new PointFloat(0F, 138F);
            lblTitulo.Multiline = true;
            lblTitulo.Name = "lblTitulo";
            lblTitulo.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            lblTitulo.SizeF = new SizeF(701.9979F, 37.8365F);
            lblTitulo.StylePriority.UseBackColor = false;
            lblTitulo.StylePriority.UseBorderDashStyle = false;
            lblTitulo.StylePriority.UseFont = false;
            lblTitulo.StylePriority.UseTextAlignment = false;
            lblTitulo.Text = "PEDIDO IFOOD";
            lblTitulo.TextAlignment = TextAlignment.TopCenter;
            // 
            // consumidor
            // 
            consumidor.BorderDashStyle = BorderDashStyle.Dash;
            consumidor.Borders = BorderSide.Top;
            consumidor.Dpi = 254F;
            consumidor.Font = new Font("Arial", 6.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            consumidor.LocationFloat = new PointFloat(0F, 218.4198F);
            consumidor.Name = "consumidor";
            consumidor.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            consumidor.SizeF = new SizeF(701.999F, 5.291672F);
            consumidor.StylePriority.UseBorderDashStyle = false;
            consumidor.StylePriority.UseBorders = false;
            consumidor.StylePriority.UseFont = false;
            consumidor.StylePriority.UseTextAlignment = false;
            consumidor.TextAlignment = TextAlignment.TopCenter;
            consumidor.BeforePrint += new PrintEventHandler(consumidor_BeforePrint);
            // 
            // lblNome
            // 
            lblNome.Dpi = 254F;
            lblNome.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            lblNome.LocationFloat = new PointFloat(0F, 223.7115F);
            lblNome.Name = "lblNome";
            lblNome.SerializableRtfString = resources.GetString("lblNome.SerializableRtfString");
            lblNome.SizeF = new SizeF(701.9992F, 5F);
            lblNome.StylePriority.UseFont = false;
            // 
            // agendamento
            // 
            agendamento.Controls.AddRange(new XRControl[] { xrRichText1, xrLabel12 });
            agendamento.Dpi = 254F;
            agendamento.Expanded = false;
            agendamento.HeightF = 111.2879F;
            agendamento.Name = "agendamento";
            // 
            // xrRichText1
            // 
            xrRichText1.BackColor = Color.Transparent;
            xrRichText1.BorderDashStyle = BorderDashStyle.Solid;
            xrRichText1.Borders = BorderSide.None;
            xrRichText1.Dpi = 254F;
            xrRichText1.Font = new Font("Arial", 8F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            xrRichText1.LocationFloat = new PointFloat(2.002159F, 37.8365F);
            xrRichText1.Name = "xrRichText1";
            xrRichText1.Padding = new PaddingInfo(5, 0, 0, 0, 254F);
            xrRichText1.SerializableRtfString = resources.GetString("xrRichText1.SerializableRtfString");
            xrRichText1.SizeF = new SizeF(699.9957F, 73.45142F);
            xrRichText1.StylePriority.UseBackColor = false;
            xrRichText1.StylePriority.UseBorderDashStyle = false;
            xrRichText1.StylePriority.UseBorders = false;
            xrRichText1.StylePriority.UseFont = false;
            xrRichText1.StylePriority.UsePadding = false;
            // 
            // xrLabel12
            // 
            xrLabel12.BackColor = Color.Gainsboro;
            xrLabel12.BorderDashStyle = BorderDashStyle.Solid;
            xrLabel12.Dpi = 254F;
            xrLabel12.Font = new Font("Arial", 9F, FontStyle.Bold);
            xrLabel12.LocationFloat = new PointFloat(0F, 0F);
            xrLabel12.Multiline = true;
            xrLabel12.Name = "xrLabel12";
            xrLabel12.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel12.SizeF = new SizeF(701.9979F, 37.8365F);
            xrLabel12.StylePriority.UseBackColor = false;
            xrLabel12.StylePriority.UseBorderDashStyle = false;
            xrLabel12.StylePriority.UseFont = false;
            xrLabel12.StylePriority.UseTextAlignment = false;
            xrLabel12.Text = "PEDIDO AGENDADO\r\n";
            xrLabel12.TextAlignment = TextAlignment.TopCenter;
            // 
            // retirada
            // 
            retirada.Controls.AddRange(new XRControl[] { xrLabel23, xrLabel21, xrLabel19, xrLabel18, xrLabel15 });
            retirada.Dpi = 254F;
            retirada.Expanded = false;
            retirada.HeightF = 112.0128F;
            retirada.Name = "retirada";
            // 
            // xrLabel23
            // 
            xrLabel23.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel23.Borders = BorderSide.None;
            xrLabel23.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Retirada.Modo") });
            xrLabel23.Dpi = 254F;
            xrLabel23.Font = new Font("Arial", 8F);
            xrLabel23.LocationFloat = new PointFloat(235.6881F, 74.92461F);
            xrLabel23.Name = "xrLabel23";
            xrLabel23.Padding = new PaddingInfo(5, 16, 0, 0, 254F);
            xrLabel23.SizeF = new SizeF(466.3097F, 37.08815F);
            xrLabel23.StylePriority.UseBorderDashStyle = false;
            xrLabel23.StylePriority.UseBorders = false;
            xrLabel23.StylePriority.UseFont = false;
            xrLabel23.StylePriority.UsePadding = false;
            xrLabel23.StylePriority.UseTextAlignment = false;
            xrLabel23.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrLabel21
            // 
            xrLabel21.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel21.Borders = BorderSide.None;
            xrLabel21.Dpi = 254F;
            xrLabel21.Font = new Font("Arial", 8F);
            xrLabel21.LocationFloat = new PointFloat(2.002159F, 74.92461F);
            xrLabel21.Name = "xrLabel21";
            xrLabel21.Padding = new PaddingInfo(5, 0, 0, 0, 254F);
            xrLabel21.SizeF = new SizeF(233.686F, 37.08814F);
            xrLabel21.StylePriority.UseBorderDashStyle = false;
            xrLabel21.StylePriority.UseBorders = false;
            xrLabel21.StylePriority.UseFont = false;
            xrLabel21.StylePriority.UsePadding = false;
            xrLabel21.Text = "Modo de retirada:";
            // 
            // xrLabel19
            // 
            xrLabel19.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel19.Borders = BorderSide.None;
            xrLabel19.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Retirada.DataHora", "{0:dd/MM/yyyy HH:mm}") });
            xrLabel19.Dpi = 254F;
            xrLabel19.Font = new Font("Arial", 8F);
            xrLabel19.LocationFloat = new PointFloat(176.6315F, 37.83652F);
            xrLabel19.Name = "xrLabel19";
            xrLabel19.Padding = new PaddingInfo(5, 0, 0, 0, 254F);
            xrLabel19.SizeF = new SizeF(525.3663F, 37.08809F);
            xrLabel19.StylePriority.UseBorderDashStyle = false;
            xrLabel19.StylePriority.UseBorders = false;
            xrLabel19.StylePriority.UseFont = false;
            xrLabel19.StylePriority.UsePadding = false;
            xrLabel19.StylePriority.UseTextAlignment = false;
            xrLabel19.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrLabel18
            // 
            xrLabel18.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel18.Borders = BorderSide.None;
            xrLabel18.Dpi = 254F;
            xrLabel18.Font = new Font("Arial", 8F);
            xrLabel18.LocationFloat = new PointFloat(2.002159F, 37.83646F);
            xrLabel18.Name = "xrLabel18";
            xrLabel18.Padding = new PaddingInfo(5, 0, 0, 0, 254F);
            xrLabel18.SizeF = new SizeF(174.6293F, 37.08814F);
            xrLabel18.StylePriority.UseBorderDashStyle = false;
            xrLabel18.StylePriority.UseBorders = false;
            xrLabel18.StylePriority.UseFont = false;
            xrLabel18.StylePriority.UsePadding = false;
            xrLabel18.Text = "Entregar até:";
            // 
            // xrLabel15
            // 
            xrLabel15.BackColor = Color.Gainsboro;
            xrLabel15.BorderDashStyle = BorderDashStyle.Solid;
            xrLabel15.Dpi = 254F;
            xrLabel15.Font = new Font("Arial", 9F, FontStyle.Bold);
            xrLabel15.LocationFloat = new PointFloat(0F, 0F);
            xrLabel15.Multiline = true;
            xrLabel15.Name = "xrLabel15";
            xrLabel15.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel15.SizeF = new SizeF(701.9979F, 37.8365F);
            xrLabel15.StylePriority.UseBackColor = false;
            xrLabel15.StylePriority.UseBorderDashStyle = false;
            xrLabel15.StylePriority.UseFont = false;
            xrLabel15.StylePriority.UseTextAlignment = false;
            xrLabel15.Text = "PEDIDO PARA RETIRADA";
            xrLabel15.TextAlignment = TextAlignment.TopCenter;
            // 
            // consumoInterno
            // 
            consumoInterno.Controls.AddRange(new XRControl[] { xrLabel28, xrLabel26, xrLabel25 });
            consumoInterno.Dpi = 254F;
            consumoInterno.Expanded = false;
            consumoInterno.HeightF = 100.0601F;
            consumoInterno.Name = "consumoInterno";
            // 
            // xrLabel28
            // 
            xrLabel28.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel28.Borders = BorderSide.None;
            xrLabel28.Dpi = 254F;
            xrLabel28.Font = new Font("Arial", 8F);
            xrLabel28.LocationFloat = new PointFloat(2.002159F, 74.92464F);
            xrLabel28.Multiline = true;
            xrLabel28.Name = "xrLabel28";
            xrLabel28.Padding = new PaddingInfo(5, 0, 0, 0, 254F);
            xrLabel28.SizeF = new SizeF(699.993F, 5.291664F);
            xrLabel28.StylePriority.UseBorderDashStyle = false;
            xrLabel28.StylePriority.UseBorders = false;
            xrLabel28.StylePriority.UseFont = false;
            xrLabel28.StylePriority.UsePadding = false;
            xrLabel28.Text = "Observação: [ConsumoInterno.Observacao]";
            // 
            // xrLabel26
            // 
            xrLabel26.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel26.Borders = BorderSide.None;
            xrLabel26.Dpi = 254F;
            xrLabel26.Font = new Font("Arial", 8F);
            xrLabel26.LocationFloat = new PointFloat(2.002159F, 37.83648F);
            xrLabel26.Name = "xrLabel26";
            xrLabel26.Padding = new PaddingInfo(5, 0, 0, 0, 254F);
            xrLabel26.SizeF = new SizeF(699.9957F, 37.08814F);
            xrLabel26.StylePriority.UseBorderDashStyle = false;
            xrLabel26.StylePriority.UseBorders = false;
            xrLabel26.StylePriority.UseFont = false;
            xrLabel26.StylePriority.UsePadding = false;
            xrLabel26.Text = "[ConsumoInterno.Modo]";
            // 
            // xrLabel25
            // 
            xrLabel25.BackColor = Color.Gainsboro;
            xrLabel25.BorderDashStyle = BorderDashStyle.Solid;
            xrLabel25.Dpi = 254F;
            xrLabel25.Font = new Font("Arial", 9F, FontStyle.Bold);
            xrLabel25.LocationFloat = new PointFloat(2.002159F, 0F);
            xrLabel25.Multiline = true;
            xrLabel25.Name = "xrLabel25";
            xrLabel25.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel25.SizeF = new SizeF(701.9979F, 37.8365F);
            xrLabel25.StylePriority.UseBackColor = false;
            xrLabel25.StylePriority.UseBorderDashStyle = false;
            xrLabel25.StylePriority.UseFont = false;
            xrLabel25.StylePriority.UseTextAlignment = false;
            xrLabel25.Text = "CONSUMO NO ESTABELECIMENTO";
            xrLabel25.TextAlignment = TextAlignment.TopCenter;
            // 
            // delivery
            // 
            delivery.Controls.AddRange(new XRControl[] { lblCodigoValidadorEntrega, xrLabel36, lblEndereco });
            delivery.Dpi = 254F;
            delivery.HeightF = 47.9812F;
            delivery.Name = "delivery";
            // 
            // xrLabel36
            // 
            xrLabel36.BackColor = Color.Gainsboro;
            xrLabel36.BorderDashStyle = BorderDashStyle.Solid;
            xrLabel36.Dpi = 254F;
            xrLabel36.Font = new Font("Arial", 9F, FontStyle.Bold);
            xrLabel36.LocationFloat = new PointFloat(0F, 0F);
            xrLabel36.Multiline = true;
            xrLabel36.Name = "xrLabel36";
            xrLabel36.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel36.SizeF = new SizeF(701.9979F, 37.8365F);
            xrLabel36.StylePriority.UseBackColor = false;
            xrLabel36.StylePriority.UseBorderDashStyle = false;
            xrLabel36.StylePriority.UseFont = false;
            xrLabel36.StylePriority.UseTextAlignment = false;
            xrLabel36.Text = "PEDIDO PARA ENTREGAR";
            xrLabel36.TextAlignment = TextAlignment.TopCenter;
            // 
            // lblEndereco
            // 
            lblEndereco.Dpi = 254F;
            lblEndereco.Font = new Font("Arial", 8F, FontStyle.Bold);
            lblEndereco.LocationFloat = new PointFloat(0F, 37.83652F);
            lblEndereco.Name = "lblEndereco";
            lblEndereco.SerializableRtfString = resources.GetString("lblEndereco.SerializableRtfString");
            lblEndereco.SizeF = new SizeF(701.9978F, 5.144684F);
            lblEndereco.StylePriority.UseFont = false;
            // 
            // xrLabel5
            // 
            xrLabel5.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel5.Borders = BorderSide.None;
            xrLabel5.Dpi = 254F;
            xrLabel5.Font = new Font("Arial", 8F, FontStyle.Bold);
            xrLabel5.LocationFloat = new PointFloat(0F, 128F);
            xrLabel5.Name = "xrLabel5";
            xrLabel5.Padding = new PaddingInfo(5, 0, 0, 0, 254F);
            xrLabel5.SizeF = new SizeF(400F, 32F);
            xrLabel5.StylePriority.UseBorderDashStyle = false;
            xrLabel5.StylePriority.UseBorders = false;
            xrLabel5.StylePriority.UseFont = false;
            xrLabel5.StylePriority.UsePadding = false;
            xrLabel5.Text = "TOTAL:";
            // 
            // xrLabel6
            // 
            xrLabel6.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel6.Borders = BorderSide.None;
            xrLabel6.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Total", "{0:n2}") });
            xrLabel6.Dpi = 254F;
            xrLabel6.Font = new Font("Arial", 8F, FontStyle.Bold);
            xrLabel6.LocationFloat = new PointFloat(399.9996F, 128F);
            xrLabel6.Name = "xrLabel6";
            xrLabel6.Padding = new PaddingInfo(5, 16, 0, 0, 254F);
            xrLabel6.SizeF = new SizeF(301.9981F, 32F);
            xrLabel6.StylePriority.UseBorderDashStyle = false;
            xrLabel6.StylePriority.UseBorders = false;
            xrLabel6.StylePriority.UseFont = false;
            xrLabel6.StylePriority.UsePadding = false;
            xrLabel6.StylePriority.UseTextAlignment = false;
            xrLabel6.TextAlignment = TextAlignment.TopRight;
            // 
            // DetailReport
            // 
            DetailReport.Bands.AddRange(new Band[] { Detail1, DetailReport1 });
            DetailReport.DataSource = bindingSource;
            DetailReport.Dpi = 254F;
            DetailReport.Level = 1;
            DetailReport.Name = "DetailReport";
            // 
            // Detail1
            // 
            Detail1.Controls.AddRange(new XRControl[] { xrLabel33, xrLabel32, xrLabel31, xrLabel30, xrLabel2, xrLabel1, xrLabel4, xrLabel8, xrLabel6, xrLabel5 });
            Detail1.Dpi = 254F;
            Detail1.Font = new Font("Arial", 6.75F);
            Detail1.HeightF = 160F;
            Detail1.Name = "Detail1";
            Detail1.StylePriority.UseFont = false;
            Detail1.SubBands.AddRange(new SubBand[] { SubBand1 });
            // 
            // xrLabel33
            // 
            xrLabel33.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel33.Borders = BorderSide.None;
            xrLabel33.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Descontos", "{0:n2}") });
            xrLabel33.Dpi = 254F;
            xrLabel33.Font = new Font("Arial", 8F);
            xrLabel33.LocationFloat = new PointFloat(400.0022F, 95.99998F);
            xrLabel33.Name = "xrLabel33";
            xrLabel33.Padding = new PaddingInfo(5, 16, 0, 0, 254F);
            xrLabel33.SizeF = new SizeF(301.993F, 31.99998F);
            xrLabel33.StylePriority.UseBorderDashStyle = false;
            xrLabel33.StylePriority.UseBorders = false;
            xrLabel33.StylePriority.UseFont = false;
            xrLabel33.StylePriority.UsePadding = false;
            xrLabel33.StylePriority.UseTextAlignment = false;
            xrLabel33.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel32
            // 
            xrLabel32.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel32.Borders = BorderSide.None;
            xrLabel32.Dpi = 254F;
            xrLabel32.Font = new Font("Arial", 8F);
            xrLabel32.LocationFloat = new PointFloat(0.002164841F, 96.00001F);
            xrLabel32.Name = "xrLabel32";
            xrLabel32.Padding = new PaddingInfo(5, 0, 0, 0, 254F);
            xrLabel32.SizeF = new SizeF(400F, 32F);
            xrLabel32.StylePriority.UseBorderDashStyle = false;
            xrLabel32.StylePriority.UseBorders = false;
            xrLabel32.StylePriority.UseFont = false;
            xrLabel32.StylePriority.UsePadding = false;
            xrLabel32.Text = "DESCONTO:";
            // 
            // xrLabel31
            // 
            xrLabel31.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel31.Borders = BorderSide.None;
            xrLabel31.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Acrescimos", "{0:n2}") });
            xrLabel31.Dpi = 254F;
            xrLabel31.Font = new Font("Arial", 8F);
            xrLabel31.LocationFloat = new PointFloat(400.0022F, 64.00002F);
            xrLabel31.Name = "xrLabel31";
            xrLabel31.Padding = new PaddingInfo(5, 16, 0, 0, 254F);
            xrLabel31.SizeF = new SizeF(301.9955F, 32F);
            xrLabel31.StylePriority.UseBorderDashStyle = false;
            xrLabel31.StylePriority.UseBorders = false;
            xrLabel31.StylePriority.UseFont = false;
            xrLabel31.StylePriority.UsePadding = false;
            xrLabel31.StylePriority.UseTextAlignment = false;
            xrLabel31.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel30
            // 
            xrLabel30.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel30.Borders = BorderSide.None;
            xrLabel30.Dpi = 254F;
            xrLabel30.Font = new Font("Arial", 8F);
            xrLabel30.LocationFloat = new PointFloat(0.002164841F, 64F);
            xrLabel30.Name = "xrLabel30";
            xrLabel30.Padding = new PaddingInfo(5, 0, 0, 0, 254F);
            xrLabel30.SizeF = new SizeF(400F, 32F);
            xrLabel30.StylePriority.UseBorderDashStyle = false;
            xrLabel30.StylePriority.UseBorders = false;
            xrLabel30.StylePriority.UseFont = false;
            xrLabel30.StylePriority.UsePadding = false;
            xrLabel30.Text = "TAXA ADICIONAL:";
            // 
            // xrLabel2
            // 
            xrLabel2.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel2.Borders = BorderSide.None;
            xrLabel2.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "TaxaEntrega", "{0:n2}") });
            xrLabel2.Dpi = 254F;
            xrLabel2.Font = new Font("Arial", 8F);
            xrLabel2.LocationFloat = new PointFloat(400.0008F, 32F);
            xrLabel2.Name = "xrLabel2";
            xrLabel2.Padding = new PaddingInfo(5, 16, 0, 0, 254F);
            xrLabel2.SizeF = new SizeF(301.9981F, 32F);
            xrLabel2.StylePriority.UseBorderDashStyle = false;
            xrLabel2.StylePriority.UseBorders = false;
            xrLabel2.StylePriority.UseFont = false;
            xrLabel2.StylePriority.UsePadding = false;
            xrLabel2.StylePriority.UseTextAlignment = false;
            xrLabel2.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel1
            // 
            xrLabel1.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel1.Borders = BorderSide.None;
            xrLabel1.Dpi = 254F;
            xrLabel1.Font = new Font("Arial", 8F);
            xrLabel1.LocationFloat = new PointFloat(0.00110106F, 32F);
            xrLabel1.Name = "xrLabel1";
            xrLabel1.Padding = new PaddingInfo(5, 0, 0, 0, 254F);
            xrLabel1.SizeF = new SizeF(400F, 32F);
            xrLabel1.StylePriority.UseBorderDashStyle = false;
            xrLabel1.StylePriority.UseBorders = false;
            xrLabel1.StylePriority.UseFont = false;
            xrLabel1.StylePriority.UsePadding = false;
            xrLabel1.Text = "TAXA ENTREGA:";
            // 
            // xrLabel4
            // 
            xrLabel4.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel4.Borders = BorderSide.Top;
            xrLabel4.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Subtotal", "{0:n2}") });
            xrLabel4.Dpi = 254F;
            xrLabel4.Font = new Font("Arial", 8F);
            xrLabel4.LocationFloat = new PointFloat(400.0011F, 0F);
            xrLabel4.Name = "xrLabel4";
            xrLabel4.Padding = new PaddingInfo(5, 16, 0, 0, 254F);
            xrLabel4.SizeF = new SizeF(301.9981F, 32F);
            xrLabel4.StylePriority.UseBorderDashStyle = false;
            xrLabel4.StylePriority.UseBorders = false;
            xrLabel4.StylePriority.UseFont = false;
            xrLabel4.StylePriority.UsePadding = false;
            xrLabel4.StylePriority.UseTextAlignment = false;
            xrLabel4.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel8
            // 
            xrLabel8.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel8.Borders = BorderSide.Top;
            xrLabel8.Dpi = 254F;
            xrLabel8.Font = new Font("Arial", 8F);
            xrLabel8.LocationFloat = new PointFloat(0.00110106F, 0F);
            xrLabel8.Name = "xrLabel8";
            xrLabel8.Padding = new PaddingInfo(5, 0, 0, 0, 254F);
            xrLabel8.SizeF = new SizeF(400F, 32F);
            xrLabel8.StylePriority.UseBorderDashStyle = false;
            xrLabel8.StylePriority.UseBorders = false;
            xrLabel8.StylePriority.UseFont = false;
            xrLabel8.StylePriority.UsePadding = false;
            xrLabel8.Text = "SUBTOTAL:";
            // 
            // SubBand1
            // 
            SubBand1.Controls.AddRange(new XRControl[] { xrLabel3 });
            SubBand1.Dpi = 254F;
            SubBand1.HeightF = 32F;
            SubBand1.Name = "SubBand1";
            // 
            // xrLabel3
            // 
            xrLabel3.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel3.Borders = BorderSide.Top;
            xrLabel3.Dpi = 254F;
            xrLabel3.Font = new Font("Arial", 8F, FontStyle.Bold);
            xrLabel3.LocationFloat = new PointFloat(0.001099021F, 0F);
            xrLabel3.Name = "xrLabel3";
            xrLabel3.Padding = new PaddingInfo(5, 0, 0, 0, 254F);
            xrLabel3.SizeF = new SizeF(701.9967F, 32F);
            xrLabel3.StylePriority.UseBorderDashStyle = false;
            xrLabel3.StylePriority.UseBorders = false;
            xrLabel3.StylePriority.UseFont = false;
            xrLabel3.StylePriority.UsePadding = false;
            xrLabel3.Text = "Pagamento";
            // 
            // DetailReport1
            // 
            DetailReport1.Bands.AddRange(new Band[] { Detail2 });
            DetailReport1.DataMember = "Pagamentos.MetodosPagamento";
            DetailReport1.DataSource = bindingSource;
            DetailReport1.Dpi = 254F;
            DetailReport1.Level = 0;
            DetailReport1.Name = "DetailReport1";
            // 
            // Detail2
            // 
            Detail2.Controls.AddRange(new XRControl[] { xrLabel9, xrLabel7 });
            Detail2.Dpi = 254F;
            Detail2.HeightF = 25F;
            Detail2.Name = "Detail2";
            // 
            // xrLabel9
            // 
            xrLabel9.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Pagamentos.MetodosPagamento.Valor", "{0:n2}") });
            xrLabel9.Dpi = 254F;
            xrLabel9.Font = new Font("Arial", 7F);
            xrLabel9.LocationFloat = new PointFloat(553.3737F, 0F);
            xrLabel9.Name = "xrLabel9";
            xrLabel9.Padding = new PaddingInfo(5, 16, 0, 0, 254F);
            xrLabel9.SizeF = new SizeF(148.6241F, 25F);
            xrLabel9.StylePriority.UseFont = false;
            xrLabel9.StylePriority.UsePadding = false;
            xrLabel9.StylePriority.UseTextAlignment = false;
            xrLabel9.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel7
            // 
            xrLabel7.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Pagamentos.MetodosPagamento.ToText") });
            xrLabel7.Dpi = 254F;
            xrLabel7.Font = new Font("Arial", 6.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            xrLabel7.LocationFloat = new PointFloat(0.001104924F, 0F);
            xrLabel7.Multiline = true;
            xrLabel7.Name = "xrLabel7";
            xrLabel7.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel7.SizeF = new SizeF(553.3726F, 25F);
            xrLabel7.StylePriority.UseFont = false;
            // 
            // adicionaisObservacoes
            // 
            adicionaisObservacoes.DataMember = "Itens";
            adicionaisObservacoes.Expression = "Concat(Iif( IsNullOrEmpty([SubItensToText]) , '' , [SubItensToText] +  Char(10) + Char(13) ), [Observacoes])";
            adicionaisObservacoes.Name = "adicionaisObservacoes";
            // 
            // informacoesAdicionais
            // 
            informacoesAdicionais.Bands.AddRange(new Band[] { Detail3 });
            informacoesAdicionais.Dpi = 254F;
            informacoesAdicionais.Level = 2;
            informacoesAdicionais.Name = "informacoesAdicionais";
            // 
            // Detail3
            // 
            Detail3.Controls.AddRange(new XRControl[] { xrLabel11, xrLabel10 });
            Detail3.Dpi = 254F;
            Detail3.HeightF = 57.00001F;
            Detail3.Name = "Detail3";
            // 
            // xrLabel11
            // 
            xrLabel11.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "InformacoesAdicionais") });
            xrLabel11.Dpi = 254F;
            xrLabel11.Font = new Font("Arial", 6.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            xrLabel11.LocationFloat = new PointFloat(1.002157F, 32.00001F);
            xrLabel11.Multiline = true;
            xrLabel11.Name = "xrLabel11";
            xrLabel11.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel11.SizeF = new SizeF(700.993F, 25F);
            xrLabel11.StylePriority.UseFont = false;
            // 
            // xrLabel10
            // 
            xrLabel10.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel10.Borders = BorderSide.Top;
            xrLabel10.Dpi = 254F;
            xrLabel10.Font = new Font("Arial", 8F, FontStyle.Bold);
            xrLabel10.LocationFloat = new PointFloat(0F, 0F);
            xrLabel10.Name = "xrLabel10";
            xrLabel10.Padding = new PaddingInfo(5, 0, 0, 0, 254F);
            xrLabel10.SizeF = new SizeF(701.9967F, 32F);
            xrLabel10.StylePriority.UseBorderDashStyle = false;
            xrLabel10.StylePriority.UseBorders = false;
            xrLabel10.StylePriority.UseFont = false;
            xrLabel10.StylePriority.UsePadding = false;
            xrLabel10.Text = "Informações adicionais";
            // 
            // ReportFooter
            // 
            ReportFooter.Controls.AddRange(new XRControl[] { xrLabel35, xrLabel34 });
            ReportFooter.Dpi = 254F;
            ReportFooter.HeightF = 68.61562F;
            ReportFooter.Name = "ReportFooter";
            // 
            // xrLabel35
            // 
            xrLabel35.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel35.Borders = BorderSide.Bottom;
            xrLabel35.Dpi = 254F;
            xrLabel35.Font = new Font("Arial", 6.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            xrLabel35.LocationFloat = new PointFloat(0F, 34.3078F);
            xrLabel35.Multiline = true;
            xrLabel35.Name = "xrLabel35";
            xrLabel35.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel35.SizeF = new SizeF(701.9951F, 34.30782F);
            xrLabel35.StylePriority.UseBorderDashStyle = false;
            xrLabel35.StylePriority.UseBorders = false;
            xrLabel35.StylePriority.UseFont = false;
            xrLabel35.StylePriority.UseTextAlignment = false;
            xrLabel35.Text = "www.zenrizo.com.br";
            xrLabel35.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel34
            // 
            xrLabel34.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel34.Borders = BorderSide.Top;
            xrLabel34.Dpi = 254F;
            xrLabel34.Font = new Font("Arial", 6.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            xrLabel34.LocationFloat = new PointFloat(0F, 0F);
            xrLabel34.Multiline = true;
            xrLabel34.Name = "xrLabel34";
            xrLabel34.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel34.SizeF = new SizeF(701.9951F, 34.30782F);
            xrLabel34.StylePriority.UseBorderDashStyle = false;
            xrLabel34.StylePriority.UseBorders = false;
            xrLabel34.StylePriority.UseFont = false;
            xrLabel34.StylePriority.UseTextAlignment = false;
            xrLabel34.Text = "Desenvolvido por ZenriZo Tecnologia Ltda";
            xrLabel34.TextAlignment = TextAlignment.TopCenter;
            // 
            // lblCodigoValidadorEntrega
            // 
            lblCodigoValidadorEntrega.Dpi = 254F;
            lblCodigoValidadorEntrega.Font = new Font("Arial", 8F, FontStyle.Bold);
            lblCodigoValidadorEntrega.LocationFloat = new PointFloat(0F, 42.9812F);
            lblCodigoValidadorEntrega.Name = "lblCodigoValidadorEntrega";
            lblCodigoValidadorEntrega.SerializableRtfString = resources.GetString("lblCodigoValidadorEntrega.SerializableRtfString");
            lblCodigoValidadorEntrega.SizeF = new SizeF(701.9951F, 5F);
            lblCodigoValidadorEntrega.StylePriority.UseFont = false;
            // 
            // RelatorioPedidoIfood79Mm80Mm
            // 
            Bands.AddRange(new Band[] { Detail, TopMargin, BottomMargin, DetalheDaVenda, bandCabecalho, DetailReport, informacoesAdicionais, ReportFooter });
            CalculatedFields.AddRange(new CalculatedField[] { adicionaisObservacoes });
            DataSource = bindingSource;
            Dpi = 254F;
            Margins = new Margins(50, 46, 0, 35);
            Padding = new PaddingInfo(5, 0, 0, 0, 254F);
            PageHeight = 2969;
            PageWidth = 801;
            PaperKind = PaperKind.Custom;
            ReportUnit = ReportUnit.TenthsOfAMillimeter;
            RollPaper = true;
            Version = "15.2";
            ((ISupportInitialize)bindingSource).EndInit();
            ((ISupportInitialize)lblCelular).EndInit();
            ((ISupportInitialize)xrRichText9).EndInit();
            ((ISupportInitialize)lblNome).EndInit();
            ((ISupportInitialize)xrRichText1).EndInit();
            ((ISupportInitialize)lblEndereco).EndInit();
            ((ISupportInitialize)lblCodigoValidadorEntrega).EndInit();
            ((ISupportInitialize)this).EndInit();
        }
    }
}
