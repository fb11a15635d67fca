/*
 * Builds and renders a printable XtraReports return receipt for one service-order movement, based
 * on the base class RelatorioMovimentacao. The constructor stores the movement, and Processar
 * binds it as a one-item data source, applies the logged-in company's watermark and then generates
 * the document. The BeforePrint handler adjusts what is shown: it sets the fixed footer message,
 * hides an empty forecast date, shows or hides the object's vehicle and warranty fields, formats
 * the document numbers, and picks either the logo or the issuer text block. The movement DTO is
 * shared state, and the handler changes its document-number fields in place.
 */
using Otus.Infraestrutura.Models;
using System;
using System.ComponentModel;
using System.Drawing;
using DevExpress.XtraReports.UI;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Application.Main.Dto.Movimentacoes;
using System.Linq;
using System.Collections.Generic;
using Otus.Infraestrutura.Interfaces;

namespace Otus.Infraestrutura.Reports.DavOs
{
    public partial class ComprovanteDevolucaoOrdemServico : RelatorioMovimentacao
    {
        /// <summary>
        /// The single movement the whole report shows. It is set once in the constructor and read
        /// by every display helper below.
        /// </summary>
        private readonly MovimentacaoDto _movimentacao;

        /// <summary>
        /// Holds the components the designer creates. Dispose releases them only when it is not
        /// null.
        /// </summary>
        private IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private XRLabel xrLabel8;
        private XRLabel xrLabel4;
        private XRLabel xrLabel2;
        private XRLabel xrLabel5;
        private XRLabel lblDataPrevisao;
        private XRLabel xrLabel19;
        private XRLabel xrLabel31;
        private XRLabel xrLabel21;
        private XRLabel xrLabel13;
        private XRLabel xrLabel11;
        private XRLabel xrLabel33;
        private XRLabel xrLabel32;
        private XRLabel xrLabel22;
        private XRLabel xrLabel18;
        private XRLabel xrLabel1;
        private XRLabel xrLabel45;
        private XRLabel xrLabel43;
        private XRLabel xrLabel34;
        private XRLabel xrLabel29;
        private XRLabel xrLabel50;
        private XRLabel xrLabel49;
        private XRLabel xrLabel48;
        private XRLabel xrLabel47;
        private XRLabel xrLabel52;
        private XRLabel xrLabel51;
        private XRLabel xrLabel59;
        private XRLabel xrLabel58;
        private XRLabel xrLabel57;
        private XRLabel xrLabel56;
        private XRLabel xrLabel12;
        private XRLabel xrLabel6;
        private XRLabel xrLabel7;
        private XRLabel xrLabel16;
        private XRLabel xrLabel53;
        /// <summary>
        /// Shown only when no logo image is set, as decided in ExibirLogotipo.
        /// </summary>
        private XRRichText dadosEmitente;
        private XRPictureBox logotipoEmitente;
        private System.Windows.Forms.BindingSource bindingSource1;
        private CalculatedField toDescricao;
        private DetailReportBand objetos;
        private DetailBand Detail2;
        private XRLabel TituloAno;
        private XRLabel TituloMarca;
        private XRLabel TituloRenavam;
        private XRLabel TituloModelo;
        private XRLabel xrLabel86;
        private XRLabel xrLabel87;
        private XRLabel xrLabel90;
        private XRLabel InformacaoMarca;
        private XRLabel InformacaoModelo;
        private XRLabel InformacaoAno;
        private XRLabel InformacaoRenavam;
        private XRLabel TituloDataGarantia;
        private XRLabel InformacaoDataGarantia;
        private XRRichText xrRichText2;
        private GroupHeaderBand GroupHeader2;
        private XRLabel xrLabel14;
        private ReportFooterBand ReportFooter;
        private XRLabel InformacaoPlaca;
        private CalculatedField termino;
        private CalculatedField entrega;
        private DetailReportBand DetailReport;
        private DetailBand Detail1;
        private XRLabel xrLabel3;
        private XRLabel xrLabel9;
        private DetailReportBand DetailReport2;
        private DetailBand Detail3;
        private XRLabel xrLabel10;
        private XRLabel xrLabel23;
        private XRCrossBandLine xrCrossBandLine1;
        private XRCrossBandLine xrCrossBandLine2;
        private PageFooterBand PageFooter;
        private XRLabel xrLabel102;
        private XRLabel lblMensagemFixaRodape;
        private XRLabel xrLabel17;
        private XRLabel xrLabel15;
        private XRLabel xrLabel26;
        private XRLabel xrLabel25;
        private XRLabel xrLabel20;
        private XRLabel xrLabel27;
        private XRLabel xrLabel28;
        private SubBand SubBand1;
        private XRLabel xrLabel107;
        private XRLabel xrLabel109;
        private XRLabel lblMensagemRodape;
        private DetailReportBand ItensProduct;
        private DetailBand Detail7;
        private GroupHeaderBand GroupHeader3;
        private XRLabel xrLabel40;
        private XRLabel xrLabel41;
        private XRLabel xrLabel42;
        private XRLabel xrLabel44;
        private XRLabel xrLabel46;
        private CalculatedField calculatedField1;
        private XRLabel xrLabel63;
        private XRLabel xrLabel61;
        private XRLabel xrLabel55;
        private XRLabel xrLabel60;
        private DetailReportBand itensService;
        private DetailBand Detail8;
        private XRLabel xrLabel54;
        private XRLabel xrLabel62;
        private XRLabel xrLabel68;
        private XRLabel xrLabel70;
        private GroupHeaderBand GroupHeader4;
        private XRLabel xrLabel64;
        private XRLabel xrLabel65;
        private XRLabel xrLabel66;
        private XRLabel xrLabel67;
        private XRLabel xrLabel69;
        private XRCrossBandLine xrCrossBandLine3;
        private XRCrossBandLine xrCrossBandLine4;
        private XRCrossBandLine xrCrossBandLine5;

        /// <summary>
        /// The movement is stored before InitializeComponent runs, so it is in place before
        /// anything reads it.
        /// </summary>
        public ComprovanteDevolucaoOrdemServico(MovimentacaoDto movimentacao)
        {
            _movimentacao = movimentacao;
            InitializeComponent();
        }
        
        #region Propriedades Sobrescritas da Classe RelatorioMovimentacao

        /// <summary>
        /// Title that identifies this report through the RelatorioMovimentacao contract.
        /// </summary>
        public override string Descricao => "Comprovante de devolução";

        /// <summary>
        /// Returning false keeps this receipt out of the general reports module.
        /// </summary>
        public override bool ExibirNoModuloRelatorios => false;

        #endregion

        #region Métodos

        /// <summary>
        /// Prepares the report and renders it with CreateDocument. It then returns the same
        /// instance, so callers can preview or print it. The data source and watermark are set
        /// before rendering because the generated document is built from them.
        /// </summary>
        public override XtraReport Processar()
        {
            lblMensagemRodape.Text = $@"Emitido por Exemplo Sistemas Ltda®  www.sistemas.example";
            // A list with one element lets the report's bands bind to the single movement as if it
            // were a collection.
            DataSource = new List<MovimentacaoDto> {_movimentacao};
            ShowPrintMarginsWarning = false;
            // The watermark is applied only when the logged-in company has a watermark image.
            // Otherwise the watermark settings are left unchanged.
            if (HelperObject.IsNotNull(DadosSistema.EmpresaLogada.ImagemMarcaAgua))
            {
                // The stored image is compressed, so it is decompressed first and then turned into
                // an Image.
                Watermark.Image = HelperImage.ToImage(HelperImage.Decompress(DadosSistema.EmpresaLogada.ImagemMarcaAgua));
                Watermark.ImageTransparency = DadosSistema.EmpresaLogada.TransparenciaMarcaAgua;
                // Clip view mode shows the image at its own size, cut off at the page edges,
                // instead of stretching it.
                Watermark.ImageViewMode = DevExpress.XtraPrinting.Drawing.ImageViewMode.Clip;
            }
            CreateDocument();
            return this;
        }
        #endregion

        #region Eventos

        /// <summary>
        /// Runs the display adjustments in a fixed order. Object fields are handled only outside
        /// pet mode. FormatarCpfCnpj writes the formatted numbers back into the DTO, so any binding
        /// or later call reads the already formatted values.
        /// </summary>
        private void RelatorioOrdemServico_BeforePrint_1(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            lblMensagemFixaRodape.Text = DadosSistema.ConfiguracaoDto.Saida.MensagemRodapeDavOs.Valor;
            ExibirDatasHoras();
            if (!DadosSistema.IsPet)
            {
                ExibirDadosObjeto();
            }
            FormatarCpfCnpj();
            ExibirLogotipo();
        }
        #endregion

        #region Métodos Privados

        private void ExibirDatasHoras()
        {
            // DateTime.MinValue stands for "no forecast date". A transparent text colour hides the
            // value but keeps the label's space in the layout.
            if (_movimentacao.DataHoraPrevisao == DateTime.MinValue)
            {
                lblDataPrevisao.ForeColor = Color.Transparent;                
            }
        }

        private void ExibirDadosObjeto()
        {
            // Only the first linked object is checked. An empty list gives null here, and the
            // method returns without changing any visibility.
            var objeto = _movimentacao.Objetos.FirstOrDefault()?.Objeto;
            if (HelperObject.IsNull(objeto))
            {
                return;
            }
            // The vehicle flag controls both the title and the value of year and Renavam. For
            // example, Veiculo false hides all four labels.
            TituloAno.Visible = objeto.Veiculo;
            InformacaoAno.Visible = objeto.Veiculo;
            TituloRenavam.Visible = objeto.Veiculo;
            InformacaoRenavam.Visible = objeto.Veiculo;
            // The warranty title and value appear only when the first entry has PossuiGarantia
            // true. A missing entry falls back to false and hides them.
            TituloDataGarantia.Visible = _movimentacao.Objetos.FirstOrDefault()?.PossuiGarantia ?? false;
            InformacaoDataGarantia.Visible = _movimentacao.Objetos.FirstOrDefault()?.PossuiGarantia ?? false;
        }

        private void FormatarCpfCnpj()
        {
            // The company and the customer numbers are both replaced in place with the output of
            // Formatar.
            _movimentacao.Empresa.CpfCnpj = Formatar(_movimentacao.Empresa.CpfCnpj);
            _movimentacao.Pessoa.CpfCnpj = Formatar(_movimentacao.Pessoa.CpfCnpj);                
        }

        private void ExibirLogotipo()
        {
            // If the company has no logo image, the picture box keeps whatever image it already
            // had.
            if (!HelperObject.IsNull(DadosSistema.EmpresaLogada.Imagem))
            {
                logotipoEmitente.Image = HelperImage.ToImage(HelperImage.Decompress(DadosSistema.EmpresaLogada.Imagem));
            }
            // The two visibility settings are opposites, so exactly one of the issuer text and the
            // logo is shown.
            dadosEmitente.Visible = HelperObject.IsNull(logotipoEmitente.Image);
            logotipoEmitente.Visible = !HelperObject.IsNull(logotipoEmitente.Image);
        }
        #endregion

        private void xrLabel109_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            // The as cast returns null when the sender is not an XRLabel, and the method then
            // leaves without changes.
            var label = sender as XRLabel;
            if (HelperObject.IsNull(label)) return;
            // Prepends a fixed run of spaces to the label's current text. For example, "Obs"
            // becomes the spaces followed by "Obs".
            label.Text = "                       "  + label.Text;
        }

        protected override void Dispose(bool disposing)
        {
            // Components are released only on an explicit dispose and only if the container was
            // created. The base class then releases its own resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
