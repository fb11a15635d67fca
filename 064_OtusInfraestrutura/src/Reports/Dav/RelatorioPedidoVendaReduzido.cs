/*
 * Builds a reduced sales-order printout for one movement, whose header, items and payments are
 * bound from that single DTO. The constructor stores the movement, and Processar fills the labels,
 * applies the logo and watermark, and calls CreateDocument. The BeforePrint handlers then show or
 * hide bands and columns, resize them from settings, and may reorder the items and reformat the
 * CPF/CNPJ fields in the shared DTO. The stock subreport of each item relies on _itemAtual, which
 * the row-changed handler keeps in step with the row being printed.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Cadastros.Localizacoes;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models.DadosSistema;

namespace Otus.Infraestrutura.Reports.Dav
{
    public partial class RelatorioPedidoVendaReduzido : RelatorioMovimentacao
    {
        /// <summary>
        /// The single movement being printed; it also acts as the report's only data row, and the
        /// print handlers change its Items order and CpfCnpj values in place.
        /// </summary>
        private readonly MovimentacaoDto _movimentacao;
        /// <summary>
        /// Index of the row the item detail band is on, set on each row change and read by the
        /// stock subreport handler.
        /// </summary>
        private int _itemAtual;

        /// <summary>
        /// Designer-created container and controls; components is released in Dispose.
        /// </summary>
        private IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private XRLabel xrLabel23;
        private XRLabel lblDescricao;
        private XRLabel xrLabel25;
        private XRLabel xrLabel26;
        private XRLabel xrLabel27;
        private XRLabel xrLabel28;
        private XRLabel xrLabel30;
        private BindingSource bindingSource1;
        private DetailReportBand DetailReport;
        private DetailBand Detail1;
        private XRLabel lblToDescricao;
        private XRLabel xrLabel33;
        private XRLabel xrLabel34;
        private XRLabel xrLabel35;
        private XRLabel xrLabel36;
        private XRLabel totalItem;
        private CalculatedField toDescricao;
        private DetailReportBand PagamentosRecebimentos;
        private DetailBand Detail2;
        private GroupHeaderBand GroupHeader1;
        private GroupFooterBand GroupFooter1;
        private XRCrossBandLine xrCrossBandLine2;
        private XRLabel xrLabel75;
        private XRLabel lblLocalizacao;
        private XRLabel localizacao;
        private XRLabel lblTituloNcm;
        private XRLabel lblInformacaoNcm;
        private XRLabel xrLabel83;
        private XRLabel xrLabel84;
        private XRLabel xrLabel91;
        private XRLabel xrLabel92;
        private XRLabel xrLabel8;
        private XRLabel xrLabel9;
        private XRLabel fantasia;
        private XRLabel xrLabel11;
        private XRLabel xrLabel13;
        private XRLabel xrLabel17;
        private XRLabel xrLabel20;
        private XRRichText dadosEmitente;
        private XRRichText telefone;
        private XRLabel nomeCliente;
        private XRLabel xrLabel15;
        private XRLabel xrLabel49;
        private XRLabel xrLabel64;
        private XRLabel xrLabel63;
        private XRLabel xrLabel56;
        private XRLabel xrLabel57;
        private XRLabel xrLabel58;
        private XRLabel xrLabel37;
        private XRLabel xrLabel41;
        private XRLabel xrLabel46;
        private XRLabel xrLabel10;
        private XRLabel xrLabel5;
        private XRLabel xrLabel4;
        private XRLabel xrLabel2;
        private XRLabel xrLabel76;
        private XRLabel xrLabel6;
        private XRLabel xrLabel7;
        private XRLabel xrLabel3;
        private XRLabel xrLabel14;
        private XRCrossBandLine xrCrossBandLine3;
        private XRLabel xrLabel43;
        private XRLabel xrLabel52;
        private XRLabel xrLabel54;
        private XRLabel xrLabel55;
        private XRLabel xrLabel19;
        private XRLabel xrLabel21;
        private XRLabel xrLabel45;
        private XRLabel xrLabel53;
        private ReportFooterBand ReportFooter;
        private XRRichText xrRichText4;
        private XRLabel xrLabel1;
        private XRLabel lblMensagemFixaRodape;
        private XRLabel lblMensagemRodape;
        private XRLine xrLine1;
        private XRLabel xrLabel18;
        private XRLabel xrLabel22;
        private XRLabel xrLabel65;
        private XRLabel xrLabel72;
        private XRLabel xrLabel73;
        private XRLabel xrLabel29;
        private XRLabel xrLabel31;
        private XRLabel xrLabel32;
        private XRLabel xrLabel39;
        private XRLabel xrLabel40;
        private XRLabel xrLabel42;
        private XRLabel xrLabel48;
        private XRLabel xrLabel47;
        private XRLabel xrLabel44;
        private XRLabel xrLabel67;
        private XRLabel xrLabel68;
        private XRLabel xrLabel69;
        private XRLabel xrLabel50;
        private XRLabel xrLabel51;
        private XRLabel xrLabel149;
        private XRPictureBox logotipoEmitente;
        private XRSubreport DetalheEstoque;
        private XRLine xrLine2;
        private XRLabel xrLabel16;
        private XRLabel xrLabel12;
        private DetailReportBand FormaPagamento;
        private DetailBand Detail3;
        private GroupHeaderBand GroupHeader2;
        private XRLabel xrLabel24;
        private XRLabel xrLabel81;
        private XRLabel lblToDescricaoSemMarca;
        private CalculatedField toDescricaoSemMarca;

        /// <summary>
        /// Only stores the movement; nothing is bound until Processar runs.
        /// </summary>
        public RelatorioPedidoVendaReduzido(MovimentacaoDto movimentacao)
        {
            _movimentacao = movimentacao;
            InitializeComponent();
        }

        /// <summary>
        /// Fixed title reported by this report.
        /// </summary>
        public override string Descricao
        {
            get { return "Pedido de Venda"; }
        }

        /// <summary>
        /// Returning false keeps this report out of the reports module list.
        /// </summary>
        public override bool ExibirNoModuloRelatorios
        {
            get { return false; }
        }

        public override XtraReport Processar()
        {
            // The footer credit line is fixed text, set on each call.
            lblMensagemRodape.Text = "Emitido por Exemplo Sistemas Ltda®  www.sistemas-exemplo.example";
            // Uses the trade name only when the setting prefers it and the person is a legal
            // entity with a non-empty trade name; otherwise it falls back to the person's name.
            nomeCliente.Text = ConfiguracaoDto.Saida.ImprimirPreferencialmenteNomeFantasia.Valor
                              ? _movimentacao.Pessoa?.Juridica?.NomeFantasia?.IsNullOrEmpty() == false ? _movimentacao.Pessoa.Juridica.NomeFantasia : _movimentacao.Pessoa.Nome
                              : _movimentacao.Pessoa.Nome;
               
            // Wrapping the movement in a one-element list gives the report exactly one master row.
            DataSource = new List<MovimentacaoDto> { _movimentacao };

            // Format "{0:#0.00##}" shows two to four decimals: 5 prints as 5.00 and 1.23456 as
            // 1.2346, with the separator taken from the current culture.
            AplicarBindingTotalItem(totalItem, "{0:#0.00##}");
            ShowPrintMarginsWarning = false;

            // Shows this label only when the setting to print tax data per item is on.
            xrLabel149.Visible = ConfiguracaoDto.Saida.ImprimirDadosDeTributacaoNoItem.Valor;

            // The watermark is applied only when the company has a stored image, which is
            // decompressed before being turned into an image.
            if (EmpresaLogada.ImagemMarcaAgua.IsNotNull())
            {
                Watermark.Image = EmpresaLogada.ImagemMarcaAgua.Decompress().ToImage();
                Watermark.ImageTransparency = EmpresaLogada.TransparenciaMarcaAgua;
                Watermark.ImageViewMode = DevExpress.XtraPrinting.Drawing.ImageViewMode.Clip;
            }

            // Must come before CreateDocument so that the shifted and narrowed header blocks
            // appear in the generated pages.
            ExibirLogotipo();

            // Generates the pages, which fires the print handlers below, so every setting applied
            // above has to be in place first.
            CreateDocument();

            return this;
        }
        
        /// <summary>
        /// Loads the company logo when its bytes are present and not empty, then hides the picture
        /// box if no image ended up set.
        /// </summary>
        private void ExibirLogotipo()
        {
            if (EmpresaLogada.Imagem.IsNotNull() && EmpresaLogada.Imagem.Length > 0)
            {
                logotipoEmitente.Image = EmpresaLogada.Imagem.Decompress().ToImage();
            }
            logotipoEmitente.Visible = !logotipoEmitente.Image.IsNull();

            if (!logotipoEmitente.Image.IsNull())
            {
                // With a logo, the emitter data, trade name and phone blocks move to x = 326 and
                // each loses the logo's width; a 500-wide block next to a 200-wide logo would
                // shrink to 300.
                dadosEmitente.Location = new System.Drawing.Point(326, 150);
                dadosEmitente.Width = dadosEmitente.Width - logotipoEmitente.Width;

                fantasia.Location = new System.Drawing.Point(326, 105);
                fantasia.Width = fantasia.Width - logotipoEmitente.Width;

                telefone.Location = new System.Drawing.Point(326, 195);
                telefone.Width = telefone.Width - logotipoEmitente.Width;

            }
        }

        /// <summary>
        /// Applies the output settings that decide which bands and columns print, and prepares the
        /// item order and the document numbers.
        /// </summary>
        private void RelatorioPedidoVenda_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            lblMensagemFixaRodape.Text = ConfiguracaoDto.Saida.MensagemRodapeDav.Valor;

            // Exactly one of the two payment bands is visible: the instalment band when the
            // setting is on, the plain payment-method band when it is off.
            FormaPagamento.Visible = !ConfiguracaoDto.Saida.ImprimirParcelamentoDavDavOs.Valor;
            PagamentosRecebimentos.Visible = ConfiguracaoDto.Saida.ImprimirParcelamentoDavDavOs.Valor;

            // Runs before any item row prints, so a sort changes the order in which item rows are
            // printed.
            ProcessarLocalizacao();
            FormatarCpfCnpj();

            // Only one description column shows, with or without the brand, based on the brand
            // setting.
            lblToDescricao.Visible = ConfiguracaoDto.Saida.ImprimirMarca.Valor;
            lblToDescricaoSemMarca.Visible = !ConfiguracaoDto.Saida.ImprimirMarca.Valor;
        }

        /// <summary>
        /// Shows or hides the location and NCM columns and gives the freed width to the three
        /// description labels.
        /// </summary>
        private void ProcessarLocalizacao()
        {
            if (ConfiguracaoDto.Saida.ImprimirLocalizacao.Valor)
            {
                if (ConfiguracaoDto.Saida.OrdenarLocalizacao.Valor)
                {
                    // Sorts only when at least one item carries a location exactly of type
                    // LocalizacaoDto, ordering by location description and then by item number.
                    if (_movimentacao.Itens.Any(x => x.Localizacao.IsExactlyObject<LocalizacaoDto>()))
                    {
                        _movimentacao.Itens = _movimentacao.Itens.OrderBy(x => x.Localizacao.Descricao).ThenBy(x => x.Numero);
                    }
                }
                // When the NCM is hidden, the location label and its value move right by the
                // widths of the hidden NCM title and value, and the description labels grow by
                // 191.
                if (!ConfiguracaoDto.Saida.ImprimirNcm.Valor)
                {
                    lblTituloNcm.Visible = false;
                    lblInformacaoNcm.Visible = false;

                    lblLocalizacao.Location = new System.Drawing.Point(lblLocalizacao.Location.X + lblTituloNcm.Width,
                        lblLocalizacao.Location.Y);
                    localizacao.Location = new System.Drawing.Point(localizacao.Location.X + lblInformacaoNcm.Width,
                        localizacao.Location.Y);

                    lblDescricao.Width += 191;
                    lblToDescricao.Width += 191;
                    lblToDescricaoSemMarca.Width += 191;
                }

            }
            else
            {
                // Without locations, hiding the NCM adds 191 and removing the location columns
                // adds 274, so with both hidden the descriptions grow by 465.
                if (!ConfiguracaoDto.Saida.ImprimirNcm.Valor)
                {
                    lblTituloNcm.Visible = false;
                    lblInformacaoNcm.Visible = false;
                    lblDescricao.Width += 191;
                    lblToDescricao.Width += 191;
                    lblToDescricaoSemMarca.Width += 191;
                }
                lblLocalizacao.Visible = false;
                localizacao.Visible = false;

                lblDescricao.Width += 274;
                lblToDescricao.Width += 274;
                lblToDescricaoSemMarca.Width += 274;
            }
        }

        /// <summary>
        /// Passes the company and customer CpfCnpj through Formatar and writes the result back into
        /// the DTO, so the bound fields print the returned text.
        /// </summary>
        private void FormatarCpfCnpj()
        {
            _movimentacao.Empresa.CpfCnpj = Formatar(_movimentacao.Empresa.CpfCnpj);
            _movimentacao.Pessoa.CpfCnpj = Formatar(_movimentacao.Pessoa.CpfCnpj);
        }

        /// <summary>
        /// Shows the stock subreport for the current row only when the item found is not cancelled
        /// and has a non-empty list of stock details; otherwise the subreport is hidden.
        /// </summary>
        private void DetalheEstoque_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            XRSubreport xrSender = (XRSubreport)sender;

            // The index is looked up among items that are not services, in the current order of
            // Itens.
            var itensCli = _movimentacao.Itens.Where(x => !x.ProdutoServico.IsServico);

            // ElementAtOrDefault yields null when the index is past the end, which falls into the
            // hidden branch.
            var item = itensCli.ElementAtOrDefault(_itemAtual);
            if (item.IsNotNull() && !item.Cancelado && item.Estoque.InformacoesEstoqueRelatorioLista != null && item.Estoque.InformacoesEstoqueRelatorioLista.Any())
            {
                xrSender.Visible = true;
                // The subreport is rebuilt from that item's stock list each time this handler
                // runs, using the arguments 2 and 120.
                xrSender.ReportSource = new RelatorioDinamico(item.Estoque.InformacoesEstoqueRelatorioLista, 2, 120);
            }
            else xrSender.Visible = false;
        }

        private void DetailReport_DataSourceRowChanged(object sender, DevExpress.XtraReports.UI.DataSourceRowEventArgs e)
        {
            // Records the row index so the stock subreport can find the matching item.
            _itemAtual = e.CurrentRow;
        }

        /// <summary>
        /// Disposes the designer container only on explicit disposal, then lets the base report
        /// release its own resources.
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
