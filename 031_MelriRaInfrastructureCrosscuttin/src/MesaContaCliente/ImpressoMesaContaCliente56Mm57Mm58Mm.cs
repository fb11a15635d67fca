/*
 * Builds the customer bill-check printout for a narrow roll printer: a 570 by 1120 page in tenths
 * of a millimetre, at 254 dpi. The constructor keeps the logo bytes, left margin and roll flag;
 * InitializeComponent lays out the bands; and Processar fills in the header, shows or hides
 * sections from the bill's totals, binds the bill and renders the document. Items are listed from
 * the bill's Itens collection, with each item's Adicionais below it. The bill's totals go in
 * sub-bands of the item group footer, ending with the amount to pay.
 */
#region Bibliotecas

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Report.Interfaces;

#endregion

namespace MelriRa.Infrastructure.Crosscutting.Report.MesaContaCliente {
    public class ImpressoMesaContaCliente56Mm57Mm58Mm : XtraReport, IRelatorio {
        /// <summary>
        /// Compressed logo bytes. ExibirLogotipo decompresses them only when they are non-null and
        /// non-empty.
        /// </summary>
        private readonly byte[] _empresaLogadaImagemComprimida;
        /// <summary>
        /// Left margin in report units (tenths of a millimetre). It replaces the designer margin of
        /// 7 in Processar.
        /// </summary>
        private readonly int _margemEsquerdaImpressoraNaoFiscal;
        private readonly bool _rollPaper;

        private IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private System.Windows.Forms.BindingSource bindingSource1;
        private ReportHeaderBand ReportHeader;
        private XRLabel lblCnpjViaEstabelecimento;
        private XRLabel lblNomeViaEstabelecimento;
        private XRLabel lblConferenciaDa;
        private XRLabel xrLabel5;
        private DetailReportBand DetailReport;
        private DetailBand Detail1;
        private GroupHeaderBand GroupHeader1;
        private XRLabel xrLabel11;
        private XRLabel xrLabel10;
        private XRLabel xrLabel9;
        private XRLabel xrLabel8;
        private XRLabel xrLabel7;
        private XRLabel xrLabel16;
        private XRLabel xrLabel15;
        private XRLabel xrLabel14;
        private XRLabel xrLabel12;
        private XRLabel xrLabel26;
        private GroupFooterBand GroupFooter1;
        private XRLabel xrLabel19;
        private XRLabel xrLabel20;
        private XRLabel xrLabel18;
        private XRLabel xrLabel17;
        private XRLabel xrLabel4;
        private XRLabel xrLabel2;
        private XRLabel lblHora;
        private XRLabel lblData;
        private XRRichText lblNome;
        private XRRichText lblCpf;
        private XRRichText lblCelular;
        private XRRichText lblNumeroMesa;
        private XRLabel consumidor;
        private SubBand SubBand1;
        private SubBand comissao;
        private SubBand adicionais;
        private XRLabel xrLabel3;
        private XRLabel xrLabel6;
        private SubBand desconto;
        private DetailReportBand DetailReport1;
        private DetailBand Detail2;
        private XRLabel xrLabel13;
        private DetailReportBand DetailReport2;
        private DetailBand Detail3;
        private XRLine xrLine2;
        private XRRichText lblGarconsEnvolvidos;
        private SubBand sbConsumidor;
        private XRLine xrLine1;
        private SubBand sbAtendentes;
        private XRLabel xrLabel22;
        private XRLine xrLine3;
        private SubBand SubBand2;
        private XRLabel xrLabel23;
        private CalculatedField canceladoToText;
        private XRLabel xrLabel24;
        private ReportFooterBand ReportFooter;
        private SubBand creditos;
        private XRLabel xrLabel28;
        private XRLabel xrLabel27;
        private XRLabel xrLabel30;
        private XRLabel xrLabel29;
        private GroupFooterBand GroupFooter2;
        private XRLabel rodape;
        private XRLabel lblMensagemRodape;
        private FormattingRule Cancelado;
        private SubBand taxaEntrega;
        private XRLabel xrLabel21;
        private XRLabel xrLabel25;
        private XRPictureBox logotipoEmitente;
        private XRLabel xrLabel1;
        private XRLabel xrLabel31;
        private SubBand couvertArtistico;
        private XRLabel xrLabel32;
        private XRLabel xrLabel33;
        private XRLabel xrLabel35;
        private XRLabel xrLabel34;
        private SubBand SubBand3;

        /// <summary>
        /// Only stores the settings and builds the layout; nothing is read from them until
        /// Processar runs.
        /// </summary>
        public ImpressoMesaContaCliente56Mm57Mm58Mm(byte[] empresaLogadaImagemComprimida,
                                                    int margemEsquerdaImpressoraNaoFiscal,
                                                    bool rollPaper) {
            _empresaLogadaImagemComprimida = empresaLogadaImagemComprimida;
            _margemEsquerdaImpressoraNaoFiscal = margemEsquerdaImpressoraNaoFiscal;
            _rollPaper = rollPaper;
            InitializeComponent();
        }

        public int Id { get; set; }
        public string Descricao { get; set; }
        /// <summary>
        /// Must be set before Processar: it reads ListaDeParametros for the header text and Objeto
        /// for the bill data.
        /// </summary>
        public IParametros Parametros { get; set; }
        public bool ExibirNoModuloRelatorios { get { return false; } }

        /// <summary>
        /// Returns null when Objeto is not a bill. Otherwise it returns this report, which is
        /// rendered only if every step up to CreateDocument succeeds.
        /// </summary>
        public XtraReport Processar() {
            try {
                ExibirLogotipo();

                lblMensagemRodape.Text = "Emitido por Fornecedor Exemplo®  www.fornecedor.example";
                lblData.Text = HelperDate.FormatarData(DateTime.Now, FormatoData.DiaMesAno);
                lblHora.Text = HelperTime.FormatarHora(DateTime.Now, FormatoHora.HorasMinutos);
                // Takes the first parameter titled "TipoRestaurante". If none exists, reading
                // Valor throws, and the catch below handles it before any data is bound.
                lblConferenciaDa.Text = string.Format("Conferência de {0}",
                                                      Parametros.ListaDeParametros.FirstOrDefault(x => x.Titulo == "TipoRestaurante").Valor);
                var imp = Parametros.Objeto as IImpressoMesaContaCliente;
                if (imp == null) return null;

                // The number line is hidden when NumeroMesa is 0 or less, but its text is still
                // set. For example, "mesa" and 12 give "NÚMERO MESA: 12".
                lblNumeroMesa.Visible = imp.NumeroMesa > 0;
                lblNumeroMesa.Text = string.Format("NÚMERO {0}: {1}", imp.MesaQuarto.ToUpper(), imp.NumeroMesa);

                // The consumer block appears when at least one of name, CPF or mobile is
                // non-empty.
                sbConsumidor.Visible = !string.IsNullOrEmpty(imp.PessoaNome) ||
                                       !string.IsNullOrEmpty(imp.PessoaCpf) ||
                                       !string.IsNullOrEmpty(imp.PessoaCelular);

                lblNome.Text = imp.PessoaNome;
                lblCpf.Text = imp.PessoaCpf;
                lblCelular.Text = imp.PessoaCelular;

                sbAtendentes.Visible = !string.IsNullOrEmpty(imp.GarconsEnvolvidos);
                // Each footer line for an optional charge, credit or discount prints only for a
                // strictly positive amount. Zero and negative values hide it, while the
                // consumption and amount-to-pay lines always print.
                creditos.Visible = imp.TotalCreditosAdicionados > 0;
                comissao.Visible = imp.TotalComissao > 0;
                adicionais.Visible = imp.TotalAdicionais > 0;
                taxaEntrega.Visible = imp.TaxaEntrega > 0;
                desconto.Visible = imp.Desconto > 0;
                couvertArtistico.Visible = imp.CouvertArtistico > 0;
                rodape.Visible = !HelperString.IsNullOrEmpty(imp.MensagemRodapeConferenciaMesaConta);

                // The single bill is wrapped in a one-item list, so report-level bindings such as
                // Total and MensagemRodapeConferenciaMesaConta resolve against it.
                DataSource = new List<IImpressoMesaContaCliente> { imp };

                ShowPrintMarginsWarning = false;
                ShowPrintStatusDialog = false;

                // These override the designer values, so they must come after InitializeComponent,
                // which the constructor guarantees.
                Margins.Left = _margemEsquerdaImpressoraNaoFiscal;
                RollPaper = _rollPaper;

                // Renders the pages with the visibility, text and data set above; later changes
                // would not appear without another call.
                CreateDocument();
            } catch (Exception exception) {
                // The error message is shown in a dialog instead of being rethrown, and the method
                // still returns the report.
                DialogoFactory.MostrarDialogoConfirma(exception.Message, false, System.Windows.HorizontalAlignment.Center);
            }

            return this;
        }

        /// <summary>
        /// The logo stays hidden unless the bytes decompress to an image. When it shows, it takes
        /// the place of the emitter name and CNPJ labels, which occupy the same top area of the
        /// header.
        /// </summary>
        private void ExibirLogotipo() {
            logotipoEmitente.Visible = false;

            if (HelperObject.IsNull(_empresaLogadaImagemComprimida) || _empresaLogadaImagemComprimida.Length == 0)
                return;
            // Decompression runs before conversion, because the stored bytes are compressed.
            logotipoEmitente.Image = HelperImage.ToImage(HelperImage.Decompress(_empresaLogadaImagemComprimida));

            if (logotipoEmitente.Image == null)
                return;

            logotipoEmitente.Visible = true;
            lblCnpjViaEstabelecimento.Visible = false;
            lblNomeViaEstabelecimento.Visible = false;
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Item rows use the Cancelado rule to strike through cancelled items, and
        /// the calculated field canceladoToText prints "*** Cancelado ***" under them. Every
        /// BeginInit has a matching EndInit at the end.
        /// </summary>
        private void InitializeComponent() {
            components = new Container();
            var resources = new ComponentResourceManager(typeof(ImpressoMesaContaCliente56Mm57Mm58Mm));
            Detail = new DetailBand();
            TopMargin = new TopMarginBand();
            BottomMargin = new BottomMarginBand();
            ReportHeader = new ReportHeaderBand();
            logotipoEmitente = new XRPictureBox();
            lblHora = new XRLabel();
            lblConferenciaDa = new XRLabel();
            xrLabel5 = new XRLabel();
            lblData = new XRLabel();
            lblCnpjViaEstabelecimento = new XRLabel();
            lblNomeViaEstabelecimento = new XRLabel();
            lblNumeroMesa = new XRRichText();
            SubBand2 = new SubBand();
            xrLabel23 = new XRLabel();
            sbConsumidor = new SubBand();
            xrLine1 = new XRLine();
            consumidor = new XRLabel();
            lblNome = new XRRichText();
            lblCelular = new XRRichText();
            lblCpf = new XRRichText();
            sbAtendentes = new SubBand();
            xrLabel22 = new XRLabel();
            xrLine3 = new XRLine();
            lblGarconsEnvolvidos = new XRRichText();
            DetailReport = new DetailReportBand();
            Detail1 = new DetailBand();
            xrLabel1 = new XRLabel();
            Cancelado = new FormattingRule();
            xrLabel30 = new XRLabel();
            xrLabel16 = new XRLabel();
            xrLabel15 = new XRLabel();
            xrLabel14 = new XRLabel();
            xrLabel12 = new XRLabel();
            xrLabel26 = new XRLabel();
            xrLabel24 = new XRLabel();
            GroupHeader1 = new GroupHeaderBand();
            xrLabel31 = new XRLabel();
            xrLabel29 = new XRLabel();
            xrLabel11 = new XRLabel();
            xrLabel10 = new XRLabel();
            xrLabel9 = new XRLabel();
            xrLabel8 = new XRLabel();
            xrLabel7 = new XRLabel();
            GroupFooter1 = new GroupFooterBand();
            SubBand1 = new SubBand();
            xrLabel20 = new XRLabel();
            xrLabel19 = new XRLabel();
            comissao = new SubBand();
            xrLabel18 = new XRLabel();
            xrLabel17 = new XRLabel();
            adicionais = new SubBand();
            xrLabel3 = new XRLabel();
            xrLabel6 = new XRLabel();
            creditos = new SubBand();
            xrLabel28 = new XRLabel();
            xrLabel27 = new XRLabel();
            taxaEntrega = new SubBand();
            xrLabel21 = new XRLabel();
            xrLabel25 = new XRLabel();
            couvertArtistico = new SubBand();
            xrLabel32 = new XRLabel();
            xrLabel33 = new XRLabel();
            desconto = new SubBand();
            xrLabel2 = new XRLabel();
            xrLabel4 = new XRLabel();
            DetailReport1 = new DetailReportBand();
            Detail2 = new DetailBand();
            xrLabel13 = new XRLabel();
            DetailReport2 = new DetailReportBand();
            Detail3 = new DetailBand();
            xrLine2 = new XRLine();
            canceladoToText = new CalculatedField();
            ReportFooter = new ReportFooterBand();
            lblMensagemRodape = new XRLabel();
            GroupFooter2 = new GroupFooterBand();
            rodape = new XRLabel();
            SubBand3 = new SubBand();
            xrLabel34 = new XRLabel();
            xrLabel35 = new XRLabel();
            bindingSource1 = new System.Windows.Forms.BindingSource(components);
            ((ISupportInitialize)lblNumeroMesa).BeginInit();
            ((ISupportInitialize)lblNome).BeginInit();
            ((ISupportInitialize)lblCelular).BeginInit();
            ((ISupportInitialize)lblCpf).BeginInit();
            ((ISupportInitialize)lblGarconsEnvolvidos).BeginInit();
            ((ISupportInitialize)bindingSource1).BeginInit();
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
            BottomMargin.HeightF = 5F;
            BottomMargin.Name = "BottomMargin";
            BottomMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            BottomMargin.TextAlignment = TextAlignment.TopLeft;
            // 
            // ReportHeader
            // 
            ReportHeader.Controls.AddRange(new XRControl[] {
                logotipoEmitente,
                lblHora,
                lblConferenciaDa,
                xrLabel5,
                lblData,
                lblCnpjViaEstabelecimento,
                lblNomeViaEstabelecimento,
                lblNumeroMesa});
            ReportHeader.Dpi = 254F;
            ReportHeader.HeightF = 285.4107F;
            ReportHeader.Name = "ReportHeader";
            ReportHeader.SubBands.AddRange(new SubBand[] {
                SubBand2,
                sbConsumidor,
                sbAtendentes});
            // 
            // logotipoEmitente
            // 
            logotipoEmitente.Dpi = 254F;
            logotipoEmitente.LocationFloat = new DevExpress.Utils.PointFloat(75F, 0F);
            logotipoEmitente.Name = "logotipoEmitente";
            logotipoEmitente.SizeF = new SizeF(409.5096F, 160.2257F);
            logotipoEmitente.Sizing = ImageSizeMode.StretchImage;
            // 
            // lblHora
            // 
            lblHora.BorderDashStyle = BorderDashStyle.Dash;
            lblHora.Borders = BorderSide.Top;
            lblHora.Dpi = 254F;
            lblHora.Font = new Font("Segoe UI", 9.75F);
            lblHora.LocationFloat = new DevExpress.Utils.PointFloat(250F, 160.4107F);
            lblHora.Name = "lblHora";
            lblHora.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            lblHora.SizeF = new SizeF(284.0001F, 40F);
            lblHora.StylePriority.UseBorderDashStyle = false;
            lblHora.StylePriority.UseBorders = false;
            lblHora.StylePriority.UseFont = false;
            lblHora.StylePriority.UseTextAlignment = false;
            lblHora.Text = "28/02/2014";
            lblHora.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // lblConferenciaDa
            // 
            lblConferenciaDa.BorderDashStyle = BorderDashStyle.Dash;
            lblConferenciaDa.Borders = BorderSide.Top;
            lblConferenciaDa.Dpi = 254F;
            lblConferenciaDa.LocationFloat = new DevExpress.Utils.PointFloat(0F, 200.4107F);
            lblConferenciaDa.Name = "lblConferenciaDa";
            lblConferenciaDa.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            lblConferenciaDa.SizeF = new SizeF(534.0001F, 40.00001F);
            lblConferenciaDa.StylePriority.UseBorderDashStyle = false;
            lblConferenciaDa.StylePriority.UseBorders = false;
            lblConferenciaDa.StylePriority.UseTextAlignment = false;
            lblConferenciaDa.Text = "Conferência da conta cliente";
            lblConferenciaDa.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabel5
            // 
            xrLabel5.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel5.Borders = BorderSide.Bottom;
            xrLabel5.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "MesaContaCliente", "{0:000}")});
            xrLabel5.Dpi = 254F;
            xrLabel5.Font = new Font("Segoe UI", 9.75F, FontStyle.Bold);
            xrLabel5.LocationFloat = new DevExpress.Utils.PointFloat(0.00121935F, 240.4107F);
            xrLabel5.Name = "xrLabel5";
            xrLabel5.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel5.SizeF = new SizeF(533.9988F, 40F);
            xrLabel5.StylePriority.UseBorderDashStyle = false;
            xrLabel5.StylePriority.UseBorders = false;
            xrLabel5.StylePriority.UseFont = false;
            xrLabel5.StylePriority.UseTextAlignment = false;
            xrLabel5.Text = "xrLabel5";
            xrLabel5.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // lblData
            // 
            lblData.BorderDashStyle = BorderDashStyle.Dash;
            lblData.Borders = BorderSide.Top;
            lblData.Dpi = 254F;
            lblData.Font = new Font("Segoe UI", 9.75F);
            lblData.LocationFloat = new DevExpress.Utils.PointFloat(0.0003081037F, 160.4107F);
            lblData.Name = "lblData";
            lblData.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            lblData.SizeF = new SizeF(250F, 40F);
            lblData.StylePriority.UseBorderDashStyle = false;
            lblData.StylePriority.UseBorders = false;
            lblData.StylePriority.UseFont = false;
            lblData.StylePriority.UseTextAlignment = false;
            lblData.Text = "28/02/2014";
            lblData.TextAlignment = TextAlignment.MiddleRight;
            // 
            // lblCnpjViaEstabelecimento
            // 
            lblCnpjViaEstabelecimento.BorderDashStyle = BorderDashStyle.Dash;
            lblCnpjViaEstabelecimento.Borders = BorderSide.None;
            lblCnpjViaEstabelecimento.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "Cnpj")});
            lblCnpjViaEstabelecimento.Dpi = 254F;
            lblCnpjViaEstabelecimento.LocationFloat = new DevExpress.Utils.PointFloat(0F, 80.22569F);
            lblCnpjViaEstabelecimento.Name = "lblCnpjViaEstabelecimento";
            lblCnpjViaEstabelecimento.Padding = new PaddingInfo(5, 16, 0, 0, 254F);
            lblCnpjViaEstabelecimento.SizeF = new SizeF(534.0001F, 40F);
            lblCnpjViaEstabelecimento.StylePriority.UseBorderDashStyle = false;
            lblCnpjViaEstabelecimento.StylePriority.UseBorders = false;
            lblCnpjViaEstabelecimento.StylePriority.UsePadding = false;
            lblCnpjViaEstabelecimento.StylePriority.UseTextAlignment = false;
            lblCnpjViaEstabelecimento.Text = "lblCnpjViaEstabelecimento";
            lblCnpjViaEstabelecimento.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // lblNomeViaEstabelecimento
            // 
            lblNomeViaEstabelecimento.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "Emitente")});
            lblNomeViaEstabelecimento.Dpi = 254F;
            lblNomeViaEstabelecimento.LocationFloat = new DevExpress.Utils.PointFloat(0F, 40.22571F);
            lblNomeViaEstabelecimento.Name = "lblNomeViaEstabelecimento";
            lblNomeViaEstabelecimento.Padding = new PaddingInfo(5, 16, 0, 0, 254F);
            lblNomeViaEstabelecimento.SizeF = new SizeF(534.0001F, 40F);
            lblNomeViaEstabelecimento.StylePriority.UsePadding = false;
            lblNomeViaEstabelecimento.StylePriority.UseTextAlignment = false;
            lblNomeViaEstabelecimento.Text = "lblNomeViaEstabelecimento";
            lblNomeViaEstabelecimento.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // lblNumeroMesa
            // 
            lblNumeroMesa.BorderDashStyle = BorderDashStyle.Dash;
            lblNumeroMesa.Borders = BorderSide.Bottom;
            lblNumeroMesa.Dpi = 254F;
            lblNumeroMesa.Font = new Font("Arial", 8F);
            lblNumeroMesa.LocationFloat = new DevExpress.Utils.PointFloat(0F, 280.4107F);
            lblNumeroMesa.Name = "lblNumeroMesa";
            lblNumeroMesa.Padding = new PaddingInfo(16, 16, 0, 0, 254F);
            lblNumeroMesa.SerializableRtfString = resources.GetString("lblNumeroMesa.SerializableRtfString");
            lblNumeroMesa.SizeF = new SizeF(533.9998F, 5F);
            lblNumeroMesa.StylePriority.UseBorderDashStyle = false;
            lblNumeroMesa.StylePriority.UseBorders = false;
            lblNumeroMesa.StylePriority.UseFont = false;
            lblNumeroMesa.StylePriority.UsePadding = false;
            // 
            // SubBand2
            // 
            SubBand2.Controls.AddRange(new XRControl[] {
                xrLabel23});
            SubBand2.Dpi = 254F;
            SubBand2.HeightF = 38.44363F;
            SubBand2.Name = "SubBand2";
            // 
            // xrLabel23
            // 
            xrLabel23.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel23.Borders = BorderSide.Bottom;
            xrLabel23.Dpi = 254F;
            xrLabel23.Font = new Font("Segoe UI", 7F);
            xrLabel23.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrLabel23.Multiline = true;
            xrLabel23.Name = "xrLabel23";
            xrLabel23.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel23.SizeF = new SizeF(534.0001F, 38.44363F);
            xrLabel23.StylePriority.UseBorderDashStyle = false;
            xrLabel23.StylePriority.UseBorders = false;
            xrLabel23.StylePriority.UseFont = false;
            xrLabel23.StylePriority.UseTextAlignment = false;
            xrLabel23.Text = "AGUARDE A EMISSÃO DO CUPOM FISCAL";
            xrLabel23.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // sbConsumidor
            // 
            sbConsumidor.Controls.AddRange(new XRControl[] {
                xrLine1,
                consumidor,
                lblNome,
                lblCelular,
                lblCpf});
            sbConsumidor.Dpi = 254F;
            sbConsumidor.HeightF = 49.99998F;
            sbConsumidor.Name = "sbConsumidor";
            // 
            // xrLine1
            // 
            xrLine1.Dpi = 254F;
            xrLine1.LineStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            xrLine1.LineWidth = 3;
            xrLine1.LocationFloat = new DevExpress.Utils.PointFloat(0.0002944272F, 44.99998F);
            xrLine1.Name = "xrLine1";
            xrLine1.SizeF = new SizeF(533.9995F, 5F);
            // 
            // consumidor
            // 
            consumidor.BorderDashStyle = BorderDashStyle.Dash;
            consumidor.Borders = BorderSide.None;
            consumidor.Dpi = 254F;
            consumidor.Font = new Font("Arial", 6.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            consumidor.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            consumidor.Name = "consumidor";
            consumidor.Padding = new PaddingInfo(10, 5, 0, 0, 254F);
            consumidor.SizeF = new SizeF(534.0001F, 30F);
            consumidor.StylePriority.UseBorderDashStyle = false;
            consumidor.StylePriority.UseBorders = false;
            consumidor.StylePriority.UseFont = false;
            consumidor.StylePriority.UsePadding = false;
            consumidor.StylePriority.UseTextAlignment = false;
            consumidor.Text = "CONSUMIDOR";
            consumidor.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // lblNome
            // 
            lblNome.Dpi = 254F;
            lblNome.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblNome.LocationFloat = new DevExpress.Utils.PointFloat(0F, 29.99998F);
            lblNome.Name = "lblNome";
            lblNome.Padding = new PaddingInfo(16, 16, 0, 0, 254F);
            lblNome.SerializableRtfString = resources.GetString("lblNome.SerializableRtfString");
            lblNome.SizeF = new SizeF(534F, 5.000004F);
            lblNome.StylePriority.UseFont = false;
            lblNome.StylePriority.UsePadding = false;
            // 
            // lblCelular
            // 
            lblCelular.Dpi = 254F;
            lblCelular.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblCelular.LocationFloat = new DevExpress.Utils.PointFloat(0F, 35F);
            lblCelular.Name = "lblCelular";
            lblCelular.Padding = new PaddingInfo(16, 16, 0, 0, 254F);
            lblCelular.SerializableRtfString = resources.GetString("lblCelular.SerializableRtfString");
            lblCelular.SizeF = new SizeF(533.9999F, 5.000004F);
            lblCelular.StylePriority.UseFont = false;
            lblCelular.StylePriority.UsePadding = false;
            // 
            // lblCpf
            // 
            lblCpf.Dpi = 254F;
            lblCpf.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblCpf.LocationFloat = new DevExpress.Utils.PointFloat(0F, 39.99999F);
            lblCpf.Name = "lblCpf";
            lblCpf.Padding = new PaddingInfo(16, 16, 0, 0, 254F);
            lblCpf.SerializableRtfString = resources.GetString("lblCpf.SerializableRtfString");
            lblCpf.SizeF = new SizeF(533.9998F, 5F);
            lblCpf.StylePriority.UseFont = false;
            lblCpf.StylePriority.UsePadding = false;
            // 
            // sbAtendentes
            // 
            sbAtendentes.Controls.AddRange(new XRControl[] {
                xrLabel22,
                xrLine3,
                lblGarconsEnvolvidos});
            sbAtendentes.Dpi = 254F;
            sbAtendentes.HeightF = 40F;
            sbAtendentes.Name = "sbAtendentes";
            // 
            // xrLabel22
            // 
            xrLabel22.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel22.Borders = BorderSide.None;
            xrLabel22.Dpi = 254F;
            xrLabel22.Font = new Font("Arial", 6.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            xrLabel22.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrLabel22.Name = "xrLabel22";
            xrLabel22.Padding = new PaddingInfo(10, 5, 0, 0, 254F);
            xrLabel22.SizeF = new SizeF(533.9998F, 30F);
            xrLabel22.StylePriority.UseBorderDashStyle = false;
            xrLabel22.StylePriority.UseBorders = false;
            xrLabel22.StylePriority.UseFont = false;
            xrLabel22.StylePriority.UsePadding = false;
            xrLabel22.StylePriority.UseTextAlignment = false;
            xrLabel22.Text = "ATENDENTES";
            xrLabel22.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLine3
            // 
            xrLine3.Dpi = 254F;
            xrLine3.LineStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            xrLine3.LineWidth = 3;
            xrLine3.LocationFloat = new DevExpress.Utils.PointFloat(0F, 35F);
            xrLine3.Name = "xrLine3";
            xrLine3.SizeF = new SizeF(533.9998F, 5F);
            // 
            // lblGarconsEnvolvidos
            // 
            lblGarconsEnvolvidos.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Rtf", null, "GarconsEnvolvidos")});
            lblGarconsEnvolvidos.Dpi = 254F;
            lblGarconsEnvolvidos.Font = new Font("Segoe UI", 9F);
            lblGarconsEnvolvidos.LocationFloat = new DevExpress.Utils.PointFloat(0F, 29.99998F);
            lblGarconsEnvolvidos.Name = "lblGarconsEnvolvidos";
            lblGarconsEnvolvidos.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            lblGarconsEnvolvidos.SerializableRtfString = resources.GetString("lblGarconsEnvolvidos.SerializableRtfString");
            lblGarconsEnvolvidos.SizeF = new SizeF(533.9998F, 5.000004F);
            lblGarconsEnvolvidos.StylePriority.UseFont = false;
            lblGarconsEnvolvidos.StylePriority.UsePadding = false;
            // 
            // DetailReport
            // 
            DetailReport.Bands.AddRange(new Band[] {
                Detail1,
                GroupHeader1,
                GroupFooter1,
                DetailReport1,
                DetailReport2});
            DetailReport.DataMember = "Itens";
            DetailReport.DataSource = bindingSource1;
            DetailReport.Dpi = 254F;
            DetailReport.Level = 0;
            DetailReport.Name = "DetailReport";
            // 
            // Detail1
            // 
            Detail1.Controls.AddRange(new XRControl[] {
                xrLabel1,
                xrLabel30,
                xrLabel16,
                xrLabel15,
                xrLabel14,
                xrLabel12,
                xrLabel26,
                xrLabel24});
            Detail1.Dpi = 254F;
            Detail1.HeightF = 75.00001F;
            Detail1.Name = "Detail1";
            // 
            // xrLabel1
            // 
            xrLabel1.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "Itens.DataHoraInclusao", "{0:HH:mm}")});
            xrLabel1.Dpi = 254F;
            xrLabel1.Font = new Font("Segoe UI", 8.25F);
            xrLabel1.FormattingRules.Add(Cancelado);
            xrLabel1.LocationFloat = new DevExpress.Utils.PointFloat(0.001220342F, 35.00001F);
            xrLabel1.Name = "xrLabel1";
            xrLabel1.Padding = new PaddingInfo(13, 5, 0, 0, 254F);
            xrLabel1.SizeF = new SizeF(92.10873F, 34.99999F);
            xrLabel1.StylePriority.UseFont = false;
            xrLabel1.StylePriority.UsePadding = false;
            xrLabel1.StylePriority.UseTextAlignment = false;
            xrLabel1.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // Cancelado
            // 
            Cancelado.Condition = "[Cancelado] ==  True";
            Cancelado.DataMember = "Itens";
            Cancelado.Formatting.Font = new Font("Segoe UI", 8.25F, FontStyle.Strikeout, GraphicsUnit.Point, 0);
            Cancelado.Name = "Cancelado";
            // 
            // xrLabel30
            // 
            xrLabel30.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "Itens.DataHoraInclusao", "{0:dd/MM}")});
            xrLabel30.Dpi = 254F;
            xrLabel30.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrLabel30.FormattingRules.Add(Cancelado);
            xrLabel30.LocationFloat = new DevExpress.Utils.PointFloat(0.001222381F, 0F);
            xrLabel30.Name = "xrLabel30";
            xrLabel30.Padding = new PaddingInfo(12, 5, 0, 0, 254F);
            xrLabel30.SizeF = new SizeF(92.10873F, 35F);
            xrLabel30.StylePriority.UseFont = false;
            xrLabel30.StylePriority.UsePadding = false;
            xrLabel30.StylePriority.UseTextAlignment = false;
            xrLabel30.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel16
            // 
            xrLabel16.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "Itens.Total", "{0:#0.00#}")});
            xrLabel16.Dpi = 254F;
            xrLabel16.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrLabel16.FormattingRules.Add(Cancelado);
            xrLabel16.LocationFloat = new DevExpress.Utils.PointFloat(371.5198F, 34.99999F);
            xrLabel16.Name = "xrLabel16";
            xrLabel16.Padding = new PaddingInfo(5, 16, 0, 0, 254F);
            xrLabel16.SizeF = new SizeF(162.4803F, 35F);
            xrLabel16.StylePriority.UseFont = false;
            xrLabel16.StylePriority.UsePadding = false;
            xrLabel16.StylePriority.UseTextAlignment = false;
            xrLabel16.Text = "xrLabel16";
            xrLabel16.TextAlignment = TextAlignment.MiddleRight;
            // 
            // xrLabel15
            // 
            xrLabel15.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "Itens.Unitario", "{0:#0.00#}")});
            xrLabel15.Dpi = 254F;
            xrLabel15.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrLabel15.FormattingRules.Add(Cancelado);
            xrLabel15.LocationFloat = new DevExpress.Utils.PointFloat(236.8896F, 34.99999F);
            xrLabel15.Name = "xrLabel15";
            xrLabel15.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel15.SizeF = new SizeF(134.6302F, 35F);
            xrLabel15.StylePriority.UseFont = false;
            xrLabel15.StylePriority.UseTextAlignment = false;
            xrLabel15.Text = "xrLabel15";
            xrLabel15.TextAlignment = TextAlignment.MiddleRight;
            // 
            // xrLabel14
            // 
            xrLabel14.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "Itens.Quantidade", "{0:#0.00#}")});
            xrLabel14.Dpi = 254F;
            xrLabel14.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrLabel14.FormattingRules.Add(Cancelado);
            xrLabel14.LocationFloat = new DevExpress.Utils.PointFloat(92.10995F, 34.99999F);
            xrLabel14.Name = "xrLabel14";
            xrLabel14.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel14.SizeF = new SizeF(144.7797F, 35F);
            xrLabel14.StylePriority.UseFont = false;
            xrLabel14.StylePriority.UseTextAlignment = false;
            xrLabel14.Text = "xrLabel14";
            xrLabel14.TextAlignment = TextAlignment.MiddleRight;
            // 
            // xrLabel12
            // 
            xrLabel12.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "Itens.Descricao")});
            xrLabel12.Dpi = 254F;
            xrLabel12.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrLabel12.FormattingRules.Add(Cancelado);
            xrLabel12.LocationFloat = new DevExpress.Utils.PointFloat(204.5086F, 0F);
            xrLabel12.Name = "xrLabel12";
            xrLabel12.Padding = new PaddingInfo(5, 16, 0, 0, 254F);
            xrLabel12.SizeF = new SizeF(329.4913F, 35F);
            xrLabel12.StylePriority.UseFont = false;
            xrLabel12.StylePriority.UsePadding = false;
            xrLabel12.StylePriority.UseTextAlignment = false;
            xrLabel12.Text = "xrLabel12";
            xrLabel12.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel26
            // 
            xrLabel26.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "Itens.Codigo")});
            xrLabel26.Dpi = 254F;
            xrLabel26.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrLabel26.FormattingRules.Add(Cancelado);
            xrLabel26.LocationFloat = new DevExpress.Utils.PointFloat(92.10997F, 0F);
            xrLabel26.Name = "xrLabel26";
            xrLabel26.Padding = new PaddingInfo(12, 5, 0, 0, 254F);
            xrLabel26.SizeF = new SizeF(112.3986F, 35F);
            xrLabel26.StylePriority.UseFont = false;
            xrLabel26.StylePriority.UsePadding = false;
            xrLabel26.StylePriority.UseTextAlignment = false;
            xrLabel26.Text = "xrLabel26";
            xrLabel26.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel24
            // 
            xrLabel24.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "Itens.canceladoToText")});
            xrLabel24.Dpi = 254F;
            xrLabel24.Font = new Font("Segoe UI", 8F, FontStyle.Bold);
            xrLabel24.LocationFloat = new DevExpress.Utils.PointFloat(0.0003087287F, 70F);
            xrLabel24.Name = "xrLabel24";
            xrLabel24.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel24.SizeF = new SizeF(533.9995F, 5F);
            xrLabel24.StylePriority.UseFont = false;
            xrLabel24.StylePriority.UseTextAlignment = false;
            xrLabel24.Text = "xrLabel24";
            xrLabel24.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // GroupHeader1
            // 
            GroupHeader1.Controls.AddRange(new XRControl[] {
                xrLabel31,
                xrLabel29,
                xrLabel11,
                xrLabel10,
                xrLabel9,
                xrLabel8,
                xrLabel7});
            GroupHeader1.Dpi = 254F;
            GroupHeader1.HeightF = 80.00002F;
            GroupHeader1.Name = "GroupHeader1";
            // 
            // xrLabel31
            // 
            xrLabel31.BorderDashStyle = BorderDashStyle.Solid;
            xrLabel31.Borders = BorderSide.Bottom;
            xrLabel31.Dpi = 254F;
            xrLabel31.LocationFloat = new DevExpress.Utils.PointFloat(0.001220342F, 40.00001F);
            xrLabel31.Name = "xrLabel31";
            xrLabel31.Padding = new PaddingInfo(13, 5, 0, 0, 254F);
            xrLabel31.SizeF = new SizeF(92.10874F, 40F);
            xrLabel31.StylePriority.UseBorderDashStyle = false;
            xrLabel31.StylePriority.UseBorders = false;
            xrLabel31.StylePriority.UsePadding = false;
            xrLabel31.StylePriority.UseTextAlignment = false;
            xrLabel31.Text = "Hora";
            xrLabel31.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel29
            // 
            xrLabel29.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel29.Borders = BorderSide.None;
            xrLabel29.Dpi = 254F;
            xrLabel29.LocationFloat = new DevExpress.Utils.PointFloat(0.001222381F, 0F);
            xrLabel29.Name = "xrLabel29";
            xrLabel29.Padding = new PaddingInfo(13, 5, 0, 0, 254F);
            xrLabel29.SizeF = new SizeF(92.10874F, 40F);
            xrLabel29.StylePriority.UseBorderDashStyle = false;
            xrLabel29.StylePriority.UseBorders = false;
            xrLabel29.StylePriority.UsePadding = false;
            xrLabel29.StylePriority.UseTextAlignment = false;
            xrLabel29.Text = "Data";
            xrLabel29.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel11
            // 
            xrLabel11.Borders = BorderSide.Bottom;
            xrLabel11.Dpi = 254F;
            xrLabel11.LocationFloat = new DevExpress.Utils.PointFloat(371.5198F, 39.99998F);
            xrLabel11.Name = "xrLabel11";
            xrLabel11.Padding = new PaddingInfo(5, 16, 0, 0, 254F);
            xrLabel11.SizeF = new SizeF(162.4803F, 40.00001F);
            xrLabel11.StylePriority.UseBorders = false;
            xrLabel11.StylePriority.UsePadding = false;
            xrLabel11.StylePriority.UseTextAlignment = false;
            xrLabel11.Text = "Total";
            xrLabel11.TextAlignment = TextAlignment.MiddleRight;
            // 
            // xrLabel10
            // 
            xrLabel10.Borders = BorderSide.Bottom;
            xrLabel10.Dpi = 254F;
            xrLabel10.LocationFloat = new DevExpress.Utils.PointFloat(236.8896F, 40.00001F);
            xrLabel10.Name = "xrLabel10";
            xrLabel10.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel10.SizeF = new SizeF(134.6302F, 40F);
            xrLabel10.StylePriority.UseBorders = false;
            xrLabel10.StylePriority.UseTextAlignment = false;
            xrLabel10.Text = "Unitário";
            xrLabel10.TextAlignment = TextAlignment.MiddleRight;
            // 
            // xrLabel9
            // 
            xrLabel9.Borders = BorderSide.Bottom;
            xrLabel9.Dpi = 254F;
            xrLabel9.LocationFloat = new DevExpress.Utils.PointFloat(92.10996F, 40.00001F);
            xrLabel9.Name = "xrLabel9";
            xrLabel9.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel9.SizeF = new SizeF(144.7797F, 40F);
            xrLabel9.StylePriority.UseBorders = false;
            xrLabel9.StylePriority.UseTextAlignment = false;
            xrLabel9.Text = "Qtde";
            xrLabel9.TextAlignment = TextAlignment.MiddleRight;
            // 
            // xrLabel8
            // 
            xrLabel8.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel8.Borders = BorderSide.None;
            xrLabel8.CanGrow = false;
            xrLabel8.Dpi = 254F;
            xrLabel8.LocationFloat = new DevExpress.Utils.PointFloat(220.9427F, 0F);
            xrLabel8.Name = "xrLabel8";
            xrLabel8.Padding = new PaddingInfo(5, 16, 0, 0, 254F);
            xrLabel8.SizeF = new SizeF(313.0573F, 40F);
            xrLabel8.StylePriority.UseBorderDashStyle = false;
            xrLabel8.StylePriority.UseBorders = false;
            xrLabel8.StylePriority.UsePadding = false;
            xrLabel8.StylePriority.UseTextAlignment = false;
            xrLabel8.Text = "Descrição";
            xrLabel8.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel7
            // 
            xrLabel7.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel7.Borders = BorderSide.None;
            xrLabel7.Dpi = 254F;
            xrLabel7.LocationFloat = new DevExpress.Utils.PointFloat(92.10996F, 0F);
            xrLabel7.Name = "xrLabel7";
            xrLabel7.Padding = new PaddingInfo(13, 5, 0, 0, 254F);
            xrLabel7.SizeF = new SizeF(128.8327F, 40F);
            xrLabel7.StylePriority.UseBorderDashStyle = false;
            xrLabel7.StylePriority.UseBorders = false;
            xrLabel7.StylePriority.UsePadding = false;
            xrLabel7.StylePriority.UseTextAlignment = false;
            xrLabel7.Text = "Código";
            xrLabel7.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // GroupFooter1
            // 
            GroupFooter1.Dpi = 254F;
            GroupFooter1.HeightF = 0F;
            GroupFooter1.Name = "GroupFooter1";
            GroupFooter1.SubBands.AddRange(new SubBand[] {
                SubBand1,
                comissao,
                adicionais,
                creditos,
                taxaEntrega,
                couvertArtistico,
                desconto,
                SubBand3});
            // 
            // SubBand1
            // 
            SubBand1.Controls.AddRange(new XRControl[] {
                xrLabel20,
                xrLabel19});
            SubBand1.Dpi = 254F;
            SubBand1.HeightF = 40F;
            SubBand1.Name = "SubBand1";
            // 
            // xrLabel20
            // 
            xrLabel20.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel20.Borders = BorderSide.Top;
            xrLabel20.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "TotalProdutos", "{0:n2}")});
            xrLabel20.Dpi = 254F;
            xrLabel20.LocationFloat = new DevExpress.Utils.PointFloat(305.4703F, 0F);
            xrLabel20.Name = "xrLabel20";
            xrLabel20.Padding = new PaddingInfo(5, 16, 0, 0, 254F);
            xrLabel20.SizeF = new SizeF(228.5298F, 40F);
            xrLabel20.StylePriority.UseBorderDashStyle = false;
            xrLabel20.StylePriority.UseBorders = false;
            xrLabel20.StylePriority.UsePadding = false;
            xrLabel20.StylePriority.UseTextAlignment = false;
            xrLabel20.TextAlignment = TextAlignment.MiddleRight;
            // 
            // xrLabel19
            // 
            xrLabel19.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel19.Borders = BorderSide.Top;
            xrLabel19.Dpi = 254F;
            xrLabel19.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrLabel19.Multiline = true;
            xrLabel19.Name = "xrLabel19";
            xrLabel19.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel19.SizeF = new SizeF(305.4703F, 40F);
            xrLabel19.StylePriority.UseBorderDashStyle = false;
            xrLabel19.StylePriority.UseBorders = false;
            xrLabel19.StylePriority.UseTextAlignment = false;
            xrLabel19.Text = "Valor do consumo:";
            xrLabel19.TextAlignment = TextAlignment.MiddleRight;
            // 
            // comissao
            // 
            comissao.Controls.AddRange(new XRControl[] {
                xrLabel18,
                xrLabel17});
            comissao.Dpi = 254F;
            comissao.HeightF = 40F;
            comissao.Name = "comissao";
            // 
            // xrLabel18
            // 
            xrLabel18.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel18.Borders = BorderSide.None;
            xrLabel18.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "TotalComissao", "{0:n2}")});
            xrLabel18.Dpi = 254F;
            xrLabel18.LocationFloat = new DevExpress.Utils.PointFloat(305.4703F, 0F);
            xrLabel18.Name = "xrLabel18";
            xrLabel18.Padding = new PaddingInfo(5, 16, 0, 0, 254F);
            xrLabel18.SizeF = new SizeF(228.5298F, 40F);
            xrLabel18.StylePriority.UseBorderDashStyle = false;
            xrLabel18.StylePriority.UseBorders = false;
            xrLabel18.StylePriority.UsePadding = false;
            xrLabel18.StylePriority.UseTextAlignment = false;
            xrLabel18.Text = "xrLabel18";
            xrLabel18.TextAlignment = TextAlignment.MiddleRight;
            // 
            // xrLabel17
            // 
            xrLabel17.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel17.Borders = BorderSide.None;
            xrLabel17.Dpi = 254F;
            xrLabel17.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrLabel17.Name = "xrLabel17";
            xrLabel17.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel17.SizeF = new SizeF(305.4703F, 40F);
            xrLabel17.StylePriority.UseBorderDashStyle = false;
            xrLabel17.StylePriority.UseBorders = false;
            xrLabel17.StylePriority.UseTextAlignment = false;
            xrLabel17.Text = "Taxa de serviço:";
            xrLabel17.TextAlignment = TextAlignment.MiddleRight;
            // 
            // adicionais
            // 
            adicionais.Controls.AddRange(new XRControl[] {
                xrLabel3,
                xrLabel6});
            adicionais.Dpi = 254F;
            adicionais.HeightF = 40F;
            adicionais.Name = "adicionais";
            // 
            // xrLabel3
            // 
            xrLabel3.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel3.Borders = BorderSide.None;
            xrLabel3.Dpi = 254F;
            xrLabel3.LocationFloat = new DevExpress.Utils.PointFloat(0.001221259F, 0F);
            xrLabel3.Name = "xrLabel3";
            xrLabel3.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel3.SizeF = new SizeF(305.4691F, 40F);
            xrLabel3.StylePriority.UseBorderDashStyle = false;
            xrLabel3.StylePriority.UseBorders = false;
            xrLabel3.StylePriority.UseTextAlignment = false;
            xrLabel3.Text = "Valor adicionais:";
            xrLabel3.TextAlignment = TextAlignment.MiddleRight;
            // 
            // xrLabel6
            // 
            xrLabel6.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel6.Borders = BorderSide.None;
            xrLabel6.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "TotalAdicionais", "{0:n2}")});
            xrLabel6.Dpi = 254F;
            xrLabel6.LocationFloat = new DevExpress.Utils.PointFloat(305.4705F, 0F);
            xrLabel6.Name = "xrLabel6";
            xrLabel6.Padding = new PaddingInfo(5, 16, 0, 0, 254F);
            xrLabel6.SizeF = new SizeF(228.5296F, 40F);
            xrLabel6.StylePriority.UseBorderDashStyle = false;
            xrLabel6.StylePriority.UseBorders = false;
            xrLabel6.StylePriority.UsePadding = false;
            xrLabel6.StylePriority.UseTextAlignment = false;
            xrLabel6.TextAlignment = TextAlignment.MiddleRight;
            // 
            // creditos
            // 
            creditos.Controls.AddRange(new XRControl[] {
                xrLabel28,
                xrLabel27});
            creditos.Dpi = 254F;
            creditos.HeightF = 40F;
            creditos.Name = "creditos";
            // 
            // xrLabel28
            // 
            xrLabel28.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel28.Borders = BorderSide.None;
            xrLabel28.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "TotalCreditosAdicionados", "{0:n2}")});
            xrLabel28.Dpi = 254F;
            xrLabel28.LocationFloat = new DevExpress.Utils.PointFloat(305.4706F, 0F);
            xrLabel28.Name = "xrLabel28";
            xrLabel28.Padding = new PaddingInfo(5, 16, 0, 0, 254F);
            xrLabel28.SizeF = new SizeF(228.5294F, 40F);
            xrLabel28.StylePriority.UseBorderDashStyle = false;
            xrLabel28.StylePriority.UseBorders = false;
            xrLabel28.StylePriority.UsePadding = false;
            xrLabel28.StylePriority.UseTextAlignment = false;
            xrLabel28.TextAlignment = TextAlignment.MiddleRight;
            // 
            // xrLabel27
            // 
            xrLabel27.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel27.Borders = BorderSide.None;
            xrLabel27.Dpi = 254F;
            xrLabel27.LocationFloat = new DevExpress.Utils.PointFloat(0.001211166F, 0F);
            xrLabel27.Name = "xrLabel27";
            xrLabel27.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel27.SizeF = new SizeF(305.4693F, 40F);
            xrLabel27.StylePriority.UseBorderDashStyle = false;
            xrLabel27.StylePriority.UseBorders = false;
            xrLabel27.StylePriority.UseTextAlignment = false;
            xrLabel27.Text = "Créd. adicionados:";
            xrLabel27.TextAlignment = TextAlignment.MiddleRight;
            // 
            // taxaEntrega
            // 
            taxaEntrega.Controls.AddRange(new XRControl[] {
                xrLabel21,
                xrLabel25});
            taxaEntrega.Dpi = 254F;
            taxaEntrega.HeightF = 40F;
            taxaEntrega.Name = "taxaEntrega";
            // 
            // xrLabel21
            // 
            xrLabel21.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel21.Borders = BorderSide.None;
            xrLabel21.Dpi = 254F;
            xrLabel21.LocationFloat = new DevExpress.Utils.PointFloat(0.001221259F, 0F);
            xrLabel21.Name = "xrLabel21";
            xrLabel21.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel21.SizeF = new SizeF(301.468F, 40F);
            xrLabel21.StylePriority.UseBorderDashStyle = false;
            xrLabel21.StylePriority.UseBorders = false;
            xrLabel21.StylePriority.UseTextAlignment = false;
            xrLabel21.Text = "Taxa de entrega:";
            xrLabel21.TextAlignment = TextAlignment.MiddleRight;
            // 
            // xrLabel25
            // 
            xrLabel25.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel25.Borders = BorderSide.None;
            xrLabel25.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "TaxaEntrega", "{0:n2}")});
            xrLabel25.Dpi = 254F;
            xrLabel25.LocationFloat = new DevExpress.Utils.PointFloat(301.4692F, 0F);
            xrLabel25.Name = "xrLabel25";
            xrLabel25.Padding = new PaddingInfo(5, 16, 0, 0, 254F);
            xrLabel25.SizeF = new SizeF(228.5296F, 40F);
            xrLabel25.StylePriority.UseBorderDashStyle = false;
            xrLabel25.StylePriority.UseBorders = false;
            xrLabel25.StylePriority.UsePadding = false;
            xrLabel25.StylePriority.UseTextAlignment = false;
            xrLabel25.TextAlignment = TextAlignment.MiddleRight;
            // 
            // couvertArtistico
            // 
            couvertArtistico.Controls.AddRange(new XRControl[] {
                xrLabel32,
                xrLabel33});
            couvertArtistico.Dpi = 254F;
            couvertArtistico.HeightF = 40F;
            couvertArtistico.Name = "couvertArtistico";
            // 
            // xrLabel32
            // 
            xrLabel32.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel32.Borders = BorderSide.None;
            xrLabel32.Dpi = 254F;
            xrLabel32.LocationFloat = new DevExpress.Utils.PointFloat(0.001221259F, 0F);
            xrLabel32.Name = "xrLabel32";
            xrLabel32.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel32.SizeF = new SizeF(305.4694F, 40F);
            xrLabel32.StylePriority.UseBorderDashStyle = false;
            xrLabel32.StylePriority.UseBorders = false;
            xrLabel32.StylePriority.UseTextAlignment = false;
            xrLabel32.Text = "Couvert artístico:";
            xrLabel32.TextAlignment = TextAlignment.MiddleRight;
            // 
            // xrLabel33
            // 
            xrLabel33.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel33.Borders = BorderSide.None;
            xrLabel33.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "CouvertArtistico", "{0:n2}")});
            xrLabel33.Dpi = 254F;
            xrLabel33.LocationFloat = new DevExpress.Utils.PointFloat(305.4706F, 0F);
            xrLabel33.Name = "xrLabel33";
            xrLabel33.Padding = new PaddingInfo(5, 16, 0, 0, 254F);
            xrLabel33.SizeF = new SizeF(228.5296F, 40F);
            xrLabel33.StylePriority.UseBorderDashStyle = false;
            xrLabel33.StylePriority.UseBorders = false;
            xrLabel33.StylePriority.UsePadding = false;
            xrLabel33.StylePriority.UseTextAlignment = false;
            xrLabel33.TextAlignment = TextAlignment.MiddleRight;
            // 
            // desconto
            // 
            desconto.Controls.AddRange(new XRControl[] {
                xrLabel35,
                xrLabel34});
            desconto.Dpi = 254F;
            desconto.HeightF = 40F;
            desconto.Name = "desconto";
            // 
            // xrLabel2
            // 
            xrLabel2.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel2.Borders = BorderSide.None;
            xrLabel2.Dpi = 254F;
            xrLabel2.Font = new Font("Segoe UI", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            xrLabel2.LocationFloat = new DevExpress.Utils.PointFloat(0.0002018611F, 0F);
            xrLabel2.Name = "xrLabel2";
            xrLabel2.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel2.SizeF = new SizeF(305.4703F, 45.19083F);
            xrLabel2.StylePriority.UseBorderDashStyle = false;
            xrLabel2.StylePriority.UseBorders = false;
            xrLabel2.StylePriority.UseFont = false;
            xrLabel2.StylePriority.UseTextAlignment = false;
            xrLabel2.Text = "VALOR A PAGAR:";
            xrLabel2.TextAlignment = TextAlignment.MiddleRight;
            // 
            // xrLabel4
            // 
            xrLabel4.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel4.Borders = BorderSide.None;
            xrLabel4.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "Total", "{0:n2}")});
            xrLabel4.Dpi = 254F;
            xrLabel4.Font = new Font("Segoe UI", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            xrLabel4.LocationFloat = new DevExpress.Utils.PointFloat(305.4708F, 0F);
            xrLabel4.Name = "xrLabel4";
            xrLabel4.Padding = new PaddingInfo(5, 16, 0, 0, 254F);
            xrLabel4.SizeF = new SizeF(228.5294F, 45.19083F);
            xrLabel4.StylePriority.UseBorderDashStyle = false;
            xrLabel4.StylePriority.UseBorders = false;
            xrLabel4.StylePriority.UseFont = false;
            xrLabel4.StylePriority.UsePadding = false;
            xrLabel4.StylePriority.UseTextAlignment = false;
            xrLabel4.TextAlignment = TextAlignment.MiddleRight;
            // 
            // DetailReport1
            // 
            DetailReport1.Bands.AddRange(new Band[] {
                Detail2});
            DetailReport1.DataMember = "Itens.Adicionais";
            DetailReport1.DataSource = bindingSource1;
            DetailReport1.Dpi = 254F;
            DetailReport1.Level = 0;
            DetailReport1.Name = "DetailReport1";
            // 
            // Detail2
            // 
            Detail2.Controls.AddRange(new XRControl[] {
                xrLabel13});
            Detail2.Dpi = 254F;
            Detail2.HeightF = 5F;
            Detail2.Name = "Detail2";
            // 
            // xrLabel13
            // 
            xrLabel13.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "Itens.Adicionais.ToText")});
            xrLabel13.Dpi = 254F;
            xrLabel13.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrLabel13.LocationFloat = new DevExpress.Utils.PointFloat(40.10524F, 0F);
            xrLabel13.Name = "xrLabel13";
            xrLabel13.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel13.SizeF = new SizeF(493.8948F, 5F);
            xrLabel13.StylePriority.UseFont = false;
            xrLabel13.StylePriority.UseTextAlignment = false;
            xrLabel13.TextAlignment = TextAlignment.MiddleRight;
            // 
            // DetailReport2
            // 
            DetailReport2.Bands.AddRange(new Band[] {
                Detail3});
            DetailReport2.Dpi = 254F;
            DetailReport2.Level = 1;
            DetailReport2.Name = "DetailReport2";
            // 
            // Detail3
            // 
            Detail3.Controls.AddRange(new XRControl[] {
                xrLine2});
            Detail3.Dpi = 254F;
            Detail3.HeightF = 5F;
            Detail3.Name = "Detail3";
            // 
            // xrLine2
            // 
            xrLine2.BorderDashStyle = BorderDashStyle.Dot;
            xrLine2.Borders = BorderSide.None;
            xrLine2.Dpi = 254F;
            xrLine2.LineStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            xrLine2.LineWidth = 3;
            xrLine2.LocationFloat = new DevExpress.Utils.PointFloat(0.0003027916F, 0F);
            xrLine2.Name = "xrLine2";
            xrLine2.SizeF = new SizeF(533.9998F, 5F);
            xrLine2.StylePriority.UseBorderDashStyle = false;
            xrLine2.StylePriority.UseBorders = false;
            // 
            // canceladoToText
            // 
            canceladoToText.DataMember = "Itens";
            canceladoToText.Expression = "Iif([Cancelado] == True, '*** Cancelado ***', '')";
            canceladoToText.Name = "canceladoToText";
            // 
            // ReportFooter
            // 
            ReportFooter.Controls.AddRange(new XRControl[] {
                lblMensagemRodape});
            ReportFooter.Dpi = 254F;
            ReportFooter.HeightF = 75F;
            ReportFooter.KeepTogether = true;
            ReportFooter.Name = "ReportFooter";
            // 
            // lblMensagemRodape
            // 
            lblMensagemRodape.Dpi = 254F;
            lblMensagemRodape.Font = new Font("Segoe UI", 7F);
            lblMensagemRodape.LocationFloat = new DevExpress.Utils.PointFloat(0F, 30F);
            lblMensagemRodape.Multiline = true;
            lblMensagemRodape.Name = "lblMensagemRodape";
            lblMensagemRodape.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            lblMensagemRodape.SizeF = new SizeF(530F, 31.4108F);
            lblMensagemRodape.StylePriority.UseFont = false;
            lblMensagemRodape.StylePriority.UseTextAlignment = false;
            lblMensagemRodape.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // GroupFooter2
            // 
            GroupFooter2.Controls.AddRange(new XRControl[] {
                rodape});
            GroupFooter2.Dpi = 254F;
            GroupFooter2.HeightF = 130.8564F;
            GroupFooter2.Name = "GroupFooter2";
            // 
            // rodape
            // 
            rodape.BorderDashStyle = BorderDashStyle.Dash;
            rodape.Borders = BorderSide.Top | BorderSide.Bottom;
            rodape.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "MensagemRodapeConferenciaMesaConta")});
            rodape.Dpi = 254F;
            rodape.Font = new Font("Segoe UI", 8.25F);
            rodape.LocationFloat = new DevExpress.Utils.PointFloat(0F, 29.23271F);
            rodape.Name = "rodape";
            rodape.Padding = new PaddingInfo(5, 16, 0, 0, 254F);
            rodape.SizeF = new SizeF(534.0001F, 71.62364F);
            rodape.StylePriority.UseBorderDashStyle = false;
            rodape.StylePriority.UseBorders = false;
            rodape.StylePriority.UseFont = false;
            rodape.StylePriority.UsePadding = false;
            rodape.StylePriority.UseTextAlignment = false;
            rodape.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // SubBand3
            // 
            SubBand3.Controls.AddRange(new XRControl[] {
                xrLabel2,
                xrLabel4});
            SubBand3.Dpi = 254F;
            SubBand3.HeightF = 254F;
            SubBand3.Name = "SubBand3";
            // 
            // xrLabel34
            // 
            xrLabel34.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel34.Borders = BorderSide.None;
            xrLabel34.Dpi = 254F;
            xrLabel34.LocationFloat = new DevExpress.Utils.PointFloat(0.001221259F, 0F);
            xrLabel34.Name = "xrLabel34";
            xrLabel34.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel34.SizeF = new SizeF(305.4694F, 40F);
            xrLabel34.StylePriority.UseBorderDashStyle = false;
            xrLabel34.StylePriority.UseBorders = false;
            xrLabel34.StylePriority.UseTextAlignment = false;
            xrLabel34.Text = "Desconto:";
            xrLabel34.TextAlignment = TextAlignment.MiddleRight;
            // 
            // xrLabel35
            // 
            xrLabel35.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel35.Borders = BorderSide.None;
            xrLabel35.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "Desconto", "{0:n2}")});
            xrLabel35.Dpi = 254F;
            xrLabel35.LocationFloat = new DevExpress.Utils.PointFloat(305.4708F, 0F);
            xrLabel35.Name = "xrLabel35";
            xrLabel35.Padding = new PaddingInfo(5, 16, 0, 0, 254F);
            xrLabel35.SizeF = new SizeF(228.5296F, 40F);
            xrLabel35.StylePriority.UseBorderDashStyle = false;
            xrLabel35.StylePriority.UseBorders = false;
            xrLabel35.StylePriority.UsePadding = false;
            xrLabel35.StylePriority.UseTextAlignment = false;
            xrLabel35.TextAlignment = TextAlignment.MiddleRight;
            // 
            // bindingSource1
            // 
            bindingSource1.DataSource = typeof(IImpressoMesaContaCliente);
            // 
            // ImpressoMesaContaCliente56Mm57Mm58Mm
            // 
            Bands.AddRange(new Band[] {
                Detail,
                TopMargin,
                BottomMargin,
                ReportHeader,
                DetailReport,
                ReportFooter,
                GroupFooter2});
            CalculatedFields.AddRange(new CalculatedField[] {
                canceladoToText});
            DataSource = bindingSource1;
            Dpi = 254F;
            Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            FormattingRuleSheet.AddRange(new FormattingRule[] {
                Cancelado});
            Margins = new System.Drawing.Printing.Margins(7, 0, 0, 5);
            PageHeight = 1120;
            PageWidth = 570;
            PaperKind = System.Drawing.Printing.PaperKind.Custom;
            ReportUnit = ReportUnit.TenthsOfAMillimeter;
            RollPaper = true;
            Version = "15.2";
            ((ISupportInitialize)lblNumeroMesa).EndInit();
            ((ISupportInitialize)lblNome).EndInit();
            ((ISupportInitialize)lblCelular).EndInit();
            ((ISupportInitialize)lblCpf).EndInit();
            ((ISupportInitialize)lblGarconsEnvolvidos).EndInit();
            ((ISupportInitialize)bindingSource1).EndInit();
            ((ISupportInitialize)this).EndInit();
        }
    }
}
