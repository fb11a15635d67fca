/*
 * Builds the portrait DACTE for a transport-services CT-e from a single processed CT-e object and
 * an optional status code, and returns itself as a ready document. The constructor only stores the
 * inputs; Processar then fills the footer text, the emitter logo, the QR code, the service type
 * and the road-modal block. It also sets a watermark, binds the CT-e as a one-item list to the
 * report and its subreports, and finally renders the pages. The helper methods read the same
 * stored CT-e and the logged-in company settings. They write straight into the designer controls,
 * so they must run before CreateDocument.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraReports.UI;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos.InfCTeNormal;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Report.Models;
using Otus.Infraestrutura.Models;
using ConhecimentoTransporteEletronico = MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.CTeOSProc;

namespace Otus.Infraestrutura.Reports.Dacte.DacteOsRetrato
{
    public partial class RelatorioDacteOsRetrato : Relatorio
    {
        /// <summary>
        /// Source of every value shown; set once in the constructor and never null after it.
        /// </summary>
        private readonly ConhecimentoTransporteEletronico _cteProc;
        /// <summary>
        /// Status code that drives the watermark; with the default 0 no status text is added, and
        /// only the value 4 changes the output here.
        /// </summary>
        private readonly int _situacaoCodigo;

        /// <summary>
        /// Container for designer components, released in Dispose.
        /// </summary>
        private IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private BindingSource bindingSource1;
        private PageHeaderBand PageHeader;
        private XRRichText xrRichText2;
        private XRLine xrLine6;
        private XRLine xrLine5;
        private XRLine xrLine4;
        private XRLine xrLine3;
        private XRLabel xrLabel122;
        private XRLabel xrLabel121;
        private XRLabel xrLabel120;
        private XRRichText canhotoIdentificacaoEmitente;
        private XRLabel canhotoIdentificacaoRecebedor;
        private XRLabel canhotoDataRecebimento;
        private XRLine xrLine1;
        private ReportHeaderBand ReportHeader;
        private XRBarCode qrCode;
        private XRLabel xrLabel15;
        private XRRichText xrRichText4;
        private XRLabel lblTipoServico;
        private XRLabel xrLabel149;
        private XRLabel xrLabel147;
        private XRPageInfo xrPageInfo1;
        private XRLabel xrLabel146;
        private XRLabel xrLabel145;
        private XRLabel xrLabel144;
        private XRLabel xrLabel143;
        private XRLabel xrLabel139;
        private XRLabel xrLabel138;
        private XRLabel xrLabel137;
        private XRRichText xrRichText3;
        private XRLabel xrLabel124;
        private XRLabel xrLabel3;
        private XRLabel xrLabel2;
        private XRLabel xrLabel1;
        private XRBarCode xrBarCode1;
        private XRLabel xrLabel10;
        private XRLabel xrLabel9;
        private XRLabel xrLabel7;
        private XRLabel xrLabel14;
        private XRRichText xrRichText1;
        private XRLabel xrLabel151;
        private XRLabel xrLabel11;
        private XRRichText dadosEmitente;
        private XRPictureBox logotipoEmitente;
        private XRLabel xrLabel5;
        private XRLabel xrLabel68;
        private XRLabel xrLabel4;
        private XRLabel xrLabel160;
        private XRSubreport Percurso;
        private DetailReportBand Tomador;
        private DetailBand Detail1;
        private XRRichText xrRichText8;
        private DetailReportBand ServicoPrestado;
        private DetailBand Detail2;
        private XRLabel xrLabel17;
        private XRLabel xrLabel16;
        private XRLabel xrLabel13;
        private XRLabel xrLabel12;
        private XRLabel xrLabel56;
        private DetailReportBand Valores;
        private DetailBand Detail3;
        private GroupFooterBand GroupFooter1;
        private GroupHeaderBand GroupHeader1;
        private XRLabel xrLabel29;
        private XRLabel xrLabel50;
        private XRLabel xrLabel49;
        private XRLabel xrLabel48;
        private XRLabel xrLabel47;
        private XRLabel xrLabel46;
        private XRLabel xrLabel45;
        private XRLabel xrLabel30;
        private XRLabel xrLabel31;
        private XRLabel xrLabel32;
        private XRLabel xrLabel33;
        private XRSubreport componentes;
        private XRCrossBandLine xrCrossBandLine10;
        private XRCrossBandLine xrCrossBandLine1;
        private XRCrossBandLine xrCrossBandLine2;
        private XRCrossBandLine xrCrossBandLine3;
        private XRLine xrLine12;
        private DetailReportBand Imposto;
        private DetailBand Detail4;
        private XRLabel xrLabel44;
        private XRLabel xrLabel43;
        private XRLabel xrLabel42;
        private XRLabel xrLabel41;
        private XRLabel xrLabel40;
        private XRLabel xrLabel39;
        private XRLabel xrLabel38;
        private XRLabel xrLabel37;
        private XRLabel xrLabel36;
        private XRLabel xrLabel35;
        private XRLabel xrLabel34;
        private DetailReportBand Observacoes;
        private DetailBand Detail5;
        private XRLabel xrLabel74;
        private XRLabel xrLabel73;
        private DetailReportBand Seguro;
        private DetailBand Detail6;
        private XRLabel xrLabel18;
        private XRLabel xrLabel19;
        private XRLabel xrLabel20;
        private XRLabel xrLabel21;
        private XRLabel xrLabel22;
        private XRLabel xrLabel23;
        private XRLabel xrLabel24;
        private DetailReportBand Modal;
        private DetailBand Detail7;
        private XRLabel xrLabel25;
        private XRLabel xrLabel26;
        private XRLabel xrLabel27;
        private XRLabel lblNre;
        private XRLabel lblTaf;
        private SubBand Veiculo;
        private XRLabel lblAlgumaCois;
        private XRLabel xrLabel28;
        private XRLabel xrLabel51;
        private XRLabel xrLabel52;
        private XRLabel xrLabel54;
        private XRLabel xrLabel55;
        private XRLabel lblPlaca;
        private XRLabel lblRenavam;
        private XRLabel lblCpfCnpjProprietario;
        private XRLabel lblVeiculoTaf;
        private XRLabel lblVeiculoNre;
        private ReportFooterBand ReportFooter;
        private XRTable xrTable1;
        private XRTableRow xrTableRow1;
        private XRTableCell xrTableCell1;
        private XRTableCell xrTableCell2;
        private XRLabel xrLabel70;
        private XRLabel xrLabel71;
        private CalculatedField chaveDeAcesso;
        private CalculatedField emitenteCnpj;
        private CalculatedField responsavelSeguro;
        private CalculatedField tipoCte;
        private CalculatedField tipoServico;
        private XRLabel xrLabel6;
        private XRLabel xrLabel8;
        private CalculatedField inicioPretacao;
        private CalculatedField fimPrestacao;
        private XRLabel lblMensagemRodape;

        /// <summary>
        /// Rejects a null CT-e at once with a plain Exception, so Processar can dereference
        /// _cteProc without checks. The fields are assigned before InitializeComponent builds the
        /// layout.
        /// </summary>
        public RelatorioDacteOsRetrato(ConhecimentoTransporteEletronico cteProc, int situacaoCodigo = 0)
        {
            if (cteProc == null)
            {
                throw new Exception("Conhecimento de Transporte Eletrônico não informado.");
            }

            _cteProc = cteProc;
            _situacaoCodigo = situacaoCodigo;
            InitializeComponent();
        }

        public override string Descricao => "DACTE Outros Serviços";

        public override bool ExibirNoModuloRelatorios => false;

        /// <summary>
        /// Fills every dynamic control, binds data and renders in one pass. Rendering is the last
        /// step because CreateDocument lays out the pages from whatever text, visibility and data
        /// sources are set at that moment.
        /// </summary>
        public override XtraReport Processar()
        {
            lblMensagemRodape.Text = "Emitido por Fornecedor Exemplo Ltda®  www.fornecedor.example";

            ExibirLogotipo();

            // The null-conditional yields null when there is no normal-CT-e block, and comparing
            // with true turns that into false, so the band is hidden rather than throwing.
            Seguro.Visible = _cteProc.CTe.InfCte.InfCTeNorm?.InformacoesSeguroCarga.IsNotNull() == true;

            // The route subreport has its own data source, so it gets a separate one-item list
            // holding the same CT-e.
            Percurso.ReportSource.DataSource = new List<ConhecimentoTransporteEletronico> { _cteProc };
            
            qrCode.Text = _cteProc.CTe.InfCteSupl.QrCodCTe;
            // Shows the numeric service type followed by the description of that value cast to
            // TipoServicoCTe, separated by " - ".
            lblTipoServico.Text = $"{_cteProc.CTe.InfCte.Ide.TipoServico} - {((TipoServicoCTe)_cteProc.CTe.InfCte.Ide.TipoServico).RetornarDescricao()}";

            PreencherDadosModalRodoviario();

            // An empty string comes back when neither condition applies, so no text watermark
            // appears on normal documents.
            Watermark.Text = ObterTextoMarcaDagua();
            Watermark.ForeColor = Color.LightGray;
            Watermark.Font = new Font("Times New Roman", 25f, FontStyle.Bold);

            // The company's picture watermark is used only outside the homologation environment
            // and only when the company has one stored. It is decompressed and converted before
            // being assigned.
            if (_cteProc.CTe.InfCte.Ide.TipoAmbiente != 2 && !DadosSistema.EmpresaLogada.ImagemMarcaAgua.IsNull())
            {
                Watermark.Image = DadosSistema.EmpresaLogada.ImagemMarcaAgua.Decompress().ToImage();
                Watermark.ImageTransparency = DadosSistema.EmpresaLogada.TransparenciaMarcaAgua;
                Watermark.ImageViewMode = DevExpress.XtraPrinting.Drawing.ImageViewMode.Clip;
            }

            // The main report and the components subreport share this same list, so both iterate
            // over the single CT-e.
            DataSource = new List<ConhecimentoTransporteEletronico> { _cteProc };
            componentes.ReportSource.DataSource = DataSource;
            ShowPrintMarginsWarning = false;

            CreateDocument();
            // Set after CreateDocument because the printing system's document exists only once the
            // pages are built; a value of 1 fits the content to one page width.
            PrintingSystem.Document.AutoFitToPagesWidth = 1;

            return this;
        }

        /// <summary>
        /// Collects one line per condition and joins them with newlines. A cancelled document in
        /// homologation therefore shows both lines, one above the other.
        /// </summary>
        private string ObterTextoMarcaDagua()
        {
            var marcasDagua = new List<string>();

            if (_situacaoCodigo == 4) // Cancelado
            {
                marcasDagua.Add("DOCUMENTO CANCELADO - SEM VALOR FISCAL PARA TRANSPORTE");
            }

            if (_cteProc.CTe.InfCte.Ide.TipoAmbiente == 2) // Homologação
            {
                marcasDagua.Add("AMBIENTE DE HOMOLOGAÇÃO - SEM VALOR FISCAL");
            }

            return string.Join("\n", marcasDagua);
        }

        /// <summary>
        /// Exactly one of the two controls ends up visible. The picture box shows when it holds an
        /// image, and the rich-text emitter block shows when it holds none.
        /// </summary>
        private void ExibirLogotipo()
        {
            if (!DadosSistema.EmpresaLogada.Imagem.IsNull())
            {
                // The stored company image is decompressed before conversion; if the company has
                // no image, the picture box keeps whatever image it already had.
                logotipoEmitente.Image = DadosSistema.EmpresaLogada.Imagem.Decompress().ToImage();
            }

            dadosEmitente.Visible = logotipoEmitente.Image.IsNull();
            logotipoEmitente.Visible = !logotipoEmitente.Image.IsNull();
        }

        /// <summary>
        /// The modal band follows whether modal information exists, even when that modal is not
        /// road. In that case the cast yields null and the labels below are left untouched.
        /// </summary>
        private void PreencherDadosModalRodoviario()
        {
            Modal.Visible = _cteProc.CTe.InfCte.InfCTeNorm?.InformacaoModal.IsNotNull() == true;

            var rodo = _cteProc.CTe.InfCte.InfCTeNorm?.InformacaoModal?.Modal as Rodo;
            if (rodo == null)
            {
                return;
            }

            lblTaf.Text = rodo.TermoAutorizacaoFretamento;
            lblNre.Text = rodo.NumeroRegistroEstadual;

            // The vehicle sub-band is hidden and its labels are skipped when the road modal
            // carries no vehicle.
            Veiculo.Visible = rodo.Veiculo != null;
            if (rodo.Veiculo == null)
            {
                return;
            }

            lblPlaca.Text = rodo.Veiculo.Placa;
            lblRenavam.Text = rodo.Veiculo.Renavam;

            // Owner TAF and NRE come out null when there is no owner block, which leaves those
            // labels blank.
            lblVeiculoTaf.Text = rodo.Veiculo.ProprietarioVeiculo?.TermoAutorizacaoFretamento;
            lblVeiculoNre.Text = rodo.Veiculo.ProprietarioVeiculo?.NumeroRegistroEstadual;

            lblCpfCnpjProprietario.Text = ObterCpfCnpjProprietarioVeiculo(rodo);
        }

        /// <summary>
        /// Picks whose document to print as the vehicle owner. With no owner block it falls back to
        /// the emitter's CNPJ. With an owner, a non-empty CPF wins over the owner's CNPJ.
        /// </summary>
        private string ObterCpfCnpjProprietarioVeiculo(Rodo rodo)
        {
            if (rodo.Veiculo.ProprietarioVeiculo == null)
            {
                return FormatarCpfCnpj(_cteProc.CTe.InfCte.Emit.Cnpj, @"00\.000\.000\/0000\-00");
            }

            if (!string.IsNullOrEmpty(rodo.Veiculo.ProprietarioVeiculo.Cpf))
            {
                return FormatarCpfCnpj(rodo.Veiculo.ProprietarioVeiculo.Cpf, @"000\.000\.000\-00");
            }

            return FormatarCpfCnpj(rodo.Veiculo.ProprietarioVeiculo.Cnpj, @"00\.000\.000\/0000\-00");
        }

        /// <summary>
        /// Parses the digits as an unsigned number and reapplies the mask, which restores leading
        /// zeros. For example, "01234567000189" parses to 1234567000189 and prints as
        /// "01.234.567/0001-89". The input must be all digits for Convert.ToUInt64; null converts
        /// to 0 and prints as an all-zero mask.
        /// </summary>
        private string FormatarCpfCnpj(string documento, string mascara)
        {
            return Convert.ToUInt64(documento).ToString(mascara);
        }

        /// <summary>
        /// Releases the designer container only on explicit disposal, then lets the base report
        /// free its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
