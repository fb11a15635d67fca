/*
 * Renders one movement record as a printable DAV-OS report. Processar binds the record as a
 * one-row data source, picks the pet or object band, applies an optional watermark and calls
 * CreateDocument. While the document is generated, the BeforePrint handlers change the layout, and
 * they also write back into the same MovimentacaoDto: item order and CPF/CNPJ text.
 * DetailReport_DataSourceRowChanged stores the current row in _itemAtual, and
 * DetalheEstoque_BeforePrint reads that index to choose which item's stock detail to attach, so
 * the row-changed step has to happen first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraPrinting.Drawing;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Cadastros.Localizacoes;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;

namespace Otus.Infraestrutura.Reports.DavOs
{
    public partial class RelatorioDavOs : RelatorioMovimentacao
    {
        /// <summary>
        /// The record this report prints. The print handlers reassign its Itens and CpfCnpj values,
        /// so whoever passed it in sees those changes after printing.
        /// </summary>
        private readonly MovimentacaoDto _movimentacaoDto;

        /// <summary>
        /// Only stores the record. Nothing is bound or rendered until Processar is called.
        /// </summary>
        public RelatorioDavOs(MovimentacaoDto movimentacaoDto)
        {
            _movimentacaoDto = movimentacaoDto;
            InitializeComponent();
        }

        /// <summary>
        /// A fixed report name returned to the base class.
        /// </summary>
        public override string Descricao => "DAV-OS";

        /// <summary>
        /// The base-class flag returned as false for this report.
        /// </summary>
        public override bool ExibirNoModuloRelatorios => false;

        public override XtraReport Processar()
        {
            // Read once so the animais and objetos bands always get opposite visibility from the
            // same value.
            var isPet = DadosSistema.IsPet;

            // A one-element list makes the main band run exactly once. Nested bands then walk this
            // record's collections through paths such as "Itens.NcmNbs.Codigo".
            DataSource = new List<MovimentacaoDto> { _movimentacaoDto };
            animais.Visible = isPet;
            objetos.Visible = !isPet;
            ShowPrintMarginsWarning = false;
            // The watermark is set up only when the logged-in company has an image. The stored
            // image is decompressed before it is turned into an Image.
            if (DadosSistema.EmpresaLogada.ImagemMarcaAgua.IsNotNull())
            {
                Watermark.Image = DadosSistema.EmpresaLogada.ImagemMarcaAgua.Decompress().ToImage();
                Watermark.ImageTransparency = DadosSistema.EmpresaLogada.TransparenciaMarcaAgua;
                // Clip mode draws the image without scaling it to the page.
                Watermark.ImageViewMode = ImageViewMode.Clip;
            }
            // Builds the pages, which triggers the BeforePrint handlers below. The report itself
            // is returned so the caller can preview or print it.
            CreateDocument();
            return this;
        }

        /// <summary>
        /// Runs before the record prints. ProcessarLocalizacao can reorder Itens and rebind the
        /// location column, and FormatarCpfCnpj rewrites the CPF/CNPJ values. Both must happen
        /// here, before the item rows and CPF/CNPJ fields are rendered.
        /// </summary>
        void RelatorioDavOs_BeforePrint(object sender, PrintEventArgs e)
        {
            // The footer text comes from the output configuration on every print, not from the
            // record.
            lblMensagemFixaRodape.Text = DadosSistema.ConfiguracaoDto.Saida.MensagemRodapeDavOs.Valor;
            ProcessarLocalizacao();
            ExibirRotulosDataHora();
            FormatarCpfCnpj();
            ExibirDadosAdicionais();
        }

        /// <summary>
        /// Three mutually exclusive layouts, checked in order: print the location (optionally
        /// sorted), print the NCM code in the location column instead, or drop that column and give
        /// its width to the description.
        /// </summary>
        private void ProcessarLocalizacao()
        {
            if (DadosSistema.ConfiguracaoDto.Saida.ImprimirLocalizacao.Valor)
            {
                if (DadosSistema.ConfiguracaoDto.Saida.OrdenarLocalizacao.Valor)
                {
                    // Sorts only when at least one item's Localizacao passes
                    // IsExactlyObject<LocalizacaoDto>(). Once that holds, every item is ordered by
                    // location Descricao and then by Numero. For example, (B,1), (A,2), (A,1)
                    // become (A,1), (A,2), (B,1). OrderBy is lazy, so the sort actually runs each
                    // time Itens is enumerated later.
                    if (_movimentacaoDto.Itens.Any(x => x.Localizacao.IsExactlyObject<LocalizacaoDto>()))
                        _movimentacaoDto.Itens = _movimentacaoDto.Itens.OrderBy(x => x.Localizacao.Descricao).ThenBy(x => x.Numero);
                }
            }
            else if (DadosSistema.ConfiguracaoDto.Saida.ImprimirNcm.Valor)
            {
                // With location printing off, the location header and cell are reused for the NCM
                // code.
                lblLocalizacao.Text = "NCM";
                // The existing bindings are cleared first so the cell is bound only to the NCM
                // code path.
                localizacao.DataBindings.Clear();
                localizacao.DataBindings.Add(new XRBinding("Text", null, "Itens.NcmNbs.Codigo"));
            }
            else
            {
                // Neither location nor NCM is printed, so the header and the cell are both hidden.
                lblLocalizacao.Visible = false;
                localizacao.Visible = false;
                // Header and cell grow by the same 192 units so the description column stays
                // aligned with its header.
                lblDescricao.Width += 192;
                descricao.Width += 192;
            }
        }

        /// <summary>
        /// Each sub-band shows only when its data is present. Responsible people and the main
        /// address are tested against their null-object types, and the observation against null or
        /// empty text. The parent adicionais band is hidden when all four are hidden, which avoids
        /// an empty section.
        /// </summary>
        private void ExibirDadosAdicionais()
        {
            vendedor.Visible = !_movimentacaoDto.VendedorResponsavel.Is<PessoaDtoNull>();
            tecnico.Visible = !_movimentacaoDto.TecnicoResponsavel.Is<PessoaDtoNull>();
            observacao.Visible = !string.IsNullOrEmpty(_movimentacaoDto.Observacao);
            enderecoCliente.Visible = !_movimentacaoDto.Pessoa.EnderecoPrincipal.Is<EnderecoDtoNull>();
            adicionais.Visible = vendedor.Visible || tecnico.Visible || observacao.Visible || enderecoCliente.Visible;
        }

        /// <summary>
        /// DateTime.MinValue stands for an unset date. A DataHoraEntrega left at its default hides
        /// lblDataEntrega, while any later value shows it.
        /// </summary>
        private void ExibirRotulosDataHora()
        {
            lblDataPrevisao.Visible = _movimentacaoDto.DataHoraPrevisao > DateTime.MinValue;
            lblDataEntrega.Visible = _movimentacaoDto.DataHoraEntrega > DateTime.MinValue;
            lblDataTermino.Visible = _movimentacaoDto.DataHoraTermino > DateTime.MinValue;
        }

        /// <summary>
        /// Overwrites the CPF/CNPJ of both the company and the client inside the record. The bound
        /// fields then print the value returned by Formatar.
        /// </summary>
        private void FormatarCpfCnpj()
        {
            _movimentacaoDto.Empresa.CpfCnpj = Formatar(_movimentacaoDto.Empresa.CpfCnpj);
            _movimentacaoDto.Pessoa.CpfCnpj = Formatar(_movimentacaoDto.Pessoa.CpfCnpj);
        }

        /// <summary>
        /// Runs for each quantity cell. It acts only when the hidden lblIsHora label prints "True",
        /// and then it shows decimal hours as hours:minutes. For example, 2.75 gives horas 2 and
        /// minutos round(0.75 × 60) = 45, which are joined with a colon.
        /// </summary>
        private void lblQuantidade_BeforePrint(object sender, PrintEventArgs e)
        {
            if (lblIsHora.Text != "True")
                return;
            // If the text cannot be converted or formatted, the catch leaves the quantity as it
            // was originally printed.
            try
            {
                var quantidadeDecimal = lblQuantidade.Text.ToDecimal();
                var horas = (int)quantidadeDecimal;
                var minutos = (int)Math.Round((quantidadeDecimal - horas) * 60, MidpointRounding.AwayFromZero);
                lblQuantidade.Text = $"{horas.ToStringLeftZero(3).CopiarTexto(3)}:{minutos.ToStringLeftZero(2).CopiarTexto(2)}";
            }
            catch { }
        }

        /// <summary>
        /// Returns at once when the sender is not an XRLabel.
        /// </summary>
        private void defeito_BeforePrint(object sender, PrintEventArgs e)
        {
            var containerControl = sender as XRLabel;
            if (containerControl.IsNull())
                return;
            containerControl.Text = containerControl.Text;
        }

        private void diagnostico_BeforePrint(object sender, PrintEventArgs e)
        {
            var containerControl = sender as XRLabel;
            if (containerControl.IsNull())
                return;
            containerControl.Text = containerControl.Text;
        }

        /// <summary>
        /// Picks the stock detail for the current row by using _itemAtual as an index into the
        /// non-service items only. ElementAtOrDefault yields null past the end, and then the
        /// subreport is hidden.
        /// </summary>
        private void DetalheEstoque_BeforePrint(object sender, PrintEventArgs e)
        {
            var subReport = (XRSubreport)sender;
            var item = _movimentacaoDto.Itens.Where(x => !x.ProdutoServico.IsServico).ElementAtOrDefault(_itemAtual);
            // Shows the subreport only for an item that exists, is not cancelled and has at least
            // one stock information row. Every other case hides it, so an earlier row's subreport
            // never carries over.
            if (item.IsNotNull() && !item.Cancelado && item.Estoque.InformacoesEstoqueRelatorioLista != null && item.Estoque.InformacoesEstoqueRelatorioLista.Any())
            {
                subReport.Visible = true;
                // A new RelatorioDinamico is built from this item's stock list on every row.
                subReport.ReportSource = new RelatorioDinamico(item.Estoque.InformacoesEstoqueRelatorioLista, 2, 120);
            }
            else
            {
                subReport.Visible = false;
            }
        }

        
        /// <summary>
        /// Zero-based index of the row now printing, kept in step by
        /// DetailReport_DataSourceRowChanged and read by DetalheEstoque_BeforePrint.
        /// </summary>
        private int _itemAtual;
        /// <summary>
        /// Stores the row index supplied by the event arguments, replacing the previous one.
        /// </summary>
        private void DetailReport_DataSourceRowChanged(object sender, DataSourceRowEventArgs e)
        {
            _itemAtual = e.CurrentRow;
        }

        /// <summary>
        /// The components container is disposed only on an explicit Dispose (disposing true) and
        /// only when it exists. Base disposal always runs afterwards.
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
    /// Container whose contents are disposed in Dispose. It stays null if nothing is added to it.
    /// </summary>
    private System.ComponentModel.IContainer components = null;
    private DevExpress.XtraReports.UI.DetailBand Detail;
    private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
    private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
    private DevExpress.XtraReports.UI.XRLabel xrLabel10;
    private DevExpress.XtraReports.UI.XRLabel xrLabel9;
    private DevExpress.XtraReports.UI.XRLabel xrLabel8;
    private DevExpress.XtraReports.UI.XRLabel xrLabel6;
    private DevExpress.XtraReports.UI.XRLabel xrLabel4;
    private DevExpress.XtraReports.UI.XRLabel xrLabel2;
    private DevExpress.XtraReports.UI.XRLabel xrLabel1;
    private DevExpress.XtraReports.UI.XRLabel xrLabel3;
    private DevExpress.XtraReports.UI.XRLabel xrLabel5;
    /// <summary>
    /// Date captions whose visibility ExibirRotulosDataHora sets from the matching record dates.
    /// </summary>
    private DevExpress.XtraReports.UI.XRLabel lblDataPrevisao;
    private DevExpress.XtraReports.UI.XRLabel lblDataTermino;
    private DevExpress.XtraReports.UI.XRLabel lblDataEntrega;
    private DevExpress.XtraReports.UI.XRLabel xrLabel17;
    private DevExpress.XtraReports.UI.XRLabel xrLabel19;
    private DevExpress.XtraReports.UI.XRLabel xrLabel31;
    private DevExpress.XtraReports.UI.XRLabel xrLabel21;
    private DevExpress.XtraReports.UI.XRLabel xrLabel13;
    private DevExpress.XtraReports.UI.XRLabel xrLabel11;
    private DevExpress.XtraReports.UI.XRLabel xrLabel34;
    private DevExpress.XtraReports.UI.XRLabel xrLabel33;
    private DevExpress.XtraReports.UI.XRLabel xrLabel32;
    private DevExpress.XtraReports.UI.XRLabel xrLabel22;
    private DevExpress.XtraReports.UI.XRLabel xrLabel20;
    private DevExpress.XtraReports.UI.XRLabel xrLabel18;
    private DevExpress.XtraReports.UI.XRLabel xrLabel15;
    private DevExpress.XtraReports.UI.XRLabel xrLabel14;
    private DevExpress.XtraReports.UI.XRLabel xrLabel57;
    /// <summary>
    /// Binding source declared for the report's data.
    /// </summary>
    private System.Windows.Forms.BindingSource bindingSource1;
    /// <summary>
    /// Nested band for the record's items. Its row changes update _itemAtual.
    /// </summary>
    private DevExpress.XtraReports.UI.DetailReportBand DetailReport;
    private DevExpress.XtraReports.UI.DetailBand Detail1;
    private DevExpress.XtraReports.UI.XRLabel xrLabel44;
    private DevExpress.XtraReports.UI.XRLabel xrLabel43;
    private DevExpress.XtraReports.UI.XRLabel xrLabel42;
    private DevExpress.XtraReports.UI.XRLabel xrLabel41;
    private DevExpress.XtraReports.UI.XRLabel xrLabel40;
    private DevExpress.XtraReports.UI.XRLabel xrLabel39;
    /// <summary>
    /// Item description cell. It widens together with lblDescricao when the location column is
    /// dropped.
    /// </summary>
    private DevExpress.XtraReports.UI.XRLabel descricao;
    private DevExpress.XtraReports.UI.XRLabel xrLabel37;
    private DevExpress.XtraReports.UI.GroupHeaderBand GroupHeader1;
    private DevExpress.XtraReports.UI.XRLabel xrLabel30;
    private DevExpress.XtraReports.UI.XRLabel xrLabel29;
    private DevExpress.XtraReports.UI.XRLabel xrLabel28;
    private DevExpress.XtraReports.UI.XRLabel xrLabel27;
    private DevExpress.XtraReports.UI.XRLabel xrLabel26;
    private DevExpress.XtraReports.UI.XRLabel xrLabel25;
    /// <summary>
    /// Description header that widens by the same amount as the descricao cell.
    /// </summary>
    private DevExpress.XtraReports.UI.XRLabel lblDescricao;
    private DevExpress.XtraReports.UI.XRLabel xrLabel23;
    /// <summary>
    /// Calculated field declared on the report.
    /// </summary>
    private DevExpress.XtraReports.UI.CalculatedField toDescricao;
    private DevExpress.XtraReports.UI.DetailReportBand DetailReport1;
    /// <summary>
    /// Band holding the additional-data sub-bands. It is hidden when none of them has data.
    /// </summary>
    private DevExpress.XtraReports.UI.DetailBand adicionais;
    private DevExpress.XtraReports.UI.XRLine xrLine2;
    /// <summary>
    /// Responsible-seller sub-band, shown only when a seller is set.
    /// </summary>
    private DevExpress.XtraReports.UI.SubBand vendedor;
    private DevExpress.XtraReports.UI.XRLabel xrLabel7;
    private DevExpress.XtraReports.UI.XRLabel xrLabel48;
    /// <summary>
    /// Responsible-technician sub-band, shown only when a technician is set.
    /// </summary>
    private DevExpress.XtraReports.UI.SubBand tecnico;
    private DevExpress.XtraReports.UI.XRLabel xrLabel12;
    private DevExpress.XtraReports.UI.XRLabel xrLabel49;
    /// <summary>
    /// Observation sub-band, hidden when the observation is null or empty.
    /// </summary>
    private DevExpress.XtraReports.UI.SubBand observacao;
    private DevExpress.XtraReports.UI.XRLabel xrLabel16;
    private DevExpress.XtraReports.UI.XRLabel xrLabel51;
    /// <summary>
    /// Client address sub-band, hidden when the main address is the null-object type.
    /// </summary>
    private DevExpress.XtraReports.UI.SubBand enderecoCliente;
    private DevExpress.XtraReports.UI.GroupFooterBand GroupFooter1;
    private DevExpress.XtraReports.UI.XRLabel xrLabel46;
    private DevExpress.XtraReports.UI.XRLabel xrLabel58;
    private DevExpress.XtraReports.UI.DetailReportBand DetailReport2;
    private DevExpress.XtraReports.UI.DetailBand Detail2;
    private DevExpress.XtraReports.UI.XRLabel xrLabel55;
    private DevExpress.XtraReports.UI.XRLabel xrLabel59;
    /// <summary>
    /// Quantity cell that lblQuantidade_BeforePrint may rewrite as hours:minutes.
    /// </summary>
    private DevExpress.XtraReports.UI.XRLabel lblQuantidade;
    private DevExpress.XtraReports.UI.XRLabel xrLabel69;
    private DevExpress.XtraReports.UI.XRLabel xrLabel70;
    private DevExpress.XtraReports.UI.XRLabel xrLabel71;
    private DevExpress.XtraReports.UI.XRLabel xrLabel72;
    private DevExpress.XtraReports.UI.XRLabel xrLabel73;
    private DevExpress.XtraReports.UI.GroupHeaderBand GroupHeader2;
    private DevExpress.XtraReports.UI.XRLabel xrLabel74;
    private DevExpress.XtraReports.UI.XRLabel xrLabel75;
    private DevExpress.XtraReports.UI.XRLabel xrLabel76;
    private DevExpress.XtraReports.UI.XRLabel xrLabel77;
    private DevExpress.XtraReports.UI.XRLabel xrLabel78;
    private DevExpress.XtraReports.UI.XRLabel xrLabel79;
    private DevExpress.XtraReports.UI.XRLabel xrLabel80;
    private DevExpress.XtraReports.UI.XRLabel xrLabel81;
    private DevExpress.XtraReports.UI.DetailReportBand DetailReport3;
    private DevExpress.XtraReports.UI.DetailBand Detail3;
    private DevExpress.XtraReports.UI.GroupHeaderBand GroupHeader3;
    private DevExpress.XtraReports.UI.XRLabel xrLabel82;
    private DevExpress.XtraReports.UI.XRLabel xrLabel83;
    private DevExpress.XtraReports.UI.XRLabel xrLabel84;
    private DevExpress.XtraReports.UI.XRLabel xrLabel85;
    private DevExpress.XtraReports.UI.XRLabel xrLabel86;
    private DevExpress.XtraReports.UI.XRLabel xrLabel87;
    private DevExpress.XtraReports.UI.XRLabel xrLabel88;
    private DevExpress.XtraReports.UI.XRLabel xrLabel89;
    private DevExpress.XtraReports.UI.XRLabel xrLabel90;
    private DevExpress.XtraReports.UI.XRLabel xrLabel91;
    private DevExpress.XtraReports.UI.SubBand bandaTecnico;
    private DevExpress.XtraReports.UI.XRLabel xrLabel92;
    private DevExpress.XtraReports.UI.CalculatedField termino;
    private DevExpress.XtraReports.UI.CalculatedField entrega;
    /// <summary>
    /// Label whose printed text decides whether the quantity is shown as time. Only the exact text
    /// "True" enables it.
    /// </summary>
    private DevExpress.XtraReports.UI.XRLabel lblIsHora;
    private DevExpress.XtraReports.UI.XRLabel xrLabel35;
    private DevExpress.XtraReports.UI.XRLabel xrLabel36;
    private DevExpress.XtraReports.UI.XRLabel xrLabel50;
    private DevExpress.XtraReports.UI.XRLabel xrLabel53;
    private DevExpress.XtraReports.UI.XRLabel xrLabel97;
    private DevExpress.XtraReports.UI.XRCrossBandLine xrCrossBandLine3;
    private DevExpress.XtraReports.UI.XRCrossBandLine xrCrossBandLine4;
    /// <summary>
    /// Band shown when the system is not in pet mode. It is always the opposite of animais.
    /// </summary>
    private DevExpress.XtraReports.UI.DetailReportBand objetos;
    private DevExpress.XtraReports.UI.DetailBand Detail5;
    private DevExpress.XtraReports.UI.XRLabel xrLabel47;
    private DevExpress.XtraReports.UI.XRLabel TituloAno;
    private DevExpress.XtraReports.UI.XRLabel InformacaoAno;
    private DevExpress.XtraReports.UI.XRLabel InformacaoModelo;
    private DevExpress.XtraReports.UI.XRLabel TituloModelo;
    private DevExpress.XtraReports.UI.XRLabel InformacaoSerial;
    private DevExpress.XtraReports.UI.XRLabel TituloMarca;
    private DevExpress.XtraReports.UI.XRLabel InformacaoMarca;
    private DevExpress.XtraReports.UI.XRLabel xrLabel45;
    private DevExpress.XtraReports.UI.XRLabel xrLabel54;
    private DevExpress.XtraReports.UI.XRLabel InformacaoRenavam;
    private DevExpress.XtraReports.UI.XRLabel TituloRenavam;
    private DevExpress.XtraReports.UI.GroupHeaderBand GroupHeader4;
    private DevExpress.XtraReports.UI.XRLabel xrLabel96;
    private DevExpress.XtraReports.UI.DetailReportBand DetailReport6;
    private DevExpress.XtraReports.UI.DetailBand Detail6;
    private DevExpress.XtraReports.UI.XRLabel xrLabel94;
    private DevExpress.XtraReports.UI.XRLabel xrLabel95;
    private DevExpress.XtraReports.UI.XRLabel xrLabel99;
    private DevExpress.XtraReports.UI.XRLabel xrLabel100;
    private DevExpress.XtraReports.UI.XRLabel xrLabel101;
    private DevExpress.XtraReports.UI.XRLabel xrLabel103;
    private DevExpress.XtraReports.UI.XRLabel xrLabel104;
    private DevExpress.XtraReports.UI.XRLabel xrLabel105;
    private DevExpress.XtraReports.UI.XRLabel xrLabel107;
    private DevExpress.XtraReports.UI.XRLabel xrLabel108;
    private DevExpress.XtraReports.UI.XRLabel xrLabel98;
    private DevExpress.XtraReports.UI.XRLabel xrLabel102;
    /// <summary>
    /// Location cell. It is rebound to the NCM code, or hidden, by ProcessarLocalizacao.
    /// </summary>
    private DevExpress.XtraReports.UI.XRLabel localizacao;
    /// <summary>
    /// Location header. It is renamed to NCM or hidden along with the localizacao cell.
    /// </summary>
    private DevExpress.XtraReports.UI.XRLabel lblLocalizacao;
    private DevExpress.XtraReports.UI.DetailReportBand DetailReport4;
    private DevExpress.XtraReports.UI.DetailBand Detail4;
    private DevExpress.XtraReports.UI.XRLabel xrLabel24;
    private DevExpress.XtraReports.UI.XRLabel xrLabel38;
    private DevExpress.XtraReports.UI.XRLabel TituloDataGarantia;
    private DevExpress.XtraReports.UI.XRLabel InformacaoDataGarantia;
    /// <summary>
    /// Footer label filled from the output configuration before each print.
    /// </summary>
    private DevExpress.XtraReports.UI.XRLabel lblMensagemFixaRodape;
    private DevExpress.XtraReports.UI.ReportFooterBand ReportFooter;
    private DevExpress.XtraReports.UI.XRLabel xrLabel62;
    private DevExpress.XtraReports.UI.XRLabel xrLabel61;
    private DevExpress.XtraReports.UI.XRLabel xrLabel60;
    private DevExpress.XtraReports.UI.XRLabel xrLabel64;
    private DevExpress.XtraReports.UI.XRLabel xrLabel63;
    private DevExpress.XtraReports.UI.XRLabel xrLabel65;
    private DevExpress.XtraReports.UI.XRLabel xrLabel68;
    private DevExpress.XtraReports.UI.XRLabel xrLabel66;
    private DevExpress.XtraReports.UI.XRLabel xrLabel67;
    private DevExpress.XtraReports.UI.XRLabel xrLabel93;
    private DevExpress.XtraReports.UI.XRLabel xrLabel110;
    private DevExpress.XtraReports.UI.XRLabel xrLabel111;
    private DevExpress.XtraReports.UI.XRLabel xrLabel112;
    private DevExpress.XtraReports.UI.XRLabel xrLabel113;
    private DevExpress.XtraReports.UI.XRLabel xrLabel114;
    /// <summary>
    /// Formatting rule declared on the report.
    /// </summary>
    private DevExpress.XtraReports.UI.FormattingRule NaoMostrarNomeFantasiaEmBranco;
    private DevExpress.XtraReports.UI.XRLabel xrLabel56;
    private DevExpress.XtraReports.UI.XRLabel xrLabel52;
    private DevExpress.XtraReports.UI.XRLabel xrLabel106;
    private DevExpress.XtraReports.UI.XRLabel xrLabel109;
    private DevExpress.XtraReports.UI.XRLabel xrLabel115;
    private DevExpress.XtraReports.UI.XRLabel xrLabel116;
    private DevExpress.XtraReports.UI.XRLabel xrLabel117;
    private DevExpress.XtraReports.UI.XRLabel xrLabel118;
    private DevExpress.XtraReports.UI.FormattingRule exibirObjetoPersonalizadoCampos;
    private DevExpress.XtraReports.UI.FormattingRule ocultarObjetoPersonalizadoCampos;
    private DevExpress.XtraReports.UI.FormattingRule exibirPersonalizadoCampos;
    private DevExpress.XtraReports.UI.FormattingRule ocultarPersonalizadoCampos;
    private DevExpress.XtraReports.UI.CalculatedField placaSerial;
    private DevExpress.XtraReports.UI.SubBand SubBand1;
    private DevExpress.XtraReports.UI.SubBand SubBand2;
    private DevExpress.XtraReports.UI.FormattingRule exibirDadosVeiculo;
    private DevExpress.XtraReports.UI.FormattingRule ocultarDadosVeiculo;
    private DevExpress.XtraReports.UI.XRLine xrLine3;
    private DevExpress.XtraReports.UI.XRLabel xrLabel134;
    private DevExpress.XtraReports.UI.XRLabel xrLabel120;
    private DevExpress.XtraReports.UI.XRLabel xrLabel121;
    private DevExpress.XtraReports.UI.XRLabel xrLabel122;
    /// <summary>
    /// Band shown only in pet mode, as decided in Processar.
    /// </summary>
    private DevExpress.XtraReports.UI.DetailReportBand animais;
    private DevExpress.XtraReports.UI.DetailBand Detail7;
    private DevExpress.XtraReports.UI.XRLabel xrLabel127;
    private DevExpress.XtraReports.UI.XRLabel xrLabel126;
    private DevExpress.XtraReports.UI.XRLabel xrLabel125;
    private DevExpress.XtraReports.UI.XRLabel xrLabel124;
    private DevExpress.XtraReports.UI.GroupHeaderBand GroupHeader5;
    private DevExpress.XtraReports.UI.XRLabel xrLabel123;
    private DevExpress.XtraReports.UI.DetailReportBand DetailReport8;
    private DevExpress.XtraReports.UI.DetailBand Detail8;
    private DevExpress.XtraReports.UI.XRLabel xrLabel128;
    private DevExpress.XtraReports.UI.XRLabel xrLabel129;
    private DevExpress.XtraReports.UI.ReportHeaderBand ReportHeader;
    private DevExpress.XtraReports.UI.XRLabel xrLabel144;
    private DevExpress.XtraReports.UI.XRLabel xrLabel145;
    private DevExpress.XtraReports.UI.ReportFooterBand ReportFooter1;
    private DevExpress.XtraReports.UI.ReportHeaderBand ReportHeader1;
    private DevExpress.XtraReports.UI.XRLabel xrLabel130;
    private DevExpress.XtraReports.UI.XRLabel xrLabel131;
    private DevExpress.XtraReports.UI.XRLabel xrLabel132;
    private DevExpress.XtraReports.UI.XRLabel xrLabel133;
    /// <summary>
    /// Per-item stock subreport. Its source and visibility are reset on every row.
    /// </summary>
    private DevExpress.XtraReports.UI.XRSubreport DetalheEstoque;
    private DevExpress.XtraReports.UI.XRLine xrLine1;
    private DevExpress.XtraReports.UI.XRLabel xrLabel141;
    private DevExpress.XtraReports.UI.XRLabel xrLabel140;
    private DevExpress.XtraReports.UI.XRLabel xrLabel138;
    private DevExpress.XtraReports.UI.XRLabel xrLabel139;
    private DevExpress.XtraReports.UI.XRLabel xrLabel136;
    private DevExpress.XtraReports.UI.XRLabel xrLabel137;
    private DevExpress.XtraReports.UI.XRLabel xrLabel135;
    private DevExpress.XtraReports.UI.XRLabel xrLabel119;
}
}
