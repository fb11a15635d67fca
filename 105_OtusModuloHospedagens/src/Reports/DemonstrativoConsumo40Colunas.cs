/*
 * Builds a DevExpress roll-paper consumption report for one stay and one tab number. The
 * constructor narrows the stay's items to that tab. It then wraps them, the logged-in company and
 * the guest into a HospedagemRelatorio, which Processar binds as the single data row. Processar
 * must be called after construction: it shows either the logo or the company text block, writes
 * the item and service totals computed in code, hides empty sections and renders the document.
 * InitializeComponent lays out every band and binds labels to paths under Hospedagem and Pessoa.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Cadastros.Hospedagens;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Report.Models;
using Otus.Infraestrutura.Models;


namespace Otus.Modulo.Hospedagens.Reports
{
    public class DemonstrativoConsumo40Colunas : Relatorio
    {
        /// <summary>
        /// Unfiltered stay kept for the totals in Processar, while the bound data sees only the
        /// filtered copy.
        /// </summary>
        private HospedagemDto _hospedagemDto;
        /// <summary>
        /// Tab number matched against each item's NumeroMesaConta.
        /// </summary>
        private int _comanda;

        private IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private System.Windows.Forms.BindingSource bindingSource1;
        private XRLabel xrLabel8;
        private XRPictureBox logotipoEmitente;
        private XRRichText dadosEmitente;
        private DetailReportBand grupoItens;
        private DetailBand Detail1;
        private GroupHeaderBand GroupHeader1;
        private XRCrossBandLine xrCrossBandLine2;
        private XRCrossBandLine xrCrossBandLine1;
        private XRLabel xrLabel21;
        private XRLabel xrLabel22;
        private XRLabel xrLabel24;
        private XRLabel xrLabel25;
        private XRLabel xrLabel14;
        private XRLabel xrLabel15;
        private XRLabel xrLabel16;
        private XRLabel xrLabel28;
        private XRLabel xrLabel5;
        private XRLabel xrLabel3;
        private XRLabel xrLabel18;
        private XRLabel xrLabel17;
        private XRLabel xrLabel19;
        private XRLabel xrLabel20;
        private GroupFooterBand GroupFooter1;
        private XRLabel xrLabel23;
        private XRLabel totalItens;
        private XRLabel xrLabel26;
        private XRLabel xrLabel29;
        private XRLabel xrLabel30;
        private XRLabel xrLabel32;
        private XRLabel xrLabel31;
        private XRLabel xrLabel33;
        private XRLabel xrLabel34;
        private XRLabel xrLabel37;
        private XRLabel xrLabel2;
        private XRLabel xrLabel1;
        /// <summary>
        /// Per-item value: 0 when Cancelado is set, otherwise Total.
        /// </summary>
        private CalculatedField totalizacao;
        private DetailReportBand grupoServicos;
        private DetailBand Detail2;
        private XRLabel xrLabel11;
        private XRLabel xrLabel12;
        private XRLabel xrLabel27;
        private XRLabel xrLabel36;
        private XRLabel xrLabel38;
        private GroupHeaderBand GroupHeader2;
        private XRLabel xrLabel4;
        private XRLabel xrLabel6;
        private XRLabel xrLabel7;
        private XRLabel xrLabel9;
        private XRLabel xrLabel10;
        private GroupFooterBand GroupFooter2;
        private XRLabel xrLabel13;
        private XRLabel totalServicos;
        private ReportFooterBand ReportFooter;
        private XRLine lblMensagemRodape;
        private XRLabel xrLabel39;
        private XRLabel xrLabel40;
        private DetailReportBand grupoItensConsumidosQuarto;
        private DetailBand Detail3;
        private GroupHeaderBand GroupHeader3;
        private XRLabel xrLabel41;
        private XRLabel xrLabel42;
        private XRLabel xrLabel43;
        private XRLabel xrLabel44;
        private XRLabel xrLabel45;
        private XRLabel xrLabel46;
        private XRLabel xrLabel47;
        private XRLabel xrLabel48;
        private XRLabel xrLabel49;
        private GroupFooterBand GroupFooter3;
        private XRLabel xrLabel50;
        private XRLabel xrLabel51;
        /// <summary>
        /// Per-row value PrecoUnitario times QuantidadeConsumida, for example 4.50 × 3 = 13.50.
        /// </summary>
        private CalculatedField calculatedField1;

        public DemonstrativoConsumo40Colunas(HospedagemDto hospedagem, PessoaDto pessoa, int comanda)
        {
            // Only Quarto and the items whose NumeroMesaConta equals comanda are copied. For
            // example, items on tabs 5 and 7 with comanda 5 leave only tab 5's items. Where is
            // deferred, so the filter runs whenever Itens is enumerated.
            var hosp = new HospedagemDto() { Quarto = hospedagem.Quarto, Itens = hospedagem.Itens.Where(x => x.NumeroMesaConta.Equals(comanda)) };
            
            HospedagemRelatorio = HospedagemRelatorio.Criar().ComHospedagem(hosp).ComEmpresa(DadosSistema.EmpresaLogada).ComPessoa(pessoa);
            _hospedagemDto = hospedagem;
            _comanda = comanda;
            
            InitializeComponent();
        }
        public HospedagemRelatorio HospedagemRelatorio { get; set; }

        public override string Descricao
        {
            get { return "Demonstrativo consumo 40 colunas"; }
        }

        public override bool ExibirNoModuloRelatorios
        {
            get { return false; }
        }

        public override XtraReport Processar()
        {
            ExibirLogotipo();

            // A one-element list gives the top Detail band exactly one row and replaces the
            // design-time binding source.
            DataSource = new List<HospedagemRelatorio> { HospedagemRelatorio };
            lblMensagemRodape.Text = "Emitido por ZenriZo Tecnologia Ltda®  www.zenrizo.example";
            // This covers every non-cancelled service of the whole stay, with no tab filter,
            // formatted to two decimals.
            totalServicos.Text = string.Format("{0}", _hospedagemDto.Servicos.Where(x => x.Cancelado == false).Sum(x => x.Total).FormatarCampoValor(2));
            // Repeats the tab filter and drops cancelled items. For example, 10.00 plus a
            // cancelled 5.50 prints 10.00.
            totalItens.Text = string.Format("{0}", _hospedagemDto.Itens.Where(x => x.NumeroMesaConta.Equals(_comanda) && x.Cancelado == false).Sum(x => x.Total).FormatarCampoValor(2));
            
            ShowPrintMarginsWarning = false;

            // Hiding an empty section also hides its header and 'Total:' footer. The
            // consumed-in-room section needs at least one row with a positive QuantidadeConsumida.
            grupoItens.Visible = this.HospedagemRelatorio.Hospedagem.Itens.Any();
            grupoItensConsumidosQuarto.Visible = this.HospedagemRelatorio.Hospedagem.ItensConsumidosNoQuarto.Any(x => x.QuantidadeConsumida > 0);
            grupoServicos.Visible = this.HospedagemRelatorio.Hospedagem.Servicos.Any();

            // Rendering reads the data source, texts and visibility set above, so it must come
            // last.
            CreateDocument();
            return this;
        }

        private void ExibirLogotipo()
        {
            // Without a company image, the logo's Image stays unset, and the checks below show the
            // text block instead.
            if (!DadosSistema.EmpresaLogada.Imagem.IsNull())
            {
                logotipoEmitente.Image = DadosSistema.EmpresaLogada.Imagem.Decompress().ToImage();
            }

            // Exactly one of the two controls is visible, and both occupy the same area.
            dadosEmitente.Visible = logotipoEmitente.Image.IsNull();
            logotipoEmitente.Visible = !logotipoEmitente.Image.IsNull();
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
        /// Dpi 254 with TenthsOfAMillimeter puts coordinates in 0.1 mm units. A page width of 796
        /// minus margins of 50 and 58 leaves 688, and the controls span from 5 to 684.5. The detail
        /// reports print by Level: items (0), then consumed in room (1), then services (2).
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DemonstrativoConsumo40Colunas));
            XRSummary summaryTotalItens = new XRSummary();
            XRSummary summaryTotalServicos = new XRSummary();
            XRSummary summaryTotalConsumidosQuarto = new XRSummary();
            this.Detail = new DetailBand();
            this.xrLabel2 = new XRLabel();
            this.xrLabel1 = new XRLabel();
            this.xrLabel37 = new XRLabel();
            this.xrLabel34 = new XRLabel();
            this.xrLabel33 = new XRLabel();
            this.xrLabel32 = new XRLabel();
            this.xrLabel31 = new XRLabel();
            this.xrLabel30 = new XRLabel();
            this.xrLabel29 = new XRLabel();
            this.xrLabel26 = new XRLabel();
            this.xrLabel8 = new XRLabel();
            this.logotipoEmitente = new XRPictureBox();
            this.dadosEmitente = new XRRichText();
            this.TopMargin = new TopMarginBand();
            this.BottomMargin = new BottomMarginBand();
            this.grupoItens = new DetailReportBand();
            this.Detail1 = new DetailBand();
            this.xrLabel20 = new XRLabel();
            this.xrLabel19 = new XRLabel();
            this.xrLabel18 = new XRLabel();
            this.xrLabel17 = new XRLabel();
            this.xrLabel5 = new XRLabel();
            this.xrLabel3 = new XRLabel();
            this.xrLabel28 = new XRLabel();
            this.GroupHeader1 = new GroupHeaderBand();
            this.xrLabel39 = new XRLabel();
            this.xrLabel16 = new XRLabel();
            this.xrLabel15 = new XRLabel();
            this.xrLabel21 = new XRLabel();
            this.xrLabel22 = new XRLabel();
            this.xrLabel24 = new XRLabel();
            this.xrLabel25 = new XRLabel();
            this.xrLabel14 = new XRLabel();
            this.GroupFooter1 = new GroupFooterBand();
            this.totalItens = new XRLabel();
            this.xrLabel23 = new XRLabel();
            this.xrCrossBandLine2 = new XRCrossBandLine();
            this.xrCrossBandLine1 = new XRCrossBandLine();
            this.totalizacao = new CalculatedField();
            this.bindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            this.grupoServicos = new DetailReportBand();
            this.Detail2 = new DetailBand();
            this.xrLabel11 = new XRLabel();
            this.xrLabel12 = new XRLabel();
            this.xrLabel27 = new XRLabel();
            this.xrLabel36 = new XRLabel();
            this.xrLabel38 = new XRLabel();
            this.GroupHeader2 = new GroupHeaderBand();
            this.xrLabel40 = new XRLabel();
            this.xrLabel4 = new XRLabel();
            this.xrLabel6 = new XRLabel();
            this.xrLabel7 = new XRLabel();
            this.xrLabel9 = new XRLabel();
            this.xrLabel10 = new XRLabel();
            this.GroupFooter2 = new GroupFooterBand();
            this.xrLabel13 = new XRLabel();
            this.totalServicos = new XRLabel();
            this.ReportFooter = new ReportFooterBand();
            this.lblMensagemRodape = new XRLine();
            this.grupoItensConsumidosQuarto = new DetailReportBand();
            this.Detail3 = new DetailBand();
            this.xrLabel46 = new XRLabel();
            this.xrLabel47 = new XRLabel();
            this.xrLabel48 = new XRLabel();
            this.xrLabel49 = new XRLabel();
            this.GroupHeader3 = new GroupHeaderBand();
            this.xrLabel41 = new XRLabel();
            this.xrLabel42 = new XRLabel();
            this.xrLabel43 = new XRLabel();
            this.xrLabel44 = new XRLabel();
            this.xrLabel45 = new XRLabel();
            this.GroupFooter3 = new GroupFooterBand();
            this.xrLabel50 = new XRLabel();
            this.xrLabel51 = new XRLabel();
            this.calculatedField1 = new CalculatedField();
            ((ISupportInitialize)(this.dadosEmitente)).BeginInit();
            ((ISupportInitialize)(this.bindingSource1)).BeginInit();
            ((ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            this.Detail.Controls.AddRange(new XRControl[] {
            this.xrLabel2,
            this.xrLabel1,
            this.xrLabel37,
            this.xrLabel34,
            this.xrLabel33,
            this.xrLabel32,
            this.xrLabel31,
            this.xrLabel30,
            this.xrLabel29,
            this.xrLabel26,
            this.xrLabel8,
            this.logotipoEmitente,
            this.dadosEmitente});
            this.Detail.Dpi = 254F;
            this.Detail.Font = new Font("Segoe UI", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.Detail.HeightF = 481.5001F;
            this.Detail.Name = "Detail";
            this.Detail.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            this.Detail.StylePriority.UseFont = false;
            this.Detail.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrLabel2
            // 
            this.xrLabel2.Borders = BorderSide.None;
            this.xrLabel2.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Pessoa.EmailPrincipal.Endereco")});
            this.xrLabel2.Dpi = 254F;
            this.xrLabel2.Font = new Font("Arial", 6.75F);
            this.xrLabel2.LocationFloat = new DevExpress.Utils.PointFloat(501.4172F, 401.5002F);
            this.xrLabel2.Name = "xrLabel2";
            this.xrLabel2.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel2.SizeF = new SizeF(183.0825F, 40F);
            this.xrLabel2.StylePriority.UseBorders = false;
            this.xrLabel2.StylePriority.UseFont = false;
            this.xrLabel2.StylePriority.UsePadding = false;
            this.xrLabel2.StylePriority.UseTextAlignment = false;
            this.xrLabel2.TextAlignment = TextAlignment.MiddleLeft;
            this.xrLabel2.WordWrap = false;
            // 
            // xrLabel1
            // 
            this.xrLabel1.Borders = BorderSide.None;
            this.xrLabel1.Dpi = 254F;
            this.xrLabel1.Font = new Font("Arial", 6.75F, FontStyle.Bold);
            this.xrLabel1.LocationFloat = new DevExpress.Utils.PointFloat(408.6077F, 401.5001F);
            this.xrLabel1.Multiline = true;
            this.xrLabel1.Name = "xrLabel1";
            this.xrLabel1.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel1.SizeF = new SizeF(92.80972F, 40F);
            this.xrLabel1.StylePriority.UseBorders = false;
            this.xrLabel1.StylePriority.UseFont = false;
            this.xrLabel1.StylePriority.UsePadding = false;
            this.xrLabel1.StylePriority.UseTextAlignment = false;
            this.xrLabel1.Text = "E-mail:";
            this.xrLabel1.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel37
            // 
            this.xrLabel37.Borders = BorderSide.None;
            this.xrLabel37.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Pessoa.EnderecoPrincipal.ToText")});
            this.xrLabel37.Dpi = 254F;
            this.xrLabel37.Font = new Font("Arial", 6.75F);
            this.xrLabel37.LocationFloat = new DevExpress.Utils.PointFloat(131.7122F, 441.5001F);
            this.xrLabel37.Name = "xrLabel37";
            this.xrLabel37.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel37.SizeF = new SizeF(552.7877F, 40.00003F);
            this.xrLabel37.StylePriority.UseBorders = false;
            this.xrLabel37.StylePriority.UseFont = false;
            this.xrLabel37.StylePriority.UsePadding = false;
            this.xrLabel37.StylePriority.UseTextAlignment = false;
            this.xrLabel37.TextAlignment = TextAlignment.MiddleLeft;
            this.xrLabel37.WordWrap = false;
            // 
            // xrLabel34
            // 
            this.xrLabel34.Borders = BorderSide.None;
            this.xrLabel34.Dpi = 254F;
            this.xrLabel34.Font = new Font("Arial", 6.75F, FontStyle.Bold);
            this.xrLabel34.LocationFloat = new DevExpress.Utils.PointFloat(5.000003F, 441.5F);
            this.xrLabel34.Multiline = true;
            this.xrLabel34.Name = "xrLabel34";
            this.xrLabel34.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel34.SizeF = new SizeF(126.7122F, 40F);
            this.xrLabel34.StylePriority.UseBorders = false;
            this.xrLabel34.StylePriority.UseFont = false;
            this.xrLabel34.StylePriority.UsePadding = false;
            this.xrLabel34.StylePriority.UseTextAlignment = false;
            this.xrLabel34.Text = "Endereço:";
            this.xrLabel34.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel33
            // 
            this.xrLabel33.Borders = BorderSide.None;
            this.xrLabel33.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Pessoa.TelefonePrincipal.Numero")});
            this.xrLabel33.Dpi = 254F;
            this.xrLabel33.Font = new Font("Arial", 6.75F);
            this.xrLabel33.LocationFloat = new DevExpress.Utils.PointFloat(122.0859F, 401.5F);
            this.xrLabel33.Name = "xrLabel33";
            this.xrLabel33.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel33.SizeF = new SizeF(286.5218F, 40.00003F);
            this.xrLabel33.StylePriority.UseBorders = false;
            this.xrLabel33.StylePriority.UseFont = false;
            this.xrLabel33.StylePriority.UsePadding = false;
            this.xrLabel33.StylePriority.UseTextAlignment = false;
            this.xrLabel33.TextAlignment = TextAlignment.MiddleLeft;
            this.xrLabel33.WordWrap = false;
            // 
            // xrLabel32
            // 
            this.xrLabel32.Borders = BorderSide.None;
            this.xrLabel32.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Pessoa.CpfCnpjFormatado")});
            this.xrLabel32.Dpi = 254F;
            this.xrLabel32.Font = new Font("Arial", 6.75F);
            this.xrLabel32.LocationFloat = new DevExpress.Utils.PointFloat(501.4174F, 361.5001F);
            this.xrLabel32.Name = "xrLabel32";
            this.xrLabel32.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel32.SizeF = new SizeF(183.0825F, 40F);
            this.xrLabel32.StylePriority.UseBorders = false;
            this.xrLabel32.StylePriority.UseFont = false;
            this.xrLabel32.StylePriority.UsePadding = false;
            this.xrLabel32.StylePriority.UseTextAlignment = false;
            this.xrLabel32.TextAlignment = TextAlignment.MiddleLeft;
            this.xrLabel32.WordWrap = false;
            // 
            // xrLabel31
            // 
            this.xrLabel31.Borders = BorderSide.None;
            this.xrLabel31.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Pessoa.Nome")});
            this.xrLabel31.Dpi = 254F;
            this.xrLabel31.Font = new Font("Arial", 6.75F);
            this.xrLabel31.LocationFloat = new DevExpress.Utils.PointFloat(92.29674F, 361.5001F);
            this.xrLabel31.Name = "xrLabel31";
            this.xrLabel31.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel31.SizeF = new SizeF(259.4259F, 40.00006F);
            this.xrLabel31.StylePriority.UseBorders = false;
            this.xrLabel31.StylePriority.UseFont = false;
            this.xrLabel31.StylePriority.UsePadding = false;
            this.xrLabel31.StylePriority.UseTextAlignment = false;
            this.xrLabel31.TextAlignment = TextAlignment.MiddleLeft;
            this.xrLabel31.WordWrap = false;
            // 
            // xrLabel30
            // 
            this.xrLabel30.Borders = BorderSide.None;
            this.xrLabel30.Dpi = 254F;
            this.xrLabel30.Font = new Font("Arial", 6.75F, FontStyle.Bold);
            this.xrLabel30.LocationFloat = new DevExpress.Utils.PointFloat(351.7227F, 361.5001F);
            this.xrLabel30.Multiline = true;
            this.xrLabel30.Name = "xrLabel30";
            this.xrLabel30.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel30.SizeF = new SizeF(149.6948F, 40F);
            this.xrLabel30.StylePriority.UseBorders = false;
            this.xrLabel30.StylePriority.UseFont = false;
            this.xrLabel30.StylePriority.UsePadding = false;
            this.xrLabel30.StylePriority.UseTextAlignment = false;
            this.xrLabel30.Text = "Documento:";
            this.xrLabel30.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel29
            // 
            this.xrLabel29.Borders = BorderSide.None;
            this.xrLabel29.Dpi = 254F;
            this.xrLabel29.Font = new Font("Arial", 6.75F, FontStyle.Bold);
            this.xrLabel29.LocationFloat = new DevExpress.Utils.PointFloat(5.000003F, 401.5001F);
            this.xrLabel29.Multiline = true;
            this.xrLabel29.Name = "xrLabel29";
            this.xrLabel29.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel29.SizeF = new SizeF(117.0859F, 40.00003F);
            this.xrLabel29.StylePriority.UseBorders = false;
            this.xrLabel29.StylePriority.UseFont = false;
            this.xrLabel29.StylePriority.UsePadding = false;
            this.xrLabel29.StylePriority.UseTextAlignment = false;
            this.xrLabel29.Text = "Telefone:";
            this.xrLabel29.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel26
            // 
            this.xrLabel26.Borders = BorderSide.None;
            this.xrLabel26.Dpi = 254F;
            this.xrLabel26.Font = new Font("Arial", 6.75F, FontStyle.Bold);
            this.xrLabel26.LocationFloat = new DevExpress.Utils.PointFloat(5.000003F, 361.5001F);
            this.xrLabel26.Multiline = true;
            this.xrLabel26.Name = "xrLabel26";
            this.xrLabel26.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel26.SizeF = new SizeF(87.29675F, 40F);
            this.xrLabel26.StylePriority.UseBorders = false;
            this.xrLabel26.StylePriority.UseFont = false;
            this.xrLabel26.StylePriority.UsePadding = false;
            this.xrLabel26.StylePriority.UseTextAlignment = false;
            this.xrLabel26.Text = "Nome:";
            this.xrLabel26.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel8
            // 
            this.xrLabel8.BackColor = Color.LightGray;
            this.xrLabel8.Borders = BorderSide.Bottom;
            this.xrLabel8.Dpi = 254F;
            this.xrLabel8.Font = new Font("Arial", 9F, FontStyle.Bold);
            this.xrLabel8.LocationFloat = new DevExpress.Utils.PointFloat(5.000003F, 272.3542F);
            this.xrLabel8.Multiline = true;
            this.xrLabel8.Name = "xrLabel8";
            this.xrLabel8.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel8.SizeF = new SizeF(679.5F, 89.14587F);
            this.xrLabel8.StylePriority.UseBackColor = false;
            this.xrLabel8.StylePriority.UseBorders = false;
            this.xrLabel8.StylePriority.UseFont = false;
            this.xrLabel8.StylePriority.UseTextAlignment = false;
            this.xrLabel8.Text = "DEMONSTRATIVO DE CONSUMO QUARTO Nº [Hospedagem.Quarto]";
            this.xrLabel8.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // logotipoEmitente
            // 
            this.logotipoEmitente.Borders = (BorderSide.Top | BorderSide.Bottom);
            this.logotipoEmitente.Dpi = 254F;
            this.logotipoEmitente.LocationFloat = new DevExpress.Utils.PointFloat(5.000003F, 0F);
            this.logotipoEmitente.Name = "logotipoEmitente";
            this.logotipoEmitente.SizeF = new SizeF(679.5001F, 272.3542F);
            this.logotipoEmitente.Sizing = ImageSizeMode.StretchImage;
            this.logotipoEmitente.StylePriority.UseBorders = false;
            // 
            // dadosEmitente
            // 
            this.dadosEmitente.Borders = (BorderSide.Top | BorderSide.Bottom);
            this.dadosEmitente.CanGrow = false;
            this.dadosEmitente.Dpi = 254F;
            this.dadosEmitente.Font = new Font("Arial", 8F, FontStyle.Bold);
            this.dadosEmitente.LocationFloat = new DevExpress.Utils.PointFloat(5.000003F, 0F);
            this.dadosEmitente.Name = "dadosEmitente";
            this.dadosEmitente.Padding = new PaddingInfo(20, 20, 20, 20, 254F);
            this.dadosEmitente.SerializableRtfString = resources.GetString("dadosEmitente.SerializableRtfString");
            this.dadosEmitente.SizeF = new SizeF(679.5F, 272.3542F);
            this.dadosEmitente.StylePriority.UseBorders = false;
            this.dadosEmitente.StylePriority.UseFont = false;
            this.dadosEmitente.StylePriority.UsePadding = false;
            // 
            // TopMargin
            // 
            this.TopMargin.Dpi = 254F;
            this.TopMargin.HeightF = 50F;
            this.TopMargin.Name = "TopMargin";
            this.TopMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            this.TopMargin.TextAlignment = TextAlignment.TopLeft;
            // 
            // BottomMargin
            // 
            this.BottomMargin.Dpi = 254F;
            this.BottomMargin.HeightF = 50F;
            this.BottomMargin.Name = "BottomMargin";
            this.BottomMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            this.BottomMargin.TextAlignment = TextAlignment.TopLeft;
            // 
            // grupoItens
            // 
            this.grupoItens.Bands.AddRange(new Band[] {
            this.Detail1,
            this.GroupHeader1,
            this.GroupFooter1});
            this.grupoItens.DataMember = "Hospedagem.Itens";
            this.grupoItens.Dpi = 254F;
            this.grupoItens.Level = 0;
            this.grupoItens.Name = "grupoItens";
            // 
            // Detail1
            // 
            this.Detail1.Controls.AddRange(new XRControl[] {
            this.xrLabel20,
            this.xrLabel19,
            this.xrLabel18,
            this.xrLabel17,
            this.xrLabel5,
            this.xrLabel3,
            this.xrLabel28});
            this.Detail1.Dpi = 254F;
            this.Detail1.HeightF = 56.00001F;
            this.Detail1.Name = "Detail1";
            // 
            // xrLabel20
            // 
            this.xrLabel20.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Hospedagem.Itens.Total", "{0:n2}")});
            this.xrLabel20.Dpi = 254F;
            this.xrLabel20.Font = new Font("Arial", 6.75F);
            this.xrLabel20.LocationFloat = new DevExpress.Utils.PointFloat(535.8759F, 28.00001F);
            this.xrLabel20.Name = "xrLabel20";
            this.xrLabel20.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel20.SizeF = new SizeF(148.6241F, 28F);
            this.xrLabel20.StylePriority.UseFont = false;
            this.xrLabel20.StylePriority.UseTextAlignment = false;
            this.xrLabel20.TextAlignment = TextAlignment.BottomRight;
            // 
            // xrLabel19
            // 
            this.xrLabel19.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Hospedagem.Itens.ValorUnitario", "{0:n2}")});
            this.xrLabel19.Dpi = 254F;
            this.xrLabel19.Font = new Font("Arial", 6.75F);
            this.xrLabel19.LocationFloat = new DevExpress.Utils.PointFloat(394.2509F, 28.00001F);
            this.xrLabel19.Name = "xrLabel19";
            this.xrLabel19.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel19.SizeF = new SizeF(141.6251F, 28F);
            this.xrLabel19.StylePriority.UseFont = false;
            this.xrLabel19.StylePriority.UseTextAlignment = false;
            this.xrLabel19.TextAlignment = TextAlignment.BottomRight;
            // 
            // xrLabel18
            // 
            this.xrLabel18.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Hospedagem.Itens.Situacao")});
            this.xrLabel18.Dpi = 254F;
            this.xrLabel18.Font = new Font("Arial", 6.75F);
            this.xrLabel18.LocationFloat = new DevExpress.Utils.PointFloat(253.8762F, 28.00001F);
            this.xrLabel18.Name = "xrLabel18";
            this.xrLabel18.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel18.SizeF = new SizeF(140.3747F, 28F);
            this.xrLabel18.StylePriority.UseFont = false;
            this.xrLabel18.StylePriority.UseTextAlignment = false;
            this.xrLabel18.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel17
            // 
            this.xrLabel17.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Hospedagem.Itens.Quantidade", "{0:n2}")});
            this.xrLabel17.Dpi = 254F;
            this.xrLabel17.Font = new Font("Arial", 6.75F);
            this.xrLabel17.LocationFloat = new DevExpress.Utils.PointFloat(4.999997F, 27.99999F);
            this.xrLabel17.Name = "xrLabel17";
            this.xrLabel17.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel17.SizeF = new SizeF(109.2809F, 28F);
            this.xrLabel17.StylePriority.UseFont = false;
            this.xrLabel17.StylePriority.UseTextAlignment = false;
            this.xrLabel17.TextAlignment = TextAlignment.BottomLeft;
            // 
            // xrLabel5
            // 
            this.xrLabel5.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Hospedagem.Itens.DepartamentoDescricao")});
            this.xrLabel5.Dpi = 254F;
            this.xrLabel5.Font = new Font("Arial", 6.75F);
            this.xrLabel5.LocationFloat = new DevExpress.Utils.PointFloat(432.4123F, 0F);
            this.xrLabel5.Name = "xrLabel5";
            this.xrLabel5.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel5.SizeF = new SizeF(252.0877F, 28F);
            this.xrLabel5.StylePriority.UseFont = false;
            this.xrLabel5.StylePriority.UseTextAlignment = false;
            this.xrLabel5.TextAlignment = TextAlignment.BottomLeft;
            // 
            // xrLabel3
            // 
            this.xrLabel3.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Hospedagem.Itens.Descricao")});
            this.xrLabel3.Dpi = 254F;
            this.xrLabel3.Font = new Font("Arial", 6.75F);
            this.xrLabel3.LocationFloat = new DevExpress.Utils.PointFloat(114.086F, 0F);
            this.xrLabel3.Name = "xrLabel3";
            this.xrLabel3.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel3.SizeF = new SizeF(318.3263F, 28F);
            this.xrLabel3.StylePriority.UseFont = false;
            this.xrLabel3.StylePriority.UseTextAlignment = false;
            this.xrLabel3.TextAlignment = TextAlignment.BottomLeft;
            // 
            // xrLabel28
            // 
            this.xrLabel28.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Hospedagem.Itens.Codigo")});
            this.xrLabel28.Dpi = 254F;
            this.xrLabel28.Font = new Font("Arial", 6.75F);
            this.xrLabel28.LocationFloat = new DevExpress.Utils.PointFloat(5.000003F, 0F);
            this.xrLabel28.Name = "xrLabel28";
            this.xrLabel28.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel28.SizeF = new SizeF(109.0859F, 28F);
            this.xrLabel28.StylePriority.UseFont = false;
            this.xrLabel28.StylePriority.UseTextAlignment = false;
            this.xrLabel28.TextAlignment = TextAlignment.BottomLeft;
            // 
            // GroupHeader1
            // 
            this.GroupHeader1.Controls.AddRange(new XRControl[] {
            this.xrLabel39,
            this.xrLabel16,
            this.xrLabel15,
            this.xrLabel21,
            this.xrLabel22,
            this.xrLabel24,
            this.xrLabel25,
            this.xrLabel14});
            this.GroupHeader1.Dpi = 254F;
            this.GroupHeader1.HeightF = 100.1667F;
            this.GroupHeader1.Name = "GroupHeader1";
            // 
            // xrLabel39
            // 
            this.xrLabel39.BackColor = Color.LightGray;
            this.xrLabel39.Borders = (BorderSide.Top | BorderSide.Bottom);
            this.xrLabel39.Dpi = 254F;
            this.xrLabel39.Font = new Font("Arial", 9F, FontStyle.Bold);
            this.xrLabel39.LocationFloat = new DevExpress.Utils.PointFloat(4.999512F, 0F);
            this.xrLabel39.Multiline = true;
            this.xrLabel39.Name = "xrLabel39";
            this.xrLabel39.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel39.SizeF = new SizeF(679.5F, 44.1667F);
            this.xrLabel39.StylePriority.UseBackColor = false;
            this.xrLabel39.StylePriority.UseBorders = false;
            this.xrLabel39.StylePriority.UseFont = false;
            this.xrLabel39.StylePriority.UseTextAlignment = false;
            this.xrLabel39.Text = "ITENS";
            this.xrLabel39.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel16
            // 
            this.xrLabel16.BorderDashStyle = BorderDashStyle.Dash;
            this.xrLabel16.Borders = BorderSide.None;
            this.xrLabel16.Dpi = 254F;
            this.xrLabel16.Font = new Font("Arial", 6.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel16.LocationFloat = new DevExpress.Utils.PointFloat(253.8762F, 72.1667F);
            this.xrLabel16.Name = "xrLabel16";
            this.xrLabel16.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel16.SizeF = new SizeF(140.3747F, 28.00002F);
            this.xrLabel16.StylePriority.UseBackColor = false;
            this.xrLabel16.StylePriority.UseBorderDashStyle = false;
            this.xrLabel16.StylePriority.UseBorders = false;
            this.xrLabel16.StylePriority.UseFont = false;
            this.xrLabel16.StylePriority.UsePadding = false;
            this.xrLabel16.StylePriority.UseTextAlignment = false;
            this.xrLabel16.Text = "CONTA";
            this.xrLabel16.TextAlignment = TextAlignment.BottomLeft;
            // 
            // xrLabel15
            // 
            this.xrLabel15.BorderDashStyle = BorderDashStyle.Dash;
            this.xrLabel15.Borders = BorderSide.None;
            this.xrLabel15.Dpi = 254F;
            this.xrLabel15.Font = new Font("Arial", 6.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel15.LocationFloat = new DevExpress.Utils.PointFloat(432.4123F, 44.1667F);
            this.xrLabel15.Name = "xrLabel15";
            this.xrLabel15.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel15.SizeF = new SizeF(252.0877F, 28F);
            this.xrLabel15.StylePriority.UseBackColor = false;
            this.xrLabel15.StylePriority.UseBorderDashStyle = false;
            this.xrLabel15.StylePriority.UseBorders = false;
            this.xrLabel15.StylePriority.UseFont = false;
            this.xrLabel15.StylePriority.UsePadding = false;
            this.xrLabel15.StylePriority.UseTextAlignment = false;
            this.xrLabel15.Text = "DEPARTAMENTO";
            this.xrLabel15.TextAlignment = TextAlignment.BottomLeft;
            // 
            // xrLabel21
            // 
            this.xrLabel21.BorderDashStyle = BorderDashStyle.Dash;
            this.xrLabel21.Borders = BorderSide.None;
            this.xrLabel21.Dpi = 254F;
            this.xrLabel21.Font = new Font("Arial", 6.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel21.LocationFloat = new DevExpress.Utils.PointFloat(5.000003F, 44.1667F);
            this.xrLabel21.Name = "xrLabel21";
            this.xrLabel21.Padding = new PaddingInfo(5, 0, 0, 0, 254F);
            this.xrLabel21.SizeF = new SizeF(109.086F, 28F);
            this.xrLabel21.StylePriority.UseBackColor = false;
            this.xrLabel21.StylePriority.UseBorderDashStyle = false;
            this.xrLabel21.StylePriority.UseBorders = false;
            this.xrLabel21.StylePriority.UseFont = false;
            this.xrLabel21.StylePriority.UsePadding = false;
            this.xrLabel21.StylePriority.UseTextAlignment = false;
            this.xrLabel21.Text = "CÓDIGO";
            this.xrLabel21.TextAlignment = TextAlignment.BottomLeft;
            // 
            // xrLabel22
            // 
            this.xrLabel22.BorderDashStyle = BorderDashStyle.Dash;
            this.xrLabel22.Borders = BorderSide.None;
            this.xrLabel22.Dpi = 254F;
            this.xrLabel22.Font = new Font("Arial", 6.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel22.LocationFloat = new DevExpress.Utils.PointFloat(114.086F, 44.1667F);
            this.xrLabel22.Name = "xrLabel22";
            this.xrLabel22.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel22.SizeF = new SizeF(318.3263F, 28F);
            this.xrLabel22.StylePriority.UseBackColor = false;
            this.xrLabel22.StylePriority.UseBorderDashStyle = false;
            this.xrLabel22.StylePriority.UseBorders = false;
            this.xrLabel22.StylePriority.UseFont = false;
            this.xrLabel22.StylePriority.UsePadding = false;
            this.xrLabel22.StylePriority.UseTextAlignment = false;
            this.xrLabel22.Text = "DESCRIÇÃO";
            this.xrLabel22.TextAlignment = TextAlignment.BottomLeft;
            // 
            // xrLabel24
            // 
            this.xrLabel24.Borders = BorderSide.None;
            this.xrLabel24.Dpi = 254F;
            this.xrLabel24.Font = new Font("Arial", 6.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel24.LocationFloat = new DevExpress.Utils.PointFloat(5.000003F, 72.16671F);
            this.xrLabel24.Name = "xrLabel24";
            this.xrLabel24.Padding = new PaddingInfo(16, 5, 0, 0, 254F);
            this.xrLabel24.SizeF = new SizeF(98.44712F, 28.00001F);
            this.xrLabel24.StylePriority.UseBackColor = false;
            this.xrLabel24.StylePriority.UseBorders = false;
            this.xrLabel24.StylePriority.UseFont = false;
            this.xrLabel24.StylePriority.UsePadding = false;
            this.xrLabel24.StylePriority.UseTextAlignment = false;
            this.xrLabel24.Text = "QTD";
            this.xrLabel24.TextAlignment = TextAlignment.BottomLeft;
            // 
            // xrLabel25
            // 
            this.xrLabel25.Borders = BorderSide.None;
            this.xrLabel25.Dpi = 254F;
            this.xrLabel25.Font = new Font("Arial", 6.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel25.LocationFloat = new DevExpress.Utils.PointFloat(394.2509F, 72.1667F);
            this.xrLabel25.Name = "xrLabel25";
            this.xrLabel25.Padding = new PaddingInfo(16, 5, 0, 0, 254F);
            this.xrLabel25.SizeF = new SizeF(141.625F, 28F);
            this.xrLabel25.StylePriority.UseBackColor = false;
            this.xrLabel25.StylePriority.UseBorders = false;
            this.xrLabel25.StylePriority.UseFont = false;
            this.xrLabel25.StylePriority.UsePadding = false;
            this.xrLabel25.StylePriority.UseTextAlignment = false;
            this.xrLabel25.Text = "UNITÁRIO";
            this.xrLabel25.TextAlignment = TextAlignment.BottomRight;
            // 
            // xrLabel14
            // 
            this.xrLabel14.Borders = BorderSide.None;
            this.xrLabel14.Dpi = 254F;
            this.xrLabel14.Font = new Font("Arial", 6.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel14.LocationFloat = new DevExpress.Utils.PointFloat(535.8759F, 72.1667F);
            this.xrLabel14.Name = "xrLabel14";
            this.xrLabel14.Padding = new PaddingInfo(16, 16, 0, 0, 254F);
            this.xrLabel14.SizeF = new SizeF(148.6241F, 28F);
            this.xrLabel14.StylePriority.UseBackColor = false;
            this.xrLabel14.StylePriority.UseBorders = false;
            this.xrLabel14.StylePriority.UseFont = false;
            this.xrLabel14.StylePriority.UsePadding = false;
            this.xrLabel14.StylePriority.UseTextAlignment = false;
            this.xrLabel14.Text = "TOTAL";
            this.xrLabel14.TextAlignment = TextAlignment.BottomRight;
            // 
            // GroupFooter1
            // 
            this.GroupFooter1.Controls.AddRange(new XRControl[] {
            this.totalItens,
            this.xrLabel23});
            this.GroupFooter1.Dpi = 254F;
            this.GroupFooter1.HeightF = 45.96764F;
            this.GroupFooter1.Name = "GroupFooter1";
            // 
            // totalItens
            // 
            this.totalItens.BorderDashStyle = BorderDashStyle.Solid;
            this.totalItens.Borders = (BorderSide.Top | BorderSide.Bottom);
            this.totalItens.Dpi = 254F;
            this.totalItens.Font = new Font("Arial", 8F, FontStyle.Bold);
            this.totalItens.LocationFloat = new DevExpress.Utils.PointFloat(538.8759F, 0F);
            this.totalItens.Name = "totalItens";
            this.totalItens.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.totalItens.SizeF = new SizeF(145.6241F, 45.96764F);
            this.totalItens.StylePriority.UseBorderDashStyle = false;
            this.totalItens.StylePriority.UseBorders = false;
            this.totalItens.StylePriority.UseFont = false;
            this.totalItens.StylePriority.UsePadding = false;
            this.totalItens.StylePriority.UseTextAlignment = false;
            summaryTotalItens.FormatString = "{0:n2}";
            this.totalItens.Summary = summaryTotalItens;
            this.totalItens.TextAlignment = TextAlignment.MiddleRight;
            // 
            // xrLabel23
            // 
            this.xrLabel23.Borders = (BorderSide.Top | BorderSide.Bottom);
            this.xrLabel23.Dpi = 254F;
            this.xrLabel23.Font = new Font("Arial", 8F, FontStyle.Bold);
            this.xrLabel23.LocationFloat = new DevExpress.Utils.PointFloat(4.999997F, 0F);
            this.xrLabel23.Multiline = true;
            this.xrLabel23.Name = "xrLabel23";
            this.xrLabel23.Padding = new PaddingInfo(21, 5, 0, 0, 254F);
            this.xrLabel23.SizeF = new SizeF(533.8759F, 45.96764F);
            this.xrLabel23.StylePriority.UseBorders = false;
            this.xrLabel23.StylePriority.UseFont = false;
            this.xrLabel23.StylePriority.UsePadding = false;
            this.xrLabel23.StylePriority.UseTextAlignment = false;
            this.xrLabel23.Text = "Total:";
            this.xrLabel23.TextAlignment = TextAlignment.MiddleRight;
            // 
            // xrCrossBandLine2
            // 
            this.xrCrossBandLine2.Dpi = 254F;
            this.xrCrossBandLine2.EndBand = this.BottomMargin;
            this.xrCrossBandLine2.EndPointFloat = new DevExpress.Utils.PointFloat(2F, 0F);
            this.xrCrossBandLine2.LocationFloat = new DevExpress.Utils.PointFloat(2F, 0F);
            this.xrCrossBandLine2.Name = "xrCrossBandLine2";
            this.xrCrossBandLine2.StartBand = this.Detail;
            this.xrCrossBandLine2.StartPointFloat = new DevExpress.Utils.PointFloat(2F, 0F);
            this.xrCrossBandLine2.WidthF = 3F;
            // 
            // xrCrossBandLine1
            // 
            this.xrCrossBandLine1.Dpi = 254F;
            this.xrCrossBandLine1.EndBand = this.BottomMargin;
            this.xrCrossBandLine1.EndPointFloat = new DevExpress.Utils.PointFloat(684.5F, 0F);
            this.xrCrossBandLine1.LocationFloat = new DevExpress.Utils.PointFloat(684.5F, 0.2916665F);
            this.xrCrossBandLine1.Name = "xrCrossBandLine1";
            this.xrCrossBandLine1.StartBand = this.Detail;
            this.xrCrossBandLine1.StartPointFloat = new DevExpress.Utils.PointFloat(684.5F, 0.2916665F);
            this.xrCrossBandLine1.WidthF = 3F;
            // 
            // totalizacao
            // 
            this.totalizacao.DataMember = "Hospedagem.Itens";
            this.totalizacao.Expression = "Iif([Cancelado], '0' , [Total] )";
            this.totalizacao.Name = "totalizacao";
            // 
            // bindingSource1
            // 
            this.bindingSource1.DataSource = typeof(HospedagemRelatorio);
            // 
            // grupoServicos
            // 
            this.grupoServicos.Bands.AddRange(new Band[] {
            this.Detail2,
            this.GroupHeader2,
            this.GroupFooter2});
            this.grupoServicos.DataMember = "Hospedagem.Servicos";
            this.grupoServicos.Dpi = 254F;
            this.grupoServicos.Level = 2;
            this.grupoServicos.Name = "grupoServicos";
            // 
            // Detail2
            // 
            this.Detail2.Controls.AddRange(new XRControl[] {
            this.xrLabel11,
            this.xrLabel12,
            this.xrLabel27,
            this.xrLabel36,
            this.xrLabel38});
            this.Detail2.Dpi = 254F;
            this.Detail2.HeightF = 56.00001F;
            this.Detail2.Name = "Detail2";
            // 
            // xrLabel11
            // 
            this.xrLabel11.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Hospedagem.Servicos.ProdutoServico.CodigoInterno")});
            this.xrLabel11.Dpi = 254F;
            this.xrLabel11.Font = new Font("Arial", 6.75F);
            this.xrLabel11.LocationFloat = new DevExpress.Utils.PointFloat(4.999997F, 0F);
            this.xrLabel11.Name = "xrLabel11";
            this.xrLabel11.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel11.SizeF = new SizeF(109.0859F, 28F);
            this.xrLabel11.StylePriority.UseFont = false;
            this.xrLabel11.StylePriority.UseTextAlignment = false;
            this.xrLabel11.TextAlignment = TextAlignment.BottomLeft;
            // 
            // xrLabel12
            // 
            this.xrLabel12.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Hospedagem.Servicos.ProdutoServico.Descricao")});
            this.xrLabel12.Dpi = 254F;
            this.xrLabel12.Font = new Font("Arial", 6.75F);
            this.xrLabel12.LocationFloat = new DevExpress.Utils.PointFloat(114.086F, 0F);
            this.xrLabel12.Name = "xrLabel12";
            this.xrLabel12.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel12.SizeF = new SizeF(456.4395F, 28F);
            this.xrLabel12.StylePriority.UseFont = false;
            this.xrLabel12.StylePriority.UseTextAlignment = false;
            this.xrLabel12.TextAlignment = TextAlignment.BottomLeft;
            // 
            // xrLabel27
            // 
            this.xrLabel27.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Hospedagem.Servicos.Quantidade", "{0:n2}")});
            this.xrLabel27.Dpi = 254F;
            this.xrLabel27.Font = new Font("Arial", 6.75F);
            this.xrLabel27.LocationFloat = new DevExpress.Utils.PointFloat(570.5254F, 0F);
            this.xrLabel27.Name = "xrLabel27";
            this.xrLabel27.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel27.SizeF = new SizeF(113.9742F, 28F);
            this.xrLabel27.StylePriority.UseFont = false;
            this.xrLabel27.StylePriority.UseTextAlignment = false;
            this.xrLabel27.TextAlignment = TextAlignment.BottomLeft;
            // 
            // xrLabel36
            // 
            this.xrLabel36.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Hospedagem.Servicos.PrecoUnitario", "{0:n2}")});
            this.xrLabel36.Dpi = 254F;
            this.xrLabel36.Font = new Font("Arial", 6.75F);
            this.xrLabel36.LocationFloat = new DevExpress.Utils.PointFloat(394.2509F, 28.00001F);
            this.xrLabel36.Name = "xrLabel36";
            this.xrLabel36.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel36.SizeF = new SizeF(141.6251F, 28F);
            this.xrLabel36.StylePriority.UseFont = false;
            this.xrLabel36.StylePriority.UseTextAlignment = false;
            this.xrLabel36.TextAlignment = TextAlignment.BottomRight;
            // 
            // xrLabel38
            // 
            this.xrLabel38.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Hospedagem.Servicos.Total", "{0:n2}")});
            this.xrLabel38.Dpi = 254F;
            this.xrLabel38.Font = new Font("Arial", 6.75F);
            this.xrLabel38.LocationFloat = new DevExpress.Utils.PointFloat(535.8759F, 28.00001F);
            this.xrLabel38.Name = "xrLabel38";
            this.xrLabel38.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel38.SizeF = new SizeF(148.6241F, 28F);
            this.xrLabel38.StylePriority.UseFont = false;
            this.xrLabel38.StylePriority.UseTextAlignment = false;
            this.xrLabel38.TextAlignment = TextAlignment.BottomRight;
            // 
            // GroupHeader2
            // 
            this.GroupHeader2.Controls.AddRange(new XRControl[] {
            this.xrLabel40,
            this.xrLabel4,
            this.xrLabel6,
            this.xrLabel7,
            this.xrLabel9,
            this.xrLabel10});
            this.GroupHeader2.Dpi = 254F;
            this.GroupHeader2.HeightF = 100.1667F;
            this.GroupHeader2.Name = "GroupHeader2";
            // 
            // xrLabel40
            // 
            this.xrLabel40.BackColor = Color.LightGray;
            this.xrLabel40.Borders = (BorderSide.Top | BorderSide.Bottom);
            this.xrLabel40.Dpi = 254F;
            this.xrLabel40.Font = new Font("Arial", 9F, FontStyle.Bold);
            this.xrLabel40.LocationFloat = new DevExpress.Utils.PointFloat(4.999512F, 0F);
            this.xrLabel40.Multiline = true;
            this.xrLabel40.Name = "xrLabel40";
            this.xrLabel40.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel40.SizeF = new SizeF(679.5F, 44.1667F);
            this.xrLabel40.StylePriority.UseBackColor = false;
            this.xrLabel40.StylePriority.UseBorders = false;
            this.xrLabel40.StylePriority.UseFont = false;
            this.xrLabel40.StylePriority.UseTextAlignment = false;
            this.xrLabel40.Text = "SERVIÇOS EXTRAS";
            this.xrLabel40.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel4
            // 
            this.xrLabel4.Borders = BorderSide.None;
            this.xrLabel4.Dpi = 254F;
            this.xrLabel4.Font = new Font("Arial", 6.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel4.LocationFloat = new DevExpress.Utils.PointFloat(536.1262F, 72.16669F);
            this.xrLabel4.Name = "xrLabel4";
            this.xrLabel4.Padding = new PaddingInfo(16, 16, 0, 0, 254F);
            this.xrLabel4.SizeF = new SizeF(146.6241F, 28F);
            this.xrLabel4.StylePriority.UseBackColor = false;
            this.xrLabel4.StylePriority.UseBorders = false;
            this.xrLabel4.StylePriority.UseFont = false;
            this.xrLabel4.StylePriority.UsePadding = false;
            this.xrLabel4.StylePriority.UseTextAlignment = false;
            this.xrLabel4.Text = "TOTAL";
            this.xrLabel4.TextAlignment = TextAlignment.BottomRight;
            // 
            // xrLabel6
            // 
            this.xrLabel6.Borders = BorderSide.None;
            this.xrLabel6.Dpi = 254F;
            this.xrLabel6.Font = new Font("Arial", 6.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel6.LocationFloat = new DevExpress.Utils.PointFloat(394.5012F, 72.16669F);
            this.xrLabel6.Name = "xrLabel6";
            this.xrLabel6.Padding = new PaddingInfo(16, 5, 0, 0, 254F);
            this.xrLabel6.SizeF = new SizeF(141.625F, 28F);
            this.xrLabel6.StylePriority.UseBackColor = false;
            this.xrLabel6.StylePriority.UseBorders = false;
            this.xrLabel6.StylePriority.UseFont = false;
            this.xrLabel6.StylePriority.UsePadding = false;
            this.xrLabel6.StylePriority.UseTextAlignment = false;
            this.xrLabel6.Text = "UNITÁRIO";
            this.xrLabel6.TextAlignment = TextAlignment.BottomRight;
            // 
            // xrLabel7
            // 
            this.xrLabel7.BorderDashStyle = BorderDashStyle.Dash;
            this.xrLabel7.Borders = BorderSide.None;
            this.xrLabel7.Dpi = 254F;
            this.xrLabel7.Font = new Font("Arial", 6.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel7.LocationFloat = new DevExpress.Utils.PointFloat(569.7759F, 44.16668F);
            this.xrLabel7.Name = "xrLabel7";
            this.xrLabel7.Padding = new PaddingInfo(16, 5, 0, 0, 254F);
            this.xrLabel7.SizeF = new SizeF(113.9744F, 28.00001F);
            this.xrLabel7.StylePriority.UseBackColor = false;
            this.xrLabel7.StylePriority.UseBorderDashStyle = false;
            this.xrLabel7.StylePriority.UseBorders = false;
            this.xrLabel7.StylePriority.UseFont = false;
            this.xrLabel7.StylePriority.UsePadding = false;
            this.xrLabel7.StylePriority.UseTextAlignment = false;
            this.xrLabel7.Text = "QTD";
            this.xrLabel7.TextAlignment = TextAlignment.BottomLeft;
            // 
            // xrLabel9
            // 
            this.xrLabel9.BorderDashStyle = BorderDashStyle.Dash;
            this.xrLabel9.Borders = BorderSide.None;
            this.xrLabel9.Dpi = 254F;
            this.xrLabel9.Font = new Font("Arial", 6.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel9.LocationFloat = new DevExpress.Utils.PointFloat(114.3363F, 44.1667F);
            this.xrLabel9.Name = "xrLabel9";
            this.xrLabel9.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel9.SizeF = new SizeF(455.4396F, 28F);
            this.xrLabel9.StylePriority.UseBackColor = false;
            this.xrLabel9.StylePriority.UseBorderDashStyle = false;
            this.xrLabel9.StylePriority.UseBorders = false;
            this.xrLabel9.StylePriority.UseFont = false;
            this.xrLabel9.StylePriority.UsePadding = false;
            this.xrLabel9.StylePriority.UseTextAlignment = false;
            this.xrLabel9.Text = "DESCRIÇÃO";
            this.xrLabel9.TextAlignment = TextAlignment.BottomLeft;
            // 
            // xrLabel10
            // 
            this.xrLabel10.BorderDashStyle = BorderDashStyle.Dash;
            this.xrLabel10.Borders = BorderSide.None;
            this.xrLabel10.Dpi = 254F;
            this.xrLabel10.Font = new Font("Arial", 6.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel10.LocationFloat = new DevExpress.Utils.PointFloat(5.250324F, 44.1667F);
            this.xrLabel10.Name = "xrLabel10";
            this.xrLabel10.Padding = new PaddingInfo(5, 0, 0, 0, 254F);
            this.xrLabel10.SizeF = new SizeF(109.086F, 28F);
            this.xrLabel10.StylePriority.UseBackColor = false;
            this.xrLabel10.StylePriority.UseBorderDashStyle = false;
            this.xrLabel10.StylePriority.UseBorders = false;
            this.xrLabel10.StylePriority.UseFont = false;
            this.xrLabel10.StylePriority.UsePadding = false;
            this.xrLabel10.StylePriority.UseTextAlignment = false;
            this.xrLabel10.Text = "CÓDIGO";
            this.xrLabel10.TextAlignment = TextAlignment.BottomLeft;
            // 
            // GroupFooter2
            // 
            this.GroupFooter2.Controls.AddRange(new XRControl[] {
            this.xrLabel13,
            this.totalServicos});
            this.GroupFooter2.Dpi = 254F;
            this.GroupFooter2.HeightF = 45.96764F;
            this.GroupFooter2.Name = "GroupFooter2";
            // 
            // xrLabel13
            // 
            this.xrLabel13.Borders = BorderSide.Top;
            this.xrLabel13.Dpi = 254F;
            this.xrLabel13.Font = new Font("Arial", 8F, FontStyle.Bold);
            this.xrLabel13.LocationFloat = new DevExpress.Utils.PointFloat(4.999997F, 0F);
            this.xrLabel13.Multiline = true;
            this.xrLabel13.Name = "xrLabel13";
            this.xrLabel13.Padding = new PaddingInfo(21, 5, 0, 0, 254F);
            this.xrLabel13.SizeF = new SizeF(533.8759F, 45.96764F);
            this.xrLabel13.StylePriority.UseBorders = false;
            this.xrLabel13.StylePriority.UseFont = false;
            this.xrLabel13.StylePriority.UsePadding = false;
            this.xrLabel13.StylePriority.UseTextAlignment = false;
            this.xrLabel13.Text = "Total:";
            this.xrLabel13.TextAlignment = TextAlignment.MiddleRight;
            // 
            // totalServicos
            // 
            this.totalServicos.BorderDashStyle = BorderDashStyle.Solid;
            this.totalServicos.Borders = BorderSide.Top;
            this.totalServicos.Dpi = 254F;
            this.totalServicos.Font = new Font("Arial", 8F, FontStyle.Bold);
            this.totalServicos.LocationFloat = new DevExpress.Utils.PointFloat(538.8759F, 0F);
            this.totalServicos.Name = "totalServicos";
            this.totalServicos.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.totalServicos.SizeF = new SizeF(145.6241F, 45.96764F);
            this.totalServicos.StylePriority.UseBorderDashStyle = false;
            this.totalServicos.StylePriority.UseBorders = false;
            this.totalServicos.StylePriority.UseFont = false;
            this.totalServicos.StylePriority.UsePadding = false;
            this.totalServicos.StylePriority.UseTextAlignment = false;
            summaryTotalServicos.FormatString = "{0:n2}";
            this.totalServicos.Summary = summaryTotalServicos;
            this.totalServicos.TextAlignment = TextAlignment.MiddleRight;
            // 
            // ReportFooter
            // 
            this.ReportFooter.Controls.AddRange(new XRControl[] {
            this.lblMensagemRodape});
            this.ReportFooter.Dpi = 254F;
            this.ReportFooter.HeightF = 5F;
            this.ReportFooter.Name = "ReportFooter";
            // 
            // lblMensagemRodape
            // 
            this.lblMensagemRodape.Dpi = 254F;
            this.lblMensagemRodape.LineWidth = 3;
            this.lblMensagemRodape.LocationFloat = new DevExpress.Utils.PointFloat(4.999512F, 0F);
            this.lblMensagemRodape.Name = "lblMensagemRodape";
            this.lblMensagemRodape.SizeF = new SizeF(679.5001F, 5F);
            // 
            // grupoItensConsumidosQuarto
            // 
            this.grupoItensConsumidosQuarto.Bands.AddRange(new Band[] {
            this.Detail3,
            this.GroupHeader3,
            this.GroupFooter3});
            this.grupoItensConsumidosQuarto.DataMember = "Hospedagem.ItensConsumidosNoQuarto";
            this.grupoItensConsumidosQuarto.Dpi = 254F;
            this.grupoItensConsumidosQuarto.Level = 1;
            this.grupoItensConsumidosQuarto.Name = "grupoItensConsumidosQuarto";
            // 
            // Detail3
            // 
            this.Detail3.Controls.AddRange(new XRControl[] {
            this.xrLabel46,
            this.xrLabel47,
            this.xrLabel48,
            this.xrLabel49});
            this.Detail3.Dpi = 254F;
            this.Detail3.HeightF = 28F;
            this.Detail3.Name = "Detail3";
            // 
            // xrLabel46
            // 
            this.xrLabel46.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Hospedagem.ItensConsumidosNoQuarto.ProdutoCodigo")});
            this.xrLabel46.Dpi = 254F;
            this.xrLabel46.Font = new Font("Arial", 6.75F);
            this.xrLabel46.LocationFloat = new DevExpress.Utils.PointFloat(4.999512F, 0F);
            this.xrLabel46.Name = "xrLabel46";
            this.xrLabel46.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel46.SizeF = new SizeF(109.0859F, 28F);
            this.xrLabel46.StylePriority.UseFont = false;
            this.xrLabel46.StylePriority.UseTextAlignment = false;
            this.xrLabel46.TextAlignment = TextAlignment.BottomLeft;
            // 
            // xrLabel47
            // 
            this.xrLabel47.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Hospedagem.ItensConsumidosNoQuarto.ProdutoDescricao")});
            this.xrLabel47.Dpi = 254F;
            this.xrLabel47.Font = new Font("Arial", 6.75F);
            this.xrLabel47.LocationFloat = new DevExpress.Utils.PointFloat(114.0854F, 0F);
            this.xrLabel47.Name = "xrLabel47";
            this.xrLabel47.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel47.SizeF = new SizeF(318.1317F, 28F);
            this.xrLabel47.StylePriority.UseFont = false;
            this.xrLabel47.StylePriority.UseTextAlignment = false;
            this.xrLabel47.TextAlignment = TextAlignment.BottomLeft;
            // 
            // xrLabel48
            // 
            this.xrLabel48.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Hospedagem.ItensConsumidosNoQuarto.QuantidadeConsumida", "{0:n2}")});
            this.xrLabel48.Dpi = 254F;
            this.xrLabel48.Font = new Font("Arial", 6.75F);
            this.xrLabel48.LocationFloat = new DevExpress.Utils.PointFloat(432.2171F, 0F);
            this.xrLabel48.Name = "xrLabel48";
            this.xrLabel48.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel48.SizeF = new SizeF(114.6302F, 28F);
            this.xrLabel48.StylePriority.UseFont = false;
            this.xrLabel48.StylePriority.UseTextAlignment = false;
            this.xrLabel48.TextAlignment = TextAlignment.BottomCenter;
            // 
            // xrLabel49
            // 
            this.xrLabel49.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Hospedagem.ItensConsumidosNoQuarto.PrecoUnitario", "{0:n2}")});
            this.xrLabel49.Dpi = 254F;
            this.xrLabel49.Font = new Font("Arial", 6.75F);
            this.xrLabel49.LocationFloat = new DevExpress.Utils.PointFloat(546.8473F, 0F);
            this.xrLabel49.Name = "xrLabel49";
            this.xrLabel49.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel49.SizeF = new SizeF(137.4572F, 28F);
            this.xrLabel49.StylePriority.UseFont = false;
            this.xrLabel49.StylePriority.UseTextAlignment = false;
            this.xrLabel49.Text = "0";
            this.xrLabel49.TextAlignment = TextAlignment.BottomCenter;
            // 
            // GroupHeader3
            // 
            this.GroupHeader3.Controls.AddRange(new XRControl[] {
            this.xrLabel41,
            this.xrLabel42,
            this.xrLabel43,
            this.xrLabel44,
            this.xrLabel45});
            this.GroupHeader3.Dpi = 254F;
            this.GroupHeader3.HeightF = 72.16673F;
            this.GroupHeader3.Name = "GroupHeader3";
            // 
            // xrLabel41
            // 
            this.xrLabel41.BackColor = Color.LightGray;
            this.xrLabel41.Borders = (BorderSide.Top | BorderSide.Bottom);
            this.xrLabel41.Dpi = 254F;
            this.xrLabel41.Font = new Font("Arial", 9F, FontStyle.Bold);
            this.xrLabel41.LocationFloat = new DevExpress.Utils.PointFloat(4.999512F, 0F);
            this.xrLabel41.Multiline = true;
            this.xrLabel41.Name = "xrLabel41";
            this.xrLabel41.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel41.SizeF = new SizeF(679.5F, 44.1667F);
            this.xrLabel41.StylePriority.UseBackColor = false;
            this.xrLabel41.StylePriority.UseBorders = false;
            this.xrLabel41.StylePriority.UseFont = false;
            this.xrLabel41.StylePriority.UseTextAlignment = false;
            this.xrLabel41.Text = "ITENS CONSUMIDOS NO QUARTO";
            this.xrLabel41.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel42
            // 
            this.xrLabel42.BorderDashStyle = BorderDashStyle.Dash;
            this.xrLabel42.Borders = BorderSide.Bottom;
            this.xrLabel42.Dpi = 254F;
            this.xrLabel42.Font = new Font("Arial", 6.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel42.LocationFloat = new DevExpress.Utils.PointFloat(4.999512F, 44.16669F);
            this.xrLabel42.Name = "xrLabel42";
            this.xrLabel42.Padding = new PaddingInfo(5, 0, 0, 0, 254F);
            this.xrLabel42.SizeF = new SizeF(109.086F, 28F);
            this.xrLabel42.StylePriority.UseBackColor = false;
            this.xrLabel42.StylePriority.UseBorderDashStyle = false;
            this.xrLabel42.StylePriority.UseBorders = false;
            this.xrLabel42.StylePriority.UseFont = false;
            this.xrLabel42.StylePriority.UsePadding = false;
            this.xrLabel42.StylePriority.UseTextAlignment = false;
            this.xrLabel42.Text = "CÓDIGO";
            this.xrLabel42.TextAlignment = TextAlignment.BottomLeft;
            // 
            // xrLabel43
            // 
            this.xrLabel43.BorderDashStyle = BorderDashStyle.Dash;
            this.xrLabel43.Borders = BorderSide.Bottom;
            this.xrLabel43.Dpi = 254F;
            this.xrLabel43.Font = new Font("Arial", 6.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel43.LocationFloat = new DevExpress.Utils.PointFloat(114.0858F, 44.16669F);
            this.xrLabel43.Name = "xrLabel43";
            this.xrLabel43.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel43.SizeF = new SizeF(318.1316F, 28F);
            this.xrLabel43.StylePriority.UseBackColor = false;
            this.xrLabel43.StylePriority.UseBorderDashStyle = false;
            this.xrLabel43.StylePriority.UseBorders = false;
            this.xrLabel43.StylePriority.UseFont = false;
            this.xrLabel43.StylePriority.UsePadding = false;
            this.xrLabel43.StylePriority.UseTextAlignment = false;
            this.xrLabel43.Text = "DESCRIÇÃO";
            this.xrLabel43.TextAlignment = TextAlignment.BottomLeft;
            // 
            // xrLabel44
            // 
            this.xrLabel44.BorderDashStyle = BorderDashStyle.Dash;
            this.xrLabel44.Borders = BorderSide.Bottom;
            this.xrLabel44.Dpi = 254F;
            this.xrLabel44.Font = new Font("Arial", 6.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel44.LocationFloat = new DevExpress.Utils.PointFloat(432.4124F, 44.16673F);
            this.xrLabel44.Name = "xrLabel44";
            this.xrLabel44.Padding = new PaddingInfo(16, 5, 0, 0, 254F);
            this.xrLabel44.SizeF = new SizeF(114.4351F, 28.00001F);
            this.xrLabel44.StylePriority.UseBackColor = false;
            this.xrLabel44.StylePriority.UseBorderDashStyle = false;
            this.xrLabel44.StylePriority.UseBorders = false;
            this.xrLabel44.StylePriority.UseFont = false;
            this.xrLabel44.StylePriority.UsePadding = false;
            this.xrLabel44.StylePriority.UseTextAlignment = false;
            this.xrLabel44.Text = "QTD";
            this.xrLabel44.TextAlignment = TextAlignment.BottomCenter;
            // 
            // xrLabel45
            // 
            this.xrLabel45.BorderDashStyle = BorderDashStyle.Dash;
            this.xrLabel45.Borders = BorderSide.Bottom;
            this.xrLabel45.Dpi = 254F;
            this.xrLabel45.Font = new Font("Arial", 6.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel45.LocationFloat = new DevExpress.Utils.PointFloat(546.8475F, 44.16668F);
            this.xrLabel45.Name = "xrLabel45";
            this.xrLabel45.Padding = new PaddingInfo(16, 5, 0, 0, 254F);
            this.xrLabel45.SizeF = new SizeF(137.1523F, 28.00002F);
            this.xrLabel45.StylePriority.UseBackColor = false;
            this.xrLabel45.StylePriority.UseBorderDashStyle = false;
            this.xrLabel45.StylePriority.UseBorders = false;
            this.xrLabel45.StylePriority.UseFont = false;
            this.xrLabel45.StylePriority.UsePadding = false;
            this.xrLabel45.StylePriority.UseTextAlignment = false;
            this.xrLabel45.Text = "UNITÁRIO";
            this.xrLabel45.TextAlignment = TextAlignment.BottomCenter;
            // 
            // GroupFooter3
            // 
            this.GroupFooter3.Controls.AddRange(new XRControl[] {
            this.xrLabel50,
            this.xrLabel51});
            this.GroupFooter3.Dpi = 254F;
            this.GroupFooter3.HeightF = 45.96764F;
            this.GroupFooter3.Name = "GroupFooter3";
            // 
            // xrLabel50
            // 
            this.xrLabel50.Borders = (BorderSide.Top | BorderSide.Bottom);
            this.xrLabel50.Dpi = 254F;
            this.xrLabel50.Font = new Font("Arial", 8F, FontStyle.Bold);
            this.xrLabel50.LocationFloat = new DevExpress.Utils.PointFloat(4.999512F, 0F);
            this.xrLabel50.Multiline = true;
            this.xrLabel50.Name = "xrLabel50";
            this.xrLabel50.Padding = new PaddingInfo(21, 5, 0, 0, 254F);
            this.xrLabel50.SizeF = new SizeF(533.8759F, 45.96764F);
            this.xrLabel50.StylePriority.UseBorders = false;
            this.xrLabel50.StylePriority.UseFont = false;
            this.xrLabel50.StylePriority.UsePadding = false;
            this.xrLabel50.StylePriority.UseTextAlignment = false;
            this.xrLabel50.Text = "Total:";
            this.xrLabel50.TextAlignment = TextAlignment.MiddleRight;
            // 
            // xrLabel51
            // 
            this.xrLabel51.BorderDashStyle = BorderDashStyle.Solid;
            this.xrLabel51.Borders = (BorderSide.Top | BorderSide.Bottom);
            this.xrLabel51.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Hospedagem.ItensConsumidosNoQuarto.calculatedField1", "{0:n2}")});
            this.xrLabel51.Dpi = 254F;
            this.xrLabel51.Font = new Font("Arial", 8F, FontStyle.Bold);
            this.xrLabel51.LocationFloat = new DevExpress.Utils.PointFloat(538.8754F, 0F);
            this.xrLabel51.Name = "xrLabel51";
            this.xrLabel51.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel51.SizeF = new SizeF(145.6241F, 45.96764F);
            this.xrLabel51.StylePriority.UseBorderDashStyle = false;
            this.xrLabel51.StylePriority.UseBorders = false;
            this.xrLabel51.StylePriority.UseFont = false;
            this.xrLabel51.StylePriority.UsePadding = false;
            this.xrLabel51.StylePriority.UseTextAlignment = false;
            summaryTotalConsumidosQuarto.FormatString = "{0:n2}";
            summaryTotalConsumidosQuarto.Func = SummaryFunc.Custom;
            this.xrLabel51.Summary = summaryTotalConsumidosQuarto;
            this.xrLabel51.TextAlignment = TextAlignment.MiddleRight;
            // 
            // calculatedField1
            // 
            this.calculatedField1.DataMember = "Hospedagem.ItensConsumidosNoQuarto";
            this.calculatedField1.Expression = "[PrecoUnitario] * [QuantidadeConsumida]";
            this.calculatedField1.Name = "calculatedField1";
            // 
            // DemonstrativoConsumo40Colunas
            // 
            this.Bands.AddRange(new Band[] {
            this.Detail,
            this.TopMargin,
            this.BottomMargin,
            this.grupoItens,
            this.grupoServicos,
            this.ReportFooter,
            this.grupoItensConsumidosQuarto});
            this.CalculatedFields.AddRange(new CalculatedField[] {
            this.totalizacao,
            this.calculatedField1});
            this.CrossBandControls.AddRange(new XRCrossBandControl[] {
            this.xrCrossBandLine2,
            this.xrCrossBandLine1});
            this.DataSource = this.bindingSource1;
            this.Dpi = 254F;
            this.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.Margins = new Margins(50, 58, 50, 50);
            this.PageHeight = 2970;
            this.PageWidth = 796;
            this.PaperKind = PaperKind.Custom;
            this.ReportUnit = ReportUnit.TenthsOfAMillimeter;
            this.RollPaper = true;
            this.Version = "15.2";
            ((ISupportInitialize)(this.dadosEmitente)).EndInit();
            ((ISupportInitialize)(this.bindingSource1)).EndInit();
            ((ISupportInitialize)(this)).EndInit();
        }
    }
}
