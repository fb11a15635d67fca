/*
 * Builds and prints a compact service-order report from one MovimentacaoDto using DevExpress
 * XtraReports. The constructor stores the DTO, sets up the designer controls and fills the client
 * name. It then binds the DTO as a one-row data source, picks the animals or objects band, applies
 * an optional watermark and builds the document. At print time,
 * RelatorioOrdemServico_BeforePrint_1 reads the output settings in DadosSistema to toggle bands
 * and to choose the location, NCM or no column, and it changes the DTO's item order and CPF/CNPJ
 * text in place. DetailReport_DataSourceRowChanged stores the current row index in _itemAtual, and
 * DetalheEstoque_BeforePrint reads that index to find the matching non-service item for the stock
 * subreport.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;

namespace Otus.Infraestrutura.Reports.DavOs
{
    public partial class RelatorioOrdemServicoReduzidoDuplicadoSubReport : RelatorioMovimentacao
    {
        /// <summary>
        /// The single movement printed by this report. It is both the data source and the object
        /// that the print-time methods change: Itens may be reordered and the CpfCnpj values
        /// reformatted.
        /// </summary>
        private readonly MovimentacaoDto _movimentacao;

        /// <summary>
        /// Holds designer components, which Dispose releases.
        /// </summary>
        private IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private XRLabel lblDataTermino;
        private XRLabel lblDataEntrega;
        private XRLabel xrLabel10;
        private XRLabel xrLabel3;
        private XRLabel xrLabel12;
        private XRLabel xrLabel7;
        private BindingSource bindingSource1;
        private DetailReportBand DetailReport;
        private DetailBand Detail1;
        private XRLabel totalItem;
        private XRLabel xrLabel42;
        private XRLabel xrLabel41;
        private XRLabel xrLabel40;
        private XRLabel xrLabel39;
        private GroupHeaderBand GroupHeader1;
        private XRLabel lblDescricao;
        private XRLabel xrLabel23;
        private XRLabel xrLabel30;
        private XRLabel xrLabel28;
        private XRLabel xrLabel27;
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
        private XRLabel InformacaoMarca;
        private XRLabel InformacaoModelo;
        private XRLabel InformacaoAno;
        private XRLabel InformacaoRenavam;
        private XRLabel TituloDataGarantia;
        private XRLabel InformacaoDataGarantia;
        private DetailReportBand detailServicos;
        private DetailBand Detail3;
        private XRLabel lblQuantidade;
        private XRLabel xrLabel77;
        private XRLabel xrLabel78;
        private XRLabel xrLabel79;
        private XRLabel totalItemServico;
        private GroupHeaderBand GroupHeader3;
        private XRLabel xrLabel55;
        private XRLabel xrLabel68;
        private XRLabel xrLabel69;
        private XRLabel xrLabel70;
        private XRLabel xrLabel71;
        private XRLabel xrLabel72;
        private XRLabel xrLabel73;
        private DetailReportBand PagamentosRecebimentos;
        private DetailBand Detail4;
        private GroupHeaderBand GroupHeader4;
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
        private XRLabel lblLocalizacao;
        private XRLabel localizacao;
        private XRCrossBandLine xrCrossBandLine5;
        private XRLabel xrLabel103;
        private XRLabel xrLabel114;
        private XRLabel xrLabel113;
        private XRLabel xrLabel116;
        private XRLabel xrLabel115;
        private XRLabel xrLabel109;
        private XRLabel xrLabel108;
        private XRLabel xrLabel107;
        private XRLabel xrLabel106;
        private XRLabel xrLabel110;
        private CalculatedField placaSerial;
        private SubBand SubBand1;
        private FormattingRule exibirDadosVeiculo;
        private FormattingRule ocultarDadosVeiculo;
        private CalculatedField isVeiculo;
        private FormattingRule exibirGarantia;
        private FormattingRule ocultarGarantia;
        private SubBand SubBand2;
        private FormattingRule exibirObjetoPersonalizadoCampos;
        private FormattingRule ocultarObjetoPersonalizadoCampos;
        private FormattingRule exibirPersonalizadoCampos;
        private FormattingRule ocultarPersonalizadoCampos;
        private XRLine xrLine3;
        private XRLabel lblToDescricao;
        private XRLabel xrLabel37;
        private XRLabel xrLabel74;
        private XRLabel xrLabel75;
        private XRLabel xrLabel96;
        private XRLabel xrLabel76;
        private XRLabel xrLabel134;
        private XRLabel xrLabel133;
        private DetailReportBand animais;
        private DetailBand Detail8;
        private XRLabel xrLabel138;
        private XRLabel xrLabel139;
        private XRLabel xrLabel140;
        private XRLabel xrLabel141;
        private XRLabel xrLabel8;
        private XRLabel xrLabel9;
        private XRLabel xrLabel144;
        private XRLabel xrLabel145;
        private XRLabel xrLabel146;
        private XRLabel xrLabel147;
        private XRLabel lblDataPrevisao;
        private XRRichText xrRichText1;
        private XRRichText xrRichText2;
        private XRLabel xrLabel1;
        private XRLabel xrLabel2;
        private XRLabel xrLabel4;
        private XRLabel xrLabel6;
        private XRLabel xrLabel5;
        private XRLabel xrLabel11;
        private XRLabel xrLabel13;
        private XRLabel xrLabel15;
        private XRLabel xrLabel16;
        private XRLabel xrLabel17;
        private XRLabel xrLabel58;
        private XRLabel xrLabel57;
        private XRLabel xrLabel56;
        private XRLabel xrLabel18;
        private XRLabel xrLabel19;
        private XRLabel xrLabel49;
        private XRLabel xrLabel20;
        private XRLabel nomeCliente;
        private XRLabel xrLabel91;
        private XRLabel xrLabel92;
        private XRLabel xrLabel93;
        private XRLabel xrLabel67;
        private XRLabel xrLabel14;
        private XRLabel xrLabel22;
        private XRLabel xrLabel52;
        private XRLabel xrLabel54;
        private XRLabel xrLabel24;
        private XRLabel xrLabel29;
        private XRLabel xrLabel31;
        private XRLabel xrLabel32;
        private XRLabel xrLabel53;
        private ReportFooterBand ReportFooter;
        private XRLine xrLine1;
        private XRRichText xrRichText4;
        private XRLabel lblMensagemFixaRodape;
        private XRLabel lblMensagemRodape;
        private XRLabel xrLabel33;
        private XRLabel xrLabel34;
        private XRLabel xrLabel47;
        private XRSubreport DetalheEstoque;
        private XRLine xrLine2;
        private XRLabel xrLabel48;
        private XRLabel xrLabel50;
        private XRLabel xrLabel65;
        private XRLabel xrLabel21;
        private XRLabel xrLabel35;
        private XRLabel xrLabel36;
        private XRLabel xrLabel38;
        private XRLabel xrLabel43;
        private XRLabel xrLabel45;
        private XRLabel xrLabel51;
        private XRLabel xrLabel59;
        private XRLabel xrLabel60;
        private XRLabel xrLabel61;
        private XRLabel xrLabel62;
        private DetailReportBand FormaPagamento;
        private DetailBand Detail6;
        private GroupHeaderBand GroupHeader2;
        private XRLabel xrLabel111;
        private XRLabel xrLabel162;
        private XRLabel lblToDescricaoSemMarca;
        private CalculatedField toDescricaoSemMarca;

        /// <summary>
        /// The movement is stored before InitializeComponent, and every control is touched only
        /// after it, because the labels and bands are null until InitializeComponent has run.
        /// </summary>
        public RelatorioOrdemServicoReduzidoDuplicadoSubReport(MovimentacaoDto movimentacao)
        {
            _movimentacao = movimentacao;
            InitializeComponent();
            lblMensagemRodape.Text = "Emitido por Sistema Exemplo®  www.sistema-exemplo.example";

            //Exibir Nome do Cliente
            if (DadosSistema.ConfiguracaoDto.Saida.ImprimirPreferencialmenteNomeFantasia.Valor)
            {
                // A null anywhere along Pessoa, Juridica or NomeFantasia, or an empty trade name,
                // makes the comparison false (null == false is false), so Pessoa.Nome is printed
                // instead.
                nomeCliente.Text = _movimentacao.Pessoa?.Juridica?.NomeFantasia?.IsNullOrEmpty() == false ? _movimentacao.Pessoa.Juridica.NomeFantasia : _movimentacao.Pessoa.Nome;
            }
            else
            {
                nomeCliente.Text = _movimentacao.Pessoa.Nome;
            }

            bool isPetModule = Otus.Infraestrutura.Models.DadosSistema.IsPet;

            // A one-element list makes the report iterate a single record; nested bands and
            // bindings reach the items through member paths such as "Itens.NcmNbs.Codigo".
            DataSource = new List<MovimentacaoDto> { _movimentacao };

            // With this format, 5 prints as "5.00" and 1.23456 as "1.2346": at least two and at
            // most four decimals, using the current culture's separator.
            AplicarBindingTotalItem(totalItem, "{0:#0.00##}");
            AplicarBindingTotalItem(totalItemServico, "{0:#0.00##}");

            // These two assignments are complementary, so exactly one of the animals and objects
            // bands is visible.
            animais.Visible = isPetModule;
            objetos.Visible = !isPetModule;

            ShowPrintMarginsWarning = false;
            // The watermark is set only when the logged-in company has an image; the stored bytes
            // are decompressed before being turned into an image.
            if (DadosSistema.EmpresaLogada.ImagemMarcaAgua.IsNotNull())
            {
                Watermark.Image = HelperImage.Decompress(DadosSistema.EmpresaLogada.ImagemMarcaAgua).ToImage();
                Watermark.ImageTransparency = DadosSistema.EmpresaLogada.TransparenciaMarcaAgua;
                Watermark.ImageViewMode = DevExpress.XtraPrinting.Drawing.ImageViewMode.Clip;
            }
            // necessário para poder usar os campos de referência em outros blocos (Background, ReportHearder e etc)
            CreateDocument();
        }

        public override string Descricao
        {
            // Title of this report as exposed through the RelatorioMovimentacao base.
            get { return "Ordem de Serviço"; }
        }

        /// <summary>
        /// Keeps this report out of the list shown in the reports module.
        /// </summary>
        public override bool ExibirNoModuloRelatorios => false;

        /// <summary>
        /// The settings are read again on each call, so a change to the configuration shows up on
        /// the next print without rebuilding the report.
        /// </summary>
        private void RelatorioOrdemServico_BeforePrint_1(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            lblMensagemFixaRodape.Text = DadosSistema.ConfiguracaoDto.Saida.MensagemRodapeDavOs.Valor;
            // The services band appears only when at least one item's product is of type Servico.
            detailServicos.Visible = _movimentacao.Itens.Any(item => item.ProdutoServico.Tipo == TipoProdutoServico.Servico);
            ProcessarLocalizacao();
            ExibirDatasHoras();
            FormatarCpfCnpj();
            // FormaPagamento and PagamentosRecebimentos take opposite values of the same flag, so
            // only one payment section prints.
            FormaPagamento.Visible = !DadosSistema.ConfiguracaoDto.Saida.ImprimirParcelamentoDavDavOs.Valor;
            PagamentosRecebimentos.Visible = DadosSistema.ConfiguracaoDto.Saida.ImprimirParcelamentoDavDavOs.Valor;
            // Exactly one description label prints: the one with brand when ImprimirMarca is on,
            // the one without brand otherwise.
            lblToDescricao.Visible = DadosSistema.ConfiguracaoDto.Saida.ImprimirMarca.Valor;
            lblToDescricaoSemMarca.Visible = !DadosSistema.ConfiguracaoDto.Saida.ImprimirMarca.Valor;
        }

        /// <summary>
        /// Decides what fills the location column, in this order: item locations, then NCM codes,
        /// then nothing, in which case the column is hidden and the description labels take over
        /// its 192 units of width.
        /// </summary>
        private void ProcessarLocalizacao()
        {
            if (DadosSistema.ConfiguracaoDto.Saida.ImprimirLocalizacao.Valor)
            {
                // Locations are kept only if at least one item has a location that is not
                // LocalizacaoDtoNull. If every item has the null type, control falls through to
                // the NCM check even though ImprimirLocalizacao is on.
                if (!_movimentacao.Itens.All(x => x.Localizacao.Is<MelriRa.Application.Main.Dto.Cadastros.Localizacoes.LocalizacaoDtoNull>()))
                {
                    if (DadosSistema.ConfiguracaoDto.Saida.OrdenarLocalizacao.Valor)
                    {
                        // Sorting runs only when some item's location is exactly LocalizacaoDto,
                        // not a subtype. Items are ordered by location description, and ties are
                        // broken by item number.
                        if (_movimentacao.Itens.Any(x => x.Localizacao.IsExactlyObject<MelriRa.Application.Main.Dto.Cadastros.Localizacoes.LocalizacaoDto>()))
                        {
                            _movimentacao.Itens = _movimentacao.Itens.OrderBy(x => x.Localizacao.Descricao).ThenBy(x => x.Numero);
                        }
                    }
                    // Returning here keeps the designer's location binding and skips the NCM and
                    // hide branches.
                    return;
                }
            }

            if (DadosSistema.ConfiguracaoDto.Saida.ImprimirNcm.Valor)
            {
                lblLocalizacao.Text = "NCM";
                // The same label is rebound to the item's NCM code, so the NCM uses the column the
                // location would have used.
                localizacao.DataBindings.Clear();
                localizacao.DataBindings.Add(new XRBinding("Text", null, "Itens.NcmNbs.Codigo"));
                return;
            }
            lblLocalizacao.Visible = false;
            localizacao.Visible = false;
            // All three description labels widen by the same 192, so whichever one ImprimirMarca
            // leaves visible fills the freed space.
            lblDescricao.Width += 192;
            lblToDescricao.Width += 192;
            lblToDescricaoSemMarca.Width += 192;
        }

        private void ExibirDatasHoras()
        {
            // A DateTime equal to default(DateTime), 0001-01-01 00:00, counts as unset. The label
            // is made transparent rather than hidden, so the layout keeps its space.
            if (_movimentacao.DataHoraPrevisao == new DateTime())
            {
                lblDataPrevisao.ForeColor = Color.Transparent;
            }
            if (_movimentacao.DataHoraEntrega == new DateTime())
            {
                lblDataEntrega.ForeColor = Color.Transparent;
            }
            if (_movimentacao.DataHoraTermino == new DateTime())
            {
                lblDataTermino.ForeColor = Color.Transparent;
            }
        }

        private void FormatarCpfCnpj()
        {
            // Formatar comes from the base report and overwrites the values on the DTO, so any
            // later reader of the movement sees the formatted text.
            _movimentacao.Empresa.CpfCnpj = Formatar(_movimentacao.Empresa.CpfCnpj);
            _movimentacao.Pessoa.CpfCnpj = Formatar(_movimentacao.Pessoa.CpfCnpj);
        }

        private void lblQuantidade_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            // lblIsHora carries the item's hour flag as text. Any value other than "True" leaves
            // the quantity as printed.
            if (lblIsHora.Text != "True")
            {
                return;
            }

            try
            {
                // The (int) cast drops the fraction, so the whole part of the quantity becomes the
                // hours value.
                var hora = (int)HelperString.ToDecimal(lblQuantidade.Text);
                // The fractional part is multiplied by 100 and rounded away from zero, which keeps
                // its first two decimal digits as a whole number before the multiplication by 60.
                var minutos = (int)Math.Round((HelperString.ToDecimal(lblQuantidade.Text) - hora) * 100, MidpointRounding.AwayFromZero) * 60;

                // ToStringLeftZero pads hours to 3 digits and minutes to 2, and the two parts are
                // joined with a colon.
                lblQuantidade.Text = string.Format("{0}:{1}", HelperInteger.ToStringLeftZero(hora, 3).CopiarTexto(3), HelperInteger.ToStringLeftZero(minutos, 2).CopiarTexto(2));
            }
            catch (Exception)
            {
                // ignored
            }
        }

        private void defeito_BeforePrint(object sender, PrintEventArgs e)
        {
            // A sender that is not an XRLabel becomes null and the handler does nothing.
            var label = sender as XRLabel;
            if (label.IsNull())
            {
                return;
            }

            // Adds 15 leading spaces, which shifts only the first line of the label's text to the
            // right.
            label.Text = "               " + label.Text;
        }

        private void diagnostico_BeforePrint(object sender, PrintEventArgs e)
        {
            var label = sender as XRLabel;
            if (label.IsNull())
            {
                return;
            }

            // Same as the defect handler but with 23 leading spaces.
            label.Text = "                       " + label.Text;

        }

        /// <summary>
        /// Row index of the item band being printed. DetailReport_DataSourceRowChanged writes it
        /// and DetalheEstoque_BeforePrint reads it, so for each row the row change must fire before
        /// the subreport prints.
        /// </summary>
        int _itemAtual;

        private void DetailReport_DataSourceRowChanged(object sender, DataSourceRowEventArgs e)
        {
            _itemAtual = e.CurrentRow;
        }

        private void DetalheEstoque_BeforePrint(object sender, PrintEventArgs e)
        {
            XRSubreport subReport = (XRSubreport)sender;
            // The row index is used as a position among non-service items only, so the band's rows
            // must follow that same order. ElementAtOrDefault returns null for an index out of
            // range, which hides the subreport.
            ItemDto item = _movimentacao.Itens.Where(x => !x.ProdutoServico.IsServico).ElementAtOrDefault(_itemAtual);

            // Stock details print only for an existing, non-cancelled item whose stock information
            // list is present and has at least one entry. The list is cast to
            // List<Dictionary<string, object>> for the check and again when it is passed on.
            if (item.IsNotNull() && !item.Cancelado && item.Estoque.InformacoesEstoqueRelatorioLista.IsNotNull() && ((List<Dictionary<string, object>>)item.Estoque.InformacoesEstoqueRelatorioLista).Any())
            {
                subReport.Visible = true;
                // A new RelatorioDinamico is created for each row that qualifies, so each row
                // shows its own item's stock entries.
                subReport.ReportSource = new RelatorioDinamico((List<Dictionary<string, object>>)item.Estoque.InformacoesEstoqueRelatorioLista, 2, 120);
            }
            else
            {
                // The subreport is hidden explicitly, so a row without stock data does not keep
                // the visibility from the previous row.
                subReport.Visible = false;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The container is released only during an explicit dispose; the base dispose always
            // runs afterwards.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
