/*
 * Builds a printable "Romaneio" report for one MovimentacaoDto. The constructor stores the DTO.
 * Processar binds it as a one-row data source, picks between the animais and objetos bands using
 * DadosSistema.IsPet, applies an optional watermark and renders the document. The report-level
 * BeforePrint handler changes the layout from the data: it orders or hides locations, hides unset
 * dates, shows object fields, formats CPF/CNPJ and chooses between the logo and the issuer text.
 * Row handlers reformat hour quantities and attach a stock subreport, using the row index that
 * DetailReport_DataSourceRowChanged stores in _itemAtual.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraReports.UI;
using Otus.Infraestrutura.Interfaces;
using MelriRa.Application.Main.Dto.Cadastros.Localizacoes;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.Models;

namespace Otus.Infraestrutura.Reports.DavOs
{
    public partial class RelatorioRomaneioOrdemServico : RelatorioMovimentacao
    {
        /// <summary>
        /// Only stores the DTO and builds the designer layout; nothing is rendered until Processar
        /// is called.
        /// </summary>
        public RelatorioRomaneioOrdemServico(MovimentacaoDto movimentacao)
        {
            _movimentacao = movimentacao;
            InitializeComponent();
        }

        private readonly MovimentacaoDto _movimentacao;
        /// <summary>
        /// Zero-based index of the row DetailReport is on, written by
        /// DetailReport_DataSourceRowChanged and read by DetalheEstoque_BeforePrint. It starts at 0
        /// until the first row change.
        /// </summary>
        private int _itemAtual;

        private IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private XRLabel xrLabel8;
        private XRLabel xrLabel4;
        private XRLabel xrLabel2;
        private XRLabel xrLabel5;
        private XRLabel lblDataPrevisao;
        private XRLabel lblDataTermino;
        private XRLabel lblDataEntrega;
        private XRLabel xrLabel33;
        private XRLabel xrLabel32;
        private XRLabel xrLabel22;
        private XRLabel xrLabel20;
        private XRLabel xrLabel18;
        private XRLabel xrLabel10;
        private XRLabel xrLabel3;
        private XRLabel xrLabel34;
        private XRLabel xrLabel29;
        private XRLabel xrLabel12;
        private XRLabel xrLabel6;
        private XRLabel xrLabel7;
        private XRLabel xrLabel16;
        private XRLabel xrLabel53;
        private XRRichText dadosEmitente;
        private XRPictureBox logotipoEmitente;
        private BindingSource bindingSource1;
        private DetailReportBand DetailReport;
        private DetailBand Detail1;
        private XRLabel xrLabel40;
        private XRLabel xrLabel39;
        private XRLabel lblToDescricao;
        private GroupHeaderBand GroupHeader1;
        private XRLabel lblDescricao;
        private XRLabel xrLabel23;
        private XRLabel xrLabel26;
        private XRLabel xrLabel25;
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
        private XRLabel InformacaoSerial;
        private XRLabel InformacaoMarca;
        private XRLabel InformacaoModelo;
        private XRLabel InformacaoAno;
        private XRLabel InformacaoRenavam;
        private XRLabel TituloDataGarantia;
        private XRLabel InformacaoDataGarantia;
        private XRRichText xrRichText1;
        private XRRichText xrRichText2;
        private GroupHeaderBand GroupHeader2;
        private XRLabel xrLabel14;
        private XRLabel xrLabel35;
        private XRLabel xrLabel36;
        private XRLabel InformacaoPlaca;
        private DetailReportBand DetailReport2;
        private DetailBand Detail3;
        private XRLabel xrLabel75;
        private XRLabel lblQuantidade;
        private XRLabel xrLabel77;
        private GroupHeaderBand GroupHeader3;
        private XRLabel xrLabel55;
        private XRLabel xrLabel68;
        private XRLabel xrLabel72;
        private XRLabel xrLabel73;
        private DetailReportBand DetailReport4;
        private DetailBand Detail5;
        private GroupHeaderBand GroupHeader5;
        private XRLabel xrLabel95;
        private CalculatedField termino;
        private CalculatedField entrega;
        private XRLabel lblIsHora;
        private XRCrossBandLine xrCrossBandLine3;
        private XRLabel xrLabel46;
        private XRLabel xrLabel89;
        private GroupFooterBand GroupFooter1;
        private XRLabel xrLabel97;
        private XRLabel xrLabel100;
        private XRLabel xrLabel101;
        private DetailReportBand DetailReport5;
        private DetailBand Detail6;
        private XRLabel xrLabel98;
        private XRLabel xrLabel99;
        private XRLabel lblLocalizacao;
        private XRLabel localizacao;
        private DetailReportBand DetailReport6;
        private DetailBand Detail7;
        private XRLabel xrLabel24;
        private XRLabel xrLabel38;
        private XRCrossBandLine xrCrossBandLine5;
        private XRLabel xrLabel103;
        private PageFooterBand PageFooter;
        private CalculatedField EnderecoEntregaOuPrincipal;
        private XRLabel xrLabel1;
        private XRLabel xrLabel9;
        private XRLabel xrLabel119;
        private XRLabel xrLabel120;
        private XRLabel xrLabel11;
        private XRLabel xrLabel13;
        private XRLine xrLine3;
        private XRLabel xrLabel91;
        private XRLabel xrLabel92;
        private XRLabel xrLabel17;
        private XRLabel xrLabel15;
        private SubBand SubBand1;
        private XRLabel xrLabel134;
        private XRLabel xrLabel133;
        private DetailReportBand animais;
        private DetailBand Detail4;
        private GroupHeaderBand GroupHeader4;
        private XRLabel xrLabel137;
        private XRLabel xrLabel138;
        private XRLabel xrLabel139;
        private XRLabel xrLabel140;
        private XRLabel xrLabel141;
        private DetailReportBand DetailReport1;
        private DetailBand Detail8;
        private XRLabel xrLabel142;
        private XRLabel xrLabel143;
        private XRLabel lblMensagemRodape;
        private XRSubreport DetalheEstoque;
        private XRLine xrLine2;
        private CalculatedField toDescricaoSemMarca;
        private XRLabel lblToDescricaoSemMarca;

        /// <summary>
        /// Fixed display name "Romaneio", independent of the data.
        /// </summary>
        public override string Descricao
        {
            get { return "Romaneio"; }
        }

        /// <summary>
        /// Returning false keeps this report out of the general reports module listing.
        /// </summary>
        public override bool ExibirNoModuloRelatorios
        {
            get { return false; }
        }

        /// <summary>
        /// The data source, band visibility and watermark are all set before CreateDocument, so
        /// rendering sees the final settings. Returns the report itself so the caller can preview
        /// or print it.
        /// </summary>
        public override XtraReport Processar()
        {
            lblMensagemRodape.Text = "Emitido por Exemplo Sistemas Ltda®  www.exemplo.example";
            var isPet = DadosSistema.IsPet;

            // A single-element array makes the main band render exactly one record, the given
            // movimentacao.
            DataSource = new[] {_movimentacao};

            // Exactly one of the two bands is shown: animal data when IsPet is true, object data
            // otherwise.
            animais.Visible = isPet;
            objetos.Visible = !isPet;

            ShowPrintMarginsWarning = false;

            // The watermark is applied only when the logged company has an image; otherwise the
            // report keeps its default watermark.
            if (HelperObject.IsNotNull(DadosSistema.EmpresaLogada.ImagemMarcaAgua))
            {
                // The stored image is compressed, so it is decompressed and converted to an Image
                // on every call.
                Watermark.Image = DadosSistema.EmpresaLogada.ImagemMarcaAgua.Decompress().ToImage();
                Watermark.ImageTransparency = DadosSistema.EmpresaLogada.TransparenciaMarcaAgua;
                Watermark.ImageViewMode = global::DevExpress.XtraPrinting.Drawing.ImageViewMode.Clip;
            }

            CreateDocument();

            return this;
        }

     

        /// <summary>
        /// Order matters: ProcessarLocalizacao replaces Itens with a sorted sequence, so it must
        /// run before the item rows print. ExibirDadosObjeto is skipped for pet systems because the
        /// objetos band is hidden there.
        /// </summary>
        private void RelatorioOrdemServico_BeforePrint_1(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            ProcessarLocalizacao();
            ExibirDatasHoras();

            if (!DadosSistema.IsPet)
                ExibirDadosObjeto();

            FormatarCpfCnpj();
            ExibirLogotipo();

            // Exactly one of the two description labels is visible, chosen by the ImprimirMarca
            // setting.
            lblToDescricao.Visible = DadosSistema.ConfiguracaoDto.Saida.ImprimirMarca.Valor;
            lblToDescricaoSemMarca.Visible = !DadosSistema.ConfiguracaoDto.Saida.ImprimirMarca.Valor;
        }

        /// <summary>
        /// When at least one item has a real location, items are sorted by location description and
        /// then by product description. When every item has LocalizacaoDtoNull, including when
        /// Itens is empty because All is true on an empty sequence, both location labels are hidden
        /// and the three description labels grow by 434 to use the freed space.
        /// </summary>
        private void ProcessarLocalizacao()
        {
            if (!_movimentacao.Itens.All(x => x.Localizacao.Is<LocalizacaoDtoNull>()))
            {
                // The sorted sequence replaces Itens on the DTO itself, so later readers of Itens,
                // including DetalheEstoque_BeforePrint, see the sorted order.
                _movimentacao.Itens =
                    _movimentacao.Itens.OrderBy(x => x.Localizacao.Descricao).ThenBy(x => x.ProdutoServico.Descricao);
                return;
            }

            lblLocalizacao.Visible = false;
            localizacao.Visible = false;
            lblDescricao.Width += 434;
            lblToDescricao.Width += 434;
            lblToDescricaoSemMarca.Width += 434;
        }

        /// <summary>
        /// DateTime.MinValue marks an unset date. The label stays in the layout but is drawn
        /// transparent, so the other fields keep their positions.
        /// </summary>
        private void ExibirDatasHoras()
        {
            if (_movimentacao.DataHoraPrevisao == DateTime.MinValue)
                lblDataPrevisao.ForeColor = Color.Transparent;
            if (_movimentacao.DataHoraEntrega == DateTime.MinValue)
                lblDataEntrega.ForeColor = Color.Transparent;
            if (_movimentacao.DataHoraTermino == DateTime.MinValue)
                lblDataTermino.ForeColor = Color.Transparent;
        }

        /// <summary>
        /// Reads only the first entry in Objetos. Placa and Serial show when they are non-empty;
        /// year and Renavam show only for vehicles; the warranty date shows only when
        /// PossuiGarantia is true.
        /// </summary>
        private void ExibirDadosObjeto()
        {
            InformacaoPlaca.Visible = !string.IsNullOrEmpty(_movimentacao.Objetos.FirstOrDefault().Objeto.Placa);
            InformacaoSerial.Visible = !string.IsNullOrEmpty(_movimentacao.Objetos.FirstOrDefault().Objeto.Serial);

            TituloAno.Visible = _movimentacao.Objetos.FirstOrDefault().Objeto.Veiculo;
            InformacaoAno.Visible = _movimentacao.Objetos.FirstOrDefault().Objeto.Veiculo;

            TituloRenavam.Visible = _movimentacao.Objetos.FirstOrDefault().Objeto.Veiculo;
            InformacaoRenavam.Visible = _movimentacao.Objetos.FirstOrDefault().Objeto.Veiculo;

            TituloDataGarantia.Visible = _movimentacao.Objetos.FirstOrDefault().PossuiGarantia;
            InformacaoDataGarantia.Visible = _movimentacao.Objetos.FirstOrDefault().PossuiGarantia;
        }

        /// <summary>
        /// Overwrites the CpfCnpj values on the DTO with formatted text, so bound labels print the
        /// formatted form.
        /// </summary>
        private void FormatarCpfCnpj()
        {
            _movimentacao.Empresa.CpfCnpj = Formatar(_movimentacao.Empresa.CpfCnpj);
            _movimentacao.Pessoa.CpfCnpj = Formatar(_movimentacao.Pessoa.CpfCnpj);
        }

        /// <summary>
        /// The logo is loaded only when the company has an image. The issuer text is shown exactly
        /// when no image ended up in the picture box, so the two never appear together.
        /// </summary>
        private void ExibirLogotipo()
        {
            if (!DadosSistema.EmpresaLogada.Imagem.IsNull()) logotipoEmitente.Image = DadosSistema.EmpresaLogada.Imagem.Decompress().ToImage();
            dadosEmitente.Visible = logotipoEmitente.Image.IsNull();
            logotipoEmitente.Visible = !logotipoEmitente.Image.IsNull();
        }

        /// <summary>
        /// Runs only for rows whose hidden lblIsHora text is "True"; other quantities print
        /// unchanged.
        /// </summary>
        private void lblQuantidade_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            if (lblIsHora.Text != "True")
                return;
            try
            {

                // The integer part of the decimal quantity becomes the hours.
                var horas = (int) lblQuantidade.Text.ToDecimal();
                // The fractional part is scaled by 100, rounded away from zero, then multiplied by
                // 60 to give the minutes value.
                var minutos = (int) Math.Round((lblQuantidade.Text.ToDecimal() - horas) * 100, MidpointRounding.AwayFromZero) * 60;
                // Both parts are zero-padded and trimmed through the helper extensions, then
                // joined as "hours:minutes".
                lblQuantidade.Text = string.Format("{0}:{1}", horas.ToStringLeftZero(3).CopiarTexto(3), minutos.ToStringLeftZero(2).CopiarTexto(2));

            }
            catch (Exception) { }
        }

        private void DetailReport_DataSourceRowChanged(object sender, DataSourceRowEventArgs e)
        {
            // CurrentRow is the position of the row in DetailReport's data source, stored for the
            // stock subreport.
            _itemAtual = e.CurrentRow;
        }

        private void DetalheEstoque_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            var xrSubreport = (XRSubreport) sender;

            // _itemAtual is applied as a position among non-service items only. For items
            // [service, A, B] and _itemAtual 1, the result is B. ElementAtOrDefault returns null
            // past the end, which leads to the hidden branch.
            var item = _movimentacao.Itens.Where(x => !x.ProdutoServico.IsServico).ElementAtOrDefault(_itemAtual);
            // The subreport shows only for a found, non-cancelled item whose stock report list is
            // non-null and non-empty.
            if (item.IsNotNull() && !item.Cancelado && item.Estoque.InformacoesEstoqueRelatorioLista != null &&
                item.Estoque.InformacoesEstoqueRelatorioLista.Any())
            {
                xrSubreport.Visible = true;
                // A new RelatorioDinamico is built for each row from that item's stock list.
                xrSubreport.ReportSource = new RelatorioDinamico(item.Estoque.InformacoesEstoqueRelatorioLista, 2, 120);
            }
            else
                xrSubreport.Visible = false;
        }

        /// <summary>
        /// Disposes the designer's component container, when one exists, before the base report
        /// cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }
    }
}
