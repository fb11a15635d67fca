/*
 * Turns one ConhecimentoTransporteEletronicoDto into a finished DevExpress report and returns it
 * ready to print or preview. The constructor only stores the DTO. All data work happens in
 * Processar. It sets the footer text, picks between the company logo and the rich-text issuer
 * block, and binds the report and its embedded subreport to a one-item list holding the DTO. It
 * also sums the cargo quantities by unit into the weight, volume and count labels, then builds the
 * pages. Processar must run before the returned report is shown, since the data binding and
 * computed labels only exist after it.
 */
using DevExpress.XtraReports;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Report.Models;
using Otus.Infraestrutura.Models;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Otus.Modulo.ConhecimentosTransporteEletronico.Reports.EspelhoCte
{
    public partial class RelatorioEspelhoCte : Relatorio
    {
        /// <summary>
        /// The single document this report renders. Set once in the constructor and read only by
        /// Processar.
        /// </summary>
        private readonly ConhecimentoTransporteEletronicoDto _conhecimentoTransporteEletronicoDto;
        /// <summary>
        /// Container released in Dispose when disposing is true.
        /// </summary>
        private IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private PageHeaderBand PageHeader;
        private XRLabel xrLabel11;
        private XRLabel xrLabel10;
        private XRLabel xrLabel7;
        private XRLabel xrLabel5;
        private XRLabel xrLabel1;
        private XRRichText dadosEmitente;
        private XRRichText xrRichText1;
        private System.Windows.Forms.BindingSource bindingSource;
        private CalculatedField chaveDeAcesso;
        private CalculatedField indicadorCteGlobalizadoSIM;
        private CalculatedField tipoCte;
        private XRPictureBox logotipoEmitente;
        private CalculatedField emitenteCnpj;
        private XRLabel xrLabel150;
        private XRLabel xrLabel148;
        private XRLabel xrLabel147;
        private XRPageInfo xrPageInfo1;
        private XRLabel xrLabel143;
        private XRLabel xrLabel139;
        private XRLabel xrLabel137;
        private XRRichText xrRichText3;
        private XRLabel xrLabel156;
        private XRLabel xrLabel157;
        private XRLabel xrLabel155;
        private XRLabel xrLabel154;
        private XRLabel xrLabel153;
        private XRLabel xrLabel152;
        private XRLabel xrLabel151;
        private CalculatedField tipoServico;
        private XRLabel xrLabel159;
        private XRLabel xrLabel158;
        private CalculatedField indicadorCteGlobalizadoNAO;
        private XRLabel xrLabel4;
        private XRLabel xrLabel160;
        private DetailReportBand RemetenteDestinatario;
        private DetailBand RemetenteDestinatarioDetalhes;
        private GroupFooterBand RemetenteDestinatarioRodape;
        private XRLine xrLine7;
        private DetailReportBand ExpedidorRecebedor;
        private DetailBand ExpedidorRecebedorDetalhes;
        private GroupFooterBand ExpedidorRecebedorRodape;
        private XRLine xrLine8;
        private DetailReportBand Tomador;
        private DetailBand TomadorDetalhes;
        private GroupFooterBand TomadorRodape;
        private XRLine xrLine9;
        private XRCrossBandLine xrCrossBandLine2;
        private XRCrossBandLine xrCrossBandLine3;
        private DetailReportBand Carga;
        private DetailBand CargaDetalhes;
        private XRLabel xrLabel6;
        private XRLabel xrLabel17;
        private XRLabel xrLabel16;
        private XRLabel xrLabel13;
        private XRLabel xrLabel12;
        private XRLabel xrLabel8;
        private XRLabel qtdVolumes;
        private XRLabel pesoAferido;
        private XRLabel cubagem;
        private XRLabel pesoBruto;
        private XRLabel xrLabel23;
        private XRLabel xrLabel22;
        private XRLabel xrLabel21;
        private XRLabel xrLabel20;
        private XRLabel xrLabel19;
        private XRLabel xrLabel18;
        private XRLabel pesoBaseCalculo;
        private GroupFooterBand CargaRodape;
        private XRLine xrLine11;
        private DetailReportBand Valores;
        private DetailBand ValoresDetalhes;
        private GroupHeaderBand ValoresCabecalho;
        private XRLabel xrLabel29;
        private GroupFooterBand ValoresRodape;
        private DetailReportBand Imposto;
        private DetailBand ImpostoDetalhes;
        private XRLabel xrLabel40;
        private XRLabel xrLabel39;
        private XRLabel xrLabel38;
        private XRLabel xrLabel37;
        private XRLabel xrLabel36;
        private XRLabel xrLabel35;
        private XRLabel xrLabel34;
        private XRLabel xrLabel44;
        private XRLabel xrLabel43;
        private XRLabel xrLabel42;
        private XRLabel xrLabel41;
        private XRLabel xrLabel30;
        private XRLabel xrLabel31;
        private XRLabel xrLabel32;
        private XRLabel xrLabel33;
        private XRSubreport componentes;
        private XRLabel xrLabel50;
        private XRLabel xrLabel49;
        private XRLabel xrLabel48;
        private XRLabel xrLabel47;
        private XRLabel xrLabel46;
        private XRLabel xrLabel45;
        private XRCrossBandLine xrCrossBandLine4;
        private XRCrossBandLine xrCrossBandLine5;
        private XRCrossBandLine xrCrossBandLine6;
        private DetailReportBand DocumentosOriginarios;
        private DetailBand DocumentosOriginariosDetalhes;
        private XRLabel xrLabel58;
        private XRLabel xrLabel60;
        private XRLabel xrLabel61;
        private XRCrossBandLine xrCrossBandLine8;
        private XRCrossBandLine xrCrossBandLine9;
        private XRCrossBandLine xrCrossBandLine1;
        private XRLabel xrLabel59;
        private PageFooterBand PageFooter;
        private XRLabel xrLabel76;
        private XRLabel xrLabel77;
        private XRLabel xrLabel75;
        private XRLabel xrLabel73;
        private XRLabel xrLabel74;
        private XRLine xrLine12;
        private XRLine xrLine2;
        private DetailReportBand DetailReport;
        private DetailBand Detail1;
        private XRLabel xrLabel66;
        private XRLabel xrLabel67;
        private XRLabel xrLabel65;
        private XRLabel xrLabel64;
        private XRCrossBandLine xrCrossBandLine10;
        private GroupFooterBand GroupFooter2;
        private XRLine xrLine10;
        private DetailReportBand DetailReport1;
        private DetailBand Detail2;
        private XRLabel xrLabel72;
        private XRLabel xrLabel69;
        private ReportHeaderBand ReportHeader1;
        private XRLabel xrLabel88;
        private XRLabel xrLabel87;
        private XRLabel xrLabel86;
        private XRLabel xrLabel85;
        private XRLabel xrLabel84;
        private XRLabel xrLabel83;
        private XRLabel xrLabel82;
        private XRLabel xrLabel81;
        private XRLabel xrLabel80;
        private XRLabel lblMensagemRodape;
        private DetailReportBand DetailReport2;
        private DetailBand Detail3;
        private XRLabel xrLabel51;
        private XRLabel xrLabel52;
        private XRLabel xrLabel54;
        private CalculatedField calculatedField1;
        private XRLabel xrLabel149;
        private XRLabel xrLabel146;
        private ReportHeaderBand ReportHeader;
        private XRRichText xrRichText2;
        private XRLabel xrLabel26;
        private XRLabel xrLabel27;
        private XRLabel xrLabel25;
        private XRLabel xrLabel24;
        private XRLabel xrLabel15;
        private XRLabel xrLabel14;
        private XRLabel xrLabel9;
        private XRLabel xrLabel3;
        private XRLabel xrLabel2;
        private XRLabel xrLabel55;
        private XRLabel xrLabel53;
        private XRLabel xrLabel28;
        private XRLabel xrLabel93;
        private XRLabel xrLabel94;
        private XRLabel xrLabel95;
        private XRLabel xrLabel90;
        private XRLabel xrLabel91;
        private XRLabel xrLabel92;
        private XRLabel xrLabel63;
        private XRLabel xrLabel68;
        private XRLabel xrLabel89;
        private XRLabel xrLabel56;
        private XRLabel xrLabel57;
        private XRLabel xrLabel62;
        private XRLabel xrLabel96;
        private XRLabel xrLabel97;
        private XRLabel xrLabel98;
        private XRLabel xrLabel99;
        private XRLabel xrLabel100;
        private XRLabel xrLabel101;
        private CalculatedField calculatedField2;
        private XRLabel xrLabel102;
        private XRLabel xrLabel70;
        private XRLabel xrLabel103;
        private XRLabel xrLabel71;
        private CalculatedField calculatedField3;

        public RelatorioEspelhoCte(ConhecimentoTransporteEletronicoDto conhecimentoTransporteEletronicoDto)
        {
            // Stored before InitializeComponent, so the DTO is already available once the
            // designer-built controls exist.
            _conhecimentoTransporteEletronicoDto = conhecimentoTransporteEletronicoDto;
            InitializeComponent();
        }

        /// <summary>
        /// Name this report reports through the base Relatorio.
        /// </summary>
        public override string Descricao => "Dacte";

        /// <summary>
        /// Returns false for the base class's module-listing flag, unlike reports that do appear
        /// there.
        /// </summary>
        public override bool ExibirNoModuloRelatorios => false;

        public override XtraReport Processar()
        {
            // The footer label text is fixed here on every call and overrides whatever text the
            // label held before.
            lblMensagemRodape.Text = "Emitido por Exemplo Sistemas Ltda®  www.sistemas.example";

            // Runs before CreateDocument so the choice between logo and text block is part of the
            // generated pages.
            this.ExibirLogotipo();
            
            // Wrapping the DTO in a one-element list gives the report exactly one record, so the
            // main detail band renders once for this document.
            this.DataSource = new List<ConhecimentoTransporteEletronicoDto> { _conhecimentoTransporteEletronicoDto };

            // Gross weight in kilograms: tonne entries are multiplied by 1000 and kilogram entries
            // are added as they are. Example: 2 t plus 500 kg gives 2000 + 500 = 2500 before
            // formatting. Entries in other units are ignored. A null QuantidadesCarga becomes an
            // empty list through ToListEmptyWhenNull, so the sum is 0 rather than an error.
            pesoBruto.Text = (_conhecimentoTransporteEletronicoDto.QuantidadesCarga.ToListEmptyWhenNull().Where(x => x.UnidadeMedidaCarga == UnidadeMedidaCarga.Toneladas).Sum(x => x.Quantidade * 1000) + _conhecimentoTransporteEletronicoDto.QuantidadesCarga.ToListEmptyWhenNull().Where(x => x.UnidadeMedidaCarga == UnidadeMedidaCarga.Quilograma).Sum(x => x.Quantidade)).FormatarCampoValor();

            // Copies the already formatted gross weight string, so the calculation-basis label
            // always matches the gross weight.
            pesoBaseCalculo.Text = pesoBruto.Text;
            
            // The measured-weight label also shows the gross weight string; no separate measured
            // value is taken from the DTO.
            pesoAferido.Text = pesoBruto.Text;

            // Cubic volume sums only entries measured in M3. With no such entries the label shows
            // a formatted zero.
            cubagem.Text = _conhecimentoTransporteEletronicoDto.QuantidadesCarga.ToListEmptyWhenNull().Where(x => x.UnidadeMedidaCarga == UnidadeMedidaCarga.M3).Sum(x => x.Quantidade).FormatarCampoValor();

            // Volume count adds units, boxes and pallets together without telling them apart.
            // Example: 3 boxes plus 2 pallets gives 5. Weight and M3 entries are excluded.
            qtdVolumes.Text = _conhecimentoTransporteEletronicoDto.QuantidadesCarga.ToListEmptyWhenNull().Where(x => x.UnidadeMedidaCarga == UnidadeMedidaCarga.Unidade || x.UnidadeMedidaCarga == UnidadeMedidaCarga.Caixa || x.UnidadeMedidaCarga == UnidadeMedidaCarga.Pallet).Sum(x => x.Quantidade).FormatarCampoValor();

            // Gives the embedded subreport the same one-item list as the main report, so it reads
            // from the same DTO. This has to follow the DataSource assignment above, or the
            // subreport would get the earlier value.
            componentes.ReportSource.DataSource = DataSource;

            // Turns off the margin warning the library can raise when margins are outside the
            // printable area.
            ShowPrintMarginsWarning = false;
            
            // Builds the pages from the current data and label texts. Every label set above must
            // be assigned before this call to appear in the output.
            this.CreateDocument();
            // The document exists only after CreateDocument, so the fit-to-one-page-width scaling
            // is set afterwards.
            this.PrintingSystem.Document.AutoFitToPagesWidth = 1;

            // Returns this instance with its document already generated.
            return this;
        }

        /// <summary>
        /// Makes exactly one of the two issuer displays visible: the logo picture when an image is
        /// present, otherwise the rich-text issuer data.
        /// </summary>
        private void ExibirLogotipo()
        {
            // The logged-in company's stored image is only decompressed and converted when it is
            // not null. Otherwise the picture box keeps its current image.
            if (!DadosSistema.EmpresaLogada.Imagem.IsNull())
            {
                logotipoEmitente.Image = DadosSistema.EmpresaLogada.Imagem.Decompress().ToImage();
            }

            // Visibility follows the picture box's final image, not the company image. If no logo
            // was loaded and the box has no image, only the text block shows.
            dadosEmitente.Visible = logotipoEmitente.Image.IsNull();
            logotipoEmitente.Visible = !logotipoEmitente.Image.IsNull();
        }

        /// <summary>
        /// Disposes the designer components container when called from Dispose, then lets the base
        /// report release its own resources.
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
