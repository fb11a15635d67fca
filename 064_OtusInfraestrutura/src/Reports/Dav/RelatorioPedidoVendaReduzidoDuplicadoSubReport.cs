/*
 * Builds a reduced sales-order report for one MovimentacaoDto. The constructor stores the
 * movement, picks the customer name, binds the report to that single movement and applies output
 * settings from DadosSistema.ConfiguracaoDto.Saida. It then resizes and moves labels for the logo,
 * location and NCM columns, and only after that calls CreateDocument. The print-event handler sets
 * the footer text, chooses between the two payment bands and between the branded and unbranded
 * description labels, and rewrites the CPF/CNPJ values on the DTO. _movimentacao is shared by
 * every step and is changed in place: its Itens can be reordered and its CpfCnpj values
 * overwritten.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Cadastros.Localizacoes;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;

namespace Otus.Infraestrutura.Reports.Dav
{
    public partial class RelatorioPedidoVendaReduzidoDuplicadoSubReport : RelatorioMovimentacao
    {
        /// <summary>
        /// Source of all bound data. ProcessarLocalizacao may reorder its Itens, and
        /// FormatarCpfCnpj overwrites its Empresa and Pessoa CpfCnpj values.
        /// </summary>
        private readonly MovimentacaoDto _movimentacao;

        /// <summary>
        /// Container for designer-created components, released in Dispose. The fields after it are
        /// the report's controls.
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
        private XRLabel xrLabel69;
        private XRLabel xrLabel68;
        private XRLabel xrLabel67;
        private GroupFooterBand GroupFooter1;
        private XRLabel xrLabel73;
        private XRLabel xrLabel72;
        private XRLabel xrLabel65;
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
        private XRLabel xrLabel39;
        private XRLabel xrLabel40;
        private XRLabel xrLabel42;
        private XRLabel xrLabel44;
        private XRLabel xrLabel47;
        private XRLabel xrLabel48;
        private XRLabel xrLabel29;
        private XRLabel xrLabel31;
        private XRLabel xrLabel32;
        private XRRichText dadosEmitente;
        private XRLabel xrLabel149;
        private XRLabel xrLabel50;
        private XRLabel xrLabel51;
        private XRPictureBox logotipoEmitente;
        private XRLabel xrLabel16;
        private XRLabel xrLabel12;
        private DetailReportBand FormaPagamento;
        private DetailBand Detail3;
        private GroupHeaderBand GroupHeader2;
        private XRLabel xrLabel24;
        private XRLabel xrLabel81;
        private XRLabel lblToDescricaoSemMarca;
        private CalculatedField toDescricaoSemMarca;

        public RelatorioPedidoVendaReduzidoDuplicadoSubReport(MovimentacaoDto movimentacao)
        {
            _movimentacao = movimentacao;

            // Creates every control field, so all label and band access below must come after this
            // call.
            InitializeComponent();

            lblMensagemRodape.Text = "Emitido por Exemplo Sistemas Ltda®  www.sistemas.example";

            // If the trade name is preferred, NomeFantasia is used only when it is non-empty. A
            // null Juridica or NomeFantasia makes the chain null, and null == false is false, so
            // an empty or missing trade name falls back to Pessoa.Nome.
            if (DadosSistema.ConfiguracaoDto.Saida.ImprimirPreferencialmenteNomeFantasia.Valor)

                nomeCliente.Text = _movimentacao.Pessoa?.Juridica?.NomeFantasia?.IsNullOrEmpty() == false
                    ? _movimentacao.Pessoa.Juridica.NomeFantasia
                    : _movimentacao.Pessoa.Nome;
            else
                nomeCliente.Text = _movimentacao.Pessoa.Nome;


            // A one-element list, so the report's bindings resolve against this movement only.
            DataSource = new List<MovimentacaoDto> {_movimentacao};
            // The format shows two to four decimals: 12.5 gives "12.50", 3.14159 gives "3.1416"
            // and 0.5 gives "0.50".
            AplicarBindingTotalItem(totalItem, "{0:#0.00##}");
            ShowPrintMarginsWarning = false;

            // Label shown only when tax data is printed per item.
            xrLabel149.Visible = DadosSistema.ConfiguracaoDto.Saida.ImprimirDadosDeTributacaoNoItem.Valor;

            // Layout changes must come before CreateDocument, because CreateDocument builds the
            // pages from the controls' current positions and sizes.
            ExibirLogotipo();
            ProcessarLocalizacao();
            CreateDocument();
        }

        /// <summary>
        /// Loads the logged company's image only when it is non-null and non-empty, decompresses it
        /// and converts it to an Image. Visibility follows whether the picture box ends up holding
        /// an image.
        /// </summary>
        private void ExibirLogotipo()
        {
            if (DadosSistema.EmpresaLogada.Imagem.IsNotNull() && DadosSistema.EmpresaLogada.Imagem.Length > 0)
                logotipoEmitente.Image =
                    DadosSistema.EmpresaLogada.Imagem
                        .Decompress()
                        .ToImage();

            logotipoEmitente.Visible = !logotipoEmitente.Image.IsNull();

            if (!logotipoEmitente.Image.IsNull())
            {
                // With a logo, the emitter data, trade name and phone are placed at x=326 and
                // narrowed by the logo's width so they sit beside it. Their y values 105, 150 and
                // 195 stack them. Widths shrink on each call, so this runs once, from the
                // constructor.
                dadosEmitente.Location = new Point(326, 150);
                dadosEmitente.Width = (dadosEmitente.Width - logotipoEmitente.Width);

                fantasia.Location = new Point(326, 105);
                fantasia.Width = (fantasia.Width - logotipoEmitente.Width);

                telefone.Location = new Point(326, 195);
                telefone.Width = (telefone.Width - logotipoEmitente.Width);
            }
        }


        /// <summary>
        /// Handles a PrintEventArgs event. It reads the settings again at print time.
        /// </summary>
        private void RelatorioPedidoVenda_BeforePrint(object sender, PrintEventArgs e)
        {
            lblMensagemFixaRodape.Text = DadosSistema.ConfiguracaoDto.Saida.MensagemRodapeDav.Valor;

            // The two payment bands are exclusive. With the installment setting on,
            // PagamentosRecebimentos shows and FormaPagamento is hidden; with it off, the reverse.
            FormaPagamento.Visible = !DadosSistema.ConfiguracaoDto.Saida.ImprimirParcelamentoDavDavOs.Valor;
            PagamentosRecebimentos.Visible = DadosSistema.ConfiguracaoDto.Saida.ImprimirParcelamentoDavDavOs.Valor;

            // Must run before the bound CPF/CNPJ fields are rendered so they show the values
            // returned by Formatar.
            FormatarCpfCnpj();

            // Exactly one description label shows: lblToDescricao with brand,
            // lblToDescricaoSemMarca without.
            lblToDescricao.Visible = DadosSistema.ConfiguracaoDto.Saida.ImprimirMarca.Valor;
            lblToDescricaoSemMarca.Visible = !DadosSistema.ConfiguracaoDto.Saida.ImprimirMarca.Valor;
        }

        /// <summary>
        /// Widens the description labels by the space freed from hidden columns. Location on, NCM
        /// on: no change. Location on, NCM off: NCM hidden, location labels shifted right by the
        /// NCM title width, descriptions +191. Location off, NCM on: location hidden, +274. Both
        /// off: +191 +274 = +465.
        /// </summary>
        private void ProcessarLocalizacao()
        {
            if (DadosSistema.ConfiguracaoDto.Saida.ImprimirLocalizacao.Valor)
            {
                // Sorting happens only when the setting is on and at least one item's Localizacao
                // is exactly a LocalizacaoDto. Items are ordered by location description, then by
                // item number.
                if (DadosSistema.ConfiguracaoDto.Saida.OrdenarLocalizacao.Valor)
                    if (_movimentacao.Itens.Any(x => x.Localizacao.IsExactlyObject<LocalizacaoDto>()))
                        _movimentacao.Itens = _movimentacao.Itens.OrderBy(x => x.Localizacao.Descricao).ThenBy(x => x.Numero);

                if (!DadosSistema.ConfiguracaoDto.Saida.ImprimirNcm.Valor)
                {
                    lblTituloNcm.Visible = false;
                    lblInformacaoNcm.Visible = false;

                    // Moves the location column into the NCM column's space so the widened
                    // description does not overlap it.
                    lblLocalizacao.Location = new Point(lblLocalizacao.Location.X + lblTituloNcm.Width, lblLocalizacao.Location.Y);
                    localizacao.Location = new Point(localizacao.Location.X + lblTituloNcm.Width, localizacao.Location.Y);

                    lblDescricao.Width = lblDescricao.Width + 191;
                    lblToDescricao.Width = lblToDescricao.Width + 191;
                    lblToDescricaoSemMarca.Width = lblToDescricaoSemMarca.Width + 191;
                }
            }
            else
            {
                if (!DadosSistema.ConfiguracaoDto.Saida.ImprimirNcm.Valor)
                {
                    lblTituloNcm.Visible = false;
                    lblInformacaoNcm.Visible = false;

                    lblDescricao.Width = lblDescricao.Width + 191;
                    lblToDescricao.Width = lblToDescricao.Width + 191;
                    lblToDescricaoSemMarca.Width = lblToDescricaoSemMarca.Width + 191;
                }

                // Without location printing, both location labels are hidden whatever the NCM
                // setting is.
                lblLocalizacao.Visible = false;
                localizacao.Visible = false;

                lblDescricao.Width = lblDescricao.Width + 274;
                lblToDescricao.Width = lblToDescricao.Width + 274;
                lblToDescricaoSemMarca.Width = lblToDescricaoSemMarca.Width + 274;
            }
        }

        /// <summary>
        /// Writes the values returned by the base Formatar back into the DTO, so later bindings
        /// read them instead of the raw values.
        /// </summary>
        private void FormatarCpfCnpj()
        {
            _movimentacao.Empresa.CpfCnpj = Formatar(_movimentacao.Empresa.CpfCnpj);
            _movimentacao.Pessoa.CpfCnpj = Formatar(_movimentacao.Pessoa.CpfCnpj);
        }

        protected override void Dispose(bool disposing)
        {
            // components is null when the designer created no container-owned components, so the
            // null check is needed.
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }
    }
}
