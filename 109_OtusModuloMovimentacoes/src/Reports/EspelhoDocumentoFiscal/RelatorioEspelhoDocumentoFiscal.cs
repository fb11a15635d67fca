/*
 * Builds a printable, watermarked mirror of a fiscal document from a single MovimentacaoDto. The
 * constructor stores the movement, and Processar is the only entry point: it decides which
 * optional bands and panels show from the movement's data, then binds a one-element list to the
 * main report and both subreports. Next it hooks font fitting on the address labels, sets margins,
 * and renders the document scaled to one page wide. The visibility switches and handler
 * subscriptions must all happen before CreateDocument, because they take effect only when the
 * document is generated.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using DevExpress.XtraPrinting.Drawing;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Report.Models;
using Otus.Infraestrutura.Models;

namespace Otus.Modulo.Movimentacoes.Reports.EspelhoDocumentoFiscal
{
    public partial class RelatorioEspelhoDocumentoFiscal : Relatorio
    {
        /// <summary>
        /// The only data the report reads. Set once in the constructor and read by every decision
        /// in Processar.
        /// </summary>
        private readonly MovimentacaoDto _movimentacaoDto;
        /// <summary>
        /// Container for designer-created components, released in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Bands and controls that InitializeComponent creates. Processar only toggles a few bands
        /// and panels (Cobrança, Entrega, Retirada, Transportador, detailVolumesTransportados,
        /// panelIssqn) and sets text, colour or font handling on a few labels; the rest take their
        /// content from bindings.
        /// </summary>
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private ReportHeaderBand ReportHeader;
        private PageHeaderBand PageHeader;
        private DetailReportBand Destinatario;
        private DetailBand DetailDestinatario;
        private XRLabel xrLabel16;
        private XRLabel xrLabel17;
        private XRLabel xrLabel20;
        private XRLabel xrLabel24;
        private XRLabel xrLabel25;
        private XRLabel xrLabel21;
        private XRLabel xrLabel26;
        private XRLabel xrLabel27;
        private XRLabel xrLabel22;
        private XRLabel xrLabel18;
        private XRLabel xrLabel19;
        private XRLabel xrLabel23;
        private XRLabel xrLabel28;
        private DetailReportBand Cobrança;
        private DetailBand DetailCobrança;
        private DetailReportBand Total;
        private DetailBand DetailTotal;
        private XRLabel xrLabel42;
        private XRLabel xrLabel41;
        private XRLabel xrLabel40;
        private XRLabel xrLabel39;
        private XRLabel xrLabel38;
        private XRLabel xrLabel37;
        private XRLabel xrLabel36;
        private XRLabel xrLabel32;
        private XRLabel xrLabel31;
        private XRLabel xrLabel34;
        private XRLabel xrLabel33;
        private DetailReportBand Transportador;
        private DetailBand DetailTransportador;
        private XRLabel xrLabel53;
        private XRLabel xrLabel52;
        private XRLabel xrLabel51;
        private XRLabel xrLabel50;
        private XRLabel xrLabel49;
        private XRLabel xrLabel48;
        private XRLabel xrLabel47;
        private XRLabel xrLabel46;
        private XRLabel xrLabel45;
        private XRLabel xrLabel43;
        private XRLabel xrLabel44;
        private DetailReportBand ProdutoEServico;
        private DetailBand DetailProdutoEServico;
        private GroupHeaderBand GroupHeaderProdutoEServico;
        private XRLabel xrLabel69;
        private XRLabel xrLabel68;
        private XRLabel xrLabel67;
        private XRLabel xrLabel66;
        private XRLabel xrLabel65;
        private XRLabel xrLabel64;
        private XRLabel xrLabel63;
        private XRLabel xrLabel62;
        private XRLabel xrLabel61;
        private XRLabel xrLabel60;
        private XRLabel xrLabel59;
        private XRLabel xrLabel58;
        private XRLabel xrLabel57;
        private XRLabel xrLabel56;
        private XRLabel xrLabel55;
        private XRLabel xrLabel54;
        private XRSubreport danfeProdutosEServicos;
        private System.Windows.Forms.BindingSource bindingSource;
        private XRLabel xrLabel13;
        private XRLabel xrLabel8;
        private XRLabel xrLabel88;
        private XRLabel xrLabel87;
        private XRLabel lblMunicipio;
        private XRLabel xrLabel84;
        private XRLabel lblBairro;
        private XRLabel xrLabel77;
        private XRLabel lblRazaoSocial;
        private XRLabel xrLabel29;
        private XRLabel xrLabel109;
        private XRLabel totalDesconto;
        private XRLabel xrLabel107;
        private XRLabel xrLabel106;
        private XRLabel xrLabel105;
        private XRLabel xrLabel104;
        private XRLabel xrLabel103;
        private XRLabel xrLabel102;
        private XRLabel xrLabel101;
        private XRLabel xrLabel100;
        private XRLabel xrLabel73;
        private XRLabel xrLabel76;
        private XRLabel xrLabel117;
        private XRLabel xrLabel115;
        private XRLabel xrLabel114;
        private XRLabel xrLabel113;
        private XRLabel xrLabel112;
        private XRLabel xrLabel111;
        private XRLabel xrLabel79;
        private XRLabel xrLabel78;
        private XRLabel xrLabel118;
        /// <summary>
        /// Calculated fields are evaluated by the reporting engine against each bound
        /// MovimentacaoDto row.
        /// </summary>
        private CalculatedField fretePorConta;
        private XRLabel lblEnderecoDestinatario;
        private CalculatedField endDestinatario;
        private XRLabel xrLabel110;
        private XRLabel lblHoraEntradaSaida;
        private XRLabel lblDataEntradaSaida;
        private CalculatedField cstCsosn;
        private XRLabel xrLabel128;
        private XRLabel xrLabel127;
        private XRLabel xrLabel35;
        private XRSubreport danfeDuplicatas;
        private XRCrossBandLine xrCrossBandLine20;
        private XRCrossBandLine xrCrossBandLine21;
        private DetailReportBand detailVolumesTransportados;
        private DetailBand Detail1;
        private XRLabel xrLabel30;
        private XRLabel xrLabel81;
        private XRLabel xrLabel82;
        private XRLabel xrLabel89;
        private XRLabel xrLabel91;
        private XRLabel xrLabel129;
        private XRLabel xrLabel130;
        private XRLabel xrLabel131;
        private XRLabel xrLabel132;
        private XRLabel xrLabel133;
        private XRLabel xrLabel134;
        private XRLabel xrLabel135;
        private CalculatedField endEntrega;
        private DetailReportBand Entrega;
        private DetailBand DetailEntrega;
        private XRLabel xrLabel85;
        private XRLabel lblEnderecoEntrega;
        private XRLabel xrLabel99;
        private XRLabel lblMunicipioEntrega;
        private XRLabel lblComplementoEntrega;
        private XRLabel xrLabel140;
        private XRLabel xrLabelFone;
        private XRCrossBandLine xrCrossBandLine1;
        private XRCrossBandLine xrCrossBandLine2;
        private XRPanel panelIssqn;
        private XRLabel xrLabel70;
        private XRLabel xrLabel71;
        private XRLabel xrLabel92;
        private XRLabel xrLabel93;
        private XRLabel xrLabel94;
        private XRLabel xrLabel126;
        private XRLabel xrLabel136;
        private XRPanel panelDadosAdicionais;
        private XRLabel xrLabel95;
        private XRLabel xrLabel86;
        private XRLabel xrLabel96;
        private ReportFooterBand ReportFooter;
        private CalculatedField municipioEmitenteMaiusculo;
        private CalculatedField municipioTransportadoraMaiusculo;
        private XRRichText xrRichText2;
        private XRLabel xrLabel138;
        private XRLabel xrLabel143;
        private XRLabel xrLabel145;
        private XRLabel xrLabel147;
        private XRLabel xrLabel15;
        private XRLabel xrLabel120;
        private XRLabel xrLabel122;
        private XRLabel xrLabel7;
        private XRLabel xrLabel5;
        private XRLabel xrLabel9;
        private XRLabel xrLabel90;
        private XRLabel xrLabel121;
        private XRLabel xrLabel137;
        private XRLabel xrLabel146;
        private XRLabel xrLabel139;
        private XRLabel xrLabel144;
        private XRLabel xrLabel3;
        private XRRichText xrRichText1;
        private CalculatedField endTransportadora;
        private CalculatedField informacoesComplementares;
        private CalculatedField endEmitente;
        private CalculatedField municipioDestinatarioMaiusculo;
        private XRLabel xrLabel80;
        private XRLabel lblBairroEntrega;
        private XRLabel xrLabel98;
        private XRLabel xrLabel97;
        private XRLabel xrLabel75;
        private XRLabel xrLabel74;
        private XRLabel xrLabel72;
        private XRLabel xrLabel14;
        private XRLabel xrLabel11;
        private XRLabel xrLabel6;
        private XRLabel xrLabel4;
        private XRLabel xrLabel1;
        private XRLabel xrLabel2;
        private XRLabel xrLabel12;
        private XRLabel xrLabel10;
        private DetailReportBand Retirada;
        private DetailBand DetailRetirada;
        private XRLabel xrLabel108;
        private XRLabel xrLabel116;
        private XRLabel xrLabel119;
        private XRLabel xrLabel123;
        private XRLabel xrLabel125;
        private XRLabel xrLabel141;
        private XRLabel xrLabel142;
        private XRLabel xrLabel148;
        private XRLabel xrLabel149;
        private XRLabel xrLabel150;
        private XRLabel xrLabel152;
        private XRLabel xrLabel153;
        private XRLabel xrLabel154;
        private XRLabel xrLabel155;
        private XRLabel xrLabel156;
        private XRLabel xrLabel158;
        private XRLabel xrLabel159;
        private CalculatedField endRetirada;
        private XRLabel xrLabel151;
        private XRLabel xrLabel157;
        private XRLabel lblMensagemRodape;
        private XRLabel xrLabel124;
        private XRLabel xrLabel83;
        private XRLabel xrLabel160;
        private XRLabel xrLabel161;
        private XRLabel xrLabel169;
        private XRLabel xrLabel168;
        private XRLabel xrLabel167;
        private XRLabel xrLabel166;
        private XRLabel xrLabel165;
        private XRLabel xrLabel164;
        private XRLabel xrLabel163;
        private XRLabel xrLabel162;

        /// <summary>
        /// InitializeComponent runs after the field is set, but the DTO is not read until
        /// Processar. A null argument is accepted here and fails at the first member access in
        /// Processar.
        /// </summary>
        public RelatorioEspelhoDocumentoFiscal(MovimentacaoDto movimentacaoDto)
        {
            _movimentacaoDto = movimentacaoDto;
            InitializeComponent();
        }

        public override string Descricao
        {
            get
            {
                // Fixed title exposed through the base Relatorio contract.
                return "Espelho de Documento Fiscal";
            }
        }

        public override bool ExibirNoModuloRelatorios
        {
            get
            {
                // Overrides the base flag to false for this report.
                return false;
            }
        }

        /// <summary>
        /// Steps run in a fixed order: visibility choices, data binding, margins and font hooks,
        /// then CreateDocument, then page fitting. Moving any of the earlier steps after
        /// CreateDocument means they have no effect on the rendered pages. Returns the same
        /// instance, now holding a generated document.
        /// </summary>
        public override XtraReport Processar()
        {
            // Footer text is set on every call, replacing whatever the designer assigned.
            lblMensagemRodape.Text = "Emitido por Sistema Emissor Ltda®  www.emissor.example";
            // Every rendered page carries this watermark, so the output cannot pass as the fiscal
            // document itself.
            Watermark.Text = "SEM VALOR FISCAL";

            // The ISSQN panel appears only when TotalIss is strictly positive. Zero or a negative
            // total hides it.
            PosicionarBandaDoIssqn(_movimentacaoDto.TotalIss > 0);
            // The billing band shows when at least one payment is not cash (AVista false). An
            // empty payment list gives Any() == false and hides it.
            ExibirBandaDuplicatas(_movimentacaoDto.PagamentosRecebimentos.Any(x => !x.AVista));
            // The delivery band shows only when the delivery address is not the EnderecoDtoNull
            // null object and differs from the main address in Logradouro or Numero. Example: same
            // street with number 10 vs 12 shows it. Same street and number with a different Bairro
            // hides it.
            ExibirBandaEnderecoEntrega(HelperObject.IsNot<EnderecoDtoNull>(_movimentacaoDto.Pessoa.EnderecoEntrega) && (_movimentacaoDto.Pessoa.EnderecoEntrega.Logradouro != _movimentacaoDto.Pessoa.EnderecoPrincipal.Logradouro || _movimentacaoDto.Pessoa.EnderecoEntrega.Numero != _movimentacaoDto.Pessoa.EnderecoPrincipal.Numero));
            // Visibility follows the GerarGrupoF flag of the pickup data directly.
            ExibirBandaEnderecoRetirada(_movimentacaoDto.DadosRetirada.GerarGrupoF);
            // The carrier band shows when a carrier is present (not PessoaDtoNull) or the freight
            // mode code is anything other than 9. The second argument only matters if the band
            // itself is shown.
            ExibirBandaTransportadora(HelperObject.IsNot<PessoaDtoNull>(_movimentacaoDto.Transportadora) || _movimentacaoDto.ModalidadeFrete.Codigo != 9, _movimentacaoDto.Volumes.Any());
            // DateTime.MinValue is treated as "no entry/exit date"; any other value leaves the
            // labels as designed.
            EsconderCampoDataHoraSaidaEntrada(_movimentacaoDto.DataHoraEntradaSaida == DateTime.MinValue);

            // A one-element list makes the detail band print exactly once for this movement.
            DataSource = new List<MovimentacaoDto>{_movimentacaoDto};
            // Both subreports get the same list, so their rows come from the same movement as the
            // main report.
            danfeProdutosEServicos.ReportSource.DataSource = DataSource;
            danfeDuplicatas.ReportSource.DataSource = DataSource;
            // Item discounts are summed and formatted with two decimals in the current culture.
            // Example: 1.5 + 2.25 gives "3.75" under an invariant-style culture. No items gives
            // "0.00".
            totalDesconto.Text = _movimentacaoDto.Itens.Sum(x => x.TotalDesconto).ToString("n2");

            // Margins are Margins(left, right, top, bottom). Left and top come from DadosSistema
            // settings, while right is fixed at 50 and bottom at 40. The margin warning is turned
            // off so custom values do not trigger it.
            ShowPrintMarginsWarning = false;
            Margins = new Margins(DadosSistema.MargemEsquerdaImpressoraNaoFiscalDanfeNfe, 50, DadosSistema.MargemSuperiorImpressoraNaoFiscalDanfeNfe, 40);
            // Handlers must be attached before CreateDocument, since EvaluateBinding fires while
            // the document is generated.
            AjustarTamanhoDasFontes();
            CreateDocument();
            // Set after CreateDocument because it scales the already generated pages to fit one
            // page across.
            PrintingSystem.Document.AutoFitToPagesWidth = 1;
            return this;
        }

        private void PosicionarBandaDoIssqn(bool mostrarBandaIssqn)
        {
            // Toggles the panel inside its band rather than a whole band, so surrounding controls
            // stay in place.
            panelIssqn.Visible = mostrarBandaIssqn;
        }

        private void ExibirBandaDuplicatas(bool mostrarBandaDuplicatas)
        {
            Cobrança.Visible = mostrarBandaDuplicatas;
        }

        private void ExibirBandaEnderecoEntrega(bool mostrarBandaEnderecoEntrega)
        {
            Entrega.Visible = mostrarBandaEnderecoEntrega;
        }

        private void ExibirBandaEnderecoRetirada(bool mostrarBandaEnderecoRetirada)
        {
            Retirada.Visible = mostrarBandaEnderecoRetirada;
        }

        /// <summary>
        /// The volumes sub-band depends on the carrier band: when the carrier is hidden, volumes
        /// stay hidden even if Volumes has entries.
        /// </summary>
        private void ExibirBandaTransportadora(bool mostrarBandaTransportadora, bool mostrarVolumesTransportados)
        {
            Transportador.Visible = mostrarBandaTransportadora;
            detailVolumesTransportados.Visible = Transportador.Visible && mostrarVolumesTransportados;
        }

        private void EsconderCampoDataHoraSaidaEntrada(bool esconderCampoDataEntradaSaida)
        {
            // Only hides labels. A false argument leaves them untouched rather than forcing them
            // visible.
            if (!esconderCampoDataEntradaSaida)
                return;

            // Making the text transparent instead of setting Visible=false keeps the labels, and
            // anything laid out around them, in place while the bound value does not show.
            lblDataEntradaSaida.ForeColor = Color.Transparent;
            lblHoraEntradaSaida.ForeColor = Color.Transparent;
        }

        /// <summary>
        /// Each listed label gets the same handler, so its font is adjusted per bound value during
        /// rendering. Labels not listed keep their designed font size.
        /// </summary>
        private void AjustarTamanhoDasFontes()
        {
            lblRazaoSocial.EvaluateBinding += AlterarTamanhoDaFonte;
            lblEnderecoDestinatario.EvaluateBinding += AlterarTamanhoDaFonte;
            lblBairro.EvaluateBinding += AlterarTamanhoDaFonte;
            lblMunicipio.EvaluateBinding += AlterarTamanhoDaFonte;
            lblEnderecoEntrega.EvaluateBinding += AlterarTamanhoDaFonte;
            lblBairroEntrega.EvaluateBinding += AlterarTamanhoDaFonte;
            lblComplementoEntrega.EvaluateBinding += AlterarTamanhoDaFonte;
            lblMunicipioEntrega.EvaluateBinding += AlterarTamanhoDaFonte;
        }

        private void AlterarTamanhoDaFonte(object sender, BindingEventArgs e)
        {
            // The bound value is converted to text, and a null value reaches the inherited helper
            // as null rather than an empty string. The sender is cast to XRControl, so the handler
            // only suits control events.
            AjustarAutomaticamenteTamanhoDaFonteDoTexto((XRControl)sender, e.Value?.ToString());
        }

        protected override void Dispose(bool disposing)
        {
            // components may be null when the designer added nothing that needs it. The base
            // Dispose still runs in every case.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
