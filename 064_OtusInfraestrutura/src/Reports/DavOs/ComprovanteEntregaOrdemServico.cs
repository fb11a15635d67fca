/*
 * Prints a one-page delivery receipt for a single MovimentacaoDto with DevExpress XtraReports. The
 * constructor stores the DTO and builds the layout. Processar then binds the DTO as a one-element
 * list, picks either the pets band or the objects band from DadosSistema.IsPet, applies the logged
 * company's watermark and calls CreateDocument. During generation the report's BeforePrint handler
 * adjusts labels and formats the CPF/CNPJ text inside the DTO. Processar must therefore run after
 * construction and before the returned report is shown or printed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;

namespace Otus.Infraestrutura.Reports.DavOs
{
    public class ComprovanteEntregaOrdemServico : RelatorioMovimentacao
    {
        /// <summary>
        /// The single record printed by this report; FormatarCpfCnpj writes formatted values back
        /// into its Empresa and Pessoa objects.
        /// </summary>
        private readonly MovimentacaoDto _movimentacao;

        /// <summary>
        /// Container created in InitializeComponent for bindingSource1 and released in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraReports.UI.DetailBand Detail;
        private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
        private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
        private DevExpress.XtraReports.UI.XRLabel xrLabel8;
        private DevExpress.XtraReports.UI.XRLabel xrLabel4;
        private DevExpress.XtraReports.UI.XRLabel xrLabel2;
        private DevExpress.XtraReports.UI.XRLabel xrLabel5;
        /// <summary>
        /// Bound to DataHoraPrevisao; ExibirDatasHoras makes its text transparent when that date is
        /// unset.
        /// </summary>
        private DevExpress.XtraReports.UI.XRLabel lblDataPrevisao;
        private DevExpress.XtraReports.UI.XRLabel xrLabel19;
        private DevExpress.XtraReports.UI.XRLabel xrLabel31;
        private DevExpress.XtraReports.UI.XRLabel xrLabel21;
        private DevExpress.XtraReports.UI.XRLabel xrLabel13;
        private DevExpress.XtraReports.UI.XRLabel xrLabel11;
        private DevExpress.XtraReports.UI.XRLabel xrLabel33;
        private DevExpress.XtraReports.UI.XRLabel xrLabel32;
        private DevExpress.XtraReports.UI.XRLabel xrLabel22;
        private DevExpress.XtraReports.UI.XRLabel xrLabel18;
        private DevExpress.XtraReports.UI.XRLabel xrLabel1;
        private DevExpress.XtraReports.UI.XRLabel xrLabel45;
        private DevExpress.XtraReports.UI.XRLabel xrLabel43;
        private DevExpress.XtraReports.UI.XRLabel xrLabel34;
        private DevExpress.XtraReports.UI.XRLabel xrLabel29;
        private DevExpress.XtraReports.UI.XRLabel xrLabel50;
        private DevExpress.XtraReports.UI.XRLabel xrLabel49;
        private DevExpress.XtraReports.UI.XRLabel xrLabel48;
        private DevExpress.XtraReports.UI.XRLabel xrLabel47;
        private DevExpress.XtraReports.UI.XRLabel xrLabel52;
        private DevExpress.XtraReports.UI.XRLabel xrLabel51;
        private DevExpress.XtraReports.UI.XRLabel xrLabel59;
        private DevExpress.XtraReports.UI.XRLabel xrLabel58;
        private DevExpress.XtraReports.UI.XRLabel xrLabel57;
        private DevExpress.XtraReports.UI.XRLabel xrLabel56;
        private DevExpress.XtraReports.UI.XRLabel xrLabel12;
        private DevExpress.XtraReports.UI.XRLabel xrLabel6;
        private DevExpress.XtraReports.UI.XRLabel xrLabel7;
        private DevExpress.XtraReports.UI.XRLabel xrLabel16;
        private DevExpress.XtraReports.UI.XRLabel xrLabel53;
        private DevExpress.XtraReports.UI.XRRichText dadosEmitente;
        private DevExpress.XtraReports.UI.XRPictureBox logotipoEmitente;
        private BindingSource bindingSource1;
        private DevExpress.XtraReports.UI.CalculatedField toDescricao;
        /// <summary>
        /// Band over the Objetos collection, built hidden; Processar shows it only outside pet
        /// mode.
        /// </summary>
        private DevExpress.XtraReports.UI.DetailReportBand objetos;
        private DevExpress.XtraReports.UI.DetailBand Detail2;
        private DevExpress.XtraReports.UI.XRLabel TituloAno;
        private DevExpress.XtraReports.UI.XRLabel TituloMarca;
        private DevExpress.XtraReports.UI.XRLabel TituloRenavam;
        private DevExpress.XtraReports.UI.XRLabel TituloModelo;
        private DevExpress.XtraReports.UI.XRLabel xrLabel86;
        private DevExpress.XtraReports.UI.XRLabel xrLabel87;
        private DevExpress.XtraReports.UI.XRLabel xrLabel90;
        private DevExpress.XtraReports.UI.XRLabel InformacaoMarca;
        private DevExpress.XtraReports.UI.XRLabel InformacaoModelo;
        private DevExpress.XtraReports.UI.XRLabel InformacaoAno;
        private DevExpress.XtraReports.UI.XRLabel InformacaoRenavam;
        private DevExpress.XtraReports.UI.XRLabel TituloDataGarantia;
        private DevExpress.XtraReports.UI.XRLabel InformacaoDataGarantia;
        private DevExpress.XtraReports.UI.XRRichText xrRichText2;
        private DevExpress.XtraReports.UI.GroupHeaderBand GroupHeader2;
        private DevExpress.XtraReports.UI.XRLabel xrLabel14;
        private DevExpress.XtraReports.UI.ReportFooterBand ReportFooter;
        private DevExpress.XtraReports.UI.XRLabel InformacaoPlaca;
        private DevExpress.XtraReports.UI.CalculatedField termino;
        private DevExpress.XtraReports.UI.CalculatedField entrega;
        private DevExpress.XtraReports.UI.DetailReportBand DetailReport;
        private DevExpress.XtraReports.UI.DetailBand Detail1;
        private DevExpress.XtraReports.UI.XRLabel xrLabel3;
        private DevExpress.XtraReports.UI.XRLabel xrLabel9;
        private DevExpress.XtraReports.UI.DetailReportBand DetailReport2;
        private DevExpress.XtraReports.UI.DetailBand Detail3;
        private DevExpress.XtraReports.UI.XRLabel xrLabel10;
        private DevExpress.XtraReports.UI.XRLabel xrLabel23;
        private DevExpress.XtraReports.UI.XRCrossBandLine xrCrossBandLine1;
        private DevExpress.XtraReports.UI.XRCrossBandLine xrCrossBandLine2;
        private DevExpress.XtraReports.UI.PageFooterBand PageFooter;
        private DevExpress.XtraReports.UI.XRLabel xrLabel102;
        private DevExpress.XtraReports.UI.XRLabel lblMensagemFixaRodape;
        private DevExpress.XtraReports.UI.XRLabel xrLabel17;
        private DevExpress.XtraReports.UI.XRLabel xrLabel15;
        private DevExpress.XtraReports.UI.XRLabel xrLabel26;
        private DevExpress.XtraReports.UI.XRLabel xrLabel25;
        private DevExpress.XtraReports.UI.XRLabel xrLabel20;
        private DevExpress.XtraReports.UI.XRLabel xrLabel27;
        private DevExpress.XtraReports.UI.XRLabel xrLabel28;
        private DevExpress.XtraReports.UI.SubBand SubBand1;
        private DevExpress.XtraReports.UI.XRLabel xrLabel107;
        private DevExpress.XtraReports.UI.XRLabel xrLabel109;
        /// <summary>
        /// Band over the Animais collection, built hidden; Processar shows it only in pet mode.
        /// </summary>
        private DevExpress.XtraReports.UI.DetailReportBand animais;
        private DevExpress.XtraReports.UI.DetailBand Detail4;
        private DevExpress.XtraReports.UI.XRLabel xrLabel35;
        private DevExpress.XtraReports.UI.XRLabel xrLabel30;
        private DevExpress.XtraReports.UI.GroupHeaderBand GroupHeader1;
        private DevExpress.XtraReports.UI.XRLabel xrLabel24;
        private DevExpress.XtraReports.UI.DetailReportBand DetailReport4;
        private DevExpress.XtraReports.UI.DetailBand Detail5;
        private DevExpress.XtraReports.UI.XRLabel xrLabel37;
        private DevExpress.XtraReports.UI.XRLabel xrLabel36;
        private DevExpress.XtraReports.UI.XRLabel xrLabel39;
        private DevExpress.XtraReports.UI.XRLabel xrLabel38;
        private DevExpress.XtraReports.UI.XRLabel lblMensagemRodape;

        /// <summary>
        /// The DTO is only stored here; nothing is bound to the report until Processar runs.
        /// </summary>
        public ComprovanteEntregaOrdemServico(MovimentacaoDto movimentacao)
        {
            _movimentacao = movimentacao;
            InitializeComponent();
        }

        public override string Descricao { get { return "Comprovante de entrega"; } }

        public override bool ExibirNoModuloRelatorios { get { return false; } }

        /// <summary>
        /// The one-element list makes the main Detail band print exactly once. CreateDocument is
        /// what raises BeforePrint, so every label adjustment in the handlers is done by the time
        /// this returns.
        /// </summary>
        public override DevExpress.XtraReports.UI.XtraReport Processar()
        {
            lblMensagemRodape.Text = "Emitido por Fornecedor Sistemas\u00AE  www.fornecedor.example";

            var isPet = DadosSistema.IsPet;

            DataSource = new List<MovimentacaoDto> { _movimentacao };

            // Exactly one of the two collection bands is visible, decided by the same flag the
            // BeforePrint handler checks.
            animais.Visible = isPet;
            objetos.Visible = !isPet;

            // Turns off the DevExpress warning about controls lying outside the printable margins.
            ShowPrintMarginsWarning = false;

            // The watermark is set only when the company has one; the stored image is decompressed
            // before it is converted to an Image.
            if (HelperObject.IsNotNull(DadosSistema.EmpresaLogada.ImagemMarcaAgua))
            {
                Watermark.Image = HelperImage.Decompress(DadosSistema.EmpresaLogada.ImagemMarcaAgua).ToImage();
                Watermark.ImageTransparency = DadosSistema.EmpresaLogada.TransparenciaMarcaAgua;
                Watermark.ImageViewMode = DevExpress.XtraPrinting.Drawing.ImageViewMode.Clip;
            }

            CreateDocument();

            return this;
        }

        /// <summary>
        /// Wired to BeforePrint at the end of InitializeComponent. Object fields are adjusted only
        /// outside pet mode, because the objects band is hidden otherwise.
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

        private void ExibirDatasHoras()
        {
            // DateTime.MinValue means no forecast date. The text is made transparent rather than
            // hidden, so the label keeps its place in the layout while the "Previsão:" caption
            // stays visible.
            if (_movimentacao.DataHoraPrevisao == DateTime.MinValue)
            {
                lblDataPrevisao.ForeColor = System.Drawing.Color.Transparent;
            }
        }

        /// <summary>
        /// Only the first object decides visibility, but the band reuses the same controls for
        /// every row. For example, if the first object has Veiculo true, the Ano and Renavam fields
        /// show for all objects. With no objects, the method returns early and the designer
        /// defaults stay in effect: vehicle fields hidden, warranty fields shown.
        /// </summary>
        private void ExibirDadosObjeto()
        {
            var movimentacaoObjeto = _movimentacao.Objetos.FirstOrDefault()?.Objeto;

            if (HelperObject.IsNull(movimentacaoObjeto))
            {
                return;
            }

            TituloAno.Visible = movimentacaoObjeto.Veiculo;
            InformacaoAno.Visible = movimentacaoObjeto.Veiculo;
            TituloRenavam.Visible = movimentacaoObjeto.Veiculo;
            InformacaoRenavam.Visible = movimentacaoObjeto.Veiculo;

            // The null check above guarantees a first element here, so the false fallback applies
            // only if that element itself is null.
            TituloDataGarantia.Visible = _movimentacao.Objetos.FirstOrDefault()?.PossuiGarantia ?? false;
            InformacaoDataGarantia.Visible = _movimentacao.Objetos.FirstOrDefault()?.PossuiGarantia ?? false;
        }

        /// <summary>
        /// This runs before the Detail band prints, so the bound labels xrLabel31 and xrLabel22
        /// read the formatted values.
        /// </summary>
        private void FormatarCpfCnpj()
        {
            _movimentacao.Empresa.CpfCnpj = Formatar(_movimentacao.Empresa.CpfCnpj);
            _movimentacao.Pessoa.CpfCnpj = Formatar(_movimentacao.Pessoa.CpfCnpj);
        }

        /// <summary>
        /// The logo and dadosEmitente occupy nearly the same area at the left of the header.
        /// Whichever has content is shown, so only one of them prints: the rich text appears only
        /// when no logo image was loaded.
        /// </summary>
        private void ExibirLogotipo()
        {
            if (!HelperObject.IsNull(DadosSistema.EmpresaLogada.Imagem))
            {
                logotipoEmitente.Image = HelperImage.Decompress(DadosSistema.EmpresaLogada.Imagem).ToImage();
            }

            dadosEmitente.Visible = HelperObject.IsNull(logotipoEmitente.Image);
            logotipoEmitente.Visible = !HelperObject.IsNull(logotipoEmitente.Image);
        }

        /// <summary>
        /// xrLabel109 sits at the same position as the "Diagnóstico:" caption xrLabel107. The
        /// leading spaces push the diagnosis text past that caption. Because the label is
        /// multiline, only the first line gets this indent.
        /// </summary>
        private void xrLabel109_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            var label = sender as DevExpress.XtraReports.UI.XRLabel;
            if (HelperObject.IsNull(label))
            {
                return;
            }

            label.Text = "                       " + label.Text;
        }

        /// <summary>
        /// Disposes the designer container, which holds bindingSource1, before the base report is
        /// disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the A4 layout in tenths of a millimetre (Dpi 254, page 2100 x 2970). Labels bind
        /// to DTO paths such as Pessoa.Nome. DetailReport prints only custom fields with
        /// ExibirImpressao set. The calculated fields termino and entrega turn the default date
        /// into an empty string. The BeforePrint handler is also attached here.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(ComprovanteEntregaOrdemServico));
            Detail = new DevExpress.XtraReports.UI.DetailBand();
            xrLabel27 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel28 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel26 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel25 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel17 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel15 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel22 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel18 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel20 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel6 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel7 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel12 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel8 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel4 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel2 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel5 = new DevExpress.XtraReports.UI.XRLabel();
            lblDataPrevisao = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel19 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel31 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel21 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel13 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel11 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel33 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel32 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel1 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel45 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel43 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel34 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel29 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel50 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel49 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel48 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel47 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel52 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel51 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel59 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel58 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel57 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel56 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel16 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel53 = new DevExpress.XtraReports.UI.XRLabel();
            logotipoEmitente = new DevExpress.XtraReports.UI.XRPictureBox();
            dadosEmitente = new DevExpress.XtraReports.UI.XRRichText();
            TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
            BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
            bindingSource1 = new BindingSource(components);
            toDescricao = new DevExpress.XtraReports.UI.CalculatedField();
            objetos = new DevExpress.XtraReports.UI.DetailReportBand();
            Detail2 = new DevExpress.XtraReports.UI.DetailBand();
            TituloAno = new DevExpress.XtraReports.UI.XRLabel();
            TituloMarca = new DevExpress.XtraReports.UI.XRLabel();
            TituloRenavam = new DevExpress.XtraReports.UI.XRLabel();
            TituloModelo = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel86 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel87 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel90 = new DevExpress.XtraReports.UI.XRLabel();
            InformacaoMarca = new DevExpress.XtraReports.UI.XRLabel();
            InformacaoModelo = new DevExpress.XtraReports.UI.XRLabel();
            InformacaoAno = new DevExpress.XtraReports.UI.XRLabel();
            TituloDataGarantia = new DevExpress.XtraReports.UI.XRLabel();
            InformacaoDataGarantia = new DevExpress.XtraReports.UI.XRLabel();
            xrRichText2 = new DevExpress.XtraReports.UI.XRRichText();
            InformacaoPlaca = new DevExpress.XtraReports.UI.XRLabel();
            InformacaoRenavam = new DevExpress.XtraReports.UI.XRLabel();
            SubBand1 = new DevExpress.XtraReports.UI.SubBand();
            xrLabel107 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel109 = new DevExpress.XtraReports.UI.XRLabel();
            GroupHeader2 = new DevExpress.XtraReports.UI.GroupHeaderBand();
            xrLabel14 = new DevExpress.XtraReports.UI.XRLabel();
            DetailReport = new DevExpress.XtraReports.UI.DetailReportBand();
            Detail1 = new DevExpress.XtraReports.UI.DetailBand();
            xrLabel3 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel9 = new DevExpress.XtraReports.UI.XRLabel();
            DetailReport2 = new DevExpress.XtraReports.UI.DetailReportBand();
            Detail3 = new DevExpress.XtraReports.UI.DetailBand();
            xrLabel10 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel23 = new DevExpress.XtraReports.UI.XRLabel();
            ReportFooter = new DevExpress.XtraReports.UI.ReportFooterBand();
            lblMensagemFixaRodape = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel102 = new DevExpress.XtraReports.UI.XRLabel();
            termino = new DevExpress.XtraReports.UI.CalculatedField();
            entrega = new DevExpress.XtraReports.UI.CalculatedField();
            xrCrossBandLine1 = new DevExpress.XtraReports.UI.XRCrossBandLine();
            PageFooter = new DevExpress.XtraReports.UI.PageFooterBand();
            lblMensagemRodape = new DevExpress.XtraReports.UI.XRLabel();
            xrCrossBandLine2 = new DevExpress.XtraReports.UI.XRCrossBandLine();
            animais = new DevExpress.XtraReports.UI.DetailReportBand();
            Detail4 = new DevExpress.XtraReports.UI.DetailBand();
            xrLabel39 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel38 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel35 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel30 = new DevExpress.XtraReports.UI.XRLabel();
            GroupHeader1 = new DevExpress.XtraReports.UI.GroupHeaderBand();
            xrLabel24 = new DevExpress.XtraReports.UI.XRLabel();
            DetailReport4 = new DevExpress.XtraReports.UI.DetailReportBand();
            Detail5 = new DevExpress.XtraReports.UI.DetailBand();
            xrLabel37 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel36 = new DevExpress.XtraReports.UI.XRLabel();
            ((System.ComponentModel.ISupportInitialize)dadosEmitente).BeginInit();
            ((System.ComponentModel.ISupportInitialize)bindingSource1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)xrRichText2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this).BeginInit();
            // 
            // Detail
            // 
            Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
                xrLabel27, xrLabel28, xrLabel26, xrLabel25, xrLabel17, xrLabel15, xrLabel22, xrLabel18, xrLabel20, xrLabel6,
                xrLabel7, xrLabel12, xrLabel8, xrLabel4, xrLabel2, xrLabel5, lblDataPrevisao, xrLabel19, xrLabel31, xrLabel21,
                xrLabel13, xrLabel11, xrLabel33, xrLabel32, xrLabel1, xrLabel45, xrLabel43, xrLabel34, xrLabel29, xrLabel50,
                xrLabel49, xrLabel48, xrLabel47, xrLabel52, xrLabel51, xrLabel59, xrLabel58, xrLabel57, xrLabel56, xrLabel16,
                xrLabel53, logotipoEmitente, dadosEmitente});
            Detail.Dpi = 254F;
            Detail.HeightF = 795.9482F;
            Detail.Name = "Detail";
            Detail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            Detail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrLabel27
            // 
            xrLabel27.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel27.Dpi = 254F;
            xrLabel27.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            xrLabel27.LocationFloat = new DevExpress.Utils.PointFloat(1.699993F, 498.4586F);
            xrLabel27.Name = "xrLabel27";
            xrLabel27.Padding = new DevExpress.XtraPrinting.PaddingInfo(10, 0, 0, 0, 254F);
            xrLabel27.SizeF = new System.Drawing.SizeF(162.4302F, 60.00006F);
            xrLabel27.StylePriority.UseBorders = false;
            xrLabel27.StylePriority.UseFont = false;
            xrLabel27.StylePriority.UsePadding = false;
            xrLabel27.StylePriority.UseTextAlignment = false;
            xrLabel27.Text = "Fantasia:";
            xrLabel27.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel28
            // 
            xrLabel28.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel28.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
                new DevExpress.XtraReports.UI.XRBinding("Text", null, "Pessoa.Juridica.NomeFantasia")});
            xrLabel28.Dpi = 254F;
            xrLabel28.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            xrLabel28.LocationFloat = new DevExpress.Utils.PointFloat(163.554F, 498.4586F);
            xrLabel28.Name = "xrLabel28";
            xrLabel28.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel28.SizeF = new System.Drawing.SizeF(1735.946F, 59.99997F);
            xrLabel28.StylePriority.UseBorders = false;
            xrLabel28.StylePriority.UseFont = false;
            xrLabel28.StylePriority.UseTextAlignment = false;
            xrLabel28.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            xrLabel28.WordWrap = false;
            // 
            // xrLabel26
            // 
            xrLabel26.Borders = (DevExpress.XtraPrinting.BorderSide)(DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom);
            xrLabel26.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
                new DevExpress.XtraReports.UI.XRBinding("Text", null, "Pessoa.Ie.Numero")});
            xrLabel26.Dpi = 254F;
            xrLabel26.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            xrLabel26.LocationFloat = new DevExpress.Utils.PointFloat(1575.199F, 438.4585F);
            xrLabel26.Name = "xrLabel26";
            xrLabel26.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel26.SizeF = new System.Drawing.SizeF(321.3007F, 60.00006F);
            xrLabel26.StylePriority.UseBorders = false;
            xrLabel26.StylePriority.UseFont = false;
            xrLabel26.StylePriority.UseTextAlignment = false;
            xrLabel26.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel25
            // 
            xrLabel25.Borders = (DevExpress.XtraPrinting.BorderSide)(DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom);
            xrLabel25.Dpi = 254F;
            xrLabel25.Font = new System.Drawing.Font("Segoe UI", 9F);
            xrLabel25.LocationFloat = new DevExpress.Utils.PointFloat(1527.973F, 438.4584F);
            xrLabel25.Name = "xrLabel25";
            xrLabel25.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel25.SizeF = new System.Drawing.SizeF(47.22607F, 60F);
            xrLabel25.StylePriority.UseBorders = false;
            xrLabel25.StylePriority.UseFont = false;
            xrLabel25.StylePriority.UseTextAlignment = false;
            xrLabel25.Text = "IE:";
            xrLabel25.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLabel17
            // 
            xrLabel17.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel17.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
                new DevExpress.XtraReports.UI.XRBinding("Text", null, "Pessoa.CelularesToText")});
            xrLabel17.Dpi = 254F;
            xrLabel17.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            xrLabel17.LocationFloat = new DevExpress.Utils.PointFloat(747.5864F, 558.4586F);
            xrLabel17.Name = "xrLabel17";
            xrLabel17.Padding = new DevExpress.XtraPrinting.PaddingInfo(21, 0, 0, 0, 254F);
            xrLabel17.SizeF = new System.Drawing.SizeF(1148.914F, 59.99991F);
            xrLabel17.StylePriority.UseBorders = false;
            xrLabel17.StylePriority.UseFont = false;
            xrLabel17.StylePriority.UsePadding = false;
            xrLabel17.StylePriority.UseTextAlignment = false;
            xrLabel17.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel15
            // 
            xrLabel15.Borders = (DevExpress.XtraPrinting.BorderSide)(DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom);
            xrLabel15.Dpi = 254F;
            xrLabel15.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            xrLabel15.LocationFloat = new DevExpress.Utils.PointFloat(526.2352F, 558.4585F);
            xrLabel15.Name = "xrLabel15";
            xrLabel15.Padding = new DevExpress.XtraPrinting.PaddingInfo(21, 0, 0, 0, 254F);
            xrLabel15.SizeF = new System.Drawing.SizeF(221.3512F, 60.00009F);
            xrLabel15.StylePriority.UseBorders = false;
            xrLabel15.StylePriority.UseFont = false;
            xrLabel15.StylePriority.UsePadding = false;
            xrLabel15.StylePriority.UseTextAlignment = false;
            xrLabel15.Text = "Celular(es):";
            xrLabel15.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel22
            // 
            xrLabel22.Borders = (DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Right) | DevExpress.XtraPrinting.BorderSide.Bottom);
            xrLabel22.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
                new DevExpress.XtraReports.UI.XRBinding("Text", null, "Pessoa.CpfCnpj")});
            xrLabel22.Dpi = 254F;
            xrLabel22.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            xrLabel22.LocationFloat = new DevExpress.Utils.PointFloat(1164.243F, 438.4585F);
            xrLabel22.Name = "xrLabel22";
            xrLabel22.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel22.SizeF = new System.Drawing.SizeF(363.7303F, 60.00006F);
            xrLabel22.StylePriority.UseBorders = false;
            xrLabel22.StylePriority.UseFont = false;
            xrLabel22.StylePriority.UseTextAlignment = false;
            xrLabel22.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel18
            // 
            xrLabel18.Borders = (DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Right) | DevExpress.XtraPrinting.BorderSide.Bottom);
            xrLabel18.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
                new DevExpress.XtraReports.UI.XRBinding("Text", null, "Pessoa.Nome")});
            xrLabel18.Dpi = 254F;
            xrLabel18.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            xrLabel18.LocationFloat = new DevExpress.Utils.PointFloat(164.1303F, 438.4585F);
            xrLabel18.Name = "xrLabel18";
            xrLabel18.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel18.SizeF = new System.Drawing.SizeF(845.0917F, 59.99997F);
            xrLabel18.StylePriority.UseBorders = false;
            xrLabel18.StylePriority.UseFont = false;
            xrLabel18.StylePriority.UseTextAlignment = false;
            xrLabel18.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            xrLabel18.WordWrap = false;
            // 
            // xrLabel20
            // 
            xrLabel20.Borders = (DevExpress.XtraPrinting.BorderSide)(DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom);
            xrLabel20.Dpi = 254F;
            xrLabel20.Font = new System.Drawing.Font("Segoe UI", 9F);
            xrLabel20.LocationFloat = new DevExpress.Utils.PointFloat(1009.222F, 438.4585F);
            xrLabel20.Name = "xrLabel20";
            xrLabel20.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel20.SizeF = new System.Drawing.SizeF(155.0212F, 60F);
            xrLabel20.StylePriority.UseBorders = false;
            xrLabel20.StylePriority.UseFont = false;
            xrLabel20.StylePriority.UseTextAlignment = false;
            xrLabel20.Text = "CNPJ/CPF:";
            xrLabel20.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLabel6
            // 
            xrLabel6.Borders = (DevExpress.XtraPrinting.BorderSide)(DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom);
            xrLabel6.Dpi = 254F;
            xrLabel6.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            xrLabel6.LocationFloat = new DevExpress.Utils.PointFloat(1.699983F, 438.4585F);
            xrLabel6.Name = "xrLabel6";
            xrLabel6.Padding = new DevExpress.XtraPrinting.PaddingInfo(10, 0, 0, 0, 254F);
            xrLabel6.SizeF = new System.Drawing.SizeF(162.4302F, 60.00006F);
            xrLabel6.StylePriority.UseBorders = false;
            xrLabel6.StylePriority.UseFont = false;
            xrLabel6.StylePriority.UsePadding = false;
            xrLabel6.StylePriority.UseTextAlignment = false;
            xrLabel6.Text = "Cliente:";
            xrLabel6.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel7
            // 
            xrLabel7.Borders = DevExpress.XtraPrinting.BorderSide.None;
            xrLabel7.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
                new DevExpress.XtraReports.UI.XRBinding("Text", null, "TecnicoResponsavel.Nome")});
            xrLabel7.Dpi = 254F;
            xrLabel7.Font = new System.Drawing.Font("Segoe UI", 10F);
            xrLabel7.LocationFloat = new DevExpress.Utils.PointFloat(1296.633F, 319.6666F);
            xrLabel7.Name = "xrLabel7";
            xrLabel7.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel7.SizeF = new System.Drawing.SizeF(599.8669F, 118.7918F);
            xrLabel7.StylePriority.UseBorders = false;
            xrLabel7.StylePriority.UseFont = false;
            xrLabel7.StylePriority.UseTextAlignment = false;
            xrLabel7.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel12
            // 
            xrLabel12.Borders = DevExpress.XtraPrinting.BorderSide.Left;
            xrLabel12.Dpi = 254F;
            xrLabel12.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            xrLabel12.LocationFloat = new DevExpress.Utils.PointFloat(933.5803F, 319.6667F);
            xrLabel12.Name = "xrLabel12";
            xrLabel12.Padding = new DevExpress.XtraPrinting.PaddingInfo(21, 0, 0, 0, 254F);
            xrLabel12.SizeF = new System.Drawing.SizeF(363.0527F, 118.7918F);
            xrLabel12.StylePriority.UseBorders = false;
            xrLabel12.StylePriority.UseFont = false;
            xrLabel12.StylePriority.UsePadding = false;
            xrLabel12.StylePriority.UseTextAlignment = false;
            xrLabel12.Text = "Técnico responsável:";
            xrLabel12.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel8
            // 
            xrLabel8.Borders = (DevExpress.XtraPrinting.BorderSide)(DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom);
            xrLabel8.Dpi = 254F;
            xrLabel8.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            xrLabel8.LocationFloat = new DevExpress.Utils.PointFloat(1.699993F, 0F);
            xrLabel8.Name = "xrLabel8";
            xrLabel8.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel8.SizeF = new System.Drawing.SizeF(1894.8F, 75.9166F);
            xrLabel8.StylePriority.UseBorders = false;
            xrLabel8.StylePriority.UseFont = false;
            xrLabel8.StylePriority.UseTextAlignment = false;
            xrLabel8.Text = "COMPROVANTE DE ENTREGA";
            xrLabel8.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLabel4
            // 
            xrLabel4.Borders = (DevExpress.XtraPrinting.BorderSide)(DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom);
            xrLabel4.Dpi = 254F;
            xrLabel4.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            xrLabel4.LocationFloat = new DevExpress.Utils.PointFloat(933.5802F, 261.1667F);
            xrLabel4.Name = "xrLabel4";
            xrLabel4.Padding = new DevExpress.XtraPrinting.PaddingInfo(20, 5, 0, 0, 254F);
            xrLabel4.SizeF = new System.Drawing.SizeF(193.1456F, 58.5F);
            xrLabel4.StylePriority.UseBorders = false;
            xrLabel4.StylePriority.UseFont = false;
            xrLabel4.StylePriority.UsePadding = false;
            xrLabel4.StylePriority.UseTextAlignment = false;
            xrLabel4.Text = "Previsão:";
            xrLabel4.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel2
            // 
            xrLabel2.Borders = (DevExpress.XtraPrinting.BorderSide)(DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom);
            xrLabel2.Dpi = 254F;
            xrLabel2.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            xrLabel2.LocationFloat = new DevExpress.Utils.PointFloat(933.5799F, 202.6667F);
            xrLabel2.Name = "xrLabel2";
            xrLabel2.Padding = new DevExpress.XtraPrinting.PaddingInfo(21, 0, 0, 0, 254F);
            xrLabel2.SizeF = new System.Drawing.SizeF(193.15F, 58.5F);
            xrLabel2.StylePriority.UseBorders = false;
            xrLabel2.StylePriority.UseFont = false;
            xrLabel2.StylePriority.UsePadding = false;
            xrLabel2.StylePriority.UseTextAlignment = false;
            xrLabel2.Text = "Emissão:";
            xrLabel2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel5
            // 
            xrLabel5.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel5.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
                new DevExpress.XtraReports.UI.XRBinding("Text", null, "DataHoraEmissao", "{0:dd/MM/yyyy HH:mm}")});
            xrLabel5.Dpi = 254F;
            xrLabel5.Font = new System.Drawing.Font("Segoe UI Semibold", 10F);
            xrLabel5.LocationFloat = new DevExpress.Utils.PointFloat(1126.73F, 202.6667F);
            xrLabel5.Name = "xrLabel5";
            xrLabel5.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel5.SizeF = new System.Drawing.SizeF(769.77F, 58.50003F);
            xrLabel5.StylePriority.UseBorders = false;
            xrLabel5.StylePriority.UseFont = false;
            xrLabel5.StylePriority.UseTextAlignment = false;
            xrLabel5.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // lblDataPrevisao
            // 
            lblDataPrevisao.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            lblDataPrevisao.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
                new DevExpress.XtraReports.UI.XRBinding("Text", null, "DataHoraPrevisao", "{0:dd/MM/yyyy HH:mm}")});
            lblDataPrevisao.Dpi = 254F;
            lblDataPrevisao.Font = new System.Drawing.Font("Segoe UI Semibold", 10F);
            lblDataPrevisao.LocationFloat = new DevExpress.Utils.PointFloat(1126.73F, 261.1667F);
            lblDataPrevisao.Name = "lblDataPrevisao";
            lblDataPrevisao.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            lblDataPrevisao.SizeF = new System.Drawing.SizeF(769.77F, 58.49997F);
            lblDataPrevisao.StylePriority.UseBorders = false;
            lblDataPrevisao.StylePriority.UseFont = false;
            lblDataPrevisao.StylePriority.UseTextAlignment = false;
            lblDataPrevisao.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel19
            // 
            xrLabel19.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel19.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
                new DevExpress.XtraReports.UI.XRBinding("Text", null, "Empresa.TelefonePrincipal.Numero", "{0:(###) ##### - ####}")});
            xrLabel19.Dpi = 254F;
            xrLabel19.Font = new System.Drawing.Font("Segoe UI Semibold", 10F);
            xrLabel19.LocationFloat = new DevExpress.Utils.PointFloat(1622.855F, 75.91671F);
            xrLabel19.Name = "xrLabel19";
            xrLabel19.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel19.SizeF = new System.Drawing.SizeF(273.645F, 68.24989F);
            xrLabel19.StylePriority.UseBorders = false;
            xrLabel19.StylePriority.UseFont = false;
            xrLabel19.StylePriority.UseTextAlignment = false;
            xrLabel19.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel31
            // 
            xrLabel31.Borders = (DevExpress.XtraPrinting.BorderSide)(DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom);
            xrLabel31.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
                new DevExpress.XtraReports.UI.XRBinding("Text", null, "Empresa.CpfCnpj")});
            xrLabel31.Dpi = 254F;
            xrLabel31.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            xrLabel31.LocationFloat = new DevExpress.Utils.PointFloat(1105.726F, 75.9166F);
            xrLabel31.Name = "xrLabel31";
            xrLabel31.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel31.SizeF = new System.Drawing.SizeF(355.7325F, 68.25F);
            xrLabel31.StylePriority.UseBorders = false;
            xrLabel31.StylePriority.UseFont = false;
            xrLabel31.StylePriority.UseTextAlignment = false;
            xrLabel31.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel21
            // 
            xrLabel21.Borders = (DevExpress.XtraPrinting.BorderSide)(DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom);
            xrLabel21.Dpi = 254F;
            xrLabel21.Font = new System.Drawing.Font("Segoe UI", 9F);
            xrLabel21.LocationFloat = new DevExpress.Utils.PointFloat(933.9502F, 75.9166F);
            xrLabel21.Name = "xrLabel21";
            xrLabel21.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel21.SizeF = new System.Drawing.SizeF(171.7761F, 68.25F);
            xrLabel21.StylePriority.UseBorders = false;
            xrLabel21.StylePriority.UseFont = false;
            xrLabel21.StylePriority.UseTextAlignment = false;
            xrLabel21.Text = "CPF/CNPJ:";
            xrLabel21.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLabel13
            // 
            xrLabel13.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel13.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
                new DevExpress.XtraReports.UI.XRBinding("Text", null, "Empresa.Nome")});
            xrLabel13.Dpi = 254F;
            xrLabel13.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            xrLabel13.LocationFloat = new DevExpress.Utils.PointFloat(163.554F, 75.91672F);
            xrLabel13.Name = "xrLabel13";
            xrLabel13.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel13.SizeF = new System.Drawing.SizeF(769.146F, 68.25002F);
            xrLabel13.StylePriority.UseBorders = false;
            xrLabel13.StylePriority.UseFont = false;
            xrLabel13.StylePriority.UseTextAlignment = false;
            xrLabel13.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel11
            // 
            xrLabel11.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel11.Dpi = 254F;
            xrLabel11.Font = new System.Drawing.Font("Segoe UI", 9F);
            xrLabel11.LocationFloat = new DevExpress.Utils.PointFloat(2.999991F, 75.91672F);
            xrLabel11.Name = "xrLabel11";
            xrLabel11.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel11.SizeF = new System.Drawing.SizeF(161.0068F, 68.25F);
            xrLabel11.StylePriority.UseBorders = false;
            xrLabel11.StylePriority.UseFont = false;
            xrLabel11.StylePriority.UseTextAlignment = false;
            xrLabel11.Text = "Emitente:";
            xrLabel11.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLabel33
            // 
            xrLabel33.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel33.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
                new DevExpress.XtraReports.UI.XRBinding("Text", null, "Numero", "{0:0000000000000}")});
            xrLabel33.Dpi = 254F;
            xrLabel33.Font = new System.Drawing.Font("Segoe UI Semibold", 10F);
            xrLabel33.LocationFloat = new DevExpress.Utils.PointFloat(1263.364F, 144.1667F);
            xrLabel33.Name = "xrLabel33";
            xrLabel33.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel33.SizeF = new System.Drawing.SizeF(633.136F, 58.5F);
            xrLabel33.StylePriority.UseBorders = false;
            xrLabel33.StylePriority.UseFont = false;
            xrLabel33.StylePriority.UseTextAlignment = false;
            xrLabel33.Text = "xrLabel21";
            xrLabel33.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLabel32
            // 
            xrLabel32.Borders = (DevExpress.XtraPrinting.BorderSide)(DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom);
            xrLabel32.Dpi = 254F;
            xrLabel32.Font = new System.Drawing.Font("Segoe UI", 9F);
            xrLabel32.LocationFloat = new DevExpress.Utils.PointFloat(933.5797F, 144.1667F);
            xrLabel32.Name = "xrLabel32";
            xrLabel32.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel32.SizeF = new System.Drawing.SizeF(329.7839F, 58.5F);
            xrLabel32.StylePriority.UseBorders = false;
            xrLabel32.StylePriority.UseFont = false;
            xrLabel32.StylePriority.UseTextAlignment = false;
            xrLabel32.Text = "Nº do documento:";
            xrLabel32.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLabel1
            // 
            xrLabel1.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel1.Dpi = 254F;
            xrLabel1.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            xrLabel1.LocationFloat = new DevExpress.Utils.PointFloat(1461.459F, 75.9166F);
            xrLabel1.Name = "xrLabel1";
            xrLabel1.Padding = new DevExpress.XtraPrinting.PaddingInfo(21, 0, 0, 0, 254F);
            xrLabel1.SizeF = new System.Drawing.SizeF(161.3958F, 68.25011F);
            xrLabel1.StylePriority.UseBorders = false;
            xrLabel1.StylePriority.UseFont = false;
            xrLabel1.StylePriority.UsePadding = false;
            xrLabel1.StylePriority.UseTextAlignment = false;
            xrLabel1.Text = "Telefone:";
            xrLabel1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel45
            // 
            xrLabel45.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel45.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
                new DevExpress.XtraReports.UI.XRBinding("Text", null, "Pessoa.EnderecoPrincipal.Numero")});
            xrLabel45.Dpi = 254F;
            xrLabel45.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            xrLabel45.LocationFloat = new DevExpress.Utils.PointFloat(1604.039F, 618.4585F);
            xrLabel45.Name = "xrLabel45";
            xrLabel45.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel45.SizeF = new System.Drawing.SizeF(292.4615F, 59.99988F);
            xrLabel45.StylePriority.UseBorders = false;
            xrLabel45.StylePriority.UseFont = false;
            xrLabel45.StylePriority.UseTextAlignment = false;
            xrLabel45.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel43
            // 
            xrLabel43.Borders = (DevExpress.XtraPrinting.BorderSide)(DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom);
            xrLabel43.Dpi = 254F;
            xrLabel43.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            xrLabel43.LocationFloat = new DevExpress.Utils.PointFloat(1426.133F, 618.4586F);
            xrLabel43.Name = "xrLabel43";
            xrLabel43.Padding = new DevExpress.XtraPrinting.PaddingInfo(21, 0, 0, 0, 254F);
            xrLabel43.SizeF = new System.Drawing.SizeF(177.9056F, 60F);
            xrLabel43.StylePriority.UseBorders = false;
            xrLabel43.StylePriority.UseFont = false;
            xrLabel43.StylePriority.UsePadding = false;
            xrLabel43.StylePriority.UseTextAlignment = false;
            xrLabel43.Text = "Número:";
            xrLabel43.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel34
            // 
            xrLabel34.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel34.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
                new DevExpress.XtraReports.UI.XRBinding("Text", null, "Pessoa.EnderecoPrincipal.Logradouro")});
            xrLabel34.Dpi = 254F;
            xrLabel34.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            xrLabel34.LocationFloat = new DevExpress.Utils.PointFloat(232.579F, 618.4586F);
            xrLabel34.Name = "xrLabel34";
            xrLabel34.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel34.SizeF = new System.Drawing.SizeF(1193.554F, 59.99994F);
            xrLabel34.StylePriority.UseBorders = false;
            xrLabel34.StylePriority.UseFont = false;
            xrLabel34.StylePriority.UseTextAlignment = false;
            xrLabel34.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel29
            // 
            xrLabel29.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel29.Dpi = 254F;
            xrLabel29.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            xrLabel29.LocationFloat = new DevExpress.Utils.PointFloat(0F, 618.4586F);
            xrLabel29.Name = "xrLabel29";
            xrLabel29.Padding = new DevExpress.XtraPrinting.PaddingInfo(10, 0, 0, 0, 254F);
            xrLabel29.SizeF = new System.Drawing.SizeF(232.579F, 59.99994F);
            xrLabel29.StylePriority.UseBorders = false;
            xrLabel29.StylePriority.UseFont = false;
            xrLabel29.StylePriority.UsePadding = false;
            xrLabel29.StylePriority.UseTextAlignment = false;
            xrLabel29.Text = "Logradouro:";
            xrLabel29.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel50
            // 
            xrLabel50.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel50.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
                new DevExpress.XtraReports.UI.XRBinding("Text", null, "Pessoa.EnderecoPrincipal.Bairro")});
            xrLabel50.Dpi = 254F;
            xrLabel50.Font = new System.Drawing.Font("Segoe UI", 10F);
            xrLabel50.LocationFloat = new DevExpress.Utils.PointFloat(508.9458F, 675.9482F);
            xrLabel50.Name = "xrLabel50";
            xrLabel50.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel50.SizeF = new System.Drawing.SizeF(425.0044F, 59.99988F);
            xrLabel50.StylePriority.UseBorders = false;
            xrLabel50.StylePriority.UseFont = false;
            xrLabel50.StylePriority.UseTextAlignment = false;
            xrLabel50.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel49
            // 
            xrLabel49.Borders = (DevExpress.XtraPrinting.BorderSide)(DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom);
            xrLabel49.Dpi = 254F;
            xrLabel49.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            xrLabel49.LocationFloat = new DevExpress.Utils.PointFloat(368.3928F, 675.9482F);
            xrLabel49.Name = "xrLabel49";
            xrLabel49.Padding = new DevExpress.XtraPrinting.PaddingInfo(21, 0, 0, 0, 254F);
            xrLabel49.SizeF = new System.Drawing.SizeF(140.553F, 60F);
            xrLabel49.StylePriority.UseBorders = false;
            xrLabel49.StylePriority.UseFont = false;
            xrLabel49.StylePriority.UsePadding = false;
            xrLabel49.StylePriority.UseTextAlignment = false;
            xrLabel49.Text = "Bairro:";
            xrLabel49.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel48
            // 
            xrLabel48.Borders = DevExpress.XtraPrinting.BorderSide.None;
            xrLabel48.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
                new DevExpress.XtraReports.UI.XRBinding("Text", null, "Pessoa.EnderecoPrincipal.Complemento")});
            xrLabel48.Dpi = 254F;
            xrLabel48.Font = new System.Drawing.Font("Segoe UI", 10F);
            xrLabel48.LocationFloat = new DevExpress.Utils.PointFloat(562.1682F, 735.9482F);
            xrLabel48.Name = "xrLabel48";
            xrLabel48.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel48.SizeF = new System.Drawing.SizeF(1334.332F, 59.99994F);
            xrLabel48.StylePriority.UseBorders = false;
            xrLabel48.StylePriority.UseFont = false;
            xrLabel48.StylePriority.UseTextAlignment = false;
            xrLabel48.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel47
            // 
            xrLabel47.Borders = DevExpress.XtraPrinting.BorderSide.Left;
            xrLabel47.Dpi = 254F;
            xrLabel47.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            xrLabel47.LocationFloat = new DevExpress.Utils.PointFloat(294.7274F, 735.9482F);
            xrLabel47.Name = "xrLabel47";
            xrLabel47.Padding = new DevExpress.XtraPrinting.PaddingInfo(21, 0, 0, 0, 254F);
            xrLabel47.SizeF = new System.Drawing.SizeF(267.4406F, 60F);
            xrLabel47.StylePriority.UseBorders = false;
            xrLabel47.StylePriority.UseFont = false;
            xrLabel47.StylePriority.UsePadding = false;
            xrLabel47.StylePriority.UseTextAlignment = false;
            xrLabel47.Text = "Complemento:";
            xrLabel47.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel52
            // 
            xrLabel52.Borders = DevExpress.XtraPrinting.BorderSide.None;
            xrLabel52.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
                new DevExpress.XtraReports.UI.XRBinding("Text", null, "Pessoa.EnderecoPrincipal.Municipio.UF.Sigla")});
            xrLabel52.Dpi = 254F;
            xrLabel52.Font = new System.Drawing.Font("Segoe UI", 10F);
            xrLabel52.LocationFloat = new DevExpress.Utils.PointFloat(105.7332F, 735.9482F);
            xrLabel52.Name = "xrLabel52";
            xrLabel52.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel52.SizeF = new System.Drawing.SizeF(188.9942F, 59.99982F);
            xrLabel52.StylePriority.UseBorders = false;
            xrLabel52.StylePriority.UseFont = false;
            xrLabel52.StylePriority.UseTextAlignment = false;
            xrLabel52.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel51
            // 
            xrLabel51.Borders = DevExpress.XtraPrinting.BorderSide.None;
            xrLabel51.Dpi = 254F;
            xrLabel51.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            xrLabel51.LocationFloat = new DevExpress.Utils.PointFloat(2.694105F, 735.9482F);
            xrLabel51.Name = "xrLabel51";
            xrLabel51.Padding = new DevExpress.XtraPrinting.PaddingInfo(10, 0, 0, 0, 254F);
            xrLabel51.SizeF = new System.Drawing.SizeF(103.0391F, 59.99994F);
            xrLabel51.StylePriority.UseBorders = false;
            xrLabel51.StylePriority.UseFont = false;
            xrLabel51.StylePriority.UsePadding = false;
            xrLabel51.StylePriority.UseTextAlignment = false;
            xrLabel51.Text = "UF:";
            xrLabel51.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel59
            // 
            xrLabel59.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel59.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
                new DevExpress.XtraReports.UI.XRBinding("Text", null, "Pessoa.EnderecoPrincipal.Municipio.Nome")});
            xrLabel59.Dpi = 254F;
            xrLabel59.Font = new System.Drawing.Font("Segoe UI", 10F);
            xrLabel59.LocationFloat = new DevExpress.Utils.PointFloat(1110.743F, 675.9485F);
            xrLabel59.Name = "xrLabel59";
            xrLabel59.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel59.SizeF = new System.Drawing.SizeF(785.757F, 59.99994F);
            xrLabel59.StylePriority.UseBorders = false;
            xrLabel59.StylePriority.UseFont = false;
            xrLabel59.StylePriority.UseTextAlignment = false;
            xrLabel59.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel58
            // 
            xrLabel58.Borders = (DevExpress.XtraPrinting.BorderSide)(DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom);
            xrLabel58.Dpi = 254F;
            xrLabel58.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            xrLabel58.LocationFloat = new DevExpress.Utils.PointFloat(932.8373F, 675.9485F);
            xrLabel58.Name = "xrLabel58";
            xrLabel58.Padding = new DevExpress.XtraPrinting.PaddingInfo(21, 0, 0, 0, 254F);
            xrLabel58.SizeF = new System.Drawing.SizeF(177.9056F, 60F);
            xrLabel58.StylePriority.UseBorders = false;
            xrLabel58.StylePriority.UseFont = false;
            xrLabel58.StylePriority.UsePadding = false;
            xrLabel58.StylePriority.UseTextAlignment = false;
            xrLabel58.Text = "Cidade:";
            xrLabel58.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel57
            // 
            xrLabel57.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel57.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
                new DevExpress.XtraReports.UI.XRBinding("Text", null, "Pessoa.EnderecoPrincipal.Cep")});
            xrLabel57.Dpi = 254F;
            xrLabel57.Font = new System.Drawing.Font("Segoe UI", 10F);
            xrLabel57.LocationFloat = new DevExpress.Utils.PointFloat(126.1496F, 675.9482F);
            xrLabel57.Name = "xrLabel57";
            xrLabel57.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel57.SizeF = new System.Drawing.SizeF(242.2432F, 59.99994F);
            xrLabel57.StylePriority.UseBorders = false;
            xrLabel57.StylePriority.UseFont = false;
            xrLabel57.StylePriority.UseTextAlignment = false;
            xrLabel57.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel56
            // 
            xrLabel56.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel56.Dpi = 254F;
            xrLabel56.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            xrLabel56.LocationFloat = new DevExpress.Utils.PointFloat(2.694105F, 675.9482F);
            xrLabel56.Name = "xrLabel56";
            xrLabel56.Padding = new DevExpress.XtraPrinting.PaddingInfo(10, 0, 0, 0, 254F);
            xrLabel56.SizeF = new System.Drawing.SizeF(123.4553F, 60F);
            xrLabel56.StylePriority.UseBorders = false;
            xrLabel56.StylePriority.UseFont = false;
            xrLabel56.StylePriority.UsePadding = false;
            xrLabel56.StylePriority.UseTextAlignment = false;
            xrLabel56.Text = "CEP:";
            xrLabel56.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel16
            // 
            xrLabel16.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel16.Dpi = 254F;
            xrLabel16.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            xrLabel16.LocationFloat = new DevExpress.Utils.PointFloat(0F, 558.4585F);
            xrLabel16.Name = "xrLabel16";
            xrLabel16.Padding = new DevExpress.XtraPrinting.PaddingInfo(10, 0, 0, 0, 254F);
            xrLabel16.SizeF = new System.Drawing.SizeF(179.0179F, 60.00006F);
            xrLabel16.StylePriority.UseBorders = false;
            xrLabel16.StylePriority.UseFont = false;
            xrLabel16.StylePriority.UsePadding = false;
            xrLabel16.StylePriority.UseTextAlignment = false;
            xrLabel16.Text = "Telefone:";
            xrLabel16.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel53
            // 
            xrLabel53.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel53.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
                new DevExpress.XtraReports.UI.XRBinding("Text", null, "Pessoa.TelefonePrincipal.Numero")});
            xrLabel53.Dpi = 254F;
            xrLabel53.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            xrLabel53.LocationFloat = new DevExpress.Utils.PointFloat(179.0179F, 558.4586F);
            xrLabel53.Name = "xrLabel53";
            xrLabel53.Padding = new DevExpress.XtraPrinting.PaddingInfo(21, 0, 0, 0, 254F);
            xrLabel53.SizeF = new System.Drawing.SizeF(347.2173F, 60F);
            xrLabel53.StylePriority.UseBorders = false;
            xrLabel53.StylePriority.UseFont = false;
            xrLabel53.StylePriority.UsePadding = false;
            xrLabel53.StylePriority.UseTextAlignment = false;
            xrLabel53.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // logotipoEmitente
            // 
            logotipoEmitente.Borders = DevExpress.XtraPrinting.BorderSide.None;
            logotipoEmitente.Dpi = 254F;
            logotipoEmitente.LocationFloat = new DevExpress.Utils.PointFloat(2.7F, 159.1667F);
            logotipoEmitente.Name = "logotipoEmitente";
            logotipoEmitente.SizeF = new System.Drawing.SizeF(930F, 260F);
            logotipoEmitente.Sizing = DevExpress.XtraPrinting.ImageSizeMode.StretchImage;
            logotipoEmitente.StylePriority.UseBorders = false;
            // 
            // dadosEmitente
            // 
            dadosEmitente.Borders = DevExpress.XtraPrinting.BorderSide.None;
            dadosEmitente.CanGrow = false;
            dadosEmitente.Dpi = 254F;
            dadosEmitente.Font = new System.Drawing.Font("Segoe UI Semibold", 10F);
            dadosEmitente.LocationFloat = new DevExpress.Utils.PointFloat(0F, 144.1666F);
            dadosEmitente.Name = "dadosEmitente";
            dadosEmitente.Padding = new DevExpress.XtraPrinting.PaddingInfo(20, 20, 20, 20, 254F);
            dadosEmitente.SerializableRtfString = resources.GetString("dadosEmitente.SerializableRtfString");
            dadosEmitente.SizeF = new System.Drawing.SizeF(933.5798F, 294.2918F);
            dadosEmitente.StylePriority.UseBorders = false;
            dadosEmitente.StylePriority.UseFont = false;
            dadosEmitente.StylePriority.UsePadding = false;
            // 
            // TopMargin
            // 
            TopMargin.Dpi = 254F;
            TopMargin.HeightF = 102F;
            TopMargin.Name = "TopMargin";
            TopMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            TopMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // BottomMargin
            // 
            BottomMargin.Dpi = 254F;
            BottomMargin.HeightF = 102F;
            BottomMargin.Name = "BottomMargin";
            BottomMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            BottomMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // bindingSource1
            // 
            bindingSource1.DataSource = typeof(MovimentacaoDto);
            // 
            // toDescricao
            // 
            toDescricao.DataMember = "Itens";
            toDescricao.Expression = "Iif([Cancelado], Concat('(Cancelado)', [ProdutoServico.Descricao]), [ProdutoServico.Descricao])";
            toDescricao.Name = "toDescricao";
            // 
            // objetos
            // 
            objetos.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
                Detail2, GroupHeader2, DetailReport, DetailReport2});
            objetos.DataMember = "Objetos";
            objetos.DataSource = bindingSource1;
            objetos.Dpi = 254F;
            objetos.Level = 1;
            objetos.Name = "objetos";
            objetos.Visible = false;
            // 
            // Detail2
            // 
            Detail2.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
                TituloAno, TituloMarca, TituloRenavam, TituloModelo, xrLabel86, xrLabel87, xrLabel90, InformacaoMarca,
                InformacaoModelo, InformacaoAno, TituloDataGarantia, InformacaoDataGarantia, xrRichText2, InformacaoPlaca, InformacaoRenavam});
            Detail2.Dpi = 254F;
            Detail2.HeightF = 251F;
            Detail2.Name = "Detail2";
            Detail2.SubBands.AddRange(new DevExpress.XtraReports.UI.SubBand[] {
                SubBand1});
            // 
            // TituloAno
            // 
            TituloAno.Dpi = 254F;
            TituloAno.Font = new System.Drawing.Font("Segoe UI", 9F);
            TituloAno.LocationFloat = new DevExpress.Utils.PointFloat(1144.802F, 200.0001F);
            TituloAno.Name = "TituloAno";
            TituloAno.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            TituloAno.SizeF = new System.Drawing.SizeF(108.093F, 49.99998F);
            TituloAno.StylePriority.UseFont = false;
            TituloAno.StylePriority.UseTextAlignment = false;
            TituloAno.Text = "Ano:";
            TituloAno.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            TituloAno.Visible = false;
            // 
            // TituloMarca
            // 
            TituloMarca.Dpi = 254F;
            TituloMarca.Font = new System.Drawing.Font("Segoe UI", 9F);
            TituloMarca.LocationFloat = new DevExpress.Utils.PointFloat(1145.63F, 50.00002F);
            TituloMarca.Name = "TituloMarca";
            TituloMarca.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            TituloMarca.SizeF = new System.Drawing.SizeF(107.2641F, 50F);
            TituloMarca.StylePriority.UseFont = false;
            TituloMarca.StylePriority.UseTextAlignment = false;
            TituloMarca.Text = "Marca:";
            TituloMarca.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // TituloRenavam
            // 
            TituloRenavam.Borders = DevExpress.XtraPrinting.BorderSide.None;
            TituloRenavam.Dpi = 254F;
            TituloRenavam.Font = new System.Drawing.Font("Segoe UI", 9F);
            TituloRenavam.LocationFloat = new DevExpress.Utils.PointFloat(3.448917F, 200.0001F);
            TituloRenavam.Name = "TituloRenavam";
            TituloRenavam.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            TituloRenavam.SizeF = new System.Drawing.SizeF(159.7345F, 49.99998F);
            TituloRenavam.StylePriority.UseBorders = false;
            TituloRenavam.StylePriority.UseFont = false;
            TituloRenavam.StylePriority.UseTextAlignment = false;
            TituloRenavam.Text = "Renavam:";
            TituloRenavam.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            TituloRenavam.Visible = false;
            // 
            // TituloModelo
            // 
            TituloModelo.Borders = DevExpress.XtraPrinting.BorderSide.None;
            TituloModelo.Dpi = 254F;
            TituloModelo.Font = new System.Drawing.Font("Segoe UI", 9F);
            TituloModelo.LocationFloat = new DevExpress.Utils.PointFloat(3.448917F, 50.00002F);
            TituloModelo.Name = "TituloModelo";
            TituloModelo.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            TituloModelo.SizeF = new System.Drawing.SizeF(133.388F, 50.00002F);
            TituloModelo.StylePriority.UseBorders = false;
            TituloModelo.StylePriority.UseFont = false;
            TituloModelo.StylePriority.UseTextAlignment = false;
            TituloModelo.Text = "Modelo:";
            TituloModelo.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel86
            // 
            xrLabel86.Borders = DevExpress.XtraPrinting.BorderSide.None;
            xrLabel86.Dpi = 254F;
            xrLabel86.Font = new System.Drawing.Font("Segoe UI", 9F);
            xrLabel86.LocationFloat = new DevExpress.Utils.PointFloat(3.448877F, 150F);
            xrLabel86.Name = "xrLabel86";
            xrLabel86.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel86.SizeF = new System.Drawing.SizeF(192.5567F, 50F);
            xrLabel86.StylePriority.UseBorders = false;
            xrLabel86.StylePriority.UseFont = false;
            xrLabel86.StylePriority.UseTextAlignment = false;
            xrLabel86.Text = "Placa/Serial:";
            xrLabel86.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel87
            // 
            xrLabel87.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            xrLabel87.Dpi = 254F;
            xrLabel87.Font = new System.Drawing.Font("Segoe UI", 9F);
            xrLabel87.LocationFloat = new DevExpress.Utils.PointFloat(2.999991F, 0F);
            xrLabel87.Name = "xrLabel87";
            xrLabel87.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel87.SizeF = new System.Drawing.SizeF(317.1916F, 50F);
            xrLabel87.StylePriority.UseBorders = false;
            xrLabel87.StylePriority.UseFont = false;
            xrLabel87.StylePriority.UseTextAlignment = false;
            xrLabel87.Text = "Descrição do objeto:";
            xrLabel87.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel90
            // 
            xrLabel90.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            xrLabel90.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
                new DevExpress.XtraReports.UI.XRBinding("Text", null, "Objetos.Objeto.Descricao")});
            xrLabel90.Dpi = 254F;
            xrLabel90.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            xrLabel90.LocationFloat = new DevExpress.Utils.PointFloat(320.1916F, 0F);
            xrLabel90.Name = "xrLabel90";
            xrLabel90.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel90.SizeF = new System.Drawing.SizeF(1576.308F, 50F);
            xrLabel90.StylePriority.UseBorders = false;
            xrLabel90.StylePriority.UseFont = false;
            xrLabel90.StylePriority.UseTextAlignment = false;
            xrLabel90.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // InformacaoMarca
            // 
            InformacaoMarca.Borders = DevExpress.XtraPrinting.BorderSide.None;
            InformacaoMarca.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
                new DevExpress.XtraReports.UI.XRBinding("Text", null, "Objetos.Objeto.Marca")});
            InformacaoMarca.Dpi = 254F;
            InformacaoMarca.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            InformacaoMarca.LocationFloat = new DevExpress.Utils.PointFloat(1252.895F, 50.00002F);
            InformacaoMarca.Name = "InformacaoMarca";
            InformacaoMarca.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            InformacaoMarca.SizeF = new System.Drawing.SizeF(643.605F, 50F);
            InformacaoMarca.StylePriority.UseBorders = false;
            InformacaoMarca.StylePriority.UseFont = false;
            InformacaoMarca.StylePriority.UseTextAlignment = false;
            InformacaoMarca.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // InformacaoModelo
            // 
            InformacaoModelo.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
                new DevExpress.XtraReports.UI.XRBinding("Text", null, "Objetos.Objeto.Modelo")});
            InformacaoModelo.Dpi = 254F;
            InformacaoModelo.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            InformacaoModelo.LocationFloat = new DevExpress.Utils.PointFloat(137.3453F, 50.00002F);
            InformacaoModelo.Name = "InformacaoModelo";
            InformacaoModelo.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            InformacaoModelo.SizeF = new System.Drawing.SizeF(1008.285F, 50F);
            InformacaoModelo.StylePriority.UseFont = false;
            InformacaoModelo.StylePriority.UseTextAlignment = false;
            InformacaoModelo.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // InformacaoAno
            // 
            InformacaoAno.Borders = DevExpress.XtraPrinting.BorderSide.None;
            InformacaoAno.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
                new DevExpress.XtraReports.UI.XRBinding("Text", null, "Objetos.Objeto.AnoFabricacao")});
            InformacaoAno.Dpi = 254F;
            InformacaoAno.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            InformacaoAno.LocationFloat = new DevExpress.Utils.PointFloat(1252.895F, 200.0001F);
            InformacaoAno.Name = "InformacaoAno";
            InformacaoAno.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            InformacaoAno.SizeF = new System.Drawing.SizeF(643.605F, 50.00002F);
            InformacaoAno.StylePriority.UseBorders = false;
            InformacaoAno.StylePriority.UseFont = false;
            InformacaoAno.StylePriority.UseTextAlignment = false;
            InformacaoAno.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            InformacaoAno.Visible = false;
            // 
            // TituloDataGarantia
            // 
            TituloDataGarantia.Borders = DevExpress.XtraPrinting.BorderSide.None;
            TituloDataGarantia.Dpi = 254F;
            TituloDataGarantia.Font = new System.Drawing.Font("Segoe UI", 9F);
            TituloDataGarantia.LocationFloat = new DevExpress.Utils.PointFloat(1144.63F, 150F);
            TituloDataGarantia.Name = "TituloDataGarantia";
            TituloDataGarantia.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            TituloDataGarantia.SizeF = new System.Drawing.SizeF(255.7334F, 50F);
            TituloDataGarantia.StylePriority.UseBorders = false;
            TituloDataGarantia.StylePriority.UseFont = false;
            TituloDataGarantia.StylePriority.UseTextAlignment = false;
            TituloDataGarantia.Text = "Data da Garantia:";
            TituloDataGarantia.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // InformacaoDataGarantia
            // 
            InformacaoDataGarantia.Borders = DevExpress.XtraPrinting.BorderSide.None;
            InformacaoDataGarantia.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
                new DevExpress.XtraReports.UI.XRBinding("Text", null, "Objetos.DataGarantia", "{0:dd/MM/yyyy}")});
            InformacaoDataGarantia.Dpi = 254F;
            InformacaoDataGarantia.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            InformacaoDataGarantia.LocationFloat = new DevExpress.Utils.PointFloat(1400.363F, 149.9999F);
            InformacaoDataGarantia.Name = "InformacaoDataGarantia";
            InformacaoDataGarantia.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            InformacaoDataGarantia.SizeF = new System.Drawing.SizeF(496.137F, 50.00002F);
            InformacaoDataGarantia.StylePriority.UseBorders = false;
            InformacaoDataGarantia.StylePriority.UseFont = false;
            InformacaoDataGarantia.StylePriority.UseTextAlignment = false;
            InformacaoDataGarantia.Text = "InformacaoDataGarantia";
            InformacaoDataGarantia.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrRichText2
            // 
            xrRichText2.Borders = DevExpress.XtraPrinting.BorderSide.None;
            xrRichText2.Dpi = 254F;
            xrRichText2.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            xrRichText2.LocationFloat = new DevExpress.Utils.PointFloat(3.448917F, 100F);
            xrRichText2.Name = "xrRichText2";
            xrRichText2.Padding = new DevExpress.XtraPrinting.PaddingInfo(4, 0, 3, 0, 254F);
            xrRichText2.SerializableRtfString = resources.GetString("xrRichText2.SerializableRtfString");
            xrRichText2.SizeF = new System.Drawing.SizeF(1893.051F, 50F);
            xrRichText2.StylePriority.UseBorders = false;
            xrRichText2.StylePriority.UseFont = false;
            xrRichText2.StylePriority.UsePadding = false;
            // 
            // InformacaoPlaca
            // 
            InformacaoPlaca.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
                new DevExpress.XtraReports.UI.XRBinding("Text", null, "Objetos.Objeto.ToTextPlacaSerial")});
            InformacaoPlaca.Dpi = 254F;
            InformacaoPlaca.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            InformacaoPlaca.LocationFloat = new DevExpress.Utils.PointFloat(196.0056F, 149.9999F);
            InformacaoPlaca.Name = "InformacaoPlaca";
            InformacaoPlaca.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            InformacaoPlaca.SizeF = new System.Drawing.SizeF(948.6245F, 50.00002F);
            InformacaoPlaca.StylePriority.UseFont = false;
            InformacaoPlaca.StylePriority.UseTextAlignment = false;
            InformacaoPlaca.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // InformacaoRenavam
            // 
            InformacaoRenavam.Borders = DevExpress.XtraPrinting.BorderSide.None;
            InformacaoRenavam.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
                new DevExpress.XtraReports.UI.XRBinding("Text", null, "Objetos.Objeto.Renavam")});
            InformacaoRenavam.Dpi = 254F;
            InformacaoRenavam.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            InformacaoRenavam.LocationFloat = new DevExpress.Utils.PointFloat(163.6918F, 200.0001F);
            InformacaoRenavam.Name = "InformacaoRenavam";
            InformacaoRenavam.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            InformacaoRenavam.SizeF = new System.Drawing.SizeF(980.9384F, 50F);
            InformacaoRenavam.StylePriority.UseBorders = false;
            InformacaoRenavam.StylePriority.UseFont = false;
            InformacaoRenavam.StylePriority.UseTextAlignment = false;
            InformacaoRenavam.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            InformacaoRenavam.Visible = false;
            // 
            // SubBand1
            // 
            SubBand1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
                xrLabel107, xrLabel109});
            SubBand1.Dpi = 254F;
            SubBand1.HeightF = 50.00005F;
            SubBand1.Name = "SubBand1";
            // 
            // xrLabel107
            // 
            xrLabel107.Borders = DevExpress.XtraPrinting.BorderSide.None;
            xrLabel107.Dpi = 254F;
            xrLabel107.Font = new System.Drawing.Font("Segoe UI", 9F);
            xrLabel107.LocationFloat = new DevExpress.Utils.PointFloat(3.000019F, 0F);
            xrLabel107.Name = "xrLabel107";
            xrLabel107.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel107.SizeF = new System.Drawing.SizeF(194.4121F, 49.99994F);
            xrLabel107.StylePriority.UseBorders = false;
            xrLabel107.StylePriority.UseFont = false;
            xrLabel107.StylePriority.UseTextAlignment = false;
            xrLabel107.Text = "Diagnóstico:";
            xrLabel107.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel109
            // 
            xrLabel109.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
                new DevExpress.XtraReports.UI.XRBinding("Text", null, "Objetos.Diagnostico")});
            xrLabel109.Dpi = 254F;
            xrLabel109.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            xrLabel109.LocationFloat = new DevExpress.Utils.PointFloat(3.000019F, 0F);
            xrLabel109.Multiline = true;
            xrLabel109.Name = "xrLabel109";
            xrLabel109.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel109.SizeF = new System.Drawing.SizeF(1893.5F, 50.00005F);
            xrLabel109.StylePriority.UseFont = false;
            xrLabel109.StylePriority.UseTextAlignment = false;
            xrLabel109.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            xrLabel109.BeforePrint += new System.Drawing.Printing.PrintEventHandler(xrLabel109_BeforePrint);
            // 
            // GroupHeader2
            // 
            GroupHeader2.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
                xrLabel14});
            GroupHeader2.Dpi = 254F;
            GroupHeader2.HeightF = 50F;
            GroupHeader2.Name = "GroupHeader2";
            // 
            // xrLabel14
            // 
            xrLabel14.BackColor = System.Drawing.Color.LightGray;
            xrLabel14.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            xrLabel14.Dpi = 254F;
            xrLabel14.Font = new System.Drawing.Font("Segoe UI", 8F, System.Drawing.FontStyle.Bold);
            xrLabel14.LocationFloat = new DevExpress.Utils.PointFloat(1.699993F, 0F);
            xrLabel14.Name = "xrLabel14";
            xrLabel14.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel14.SizeF = new System.Drawing.SizeF(1894.8F, 50F);
            xrLabel14.StylePriority.UseBackColor = false;
            xrLabel14.StylePriority.UseBorders = false;
            xrLabel14.StylePriority.UseFont = false;
            xrLabel14.StylePriority.UseTextAlignment = false;
            xrLabel14.Text = "Objetos";
            xrLabel14.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // DetailReport
            // 
            DetailReport.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
                Detail1});
            DetailReport.DataMember = "Objetos.Objeto.Personalizado.Campos";
            DetailReport.DataSource = bindingSource1;
            DetailReport.Dpi = 254F;
            DetailReport.FilterString = "[ExibirImpressao] = True";
            DetailReport.Level = 0;
            DetailReport.Name = "DetailReport";
            // 
            // Detail1
            // 
            Detail1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
                xrLabel3, xrLabel9});
            Detail1.Dpi = 254F;
            Detail1.HeightF = 48F;
            Detail1.Name = "Detail1";
            // 
            // xrLabel3
            // 
            xrLabel3.AutoWidth = true;
            xrLabel3.Borders = DevExpress.XtraPrinting.BorderSide.None;
            xrLabel3.CanGrow = false;
            xrLabel3.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
                new DevExpress.XtraReports.UI.XRBinding("Text", null, "Objetos.Objeto.Personalizado.Campos.TipoPersonalizado.Descricao", "{0}:")});
            xrLabel3.Dpi = 254F;
            xrLabel3.Font = new System.Drawing.Font("Segoe UI", 9F);
            xrLabel3.LocationFloat = new DevExpress.Utils.PointFloat(3.448917F, 0F);
            xrLabel3.Name = "xrLabel3";
            xrLabel3.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel3.SizeF = new System.Drawing.SizeF(485.9037F, 47.53111F);
            xrLabel3.StylePriority.UseBorders = false;
            xrLabel3.StylePriority.UseFont = false;
            xrLabel3.StylePriority.UseTextAlignment = false;
            xrLabel3.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            xrLabel3.TextTrimming = System.Drawing.StringTrimming.EllipsisCharacter;
            xrLabel3.WordWrap = false;
            // 
            // xrLabel9
            // 
            xrLabel9.AnchorHorizontal = DevExpress.XtraReports.UI.HorizontalAnchorStyles.Left;
            xrLabel9.Borders = DevExpress.XtraPrinting.BorderSide.None;
            xrLabel9.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
                new DevExpress.XtraReports.UI.XRBinding("Text", null, "Objetos.Objeto.Personalizado.Campos.ValorParaImpressao")});
            xrLabel9.Dpi = 254F;
            xrLabel9.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            xrLabel9.LocationFloat = new DevExpress.Utils.PointFloat(489.3526F, 0F);
            xrLabel9.Multiline = true;
            xrLabel9.Name = "xrLabel9";
            xrLabel9.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel9.SizeF = new System.Drawing.SizeF(1407.147F, 47.53111F);
            xrLabel9.StylePriority.UseBorders = false;
            xrLabel9.StylePriority.UseFont = false;
            xrLabel9.TextTrimming = System.Drawing.StringTrimming.EllipsisCharacter;
            // 
            // DetailReport2
            // 
            DetailReport2.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
                Detail3});
            DetailReport2.DataMember = "Objetos.Personalizado.Campos";
            DetailReport2.DataSource = bindingSource1;
            DetailReport2.Dpi = 254F;
            DetailReport2.Level = 1;
            DetailReport2.Name = "DetailReport2";
            // 
            // Detail3
            // 
            Detail3.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
                xrLabel10, xrLabel23});
            Detail3.Dpi = 254F;
            Detail3.HeightF = 48F;
            Detail3.Name = "Detail3";
            // 
            // xrLabel10
            // 
            xrLabel10.AutoWidth = true;
            xrLabel10.Borders = DevExpress.XtraPrinting.BorderSide.None;
            xrLabel10.CanGrow = false;
            xrLabel10.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
                new DevExpress.XtraReports.UI.XRBinding("Text", null, "Objetos.Personalizado.Campos.TipoPersonalizado.Descricao", "{0}:")});
            xrLabel10.Dpi = 254F;
            xrLabel10.Font = new System.Drawing.Font("Segoe UI", 9F);
            xrLabel10.LocationFloat = new DevExpress.Utils.PointFloat(3.448917F, 0F);
            xrLabel10.Name = "xrLabel10";
            xrLabel10.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel10.SizeF = new System.Drawing.SizeF(485.9037F, 47.53111F);
            xrLabel10.StylePriority.UseBorders = false;
            xrLabel10.StylePriority.UseFont = false;
            xrLabel10.StylePriority.UseTextAlignment = false;
            xrLabel10.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            xrLabel10.TextTrimming = System.Drawing.StringTrimming.EllipsisCharacter;
            xrLabel10.WordWrap = false;
            // 
            // xrLabel23
            // 
            xrLabel23.AnchorHorizontal = DevExpress.XtraReports.UI.HorizontalAnchorStyles.Left;
            xrLabel23.Borders = DevExpress.XtraPrinting.BorderSide.None;
            xrLabel23.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
                new DevExpress.XtraReports.UI.XRBinding("Text", null, "Objetos.Personalizado.Campos.ValorParaImpressao")});
            xrLabel23.Dpi = 254F;
            xrLabel23.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            xrLabel23.LocationFloat = new DevExpress.Utils.PointFloat(489.3526F, 0F);
            xrLabel23.Multiline = true;
            xrLabel23.Name = "xrLabel23";
            xrLabel23.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel23.SizeF = new System.Drawing.SizeF(1407.147F, 47.53111F);
            xrLabel23.StylePriority.UseBorders = false;
            xrLabel23.StylePriority.UseFont = false;
            xrLabel23.TextTrimming = System.Drawing.StringTrimming.EllipsisCharacter;
            // 
            // ReportFooter
            // 
            ReportFooter.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
                lblMensagemFixaRodape, xrLabel102});
            ReportFooter.Dpi = 254F;
            ReportFooter.HeightF = 145.06F;
            ReportFooter.Name = "ReportFooter";
            // 
            // lblMensagemFixaRodape
            // 
            lblMensagemFixaRodape.AnchorVertical = DevExpress.XtraReports.UI.VerticalAnchorStyles.Top;
            lblMensagemFixaRodape.AutoWidth = true;
            lblMensagemFixaRodape.Borders = DevExpress.XtraPrinting.BorderSide.None;
            lblMensagemFixaRodape.Dpi = 254F;
            lblMensagemFixaRodape.Font = new System.Drawing.Font("Segoe UI", 10F);
            lblMensagemFixaRodape.LocationFloat = new DevExpress.Utils.PointFloat(3.448911F, 122.6876F);
            lblMensagemFixaRodape.Name = "lblMensagemFixaRodape";
            lblMensagemFixaRodape.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            lblMensagemFixaRodape.SizeF = new System.Drawing.SizeF(1893.051F, 22.37238F);
            lblMensagemFixaRodape.StylePriority.UseBorders = false;
            lblMensagemFixaRodape.StylePriority.UseFont = false;
            lblMensagemFixaRodape.StylePriority.UseTextAlignment = false;
            lblMensagemFixaRodape.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrLabel102
            // 
            xrLabel102.AnchorVertical = DevExpress.XtraReports.UI.VerticalAnchorStyles.Top;
            xrLabel102.AutoWidth = true;
            xrLabel102.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            xrLabel102.Dpi = 254F;
            xrLabel102.Font = new System.Drawing.Font("Arial", 9F);
            xrLabel102.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrLabel102.Name = "xrLabel102";
            xrLabel102.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel102.SizeF = new System.Drawing.SizeF(1896.5F, 122.6876F);
            xrLabel102.StylePriority.UseBorders = false;
            xrLabel102.StylePriority.UseFont = false;
            xrLabel102.StylePriority.UseTextAlignment = false;
            xrLabel102.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomCenter;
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
            xrCrossBandLine1.EndBand = PageFooter;
            xrCrossBandLine1.EndPointFloat = new DevExpress.Utils.PointFloat(1896.5F, 0F);
            xrCrossBandLine1.LocationFloat = new DevExpress.Utils.PointFloat(1896.5F, 0F);
            xrCrossBandLine1.Name = "xrCrossBandLine1";
            xrCrossBandLine1.StartBand = Detail;
            xrCrossBandLine1.StartPointFloat = new DevExpress.Utils.PointFloat(1896.5F, 0F);
            xrCrossBandLine1.WidthF = 3.000244F;
            // 
            // PageFooter
            // 
            PageFooter.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
                lblMensagemRodape});
            PageFooter.Dpi = 254F;
            PageFooter.HeightF = 31.4108F;
            PageFooter.Name = "PageFooter";
            // 
            // lblMensagemRodape
            // 
            lblMensagemRodape.Borders = DevExpress.XtraPrinting.BorderSide.All;
            lblMensagemRodape.CanGrow = false;
            lblMensagemRodape.Dpi = 254F;
            lblMensagemRodape.Font = new System.Drawing.Font("Segoe UI", 6.75F);
            lblMensagemRodape.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            lblMensagemRodape.Multiline = true;
            lblMensagemRodape.Name = "lblMensagemRodape";
            lblMensagemRodape.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            lblMensagemRodape.SizeF = new System.Drawing.SizeF(1899.5F, 31.4108F);
            lblMensagemRodape.StylePriority.UseBorders = false;
            lblMensagemRodape.StylePriority.UseFont = false;
            lblMensagemRodape.StylePriority.UseTextAlignment = false;
            lblMensagemRodape.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // xrCrossBandLine2
            // 
            xrCrossBandLine2.Dpi = 254F;
            xrCrossBandLine2.EndBand = PageFooter;
            xrCrossBandLine2.EndPointFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrCrossBandLine2.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrCrossBandLine2.Name = "xrCrossBandLine2";
            xrCrossBandLine2.StartBand = Detail;
            xrCrossBandLine2.StartPointFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrCrossBandLine2.WidthF = 3.000019F;
            // 
            // animais
            // 
            animais.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
                Detail4, GroupHeader1, DetailReport4});
            animais.DataMember = "Animais";
            animais.DataSource = bindingSource1;
            animais.Dpi = 254F;
            animais.Level = 0;
            animais.Name = "animais";
            animais.Visible = false;
            // 
            // Detail4
            // 
            Detail4.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
                xrLabel39, xrLabel38, xrLabel35, xrLabel30});
            Detail4.Dpi = 254F;
            Detail4.HeightF = 100F;
            Detail4.Name = "Detail4";
            // 
            // xrLabel39
            // 
            xrLabel39.Borders = DevExpress.XtraPrinting.BorderSide.None;
            xrLabel39.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
                new DevExpress.XtraReports.UI.XRBinding("Text", null, "Animais.Atendimento")});
            xrLabel39.Dpi = 254F;
            xrLabel39.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            xrLabel39.LocationFloat = new DevExpress.Utils.PointFloat(217.453F, 50.00002F);
            xrLabel39.Name = "xrLabel39";
            xrLabel39.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel39.SizeF = new System.Drawing.SizeF(1679.047F, 50F);
            xrLabel39.StylePriority.UseBorders = false;
            xrLabel39.StylePriority.UseFont = false;
            xrLabel39.StylePriority.UseTextAlignment = false;
            xrLabel39.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel38
            // 
            xrLabel38.Borders = DevExpress.XtraPrinting.BorderSide.None;
            xrLabel38.Dpi = 254F;
            xrLabel38.Font = new System.Drawing.Font("Segoe UI", 9F);
            xrLabel38.LocationFloat = new DevExpress.Utils.PointFloat(3.448917F, 50.00002F);
            xrLabel38.Name = "xrLabel38";
            xrLabel38.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel38.SizeF = new System.Drawing.SizeF(214.0041F, 50F);
            xrLabel38.StylePriority.UseBorders = false;
            xrLabel38.StylePriority.UseFont = false;
            xrLabel38.StylePriority.UseTextAlignment = false;
            xrLabel38.Text = "Atendimento:";
            xrLabel38.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel35
            // 
            xrLabel35.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            xrLabel35.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
                new DevExpress.XtraReports.UI.XRBinding("Text", null, "Animais.AnimalNome")});
            xrLabel35.Dpi = 254F;
            xrLabel35.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            xrLabel35.LocationFloat = new DevExpress.Utils.PointFloat(217.453F, 0F);
            xrLabel35.Name = "xrLabel35";
            xrLabel35.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel35.SizeF = new System.Drawing.SizeF(1679.047F, 50F);
            xrLabel35.StylePriority.UseBorders = false;
            xrLabel35.StylePriority.UseFont = false;
            xrLabel35.StylePriority.UseTextAlignment = false;
            xrLabel35.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel30
            // 
            xrLabel30.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            xrLabel30.Dpi = 254F;
            xrLabel30.Font = new System.Drawing.Font("Segoe UI", 9F);
            xrLabel30.LocationFloat = new DevExpress.Utils.PointFloat(3.000907F, 0F);
            xrLabel30.Name = "xrLabel30";
            xrLabel30.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel30.SizeF = new System.Drawing.SizeF(214.4521F, 50F);
            xrLabel30.StylePriority.UseBorders = false;
            xrLabel30.StylePriority.UseFont = false;
            xrLabel30.StylePriority.UseTextAlignment = false;
            xrLabel30.Text = "Nome:";
            xrLabel30.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // GroupHeader1
            // 
            GroupHeader1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
                xrLabel24});
            GroupHeader1.Dpi = 254F;
            GroupHeader1.HeightF = 50F;
            GroupHeader1.Name = "GroupHeader1";
            // 
            // xrLabel24
            // 
            xrLabel24.BackColor = System.Drawing.Color.LightGray;
            xrLabel24.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            xrLabel24.Dpi = 254F;
            xrLabel24.Font = new System.Drawing.Font("Segoe UI", 8F, System.Drawing.FontStyle.Bold);
            xrLabel24.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrLabel24.Name = "xrLabel24";
            xrLabel24.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel24.SizeF = new System.Drawing.SizeF(1894.8F, 50F);
            xrLabel24.StylePriority.UseBackColor = false;
            xrLabel24.StylePriority.UseBorders = false;
            xrLabel24.StylePriority.UseFont = false;
            xrLabel24.StylePriority.UseTextAlignment = false;
            xrLabel24.Text = "Pets";
            xrLabel24.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // DetailReport4
            // 
            DetailReport4.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
                Detail5});
            DetailReport4.DataMember = "Animais.Personalizado.Campos";
            DetailReport4.Dpi = 254F;
            DetailReport4.Level = 0;
            DetailReport4.Name = "DetailReport4";
            // 
            // Detail5
            // 
            Detail5.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
                xrLabel37, xrLabel36});
            Detail5.Dpi = 254F;
            Detail5.HeightF = 47.53111F;
            Detail5.Name = "Detail5";
            // 
            // xrLabel37
            // 
            xrLabel37.AnchorHorizontal = DevExpress.XtraReports.UI.HorizontalAnchorStyles.Left;
            xrLabel37.Borders = DevExpress.XtraPrinting.BorderSide.None;
            xrLabel37.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
                new DevExpress.XtraReports.UI.XRBinding("Text", null, "Animais.Personalizado.Campos.ValorParaImpressao")});
            xrLabel37.Dpi = 254F;
            xrLabel37.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            xrLabel37.LocationFloat = new DevExpress.Utils.PointFloat(489.3525F, 0F);
            xrLabel37.Multiline = true;
            xrLabel37.Name = "xrLabel37";
            xrLabel37.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel37.SizeF = new System.Drawing.SizeF(1407.147F, 47.53111F);
            xrLabel37.StylePriority.UseBorders = false;
            xrLabel37.StylePriority.UseFont = false;
            xrLabel37.TextTrimming = System.Drawing.StringTrimming.EllipsisCharacter;
            // 
            // xrLabel36
            // 
            xrLabel36.AutoWidth = true;
            xrLabel36.Borders = DevExpress.XtraPrinting.BorderSide.None;
            xrLabel36.CanGrow = false;
            xrLabel36.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
                new DevExpress.XtraReports.UI.XRBinding("Text", null, "Animais.Personalizado.Campos.TipoPersonalizado.Descricao", "{0}:")});
            xrLabel36.Dpi = 254F;
            xrLabel36.Font = new System.Drawing.Font("Segoe UI", 9F);
            xrLabel36.LocationFloat = new DevExpress.Utils.PointFloat(3.448917F, 0F);
            xrLabel36.Name = "xrLabel36";
            xrLabel36.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel36.SizeF = new System.Drawing.SizeF(485.9037F, 47.53111F);
            xrLabel36.StylePriority.UseBorders = false;
            xrLabel36.StylePriority.UseFont = false;
            xrLabel36.StylePriority.UseTextAlignment = false;
            xrLabel36.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            xrLabel36.TextTrimming = System.Drawing.StringTrimming.EllipsisCharacter;
            xrLabel36.WordWrap = false;
            // 
            // ComprovanteEntregaOrdemServico
            // 
            Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
                Detail, TopMargin, BottomMargin, objetos, ReportFooter, PageFooter, animais});
            CalculatedFields.AddRange(new DevExpress.XtraReports.UI.CalculatedField[] {
                toDescricao, termino, entrega});
            CrossBandControls.AddRange(new DevExpress.XtraReports.UI.XRCrossBandControl[] {
                xrCrossBandLine2, xrCrossBandLine1});
            DataSource = bindingSource1;
            Dpi = 254F;
            Margins = new System.Drawing.Printing.Margins(102, 98, 102, 102);
            PageHeight = 2970;
            PageWidth = 2100;
            PaperKind = System.Drawing.Printing.PaperKind.A4;
            ReportUnit = DevExpress.XtraReports.UI.ReportUnit.TenthsOfAMillimeter;
            Version = "15.2";
            BeforePrint += new System.Drawing.Printing.PrintEventHandler(RelatorioOrdemServico_BeforePrint_1);
            ((System.ComponentModel.ISupportInitialize)dadosEmitente).EndInit();
            ((System.ComponentModel.ISupportInitialize)bindingSource1).EndInit();
            ((System.ComponentModel.ISupportInitialize)xrRichText2).EndInit();
            ((System.ComponentModel.ISupportInitialize)this).EndInit();
        }
    }
}
