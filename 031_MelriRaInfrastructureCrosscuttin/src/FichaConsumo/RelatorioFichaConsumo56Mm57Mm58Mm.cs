/*
 * Builds a one-record consumption ticket from the values passed to the constructor. The
 * constructor stores them and runs InitializeComponent, so the layout's controls exist before
 * Processar is called. Processar fills the labels, places the QR code and the lines below it,
 * binds the single record, swaps in the logo, applies printer settings and renders the document.
 * ExibirLogotipo chooses between the decoded logo image and the trade-name panel, which share the
 * same top area.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using DevExpress.XtraReports.UI;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Report.Models;

namespace MelriRa.Infrastructure.Crosscutting.Report.FichaConsumo
{
    public partial class RelatorioFichaConsumo56Mm57Mm58Mm : XtraReport, IRelatorio
    {
        readonly InformacaoImpresso _linhaImpresso;
        readonly int _margemEsquerdaImpressoraNaoFiscal;
        readonly bool _rollPaper;
        readonly string _mensagemRodapeEtiquetaConsumo;
        readonly string _numeroDocumento;
        readonly bool _imprimirSenhaEtiquetaConsumo;
        readonly int _senha;
        readonly byte[] _empresaLogadaImagemComprimida;
        readonly string _fantasia;

        public RelatorioFichaConsumo56Mm57Mm58Mm(InformacaoImpresso linhaImpresso,
                                                 int margemEsquerdaImpressoraNaoFiscal, bool rollPaper, string mensagemRodapeEtiquetaConsumo,
                                                 string numeroDocumento, bool imprimirSenhaEtiquetaConsumo, int senha,
                                                 byte[] empresaLogadaImagemComprimida, string fantasia)
        {
            _linhaImpresso = linhaImpresso;
            _margemEsquerdaImpressoraNaoFiscal = margemEsquerdaImpressoraNaoFiscal;
            _rollPaper = rollPaper;
            _mensagemRodapeEtiquetaConsumo = mensagemRodapeEtiquetaConsumo;
            _numeroDocumento = numeroDocumento;
            _imprimirSenhaEtiquetaConsumo = imprimirSenhaEtiquetaConsumo;
            _senha = senha;
            _empresaLogadaImagemComprimida = empresaLogadaImagemComprimida;
            _fantasia = fantasia;
            InitializeComponent();
        }

        #region IRelatorio Members

        public int Id { get; set; }

        public string Descricao { get { return "Ficha de consumo"; } }

        public IParametros Parametros { get; set; }

        public bool ExibirNoModuloRelatorios { get { return false; } }

        public XtraReport Processar()
        {
            // Without a record nothing is filled or rendered, and callers get null instead of a
            // report.
            if (_linhaImpresso == null)
            {
                return null;
            }

            // Replaces the layout's default title text on every call.
            lblTitulo.Text = "TICKET";
            lblMensagemRodape.Text = "Emitido por Fornecedor Exemplo Ltda®  www.fornecedor.example";
            lblFantasia.Text = _fantasia;
            mensagemRodapeEtiquetaConsumo.Text = _mensagemRodapeEtiquetaConsumo;

            if (!_numeroDocumento.IsNullOrEmpty())
            {
                documento.Text = string.Format("Documento: N°{0}", _numeroDocumento);
            }

            // A zero or negative number prints no number line, even when printing it is enabled.
            if (_imprimirSenhaEtiquetaConsumo && _senha > 0)
            {
                senha.Text = string.Format("Senha: {0}", _senha);
            }

            // Units are tenths of a millimetre. The QR code starts near y 433, so with a height of
            // 300 it ends near 733, and the reference and validity lines move to 750 and 765 below
            // it. Without a code they return to 450 and 465.
            if (!_linhaImpresso.TextoQrCode.IsNullOrEmpty())
            {
                qrCode.Text = _linhaImpresso.TextoQrCode;
                qrCode.Height = 300;
                qrCode.Visible = true;
                referencia.Location = new Point(0, 750);
                validade.Location = new Point(0, 765);
            }
            else
            {
                qrCode.Visible = false;
                qrCode.Height = 0;
                referencia.Location = new Point(0, 450);
                validade.Location = new Point(0, 465);
            }

            // Only the end of the period is checked. A set end date with an unset start date still
            // prints, showing the start as DateTime.MinValue.
            if (_linhaImpresso.PeriodoVigenciaFinal != DateTime.MinValue)
            {
                validade.Text = string.Format("Validade:{0:dd/MM/yyyy HH:mm} à {1:dd/MM/yyyy HH:mm}",
                    _linhaImpresso.PeriodoVigenciaInicial,
                    _linhaImpresso.PeriodoVigenciaFinal);
                validade.Visible = true;
            }
            else
            {
                validade.Visible = false;
            }

            if (!_linhaImpresso.Referencia.IsNullOrEmpty())
            {
                referencia.Text = _linhaImpresso.Referencia;
                referencia.Visible = true;
            }
            else
            {
                referencia.Visible = false;
            }

            // Wrapping the record in a one-item list makes the bands print once, with the bound
            // label reading its Informacao field.
            DataSource = new List<InformacaoImpresso>() { _linhaImpresso };
            ExibirLogotipo();
            ShowPrintMarginsWarning = false;
            ShowPrintStatusDialog = false;
            // Overrides the layout's default left margin of 35 with the value configured for this
            // printer.
            Margins.Left = this._margemEsquerdaImpressoraNaoFiscal;
            RollPaper = this._rollPaper;
            // Must run last, because the rendered pages capture the texts, positions and settings
            // made above.
            CreateDocument();
            return this;
        }
        #endregion

        /// <summary>
        /// Hides the logo first, so any early return leaves the trade-name panel showing.
        /// </summary>
        private void ExibirLogotipo()
        {
            this.logotipoEmitente.Visible = false;

            if (_empresaLogadaImagemComprimida.IsNull() ||
                _empresaLogadaImagemComprimida.Length == 0)
            {
                return;
            }

            this.logotipoEmitente.Image =
                HelperImage.ToImage(HelperImage.Decompress(this._empresaLogadaImagemComprimida));

            // Data that decompresses but does not decode to an image also falls back to the
            // trade-name panel.
            if (this.logotipoEmitente.Image == null)
            {
                return;
            }

            // Logo and panel occupy the same 500 by 195 area at the top, so the panel is hidden to
            // avoid overlap.
            this.logotipoEmitente.Visible = true;
            this.painelEmitente.Visible = false;
        }
    }
}
