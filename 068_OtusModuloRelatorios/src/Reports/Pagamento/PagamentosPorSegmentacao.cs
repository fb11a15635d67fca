/*
 * Builds a landscape A4 DevExpress report that lists payments for a chosen segmentation type,
 * grouped per person, with totals per group and for the whole report. The constructor creates the
 * filter view models and adds them to Parametros. ObterRelatorio later reads their current values,
 * so they must be filled in before it is called. It validates, fetches rows through the service
 * channel from DadosSistema, sorts them by the chosen ordering, binds them as DataSource and
 * returns the same instance. SubTituloRelatorio reads the same view models to describe the active
 * filters, and Favorito publishes an event on every change.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Threading.Tasks;
using Otus.Infraestrutura;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels.Tipos;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Cadastros.TipoSegmentacoes;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Report.Events;

namespace Otus.Modulo.Relatorios.Reports.Pagamento
{
    public class PagamentosPorSegmentacao : XtraReport, IRelatorioParametros
    {
        /// <summary>
        /// Required filter: Validar rejects the report when its Referencia is null or empty.
        /// </summary>
        private readonly SelecaoViewModel<TipoSegmentacaoDto> _tipoSegmentacao;
        private readonly DataViewModel _dataInicial;
        private readonly DataViewModel _dataFinal;
        private readonly SelecaoPlanoContaViewModel _planoConta;
        private readonly SelecaoCentroCustoViewModel _centroCusto;
        private readonly ComboBoxViewModel _ordenacoesComboBox;
        private readonly ComboBoxViewModel _tiposFiltroDataComboBox;
        private readonly ComboBoxViewModel _situacoesComboBox;
        /// <summary>
        /// Always created, even when it is not added to Parametros, because ObterRelatorio passes
        /// its Valor to the service. Outside a matriz it stays at its initial false.
        /// </summary>
        private readonly BoleanoViewModel _consolidado;
        /// <summary>
        /// Copied into Observacao.Visible on each ObterRelatorio call.
        /// </summary>
        private readonly BoleanoViewModel _mostrarObservacao;
        private bool _favorito;
        private IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private GroupHeaderBand GroupHeader1;
        private System.Windows.Forms.BindingSource bindingSource1;
        private XRLabel xrLabel28;
        private XRLabel xrLabel25;
        private XRLabel xrLabel24;
        private XRLabel xrLabel23;
        private XRLabel xrLabel22;
        private XRLabel xrLabel21;
        private XRLabel xrLabel20;
        private XRLine xrLine1;
        private XRLabel xrLabel18;
        private XRLabel xrLabel15;
        private XRLabel xrLabel14;
        private XRLabel xrLabel13;
        private XRLabel xrLabel12;
        private XRLabel xrLabel11;
        private XRLabel xrLabel10;
        private XRLabel xrLabel9;
        private GroupFooterBand GroupFooter1;
        private XRLabel xrLabel30;
        private XRLine xrLine2;
        /// <summary>
        /// Days past DataVencimento relative to the current local time, floored at zero. A due date
        /// 10 days ago gives 10; one due tomorrow gives -1 from DateDiffDay, so the Iif returns 0.
        /// </summary>
        private CalculatedField DiasAtraso;
        private XRLabel xrLabel32;
        private XRLabel xrLabel29;
        private XRLabel xrLabel19;
        private ReportFooterBand ReportFooter;
        private XRLabel xrLabel33;
        private XRLabel xrLabel34;
        private XRLine xrLine3;
        private XRLabel xrLabel31;
        private XRLabel xrLabel35;
        private XRLabel xrLabel38;
        private XRLabel xrLabel42;
        private XRLabel xrLabel41;
        private XRLabel xrLabel43;
        private XRLabel xrLabel44;
        private XRLabel xrLabel46;
        private XRLabel xrLabel45;
        /// <summary>
        /// Bound to the Pagamento column of the detail row. It yields an empty string when
        /// DataQuitacao equals the default DateTime (01/01/0001 00:00:00), so that value prints as
        /// a blank instead of year 1.
        /// </summary>
        private CalculatedField DataRecebimento;
        private XRLabel lblEmpresa;
        private XRLabel lblEmpresaDocumento;
        private XRLabel lblEmpresaNome;
        private XRLabel xrLabel1;
        private XRLabel xrLabel5;
        private XRLabel xrLabel2;
        private XRLabel xrLabel6;
        private XRLabel xrLabel7;
        private XRLabel xrLabel8;
        private XRLabel xrLabel3;
        private XRLabel xrLabel4;
        private XRLabel xrLabel16;
        private XRLabel xrLabel17;
        private XRLine xrLine4;
        /// <summary>
        /// Rich text strip placed right under the detail labels; its visibility is set per run from
        /// _mostrarObservacao.
        /// </summary>
        private XRRichText Observacao;
        /// <summary>
        /// Filled by the constructor in display order. The consolidated flag comes first, and it is
        /// present only when DadosSistema reports both IsMatrizFilial and IsMatriz.
        /// </summary>
        public IList<TipoViewModelBase> Parametros { get; protected set; } = new List<TipoViewModelBase>();

        public PagamentosPorSegmentacao()
        {
            // Must run first so the report bands and controls exist before ObterRelatorio touches
            // Observacao and the company labels.
            InitializeComponent();
            _consolidado = new BoleanoViewModel(new BoleanoDto { Titulo = "Consolidado", Valor = false }, "");
            if(DadosSistema.IsMatrizFilial && DadosSistema.IsMatriz)
            {
                Parametros.Add(_consolidado);
            }
            _tipoSegmentacao = new SelecaoViewModel<TipoSegmentacaoDto>(new SelecaoDto { Titulo = "Tipo de segmentação" },"TipoSegmentacaoListaView", true);
            Parametros.Add(_tipoSegmentacao);
            _dataInicial = new DataViewModel(new TipoDto { Titulo = "Data inicial" });
            Parametros.Add(_dataInicial);
            _dataFinal = new DataViewModel(new TipoDto { Titulo = "Data final" });
            Parametros.Add(_dataFinal);
            _planoConta = new SelecaoPlanoContaViewModel(new SelecaoDto { Titulo = "Plano de conta" }, "PlanoContaListaView");
            Parametros.Add(_planoConta);
            _centroCusto = new SelecaoCentroCustoViewModel(new SelecaoDto { Titulo = "Centro de custo" }, "CentroCustoListaView");
            Parametros.Add(_centroCusto);

            // ItemSelecionado, not just its Codigo, is passed to the service, and its Descricao is
            // echoed in the subtitle.
            var tiposFiltroData = new List<CodigoDescricaoDto>
            {
                new CodigoDescricaoDto { Codigo = 1, Descricao = "Data de emissão" },
                new CodigoDescricaoDto { Codigo = 2, Descricao = "Data de vencimento" },
                new CodigoDescricaoDto { Codigo = 3, Descricao = "Data de pagamento" },
            };
            _tiposFiltroDataComboBox = new ComboBoxViewModel(new ComboBoxDto { Titulo = "Filtrar por tipo de data", Opcoes = tiposFiltroData }, "");
            Parametros.Add(_tiposFiltroDataComboBox);

            var situacoes = new List<CodigoDescricaoDto>
            {
                new CodigoDescricaoDto { Codigo = 1, Descricao = "Todas" },
                new CodigoDescricaoDto { Codigo = 2, Descricao = "A vencer" },
                new CodigoDescricaoDto { Codigo = 3, Descricao = "Pagas" },
                new CodigoDescricaoDto { Codigo = 4, Descricao = "Atrasadas" },
                new CodigoDescricaoDto { Codigo = 5, Descricao = "Estornadas" },
                new CodigoDescricaoDto { Codigo = 6, Descricao = "Em aberto (A Vencer + Atrasadas)" },
            };
            _situacoesComboBox = new ComboBoxViewModel(new ComboBoxDto { Titulo = "Situação", Opcoes = situacoes },"");
            Parametros.Add(_situacoesComboBox);

            // Codes 1 to 4 match the cases of the switch in ObterRelatorio. A code without a case
            // leaves DataSource at its previous value.
            var ordenacoes = new List<CodigoDescricaoDto>
            {
                new CodigoDescricaoDto { Codigo = 1, Descricao = "Número parcela" },
                new CodigoDescricaoDto { Codigo = 2, Descricao = "Data de emissão" },
                new CodigoDescricaoDto { Codigo = 3, Descricao = "Data de vencimento" },
                new CodigoDescricaoDto { Codigo = 4, Descricao = "Data de pagamento" },
            };
            _ordenacoesComboBox = new ComboBoxViewModel(new ComboBoxDto { Titulo = "Ordenação", Opcoes = ordenacoes },"");
             Parametros.Add(_ordenacoesComboBox);

             _mostrarObservacao = new BoleanoViewModel(new BoleanoDto { Titulo = "Mostrar observação", Valor = false }, "");
            Parametros.Add(_mostrarObservacao);
        }

        public string TituloRelatorio => "Lista de pagamentos por tipo de segmentação";

        public string SubTituloRelatorio
        {
            get
            {
                // Dates use dd/MM/yyyy. The plano de conta and centro de custo parts are appended
                // only when their description is non-empty. With neither set, "Data de vencimento"
                // and "Pagas" chosen, the text ends "Filtrado por Data de vencimento. Com a
                // situação: Pagas ".
                var subTitle = $"Tipo de segmentação: {_tipoSegmentacao.DescricaoReferencia}. De {_dataInicial.DataHora:dd/MM/yyyy} até {_dataFinal.DataHora:dd/MM/yyyy}. ";
                subTitle += $"Filtrado por {_tiposFiltroDataComboBox.ComboBox.ItemSelecionado.Descricao}. ";
                if (!string.IsNullOrEmpty(_planoConta.DescricaoReferencia))
                {
                    subTitle += $"Plano de conta: {_planoConta.DescricaoReferencia}. ";
                }
                if (!string.IsNullOrEmpty(_centroCusto.DescricaoReferencia))
                {
                    subTitle += $"Centro de custo: {_centroCusto.DescricaoReferencia}. ";
                }
                subTitle += $"Com a situação: {_situacoesComboBox.ComboBox.ItemSelecionado.Descricao} ";
                return subTitle;
            }
        }

        public bool Retrato => false;

        public async Task<XtraReport> ObterRelatorio()
        {
            // Runs before the service call, so a missing segmentation type throws without any
            // remote request.
            Validar();
            Observacao.Visible = _mostrarObservacao.Valor;
            // Awaits the remote list. The filter view models are read at this moment, so later
            // changes need another call.
            var lista = await DadosSistema.GetService().Canal<IPagamentoRecebimentoRelatorioModuleService, Task<IEnumerable<PagamentoRecebimentoSituacaoRelatorioDto>>>(x => x.ObterListaDePagamentosPorPessoaESituacao(null, _dataInicial.DataHora, _dataFinal.DataHora, _planoConta.Referencia, _centroCusto.Referencia, _tiposFiltroDataComboBox.ComboBox.ItemSelecionado, _situacoesComboBox.ComboBox.ItemSelecionado, _consolidado.Valor, _tipoSegmentacao.Referencia));

            // OrderBy is deferred and is evaluated when the report reads DataSource. GroupHeader1
            // also sorts by its group fields, so this ordering mainly decides the row sequence
            // inside each person group.
            switch (_ordenacoesComboBox.ComboBox.ItemSelecionado.Codigo)
            {
                case 1:
                    DataSource = lista.OrderBy(x => x.Ordem);
                    break;
                case 2:
                    DataSource = lista.OrderBy(x => x.DataEmissao);
                    break;
                case 3:
                    DataSource = lista.OrderBy(x => x.DataVencimento);
                    break;
                case 4:
                    DataSource = lista.OrderBy(x => x.DataQuitacao);
                    break;
            }
            // The company line in the group header appears only in a matriz/filial setup;
            // otherwise those labels are hidden.
            lblEmpresa.Visible = DadosSistema.IsMatrizFilial;
            lblEmpresaDocumento.Visible = DadosSistema.IsMatrizFilial;
            lblEmpresaNome.Visible = DadosSistema.IsMatrizFilial;
            return this;
        }

        public string DescricaoDetalhada => "Lista de pagamentos por tipo de segmentação com possibilidade de filtrar por tipo de data, situação, plano de conta e centro de custo.";

        /// <summary>
        /// Only the segmentation type is enforced. Dates, plano de conta and centro de custo are
        /// passed as they are.
        /// </summary>
        private void Validar()
        {
            if (string.IsNullOrEmpty(_tipoSegmentacao.Referencia))
            {
                throw new Exception("O campo 'Tipo de segmentação' é obrigatório.");
            }
        }

        public bool Favorito
        {
            get
            {
                return _favorito;
            }
            set
            {
                _favorito = value;
                // Publishes on every assignment, including one that sets the value it already had.
                DadosSistema.GetEventPublisher().Publish(new FavoritouRelatorioEvent(this, value));
            }
        }

        /// <summary>
        /// Disposes the designer container, which owns bindingSource1, before the base report
        /// cleanup.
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
        /// Layout in tenths of a millimetre at 254 dpi: a 2970 by 2100 page is A4 in landscape, 297
        /// by 210 mm. Rows are grouped by PessoaNome, EmpresaDocumento and PessoaDocumento. Each
        /// group footer sums Valor, Desconto and ValorQuitado with Running set to Group, so totals
        /// reset per person. The report footer repeats the same three sums with Running set to
        /// Report for the whole period. bindingSource1 only supplies the DTO schema until
        /// ObterRelatorio replaces DataSource.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            var xrSummary1 = new XRSummary();
            var xrSummary2 = new XRSummary();
            var xrSummary3 = new XRSummary();
            var xrSummary4 = new XRSummary();
            var xrSummary5 = new XRSummary();
            var xrSummary6 = new XRSummary();
            var resources = new ComponentResourceManager(typeof(PagamentosPorSegmentacao));
            Detail = new DetailBand();
            xrLabel46 = new XRLabel();
            xrLabel42 = new XRLabel();
            xrLabel32 = new XRLabel();
            xrLabel29 = new XRLabel();
            xrLabel28 = new XRLabel();
            xrLabel25 = new XRLabel();
            xrLabel24 = new XRLabel();
            xrLabel23 = new XRLabel();
            xrLabel22 = new XRLabel();
            xrLabel21 = new XRLabel();
            xrLabel20 = new XRLabel();
            TopMargin = new TopMarginBand();
            BottomMargin = new BottomMarginBand();
            GroupHeader1 = new GroupHeaderBand();
            xrLabel1 = new XRLabel();
            xrLabel5 = new XRLabel();
            xrLabel2 = new XRLabel();
            xrLabel6 = new XRLabel();
            xrLabel7 = new XRLabel();
            xrLabel8 = new XRLabel();
            xrLabel3 = new XRLabel();
            xrLabel4 = new XRLabel();
            xrLabel16 = new XRLabel();
            xrLabel17 = new XRLabel();
            lblEmpresa = new XRLabel();
            lblEmpresaDocumento = new XRLabel();
            lblEmpresaNome = new XRLabel();
            xrLabel45 = new XRLabel();
            xrLabel41 = new XRLabel();
            xrLine1 = new XRLine();
            xrLabel19 = new XRLabel();
            xrLabel18 = new XRLabel();
            xrLabel15 = new XRLabel();
            xrLabel14 = new XRLabel();
            xrLabel13 = new XRLabel();
            xrLabel12 = new XRLabel();
            xrLabel11 = new XRLabel();
            xrLabel10 = new XRLabel();
            xrLabel9 = new XRLabel();
            xrLine4 = new XRLine();
            bindingSource1 = new System.Windows.Forms.BindingSource(components);
            GroupFooter1 = new GroupFooterBand();
            xrLabel43 = new XRLabel();
            xrLabel31 = new XRLabel();
            xrLabel35 = new XRLabel();
            xrLabel30 = new XRLabel();
            xrLine2 = new XRLine();
            DiasAtraso = new CalculatedField();
            ReportFooter = new ReportFooterBand();
            xrLabel44 = new XRLabel();
            xrLabel38 = new XRLabel();
            xrLine3 = new XRLine();
            xrLabel33 = new XRLabel();
            xrLabel34 = new XRLabel();
            DataRecebimento = new CalculatedField();
            Observacao = new XRRichText();
            ((ISupportInitialize)bindingSource1).BeginInit();
            ((ISupportInitialize)Observacao).BeginInit();
            ((ISupportInitialize)this).BeginInit();
            //
            // Detail
            //
            Detail.Controls.AddRange(new XRControl[] { Observacao, xrLabel46, xrLabel42, xrLabel32, xrLabel29, xrLabel28, xrLabel25, xrLabel24, xrLabel23, xrLabel22, xrLabel21, xrLabel20 });
            Detail.Dpi = 254f;
            Detail.Font = new Font("Segoe UI", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            Detail.HeightF = 63.71167f;
            Detail.Name = "Detail";
            Detail.Padding = new PaddingInfo(0, 0, 0, 0, 254f);
            Detail.StylePriority.UseFont = false;
            Detail.TextAlignment = TextAlignment.TopLeft;
            //
            // xrLabel46
            //
            xrLabel46.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Situacao") });
            xrLabel46.Dpi = 254f;
            xrLabel46.LocationFloat = new PointFloat(2709.521f, 0f);
            xrLabel46.Name = "xrLabel46";
            xrLabel46.Padding = new PaddingInfo(10, 5, 0, 0, 254f);
            xrLabel46.SizeF = new SizeF(257.479f, 58.42f);
            xrLabel46.StylePriority.UsePadding = false;
            xrLabel46.WordWrap = false;
            //
            // xrLabel42
            //
            xrLabel42.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Desconto", "{0:n2}") });
            xrLabel42.Dpi = 254f;
            xrLabel42.LocationFloat = new PointFloat(2038.294f, 0f);
            xrLabel42.Name = "xrLabel42";
            xrLabel42.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel42.SizeF = new SizeF(153.4578f, 58.42f);
            xrLabel42.StylePriority.UseTextAlignment = false;
            xrLabel42.TextAlignment = TextAlignment.TopRight;
            //
            // xrLabel32
            //
            xrLabel32.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "DataRecebimento", "{0:dd/MM/yyyy}") });
            xrLabel32.Dpi = 254f;
            xrLabel32.LocationFloat = new PointFloat(1548.814f, 0f);
            xrLabel32.Name = "xrLabel32";
            xrLabel32.Padding = new PaddingInfo(15, 5, 0, 0, 254f);
            xrLabel32.SizeF = new SizeF(272.522f, 58.42f);
            xrLabel32.StylePriority.UsePadding = false;
            xrLabel32.StylePriority.UseTextAlignment = false;
            xrLabel32.TextAlignment = TextAlignment.TopCenter;
            //
            // xrLabel29
            //
            xrLabel29.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "EspeciePagamento") });
            xrLabel29.Dpi = 254f;
            xrLabel29.LocationFloat = new PointFloat(2444.104f, 0f);
            xrLabel29.Name = "xrLabel29";
            xrLabel29.Padding = new PaddingInfo(10, 5, 0, 0, 254f);
            xrLabel29.SizeF = new SizeF(265.4167f, 58.42f);
            xrLabel29.StylePriority.UsePadding = false;
            xrLabel29.WordWrap = false;
            //
            // xrLabel28
            //
            xrLabel28.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "ValorQuitado", "{0:n2}") });
            xrLabel28.Dpi = 254f;
            xrLabel28.LocationFloat = new PointFloat(2191.751f, 0f);
            xrLabel28.Name = "xrLabel28";
            xrLabel28.Padding = new PaddingInfo(5, 10, 0, 0, 254f);
            xrLabel28.SizeF = new SizeF(252.3535f, 58.42f);
            xrLabel28.StylePriority.UsePadding = false;
            xrLabel28.StylePriority.UseTextAlignment = false;
            xrLabel28.TextAlignment = TextAlignment.TopRight;
            //
            // xrLabel25
            //
            xrLabel25.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Valor", "{0:n2}") });
            xrLabel25.Dpi = 254f;
            xrLabel25.LocationFloat = new PointFloat(1821.336f, 0f);
            xrLabel25.Name = "xrLabel25";
            xrLabel25.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel25.SizeF = new SizeF(216.9585f, 58.42f);
            xrLabel25.StylePriority.UseTextAlignment = false;
            xrLabel25.Text = "xrLabel25";
            xrLabel25.TextAlignment = TextAlignment.TopRight;
            //
            // xrLabel24
            //
            xrLabel24.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "DataVencimento", "{0:dd/MM/yyyy}") });
            xrLabel24.Dpi = 254f;
            xrLabel24.LocationFloat = new PointFloat(1298.814f, 0f);
            xrLabel24.Name = "xrLabel24";
            xrLabel24.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel24.SizeF = new SizeF(249.9998f, 58.42f);
            xrLabel24.StylePriority.UseTextAlignment = false;
            xrLabel24.Text = "xrLabel24";
            xrLabel24.TextAlignment = TextAlignment.TopCenter;
            //
            // xrLabel23
            //
            xrLabel23.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "DataEmissao", "{0:dd/MM/yyyy}") });
            xrLabel23.Dpi = 254f;
            xrLabel23.LocationFloat = new PointFloat(1048.814f, 0f);
            xrLabel23.Name = "xrLabel23";
            xrLabel23.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel23.SizeF = new SizeF(250f, 58.42f);
            xrLabel23.StylePriority.UseTextAlignment = false;
            xrLabel23.TextAlignment = TextAlignment.TopCenter;
            //
            // xrLabel22
            //
            xrLabel22.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Descricao") });
            xrLabel22.Dpi = 254f;
            xrLabel22.LocationFloat = new PointFloat(378.3542f, 0f);
            xrLabel22.Name = "xrLabel22";
            xrLabel22.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel22.SizeF = new SizeF(670.4596f, 58.42f);
            xrLabel22.Text = "xrLabel22";
            xrLabel22.WordWrap = false;
            //
            // xrLabel21
            //
            xrLabel21.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Ordem") });
            xrLabel21.Dpi = 254f;
            xrLabel21.LocationFloat = new PointFloat(230.1875f, 0f);
            xrLabel21.Name = "xrLabel21";
            xrLabel21.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel21.SizeF = new SizeF(148.1667f, 58.42f);
            xrLabel21.StylePriority.UseTextAlignment = false;
            xrLabel21.Text = "xrLabel21";
            xrLabel21.TextAlignment = TextAlignment.TopCenter;
            //
            // xrLabel20
            //
            xrLabel20.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Documento") });
            xrLabel20.Dpi = 254f;
            xrLabel20.LocationFloat = new PointFloat(0f, 0f);
            xrLabel20.Name = "xrLabel20";
            xrLabel20.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel20.SizeF = new SizeF(230.1875f, 58.42f);
            xrLabel20.Text = "xrLabel20";
            //
            // TopMargin
            //
            TopMargin.Dpi = 254f;
            TopMargin.HeightF = 0f;
            TopMargin.Name = "TopMargin";
            TopMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254f);
            TopMargin.TextAlignment = TextAlignment.TopLeft;
            //
            // BottomMargin
            //
            BottomMargin.Dpi = 254f;
            BottomMargin.HeightF = 0f;
            BottomMargin.Name = "BottomMargin";
            BottomMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254f);
            BottomMargin.TextAlignment = TextAlignment.TopLeft;
            //
            // GroupHeader1
            //
            GroupHeader1.Controls.AddRange(new XRControl[] { xrLabel1, xrLabel5, xrLabel2, xrLabel6, xrLabel7, xrLabel8, xrLabel3, xrLabel4, xrLabel16, xrLabel17, lblEmpresa, lblEmpresaDocumento, lblEmpresaNome, xrLabel45, xrLabel41, xrLine1, xrLabel19, xrLabel18, xrLabel15, xrLabel14, xrLabel13, xrLabel12, xrLabel11, xrLabel10, xrLabel9, xrLine4 });
            GroupHeader1.Dpi = 254f;
            GroupHeader1.Font = new Font("Segoe UI", 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
            GroupHeader1.GroupFields.AddRange(new GroupField[] { new GroupField("PessoaNome", XRColumnSortOrder.Ascending), new GroupField("EmpresaDocumento", XRColumnSortOrder.Ascending), new GroupField("PessoaDocumento", XRColumnSortOrder.Ascending) });
            GroupHeader1.HeightF = 269.9718f;
            GroupHeader1.Name = "GroupHeader1";
            GroupHeader1.StylePriority.UseFont = false;
            //
            // xrLabel1
            //
            xrLabel1.Borders = BorderSide.None;
            xrLabel1.Dpi = 254f;
            xrLabel1.LocationFloat = new PointFloat(0.0003229777f, 64.42f);
            xrLabel1.Name = "xrLabel1";
            xrLabel1.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel1.SizeF = new SizeF(166.6875f, 58.42f);
            xrLabel1.StylePriority.UseBorders = false;
            xrLabel1.Text = "Pessoa:";
            //
            // xrLabel5
            //
            xrLabel5.Borders = BorderSide.None;
            xrLabel5.Dpi = 254f;
            xrLabel5.LocationFloat = new PointFloat(0.0003225356f, 122.84f);
            xrLabel5.Name = "xrLabel5";
            xrLabel5.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel5.SizeF = new SizeF(210.02f, 58.42f);
            xrLabel5.StylePriority.UseBorders = false;
            xrLabel5.Text = "Telefone:";
            //
            // xrLabel2
            //
            xrLabel2.Borders = BorderSide.None;
            xrLabel2.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "PessoaNome") });
            xrLabel2.Dpi = 254f;
            xrLabel2.Font = new Font("Segoe UI Semibold", 12f);
            xrLabel2.LocationFloat = new PointFloat(166.6878f, 64.42f);
            xrLabel2.Name = "xrLabel2";
            xrLabel2.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel2.SizeF = new SizeF(996.1266f, 58.42f);
            xrLabel2.StylePriority.UseBorders = false;
            xrLabel2.StylePriority.UseFont = false;
            //
            // xrLabel6
            //
            xrLabel6.Borders = BorderSide.None;
            xrLabel6.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "PessoaTelefone") });
            xrLabel6.Dpi = 254f;
            xrLabel6.Font = new Font("Segoe UI Semibold", 12f);
            xrLabel6.LocationFloat = new PointFloat(210.0203f, 122.84f);
            xrLabel6.Name = "xrLabel6";
            xrLabel6.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel6.SizeF = new SizeF(406.4598f, 58.41999f);
            xrLabel6.StylePriority.UseBorders = false;
            xrLabel6.StylePriority.UseFont = false;
            //
            // xrLabel7
            //
            xrLabel7.Dpi = 254f;
            xrLabel7.LocationFloat = new PointFloat(616.4801f, 122.84f);
            xrLabel7.Name = "xrLabel7";
            xrLabel7.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel7.SizeF = new SizeF(230.1875f, 58.42f);
            xrLabel7.Text = "Endereço:";
            //
            // xrLabel8
            //
            xrLabel8.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "PessoaEndereco") });
            xrLabel8.Dpi = 254f;
            xrLabel8.Font = new Font("Segoe UI Semibold", 12f);
            xrLabel8.LocationFloat = new PointFloat(846.6677f, 122.84f);
            xrLabel8.Name = "xrLabel8";
            xrLabel8.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel8.SizeF = new SizeF(2120.332f, 58.42f);
            xrLabel8.StylePriority.UseFont = false;
            //
            // xrLabel3
            //
            xrLabel3.Borders = BorderSide.None;
            xrLabel3.Dpi = 254f;
            xrLabel3.LocationFloat = new PointFloat(1162.814f, 64.42f);
            xrLabel3.Name = "xrLabel3";
            xrLabel3.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel3.SizeF = new SizeF(199.7906f, 58.42f);
            xrLabel3.StylePriority.UseBorders = false;
            xrLabel3.Text = "Fantasia:";
            //
            // xrLabel4
            //
            xrLabel4.Borders = BorderSide.None;
            xrLabel4.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "PessoaFantasia") });
            xrLabel4.Dpi = 254f;
            xrLabel4.Font = new Font("Segoe UI Semibold", 12f);
            xrLabel4.LocationFloat = new PointFloat(1362.605f, 64.42f);
            xrLabel4.Name = "xrLabel4";
            xrLabel4.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel4.SizeF = new SizeF(939.27f, 58.42f);
            xrLabel4.StylePriority.UseBorders = false;
            xrLabel4.StylePriority.UseFont = false;
            //
            // xrLabel16
            //
            xrLabel16.Borders = BorderSide.None;
            xrLabel16.Dpi = 254f;
            xrLabel16.LocationFloat = new PointFloat(2301.875f, 64.42f);
            xrLabel16.Name = "xrLabel16";
            xrLabel16.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel16.SizeF = new SizeF(248.7084f, 58.42f);
            xrLabel16.StylePriority.UseBorders = false;
            xrLabel16.Text = "CPF/CNPJ:";
            //
            // xrLabel17
            //
            xrLabel17.Borders = BorderSide.None;
            xrLabel17.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "PessoaDocumento") });
            xrLabel17.Dpi = 254f;
            xrLabel17.Font = new Font("Segoe UI Semibold", 12f);
            xrLabel17.LocationFloat = new PointFloat(2550.585f, 64.42001f);
            xrLabel17.Name = "xrLabel17";
            xrLabel17.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel17.SizeF = new SizeF(416.415f, 58.42001f);
            xrLabel17.StylePriority.UseBorders = false;
            xrLabel17.StylePriority.UseFont = false;
            //
            // lblEmpresa
            //
            lblEmpresa.Borders = BorderSide.None;
            lblEmpresa.Dpi = 254f;
            lblEmpresa.Font = new Font("Segoe UI", 12f, FontStyle.Bold, GraphicsUnit.Point, 0);
            lblEmpresa.LocationFloat = new PointFloat(0.0003229777f, 6f);
            lblEmpresa.Name = "lblEmpresa";
            lblEmpresa.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            lblEmpresa.SizeF = new SizeF(235.4791f, 58.42f);
            lblEmpresa.StylePriority.UseBorders = false;
            lblEmpresa.StylePriority.UseFont = false;
            lblEmpresa.Text = "Empresa:";
            //
            // lblEmpresaDocumento
            //
            lblEmpresaDocumento.Borders = BorderSide.None;
            lblEmpresaDocumento.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "EmpresaDocumento") });
            lblEmpresaDocumento.Dpi = 254f;
            lblEmpresaDocumento.Font = new Font("Segoe UI", 12f, FontStyle.Bold, GraphicsUnit.Point, 0);
            lblEmpresaDocumento.LocationFloat = new PointFloat(235.4794f, 6f);
            lblEmpresaDocumento.Name = "lblEmpresaDocumento";
            lblEmpresaDocumento.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            lblEmpresaDocumento.SizeF = new SizeF(445.8755f, 58.42f);
            lblEmpresaDocumento.StylePriority.UseBorders = false;
            lblEmpresaDocumento.StylePriority.UseFont = false;
            //
            // lblEmpresaNome
            //
            lblEmpresaNome.Borders = BorderSide.None;
            lblEmpresaNome.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "EmpresaNome") });
            lblEmpresaNome.Dpi = 254f;
            lblEmpresaNome.Font = new Font("Segoe UI", 12f, FontStyle.Bold, GraphicsUnit.Point, 0);
            lblEmpresaNome.LocationFloat = new PointFloat(681.355f, 6f);
            lblEmpresaNome.Name = "lblEmpresaNome";
            lblEmpresaNome.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            lblEmpresaNome.SizeF = new SizeF(2285.645f, 58.42f);
            lblEmpresaNome.StylePriority.UseBorders = false;
            lblEmpresaNome.StylePriority.UseFont = false;
            //
            // xrLabel45
            //
            xrLabel45.Dpi = 254f;
            xrLabel45.LocationFloat = new PointFloat(2709.521f, 206.26f);
            xrLabel45.Name = "xrLabel45";
            xrLabel45.Padding = new PaddingInfo(10, 5, 0, 0, 254f);
            xrLabel45.SizeF = new SizeF(257.479f, 58.42f);
            xrLabel45.StylePriority.UsePadding = false;
            xrLabel45.StylePriority.UseTextAlignment = false;
            xrLabel45.Text = "Situação";
            xrLabel45.TextAlignment = TextAlignment.TopLeft;
            //
            // xrLabel41
            //
            xrLabel41.Dpi = 254f;
            xrLabel41.LocationFloat = new PointFloat(2038.294f, 206.26f);
            xrLabel41.Name = "xrLabel41";
            xrLabel41.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel41.SizeF = new SizeF(153.4578f, 58.42001f);
            xrLabel41.StylePriority.UseTextAlignment = false;
            xrLabel41.Text = "Desc.";
            xrLabel41.TextAlignment = TextAlignment.TopRight;
            //
            // xrLine1
            //
            xrLine1.BorderDashStyle = BorderDashStyle.Solid;
            xrLine1.Dpi = 254f;
            xrLine1.LineStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            xrLine1.LineWidth = 3;
            xrLine1.LocationFloat = new PointFloat(0f, 264.6801f);
            xrLine1.Name = "xrLine1";
            xrLine1.SizeF = new SizeF(2967f, 5.291672f);
            xrLine1.StylePriority.UseBorderDashStyle = false;
            //
            // xrLabel19
            //
            xrLabel19.Dpi = 254f;
            xrLabel19.LocationFloat = new PointFloat(2444.104f, 206.26f);
            xrLabel19.Name = "xrLabel19";
            xrLabel19.Padding = new PaddingInfo(10, 5, 0, 0, 254f);
            xrLabel19.SizeF = new SizeF(265.4167f, 58.41997f);
            xrLabel19.StylePriority.UsePadding = false;
            xrLabel19.StylePriority.UseTextAlignment = false;
            xrLabel19.Text = "Espécie";
            xrLabel19.TextAlignment = TextAlignment.TopLeft;
            //
            // xrLabel18
            //
            xrLabel18.Dpi = 254f;
            xrLabel18.LocationFloat = new PointFloat(2191.751f, 206.26f);
            xrLabel18.Name = "xrLabel18";
            xrLabel18.Padding = new PaddingInfo(5, 10, 0, 0, 254f);
            xrLabel18.SizeF = new SizeF(252.3535f, 58.42001f);
            xrLabel18.StylePriority.UsePadding = false;
            xrLabel18.StylePriority.UseTextAlignment = false;
            xrLabel18.Text = "Vl. Pago";
            xrLabel18.TextAlignment = TextAlignment.TopRight;
            //
            // xrLabel15
            //
            xrLabel15.Dpi = 254f;
            xrLabel15.LocationFloat = new PointFloat(1821.336f, 206.26f);
            xrLabel15.Name = "xrLabel15";
            xrLabel15.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel15.SizeF = new SizeF(216.9585f, 58.42f);
            xrLabel15.StylePriority.UseTextAlignment = false;
            xrLabel15.Text = "Valor";
            xrLabel15.TextAlignment = TextAlignment.TopRight;
            //
            // xrLabel14
            //
            xrLabel14.Dpi = 254f;
            xrLabel14.LocationFloat = new PointFloat(1548.815f, 206.26f);
            xrLabel14.Name = "xrLabel14";
            xrLabel14.Padding = new PaddingInfo(15, 5, 0, 0, 254f);
            xrLabel14.SizeF = new SizeF(272.522f, 58.42003f);
            xrLabel14.StylePriority.UsePadding = false;
            xrLabel14.StylePriority.UseTextAlignment = false;
            xrLabel14.Text = "Pagamento";
            xrLabel14.TextAlignment = TextAlignment.TopCenter;
            //
            // xrLabel13
            //
            xrLabel13.Dpi = 254f;
            xrLabel13.LocationFloat = new PointFloat(1298.815f, 206.26f);
            xrLabel13.Name = "xrLabel13";
            xrLabel13.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel13.SizeF = new SizeF(250f, 58.42001f);
            xrLabel13.StylePriority.UseTextAlignment = false;
            xrLabel13.Text = "Vencimento";
            xrLabel13.TextAlignment = TextAlignment.TopCenter;
            //
            // xrLabel12
            //
            xrLabel12.Dpi = 254f;
            xrLabel12.LocationFloat = new PointFloat(1048.814f, 206.26f);
            xrLabel12.Name = "xrLabel12";
            xrLabel12.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel12.SizeF = new SizeF(250f, 58.42f);
            xrLabel12.StylePriority.UseTextAlignment = false;
            xrLabel12.Text = "Emissão";
            xrLabel12.TextAlignment = TextAlignment.TopCenter;
            //
            // xrLabel11
            //
            xrLabel11.Dpi = 254f;
            xrLabel11.LocationFloat = new PointFloat(378.3542f, 206.26f);
            xrLabel11.Name = "xrLabel11";
            xrLabel11.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel11.SizeF = new SizeF(670.4596f, 58.42001f);
            xrLabel11.Text = "Descrição";
            //
            // xrLabel10
            //
            xrLabel10.Dpi = 254f;
            xrLabel10.LocationFloat = new PointFloat(230.1875f, 206.26f);
            xrLabel10.Name = "xrLabel10";
            xrLabel10.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel10.SizeF = new SizeF(148.1667f, 58.42f);
            xrLabel10.StylePriority.UseTextAlignment = false;
            xrLabel10.Text = "Ordem";
            xrLabel10.TextAlignment = TextAlignment.TopCenter;
            //
            // xrLabel9
            //
            xrLabel9.Dpi = 254f;
            xrLabel9.LocationFloat = new PointFloat(0f, 206.26f);
            xrLabel9.Name = "xrLabel9";
            xrLabel9.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel9.SizeF = new SizeF(230.1875f, 58.42f);
            xrLabel9.Text = "Documento";
            //
            // xrLine4
            //
            xrLine4.BorderDashStyle = BorderDashStyle.Solid;
            xrLine4.Dpi = 254f;
            xrLine4.LineWidth = 3;
            xrLine4.LocationFloat = new PointFloat(0f, 0f);
            xrLine4.Name = "xrLine4";
            xrLine4.SizeF = new SizeF(2944.813f, 5.291672f);
            xrLine4.StylePriority.UseBorderDashStyle = false;
            //
            // bindingSource1
            //
            bindingSource1.DataSource = typeof(PagamentoRecebimentoSituacaoRelatorioDto);
            //
            // GroupFooter1
            //
            GroupFooter1.Controls.AddRange(new XRControl[] { xrLabel43, xrLabel31, xrLabel35, xrLabel30, xrLine2 });
            GroupFooter1.Dpi = 254f;
            GroupFooter1.Font = new Font("Segoe UI", 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
            GroupFooter1.HeightF = 127f;
            GroupFooter1.Name = "GroupFooter1";
            GroupFooter1.StylePriority.UseFont = false;
            //
            // xrLabel43
            //
            xrLabel43.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Desconto") });
            xrLabel43.Dpi = 254f;
            xrLabel43.LocationFloat = new PointFloat(2038.293f, 6f);
            xrLabel43.Name = "xrLabel43";
            xrLabel43.Padding = new PaddingInfo(5, 10, 0, 0, 254f);
            xrLabel43.SizeF = new SizeF(153.458f, 58.42f);
            xrLabel43.StylePriority.UsePadding = false;
            xrLabel43.StylePriority.UseTextAlignment = false;
            xrSummary1.FormatString = "{0:n2}";
            xrSummary1.Running = SummaryRunning.Group;
            xrLabel43.Summary = xrSummary1;
            xrLabel43.TextAlignment = TextAlignment.TopRight;
            //
            // xrLabel31
            //
            xrLabel31.Dpi = 254f;
            xrLabel31.LocationFloat = new PointFloat(1679.293f, 6.000038f);
            xrLabel31.Name = "xrLabel31";
            xrLabel31.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel31.SizeF = new SizeF(142.0417f, 58.42f);
            xrLabel31.StylePriority.UseTextAlignment = false;
            xrLabel31.Text = "Total:";
            xrLabel31.TextAlignment = TextAlignment.TopRight;
            //
            // xrLabel35
            //
            xrLabel35.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Valor") });
            xrLabel35.Dpi = 254f;
            xrLabel35.LocationFloat = new PointFloat(1821.336f, 6.000038f);
            xrLabel35.Name = "xrLabel35";
            xrLabel35.Padding = new PaddingInfo(5, 10, 0, 0, 254f);
            xrLabel35.SizeF = new SizeF(216.9585f, 58.42f);
            xrLabel35.StylePriority.UsePadding = false;
            xrLabel35.StylePriority.UseTextAlignment = false;
            xrSummary2.FormatString = "{0:n2}";
            xrSummary2.Running = SummaryRunning.Group;
            xrLabel35.Summary = xrSummary2;
            xrLabel35.TextAlignment = TextAlignment.TopRight;
            //
            // xrLabel30
            //
            xrLabel30.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "ValorQuitado") });
            xrLabel30.Dpi = 254f;
            xrLabel30.LocationFloat = new PointFloat(2191.751f, 6f);
            xrLabel30.Name = "xrLabel30";
            xrLabel30.Padding = new PaddingInfo(5, 10, 0, 0, 254f);
            xrLabel30.SizeF = new SizeF(252.3535f, 58.42f);
            xrLabel30.StylePriority.UsePadding = false;
            xrLabel30.StylePriority.UseTextAlignment = false;
            xrSummary3.FormatString = "{0:n2}";
            xrSummary3.Running = SummaryRunning.Group;
            xrLabel30.Summary = xrSummary3;
            xrLabel30.TextAlignment = TextAlignment.TopRight;
            //
            // xrLine2
            //
            xrLine2.Dpi = 254f;
            xrLine2.LineWidth = 3;
            xrLine2.LocationFloat = new PointFloat(1679.293f, 0f);
            xrLine2.Name = "xrLine2";
            xrLine2.SizeF = new SizeF(764.8107f, 6.000038f);
            //
            // DiasAtraso
            //
            DiasAtraso.Expression = "Iif(DateDiffDay([DataVencimento],LocalDateTimeNow()) > 0, DateDiffDay([DataVencimento],LocalDateTimeNow()),0)";
            DiasAtraso.Name = "DiasAtraso";
            //
            // ReportFooter
            //
            ReportFooter.Controls.AddRange(new XRControl[] { xrLabel44, xrLabel38, xrLine3, xrLabel33, xrLabel34 });
            ReportFooter.Dpi = 254f;
            ReportFooter.Font = new Font("Segoe UI", 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
            ReportFooter.HeightF = 100f;
            ReportFooter.Name = "ReportFooter";
            ReportFooter.StylePriority.UseFont = false;
            //
            // xrLabel44
            //
            xrLabel44.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Desconto") });
            xrLabel44.Dpi = 254f;
            xrLabel44.LocationFloat = new PointFloat(2038.292f, 16.57998f);
            xrLabel44.Name = "xrLabel44";
            xrLabel44.Padding = new PaddingInfo(5, 10, 0, 0, 254f);
            xrLabel44.SizeF = new SizeF(153.4583f, 58.42f);
            xrLabel44.StylePriority.UsePadding = false;
            xrLabel44.StylePriority.UseTextAlignment = false;
            xrSummary4.FormatString = "{0:n2}";
            xrSummary4.Running = SummaryRunning.Report;
            xrLabel44.Summary = xrSummary4;
            xrLabel44.TextAlignment = TextAlignment.TopRight;
            //
            // xrLabel38
            //
            xrLabel38.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Valor") });
            xrLabel38.Dpi = 254f;
            xrLabel38.LocationFloat = new PointFloat(1821.333f, 16.57998f);
            xrLabel38.Name = "xrLabel38";
            xrLabel38.Padding = new PaddingInfo(5, 10, 0, 0, 254f);
            xrLabel38.SizeF = new SizeF(216.9585f, 58.42f);
            xrLabel38.StylePriority.UsePadding = false;
            xrLabel38.StylePriority.UseTextAlignment = false;
            xrSummary5.FormatString = "{0:n2}";
            xrSummary5.Running = SummaryRunning.Report;
            xrLabel38.Summary = xrSummary5;
            xrLabel38.TextAlignment = TextAlignment.TopRight;
            //
            // xrLine3
            //
            xrLine3.BorderDashStyle = BorderDashStyle.Solid;
            xrLine3.Dpi = 254f;
            xrLine3.LineWidth = 3;
            xrLine3.LocationFloat = new PointFloat(0.1869435f, 0f);
            xrLine3.Name = "xrLine3";
            xrLine3.SizeF = new SizeF(2966.813f, 5.291672f);
            xrLine3.StylePriority.UseBorderDashStyle = false;
            //
            // xrLabel33
            //
            xrLabel33.Dpi = 254f;
            xrLabel33.LocationFloat = new PointFloat(1274.479f, 16.57998f);
            xrLabel33.Name = "xrLabel33";
            xrLabel33.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel33.SizeF = new SizeF(546.8542f, 58.42f);
            xrLabel33.StylePriority.UseTextAlignment = false;
            xrLabel33.Text = "Total do período:";
            xrLabel33.TextAlignment = TextAlignment.TopRight;
            //
            // xrLabel34
            //
            xrLabel34.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "ValorQuitado") });
            xrLabel34.Dpi = 254f;
            xrLabel34.LocationFloat = new PointFloat(2191.751f, 16.57998f);
            xrLabel34.Name = "xrLabel34";
            xrLabel34.Padding = new PaddingInfo(5, 10, 0, 0, 254f);
            xrLabel34.SizeF = new SizeF(252.3535f, 58.42f);
            xrLabel34.StylePriority.UsePadding = false;
            xrLabel34.StylePriority.UseTextAlignment = false;
            xrSummary6.FormatString = "{0:n2}";
            xrSummary6.Running = SummaryRunning.Report;
            xrLabel34.Summary = xrSummary6;
            xrLabel34.TextAlignment = TextAlignment.TopRight;
            //
            // DataRecebimento
            //
            DataRecebimento.Expression = "Iif([DataQuitacao]=='01/01/0001 00:00:00', '' , [DataQuitacao])";
            DataRecebimento.Name = "DataRecebimento";
            //
            // Observacao
            //
            Observacao.Dpi = 254f;
            Observacao.Font = new Font("Segoe UI", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            Observacao.LocationFloat = new PointFloat(0f, 58.42f);
            Observacao.Name = "Observacao";
            Observacao.SerializableRtfString = resources.GetString("Observacao.SerializableRtfString");
            Observacao.SizeF = new SizeF(2967f, 5.291668f);
            //
            // PagamentosPorSegmentacao
            //
            Bands.AddRange(new Band[] { Detail, TopMargin, BottomMargin, GroupHeader1, GroupFooter1, ReportFooter });
            CalculatedFields.AddRange(new CalculatedField[] { DiasAtraso, DataRecebimento });
            DataSource = bindingSource1;
            Dpi = 254f;
            Landscape = true;
            Margins = new Margins(0, 3, 0, 0);
            PageHeight = 2100;
            PageWidth = 2970;
            PaperKind = PaperKind.A4;
            ReportUnit = ReportUnit.TenthsOfAMillimeter;
            Version = "15.2";
            ((ISupportInitialize)bindingSource1).EndInit();
            ((ISupportInitialize)Observacao).EndInit();
            ((ISupportInitialize)this).EndInit();
        }
    }
}
