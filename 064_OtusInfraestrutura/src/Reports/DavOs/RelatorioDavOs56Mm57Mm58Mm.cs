/*
 * Lays out and renders a printed document for one MovimentacaoDto, labelled by Descricao as a
 * non-fiscal DAV-OS. The constructor only stores the movement and the print options. Processar
 * binds the movement as a one-record data source, switches bands on and off from system settings
 * and options (pet or object details, compact or full items, detachable stub, logo), applies
 * margin and roll-paper settings, and generates the document. While the document is generated,
 * BeforePrint handlers hide empty fields and decide whether the salesperson and technician appear
 * once in the header or on each item. Settings are read from the shared static DadosSistema state,
 * both in Processar and at print time.
 */
using System;
using System.Linq;
using DevExpress.XtraReports.UI;
using System.ComponentModel;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using DevExpress.XtraReports;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using DevExpress.XtraPrinting.BarCode;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;

namespace Otus.Infraestrutura.Reports.DavOs
{
    public partial class RelatorioDavOs56Mm57Mm58Mm : RelatorioMovimentacao
    {
        /// <summary>
        /// Movement being printed. Processar returns null when it is null, so the print handlers,
        /// which run only inside CreateDocument, can dereference it without checks.
        /// </summary>
        private readonly MovimentacaoDto _movimentacaoDto;
        /// <summary>
        /// When true, the compact item band prints instead of the full one.
        /// </summary>
        private readonly Boolean _imprimirItemResumido;
        /// <summary>
        /// Copied into Margins.Left just before the document is created.
        /// </summary>
        private readonly Int32 _margemEsquerdaImpressoraNaoFiscal;
        private readonly Boolean _rollPaper;
        /// <summary>
        /// Owned container released in Dispose.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// Controls built by InitializeComponent; at runtime only those named in the methods below
        /// have their text, image or visibility changed.
        /// </summary>
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private System.Windows.Forms.BindingSource bindingSource;
        private DetailReportBand DetalheDaVenda;
        private DetailBand bandaItens;
        private ReportHeaderBand bandCabecalho;
        private XRLabel totalItem;
        private XRLabel xrLabel19;
        private XRLabel xrLabel18;
        private XRLabel xrLabel17;
        private XRLabel xrLabel16;
        private XRLabel xrLabel15;
        private GroupHeaderBand cabecalhoItens;
        private XRLabel xrLabel21;
        private XRLabel lblDescontoItem;
        private XRLabel xrLabel27;
        private XRLabel xrLabel26;
        private XRLabel xrLabel25;
        private XRLabel xrLabel23;
        private XRLabel xrLabel24;
        private XRLabel xrLabel22;
        private XRRichText xrRichText11;
        private XRLabel consumidor;
        private XRLabel lblTitulo;
        private DetailReportBand DetalheDaVendaResumido;
        private DetailBand bandaItensResumido;
        private XRLabel xrLabel33;
        private XRLabel xrLabel35;
        private XRLabel xrLabel36;
        private XRLabel xrLabel37;
        private XRLabel xrLabel38;
        private XRLabel totalItemResumido;
        private GroupHeaderBand cabecalhoItensResumido;
        private XRLabel xrLabel4;
        private XRLabel xrLabel9;
        private XRLabel xrLabel11;
        private XRLabel xrLabel31;
        private XRLabel xrLabel32;
        private XRLabel xrLabel34;
        private XRRichText xrRichText13;
        private XRRichText xrRichText9;
        private XRRichText xrRichText16;
        private XRRichText lblNomeFantasia;
        private XRRichText lblIE;
        private XRRichText xrRichText20;
        private XRRichText xrRichText19;
        private XRRichText xrRichText18;
        private XRLabel xrLabel12;
        private XRLabel xrLabel10;
        private GroupFooterBand GroupFooter1;
        private XRLabel xrLabel1;
        private XRLabel xrLabel2;
        private XRLabel xrLabel40;
        private XRLabel xrLabel41;
        private XRLabel xrLabel5;
        private XRLabel xrLabel6;
        private XRLabel xrLabel7;
        private DetailReportBand DetailReport;
        private DetailBand Detail1;
        private DetailReportBand PagamentosRecebimentos;
        private DetailBand Detail2;
        private GroupHeaderBand GroupHeader1;
        private XRLabel xrLabel8;
        private XRLabel xrLabel14;
        private XRLabel xrLabel28;
        private XRLabel xrLabel42;
        private XRLabel xrLabel30;
        private XRLabel xrLabel29;
        private XRRichText xrRichText12;
        private XRRichText lblVendedorCabecalho;
        private XRRichText xrRichText14;
        private XRLabel lblMensagemRodapeDavOs;
        private XRLabel lblVendedor;
        private XRLabel lblVendedorResumido;
        private ReportFooterBand Canhoto;
        private XRRichText xrRichText1;
        private XRRichText xrRichText7;
        private XRRichText xrRichText6;
        private XRRichText xrRichText8;
        private XRRichText xrRichText15;
        private XRLabel lblMensagemFixaCanhoto;
        private XRLabel xrLabel112;
        private XRRichText xrRichText21;
        private XRRichText xrRichText17;
        private XRRichText xrRichText22;
        private XRRichText xrRichText23;
        private XRRichText lblDataHoraEntrega;
        private XRLabel xrLabel13;
        private DetailReportBand objetos;
        private DetailBand Detail3;
        private XRRichText xrRichText24;
        private XRLabel xrLabel43;
        private XRRichText lblTecnicoCabecalho;
        private XRLabel lblTecnicoResumido;
        private XRLabel lblTecnico;
        private XRLabel xrLabel45;
        private XRLabel xrLabel44;
        private XRPictureBox logotipoEmitente;
        private XRPanel painelEmitente;
        private XRLabel xrLabel3;
        private XRRichText xrRichText2;
        private XRRichText xrRichText3;
        private XRRichText xrRichText10;
        private XRRichText xrRichText5;
        private XRLine xrLine1;
        private XRLine xrLine2;
        private XRRichText xrRichText4;
        private XRLabel xrLabel46;
        private XRLabel xrLabel47;
        private XRLabel xrLabel48;
        private XRLabel xrLabel49;
        private XRRichText xrRichText27;
        private XRLabel lblMensagemRodapeCanhoto;
        private XRLabel lblMensagemRodape;
        private DetailReportBand animais;
        private DetailBand Detail4;
        private XRRichText xrRichText25;
        private XRLabel xrLabel50;
        private XRRichText xrRichText26;
        private GroupHeaderBand GroupHeader2;
        private GroupHeaderBand GroupHeader3;
        private XRLabel xrLabel51;
        private ReportHeaderBand ReportHeader;
        private XRLabel xrLabel54;
        private XRLabel xrLabel55;
        private XRLabel xrLabel52;
        private XRLabel xrLabel53;
        private ReportHeaderBand ReportHeader1;
        private XRLabel lblMensagemSC;
        private XRLabel totalFrete;
        private XRLabel tituloFrete;
        private DetailReportBand FormaPagamento;
        private DetailBand Detail5;
        private XRLabel xrLabel56;
        
        /// <summary>
        /// Fields are assigned before InitializeComponent, and nothing is rendered until Processar
        /// is called.
        /// </summary>
        public RelatorioDavOs56Mm57Mm58Mm(MovimentacaoDto movimentacaoDto, Boolean imprimirItemResumido, Int32 margemEsquerdaImpressoraNaoFiscal, Boolean rollPaper)
        {
            _movimentacaoDto = movimentacaoDto;
            _imprimirItemResumido = imprimirItemResumido;
            _margemEsquerdaImpressoraNaoFiscal = margemEsquerdaImpressoraNaoFiscal;
            _rollPaper = rollPaper;
            InitializeComponent();
        }

        public override String Descricao { get { return "Dav-OS não fiscal"; } }

        /// <summary>
        /// Returns this same instance after CreateDocument, or null when there is no movement.
        /// Every data source, visibility and page setting must be in place before CreateDocument,
        /// because the layout is fixed when it runs.
        /// </summary>
        public override XtraReport Processar()
        {
            // Pet mode shows the animals band and hides the objects band, so exactly one of the
            // two is visible.
            var isPet = DadosSistema.IsPet;

            if (_movimentacaoDto == null)
            {
                return null;
            }

            // Under the PAF-NFC-e flag the disclaimer is replaced; otherwise lblMensagemSC keeps
            // its designer text.
            if (DadosSistema.IsPafNfce)
            {
                lblMensagemSC.Text = "NÃO É DOCUMENTO FISCAL - NÃO É VÁLIDO COMO RECIBO E COMO GARANTIA DE MERCADORIA - NÃO COMPROVA PAGAMENTO";
            }

            lblMensagemRodape.Text = $"Emitido por Exemplo Sistemas®  www.sistemas.example";
            lblMensagemRodapeCanhoto.Text = $"Emitido por Exemplo Sistemas®  www.sistemas.example";

            // A single-element list gives the report exactly one record, which the bands bind
            // against.
            DataSource = new List<MovimentacaoDto> { _movimentacaoDto };
            // The format keeps two to four decimals: 12.5 prints as "12.50" and 3.14159 as
            // "3.1416".
            AplicarBindingTotalItem(totalItem, "{0:#0.00##}");
            AplicarBindingTotalItem(totalItemResumido, "{0:#0.00##}");

            animais.Visible = isPet;
            objetos.Visible = !isPet;

            ExibirLogotipo();

            // The full item band is always set to the opposite of the compact one, so only one
            // list of items prints.
            DetalheDaVendaResumido.Visible = _imprimirItemResumido;
            DetalheDaVenda.Visible = !DetalheDaVendaResumido.Visible;

            PreencherMensagemRodape();

            // The stub message is filled in only when the stub is going to print.
            Canhoto.Visible = DadosSistema.ConfiguracaoDto.Saida.ImprimirCanhotoDestacavelDavOs.Valor;
            if (Canhoto.Visible)
            {
                PreencherMensagemCanhoto();
            }
            

            // Turns off the margin warning and the status dialog so no prompt appears while
            // printing.
            ShowPrintMarginsWarning = false;
            ShowPrintStatusDialog = false;
            Margins.Left = _margemEsquerdaImpressoraNaoFiscal;
            RollPaper = _rollPaper;
            CreateDocument();
            return this;
        }

        /// <summary>
        /// The logo starts hidden. When the company image is null or empty, or decompression and
        /// conversion yield no image, the method returns with the logo hidden and the issuer panel
        /// untouched. Only when an image is obtained does the logo replace the issuer panel.
        /// </summary>
        private void ExibirLogotipo()
        {
            logotipoEmitente.Visible = false;
            if(HelperObject.IsNull(DadosSistema.EmpresaLogada.Imagem) || DadosSistema.EmpresaLogada.Imagem.Length == 0) return;
            logotipoEmitente.Image = HelperImage.ToImage(HelperImage.Decompress(DadosSistema.EmpresaLogada.Imagem));
            if(logotipoEmitente.Image == null) return;
            logotipoEmitente.Visible = true;
            painelEmitente.Visible = false;
        }

        /// <summary>
        /// Preenche os campos da mensagem fixa no rodapé do documento, com a mensagem configurada pelo usuário, caso esteja preenchida.
        /// </summary>
        private void PreencherMensagemRodape()
        {
            if (!String.IsNullOrEmpty(DadosSistema.ConfiguracaoDto.Saida.MensagemRodapeDavOs.Valor))
            {
                lblMensagemRodapeDavOs.Text = DadosSistema.ConfiguracaoDto.Saida.MensagemRodapeDavOs.Valor;
            }
        }

        /// <summary>
        /// Preenche os campos da mensagem fixa no canhoto do documento, com a mensagem configurada pelo usuário, caso esteja preenchida.
        /// </summary>
        private void PreencherMensagemCanhoto()
        {
            if (!String.IsNullOrEmpty(DadosSistema.ConfiguracaoDto.Saida.MensagemCanhotoDavOs.Valor))
            {
                lblMensagemFixaCanhoto.Text = DadosSistema.ConfiguracaoDto.Saida.MensagemCanhotoDavOs.Valor;
            }
        }

        /// <summary>
        /// The header label prints only when a single salesperson covers the sale.
        /// </summary>
        private void lblVendedorCabecalho_BeforePrint(Object sender, PrintEventArgs e)
        {
            e.Cancel = !VendedorNoCabecalho();
        }

        /// <summary>
        /// Groups the items that have a real salesperson (not PessoaDtoNull) by name. The sale
        /// counts as single-salesperson when there is at most one name group and every non-service
        /// item carries that name, a null salesperson comparing as an empty string. Example: two
        /// products by A and a service with nobody give one group, and both products match, so the
        /// result is true and the label shows "Vendedor: A". If one product has a null salesperson,
        /// "" ≠ "A" and the result is false. With no salesperson anywhere it returns true without
        /// changing the label text.
        /// </summary>
        private Boolean VendedorNoCabecalho()
        {
            var vendedores = _movimentacaoDto.Itens.Where(x => x.VendedorResponsavel.IsNot<PessoaDtoNull>()).GroupBy(x => x.VendedorResponsavel.Nome).ToListEmptyWhenNull();
            Boolean vendedorUnico = vendedores.Count <= 1 && _movimentacaoDto.Itens.Where(x => x.ProdutoServico.Tipo != TipoProdutoServico.Servico)
                                              .All(x => (x.VendedorResponsavel?.Nome ?? String.Empty) == (vendedores.FirstOrDefault()?.Key ?? String.Empty));
            if (vendedorUnico && vendedores.Count > 0)
            {
                lblVendedorCabecalho.Text = $"Vendedor: {vendedores.FirstOrDefault()?.Key}";
            }
            return vendedorUnico;
        }

        /// <summary>
        /// This is the inverse of the header check, so the name prints either in the header or on
        /// the items, never in both places.
        /// </summary>
        private void lblVendedor_BeforePrint(Object sender, PrintEventArgs e)
        {
            e.Cancel = VendedorNoCabecalho();
        }

        /// <summary>
        /// Hides the trade name when the customer has none.
        /// </summary>
        private void lblNomeFantasia_BeforePrint(Object sender, PrintEventArgs e)
        {
            e.Cancel = String.IsNullOrEmpty(_movimentacaoDto.Pessoa.Juridica.NomeFantasia);
        }

        /// <summary>
        /// Hides the state registration when its number is empty.
        /// </summary>
        private void lblIE_BeforePrint(Object sender, PrintEventArgs e)
        {
            e.Cancel = String.IsNullOrEmpty(_movimentacaoDto.Pessoa.Ie.Numero);
        }
        
        /// <summary>
        /// DateTime.MinValue stands for "no delivery date", so the field is skipped.
        /// </summary>
        private void lblDataHoraEntrega_BeforePrint(Object sender, PrintEventArgs e)
        {
            e.Cancel = _movimentacaoDto.DataHoraEntrega == DateTime.MinValue;
        }

        #region Técnico

        private void lblTecnicoCabecalho_BeforePrint(Object sender, PrintEventArgs e)
        {
            e.Cancel = !TecnicoNoCabecalho();
        }

        /// <summary>
        /// Same rule as VendedorNoCabecalho, but only service items are checked against the single
        /// technician name. Product items are ignored, so a product without a technician does not
        /// force per-item printing.
        /// </summary>
        private Boolean TecnicoNoCabecalho()
        {
            var tecnicos = _movimentacaoDto.Itens.Where(x => x.TecnicoResponsavel.IsNot<PessoaDtoNull>()).GroupBy(x => x.TecnicoResponsavel.Nome).ToListEmptyWhenNull();
            Boolean tecnicoUnico = tecnicos.Count <= 1 && _movimentacaoDto.Itens.Where(x => x.ProdutoServico.Tipo == TipoProdutoServico.Servico)
                                              .All(x => (x.TecnicoResponsavel?.Nome ?? String.Empty) == (tecnicos.FirstOrDefault()?.Key ?? String.Empty));
            if (tecnicoUnico && tecnicos.Count > 0)
            {
                lblTecnicoCabecalho.Text = $"Técnico: {tecnicos.FirstOrDefault()?.Key}";
            }
            return tecnicoUnico;
        }

        /// <summary>
        /// This is the inverse of lblTecnicoCabecalho, so the technician shows once in the header
        /// or on each service item.
        /// </summary>
        private void lblTecnico_BeforePrint(Object sender, PrintEventArgs e)
        {
            e.Cancel = TecnicoNoCabecalho();
        }
        #endregion

        /// <summary>
        /// Freight prints only when it is positive, so both zero and negative totals are hidden.
        /// </summary>
        private void lblFrete_BeforePrint(Object sender, PrintEventArgs e)
        {
            e.Cancel = _movimentacaoDto.TotalFrete <= 0;
        }

        /// <summary>
        /// Evaluated each time the report prints, so a change to the installment setting takes
        /// effect without rebuilding the report. Exactly one of the payment-form band and the
        /// installments band is visible.
        /// </summary>
        private void RelatorioDavOs56Mm57Mm58Mm_BeforePrint(Object sender, PrintEventArgs e)
        {
            FormaPagamento.Visible = !DadosSistema.ConfiguracaoDto.Saida.ImprimirParcelamentoDavDavOs.Valor;
            PagamentosRecebimentos.Visible = DadosSistema.ConfiguracaoDto.Saida.ImprimirParcelamentoDavDavOs.Valor;
        }

        /// <summary>
        /// Releases the designer container before the base report's resources.
        /// </summary>
        protected override void Dispose(Boolean disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
