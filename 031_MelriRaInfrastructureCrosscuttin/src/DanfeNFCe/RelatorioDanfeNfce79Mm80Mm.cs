/*
 * Turns one authorised or pending consumer electronic invoice (NFeProc) into a DevExpress receipt
 * laid out for 79–80 mm printers. The constructor stores the invoice and the print options, then
 * builds the designer controls. Processar must be called after Parametros is set. It chooses
 * between the full and short item lists and between the full and short consumer/QR sections, and
 * picks which copy caption to show. It also switches between test-environment, contingency and
 * authorised header layouts and moves the totals rows to fit. Finally it binds the invoice as the
 * only data row and renders it. Two BeforePrint handlers then hide optional bands while the report
 * prints.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraReports.UI;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.Report.DanfeNFCe
{
    public partial class RelatorioDanfeNfce79Mm80Mm : XtraReport, IRelatorio
    {
        /// <summary>
        /// Never null: the constructor throws before assigning it when the invoice is missing.
        /// </summary>
        private readonly NFeProc _nfeProc;
        /// <summary>
        /// When false, the full item list is hidden in Processar.
        /// </summary>
        private readonly bool _imprimirDetalheVendaNfce;
        private readonly bool _imprimirItemResumidoDanfeNfce;
        /// <summary>
        /// Selects the short consumer/QR section instead of the full one.
        /// </summary>
        private readonly bool _imprimirDanfeResumidoNfce;
        /// <summary>
        /// Copied into Margins.Left just before rendering.
        /// </summary>
        private readonly int _margemEsquerdaImpressoraNaoFiscal;
        /// <summary>
        /// Compressed logo bytes; null or empty means the text emitter panel is printed instead.
        /// </summary>
        private readonly byte[] _empresaLogadaImagemComprimida;
        /// <summary>
        /// Read per print pass by bandaEncerrante_BeforePrint.
        /// </summary>
        private readonly bool _imprimirDadosDeEncerrante;
        private readonly bool _rollPaper;

        /// <summary>
        /// Designer-built container, bands, labels and calculated fields; they exist only after
        /// InitializeComponent, and Processar rewrites visibility, text, location and height on
        /// many of them.
        /// </summary>
        private IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private BindingSource bindingSource;
        private DetailReportBand DetalheDaVenda;
        private DetailBand bandaItens;
        private ReportHeaderBand bandCabecalho;
        private CalculatedField nItens;
        private DetailReportBand DetailReport1;
        private DetailBand Detail2;
        private GroupHeaderBand grupoPagamentos;
        private XRLabel lblValorPago;
        private XRLabel lblFormaPagamento;
        private XRLabel lblValorTotal;
        private XRLabel lblTotal;
        private XRLabel xrLabel2;
        private XRLabel xrLabel1;
        private CalculatedField cpfCnpjEst;
        private XRLabel xrLabel20;
        private XRLabel xrLabel19;
        private XRLabel xrLabel18;
        private XRLabel xrLabel17;
        private XRLabel xrLabel16;
        private XRLabel xrLabel15;
        private GroupHeaderBand cabecalhoItens;
        private XRLabel xrLabel21;
        private CalculatedField chave;
        private XRLabel lblDescontoItem;
        private XRLabel xrLabel27;
        private XRLabel xrLabel26;
        private XRLabel xrLabel25;
        private XRLabel xrLabel23;
        private XRLabel xrLabel24;
        private XRLabel xrLabel22;
        private XRLabel lblValorDesconto;
        private XRLabel lblDesconto;
        private XRLabel lblAcrescimoItem;
        private XRLabel xrLabel30;
        private XRLabel lblValorAcrescimo;
        private XRLabel lblAcrescimo;
        private XRLabel xrLabel5;
        private XRLabel xrLabel6;
        private DetailReportBand DetailReport2;
        private DetailBand Detail4;
        private XRLabel xrLabel28;
        private XRLabel xrLabel29;
        private SubBand bandaValorLiquido;
        private XRLabel xrLabel3;
        private XRLabel lblValorLiquido;
        private CalculatedField vLiquido;
        private CalculatedField enderecoConsumidor;
        private DetailReportBand DetailReport;
        private DetailBand Detail3;
        private XRLabel xrLabel10;
        private XRLabel site;
        private XRLabel xrLabel12;
        private DetailReportBand DetailReport3;
        private DetailBand consumidorEQrcodeNormal;
        private XRLabel infCpl;
        private XRRichText xrRichText11;
        private XRLabel xrLabel13;
        private XRRichText lblTributos;
        private XRRichText xrRichText9;
        private XRRichText viaConsumidor;
        private XRLabel consumidor;
        private XRBarCode qrCode;
        private XRRichText protocoloAutorizacao;
        private XRRichText viaEstabelecimento;
        private XRLabel msgContingencia;
        private XRLabel msgHomologacao;
        private XRLabel endDest;
        private DetailReportBand DetailReport4;
        private DetailBand consumidorEQrcodeResumido;
        private XRLabel infCplResumido;
        private XRRichText xrRichText6;
        private XRLabel xrLabel7;
        private XRRichText xrRichText8;
        private XRRichText xrRichText12;
        private XRRichText viaConsumidorResumido;
        private XRLabel xrLabel8;
        private XRRichText protocoloAutorizacaoResumido;
        private XRRichText viaEstabelecimentoResumido;
        private XRLabel msgContingenciaResumido;
        private XRLabel msgHomologacaoResumido;
        private XRLabel xrLabel14;
        private XRBarCode qrCodeResumido;
        private XRRichText xrRichText7;
        private XRPanel painelEmitente;
        private XRRichText xrRichText1;
        private XRRichText xrRichText2;
        private XRRichText xrRichText3;
        private XRRichText xrRichText4;
        private XRRichText xrRichText10;
        private XRRichText xrRichText5;
        private XRLabel msgContingenciaCabecalho;
        private XRPictureBox logotipoEmitente;
        private XRRichText xrRichText13;
        private DetailReportBand DetalheDaVendaResumido;
        private DetailBand bandaItensResumido;
        private XRLabel xrLabel33;
        private XRLabel xrLabel35;
        private XRLabel xrLabel36;
        private XRLabel xrLabel37;
        private XRLabel xrLabel38;
        private XRLabel xrLabel39;
        private GroupHeaderBand cabecalhoItensResumido;
        private XRLabel xrLabel4;
        private XRLabel xrLabel9;
        private XRLabel xrLabel11;
        private XRLabel xrLabel31;
        private XRLabel xrLabel32;
        private XRLabel xrLabel34;
        private DetailBand detailValorEntrega;
        private XRLabel xrLabel41;
        private XRLabel xrLabel40;
        private DetailReportBand DetailReport5;
        private CalculatedField valorTotal;
        private SubBand bandaEncerrante;
        private SubBand bandaEncerranteResumido;
        private XRLabel xrLabel42;
        private XRLabel xrLabel43;
        private CalculatedField encerrante;
        private XRLabel lblmensagemSefaz;
        private XRLabel lblmensagemSefazResumido;
        private XRLabel xrLabel44;
        private XRLabel xrLabel45;
        private XRLabel lblMensagemRodape;
        private XRLabel lblMensagemRodapeResumido;
        private XRLabel lblSenha;
        private XRLabel lblSenhaResumido;

        #region [ Construtor ]

        /// <summary>
        /// Stores every option before building the controls, so nothing here depends on control
        /// state.
        /// </summary>
        public RelatorioDanfeNfce79Mm80Mm(NFeProc nfeProc, bool imprimirDetalheVendaNfce, bool imprimirItemResumidoDanfeNfce, bool imprimirDanfeResumidoNfce, int margemEsquerdaImpressoraNaoFiscal, byte[] empresaLogadaImagemComprimida, bool imprimirDadosDeEncerrante, bool rollPaper)
        {
            if (HelperObject.IsNull(nfeProc))
                throw new Exception("Nota Fiscal de Consumidor Eletrônica não informada.");

            _nfeProc = nfeProc;
            _imprimirDetalheVendaNfce = imprimirDetalheVendaNfce;
            _imprimirItemResumidoDanfeNfce = imprimirItemResumidoDanfeNfce;
            _imprimirDanfeResumidoNfce = imprimirDanfeResumidoNfce;
            _margemEsquerdaImpressoraNaoFiscal = margemEsquerdaImpressoraNaoFiscal;
            _empresaLogadaImagemComprimida = empresaLogadaImagemComprimida;
            _imprimirDadosDeEncerrante = imprimirDadosDeEncerrante;
            _rollPaper = rollPaper;

            // Creates the bands and labels that Processar and the BeforePrint handlers manipulate.
            InitializeComponent();
        }

        #endregion

        #region [ Interface ]

        public int Id { get; set; }
        public string Descricao => "Danfe Nfce";
        public Infrastructure.Crosscutting.Mvvm.Interfaces.IParametros Parametros { get; set; }
        public bool ExibirNoModuloRelatorios => false;

        /// <summary>
        /// Mutates this report instance and returns it already rendered; calling it again reapplies
        /// the same layout decisions to the same controls.
        /// </summary>
        public XtraReport Processar()
        {
            if (_nfeProc == null) return null;

            ExibirLogotipo();
            lblMensagemRodape.Text = "Emitido por Exemplo Sistemas®  www.sistemas-exemplo.example";
            lblMensagemRodapeResumido.Text = "Emitido por Exemplo Sistemas®  www.sistemas-exemplo.example";

            // With detail printing on, exactly one item list is visible: the short one when the
            // short-item flag is set, otherwise the full one. With it off, only the full list is
            // hidden and the short list keeps its designer visibility.
            if (_imprimirDetalheVendaNfce)
            {
                DetalheDaVendaResumido.Visible = _imprimirItemResumidoDanfeNfce;
                DetalheDaVenda.Visible = !DetalheDaVendaResumido.Visible;
            }
            else
                DetalheDaVenda.Visible = false;

            // Exactly one of the two consumer/QR sections is printed.
            consumidorEQrcodeResumido.Visible = _imprimirDanfeResumidoNfce;
            consumidorEQrcodeNormal.Visible = !consumidorEQrcodeResumido.Visible;

            // First throws if no parameter titled "Via" exists, so Parametros must contain it. A
            // value of 0 shows the consumer copy captions, 1 the establishment captions, and any
            // other value hides both.
            int via = (int)Parametros.ListaDeParametros.First(x => x.Titulo == "Via").Valor;
            viaConsumidor.Visible = via == 0;
            viaEstabelecimento.Visible = via == 1;
            viaConsumidorResumido.Visible = via == 0;
            viaEstabelecimentoResumido.Visible = via == 1;
            site.Text = _nfeProc.NFe.infNFeSupl.UrlChave;

            // Contingency notices start hidden with zero height so they take no space; only the
            // branches below reopen them.
            msgContingencia.Visible = false;
            msgContingencia.Height = 0;
            msgContingenciaResumido.Visible = false;
            msgContingenciaResumido.Height = 0;
            // Environment 2 gets the test-environment layout: notices shown, protocol hidden,
            // header contingency label collapsed, and the header kept at its base height of 258.
            if (_nfeProc.NFe.InfNFe.Ide.tpAmb == 2)
            {
                msgHomologacao.Visible = true;
                msgHomologacaoResumido.Visible = true;
                msgContingenciaResumido.Height = 28;
                protocoloAutorizacao.Visible = false;
                protocoloAutorizacaoResumido.Visible = false;
                msgContingenciaCabecalho.Location = new Point(0, 0);
                msgContingenciaCabecalho.Height = 0;
                bandCabecalho.Height = 258;
            }
            else
            {
                msgHomologacao.Visible = false;
                msgHomologacaoResumido.Visible = false;

                // An empty protocol number is treated as contingency. The notices are shown, and
                // the header grows from 258 to 322, giving 64 extra units. The header contingency
                // label is placed at y 257, just under the normal content.
                if (string.IsNullOrEmpty(_nfeProc.protNFe.infProt.nProt))
                {
                    protocoloAutorizacao.Visible = false;
                    protocoloAutorizacaoResumido.Visible = false;
                    msgContingencia.Visible = true;
                    msgContingencia.Height = 28;
                    msgContingenciaResumido.Visible = true;
                    bandCabecalho.Height = 322;
                    msgContingenciaCabecalho.Visible = true;
                    msgContingenciaCabecalho.Location = new Point(2, 257);
                }
                else
                {
                    // Authorised invoice: the header label is collapsed to zero and the protocol
                    // blocks are printed.
                    msgContingenciaCabecalho.Location = new Point(0, 0);
                    msgContingenciaCabecalho.Height = 0;
                    bandCabecalho.Height = 258;
                    protocoloAutorizacao.Visible = true;
                    protocoloAutorizacaoResumido.Visible = true;
                }
            }

            // Null-conditional access leaves the QR text null when the supplementary data or QR
            // content is absent.
            qrCode.Text = _nfeProc.NFe.infNFeSupl?.QrCode?.Conteudo;
            qrCodeResumido.Text = _nfeProc.NFe.infNFeSupl?.QrCode?.Conteudo;

            var vDesc = _nfeProc.NFe.InfNFe.Total.ICMSTot?.vDesc;
            // Nullable addition: the result is null when the ISSQN totals object or either operand
            // is null, and null is later read as 0.
            var vDescIncond = (_nfeProc.NFe.InfNFe.Total.ISSQNtot?.vDescCond) + (_nfeProc.NFe.InfNFe.Total.ISSQNtot?.vDescIncond);
            var vOutroNfe = _nfeProc.NFe.InfNFe.Total.ICMSTot?.vOutro;
            var vOutroNfse = _nfeProc.NFe.InfNFe.Total.ISSQNtot?.vOutro;

            // Encoding to ASCII replaces each non-ASCII character with '?', so accented text
            // prints with '?' marks. GetBytes also requires infCpl to be non-null.
            var infCpl = Encoding.UTF8.GetString(Encoding.ASCII.GetBytes(_nfeProc.NFe.InfNFe.InfAdic.infCpl));
            this.infCpl.Text = infCpl;
            infCplResumido.Text = infCpl;

            // A row is shown when either the goods or the service amount is positive; missing
            // totals count as zero.
            lblDesconto.Visible = ((vDesc ?? 0) > 0 || (vDescIncond ?? 0) > 0);
            lblAcrescimo.Visible = ((vOutroNfe ?? 0) > 0 || (vOutroNfse ?? 0) > 0);
            lblValorDesconto.Visible = lblDesconto.Visible;
            lblValorAcrescimo.Visible = lblAcrescimo.Visible;

            // The four combinations are mutually exclusive, each with its own layout. Value labels
            // sit at x 400 and rows are about 32 units apart. With both rows, discount is at 64,
            // surcharge at 96, total at 128 and payment at 164, giving height 196. With only one
            // row, that row is at 64, total at 96 and payment at 130, giving height 164.
            if (lblDesconto.Visible && lblAcrescimo.Visible)
            {
                lblDesconto.Location = new Point(0, 64);
                lblValorDesconto.Location = new Point(400, 64);
                lblAcrescimo.Location = new Point(0, 96);
                lblValorAcrescimo.Location = new Point(400, 96);
                lblTotal.Location = new Point(0, 128);
                lblValorTotal.Location = new Point(400, 128);
                lblFormaPagamento.Location = new Point(0, 164);
                lblValorPago.Location = new Point(400, 164);
                grupoPagamentos.Height = 196;
            }
            if (lblDesconto.Visible && !lblAcrescimo.Visible)
            {
                lblDesconto.Location = new Point(0, 64);
                lblValorDesconto.Location = new Point(400, 64);
                lblTotal.Location = new Point(0, 96);
                lblValorTotal.Location = new Point(400, 96);
                lblFormaPagamento.Location = new Point(0, 130);
                lblValorPago.Location = new Point(400, 130);
                grupoPagamentos.Height = 164;
            }

            if (!lblDesconto.Visible && lblAcrescimo.Visible)
            {
                lblAcrescimo.Location = new Point(0, 64);
                lblValorAcrescimo.Location = new Point(400, 64);
                lblTotal.Location = new Point(0, 96);
                lblValorTotal.Location = new Point(400, 96);
                lblFormaPagamento.Location = new Point(0, 130);
                lblValorPago.Location = new Point(400, 130);
                grupoPagamentos.Height = 164;
            }

            // With neither row, the total line is hidden as well, payment moves up to 66 and the
            // group shrinks to 96.
            if (!lblAcrescimo.Visible && !lblDesconto.Visible)
            {
                lblTotal.Visible = false;
                lblValorTotal.Visible = false;
                lblFormaPagamento.Location = new Point(0, 66);
                lblValorPago.Location = new Point(400, 66);
                grupoPagamentos.Height = 96;
            }

            // The password is the segment after the first '*': for "PEDIDO*SENHA: 12*X" both
            // labels get "SENHA: 12". Only the full-layout label is trimmed, and nothing is
            // changed when there is no '*'.
            if (_nfeProc.NFe.InfNFe.InfAdic.infCpl.Contains("SENHA:"))
            {
                var partes = _nfeProc.NFe.InfNFe.InfAdic.infCpl.Split('*');
                if (partes.Length > 1)
                {
                    lblSenha.Text = partes[1].Trim();
                    lblSenhaResumido.Text = partes[1];
                }
            }

            // The delivery row prints only for a positive freight total.
            detailValorEntrega.Visible = _nfeProc.NFe.InfNFe.Total.ICMSTot.vFrete > 0;

            // The authority's message is printed only when cMsg equals 200; otherwise, or when any
            // link in the chain is null, both labels are blank.
            var mensagemSefaz = (_nfeProc.protNFe?.infProt?.cMsg.Equals(200) == true)
                ? _nfeProc.protNFe?.infProt?.xMsg ?? string.Empty
                : string.Empty;
            lblmensagemSefazResumido.Text = mensagemSefaz;
            lblmensagemSefaz.Text = mensagemSefaz;

            // A single-element list makes the report and its detail bands iterate exactly one
            // invoice, against which the bindings and calculated fields resolve.
            DataSource = new List<NFeProc> { _nfeProc };
            // Suppresses the margin and progress dialogs so printing does not stop for user input.
            ShowPrintMarginsWarning = false;
            ShowPrintStatusDialog = false;

            Margins.Left = _margemEsquerdaImpressoraNaoFiscal;
            RollPaper = _rollPaper;

            // Renders the pages now, so every visibility, position and size change above must
            // happen before this call.
            CreateDocument();

            return this;
        }

        #endregion

        #region [ Protected Methods ]

        /// <summary>
        /// Starts from the text emitter panel. It swaps in the picture only when the bytes are
        /// present and decompress into an image; otherwise the picture stays hidden and the panel
        /// stays visible.
        /// </summary>
        private void ExibirLogotipo()
        {
            logotipoEmitente.Visible = false;
            if (HelperObject.IsNull(_empresaLogadaImagemComprimida) || _empresaLogadaImagemComprimida.Length == 0) return;
            logotipoEmitente.Image = HelperImage.ToImage(HelperImage.Decompress(_empresaLogadaImagemComprimida));
            
            if (logotipoEmitente.Image == null) return;
            logotipoEmitente.Visible = true;
            painelEmitente.Visible = false;
        }

        /// <summary>
        /// Runs for each item row after its labels are bound. It skips the net-value sub-band when
        /// both the item discount and the item surcharge texts convert to zero or less, using the
        /// helper's arguments 3 and 0.
        /// </summary>
        private void bandaValorLiquido_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            e.Cancel = HelperString.ToDecimal(lblDescontoItem.Text, 3, 0) <= 0 && HelperString.ToDecimal(lblAcrescimoItem.Text, 3, 0) <= 0;
        }

        /// <summary>
        /// Prints the encerrante sub-band only when the constructor flag allows it.
        /// </summary>
        private void bandaEncerrante_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            e.Cancel = !_imprimirDadosDeEncerrante;
        }

        /// <summary>
        /// Disposes the designer container only on an explicit dispose, then lets the base report
        /// release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
