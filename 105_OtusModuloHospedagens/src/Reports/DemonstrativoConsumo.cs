/*
 * Builds a printable consumption statement for one stay, limited to one account number, as a
 * DevExpress report. The constructor keeps the full stay and builds a reduced copy that holds only
 * the room and that account's items. It wraps the copy with the logged-in company and the guest in
 * a HospedagemRelatorio, then builds the layout. Processar must be called next: it binds that
 * object as the single data row, fills the three total labels from the full stay, hides empty
 * sections and renders the document.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Linq;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Cadastros.Hospedagens;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Report.Models;
using Otus.Infraestrutura.Models;

namespace Otus.Modulo.Hospedagens.Reports
{
    public class DemonstrativoConsumo : Relatorio
    {
        /// <summary>
        /// The items filter is a deferred Where, so it runs each time Itens is enumerated. For
        /// account 3 with items on accounts 1, 3 and 3, two rows remain. The copy sets only Quarto
        /// and Itens; its other collections are whatever a new HospedagemDto starts with.
        /// </summary>
        public DemonstrativoConsumo(HospedagemDto hospedagem, PessoaDto pessoa, int comanda)
        {
            var hospedagemRemodelada = new HospedagemDto
            {
                Quarto = hospedagem.Quarto,
                Itens = hospedagem.Itens.Where(x => x.NumeroMesaConta.Equals(comanda))
            };

            HospedagemRelatorio = HospedagemRelatorio.Criar().ComHospedagem(hospedagemRemodelada).ComEmpresa(DadosSistema.EmpresaLogada).ComPessoa(pessoa);

            // The full stay is kept here because Processar recomputes every total from it rather
            // than from the reduced copy.
            _hospedagemDto = hospedagem;
            _comanda = comanda;
            InitializeComponent();
        }

        public override string Descricao
        {
            get { return "Demonstrativo consumo"; }
        }

        public override bool ExibirNoModuloRelatorios
        {
            get { return false; }
        }

        public HospedagemRelatorio HospedagemRelatorio { get; set; }

        private HospedagemDto _hospedagemDto;
        private int _comanda;

        public override XtraReport Processar()
        {
            ExibirLogotipo();
          
            // The list holds one element, so the main Detail band (guest data) prints once, while
            // the nested bands iterate the collections under Hospedagem.
            DataSource = new List<HospedagemRelatorio> { HospedagemRelatorio };
            lblMensagemRodape.Text = "Emitido por Exemplo Sistemas Ltda®  www.sistemas.example";

            // Produces two formatted amounts joined by a space. The first is the non-cancelled
            // items of this account. The second is in-room consumption with a positive quantity,
            // where each line is rounded to two decimals before summing. Example: items 10.00 and
            // a cancelled 5.50 give 10.00; 2 × 3.25 gives 6.50.
            totalItens.Text = String.Format("{0}",
                   string.Concat(_hospedagemDto.Itens.Where(x => x.NumeroMesaConta.Equals(_comanda) && x.Cancelado == false).Sum(x => x.Total).FormatarCampoValor(), " ", 
                   _hospedagemDto.ItensConsumidosNoQuarto.Where(x => x.QuantidadeConsumida > 0).Sum(x => (x.PrecoUnitario * x.QuantidadeConsumida).ArredondarParaDuasCasasDecimais()).FormatarCampoValor()));

            // Adds the same two parts plus all non-cancelled services of the stay; services are
            // not filtered by account. With the numbers above and 20.00 of services, the total is
            // 36.50.
            totalGeral.Text = String.Format("{0}",
                (_hospedagemDto.Itens.Where(x => x.NumeroMesaConta.Equals(_comanda) && x.Cancelado == false).Sum(x => x.Total)
                 + _hospedagemDto.ItensConsumidosNoQuarto.Where(x => x.QuantidadeConsumida > 0).Sum(x => (x.PrecoUnitario * x.QuantidadeConsumida).ArredondarParaDuasCasasDecimais()) + _hospedagemDto.Servicos.Where(y => y.Cancelado == false).Sum(y => y.Total)).FormatarCampoValor());

            // This text, like the two totals above, replaces whatever the designer summary on the
            // label would show; the summary only carries a format string.
            totalServico.Text = String.Format("{0}",
                (_hospedagemDto.Servicos.Where(x => x.Cancelado == false).Sum(x => x.Total)).FormatarCampoValor());

            // Items count here even when cancelled. In-room consumption is shown only if some line
            // has a positive quantity, but the band still lists every row of its collection.
            grupoItens.Visible = HospedagemRelatorio.Hospedagem.Itens.Any();
            grupoItensConsumidosQuarto.Visible = HospedagemRelatorio.Hospedagem.ItensConsumidosNoQuarto.Any(x => x.QuantidadeConsumida > 0);
            grupoServicos.Visible = HospedagemRelatorio.Hospedagem.Servicos.Any();

            ShowPrintMarginsWarning = false;

            // Must come after every text and visibility change, because the document is generated
            // from the state at this moment.
            CreateDocument();

            return this;
        }

        /// <summary>
        /// Loads and decompresses the company image when one exists. The logo and the rich-text
        /// issuer block occupy the same spot, so exactly one of them is made visible.
        /// </summary>
        private void ExibirLogotipo()
        {
            if (!DadosSistema.EmpresaLogada.Imagem.IsNull())
            {
                logotipoEmitente.Image = DadosSistema.EmpresaLogada.Imagem.Decompress().ToImage();
            }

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
        /// Owns bindingSource1, so disposing it releases the binding source.
        /// </summary>
        private IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private System.Windows.Forms.BindingSource bindingSource1;
        private CalculatedField toDescricao;
        private CalculatedField termino;
        private CalculatedField entrega;
        private XRCrossBandLine xrCrossBandLine1;
        private XRCrossBandLine xrCrossBandLine2;
        private XRCrossBandLine xrCrossBandLine3;
        private CalculatedField totalPagar;
        private XRRichText xrRichText1;
        /// <summary>
        /// Levels 0, 1 and 2 order the detail reports: account items, in-room consumption, then
        /// services.
        /// </summary>
        private DetailReportBand grupoItens;
        private DetailBand Detail1;
        private GroupHeaderBand GroupHeader1;
        private XRLabel xrLabel8;
        private XRLabel xrLabel29;
        private XRLabel xrLabel26;
        private XRLabel xrLabel12;
        private XRLabel xrLabel14;
        private XRLabel xrLabel15;
        private XRLabel xrLabel16;
        private XRLabel xrLabel28;
        private GroupFooterBand GroupFooter1;
        private DetailReportBand DetailReport1;
        private DetailBand Detail2;
        private XRLabel xrLabel13;
        private XRLabel xrLabel3;
        private XRLabel xrLabel5;
        private XRLabel xrLabel6;
        private XRLabel xrLabel17;
        private XRLabel xrLabel18;
        private XRLabel xrLabel19;
        private XRLabel xrLabel20;
        private XRLabel xrLabel21;
        private XRLabel xrLabel23;
        private XRLabel xrLabel24;
        private XRLabel xrLabel25;
        private XRLabel xrLabel10;
        private XRLabel xrLabel11;
        private XRLabel xrLabel2;
        private XRLabel xrLabel1;
        private XRLabel xrLabel9;
        private XRLabel xrLabel31;
        private CalculatedField calculatedField1;
        private XRLabel xrLabel30;
        private XRLabel xrLabel7;
        private XRLabel xrLabel22;
        private XRLabel xrLabel4;
        private DetailReportBand grupoServicos;
        private DetailBand Detail3;
        private GroupHeaderBand GroupHeader2;
        private XRLabel xrLabel34;
        private XRLabel xrLabel35;
        private XRLabel xrLabel36;
        private XRLabel xrLabel37;
        private XRLabel xrLabel38;
        private XRLabel xrLabel39;
        private XRLabel xrLabel40;
        private XRLabel xrLabel41;
        private XRLabel xrLabel42;
        private XRLabel xrLabel46;
        private XRLabel xrLabel47;
        private XRLabel xrLabel48;
        private XRLabel xrLabel43;
        private XRLabel xrLabel44;
        private CalculatedField calculatedField2;
        private PageFooterBand PageFooter;
        private XRLabel lblMensagemRodape;
        private XRLabel xrLabel32;
        private XRLabel xrLabel49;
        private XRLabel xrLabel27;
        private XRLabel xrLabel33;
        private XRLabel xrLabel45;
        private XRLabel xrLabel50;
        private XRLabel xrLabel51;
        private XRLabel xrLabel52;
        private XRLabel xrLabel53;
        private XRLabel xrLabel54;
        private XRLabel xrLabel55;
        private XRLabel totalItens;
        private XRLabel xrLabel56;
        private XRLabel xrLabel57;
        private XRLabel xrLabel58;
        private XRLabel totalServico;
        private XRLabel totalGeral;
        private DetailReportBand grupoItensConsumidosQuarto;
        private DetailBand Detail5;
        private GroupHeaderBand GroupHeader4;
        private XRRichText dadosEmitente;
        private XRPictureBox logotipoEmitente;

        /// <summary>
        /// Lays out the report in tenths of a millimetre at 254 dpi on a 2100-wide roll page.
        /// Bindings use paths relative to HospedagemRelatorio, so renaming a DTO property breaks
        /// the matching label silently.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            XRSummary xrSummary1 = new XRSummary();
            XRSummary xrSummary2 = new XRSummary();
            XRSummary xrSummary3 = new XRSummary();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DemonstrativoConsumo));
            Detail = new DetailBand();
            xrLabel3 = new XRLabel();
            xrLabel5 = new XRLabel();
            xrLabel6 = new XRLabel();
            xrLabel17 = new XRLabel();
            xrLabel18 = new XRLabel();
            xrLabel19 = new XRLabel();
            xrLabel20 = new XRLabel();
            xrLabel21 = new XRLabel();
            xrLabel23 = new XRLabel();
            xrLabel24 = new XRLabel();
            xrLabel25 = new XRLabel();
            xrRichText1 = new XRRichText();
            TopMargin = new TopMarginBand();
            BottomMargin = new BottomMarginBand();
            toDescricao = new CalculatedField();
            termino = new CalculatedField();
            entrega = new CalculatedField();
            xrCrossBandLine1 = new XRCrossBandLine();
            xrCrossBandLine2 = new XRCrossBandLine();
            xrCrossBandLine3 = new XRCrossBandLine();
            totalPagar = new CalculatedField();
            grupoItens = new DetailReportBand();
            Detail1 = new DetailBand();
            xrLabel22 = new XRLabel();
            xrLabel31 = new XRLabel();
            xrLabel2 = new XRLabel();
            xrLabel26 = new XRLabel();
            xrLabel12 = new XRLabel();
            xrLabel14 = new XRLabel();
            xrLabel15 = new XRLabel();
            xrLabel16 = new XRLabel();
            xrLabel28 = new XRLabel();
            GroupHeader1 = new GroupHeaderBand();
            xrLabel32 = new XRLabel();
            xrLabel4 = new XRLabel();
            xrLabel7 = new XRLabel();
            xrLabel30 = new XRLabel();
            xrLabel1 = new XRLabel();
            xrLabel9 = new XRLabel();
            xrLabel11 = new XRLabel();
            xrLabel10 = new XRLabel();
            xrLabel29 = new XRLabel();
            xrLabel8 = new XRLabel();
            DetailReport1 = new DetailReportBand();
            Detail2 = new DetailBand();
            xrLabel13 = new XRLabel();
            xrLabel52 = new XRLabel();
            xrLabel53 = new XRLabel();
            xrLabel54 = new XRLabel();
            xrLabel55 = new XRLabel();
            xrLabel27 = new XRLabel();
            xrLabel33 = new XRLabel();
            xrLabel45 = new XRLabel();
            xrLabel50 = new XRLabel();
            xrLabel51 = new XRLabel();
            GroupFooter1 = new GroupFooterBand();
            totalItens = new XRLabel();
            xrLabel56 = new XRLabel();
            xrLabel57 = new XRLabel();
            xrLabel58 = new XRLabel();
            totalServico = new XRLabel();
            totalGeral = new XRLabel();
            calculatedField1 = new CalculatedField();
            grupoServicos = new DetailReportBand();
            Detail3 = new DetailBand();
            xrLabel43 = new XRLabel();
            xrLabel40 = new XRLabel();
            xrLabel41 = new XRLabel();
            xrLabel42 = new XRLabel();
            xrLabel46 = new XRLabel();
            xrLabel47 = new XRLabel();
            xrLabel48 = new XRLabel();
            GroupHeader2 = new GroupHeaderBand();
            xrLabel49 = new XRLabel();
            xrLabel44 = new XRLabel();
            xrLabel34 = new XRLabel();
            xrLabel35 = new XRLabel();
            xrLabel36 = new XRLabel();
            xrLabel37 = new XRLabel();
            xrLabel38 = new XRLabel();
            xrLabel39 = new XRLabel();
            calculatedField2 = new CalculatedField();
            PageFooter = new PageFooterBand();
            lblMensagemRodape = new XRLabel();
            grupoItensConsumidosQuarto = new DetailReportBand();
            Detail5 = new DetailBand();
            GroupHeader4 = new GroupHeaderBand();
            bindingSource1 = new System.Windows.Forms.BindingSource(components);
            dadosEmitente = new XRRichText();
            logotipoEmitente = new XRPictureBox();
            ((ISupportInitialize)xrRichText1).BeginInit();
            ((ISupportInitialize)bindingSource1).BeginInit();
            ((ISupportInitialize)dadosEmitente).BeginInit();
            ((ISupportInitialize)this).BeginInit();
            // 
            // Detail
            // 
            Detail.Controls.AddRange(new XRControl[] {
                dadosEmitente, logotipoEmitente, xrLabel3, xrLabel5, xrLabel6, xrLabel17, xrLabel18,
                xrLabel19, xrLabel20, xrLabel21, xrLabel23, xrLabel24, xrLabel25, xrRichText1});
            Detail.Dpi = 254F;
            Detail.HeightF = 660.9285F;
            Detail.Name = "Detail";
            Detail.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            Detail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrLabel3
            // 
            xrLabel3.BackColor = Color.LightGray;
            xrLabel3.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
            xrLabel3.Borders = BorderSide.Top | BorderSide.Bottom;
            xrLabel3.Dpi = 254F;
            xrLabel3.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            xrLabel3.LocationFloat = new DevExpress.Utils.PointFloat(3.016479F, 400.5504F);
            xrLabel3.Multiline = true;
            xrLabel3.Name = "xrLabel3";
            xrLabel3.Padding = new PaddingInfo(11, 5, 0, 0, 254F);
            xrLabel3.SizeF = new SizeF(1996.967F, 84.87833F);
            xrLabel3.StylePriority.UseBackColor = false;
            xrLabel3.StylePriority.UseBorderDashStyle = false;
            xrLabel3.StylePriority.UseBorders = false;
            xrLabel3.StylePriority.UseFont = false;
            xrLabel3.StylePriority.UsePadding = false;
            xrLabel3.StylePriority.UseTextAlignment = false;
            xrLabel3.Text = "INFORMAÇÕES DO HÓSPEDE";
            xrLabel3.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel5
            // 
            xrLabel5.Borders = BorderSide.Right | BorderSide.Bottom;
            xrLabel5.Dpi = 254F;
            xrLabel5.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            xrLabel5.LocationFloat = new DevExpress.Utils.PointFloat(3.516541F, 485.4286F);
            xrLabel5.Multiline = true;
            xrLabel5.Name = "xrLabel5";
            xrLabel5.Padding = new PaddingInfo(21, 5, 0, 0, 254F);
            xrLabel5.SizeF = new SizeF(227.8632F, 58.49994F);
            xrLabel5.StylePriority.UseBorders = false;
            xrLabel5.StylePriority.UseFont = false;
            xrLabel5.StylePriority.UsePadding = false;
            xrLabel5.StylePriority.UseTextAlignment = false;
            xrLabel5.Text = "Nome:";
            xrLabel5.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel6
            // 
            xrLabel6.Borders = BorderSide.Right | BorderSide.Bottom;
            xrLabel6.Dpi = 254F;
            xrLabel6.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            xrLabel6.LocationFloat = new DevExpress.Utils.PointFloat(1340.194F, 485.4286F);
            xrLabel6.Multiline = true;
            xrLabel6.Name = "xrLabel6";
            xrLabel6.Padding = new PaddingInfo(21, 5, 0, 0, 254F);
            xrLabel6.SizeF = new SizeF(226.8632F, 58.49994F);
            xrLabel6.StylePriority.UseBorders = false;
            xrLabel6.StylePriority.UseFont = false;
            xrLabel6.StylePriority.UsePadding = false;
            xrLabel6.StylePriority.UseTextAlignment = false;
            xrLabel6.Text = "Documento:";
            xrLabel6.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel17
            // 
            xrLabel17.Borders = BorderSide.Right | BorderSide.Bottom;
            xrLabel17.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Pessoa.Nome") });
            xrLabel17.Dpi = 254F;
            xrLabel17.Font = new Font("Segoe UI", 9.75F);
            xrLabel17.LocationFloat = new DevExpress.Utils.PointFloat(230.9122F, 485.4286F);
            xrLabel17.Name = "xrLabel17";
            xrLabel17.Padding = new PaddingInfo(21, 5, 0, 0, 254F);
            xrLabel17.SizeF = new SizeF(1109.282F, 58.49994F);
            xrLabel17.StylePriority.UseBorders = false;
            xrLabel17.StylePriority.UseFont = false;
            xrLabel17.StylePriority.UsePadding = false;
            xrLabel17.StylePriority.UseTextAlignment = false;
            xrLabel17.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            xrLabel17.WordWrap = false;
            // 
            // xrLabel18
            // 
            xrLabel18.Borders = BorderSide.Bottom;
            xrLabel18.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Pessoa.CpfCnpjFormatado") });
            xrLabel18.Dpi = 254F;
            xrLabel18.Font = new Font("Segoe UI", 9.75F);
            xrLabel18.LocationFloat = new DevExpress.Utils.PointFloat(1567.058F, 485.4286F);
            xrLabel18.Name = "xrLabel18";
            xrLabel18.Padding = new PaddingInfo(21, 5, 0, 0, 254F);
            xrLabel18.SizeF = new SizeF(432.9264F, 58.5F);
            xrLabel18.StylePriority.UseBorders = false;
            xrLabel18.StylePriority.UseFont = false;
            xrLabel18.StylePriority.UsePadding = false;
            xrLabel18.StylePriority.UseTextAlignment = false;
            xrLabel18.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            xrLabel18.WordWrap = false;
            // 
            // xrLabel19
            // 
            xrLabel19.Borders = BorderSide.Right | BorderSide.Bottom;
            xrLabel19.Dpi = 254F;
            xrLabel19.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            xrLabel19.LocationFloat = new DevExpress.Utils.PointFloat(3.516541F, 543.9286F);
            xrLabel19.Multiline = true;
            xrLabel19.Name = "xrLabel19";
            xrLabel19.Padding = new PaddingInfo(21, 5, 0, 0, 254F);
            xrLabel19.SizeF = new SizeF(227.8632F, 58.49994F);
            xrLabel19.StylePriority.UseBorders = false;
            xrLabel19.StylePriority.UseFont = false;
            xrLabel19.StylePriority.UsePadding = false;
            xrLabel19.StylePriority.UseTextAlignment = false;
            xrLabel19.Text = "Telefone:";
            xrLabel19.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel20
            // 
            xrLabel20.Borders = BorderSide.Right | BorderSide.Bottom;
            xrLabel20.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Pessoa.TelefonePrincipal.Numero") });
            xrLabel20.Dpi = 254F;
            xrLabel20.Font = new Font("Segoe UI", 9.75F);
            xrLabel20.LocationFloat = new DevExpress.Utils.PointFloat(230.9123F, 543.929F);
            xrLabel20.Name = "xrLabel20";
            xrLabel20.Padding = new PaddingInfo(21, 5, 0, 0, 254F);
            xrLabel20.SizeF = new SizeF(1109.282F, 58.49994F);
            xrLabel20.StylePriority.UseBorders = false;
            xrLabel20.StylePriority.UseFont = false;
            xrLabel20.StylePriority.UsePadding = false;
            xrLabel20.StylePriority.UseTextAlignment = false;
            xrLabel20.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            xrLabel20.WordWrap = false;
            // 
            // xrLabel21
            // 
            xrLabel21.Borders = BorderSide.Right | BorderSide.Bottom;
            xrLabel21.Dpi = 254F;
            xrLabel21.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            xrLabel21.LocationFloat = new DevExpress.Utils.PointFloat(1340.194F, 543.9286F);
            xrLabel21.Multiline = true;
            xrLabel21.Name = "xrLabel21";
            xrLabel21.Padding = new PaddingInfo(21, 5, 0, 0, 254F);
            xrLabel21.SizeF = new SizeF(226.8632F, 58.49994F);
            xrLabel21.StylePriority.UseBorders = false;
            xrLabel21.StylePriority.UseFont = false;
            xrLabel21.StylePriority.UsePadding = false;
            xrLabel21.StylePriority.UseTextAlignment = false;
            xrLabel21.Text = "E-mail:";
            xrLabel21.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel23
            // 
            xrLabel23.Borders = BorderSide.Bottom;
            xrLabel23.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Pessoa.EmailPrincipal.Endereco") });
            xrLabel23.Dpi = 254F;
            xrLabel23.Font = new Font("Segoe UI", 9.75F);
            xrLabel23.LocationFloat = new DevExpress.Utils.PointFloat(1567.058F, 543.9288F);
            xrLabel23.Name = "xrLabel23";
            xrLabel23.Padding = new PaddingInfo(21, 5, 0, 0, 254F);
            xrLabel23.SizeF = new SizeF(432.9264F, 58.5F);
            xrLabel23.StylePriority.UseBorders = false;
            xrLabel23.StylePriority.UseFont = false;
            xrLabel23.StylePriority.UsePadding = false;
            xrLabel23.StylePriority.UseTextAlignment = false;
            xrLabel23.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            xrLabel23.WordWrap = false;
            // 
            // xrLabel24
            // 
            xrLabel24.Borders = BorderSide.Right;
            xrLabel24.Dpi = 254F;
            xrLabel24.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            xrLabel24.LocationFloat = new DevExpress.Utils.PointFloat(3.01648F, 602.4286F);
            xrLabel24.Multiline = true;
            xrLabel24.Name = "xrLabel24";
            xrLabel24.Padding = new PaddingInfo(21, 5, 0, 0, 254F);
            xrLabel24.SizeF = new SizeF(227.8957F, 58.49994F);
            xrLabel24.StylePriority.UseBorders = false;
            xrLabel24.StylePriority.UseFont = false;
            xrLabel24.StylePriority.UsePadding = false;
            xrLabel24.StylePriority.UseTextAlignment = false;
            xrLabel24.Text = "Endereço:";
            xrLabel24.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel25
            // 
            xrLabel25.Borders = BorderSide.None;
            xrLabel25.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Pessoa.EnderecoPrincipal.ToText") });
            xrLabel25.Dpi = 254F;
            xrLabel25.Font = new Font("Segoe UI", 9.75F);
            xrLabel25.LocationFloat = new DevExpress.Utils.PointFloat(230.9122F, 602.4286F);
            xrLabel25.Name = "xrLabel25";
            xrLabel25.Padding = new PaddingInfo(21, 5, 0, 0, 254F);
            xrLabel25.SizeF = new SizeF(1769.072F, 58.49994F);
            xrLabel25.StylePriority.UseBorders = false;
            xrLabel25.StylePriority.UseFont = false;
            xrLabel25.StylePriority.UsePadding = false;
            xrLabel25.StylePriority.UseTextAlignment = false;
            xrLabel25.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            xrLabel25.WordWrap = false;
            // 
            // xrRichText1
            // 
            xrRichText1.Borders = BorderSide.None;
            xrRichText1.CanGrow = false;
            xrRichText1.Dpi = 254F;
            xrRichText1.Font = new Font("Segoe UI", 12F, FontStyle.Bold);
            xrRichText1.LocationFloat = new DevExpress.Utils.PointFloat(4.032477F, 290.875F);
            xrRichText1.Name = "xrRichText1";
            xrRichText1.Padding = new PaddingInfo(20, 20, 20, 20, 254F);
            xrRichText1.SerializableRtfString = resources.GetString("xrRichText1.SerializableRtfString");
            xrRichText1.SizeF = new SizeF(1995.968F, 92.43753F);
            xrRichText1.StylePriority.UseBorders = false;
            xrRichText1.StylePriority.UseFont = false;
            xrRichText1.StylePriority.UsePadding = false;
            // 
            // TopMargin
            // 
            TopMargin.Dpi = 254F;
            TopMargin.HeightF = 46F;
            TopMargin.Name = "TopMargin";
            TopMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            TopMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // BottomMargin
            // 
            BottomMargin.Dpi = 254F;
            BottomMargin.HeightF = 63F;
            BottomMargin.Name = "BottomMargin";
            BottomMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            BottomMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // toDescricao
            // 
            toDescricao.DataMember = "Itens";
            toDescricao.Expression = "Iif([Cancelado], Concat('(Cancelado)', [ProdutoServico.Descricao]), [ProdutoServico.Descricao])";
            toDescricao.Name = "toDescricao";
            // 
            // termino
            // 
            termino.Expression = "Iif([DataHoraTermino]  == '01/01/0001 00:00:00', '', [DataHoraTermino])";
            termino.Name = "termino";
            // 
            // entrega
            // 
            entrega.Expression = "Iif([DataHoraEntrega] == '01/01/0001 00:00:00', '', [DataHoraEntrega])";
            entrega.Name = "entrega";
            // 
            // xrCrossBandLine1
            // 
            xrCrossBandLine1.Dpi = 254F;
            xrCrossBandLine1.EndBand = BottomMargin;
            xrCrossBandLine1.EndPointFloat = new DevExpress.Utils.PointFloat(2000F, 0F);
            xrCrossBandLine1.LocationFloat = new DevExpress.Utils.PointFloat(2000F, 0F);
            xrCrossBandLine1.Name = "xrCrossBandLine1";
            xrCrossBandLine1.StartBand = Detail;
            xrCrossBandLine1.StartPointFloat = new DevExpress.Utils.PointFloat(2000F, 0F);
            xrCrossBandLine1.WidthF = 3F;
            // 
            // xrCrossBandLine2
            // 
            xrCrossBandLine2.Dpi = 254F;
            xrCrossBandLine2.EndBand = BottomMargin;
            xrCrossBandLine2.EndPointFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrCrossBandLine2.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrCrossBandLine2.Name = "xrCrossBandLine2";
            xrCrossBandLine2.StartBand = Detail;
            xrCrossBandLine2.StartPointFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrCrossBandLine2.WidthF = 3F;
            // 
            // xrCrossBandLine3
            // 
            xrCrossBandLine3.AnchorHorizontal = HorizontalAnchorStyles.Left;
            xrCrossBandLine3.AnchorVertical = VerticalAnchorStyles.None;
            xrCrossBandLine3.Dpi = 254F;
            xrCrossBandLine3.EndBand = Detail;
            xrCrossBandLine3.EndPointFloat = new DevExpress.Utils.PointFloat(3.032459F, 2F);
            xrCrossBandLine3.LocationFloat = new DevExpress.Utils.PointFloat(3.032459F, 0F);
            xrCrossBandLine3.Name = "xrCrossBandLine3";
            xrCrossBandLine3.StartBand = Detail;
            xrCrossBandLine3.StartPointFloat = new DevExpress.Utils.PointFloat(3.032459F, 0F);
            xrCrossBandLine3.WidthF = 1996.968F;
            // 
            // totalPagar
            // 
            totalPagar.Expression = "[Hospedagem.TotalDiaria] + [Hospedagem.TotalProdutos]";
            totalPagar.Name = "totalPagar";
            // 
            // grupoItens
            // 
            grupoItens.Bands.AddRange(new Band[] { Detail1, GroupHeader1, DetailReport1 });
            grupoItens.DataMember = "Hospedagem.Itens";
            grupoItens.Dpi = 254F;
            grupoItens.Level = 0;
            grupoItens.Name = "grupoItens";
            // 
            // Detail1
            // 
            Detail1.Controls.AddRange(new XRControl[] {
                xrLabel22, xrLabel31, xrLabel2, xrLabel26, xrLabel12, xrLabel14, xrLabel15, xrLabel16, xrLabel28});
            Detail1.Dpi = 254F;
            Detail1.HeightF = 55.87498F;
            Detail1.Name = "Detail1";
            // 
            // xrLabel22
            // 
            xrLabel22.Borders = BorderSide.Right | BorderSide.Bottom;
            xrLabel22.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Hospedagem.Itens.Situacao") });
            xrLabel22.Dpi = 254F;
            xrLabel22.Font = new Font("Segoe UI", 9.75F);
            xrLabel22.LocationFloat = new DevExpress.Utils.PointFloat(1146.094F, 0F);
            xrLabel22.Name = "xrLabel22";
            xrLabel22.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel22.SizeF = new SizeF(177.4862F, 55.87498F);
            xrLabel22.StylePriority.UseBorders = false;
            xrLabel22.StylePriority.UseFont = false;
            xrLabel22.StylePriority.UseTextAlignment = false;
            xrLabel22.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLabel31
            // 
            xrLabel31.Borders = BorderSide.Right | BorderSide.Bottom;
            xrLabel31.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Hospedagem.Itens.calculatedField1") });
            xrLabel31.Dpi = 254F;
            xrLabel31.Font = new Font("Segoe UI", 9.75F);
            xrLabel31.LocationFloat = new DevExpress.Utils.PointFloat(1323.581F, 0F);
            xrLabel31.Name = "xrLabel31";
            xrLabel31.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel31.SizeF = new SizeF(124.5697F, 55.87498F);
            xrLabel31.StylePriority.UseBorders = false;
            xrLabel31.StylePriority.UseFont = false;
            xrLabel31.StylePriority.UseTextAlignment = false;
            xrLabel31.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLabel2
            // 
            xrLabel2.Borders = BorderSide.Right | BorderSide.Bottom;
            xrLabel2.CanGrow = false;
            xrLabel2.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Hospedagem.Itens.DepartamentoDescricao") });
            xrLabel2.Dpi = 254F;
            xrLabel2.Font = new Font("Segoe UI", 9.75F);
            xrLabel2.LocationFloat = new DevExpress.Utils.PointFloat(858.9305F, 0F);
            xrLabel2.Name = "xrLabel2";
            xrLabel2.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel2.SizeF = new SizeF(287.1639F, 55.87498F);
            xrLabel2.StylePriority.UseBorders = false;
            xrLabel2.StylePriority.UseFont = false;
            xrLabel2.StylePriority.UseTextAlignment = false;
            xrLabel2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLabel26
            // 
            xrLabel26.Borders = BorderSide.Right | BorderSide.Bottom;
            xrLabel26.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Hospedagem.Itens.Codigo") });
            xrLabel26.Dpi = 254F;
            xrLabel26.Font = new Font("Segoe UI", 9.75F);
            xrLabel26.LocationFloat = new DevExpress.Utils.PointFloat(284.5789F, 0F);
            xrLabel26.Name = "xrLabel26";
            xrLabel26.Padding = new PaddingInfo(10, 5, 0, 0, 254F);
            xrLabel26.SizeF = new SizeF(156.7797F, 55.87498F);
            xrLabel26.StylePriority.UseBorders = false;
            xrLabel26.StylePriority.UseFont = false;
            xrLabel26.StylePriority.UsePadding = false;
            xrLabel26.StylePriority.UseTextAlignment = false;
            xrLabel26.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLabel12
            // 
            xrLabel12.Borders = BorderSide.Right | BorderSide.Bottom;
            xrLabel12.CanGrow = false;
            xrLabel12.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Hospedagem.Itens.Descricao") });
            xrLabel12.Dpi = 254F;
            xrLabel12.Font = new Font("Segoe UI", 9.75F);
            xrLabel12.LocationFloat = new DevExpress.Utils.PointFloat(441.3586F, 0F);
            xrLabel12.Name = "xrLabel12";
            xrLabel12.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel12.SizeF = new SizeF(417.5719F, 55.87498F);
            xrLabel12.StylePriority.UseBorders = false;
            xrLabel12.StylePriority.UseFont = false;
            xrLabel12.StylePriority.UseTextAlignment = false;
            xrLabel12.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel14
            // 
            xrLabel14.Borders = BorderSide.Right | BorderSide.Bottom;
            xrLabel14.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Hospedagem.Itens.Quantidade", "{0:#0.00#}") });
            xrLabel14.Dpi = 254F;
            xrLabel14.Font = new Font("Segoe UI", 9.75F);
            xrLabel14.LocationFloat = new DevExpress.Utils.PointFloat(1448.151F, 0F);
            xrLabel14.Name = "xrLabel14";
            xrLabel14.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel14.SizeF = new SizeF(152.7919F, 55.87498F);
            xrLabel14.StylePriority.UseBorders = false;
            xrLabel14.StylePriority.UseFont = false;
            xrLabel14.StylePriority.UseTextAlignment = false;
            xrLabel14.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLabel15
            // 
            xrLabel15.Borders = BorderSide.Right | BorderSide.Bottom;
            xrLabel15.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Hospedagem.Itens.ValorUnitario", "{0:#0.00#}") });
            xrLabel15.Dpi = 254F;
            xrLabel15.Font = new Font("Segoe UI", 9.75F);
            xrLabel15.LocationFloat = new DevExpress.Utils.PointFloat(1600.943F, 0F);
            xrLabel15.Name = "xrLabel15";
            xrLabel15.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel15.SizeF = new SizeF(190.5001F, 55.87498F);
            xrLabel15.StylePriority.UseBorders = false;
            xrLabel15.StylePriority.UseFont = false;
            xrLabel15.StylePriority.UseTextAlignment = false;
            xrLabel15.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLabel16
            // 
            xrLabel16.Borders = BorderSide.Bottom;
            xrLabel16.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Hospedagem.Itens.Total", "{0:n2}") });
            xrLabel16.Dpi = 254F;
            xrLabel16.Font = new Font("Segoe UI", 9.75F);
            xrLabel16.LocationFloat = new DevExpress.Utils.PointFloat(1791.443F, 0F);
            xrLabel16.Name = "xrLabel16";
            xrLabel16.Padding = new PaddingInfo(5, 16, 0, 0, 254F);
            xrLabel16.SizeF = new SizeF(208.5564F, 55.87498F);
            xrLabel16.StylePriority.UseBorders = false;
            xrLabel16.StylePriority.UseFont = false;
            xrLabel16.StylePriority.UsePadding = false;
            xrLabel16.StylePriority.UseTextAlignment = false;
            xrLabel16.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // xrLabel28
            // 
            xrLabel28.Borders = BorderSide.Right | BorderSide.Bottom;
            xrLabel28.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Hospedagem.Itens.DataHora", "{0:dd/MM/yyyy HH:mm}") });
            xrLabel28.Dpi = 254F;
            xrLabel28.Font = new Font("Segoe UI", 9.75F);
            xrLabel28.LocationFloat = new DevExpress.Utils.PointFloat(3.032477F, 0F);
            xrLabel28.Name = "xrLabel28";
            xrLabel28.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel28.SizeF = new SizeF(281.5464F, 55.87498F);
            xrLabel28.StylePriority.UseBorders = false;
            xrLabel28.StylePriority.UseFont = false;
            xrLabel28.StylePriority.UseTextAlignment = false;
            xrLabel28.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // GroupHeader1
            // 
            GroupHeader1.Controls.AddRange(new XRControl[] {
                xrLabel32, xrLabel4, xrLabel7, xrLabel30, xrLabel1, xrLabel9, xrLabel11, xrLabel10, xrLabel29, xrLabel8});
            GroupHeader1.Dpi = 254F;
            GroupHeader1.HeightF = 97.02082F;
            GroupHeader1.Name = "GroupHeader1";
            // 
            // xrLabel32
            // 
            xrLabel32.BackColor = Color.LightGray;
            xrLabel32.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
            xrLabel32.Borders = BorderSide.Top;
            xrLabel32.Dpi = 254F;
            xrLabel32.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            xrLabel32.LocationFloat = new DevExpress.Utils.PointFloat(3F, 0F);
            xrLabel32.Multiline = true;
            xrLabel32.Name = "xrLabel32";
            xrLabel32.Padding = new PaddingInfo(11, 5, 0, 0, 254F);
            xrLabel32.SizeF = new SizeF(1996.967F, 57.02082F);
            xrLabel32.StylePriority.UseBackColor = false;
            xrLabel32.StylePriority.UseBorderDashStyle = false;
            xrLabel32.StylePriority.UseBorders = false;
            xrLabel32.StylePriority.UseFont = false;
            xrLabel32.StylePriority.UsePadding = false;
            xrLabel32.StylePriority.UseTextAlignment = false;
            xrLabel32.Text = "ITENS";
            xrLabel32.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel4
            // 
            xrLabel4.BackColor = Color.Transparent;
            xrLabel4.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
            xrLabel4.Borders = BorderSide.Top | BorderSide.Right | BorderSide.Bottom;
            xrLabel4.Dpi = 254F;
            xrLabel4.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            xrLabel4.LocationFloat = new DevExpress.Utils.PointFloat(1146.094F, 57.02082F);
            xrLabel4.Name = "xrLabel4";
            xrLabel4.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel4.SizeF = new SizeF(177.4866F, 40F);
            xrLabel4.StylePriority.UseBackColor = false;
            xrLabel4.StylePriority.UseBorderDashStyle = false;
            xrLabel4.StylePriority.UseBorders = false;
            xrLabel4.StylePriority.UseFont = false;
            xrLabel4.StylePriority.UseTextAlignment = false;
            xrLabel4.Text = "Conta";
            xrLabel4.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLabel7
            // 
            xrLabel7.BackColor = Color.Transparent;
            xrLabel7.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
            xrLabel7.Borders = BorderSide.Top | BorderSide.Right | BorderSide.Bottom;
            xrLabel7.Dpi = 254F;
            xrLabel7.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            xrLabel7.LocationFloat = new DevExpress.Utils.PointFloat(284.5789F, 57.02082F);
            xrLabel7.Name = "xrLabel7";
            xrLabel7.Padding = new PaddingInfo(10, 5, 0, 0, 254F);
            xrLabel7.SizeF = new SizeF(156.7797F, 40F);
            xrLabel7.StylePriority.UseBackColor = false;
            xrLabel7.StylePriority.UseBorderDashStyle = false;
            xrLabel7.StylePriority.UseBorders = false;
            xrLabel7.StylePriority.UseFont = false;
            xrLabel7.StylePriority.UsePadding = false;
            xrLabel7.StylePriority.UseTextAlignment = false;
            xrLabel7.Text = "Código";
            xrLabel7.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLabel30
            // 
            xrLabel30.BackColor = Color.Transparent;
            xrLabel30.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
            xrLabel30.Borders = BorderSide.Top | BorderSide.Right | BorderSide.Bottom;
            xrLabel30.Dpi = 254F;
            xrLabel30.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            xrLabel30.LocationFloat = new DevExpress.Utils.PointFloat(1323.581F, 57.02082F);
            xrLabel30.Name = "xrLabel30";
            xrLabel30.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel30.SizeF = new SizeF(124.5699F, 40F);
            xrLabel30.StylePriority.UseBackColor = false;
            xrLabel30.StylePriority.UseBorderDashStyle = false;
            xrLabel30.StylePriority.UseBorders = false;
            xrLabel30.StylePriority.UseFont = false;
            xrLabel30.StylePriority.UseTextAlignment = false;
            xrLabel30.Text = "Canc.";
            xrLabel30.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLabel1
            // 
            xrLabel1.BackColor = Color.Transparent;
            xrLabel1.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
            xrLabel1.Borders = BorderSide.Top | BorderSide.Right | BorderSide.Bottom;
            xrLabel1.Dpi = 254F;
            xrLabel1.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            xrLabel1.LocationFloat = new DevExpress.Utils.PointFloat(858.9305F, 57.02082F);
            xrLabel1.Name = "xrLabel1";
            xrLabel1.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel1.SizeF = new SizeF(287.1639F, 40F);
            xrLabel1.StylePriority.UseBackColor = false;
            xrLabel1.StylePriority.UseBorderDashStyle = false;
            xrLabel1.StylePriority.UseBorders = false;
            xrLabel1.StylePriority.UseFont = false;
            xrLabel1.StylePriority.UseTextAlignment = false;
            xrLabel1.Text = "Departamento";
            xrLabel1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLabel9
            // 
            xrLabel9.BackColor = Color.Transparent;
            xrLabel9.Borders = BorderSide.Top | BorderSide.Right | BorderSide.Bottom;
            xrLabel9.Dpi = 254F;
            xrLabel9.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            xrLabel9.LocationFloat = new DevExpress.Utils.PointFloat(1448.151F, 57.02082F);
            xrLabel9.Name = "xrLabel9";
            xrLabel9.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel9.SizeF = new SizeF(152.792F, 40F);
            xrLabel9.StylePriority.UseBackColor = false;
            xrLabel9.StylePriority.UseBorders = false;
            xrLabel9.StylePriority.UseFont = false;
            xrLabel9.StylePriority.UseTextAlignment = false;
            xrLabel9.Text = "Qtd";
            xrLabel9.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLabel11
            // 
            xrLabel11.BackColor = Color.Transparent;
            xrLabel11.Borders = BorderSide.Top | BorderSide.Bottom;
            xrLabel11.Dpi = 254F;
            xrLabel11.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            xrLabel11.LocationFloat = new DevExpress.Utils.PointFloat(1791.443F, 57.02082F);
            xrLabel11.Name = "xrLabel11";
            xrLabel11.Padding = new PaddingInfo(5, 16, 0, 0, 254F);
            xrLabel11.SizeF = new SizeF(208.5413F, 40F);
            xrLabel11.StylePriority.UseBackColor = false;
            xrLabel11.StylePriority.UseBorders = false;
            xrLabel11.StylePriority.UseFont = false;
            xrLabel11.StylePriority.UsePadding = false;
            xrLabel11.StylePriority.UseTextAlignment = false;
            xrLabel11.Text = "Total";
            xrLabel11.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // xrLabel10
            // 
            xrLabel10.BackColor = Color.Transparent;
            xrLabel10.Borders = BorderSide.Top | BorderSide.Right | BorderSide.Bottom;
            xrLabel10.Dpi = 254F;
            xrLabel10.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            xrLabel10.LocationFloat = new DevExpress.Utils.PointFloat(1600.943F, 57.02082F);
            xrLabel10.Name = "xrLabel10";
            xrLabel10.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel10.SizeF = new SizeF(190.5F, 40F);
            xrLabel10.StylePriority.UseBackColor = false;
            xrLabel10.StylePriority.UseBorders = false;
            xrLabel10.StylePriority.UseFont = false;
            xrLabel10.StylePriority.UseTextAlignment = false;
            xrLabel10.Text = "Unitário";
            xrLabel10.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLabel29
            // 
            xrLabel29.BackColor = Color.Transparent;
            xrLabel29.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
            xrLabel29.Borders = BorderSide.Top | BorderSide.Right | BorderSide.Bottom;
            xrLabel29.Dpi = 254F;
            xrLabel29.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            xrLabel29.LocationFloat = new DevExpress.Utils.PointFloat(3.032458F, 57.02082F);
            xrLabel29.Name = "xrLabel29";
            xrLabel29.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel29.SizeF = new SizeF(281.5464F, 40F);
            xrLabel29.StylePriority.UseBackColor = false;
            xrLabel29.StylePriority.UseBorderDashStyle = false;
            xrLabel29.StylePriority.UseBorders = false;
            xrLabel29.StylePriority.UseFont = false;
            xrLabel29.StylePriority.UseTextAlignment = false;
            xrLabel29.Text = "Data";
            xrLabel29.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel8
            // 
            xrLabel8.BackColor = Color.Transparent;
            xrLabel8.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
            xrLabel8.Borders = BorderSide.Top | BorderSide.Right | BorderSide.Bottom;
            xrLabel8.Dpi = 254F;
            xrLabel8.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            xrLabel8.LocationFloat = new DevExpress.Utils.PointFloat(441.3586F, 57.02082F);
            xrLabel8.Name = "xrLabel8";
            xrLabel8.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel8.SizeF = new SizeF(417.5719F, 40F);
            xrLabel8.StylePriority.UseBackColor = false;
            xrLabel8.StylePriority.UseBorderDashStyle = false;
            xrLabel8.StylePriority.UseBorders = false;
            xrLabel8.StylePriority.UseFont = false;
            xrLabel8.StylePriority.UseTextAlignment = false;
            xrLabel8.Text = "Descrição";
            xrLabel8.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // DetailReport1
            // 
            DetailReport1.Bands.AddRange(new Band[] { Detail2 });
            DetailReport1.DataMember = "Hospedagem.Itens.Adicionais";
            DetailReport1.Dpi = 254F;
            DetailReport1.Expanded = false;
            DetailReport1.Level = 0;
            DetailReport1.Name = "DetailReport1";
            // 
            // Detail2
            // 
            Detail2.Controls.AddRange(new XRControl[] { xrLabel13 });
            Detail2.Dpi = 254F;
            Detail2.HeightF = 5.291667F;
            Detail2.Name = "Detail2";
            // 
            // xrLabel13
            // 
            xrLabel13.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Hospedagem.Itens.Adicionais.DescricaoTela") });
            xrLabel13.Dpi = 254F;
            xrLabel13.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            xrLabel13.LocationFloat = new DevExpress.Utils.PointFloat(4.032477F, 0F);
            xrLabel13.Name = "xrLabel13";
            xrLabel13.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel13.SizeF = new SizeF(1995.968F, 5.291667F);
            xrLabel13.StylePriority.UseFont = false;
            xrLabel13.StylePriority.UseTextAlignment = false;
            xrLabel13.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel52
            // 
            xrLabel52.Borders = BorderSide.Right | BorderSide.Bottom;
            xrLabel52.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Hospedagem.ItensConsumidosNoQuarto.ProdutoCodigo") });
            xrLabel52.Dpi = 254F;
            xrLabel52.Font = new Font("Segoe UI", 9.75F);
            xrLabel52.LocationFloat = new DevExpress.Utils.PointFloat(3F, 0F);
            xrLabel52.Name = "xrLabel52";
            xrLabel52.Padding = new PaddingInfo(10, 5, 0, 0, 254F);
            xrLabel52.SizeF = new SizeF(299.6546F, 55.87498F);
            xrLabel52.StylePriority.UseBorders = false;
            xrLabel52.StylePriority.UseFont = false;
            xrLabel52.StylePriority.UsePadding = false;
            xrLabel52.StylePriority.UseTextAlignment = false;
            xrLabel52.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLabel53
            // 
            xrLabel53.Borders = BorderSide.Right | BorderSide.Bottom;
            xrLabel53.CanGrow = false;
            xrLabel53.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Hospedagem.ItensConsumidosNoQuarto.ProdutoDescricao") });
            xrLabel53.Dpi = 254F;
            xrLabel53.Font = new Font("Segoe UI", 9.75F);
            xrLabel53.LocationFloat = new DevExpress.Utils.PointFloat(302.6623F, 0F);
            xrLabel53.Name = "xrLabel53";
            xrLabel53.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel53.SizeF = new SizeF(1046.798F, 55.87498F);
            xrLabel53.StylePriority.UseBorders = false;
            xrLabel53.StylePriority.UseFont = false;
            xrLabel53.StylePriority.UseTextAlignment = false;
            xrLabel53.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel54
            // 
            xrLabel54.Borders = BorderSide.Right | BorderSide.Bottom;
            xrLabel54.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Hospedagem.ItensConsumidosNoQuarto.QuantidadeConsumida", "{0:#0.00#}") });
            xrLabel54.Dpi = 254F;
            xrLabel54.Font = new Font("Segoe UI", 9.75F);
            xrLabel54.LocationFloat = new DevExpress.Utils.PointFloat(1349.46F, 0F);
            xrLabel54.Name = "xrLabel54";
            xrLabel54.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel54.SizeF = new SizeF(325.0645F, 55.87498F);
            xrLabel54.StylePriority.UseBorders = false;
            xrLabel54.StylePriority.UseFont = false;
            xrLabel54.StylePriority.UseTextAlignment = false;
            xrLabel54.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLabel55
            // 
            xrLabel55.Borders = BorderSide.Bottom;
            xrLabel55.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Hospedagem.ItensConsumidosNoQuarto.PrecoUnitario", "{0:n2}") });
            xrLabel55.Dpi = 254F;
            xrLabel55.Font = new Font("Segoe UI", 9.75F);
            xrLabel55.LocationFloat = new DevExpress.Utils.PointFloat(1674.525F, 0F);
            xrLabel55.Name = "xrLabel55";
            xrLabel55.Padding = new PaddingInfo(5, 16, 0, 0, 254F);
            xrLabel55.SizeF = new SizeF(325.4332F, 55.87498F);
            xrLabel55.StylePriority.UseBorders = false;
            xrLabel55.StylePriority.UseFont = false;
            xrLabel55.StylePriority.UsePadding = false;
            xrLabel55.StylePriority.UseTextAlignment = false;
            xrLabel55.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLabel27
            // 
            xrLabel27.BackColor = Color.LightGray;
            xrLabel27.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
            xrLabel27.Borders = BorderSide.None;
            xrLabel27.Dpi = 254F;
            xrLabel27.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            xrLabel27.LocationFloat = new DevExpress.Utils.PointFloat(3.007568F, 0F);
            xrLabel27.Multiline = true;
            xrLabel27.Name = "xrLabel27";
            xrLabel27.Padding = new PaddingInfo(11, 5, 0, 0, 254F);
            xrLabel27.SizeF = new SizeF(1996.976F, 57.02082F);
            xrLabel27.StylePriority.UseBackColor = false;
            xrLabel27.StylePriority.UseBorderDashStyle = false;
            xrLabel27.StylePriority.UseBorders = false;
            xrLabel27.StylePriority.UseFont = false;
            xrLabel27.StylePriority.UsePadding = false;
            xrLabel27.StylePriority.UseTextAlignment = false;
            xrLabel27.Text = "ITENS CONSUMIDOS NO QUARTO";
            xrLabel27.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel33
            // 
            xrLabel33.BackColor = Color.Transparent;
            xrLabel33.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
            xrLabel33.Borders = BorderSide.Top | BorderSide.Right | BorderSide.Bottom;
            xrLabel33.Dpi = 254F;
            xrLabel33.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            xrLabel33.LocationFloat = new DevExpress.Utils.PointFloat(3.007568F, 57.02074F);
            xrLabel33.Name = "xrLabel33";
            xrLabel33.Padding = new PaddingInfo(10, 5, 0, 0, 254F);
            xrLabel33.SizeF = new SizeF(299.6547F, 40F);
            xrLabel33.StylePriority.UseBackColor = false;
            xrLabel33.StylePriority.UseBorderDashStyle = false;
            xrLabel33.StylePriority.UseBorders = false;
            xrLabel33.StylePriority.UseFont = false;
            xrLabel33.StylePriority.UsePadding = false;
            xrLabel33.StylePriority.UseTextAlignment = false;
            xrLabel33.Text = "Código";
            xrLabel33.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLabel45
            // 
            xrLabel45.BackColor = Color.Transparent;
            xrLabel45.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
            xrLabel45.Borders = BorderSide.Top | BorderSide.Right | BorderSide.Bottom;
            xrLabel45.Dpi = 254F;
            xrLabel45.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            xrLabel45.LocationFloat = new DevExpress.Utils.PointFloat(302.6623F, 57.02074F);
            xrLabel45.Name = "xrLabel45";
            xrLabel45.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel45.SizeF = new SizeF(1045.322F, 40F);
            xrLabel45.StylePriority.UseBackColor = false;
            xrLabel45.StylePriority.UseBorderDashStyle = false;
            xrLabel45.StylePriority.UseBorders = false;
            xrLabel45.StylePriority.UseFont = false;
            xrLabel45.StylePriority.UseTextAlignment = false;
            xrLabel45.Text = "Descrição";
            xrLabel45.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel50
            // 
            xrLabel50.BackColor = Color.Transparent;
            xrLabel50.Borders = BorderSide.Top | BorderSide.Right | BorderSide.Bottom;
            xrLabel50.Dpi = 254F;
            xrLabel50.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            xrLabel50.LocationFloat = new DevExpress.Utils.PointFloat(1348.969F, 57.02074F);
            xrLabel50.Name = "xrLabel50";
            xrLabel50.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel50.SizeF = new SizeF(325.0643F, 40F);
            xrLabel50.StylePriority.UseBackColor = false;
            xrLabel50.StylePriority.UseBorders = false;
            xrLabel50.StylePriority.UseFont = false;
            xrLabel50.StylePriority.UseTextAlignment = false;
            xrLabel50.Text = "Quantidade ";
            xrLabel50.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLabel51
            // 
            xrLabel51.BackColor = Color.Transparent;
            xrLabel51.Borders = BorderSide.Top | BorderSide.Bottom;
            xrLabel51.Dpi = 254F;
            xrLabel51.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            xrLabel51.LocationFloat = new DevExpress.Utils.PointFloat(1674.034F, 57.02074F);
            xrLabel51.Name = "xrLabel51";
            xrLabel51.Padding = new PaddingInfo(5, 16, 0, 0, 254F);
            xrLabel51.SizeF = new SizeF(325.9579F, 40F);
            xrLabel51.StylePriority.UseBackColor = false;
            xrLabel51.StylePriority.UseBorders = false;
            xrLabel51.StylePriority.UseFont = false;
            xrLabel51.StylePriority.UsePadding = false;
            xrLabel51.StylePriority.UseTextAlignment = false;
            xrLabel51.Text = "Valor unitário";
            xrLabel51.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // GroupFooter1
            // 
            GroupFooter1.Controls.AddRange(new XRControl[] {
                totalItens, xrLabel56, xrLabel57, xrLabel58, totalServico, totalGeral});
            GroupFooter1.Dpi = 254F;
            GroupFooter1.HeightF = 246.5036F;
            GroupFooter1.Name = "GroupFooter1";
            // 
            // totalItens
            // 
            totalItens.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
            totalItens.Borders = BorderSide.Top | BorderSide.Right | BorderSide.Bottom;
            totalItens.Dpi = 254F;
            totalItens.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            totalItens.LocationFloat = new DevExpress.Utils.PointFloat(1621.849F, 34.39861F);
            totalItens.Name = "totalItens";
            totalItens.Padding = new PaddingInfo(5, 16, 0, 0, 254F);
            totalItens.SizeF = new SizeF(325.9589F, 58.50047F);
            totalItens.StylePriority.UseBorderDashStyle = false;
            totalItens.StylePriority.UseBorders = false;
            totalItens.StylePriority.UseFont = false;
            totalItens.StylePriority.UsePadding = false;
            totalItens.StylePriority.UseTextAlignment = false;
            xrSummary1.FormatString = "{0:n2}";
            totalItens.Summary = xrSummary1;
            totalItens.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // xrLabel56
            // 
            xrLabel56.Borders = BorderSide.Left | BorderSide.Top | BorderSide.Bottom;
            xrLabel56.Dpi = 254F;
            xrLabel56.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            xrLabel56.LocationFloat = new DevExpress.Utils.PointFloat(1281.095F, 34.39861F);
            xrLabel56.Multiline = true;
            xrLabel56.Name = "xrLabel56";
            xrLabel56.Padding = new PaddingInfo(21, 5, 0, 0, 254F);
            xrLabel56.SizeF = new SizeF(340.7537F, 58.50049F);
            xrLabel56.StylePriority.UseBorders = false;
            xrLabel56.StylePriority.UseFont = false;
            xrLabel56.StylePriority.UsePadding = false;
            xrLabel56.StylePriority.UseTextAlignment = false;
            xrLabel56.Text = "TOTAL DE ITENS :";
            xrLabel56.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // xrLabel57
            // 
            xrLabel57.Borders = BorderSide.Left | BorderSide.Bottom;
            xrLabel57.Dpi = 254F;
            xrLabel57.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            xrLabel57.LocationFloat = new DevExpress.Utils.PointFloat(1281.095F, 92.89915F);
            xrLabel57.Multiline = true;
            xrLabel57.Name = "xrLabel57";
            xrLabel57.Padding = new PaddingInfo(21, 5, 0, 0, 254F);
            xrLabel57.SizeF = new SizeF(340.7537F, 58.50049F);
            xrLabel57.StylePriority.UseBorders = false;
            xrLabel57.StylePriority.UseFont = false;
            xrLabel57.StylePriority.UsePadding = false;
            xrLabel57.StylePriority.UseTextAlignment = false;
            xrLabel57.Text = "TOTAL DE SERVIÇOS:";
            xrLabel57.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // xrLabel58
            // 
            xrLabel58.Borders = BorderSide.Left | BorderSide.Bottom;
            xrLabel58.Dpi = 254F;
            xrLabel58.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            xrLabel58.LocationFloat = new DevExpress.Utils.PointFloat(1281.095F, 151.3996F);
            xrLabel58.Multiline = true;
            xrLabel58.Name = "xrLabel58";
            xrLabel58.Padding = new PaddingInfo(21, 5, 0, 0, 254F);
            xrLabel58.SizeF = new SizeF(340.7537F, 58.50049F);
            xrLabel58.StylePriority.UseBorders = false;
            xrLabel58.StylePriority.UseFont = false;
            xrLabel58.StylePriority.UsePadding = false;
            xrLabel58.StylePriority.UseTextAlignment = false;
            xrLabel58.Text = "TOTAL GERAL:";
            xrLabel58.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // totalServico
            // 
            totalServico.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
            totalServico.Borders = BorderSide.Right | BorderSide.Bottom;
            totalServico.Dpi = 254F;
            totalServico.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            totalServico.LocationFloat = new DevExpress.Utils.PointFloat(1621.849F, 92.89915F);
            totalServico.Name = "totalServico";
            totalServico.Padding = new PaddingInfo(5, 16, 0, 0, 254F);
            totalServico.SizeF = new SizeF(325.9589F, 58.50047F);
            totalServico.StylePriority.UseBorderDashStyle = false;
            totalServico.StylePriority.UseBorders = false;
            totalServico.StylePriority.UseFont = false;
            totalServico.StylePriority.UsePadding = false;
            totalServico.StylePriority.UseTextAlignment = false;
            xrSummary2.FormatString = "{0:n2}";
            totalServico.Summary = xrSummary2;
            totalServico.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // totalGeral
            // 
            totalGeral.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
            totalGeral.Borders = BorderSide.Right | BorderSide.Bottom;
            totalGeral.Dpi = 254F;
            totalGeral.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            totalGeral.LocationFloat = new DevExpress.Utils.PointFloat(1621.848F, 151.3996F);
            totalGeral.Name = "totalGeral";
            totalGeral.Padding = new PaddingInfo(5, 16, 0, 0, 254F);
            totalGeral.SizeF = new SizeF(325.9589F, 58.50047F);
            totalGeral.StylePriority.UseBorderDashStyle = false;
            totalGeral.StylePriority.UseBorders = false;
            totalGeral.StylePriority.UseFont = false;
            totalGeral.StylePriority.UsePadding = false;
            totalGeral.StylePriority.UseTextAlignment = false;
            xrSummary3.FormatString = "{0:n2}";
            totalGeral.Summary = xrSummary3;
            totalGeral.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // calculatedField1
            // 
            calculatedField1.DataMember = "Hospedagem.Itens";
            calculatedField1.Expression = "Iif([Cancelado],'Sim' , 'Não' )";
            calculatedField1.Name = "calculatedField1";
            // 
            // grupoServicos
            // 
            grupoServicos.Bands.AddRange(new Band[] { Detail3, GroupHeader2 });
            grupoServicos.DataMember = "Hospedagem.Servicos";
            grupoServicos.Dpi = 254F;
            grupoServicos.Level = 2;
            grupoServicos.Name = "grupoServicos";
            // 
            // Detail3
            // 
            Detail3.Controls.AddRange(new XRControl[] {
                xrLabel43, xrLabel40, xrLabel41, xrLabel42, xrLabel46, xrLabel47, xrLabel48});
            Detail3.Dpi = 254F;
            Detail3.HeightF = 55.87498F;
            Detail3.Name = "Detail3";
            // 
            // xrLabel43
            // 
            xrLabel43.Borders = BorderSide.Right | BorderSide.Bottom;
            xrLabel43.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Hospedagem.Servicos.calculatedField2") });
            xrLabel43.Dpi = 254F;
            xrLabel43.Font = new Font("Segoe UI", 9.75F);
            xrLabel43.LocationFloat = new DevExpress.Utils.PointFloat(1323.58F, 0F);
            xrLabel43.Name = "xrLabel43";
            xrLabel43.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel43.SizeF = new SizeF(124.5697F, 55.87498F);
            xrLabel43.StylePriority.UseBorders = false;
            xrLabel43.StylePriority.UseFont = false;
            xrLabel43.StylePriority.UseTextAlignment = false;
            xrLabel43.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLabel40
            // 
            xrLabel40.Borders = BorderSide.Right | BorderSide.Bottom;
            xrLabel40.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Hospedagem.Servicos.DataHora", "{0:dd/MM/yyyy HH:mm}") });
            xrLabel40.Dpi = 254F;
            xrLabel40.Font = new Font("Segoe UI", 9.75F);
            xrLabel40.LocationFloat = new DevExpress.Utils.PointFloat(3.516541F, 0F);
            xrLabel40.Name = "xrLabel40";
            xrLabel40.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel40.SizeF = new SizeF(280.5464F, 55.87498F);
            xrLabel40.StylePriority.UseBorders = false;
            xrLabel40.StylePriority.UseFont = false;
            xrLabel40.StylePriority.UseTextAlignment = false;
            xrLabel40.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel41
            // 
            xrLabel41.Borders = BorderSide.Right | BorderSide.Bottom;
            xrLabel41.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Hospedagem.Servicos.ProdutoServico.CodigoInterno") });
            xrLabel41.Dpi = 254F;
            xrLabel41.Font = new Font("Segoe UI", 9.75F);
            xrLabel41.LocationFloat = new DevExpress.Utils.PointFloat(284.063F, 0F);
            xrLabel41.Name = "xrLabel41";
            xrLabel41.Padding = new PaddingInfo(10, 5, 0, 0, 254F);
            xrLabel41.SizeF = new SizeF(231.3787F, 55.87498F);
            xrLabel41.StylePriority.UseBorders = false;
            xrLabel41.StylePriority.UseFont = false;
            xrLabel41.StylePriority.UsePadding = false;
            xrLabel41.StylePriority.UseTextAlignment = false;
            xrLabel41.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLabel42
            // 
            xrLabel42.Borders = BorderSide.Right | BorderSide.Bottom;
            xrLabel42.CanGrow = false;
            xrLabel42.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Hospedagem.Servicos.ProdutoServico.Descricao") });
            xrLabel42.Dpi = 254F;
            xrLabel42.Font = new Font("Segoe UI", 9.75F);
            xrLabel42.LocationFloat = new DevExpress.Utils.PointFloat(515.4417F, 0F);
            xrLabel42.Name = "xrLabel42";
            xrLabel42.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel42.SizeF = new SizeF(808.1387F, 55.87498F);
            xrLabel42.StylePriority.UseBorders = false;
            xrLabel42.StylePriority.UseFont = false;
            xrLabel42.StylePriority.UseTextAlignment = false;
            xrLabel42.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel46
            // 
            xrLabel46.Borders = BorderSide.Right | BorderSide.Bottom;
            xrLabel46.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Hospedagem.Servicos.PrecoUnitario", "{0:#0.00#}") });
            xrLabel46.Dpi = 254F;
            xrLabel46.Font = new Font("Segoe UI", 9.75F);
            xrLabel46.LocationFloat = new DevExpress.Utils.PointFloat(1600.427F, 0F);
            xrLabel46.Name = "xrLabel46";
            xrLabel46.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel46.SizeF = new SizeF(190.5001F, 55.87498F);
            xrLabel46.StylePriority.UseBorders = false;
            xrLabel46.StylePriority.UseFont = false;
            xrLabel46.StylePriority.UseTextAlignment = false;
            xrLabel46.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLabel47
            // 
            xrLabel47.Borders = BorderSide.Right | BorderSide.Bottom;
            xrLabel47.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Hospedagem.Servicos.Quantidade", "{0:#0.00#}") });
            xrLabel47.Dpi = 254F;
            xrLabel47.Font = new Font("Segoe UI", 9.75F);
            xrLabel47.LocationFloat = new DevExpress.Utils.PointFloat(1447.635F, 0F);
            xrLabel47.Name = "xrLabel47";
            xrLabel47.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel47.SizeF = new SizeF(152.7919F, 55.87498F);
            xrLabel47.StylePriority.UseBorders = false;
            xrLabel47.StylePriority.UseFont = false;
            xrLabel47.StylePriority.UseTextAlignment = false;
            xrLabel47.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLabel48
            // 
            xrLabel48.Borders = BorderSide.Bottom;
            xrLabel48.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Hospedagem.Servicos.Total", "{0:n2}") });
            xrLabel48.Dpi = 254F;
            xrLabel48.Font = new Font("Segoe UI", 9.75F);
            xrLabel48.LocationFloat = new DevExpress.Utils.PointFloat(1790.927F, 0F);
            xrLabel48.Name = "xrLabel48";
            xrLabel48.Padding = new PaddingInfo(5, 16, 0, 0, 254F);
            xrLabel48.SizeF = new SizeF(209.5564F, 55.87498F);
            xrLabel48.StylePriority.UseBorders = false;
            xrLabel48.StylePriority.UseFont = false;
            xrLabel48.StylePriority.UsePadding = false;
            xrLabel48.StylePriority.UseTextAlignment = false;
            xrLabel48.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // GroupHeader2
            // 
            GroupHeader2.Controls.AddRange(new XRControl[] {
                xrLabel49, xrLabel44, xrLabel34, xrLabel35, xrLabel36, xrLabel37, xrLabel38, xrLabel39});
            GroupHeader2.Dpi = 254F;
            GroupHeader2.HeightF = 97.02082F;
            GroupHeader2.Name = "GroupHeader2";
            // 
            // xrLabel49
            // 
            xrLabel49.BackColor = Color.LightGray;
            xrLabel49.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
            xrLabel49.Borders = BorderSide.None;
            xrLabel49.Dpi = 254F;
            xrLabel49.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            xrLabel49.LocationFloat = new DevExpress.Utils.PointFloat(3F, 0F);
            xrLabel49.Multiline = true;
            xrLabel49.Name = "xrLabel49";
            xrLabel49.Padding = new PaddingInfo(11, 5, 0, 0, 254F);
            xrLabel49.SizeF = new SizeF(1996.967F, 57.02082F);
            xrLabel49.StylePriority.UseBackColor = false;
            xrLabel49.StylePriority.UseBorderDashStyle = false;
            xrLabel49.StylePriority.UseBorders = false;
            xrLabel49.StylePriority.UseFont = false;
            xrLabel49.StylePriority.UsePadding = false;
            xrLabel49.StylePriority.UseTextAlignment = false;
            xrLabel49.Text = "SERVIÇOS EXTRAS";
            xrLabel49.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel44
            // 
            xrLabel44.BackColor = Color.Transparent;
            xrLabel44.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
            xrLabel44.Borders = BorderSide.Top | BorderSide.Right | BorderSide.Bottom;
            xrLabel44.Dpi = 254F;
            xrLabel44.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            xrLabel44.LocationFloat = new DevExpress.Utils.PointFloat(1323.58F, 57.02076F);
            xrLabel44.Name = "xrLabel44";
            xrLabel44.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel44.SizeF = new SizeF(124.5699F, 40F);
            xrLabel44.StylePriority.UseBackColor = false;
            xrLabel44.StylePriority.UseBorderDashStyle = false;
            xrLabel44.StylePriority.UseBorders = false;
            xrLabel44.StylePriority.UseFont = false;
            xrLabel44.StylePriority.UseTextAlignment = false;
            xrLabel44.Text = "Canc.";
            xrLabel44.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLabel34
            // 
            xrLabel34.BackColor = Color.Transparent;
            xrLabel34.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
            xrLabel34.Borders = BorderSide.Top | BorderSide.Right | BorderSide.Bottom;
            xrLabel34.Dpi = 254F;
            xrLabel34.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            xrLabel34.LocationFloat = new DevExpress.Utils.PointFloat(3.024109F, 57.02082F);
            xrLabel34.Name = "xrLabel34";
            xrLabel34.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel34.SizeF = new SizeF(281.5464F, 40F);
            xrLabel34.StylePriority.UseBackColor = false;
            xrLabel34.StylePriority.UseBorderDashStyle = false;
            xrLabel34.StylePriority.UseBorders = false;
            xrLabel34.StylePriority.UseFont = false;
            xrLabel34.StylePriority.UseTextAlignment = false;
            xrLabel34.Text = "Data";
            xrLabel34.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel35
            // 
            xrLabel35.BackColor = Color.Transparent;
            xrLabel35.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
            xrLabel35.Borders = BorderSide.Top | BorderSide.Right | BorderSide.Bottom;
            xrLabel35.Dpi = 254F;
            xrLabel35.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            xrLabel35.LocationFloat = new DevExpress.Utils.PointFloat(284.5705F, 57.02076F);
            xrLabel35.Name = "xrLabel35";
            xrLabel35.Padding = new PaddingInfo(10, 5, 0, 0, 254F);
            xrLabel35.SizeF = new SizeF(230.863F, 40F);
            xrLabel35.StylePriority.UseBackColor = false;
            xrLabel35.StylePriority.UseBorderDashStyle = false;
            xrLabel35.StylePriority.UseBorders = false;
            xrLabel35.StylePriority.UseFont = false;
            xrLabel35.StylePriority.UsePadding = false;
            xrLabel35.StylePriority.UseTextAlignment = false;
            xrLabel35.Text = "Código";
            xrLabel35.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLabel36
            // 
            xrLabel36.BackColor = Color.Transparent;
            xrLabel36.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
            xrLabel36.Borders = BorderSide.Top | BorderSide.Right | BorderSide.Bottom;
            xrLabel36.Dpi = 254F;
            xrLabel36.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            xrLabel36.LocationFloat = new DevExpress.Utils.PointFloat(515.4417F, 57.02076F);
            xrLabel36.Name = "xrLabel36";
            xrLabel36.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel36.SizeF = new SizeF(808.1385F, 39.99999F);
            xrLabel36.StylePriority.UseBackColor = false;
            xrLabel36.StylePriority.UseBorderDashStyle = false;
            xrLabel36.StylePriority.UseBorders = false;
            xrLabel36.StylePriority.UseFont = false;
            xrLabel36.StylePriority.UseTextAlignment = false;
            xrLabel36.Text = "Descrição";
            xrLabel36.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel37
            // 
            xrLabel37.BackColor = Color.Transparent;
            xrLabel37.Borders = BorderSide.Top | BorderSide.Right | BorderSide.Bottom;
            xrLabel37.Dpi = 254F;
            xrLabel37.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            xrLabel37.LocationFloat = new DevExpress.Utils.PointFloat(1448.143F, 57.02082F);
            xrLabel37.Name = "xrLabel37";
            xrLabel37.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel37.SizeF = new SizeF(152.792F, 40F);
            xrLabel37.StylePriority.UseBackColor = false;
            xrLabel37.StylePriority.UseBorders = false;
            xrLabel37.StylePriority.UseFont = false;
            xrLabel37.StylePriority.UseTextAlignment = false;
            xrLabel37.Text = "Qtd";
            xrLabel37.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLabel38
            // 
            xrLabel38.BackColor = Color.Transparent;
            xrLabel38.Borders = BorderSide.Top | BorderSide.Right | BorderSide.Bottom;
            xrLabel38.Dpi = 254F;
            xrLabel38.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            xrLabel38.LocationFloat = new DevExpress.Utils.PointFloat(1600.935F, 57.02082F);
            xrLabel38.Name = "xrLabel38";
            xrLabel38.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel38.SizeF = new SizeF(190.5F, 40F);
            xrLabel38.StylePriority.UseBackColor = false;
            xrLabel38.StylePriority.UseBorders = false;
            xrLabel38.StylePriority.UseFont = false;
            xrLabel38.StylePriority.UseTextAlignment = false;
            xrLabel38.Text = "Unitário";
            xrLabel38.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLabel39
            // 
            xrLabel39.BackColor = Color.Transparent;
            xrLabel39.Borders = BorderSide.Top | BorderSide.Bottom;
            xrLabel39.Dpi = 254F;
            xrLabel39.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            xrLabel39.LocationFloat = new DevExpress.Utils.PointFloat(1791.435F, 57.02082F);
            xrLabel39.Name = "xrLabel39";
            xrLabel39.Padding = new PaddingInfo(5, 16, 0, 0, 254F);
            xrLabel39.SizeF = new SizeF(208.5413F, 40F);
            xrLabel39.StylePriority.UseBackColor = false;
            xrLabel39.StylePriority.UseBorders = false;
            xrLabel39.StylePriority.UseFont = false;
            xrLabel39.StylePriority.UsePadding = false;
            xrLabel39.StylePriority.UseTextAlignment = false;
            xrLabel39.Text = "Total";
            xrLabel39.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // calculatedField2
            // 
            calculatedField2.DataMember = "Hospedagem.Servicos";
            calculatedField2.Expression = "Iif([Cancelado],'Sim' , 'Não' )";
            calculatedField2.Name = "calculatedField2";
            // 
            // PageFooter
            // 
            PageFooter.Controls.AddRange(new XRControl[] { lblMensagemRodape });
            PageFooter.Dpi = 254F;
            PageFooter.HeightF = 38.4108F;
            PageFooter.Name = "PageFooter";
            // 
            // lblMensagemRodape
            // 
            lblMensagemRodape.Borders = BorderSide.Top | BorderSide.Bottom;
            lblMensagemRodape.BorderWidth = 1F;
            lblMensagemRodape.CanGrow = false;
            lblMensagemRodape.Dpi = 254F;
            lblMensagemRodape.Font = new Font("Times New Roman", 6.75F);
            lblMensagemRodape.LocationFloat = new DevExpress.Utils.PointFloat(3.000001F, 0F);
            lblMensagemRodape.Multiline = true;
            lblMensagemRodape.Name = "lblMensagemRodape";
            lblMensagemRodape.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            lblMensagemRodape.SizeF = new SizeF(1997.483F, 38.4108F);
            lblMensagemRodape.StylePriority.UseBorders = false;
            lblMensagemRodape.StylePriority.UseBorderWidth = false;
            lblMensagemRodape.StylePriority.UseFont = false;
            lblMensagemRodape.StylePriority.UseTextAlignment = false;
            lblMensagemRodape.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // grupoItensConsumidosQuarto
            // 
            grupoItensConsumidosQuarto.Bands.AddRange(new Band[] { Detail5, GroupHeader4 });
            grupoItensConsumidosQuarto.DataMember = "Hospedagem.ItensConsumidosNoQuarto";
            grupoItensConsumidosQuarto.Dpi = 254F;
            grupoItensConsumidosQuarto.Level = 1;
            grupoItensConsumidosQuarto.Name = "grupoItensConsumidosQuarto";
            // 
            // Detail5
            // 
            Detail5.Controls.AddRange(new XRControl[] { xrLabel52, xrLabel53, xrLabel54, xrLabel55 });
            Detail5.Dpi = 254F;
            Detail5.HeightF = 55.87498F;
            Detail5.Name = "Detail5";
            // 
            // GroupHeader4
            // 
            GroupHeader4.Controls.AddRange(new XRControl[] { xrLabel27, xrLabel45, xrLabel51, xrLabel50, xrLabel33 });
            GroupHeader4.Dpi = 254F;
            GroupHeader4.HeightF = 97.02074F;
            GroupHeader4.Name = "GroupHeader4";
            // 
            // bindingSource1
            // 
            bindingSource1.DataSource = typeof(HospedagemRelatorio);
            // 
            // dadosEmitente
            // 
            dadosEmitente.Borders = BorderSide.None;
            dadosEmitente.CanGrow = false;
            dadosEmitente.Dpi = 254F;
            dadosEmitente.Font = new Font("Segoe UI Semibold", 10F);
            dadosEmitente.LocationFloat = new DevExpress.Utils.PointFloat(3.007568F, 2F);
            dadosEmitente.Name = "dadosEmitente";
            dadosEmitente.Padding = new PaddingInfo(20, 20, 20, 20, 254F);
            dadosEmitente.SerializableRtfString = resources.GetString("dadosEmitente.SerializableRtfString");
            dadosEmitente.SizeF = new SizeF(929.9999F, 260F);
            dadosEmitente.StylePriority.UseBorders = false;
            dadosEmitente.StylePriority.UseFont = false;
            dadosEmitente.StylePriority.UsePadding = false;
            // 
            // logotipoEmitente
            // 
            logotipoEmitente.Borders = BorderSide.None;
            logotipoEmitente.Dpi = 254F;
            logotipoEmitente.LocationFloat = new DevExpress.Utils.PointFloat(3.007568F, 2F);
            logotipoEmitente.Name = "logotipoEmitente";
            logotipoEmitente.SizeF = new SizeF(930F, 260F);
            logotipoEmitente.Sizing = ImageSizeMode.StretchImage;
            logotipoEmitente.StylePriority.UseBorders = false;
            // 
            // DemonstrativoConsumo
            // 
            Bands.AddRange(new Band[] {
                Detail, TopMargin, BottomMargin, grupoItens, GroupFooter1, grupoServicos, PageFooter, grupoItensConsumidosQuarto});
            CalculatedFields.AddRange(new CalculatedField[] {
                toDescricao, termino, entrega, totalPagar, calculatedField1, calculatedField2});
            CrossBandControls.AddRange(new XRCrossBandControl[] { xrCrossBandLine3, xrCrossBandLine2, xrCrossBandLine1 });
            DataSource = bindingSource1;
            Dpi = 254F;
            Margins = new System.Drawing.Printing.Margins(47, 50, 46, 63);
            PageHeight = 2970;
            PageWidth = 2100;
            PaperKind = System.Drawing.Printing.PaperKind.Custom;
            ReportUnit = ReportUnit.TenthsOfAMillimeter;
            RollPaper = true;
            Version = "15.2";
            ((ISupportInitialize)xrRichText1).EndInit();
            ((ISupportInitialize)bindingSource1).EndInit();
            ((ISupportInitialize)dadosEmitente).EndInit();
            ((ISupportInitialize)this).EndInit();
        }
    }
}
