/*
 * Lays out one service order (a MovimentacaoDto) as a reduced DevExpress report and renders it.
 * The constructor keeps the movement. Processar binds it as the only data source, fills the client
 * name, totals and the pet or object band, adds the watermark, then calls CreateDocument. The
 * print handlers below run during rendering. They apply configuration-driven visibility, choose
 * between the location and NCM column, hide empty dates, and format CPF/CNPJ. At row level they
 * turn quantities into hours, pad defect and diagnosis text, and attach a per-item stock subreport
 * found through the row index kept in _itemAtual. Several of these steps change the movement DTO
 * itself, not just the labels.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using DevExpress.XtraPrinting.Drawing;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Cadastros.Localizacoes;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Application.Main.Dto.Servicos;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Prism.Regions;

namespace Otus.Infraestrutura.Reports.DavOs
{
    public partial class RelatorioOrdemServicoReduzido : RelatorioMovimentacao
    {
        #region Atributos


        /// <summary>
        /// The movement being printed, shared by every handler. Itens may be re-sorted and the
        /// CpfCnpj values reformatted in place, so the caller's object changes too.
        /// </summary>
        private readonly MovimentacaoDto _movimentacao;

        /// <summary>
        /// Zero-based index of the row the DetailReport band is on, set by
        /// DetailReport_DataSourceRowChanged and read by DetalheEstoque_BeforePrint to find the
        /// matching item.
        /// </summary>
        private int _itemAtual;

        /// <summary>
        /// Holds designer-created components so Dispose can release them together.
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
        private XRLabel xrLabel65;
        private XRLabel xrLabel35;
        private XRLabel xrLabel36;
        private XRLabel xrLabel38;
        private XRLabel xrLabel43;
        private XRLabel xrLabel45;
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
        private XRLabel xrLabel21;
        private XRLabel xrLabel48;
        private DetailReportBand FormaPagamento;
        private DetailBand Detail6;
        private GroupHeaderBand GroupHeader2;
        private XRLabel xrLabel111;
        private XRLabel xrLabel162;
        private CalculatedField toDescricaoSemMarca;
        private XRLabel lblToDescricaoSemMarca;

        #endregion

        #region ..ctor

        /// <summary>
        /// The movement is stored before InitializeComponent, so it is already set when any handler
        /// later reads it.
        /// </summary>
        public RelatorioOrdemServicoReduzido(MovimentacaoDto movimentacao)
        {
            _movimentacao = movimentacao;
            InitializeComponent();
        }

        #endregion ..ctor

        #region Propriedades

        public override string Descricao
        {
            get { return "Ordem de Serviço"; }
        }

        public override bool ExibirNoModuloRelatorios
        {
            get { return false; }
        }

        #endregion Propriedades

        #region Metodos

        /// <summary>
        /// Fills the data-dependent parts, then renders. Everything here must happen before
        /// CreateDocument, because that call produces the pages and runs the print handlers.
        /// Returns the same instance with its document already built.
        /// </summary>
        public override XtraReport Processar()
        {
            // The footer credit line is fixed text and is rewritten on every call.
            lblMensagemRodape.Text = "Emitido por ZenriZo Tecnologia Ltda®  www.zenrizo.example";

                // The trading name is used only when the configuration prefers it and
                // Pessoa.Juridica.NomeFantasia is neither null nor empty. For example, with the
                // flag on and an empty trading name, the condition is false and Pessoa.Nome is
                // printed. With the flag off, Pessoa.Nome is printed whatever the trading name
                // holds.
                nomeCliente.Text = (Models.DadosSistema.ConfiguracaoDto.Saida.ImprimirPreferencialmenteNomeFantasia.Valor
                                       ? _movimentacao.Pessoa?.Juridica?.NomeFantasia != null
                                         && !HelperString.IsNullOrEmpty(_movimentacao.Pessoa.Juridica.NomeFantasia)
                                         : false)
                                       ? _movimentacao.Pessoa.Juridica.NomeFantasia
                                       : _movimentacao.Pessoa.Nome;

            var isPet = Models.DadosSistema.IsPet;

            // A one-element list makes the master body print exactly once. The nested bands then
            // bind to collections of this single movement, such as Itens.
            DataSource = new List<MovimentacaoDto>() { _movimentacao };
            // Both item and service totals share the format. It keeps at least two decimals and
            // shows up to four, so 3.5 prints as 3.50 and 3.14159 as 3.1416.
            AplicarBindingTotalItem(totalItem, "{0:#0.00##}");
            AplicarBindingTotalItem(totalItemServico, "{0:#0.00##}");
            // The animal and object bands are mutually exclusive: exactly one of them is shown,
            // depending on IsPet.
            animais.Visible = isPet;
            objetos.Visible = !isPet;
            ShowPrintMarginsWarning = false;

            // The watermark is added only when the logged-in company has an image. The stored
            // bytes are decompressed and turned into an image, and the configured transparency is
            // applied. Clip mode draws it at its own size, cropped to the page, without
            // stretching.
            if (DadosSistema.EmpresaLogada.ImagemMarcaAgua.IsNotNull())
            {
                Watermark.Image = DadosSistema.EmpresaLogada.ImagemMarcaAgua
                                                    .Decompress()
                                                    .ToImage();

                Watermark.ImageTransparency = DadosSistema.EmpresaLogada.TransparenciaMarcaAgua;
                Watermark.ImageViewMode = ImageViewMode.Clip;
            }

            CreateDocument();

            return this;
        }

        /// <summary>
        /// Runs while the document is being built. It decides which bands and columns appear, and
        /// it sets up the data the rows will print.
        /// </summary>
        private void RelatorioOrdemServico_BeforePrint_1(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            lblMensagemFixaRodape.Text = DadosSistema.ConfiguracaoDto.Saida.MensagemRodapeDavOs.Valor;

                // The services band appears only when at least one item's ProdutoServico is of
                // type Servico. With no items, Any is false and the band is hidden.
                detailServicos.Visible = _movimentacao.Itens.Any(item => item.ProdutoServico.Tipo ==
                                                                         TipoProdutoServico.Servico);

            // Location handling comes first because it may re-sort Itens before the detail rows
            // are printed.
            ProcessarLocalizacao();
            ExibirDatasHoras();
            FormatarCpfCnpj();


            // One configuration flag picks between two payment bands, so exactly one of
            // FormaPagamento and PagamentosRecebimentos is visible.
            FormaPagamento.Visible = !DadosSistema.ConfiguracaoDto.Saida.ImprimirParcelamentoDavDavOs.Valor;
            PagamentosRecebimentos.Visible = DadosSistema.ConfiguracaoDto.Saida.ImprimirParcelamentoDavDavOs.Valor;

            // The description label with the brand and the one without it are complementary, so
            // only one of them prints per the ImprimirMarca setting.
            lblToDescricao.Visible = DadosSistema.ConfiguracaoDto.Saida.ImprimirMarca.Valor;
            lblToDescricaoSemMarca.Visible = !DadosSistema.ConfiguracaoDto.Saida.ImprimirMarca.Valor;
        }

        /// <summary>
        /// Decides what the shared location column shows. It keeps locations only when the setting
        /// is on and at least one item has a real location. Otherwise it reuses the column for NCM
        /// codes or removes it.
        /// </summary>
        private void ProcessarLocalizacao()
        {
            if (DadosSistema.ConfiguracaoDto.Saida.ImprimirLocalizacao.Valor)
            {
                // Items with no location hold a LocalizacaoDtoNull null object rather than null.
                // An empty item list also counts as having no location, because All returns true
                // for it.
                var semLocalizacao =
                _movimentacao.Itens.All(x => x.Localizacao.Is<LocalizacaoDtoNull>());

                if (!semLocalizacao)
                {
                    //Classifica por localizacao
                    if (DadosSistema.ConfiguracaoDto.Saida.OrdenarLocalizacao.Valor)
                    {
                        // Sorting happens only when some item's location is exactly a
                        // LocalizacaoDto, not a subtype. Items are ordered by location
                        // description, with Numero breaking ties. The sorted sequence replaces
                        // Itens on the DTO.
                        var comLocalizacao =
                        _movimentacao.Itens.Any(x => x.Localizacao.IsExactlyObject<LocalizacaoDto>());
                        
                        if (comLocalizacao)
                        {
                            _movimentacao.Itens = _movimentacao.Itens.OrderBy(x => x.Localizacao.Descricao)
                                              .ThenBy(x => x.Numero);
                        }
                    }

                    // Returning here keeps the location column as designed. Falling through would
                    // rebind or hide it.
                    return;
                }
            }

            // Reached when locations are switched off or no item has one. The column caption
            // becomes NCM, and its binding is replaced so each row shows Itens.NcmNbs.Codigo.
            if (DadosSistema.ConfiguracaoDto.Saida.ImprimirNcm.Valor)
            {
                lblLocalizacao.Text = "NCM";
                localizacao.DataBindings.Clear();
                localizacao.DataBindings.Add(new XRBinding("Text", null, "Itens.NcmNbs.Codigo"));
            }
            else
            {
                // Without NCM, the column is hidden and its 192 units of width go to the three
                // description labels. If this runs more than once on the same instance, the labels
                // grow each time.
                lblLocalizacao.Visible = false;
                localizacao.Visible = false;
                lblDescricao.Width = lblDescricao.Width + 192;
                lblToDescricao.Width = lblToDescricao.Width + 192;
                lblToDescricaoSemMarca.Width = lblToDescricaoSemMarca.Width + 192;
            }
        }

        /// <summary>
        /// DateTime.MinValue marks a date that was never filled. The matching label text is painted
        /// transparent, so the label keeps its place but shows nothing.
        /// </summary>
        private void ExibirDatasHoras()
        {
            if (_movimentacao.DataHoraPrevisao == DateTime.MinValue)
            {
                lblDataPrevisao.ForeColor = Color.Transparent;
            }
            if (_movimentacao.DataHoraEntrega == DateTime.MinValue)
            {
                lblDataEntrega.ForeColor = Color.Transparent;
            }
            if (_movimentacao.DataHoraTermino == DateTime.MinValue)
            {
                lblDataTermino.ForeColor = Color.Transparent;
            }
        }

        /// <summary>
        /// Both documents are rewritten on the DTO itself before being printed. A second call
        /// passes the already-formatted values back through Formatar.
        /// </summary>
        private void FormatarCpfCnpj()
        {
            _movimentacao.Empresa.CpfCnpj = Formatar(_movimentacao.Empresa.CpfCnpj);
            _movimentacao.Pessoa.CpfCnpj = Formatar(_movimentacao.Pessoa.CpfCnpj);
        }

        /// <summary>
        /// Acts only when the hidden lblIsHora label renders as the text True. The decimal quantity
        /// is split into its integer part and a value derived from its fraction. Both are padded
        /// with ToStringLeftZero and trimmed with CopiarTexto to 3 and 2 characters, then joined as
        /// hora:min. If parsing or formatting throws, the exception is swallowed and the original
        /// quantity text stays.
        /// </summary>
        private void lblQuantidade_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            if (lblIsHora.Text != "True") return;

            try
            {
                var hora = (int) (lblQuantidade.Text.ToDecimal(10, 0));
                var min = (int) Math.Round((lblQuantidade.Text.ToDecimal(10, 0) - hora) * 100, MidpointRounding.AwayFromZero) * 60;
                lblQuantidade.Text = string.Format("{0}:{1}",
                    HelperString.CopiarTexto(hora.ToStringLeftZero(3), 3),
                    HelperString.CopiarTexto(min.ToStringLeftZero(2), 2));
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Prepends 15 spaces to whatever label raised the event. A sender that is not an XRLabel
        /// is ignored.
        /// </summary>
        private void defeito_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            var lbl = sender as XRLabel;

            if (lbl.IsNull()) return;

            lbl.Text = "               " + lbl.Text;
        }

        /// <summary>
        /// Same as defeito_BeforePrint but with a 23-space prefix.
        /// </summary>
        private void diagnostico_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            var lbl = sender as XRLabel;

            if (lbl.IsNull()) return;

            lbl.Text = "                       " + lbl.Text;
        }

        private void DetailReport_DataSourceRowChanged(object sender, DataSourceRowEventArgs e)
        {
            _itemAtual = e.CurrentRow;
        }

        /// <summary>
        /// Shows the stock-detail subreport for the current product row. Services are filtered out
        /// first, so _itemAtual indexes only the non-service items. ElementAtOrDefault returns null
        /// past the end, which hides the subreport. It is also hidden for cancelled items and for
        /// items whose stock list is null or empty.
        /// </summary>
        private void DetalheEstoque_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            var detalheEstoque = (XRSubreport)sender;

            var item = _movimentacao.Itens
                                    .Where(x => !x.ProdutoServico.IsServico)
                                    .ElementAtOrDefault(_itemAtual);

            if (item.IsNotNull()
                && !item.Cancelado
                && item.Estoque.InformacoesEstoqueRelatorioLista != null
                && item.Estoque.InformacoesEstoqueRelatorioLista.Any())
            {
                detalheEstoque.Visible = true;

                // A new RelatorioDinamico is built from the item's stock entries each time the row
                // prints.
                detalheEstoque.ReportSource =
                    new RelatorioDinamico(item.Estoque.InformacoesEstoqueRelatorioLista, 2, 120);
            }
            else
            {
                detalheEstoque.Visible = false;
            }
        }

        /// <summary>
        /// Releases the designer container only when disposing explicitly, then lets the base
        /// report dispose its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion Metodos
    }
}
