/*
 * Builds a landscape A4 report of a remittance's boleto items, one row per item, with company name
 * and CNPJ on top and a subreport giving totals per processing status at the end. The constructor
 * stores the items and account text, then builds the layout. Processar fills the header, binds the
 * items to the report and subreport, and renders pages. Rows print bold or regular depending on
 * each item's Destacar value.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Otus.Infraestrutura.Models;
using Otus.Modulo.GestaoBoletos.ViewModels;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Report.Models;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;


namespace Otus.Modulo.GestaoBoletos.Reports
{
    public class ResumoRemessa : Relatorio
    {
        private readonly IEnumerable<BoletoDetalhesViewModel.ItemResumoViewModel> _itens;
        private readonly string _descricaoConta;

        private System.ComponentModel.IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private GroupHeaderBand GroupHeader1;
        private XRLabel lblTituloCodigo;
        private XRLabel xrLabel14;
        private XRLabel lblTituloDescricao;
        private XRLabel lblTituloUnidade;
        private XRLabel lblTituloVenda;
        private System.Windows.Forms.BindingSource bindingSource1;
        private FormattingRule ImprimirSomenteSePossuiCampoPersonalizado;
        private XRLabel xrLabel6;
        private XRLabel xrLabel4;
        private XRLabel xrLabel3;
        private XRLabel xrLabel2;
        private XRLabel lblInformacaoCodigo;
        private XRLabel xrLabel1;
        private XRLabel xrLabel8;
        private FormattingRule ItemDestacado;
        private FormattingRule ItemNaoDestacado;
        private ReportHeaderBand ReportHeader;
        private XRLabel Empresa;
        private XRLabel CNPJ;
        private XRLabel lblTitulo;
        private PageFooterBand PageFooter;
        private XRLabel xrLabel71;
        private GroupFooterBand GroupFooter1;
        private XRSubreport subReport;
        private XRLabel xrLabel47;
        private XRLabel xrLabel49;
        private XRLabel xrLabel50;

        public ResumoRemessa(IEnumerable<BoletoDetalhesViewModel.ItemResumoViewModel> itens, string conta)
        {
            _itens = itens;
            _descricaoConta = conta;

            // Runs after the fields are stored; Processar depends on the labels created here.
            InitializeComponent();
        }

        public override bool ExibirNoModuloRelatorios => false;

        public override DevExpress.XtraReports.UI.XtraReport Processar()
        {
            Empresa.Text = DadosSistema.EmpresaLogada.Nome;
            CNPJ.Text = DadosSistema.EmpresaLogada.CpfCnpjFormatado;
           
            // An empty list makes FirstOrDefault return the default value, so the title shows the
            // account only when IsNotNull accepts the first item.
            lblTitulo.Text = _itens.FirstOrDefault().IsNotNull() ? $"Resumo da remessa do banco: {_descricaoConta}" : "Resumo da remessa";


            // Replaces bindingSource1, which holds only the item type.
            DataSource = _itens;
            // Must follow the line above, since it reads DataSource; the status totals then cover
            // the same rows.
            subReport.ReportSource.DataSource = DataSource;
            ShowPrintMarginsWarning = false;
            // Pages are built here, so the returned report already holds them.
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
        /// Units are tenths of a millimetre, so the 2970-wide page minus the 50 and 50 margins
        /// leaves 2870, the width of the full-width labels.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            Detail = new DetailBand();
            xrLabel8 = new XRLabel();
            xrLabel6 = new XRLabel();
            xrLabel4 = new XRLabel();
            xrLabel3 = new XRLabel();
            xrLabel2 = new XRLabel();
            lblInformacaoCodigo = new XRLabel();
            ItemDestacado = new FormattingRule();
            ItemNaoDestacado = new FormattingRule();
            TopMargin = new TopMarginBand();
            BottomMargin = new BottomMarginBand();
            GroupHeader1 = new GroupHeaderBand();
            xrLabel1 = new XRLabel();
            lblTituloCodigo = new XRLabel();
            xrLabel14 = new XRLabel();
            lblTituloDescricao = new XRLabel();
            lblTituloUnidade = new XRLabel();
            lblTituloVenda = new XRLabel();
            ImprimirSomenteSePossuiCampoPersonalizado = new FormattingRule();
            ReportHeader = new ReportHeaderBand();
            lblTitulo = new XRLabel();
            Empresa = new XRLabel();
            CNPJ = new XRLabel();
            PageFooter = new PageFooterBand();
            xrLabel71 = new XRLabel();
            GroupFooter1 = new GroupFooterBand();
            subReport = new XRSubreport();
            xrLabel47 = new XRLabel();
            xrLabel49 = new XRLabel();
            xrLabel50 = new XRLabel();
            bindingSource1 = new System.Windows.Forms.BindingSource(components);
            ((System.ComponentModel.ISupportInitialize)bindingSource1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this).BeginInit();
            //
            // Detail
            //
            Detail.Controls.AddRange(new XRControl[] { xrLabel8, xrLabel6, xrLabel4, xrLabel3, xrLabel2, lblInformacaoCodigo });
            Detail.Dpi = 254f;
            Detail.FormattingRules.Add(ItemDestacado);
            Detail.FormattingRules.Add(ItemNaoDestacado);
            Detail.HeightF = 63.42002f;
            Detail.Name = "Detail";
            Detail.Padding = new PaddingInfo(0, 0, 0, 0, 254f);
            Detail.TextAlignment = TextAlignment.TopLeft;
            //
            // xrLabel8
            //
            xrLabel8.BorderDashStyle = BorderDashStyle.Dot;
            xrLabel8.Borders = BorderSide.Bottom;
            xrLabel8.CanGrow = false;
            xrLabel8.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "StatusProcessamentoBoleto") });
            xrLabel8.Dpi = 254f;
            xrLabel8.LocationFloat = new PointFloat(2267.438f, 0f);
            xrLabel8.Name = "xrLabel8";
            xrLabel8.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel8.SizeF = new SizeF(602.562f, 58.42f);
            xrLabel8.StylePriority.UseBorderDashStyle = false;
            xrLabel8.StylePriority.UseBorders = false;
            xrLabel8.StylePriority.UseTextAlignment = false;
            xrLabel8.TextAlignment = TextAlignment.MiddleLeft;
            xrLabel8.WordWrap = false;
            //
            // xrLabel6
            //
            xrLabel6.BorderDashStyle = BorderDashStyle.Dot;
            xrLabel6.Borders = BorderSide.Bottom;
            xrLabel6.CanGrow = false;
            xrLabel6.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Valor", "{0:n2}") });
            xrLabel6.Dpi = 254f;
            xrLabel6.LocationFloat = new PointFloat(656.8536f, 0f);
            xrLabel6.Name = "xrLabel6";
            xrLabel6.Padding = new PaddingInfo(0, 10, 0, 0, 254f);
            xrLabel6.SizeF = new SizeF(225.8524f, 58.42f);
            xrLabel6.StylePriority.UseBorderDashStyle = false;
            xrLabel6.StylePriority.UseBorders = false;
            xrLabel6.StylePriority.UsePadding = false;
            xrLabel6.StylePriority.UseTextAlignment = false;
            xrLabel6.TextAlignment = TextAlignment.MiddleRight;
            xrLabel6.WordWrap = false;
            //
            // xrLabel4
            //
            xrLabel4.BorderDashStyle = BorderDashStyle.Dot;
            xrLabel4.Borders = BorderSide.Bottom;
            xrLabel4.CanGrow = false;
            xrLabel4.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "NossoNumero") });
            xrLabel4.Dpi = 254f;
            xrLabel4.LocationFloat = new PointFloat(310.4375f, 0f);
            xrLabel4.Name = "xrLabel4";
            xrLabel4.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel4.SizeF = new SizeF(346.4161f, 58.42f);
            xrLabel4.StylePriority.UseBorderDashStyle = false;
            xrLabel4.StylePriority.UseBorders = false;
            xrLabel4.StylePriority.UseTextAlignment = false;
            xrLabel4.TextAlignment = TextAlignment.MiddleLeft;
            xrLabel4.WordWrap = false;
            //
            // xrLabel3
            //
            xrLabel3.BorderDashStyle = BorderDashStyle.Dot;
            xrLabel3.Borders = BorderSide.Bottom;
            xrLabel3.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Vencimento", "{0:dd/MM/yyyy}") });
            xrLabel3.Dpi = 254f;
            xrLabel3.LocationFloat = new PointFloat(882.7061f, 0f);
            xrLabel3.Multiline = true;
            xrLabel3.Name = "xrLabel3";
            xrLabel3.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel3.SizeF = new SizeF(256.1252f, 58.42f);
            xrLabel3.StylePriority.UseBorderDashStyle = false;
            xrLabel3.StylePriority.UseBorders = false;
            xrLabel3.StylePriority.UseTextAlignment = false;
            xrLabel3.TextAlignment = TextAlignment.MiddleCenter;
            xrLabel3.WordWrap = false;
            //
            // xrLabel2
            //
            xrLabel2.BorderDashStyle = BorderDashStyle.Dot;
            xrLabel2.Borders = BorderSide.Bottom;
            xrLabel2.CanGrow = false;
            xrLabel2.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "NumeroDocumento") });
            xrLabel2.Dpi = 254f;
            xrLabel2.LocationFloat = new PointFloat(0f, 0f);
            xrLabel2.Name = "xrLabel2";
            xrLabel2.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel2.SizeF = new SizeF(310.4375f, 58.42f);
            xrLabel2.StylePriority.UseBorderDashStyle = false;
            xrLabel2.StylePriority.UseBorders = false;
            xrLabel2.StylePriority.UseTextAlignment = false;
            xrLabel2.TextAlignment = TextAlignment.MiddleLeft;
            xrLabel2.WordWrap = false;
            //
            // lblInformacaoCodigo
            //
            lblInformacaoCodigo.BorderDashStyle = BorderDashStyle.Dot;
            lblInformacaoCodigo.Borders = BorderSide.Bottom;
            lblInformacaoCodigo.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Sacado") });
            lblInformacaoCodigo.Dpi = 254f;
            lblInformacaoCodigo.LocationFloat = new PointFloat(1138.831f, 0f);
            lblInformacaoCodigo.Name = "lblInformacaoCodigo";
            lblInformacaoCodigo.Padding = new PaddingInfo(10, 5, 0, 0, 254f);
            lblInformacaoCodigo.SizeF = new SizeF(1128.607f, 58.42f);
            lblInformacaoCodigo.StylePriority.UseBorderDashStyle = false;
            lblInformacaoCodigo.StylePriority.UseBorders = false;
            lblInformacaoCodigo.StylePriority.UsePadding = false;
            lblInformacaoCodigo.StylePriority.UseTextAlignment = false;
            lblInformacaoCodigo.TextAlignment = TextAlignment.MiddleLeft;
            lblInformacaoCodigo.WordWrap = false;
            //
            // ItemDestacado
            //
            ItemDestacado.Condition = "[Destacar] == True";
            ItemDestacado.Formatting.Font = new Font("Segoe UI Semibold", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
            ItemDestacado.Name = "ItemDestacado";
            //
            // ItemNaoDestacado
            //
            ItemNaoDestacado.Condition = "[Destacar] == False";
            ItemNaoDestacado.Formatting.Font = new Font("Segoe UI", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            ItemNaoDestacado.Name = "ItemNaoDestacado";
            //
            // TopMargin
            //
            TopMargin.Dpi = 254f;
            TopMargin.HeightF = 45.43751f;
            TopMargin.Name = "TopMargin";
            TopMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254f);
            TopMargin.TextAlignment = TextAlignment.TopLeft;
            //
            // BottomMargin
            //
            BottomMargin.Dpi = 254f;
            BottomMargin.HeightF = 69.03834f;
            BottomMargin.Name = "BottomMargin";
            BottomMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254f);
            BottomMargin.TextAlignment = TextAlignment.TopLeft;
            //
            // GroupHeader1
            //
            GroupHeader1.Controls.AddRange(new XRControl[] { xrLabel1, lblTituloCodigo, xrLabel14, lblTituloDescricao, lblTituloUnidade, lblTituloVenda });
            GroupHeader1.Dpi = 254f;
            GroupHeader1.HeightF = 56.75f;
            GroupHeader1.Name = "GroupHeader1";
            //
            // xrLabel1
            //
            xrLabel1.Borders = BorderSide.Bottom;
            xrLabel1.CanGrow = false;
            xrLabel1.Dpi = 254f;
            xrLabel1.Font = new Font("Segoe UI", 12f);
            xrLabel1.LocationFloat = new PointFloat(2267.438f, 0f);
            xrLabel1.Name = "xrLabel1";
            xrLabel1.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel1.SizeF = new SizeF(602.562f, 56.75f);
            xrLabel1.StylePriority.UseBorders = false;
            xrLabel1.StylePriority.UseFont = false;
            xrLabel1.StylePriority.UseTextAlignment = false;
            xrLabel1.Text = "Status";
            xrLabel1.TextAlignment = TextAlignment.TopLeft;
            //
            // lblTituloCodigo
            //
            lblTituloCodigo.Borders = BorderSide.Bottom;
            lblTituloCodigo.CanGrow = false;
            lblTituloCodigo.Dpi = 254f;
            lblTituloCodigo.Font = new Font("Segoe UI", 12f);
            lblTituloCodigo.LocationFloat = new PointFloat(1138.831f, 0f);
            lblTituloCodigo.Name = "lblTituloCodigo";
            lblTituloCodigo.Padding = new PaddingInfo(10, 5, 0, 0, 254f);
            lblTituloCodigo.SizeF = new SizeF(1128.607f, 56.75f);
            lblTituloCodigo.StylePriority.UseBorders = false;
            lblTituloCodigo.StylePriority.UseFont = false;
            lblTituloCodigo.StylePriority.UsePadding = false;
            lblTituloCodigo.StylePriority.UseTextAlignment = false;
            lblTituloCodigo.Text = "Sacado";
            lblTituloCodigo.TextAlignment = TextAlignment.TopLeft;
            //
            // xrLabel14
            //
            xrLabel14.Borders = BorderSide.Bottom;
            xrLabel14.CanGrow = false;
            xrLabel14.Dpi = 254f;
            xrLabel14.Font = new Font("Segoe UI", 12f);
            xrLabel14.LocationFloat = new PointFloat(0f, 0f);
            xrLabel14.Name = "xrLabel14";
            xrLabel14.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel14.SizeF = new SizeF(310.4375f, 56.75f);
            xrLabel14.StylePriority.UseBorders = false;
            xrLabel14.StylePriority.UseFont = false;
            xrLabel14.StylePriority.UseTextAlignment = false;
            xrLabel14.Text = "Número/Ordem";
            xrLabel14.TextAlignment = TextAlignment.TopLeft;
            //
            // lblTituloDescricao
            //
            lblTituloDescricao.Borders = BorderSide.Bottom;
            lblTituloDescricao.CanGrow = false;
            lblTituloDescricao.Dpi = 254f;
            lblTituloDescricao.Font = new Font("Segoe UI", 12f);
            lblTituloDescricao.LocationFloat = new PointFloat(882.7061f, 0f);
            lblTituloDescricao.Name = "lblTituloDescricao";
            lblTituloDescricao.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            lblTituloDescricao.SizeF = new SizeF(256.1251f, 56.75f);
            lblTituloDescricao.StylePriority.UseBorders = false;
            lblTituloDescricao.StylePriority.UseFont = false;
            lblTituloDescricao.StylePriority.UseTextAlignment = false;
            lblTituloDescricao.Text = "Vencimento";
            lblTituloDescricao.TextAlignment = TextAlignment.TopCenter;
            //
            // lblTituloUnidade
            //
            lblTituloUnidade.Borders = BorderSide.Bottom;
            lblTituloUnidade.CanGrow = false;
            lblTituloUnidade.Dpi = 254f;
            lblTituloUnidade.Font = new Font("Segoe UI", 12f);
            lblTituloUnidade.LocationFloat = new PointFloat(310.4375f, 0f);
            lblTituloUnidade.Name = "lblTituloUnidade";
            lblTituloUnidade.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            lblTituloUnidade.SizeF = new SizeF(346.4161f, 56.75f);
            lblTituloUnidade.StylePriority.UseBorders = false;
            lblTituloUnidade.StylePriority.UseFont = false;
            lblTituloUnidade.StylePriority.UseTextAlignment = false;
            lblTituloUnidade.Text = "Nosso número";
            lblTituloUnidade.TextAlignment = TextAlignment.TopLeft;
            //
            // lblTituloVenda
            //
            lblTituloVenda.Borders = BorderSide.Bottom;
            lblTituloVenda.CanGrow = false;
            lblTituloVenda.Dpi = 254f;
            lblTituloVenda.Font = new Font("Segoe UI", 12f);
            lblTituloVenda.LocationFloat = new PointFloat(656.8536f, 0f);
            lblTituloVenda.Name = "lblTituloVenda";
            lblTituloVenda.Padding = new PaddingInfo(5, 10, 0, 0, 254f);
            lblTituloVenda.SizeF = new SizeF(225.8524f, 56.75f);
            lblTituloVenda.StylePriority.UseBorders = false;
            lblTituloVenda.StylePriority.UseFont = false;
            lblTituloVenda.StylePriority.UsePadding = false;
            lblTituloVenda.StylePriority.UseTextAlignment = false;
            lblTituloVenda.Text = "Valor";
            lblTituloVenda.TextAlignment = TextAlignment.TopRight;
            //
            // ImprimirSomenteSePossuiCampoPersonalizado
            //
            ImprimirSomenteSePossuiCampoPersonalizado.Condition = "[CamposPersonalizados].Count()>0";
            ImprimirSomenteSePossuiCampoPersonalizado.Formatting.Visible = DefaultBoolean.True;
            ImprimirSomenteSePossuiCampoPersonalizado.Name = "ImprimirSomenteSePossuiCampoPersonalizado";
            //
            // ReportHeader
            //
            ReportHeader.Controls.AddRange(new XRControl[] { lblTitulo, Empresa, CNPJ });
            ReportHeader.Dpi = 254f;
            ReportHeader.HeightF = 254f;
            ReportHeader.Name = "ReportHeader";
            //
            // lblTitulo
            //
            lblTitulo.Dpi = 254f;
            lblTitulo.Font = new Font("Segoe UI", 19f, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblTitulo.LocationFloat = new PointFloat(0f, 154f);
            lblTitulo.Name = "lblTitulo";
            lblTitulo.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            lblTitulo.SizeF = new SizeF(2870f, 99.99994f);
            lblTitulo.StylePriority.UseFont = false;
            lblTitulo.StylePriority.UseTextAlignment = false;
            lblTitulo.Text = "Resumo da remessa";
            lblTitulo.TextAlignment = TextAlignment.TopCenter;
            //
            // Empresa
            //
            Empresa.Dpi = 254f;
            Empresa.Font = new Font("Segoe UI", 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
            Empresa.LocationFloat = new PointFloat(0f, 0f);
            Empresa.Name = "Empresa";
            Empresa.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            Empresa.SizeF = new SizeF(2870f, 58.41998f);
            Empresa.StylePriority.UseFont = false;
            Empresa.Text = "Empresa";
            //
            // CNPJ
            //
            CNPJ.Dpi = 254f;
            CNPJ.Font = new Font("Segoe UI", 10f, FontStyle.Regular, GraphicsUnit.Point, 0);
            CNPJ.LocationFloat = new PointFloat(0f, 58.41996f);
            CNPJ.Name = "CNPJ";
            CNPJ.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            CNPJ.SizeF = new SizeF(2870f, 58.42f);
            CNPJ.StylePriority.UseFont = false;
            CNPJ.Text = "CNPJ";
            //
            // PageFooter
            //
            PageFooter.Controls.AddRange(new XRControl[] { xrLabel71 });
            PageFooter.Dpi = 254f;
            PageFooter.HeightF = 58.42f;
            PageFooter.Name = "PageFooter";
            //
            // xrLabel71
            //
            xrLabel71.Dpi = 254f;
            xrLabel71.LocationFloat = new PointFloat(0f, 0f);
            xrLabel71.Name = "xrLabel71";
            xrLabel71.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel71.SizeF = new SizeF(2870f, 58.42f);
            xrLabel71.StylePriority.UseTextAlignment = false;
            xrLabel71.Text = "Desenvolvido por ZenriZo Tecnologia LTDA®  www.zenrizo.example";
            xrLabel71.TextAlignment = TextAlignment.MiddleCenter;
            //
            // GroupFooter1
            //
            GroupFooter1.Controls.AddRange(new XRControl[] { subReport, xrLabel47, xrLabel49, xrLabel50 });
            GroupFooter1.Dpi = 254f;
            GroupFooter1.HeightF = 229f;
            GroupFooter1.Name = "GroupFooter1";
            //
            // subReport
            //
            subReport.Dpi = 254f;
            subReport.LocationFloat = new PointFloat(1.650093f, 170.58f);
            subReport.Name = "subReport";
            subReport.ReportSource = new ResumoStatusRemessa();
            subReport.SizeF = new SizeF(1200f, 58.41995f);
            //
            // xrLabel47
            //
            xrLabel47.Borders = BorderSide.Bottom;
            xrLabel47.Dpi = 254f;
            xrLabel47.Font = new Font("Segoe UI Semibold", 10f);
            xrLabel47.LocationFloat = new PointFloat(1.650093f, 56.12908f);
            xrLabel47.Name = "xrLabel47";
            xrLabel47.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel47.SizeF = new SizeF(1200f, 58.42f);
            xrLabel47.StylePriority.UseBorders = false;
            xrLabel47.StylePriority.UseFont = false;
            xrLabel47.StylePriority.UseTextAlignment = false;
            xrLabel47.Text = "Totalização por status do processamento";
            xrLabel47.TextAlignment = TextAlignment.TopCenter;
            //
            // xrLabel49
            //
            xrLabel49.BorderDashStyle = BorderDashStyle.Dot;
            xrLabel49.Borders = BorderSide.Bottom;
            xrLabel49.Dpi = 254f;
            xrLabel49.Font = new Font("Segoe UI Semibold", 10f);
            xrLabel49.LocationFloat = new PointFloat(1.650093f, 114.5491f);
            xrLabel49.Name = "xrLabel49";
            xrLabel49.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel49.SizeF = new SizeF(900f, 58.42005f);
            xrLabel49.StylePriority.UseBorderDashStyle = false;
            xrLabel49.StylePriority.UseBorders = false;
            xrLabel49.StylePriority.UseFont = false;
            xrLabel49.StylePriority.UseTextAlignment = false;
            xrLabel49.Text = "Status";
            xrLabel49.TextAlignment = TextAlignment.TopLeft;
            //
            // xrLabel50
            //
            xrLabel50.BorderDashStyle = BorderDashStyle.Dot;
            xrLabel50.Borders = BorderSide.Bottom;
            xrLabel50.Dpi = 254f;
            xrLabel50.Font = new Font("Segoe UI Semibold", 10f);
            xrLabel50.LocationFloat = new PointFloat(901.6501f, 114.5491f);
            xrLabel50.Name = "xrLabel50";
            xrLabel50.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel50.SizeF = new SizeF(300f, 58.42003f);
            xrLabel50.StylePriority.UseBorderDashStyle = false;
            xrLabel50.StylePriority.UseBorders = false;
            xrLabel50.StylePriority.UseFont = false;
            xrLabel50.StylePriority.UseTextAlignment = false;
            xrLabel50.Text = "Valor";
            xrLabel50.TextAlignment = TextAlignment.TopRight;
            //
            // bindingSource1
            //
            bindingSource1.DataSource = typeof(BoletoDetalhesViewModel.ItemResumoViewModel);
            //
            // ResumoRemessa
            //
            Bands.AddRange(new Band[] { Detail, TopMargin, BottomMargin, GroupHeader1, ReportHeader, PageFooter, GroupFooter1 });
            DataSource = bindingSource1;
            Dpi = 254f;
            Font = new Font("Segoe UI", 10f);
            FormattingRuleSheet.AddRange(new FormattingRule[] { ImprimirSomenteSePossuiCampoPersonalizado, ItemDestacado, ItemNaoDestacado });
            Landscape = true;
            Margins = new System.Drawing.Printing.Margins(50, 50, 45, 69);
            PageHeight = 2100;
            PageWidth = 2970;
            PaperKind = System.Drawing.Printing.PaperKind.A4;
            ReportUnit = ReportUnit.TenthsOfAMillimeter;
            Version = "15.2";
            ((System.ComponentModel.ISupportInitialize)bindingSource1).EndInit();
            ((System.ComponentModel.ISupportInitialize)this).EndInit();
        }
    }
}
