/*
 * Builds the printable service order for one movement DTO using DevExpress XtraReports. The
 * constructor keeps the DTO, and Processar binds it as the only data row, applies settings-driven
 * visibility and a watermark, renders with CreateDocument, then appends extra image pages from two
 * services. The handler shaped as the report's BeforePrint event adjusts the layout from output
 * settings and rewrites parts of the same DTO (item order, CPF/CNPJ text), so it and Processar
 * share one _movimentacao instance. The order is constructor, then Processar, and extra pages can
 * only be appended once CreateDocument has produced the document's pages.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Drawing;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Cadastros.Localizacoes;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.Models;

namespace Otus.Infraestrutura.Reports.DavOs
{
    public partial class RelatorioOrdemServico : Interfaces.RelatorioMovimentacao
    {
        /// <summary>
        /// The movement being printed. Readonly fixes only the reference: ProcessarLocalizacao and
        /// FormatarCpfCnpj change the object's Itens and CpfCnpj values, and the caller holding the
        /// same DTO sees those changes.
        /// </summary>
        private readonly MovimentacaoDto _movimentacao;
        private int _itemAtual;

        /// <summary>
        /// Bands, labels, calculated fields and formatting rules that make up the layout. The code
        /// below changes only the text, visibility, width, color, image or bindings of a few named
        /// ones, such as lblLocalizacao, panelCanhoto and detailServicos, plus the report-level
        /// Watermark and Pages.
        /// </summary>
        private IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private XRLabel xrLabel9;
        private XRLabel xrLabel8;
        private XRLabel xrLabel4;
        private XRLabel xrLabel2;
        private XRLabel xrLabel5;
        private XRLabel lblDataPrevisao;
        private XRLabel lblDataTermino;
        private XRLabel lblDataEntrega;
        private XRLabel xrLabel19;
        private XRLabel xrLabel31;
        private XRLabel xrLabel21;
        private XRLabel xrLabel13;
        private XRLabel xrLabel11;
        private XRLabel xrLabel33;
        private XRLabel xrLabel32;
        private XRLabel xrLabel22;
        private XRLabel xrLabel20;
        private XRLabel xrLabel18;
        private XRLabel xrLabel1;
        private XRLabel xrLabel10;
        private XRLabel xrLabel3;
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
        private XRRichText dadosEmitente;
        private XRPictureBox logotipoEmitente;
        private System.Windows.Forms.BindingSource bindingSource1;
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
        private GroupHeaderBand GroupHeader2;
        private XRLabel xrLabel14;
        private ReportFooterBand ReportFooter;
        private XRLabel xrLabel63;
        private XRLabel xrLabel60;
        private XRLabel xrLabel67;
        private XRLabel xrLabel65;
        private XRLabel xrLabel66;
        private XRLabel xrLabel35;
        private XRLabel xrLabel36;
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
        private XRLabel xrLabel81;
        private XRLabel xrLabel85;
        private XRLabel xrLabel84;
        private XRLabel xrLabel83;
        private XRLabel xrLabel82;
        private XRLabel xrLabel88;
        private XRLabel xrLabel91;
        private XRLabel xrLabel92;
        private XRLabel xrLabel93;
        private DetailReportBand DetailReport4;
        private DetailBand Detail5;
        private GroupHeaderBand GroupHeader5;
        private XRLabel xrLabel95;
        private CalculatedField termino;
        private CalculatedField entrega;
        private XRLabel lblIsHora;
        private XRLabel xrLabel46;
        private XRLabel xrLabel89;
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
        private XRLabel xrLabel17;
        private XRLabel xrLabel15;
        private XRPanel xrPanel2;
        private XRLabel xrLabel54;
        private XRLabel lblMensagemFixaRodape;
        private XRLabel xrLabel102;
        private XRLabel xrLabel94;
        private XRLabel xrLabel114;
        private XRLabel xrLabel113;
        private XRLabel xrLabel116;
        private XRLabel xrLabel115;
        private XRLabel xrLabel118;
        private XRLabel xrLabel117;
        private XRLabel xrLabel120;
        private XRLabel xrLabel119;
        private XRLabel xrLabel104;
        private XRLabel xrLabel105;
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
        private XRPanel panelCanhoto;
        private XRLabel xrLabel122;
        private XRLabel xrLabel121;
        private XRLabel lblMensagemFixaCanhoto;
        private XRLabel xrLabel124;
        private XRLabel xrLabel125;
        private XRLabel xrLabel126;
        private XRLabel xrLabel127;
        private XRLabel xrLabel128;
        private XRLabel xrLabel129;
        private XRLabel xrLabel130;
        private XRLabel xrLabel131;
        private XRLabel xrLabel132;
        private XRLine linhaCanhoto;
        private XRLabel lblToDescricao;
        private XRLabel lblToDescricaoServico;
        private XRLabel xrLabel74;
        private XRLabel xrLabel75;
        private XRLabel xrLabel96;
        private XRLabel xrLabel76;
        private XRLabel xrLabel112;
        private XRLabel xrLabel123;
        private XRLabel xrLabel134;
        private XRLabel xrLabel133;
        private XRLabel xrLabel136;
        private XRLabel xrLabel135;
        private DetailReportBand animais;
        private DetailBand Detail8;
        private GroupHeaderBand GroupHeader6;
        private XRLabel xrLabel137;
        private XRLabel xrLabel138;
        private XRLabel xrLabel139;
        private XRLabel xrLabel140;
        private XRLabel xrLabel141;
        private DetailReportBand DetailReport2;
        private DetailBand Detail9;
        private XRLabel xrLabel142;
        private XRLabel xrLabel143;
        private XRLabel lblMensagemRodapeCanhoto;
        private XRLabel lblMensagemRodape;
        private XRLabel xrLabel145;
        private XRLabel xrLabel144;
        private ReportHeaderBand ReportHeader;
        private ReportFooterBand ReportFooter1;
        private XRLabel xrLabel146;
        private XRLabel xrLabel147;
        private ReportHeaderBand ReportHeader1;
        private XRLabel xrLabel149;
        private XRLabel xrLabel148;
        private XRCrossBandLine xrCrossBandLine3;
        private XRLabel xrLabel150;
        private XRLabel xrLabel152;
        private XRLabel xrLabel151;
        private XRLabel xrLabel153;
        private XRLabel xrLabel158;
        private XRLabel xrLabel157;
        private XRLabel xrLabel62;
        private XRLabel xrLabel160;
        private XRLabel xrLabel161;
        private XRLabel xrLabel159;
        private XRLabel xrLabel61;
        private XRLabel xrLabel155;
        private XRLabel xrLabel156;
        private XRLabel xrLabel64;
        private XRLabel xrLabel154;
        private XRSubreport DetalheEstoque;
        private XRLine xrLine1;
        private DetailReportBand FormaPagamento;
        private DetailBand Detail10;
        private GroupHeaderBand GroupHeader7;
        private XRLabel xrLabel111;
        private XRLabel xrLabel162;
        private CalculatedField toDescricaoSemMarca;
        private XRLabel lblToDescricaoSemMarca;
        private XRLabel xrLabel37;
        private XRLabel xrLabel44;
        private XRLabel xrLabel80;
        private XRLabel xrLabel163;
        private XRLabel xrLabel164;
        private XRLabel xrLabel165;
        private XRLabel xrLabel166;
        private XRLabel xrLabel167;

        /// <summary>
        /// Stores the DTO before the layout controls are built, so it is already set when Processar
        /// later binds it and when the print handler reads it.
        /// </summary>
        public RelatorioOrdemServico(MovimentacaoDto movimentacao)
        {
            _movimentacao = movimentacao;
            InitializeComponent();
        }

        /// <summary>
        /// Title used for this report. Returning false from ExibirNoModuloRelatorios keeps it out
        /// of the reports module listing.
        /// </summary>
        public override string Descricao { get { return "Ordem de Serviço"; } }
        public override bool ExibirNoModuloRelatorios { get { return false; } }

        /// <summary>
        /// Produces the finished report and returns this same instance. Everything set before
        /// CreateDocument (DataSource, bindings, visibility, watermark) shapes the rendered pages,
        /// and everything after it only adds pages. Settings are read from DadosSistema at call
        /// time.
        /// </summary>
        public override DevExpress.XtraReports.UI.XtraReport Processar()
        {
            // The main footer and the detachable stub footer get the same fixed emission text, set
            // before rendering.
            this.lblMensagemRodape.Text = "Emitido por Empresa Exemplo Ltda®  www.empresa-exemplo.example";
            this.lblMensagemRodapeCanhoto.Text = "Emitido por Empresa Exemplo Ltda®  www.empresa-exemplo.example";

            // One flag chooses which band lists the linked records. When true, the animals band
            // shows; when false, the objects band shows. The two are never visible together.
            var isDataPet = DadosSistema.IsPet;

            // Wrapping the DTO in a one-element list gives the report exactly one data row. Its
            // fields print once, and nested bands such as the one bound under Itens walk its
            // collections.
            this.DataSource = new List<MovimentacaoDto> { _movimentacao };
            // Both item-total labels use the same pattern: at least two decimals and at most four.
            // For example, 12.5 prints as 12.50, 3.14159 as 3.1416, and 0 as 0.00.
            AplicarBindingTotalItem(totalItem, "{0:#0.00##}");
            AplicarBindingTotalItem(totalItemServico, "{0:#0.00##}");

            animais.Visible = isDataPet;
            objetos.Visible = !isDataPet;

            // xrLabel153 is shown only when the setting for printing tax data per item is on.
            xrLabel153.Visible = DadosSistema.ConfiguracaoDto.Saida.ImprimirDadosDeTributacaoNoItem.Valor;

            // Stops the print preview from prompting when margins fall outside the printer's
            // printable area.
            this.ShowPrintMarginsWarning = false;

            // The watermark is set only when the logged company has a stored image. The image is
            // decompressed and converted before use, and Clip mode draws it at its own size
            // instead of stretching it to the page.
            if (HelperObject.IsNotNull(DadosSistema.EmpresaLogada.ImagemMarcaAgua))
            {
                this.Watermark.Image = HelperImage.Decompress(DadosSistema.EmpresaLogada.ImagemMarcaAgua).ToImage();
                this.Watermark.ImageTransparency = DadosSistema.EmpresaLogada.TransparenciaMarcaAgua;
                this.Watermark.ImageViewMode = ImageViewMode.Clip;
            }

            // Renders the pages, which runs the report's print events. The Pages collection is
            // filled by this call, so the appends below must stay after it.
            CreateDocument();

            // Item image pages are appended first and the attached DAV/OS images after them, so
            // the output follows that order. A null or empty result from either service adds
            // nothing.
            var paginasImagemItens = DadosSistema.GetImpressaoImagemItensMovimentacaoService()
                .RetornarPaginas(_movimentacao);

            if (HelperObject.IsNotNull(paginasImagemItens) && paginasImagemItens.Any())
            {
                Pages.AddRange(paginasImagemItens);
            }

            var paginasImagemAnexaDavOs = DadosSistema.GetImpressaoImagemAnexaDavOsService()
                .RetornarPaginas(_movimentacao);

            if (HelperObject.IsNotNull(paginasImagemAnexaDavOs) && paginasImagemAnexaDavOs.Any())
            {
                Pages.AddRange(paginasImagemAnexaDavOs);
            }

            return this;
        }

        /// <summary>
        /// Adjusts the layout from output settings just before rendering. It sets the stub texts
        /// and visibility, then the services band, then runs the four helpers, then the two
        /// either-or pairs. ProcessarLocalizacao may reorder the DTO's Itens, so it has to run
        /// before the item rows are printed.
        /// </summary>
        private void RelatorioOrdemServico_BeforePrint_1(object sender, PrintEventArgs e)
        {
            this.lblMensagemFixaRodape.Text = DadosSistema.ConfiguracaoDto.Saida.MensagemRodapeDavOs.Valor;
            this.lblMensagemFixaCanhoto.Text = DadosSistema.ConfiguracaoDto.Saida.MensagemCanhotoDavOs.Valor;

            // The chained assignment gives the separator line and the stub panel the same
            // visibility from one setting.
            this.linhaCanhoto.Visible =
            this.panelCanhoto.Visible = DadosSistema.ConfiguracaoDto.Saida.ImprimirCanhotoDestacavelDavOs.Valor;

            // The services band appears only if at least one item's product is of the services
            // type. With no items, or with only non-service items, Any returns false and the band
            // is hidden.
            this.detailServicos.Visible = _movimentacao.Itens.Any(item => item.ProdutoServico.Tipo == TipoProdutoServico.Servicos);

            ProcessarLocalizacao();
            ExibirDatasHoras();
            FormatarCpfCnpj();
            ExibirLogotipo();

            // One setting toggles two mutually exclusive bands. True shows the installment
            // payments and receipts band; false shows the FormaPagamento band instead.
            this.FormaPagamento.Visible = !DadosSistema.ConfiguracaoDto.Saida.ImprimirParcelamentoDavDavOs.Valor;
            this.PagamentosRecebimentos.Visible = DadosSistema.ConfiguracaoDto.Saida.ImprimirParcelamentoDavDavOs.Valor;

            // The brand setting decides which of the two description labels is visible. Only one
            // of them is shown at a time.
            this.lblToDescricao.Visible = DadosSistema.ConfiguracaoDto.Saida.ImprimirMarca.Valor;
            this.lblToDescricaoSemMarca.Visible = !DadosSistema.ConfiguracaoDto.Saida.ImprimirMarca.Valor;
        }

        /// <summary>
        /// Decides what the location column shows. With location printing on, items may be
        /// resorted. With it off, the column either switches to the NCM code or disappears and
        /// gives its space to the description labels.
        /// </summary>
        private void ProcessarLocalizacao()
        {
            if (DadosSistema.ConfiguracaoDto.Saida.ImprimirLocalizacao.Valor)
            {
                if (DadosSistema.ConfiguracaoDto.Saida.OrdenarLocalizacao.Valor)
                {
                    // Sorting happens only when the sort setting is on and at least one item has a
                    // location whose type is exactly LocalizacaoDto. Items are then ordered by
                    // location description, with ties broken by item number. For example, B/1,
                    // A/3, A/2 become A/2, A/3, B/1.
                    if (_movimentacao.Itens.Any(x => HelperObject.IsExactlyObject<LocalizacaoDto>(x.Localizacao)))
                    {
                        _movimentacao.Itens = _movimentacao.Itens
                            .OrderBy(x => x.Localizacao.Descricao)
                            .ThenBy(x => x.Numero);
                    }
                }
            }
            else
            {
                if (DadosSistema.ConfiguracaoDto.Saida.ImprimirNcm.Valor)
                {
                    this.lblLocalizacao.Text = "NCM";
                    // The cell's existing bindings are cleared first so it binds to the NCM code
                    // path in place of its layout binding, while the header reads NCM.
                    this.localizacao.DataBindings.Clear();
                    this.localizacao.DataBindings.Add("Text", null, "Itens.NcmNbs.Codigo");
                }
                else
                {
                    // Hides both the header and the cell, then widens the three description labels
                    // by the same 192 units so they take over the freed column.
                    this.lblLocalizacao.Visible = this.localizacao.Visible = false;
                    this.lblDescricao.Width += 192;
                    this.lblToDescricao.Width += 192;
                    this.lblToDescricaoSemMarca.Width += 192;
                }
            }
        }

        /// <summary>
        /// DateTime.MinValue marks a date that was never set. Making the text transparent, rather
        /// than hiding the label, keeps its position and size in the layout while showing nothing.
        /// </summary>
        private void ExibirDatasHoras()
        {
            if (_movimentacao.DataHoraPrevisao == DateTime.MinValue)
            {
                this.lblDataPrevisao.ForeColor = Color.Transparent;
            }

            if (_movimentacao.DataHoraEntrega == DateTime.MinValue)
            {
                this.lblDataEntrega.ForeColor = Color.Transparent;
            }

            if (_movimentacao.DataHoraTermino == DateTime.MinValue)
            {
                this.lblDataTermino.ForeColor = Color.Transparent;
            }
        }

        /// <summary>
        /// Overwrites the company and customer CPF/CNPJ strings on the DTO itself with the result
        /// of Formatar, so the bound labels print the formatted value.
        /// </summary>
        private void FormatarCpfCnpj()
        {
            _movimentacao.Empresa.CpfCnpj = Formatar(_movimentacao.Empresa.CpfCnpj);
            _movimentacao.Pessoa.CpfCnpj = Formatar(_movimentacao.Pessoa.CpfCnpj);
        }

        /// <summary>
        /// Shows either the logo or the company's rich-text data, never both. An image is loaded
        /// only when the logged company has one. Visibility is then decided from the picture box
        /// itself, so an image already present in the layout also counts as a logo.
        /// </summary>
        private void ExibirLogotipo()
        {
            if (!HelperObject.IsNull(DadosSistema.EmpresaLogada.Imagem))
            {
                this.logotipoEmitente.Image = HelperImage.Decompress(DadosSistema.EmpresaLogada.Imagem).ToImage();
            }

            this.dadosEmitente.Visible = HelperObject.IsNull(this.logotipoEmitente.Image);
            this.logotipoEmitente.Visible = !HelperObject.IsNull(this.logotipoEmitente.Image);
        }
    }
}
