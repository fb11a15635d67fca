/*
 * Builds a narrow roll-paper report of receivables grouped by person. The constructor fills
 * Parametros with filter view models. ObterRelatorio then reads their current values, fetches the
 * rows from the payment/receipt report service, applies the chosen ordering and binds the result.
 * SubTituloRelatorio reads the same filters to describe the run, so both expect the date-type and
 * situation combo boxes to have a selected item. InitializeComponent lays out per-row columns, a
 * per-person header and footer, and report-wide totals.
 */
namespace Otus.Modulo.Relatorios.Reports.Recebimento
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Threading.Tasks;
    using Infraestrutura.Interfaces;
    using Infraestrutura.Models;
    using Infraestrutura.ViewModels.Tipos;
    using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
    using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
    using MelriRa.Application.Main.Dto.Financeiros.Contas;
    using MelriRa.Application.Main.Dto.Financeiros.Financeiros;
    using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
    using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
    using MelriRa.Infrastructure.Crosscutting.Dto;
    using MelriRa.Infrastructure.Crosscutting.Report.Events;
    using DevExpress.Utils;
    using DevExpress.XtraPrinting;
    using DevExpress.XtraReports.UI;

    public class RecebimentosPorPessoa40Colunas : XtraReport, IRelatorioParametros40Colunas
    {
        /// <summary>
        /// Filter view models, created once in the constructor; their current values are read each
        /// time the subtitle or the data is requested.
        /// </summary>
        private readonly SelecaoViewModel<PessoaDto> _pessoa;
        private readonly DataViewModel _dataInicial;
        private readonly DataViewModel _dataFinal;
        private readonly SelecaoPlanoContaViewModel _planoConta;
        private readonly SelecaoCentroCustoViewModel _centroCusto;
        private readonly ComboBoxViewModel _ordenacoesComboBox;
        private readonly ComboBoxViewModel _tiposFiltroDataComboBox;
        private readonly ComboBoxViewModel _situacoesComboBox;
        private readonly BoleanoViewModel _consolidado;
        private readonly SelecaoViewModel<ContaDto> _conta;
        /// <summary>
        /// Backing value for Favorito; it only changes through the setter.
        /// </summary>
        private bool _favorito;
        /// <summary>
        /// Owns bindingSource1, which is created with this container, so disposing the container
        /// disposes it too.
        /// </summary>
        private IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private GroupHeaderBand GroupHeader1;
        /// <summary>
        /// Gives the layout its row type, PagamentoRecebimentoSituacaoRelatorioDto, for binding;
        /// ObterRelatorio replaces DataSource with the fetched rows.
        /// </summary>
        private System.Windows.Forms.BindingSource bindingSource1;
        private XRLabel xrLabel25;
        private XRLabel xrLabel24;
        private XRLabel xrLabel20;
        private XRLabel xrLabel13;
        private XRLabel xrLabel9;
        /// <summary>
        /// Sums ValorQuitado and ValorCorrigido per person group, because its summaries run over
        /// the group.
        /// </summary>
        private GroupFooterBand GroupFooter1;
        private XRLine xrLine2;
        private CalculatedField DiasAtraso;
        /// <summary>
        /// Holds report-wide sums of ValorCorrigido, Juro, Multa, JuroMulta, Desconto and
        /// ValorQuitado.
        /// </summary>
        private ReportFooterBand ReportFooter;
        private XRLabel xrLabel33;
        private XRLabel xrLabel34;
        private XRLine xrLine3;
        private XRLabel xrLabel31;
        private XRLabel xrLabel35;
        private XRLabel xrLabel40;
        private XRLabel xrLabel39;
        private XRLabel xrLabel38;
        private XRLabel xrLabel44;
        private CalculatedField DataRecebimento;
        private XRLabel xrLabel1;
        private XRLabel xrLabel2;
        private XRLabel xrLabel3;
        private XRLabel xrLabel4;
        private XRLabel xrLabel47;
        private XRLabel xrLabel48;
        private FormattingRule formattingRule1;
        private XRLabel xrLabel53;
        private XRLabel xrLabel52;
        private XRLabel xrLabel51;
        private XRLabel xrLabel50;
        private XRLabel xrLabel54;
        private XRLabel xrLabel49;
        /// <summary>
        /// Computes Juro + Multa per row; only the report footer's combined total binds it.
        /// </summary>
        private CalculatedField JuroMulta;
        private XRLabel xrLabel15;
        private XRLabel xrLabel6;
        private XRLabel xrLabel5;
        private XRLabel xrLabel8;
        private XRLabel xrLabel7;

        /// <summary>
        /// Initialized before the constructor body runs, so the Add calls there always have a list.
        /// </summary>
        public IList<TipoViewModelBase> Parametros { get; protected set; } = new List<TipoViewModelBase>();

        public RecebimentosPorPessoa40Colunas()
        {
            InitializeComponent();

            _consolidado = new BoleanoViewModel(new BoleanoDto
            {
                Titulo = "Consolidado",
                Valor = false,
            }, "");
            // The consolidated flag is listed only for the head office of a matrix/branch setup.
            // The field is still created either way, and its Valor, false at creation, is always
            // passed to the service.
            if (DadosSistema.IsMatrizFilial && DadosSistema.IsMatriz)
                Parametros.Add(_consolidado);

            // The trailing true is also passed for Conta; DescricaoDetalhada says both filters are
            // ignored when left empty.
            _pessoa = new SelecaoViewModel<PessoaDto>(new SelecaoDto { Titulo = "Pessoa" }, "PessoaListaView", true);
            Parametros.Add(_pessoa);

            _dataInicial = new DataViewModel(new TipoDto { Titulo = "Data inicial" });
            Parametros.Add(_dataInicial);

            _dataFinal = new DataViewModel(new TipoDto { Titulo = "Data final" });
            Parametros.Add(_dataFinal);

            _conta = new SelecaoViewModel<ContaDto>(new SelecaoDto { Titulo = "Conta" }, "ContaListaView", true);
            Parametros.Add(_conta);

            _planoConta = new SelecaoPlanoContaViewModel(new SelecaoDto { Titulo = "Plano de conta" }, "PlanoContaListaView");
            Parametros.Add(_planoConta);

            _centroCusto = new SelecaoCentroCustoViewModel(new SelecaoDto { Titulo = "Centro de custo" }, "CentroCustoListaView");
            Parametros.Add(_centroCusto);

            // The codes here are what the service receives through ItemSelecionado; only the
            // Descricao text appears in the subtitle.
            var tiposFiltroDataComboBoxDto = new List<CodigoDescricaoDto>
            {
                new CodigoDescricaoDto { Codigo = 1, Descricao = "Data de inclusão" },
                new CodigoDescricaoDto { Codigo = 2, Descricao = "Data de vencimento" },
                new CodigoDescricaoDto { Codigo = 3, Descricao = "Data de recebimento" },
                new CodigoDescricaoDto { Codigo = 4, Descricao = "Data de emissão" },
            };
            _tiposFiltroDataComboBox = new ComboBoxViewModel(new ComboBoxDto
            {
                Titulo = "Filtrar por tipo de data",
                Opcoes = tiposFiltroDataComboBoxDto,
            }, "");
            Parametros.Add(_tiposFiltroDataComboBox);

            var situacaoComboBoxDtao = new List<CodigoDescricaoDto>
            {
                new CodigoDescricaoDto { Codigo = 1, Descricao = "Todas" },
                new CodigoDescricaoDto { Codigo = 2, Descricao = "A vencer" },
                new CodigoDescricaoDto { Codigo = 3, Descricao = "Recebidas" },
                new CodigoDescricaoDto { Codigo = 4, Descricao = "Atrasadas" },
                new CodigoDescricaoDto { Codigo = 5, Descricao = "Estornadas" },
                new CodigoDescricaoDto { Codigo = 6, Descricao = "Em aberto (A Vencer + Atrasadas)" },
            };
            _situacoesComboBox = new ComboBoxViewModel(new ComboBoxDto
            {
                Titulo = "Situação",
                Opcoes = situacaoComboBoxDtao,
            }, "");
            Parametros.Add(_situacoesComboBox);

            // These codes must match the cases in ObterRelatorio's switch. Data-date codes are
            // offset by one from the filter list: for example, "Data de vencimento" is 2 in the
            // filter but 3 here.
            var ordenacoesComboBoxDto = new List<CodigoDescricaoDto>
            {
                new CodigoDescricaoDto { Codigo = 1, Descricao = "Número parcela" },
                new CodigoDescricaoDto { Codigo = 2, Descricao = "Data de inclusão" },
                new CodigoDescricaoDto { Codigo = 3, Descricao = "Data de vencimento" },
                new CodigoDescricaoDto { Codigo = 4, Descricao = "Data de recebimento" },
                new CodigoDescricaoDto { Codigo = 5, Descricao = "Data de emissão" },
            };
            _ordenacoesComboBox = new ComboBoxViewModel(new ComboBoxDto
            {
                Titulo = "Ordenação",
                Opcoes = ordenacoesComboBoxDto,
            }, "");
            Parametros.Add(_ordenacoesComboBox);
        }

        public string TituloRelatorio => "Lista de recebimentos por pessoa - 40 colunas";

        public string SubTituloRelatorio
        {
            get
            {
                // Both dates use the dd/MM/yyyy pattern, so a run from 5 March to 31 March 2024
                // reads "De 05/03/2024 até 31/03/2024. ".
                var subTitulo = $"De {_dataInicial.DataHora:dd/MM/yyyy} até {_dataFinal.DataHora:dd/MM/yyyy}. ";
                subTitulo += $"Filtrado por {_tiposFiltroDataComboBox.ComboBox.ItemSelecionado.Descricao}. ";
                // Optional filters add a sentence only when a reference description was chosen.
                // With nothing chosen, the subtitle keeps only the dates, date type and situation.
                if (!string.IsNullOrEmpty(_conta.DescricaoReferencia))
                    subTitulo += $"Conta: {_conta.DescricaoReferencia}. ";
                if (!string.IsNullOrEmpty(_planoConta.DescricaoReferencia))
                    subTitulo += $"Plano de conta: {_planoConta.DescricaoReferencia}. ";
                if (!string.IsNullOrEmpty(_centroCusto.DescricaoReferencia))
                    subTitulo += $"Centro de custo: {_centroCusto.DescricaoReferencia}. ";
                subTitulo += $"Com a situação: {_situacoesComboBox.ComboBox.ItemSelecionado.Descricao} ";

                return subTitulo;
            }
        }

        public bool Retrato => false;

        public async Task<XtraReport> ObterRelatorio()
        {
            // Every filter value is forwarded as-is, including unset references. The awaited
            // sequence is whatever the service returns, and the report treats it as unordered.
            var recebimentos = await DadosSistema.GetService().Canal<IPagamentoRecebimentoRelatorioModuleService, Task<IEnumerable<PagamentoRecebimentoSituacaoRelatorioDto>>>(x => x.ObterListaDeRecebimentosPorPessoaESituacao(_pessoa.Referencia, _dataInicial.DataHora, _dataFinal.DataHora, _planoConta.Referencia, _centroCusto.Referencia, _tiposFiltroDataComboBox.ComboBox.ItemSelecionado, _situacoesComboBox.ComboBox.ItemSelecionado, _consolidado.Valor, _conta.Referencia));

            // The chosen order is applied on the client. A code outside 1–5 leaves the service's
            // order. The group fields also sort by person name and document, so this choice shows
            // within each person's group.
            switch (_ordenacoesComboBox.ComboBox.ItemSelecionado.Codigo)
            {
                case 1:
                    recebimentos = recebimentos.OrderBy(x => x.Ordem);
                    break;
                case 2:
                    recebimentos = recebimentos.OrderBy(x => x.DataInclusao);
                    break;
                case 3:
                    recebimentos = recebimentos.OrderBy(x => x.DataVencimento);
                    break;
                case 4:
                    recebimentos = recebimentos.OrderBy(x => x.DataQuitacao);
                    break;
                case 5:
                    recebimentos = recebimentos.OrderBy(x => x.DataEmissao);
                    break;
            }

            // Replaces the design-time binding source with the fetched rows. The same instance is
            // returned, so calling again re-queries and rebinds.
            DataSource = recebimentos;
            return this;
        }

        public string DescricaoDetalhada => "Lista de recebimentos por pessoa com possibilidade de filtrar por tipo de data, situação, conta, plano de conta e centro de custo.\nSe a pessoa não for informada o relatório irá ignorar este filtro.\nSe a conta não for informada o relatório irá ignorar este filtro.";

        public bool Favorito
        {
            get => _favorito;
            set
            {
                _favorito = value;
                // Publishes on every assignment, including one that repeats the current value.
                DadosSistema.GetEventPublisher().Publish(new FavoritouRelatorioEvent(this, value));
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Only managed components are released here; base.Dispose always runs afterwards.
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets up the layout in tenths of a millimetre, with Dpi 254 matching that unit (254 per
        /// inch). The page is 694 wide, or 69.4 mm of roll paper, with a zero top margin and an 82
        /// bottom margin. Detail columns start at 0, 179.9, 346.9 and 535.6, and the last ends at
        /// 535.583 + 158.417 = 694, filling the width. Group-footer summaries restart for each
        /// person, while footer summaries run over the whole report. All totals use the {0:n2}
        /// format.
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
            var xrSummary7 = new XRSummary();
            var xrSummary8 = new XRSummary();
            Detail = new DetailBand();
            xrLabel25 = new XRLabel();
            xrLabel24 = new XRLabel();
            xrLabel20 = new XRLabel();
            formattingRule1 = new FormattingRule();
            TopMargin = new TopMarginBand();
            BottomMargin = new BottomMarginBand();
            GroupHeader1 = new GroupHeaderBand();
            xrLabel1 = new XRLabel();
            xrLabel2 = new XRLabel();
            xrLabel3 = new XRLabel();
            xrLabel4 = new XRLabel();
            xrLabel47 = new XRLabel();
            xrLabel48 = new XRLabel();
            xrLabel15 = new XRLabel();
            xrLabel13 = new XRLabel();
            xrLabel9 = new XRLabel();
            GroupFooter1 = new GroupFooterBand();
            xrLabel6 = new XRLabel();
            xrLabel5 = new XRLabel();
            xrLabel31 = new XRLabel();
            xrLabel35 = new XRLabel();
            xrLine2 = new XRLine();
            DiasAtraso = new CalculatedField();
            ReportFooter = new ReportFooterBand();
            xrLabel54 = new XRLabel();
            xrLabel49 = new XRLabel();
            xrLabel53 = new XRLabel();
            xrLabel52 = new XRLabel();
            xrLabel51 = new XRLabel();
            xrLabel50 = new XRLabel();
            xrLabel44 = new XRLabel();
            xrLabel40 = new XRLabel();
            xrLabel39 = new XRLabel();
            xrLabel38 = new XRLabel();
            xrLine3 = new XRLine();
            xrLabel33 = new XRLabel();
            xrLabel34 = new XRLabel();
            DataRecebimento = new CalculatedField();
            bindingSource1 = new System.Windows.Forms.BindingSource(components);
            JuroMulta = new CalculatedField();
            xrLabel7 = new XRLabel();
            xrLabel8 = new XRLabel();
            ((ISupportInitialize)bindingSource1).BeginInit();
            ((ISupportInitialize)this).BeginInit();

            Detail.Controls.AddRange(new XRControl[] { xrLabel8, xrLabel25, xrLabel24, xrLabel20 });
            Detail.Dpi = 254F;
            Detail.Font = new Font("Microsoft Sans Serif", 8.5F);
            Detail.HeightF = 40F;
            Detail.Name = "Detail";
            Detail.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            Detail.StylePriority.UseFont = false;
            Detail.TextAlignment = TextAlignment.TopLeft;

            xrLabel25.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "ValorCorrigido", "{0:n2}") });
            xrLabel25.Dpi = 254F;
            xrLabel25.LocationFloat = new PointFloat(535.583F, 0F);
            xrLabel25.Name = "xrLabel25";
            xrLabel25.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel25.SizeF = new SizeF(158.417F, 40F);
            xrLabel25.StylePriority.UseTextAlignment = false;
            xrLabel25.TextAlignment = TextAlignment.TopRight;

            xrLabel24.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "DataVencimento", "{0:dd/MM/yy}") });
            xrLabel24.Dpi = 254F;
            xrLabel24.LocationFloat = new PointFloat(346.9337F, 0F);
            xrLabel24.Name = "xrLabel24";
            xrLabel24.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel24.SizeF = new SizeF(188.6493F, 40F);
            xrLabel24.StylePriority.UseTextAlignment = false;
            xrLabel24.Text = "xrLabel24";
            xrLabel24.TextAlignment = TextAlignment.TopCenter;

            xrLabel20.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "ToDocumentoOrdem") });
            xrLabel20.Dpi = 254F;
            xrLabel20.LocationFloat = new PointFloat(0F, 0F);
            xrLabel20.Name = "xrLabel20";
            xrLabel20.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel20.SizeF = new SizeF(179.9167F, 40F);

            formattingRule1.Condition = "[PessoaDocumentoFiscalNome] == ''";
            formattingRule1.Formatting.Visible = DefaultBoolean.False;
            formattingRule1.Name = "formattingRule1";

            TopMargin.Dpi = 254F;
            TopMargin.HeightF = 0F;
            TopMargin.Name = "TopMargin";
            TopMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            TopMargin.TextAlignment = TextAlignment.TopLeft;

            BottomMargin.Dpi = 254F;
            BottomMargin.HeightF = 82F;
            BottomMargin.Name = "BottomMargin";
            BottomMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            BottomMargin.TextAlignment = TextAlignment.TopLeft;

            GroupHeader1.Controls.AddRange(new XRControl[] { xrLabel7, xrLabel1, xrLabel2, xrLabel3, xrLabel4, xrLabel47, xrLabel48, xrLabel15, xrLabel13, xrLabel9 });
            GroupHeader1.Dpi = 254F;
            GroupHeader1.Font = new Font("Microsoft Sans Serif", 8.5F);
            GroupHeader1.GroupFields.AddRange(new GroupField[]
            {
                new GroupField("PessoaNome", XRColumnSortOrder.Ascending),
                new GroupField("PessoaDocumento", XRColumnSortOrder.Ascending),
            });
            GroupHeader1.HeightF = 212.0517F;
            GroupHeader1.Name = "GroupHeader1";
            GroupHeader1.StylePriority.UseFont = false;

            xrLabel1.Borders = BorderSide.Top;
            xrLabel1.Dpi = 254F;
            xrLabel1.Font = new Font("Microsoft Sans Serif", 8.5F);
            xrLabel1.LocationFloat = new PointFloat(0F, 39F);
            xrLabel1.Name = "xrLabel1";
            xrLabel1.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel1.SizeF = new SizeF(166.6875F, 40F);
            xrLabel1.StylePriority.UseBorders = false;
            xrLabel1.StylePriority.UseFont = false;
            xrLabel1.Text = "Pessoa:";

            xrLabel2.Borders = BorderSide.Top;
            xrLabel2.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "PessoaNome") });
            xrLabel2.Dpi = 254F;
            xrLabel2.Font = new Font("Microsoft Sans Serif", 8.5F, FontStyle.Bold);
            xrLabel2.LocationFloat = new PointFloat(166.6875F, 39F);
            xrLabel2.Name = "xrLabel2";
            xrLabel2.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel2.SizeF = new SizeF(527.3125F, 40F);
            xrLabel2.StylePriority.UseBorders = false;
            xrLabel2.StylePriority.UseFont = false;
            xrLabel2.WordWrap = false;

            xrLabel3.Borders = BorderSide.None;
            xrLabel3.Dpi = 254F;
            xrLabel3.LocationFloat = new PointFloat(0F, 119F);
            xrLabel3.Name = "xrLabel3";
            xrLabel3.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel3.SizeF = new SizeF(166.6875F, 40F);
            xrLabel3.StylePriority.UseBorders = false;
            xrLabel3.Text = "CPF/CNPJ:";

            xrLabel4.Borders = BorderSide.None;
            xrLabel4.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "PessoaDocumento") });
            xrLabel4.Dpi = 254F;
            xrLabel4.Font = new Font("Microsoft Sans Serif", 8.5F, FontStyle.Bold);
            xrLabel4.LocationFloat = new PointFloat(166.6875F, 119F);
            xrLabel4.Name = "xrLabel4";
            xrLabel4.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel4.SizeF = new SizeF(527.3125F, 40F);
            xrLabel4.StylePriority.UseBorders = false;
            xrLabel4.StylePriority.UseFont = false;

            xrLabel47.Borders = BorderSide.None;
            xrLabel47.Dpi = 254F;
            xrLabel47.LocationFloat = new PointFloat(0F, 79F);
            xrLabel47.Name = "xrLabel47";
            xrLabel47.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel47.SizeF = new SizeF(166.6875F, 40F);
            xrLabel47.StylePriority.UseBorders = false;
            xrLabel47.Text = "Fantasia:";

            xrLabel48.Borders = BorderSide.None;
            xrLabel48.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "PessoaFantasia") });
            xrLabel48.Dpi = 254F;
            xrLabel48.Font = new Font("Microsoft Sans Serif", 8.5F, FontStyle.Bold);
            xrLabel48.LocationFloat = new PointFloat(166.6875F, 79F);
            xrLabel48.Name = "xrLabel48";
            xrLabel48.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel48.SizeF = new SizeF(527.3125F, 40F);
            xrLabel48.StylePriority.UseBorders = false;
            xrLabel48.StylePriority.UseFont = false;
            xrLabel48.WordWrap = false;

            xrLabel15.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel15.Borders = BorderSide.Bottom;
            xrLabel15.Dpi = 254F;
            xrLabel15.Font = new Font("Microsoft Sans Serif", 8.5F, FontStyle.Bold);
            xrLabel15.LocationFloat = new PointFloat(535.583F, 172.0517F);
            xrLabel15.Name = "xrLabel15";
            xrLabel15.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel15.SizeF = new SizeF(158.417F, 40.00002F);
            xrLabel15.StylePriority.UseBorderDashStyle = false;
            xrLabel15.StylePriority.UseBorders = false;
            xrLabel15.StylePriority.UseFont = false;
            xrLabel15.StylePriority.UsePadding = false;
            xrLabel15.StylePriority.UseTextAlignment = false;
            xrLabel15.Text = "Valor";
            xrLabel15.TextAlignment = TextAlignment.TopRight;

            xrLabel13.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel13.Borders = BorderSide.Bottom;
            xrLabel13.Dpi = 254F;
            xrLabel13.Font = new Font("Microsoft Sans Serif", 8.5F, FontStyle.Bold);
            xrLabel13.LocationFloat = new PointFloat(346.9337F, 172.0517F);
            xrLabel13.Name = "xrLabel13";
            xrLabel13.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel13.SizeF = new SizeF(188.6493F, 40.00002F);
            xrLabel13.StylePriority.UseBorderDashStyle = false;
            xrLabel13.StylePriority.UseBorders = false;
            xrLabel13.StylePriority.UseFont = false;
            xrLabel13.StylePriority.UseTextAlignment = false;
            xrLabel13.Text = "Vencimento";
            xrLabel13.TextAlignment = TextAlignment.TopCenter;

            xrLabel9.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel9.Borders = BorderSide.Bottom;
            xrLabel9.Dpi = 254F;
            xrLabel9.Font = new Font("Microsoft Sans Serif", 8.5F, FontStyle.Bold);
            xrLabel9.LocationFloat = new PointFloat(0F, 172.0517F);
            xrLabel9.Name = "xrLabel9";
            xrLabel9.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel9.SizeF = new SizeF(179.9167F, 40.00005F);
            xrLabel9.StylePriority.UseBorderDashStyle = false;
            xrLabel9.StylePriority.UseBorders = false;
            xrLabel9.StylePriority.UseFont = false;
            xrLabel9.Text = "Documento";

            GroupFooter1.Controls.AddRange(new XRControl[] { xrLabel6, xrLabel5, xrLabel31, xrLabel35, xrLine2 });
            GroupFooter1.Dpi = 254F;
            GroupFooter1.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            GroupFooter1.HeightF = 63.71167F;
            GroupFooter1.Name = "GroupFooter1";
            GroupFooter1.StylePriority.UseFont = false;

            xrLabel6.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "ValorQuitado") });
            xrLabel6.Dpi = 254F;
            xrLabel6.Font = new Font("Microsoft Sans Serif", 9F);
            xrLabel6.LocationFloat = new PointFloat(156.2885F, 13.22917F);
            xrLabel6.Name = "xrLabel6";
            xrLabel6.Padding = new PaddingInfo(5, 10, 0, 0, 254F);
            xrLabel6.SizeF = new SizeF(215.1265F, 50.4825F);
            xrLabel6.StylePriority.UseFont = false;
            xrLabel6.StylePriority.UsePadding = false;
            xrLabel6.StylePriority.UseTextAlignment = false;
            xrSummary1.FormatString = "{0:n2}";
            xrSummary1.Running = SummaryRunning.Group;
            xrLabel6.Summary = xrSummary1;
            xrLabel6.TextAlignment = TextAlignment.TopRight;

            xrLabel5.Dpi = 254F;
            xrLabel5.Font = new Font("Microsoft Sans Serif", 9F);
            xrLabel5.LocationFloat = new PointFloat(7.763886E-06F, 13.22917F);
            xrLabel5.Name = "xrLabel5";
            xrLabel5.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel5.SizeF = new SizeF(156.2885F, 50.4825F);
            xrLabel5.StylePriority.UseFont = false;
            xrLabel5.StylePriority.UseTextAlignment = false;
            xrLabel5.Text = "Recebido:";
            xrLabel5.TextAlignment = TextAlignment.TopRight;

            xrLabel31.Dpi = 254F;
            xrLabel31.Font = new Font("Microsoft Sans Serif", 9F);
            xrLabel31.LocationFloat = new PointFloat(371.415F, 13.22917F);
            xrLabel31.Name = "xrLabel31";
            xrLabel31.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel31.SizeF = new SizeF(93.21155F, 50.4825F);
            xrLabel31.StylePriority.UseFont = false;
            xrLabel31.StylePriority.UseTextAlignment = false;
            xrLabel31.Text = "Total:";
            xrLabel31.TextAlignment = TextAlignment.TopRight;

            xrLabel35.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "ValorCorrigido") });
            xrLabel35.Dpi = 254F;
            xrLabel35.Font = new Font("Microsoft Sans Serif", 9F);
            xrLabel35.LocationFloat = new PointFloat(464.6267F, 13.22917F);
            xrLabel35.Name = "xrLabel35";
            xrLabel35.Padding = new PaddingInfo(5, 10, 0, 0, 254F);
            xrLabel35.SizeF = new SizeF(229.3733F, 50.4825F);
            xrLabel35.StylePriority.UseFont = false;
            xrLabel35.StylePriority.UsePadding = false;
            xrLabel35.StylePriority.UseTextAlignment = false;
            xrSummary2.FormatString = "{0:n2}";
            xrSummary2.Running = SummaryRunning.Group;
            xrLabel35.Summary = xrSummary2;
            xrLabel35.TextAlignment = TextAlignment.TopRight;

            xrLine2.Dpi = 254F;
            xrLine2.LineWidth = 3;
            xrLine2.LocationFloat = new PointFloat(0F, 0F);
            xrLine2.Name = "xrLine2";
            xrLine2.SizeF = new SizeF(694F, 5.291667F);

            DiasAtraso.Expression = "Iif(DateDiffDay([DataVencimento],LocalDateTimeNow()) > 0, DateDiffDay([DataVencimento],LocalDateTimeNow()),0)";
            DiasAtraso.Name = "DiasAtraso";

            ReportFooter.Controls.AddRange(new XRControl[] { xrLabel54, xrLabel49, xrLabel53, xrLabel52, xrLabel51, xrLabel50, xrLabel44, xrLabel40, xrLabel39, xrLabel38, xrLine3, xrLabel33, xrLabel34 });
            ReportFooter.Dpi = 254F;
            ReportFooter.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            ReportFooter.HeightF = 270F;
            ReportFooter.Name = "ReportFooter";
            ReportFooter.StylePriority.UseFont = false;

            xrLabel54.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "JuroMulta") });
            xrLabel54.Dpi = 254F;
            xrLabel54.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold);
            xrLabel54.LocationFloat = new PointFloat(464.6267F, 150F);
            xrLabel54.Name = "xrLabel54";
            xrLabel54.Padding = new PaddingInfo(5, 10, 0, 0, 254F);
            xrLabel54.SizeF = new SizeF(229.3733F, 40F);
            xrLabel54.StylePriority.UseFont = false;
            xrLabel54.StylePriority.UsePadding = false;
            xrLabel54.StylePriority.UseTextAlignment = false;
            xrSummary3.FormatString = "{0:n2}";
            xrSummary3.Running = SummaryRunning.Report;
            xrLabel54.Summary = xrSummary3;
            xrLabel54.TextAlignment = TextAlignment.TopRight;

            xrLabel49.Dpi = 254F;
            xrLabel49.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold);
            xrLabel49.LocationFloat = new PointFloat(9.269132E-06F, 150F);
            xrLabel49.Name = "xrLabel49";
            xrLabel49.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel49.SizeF = new SizeF(464.6267F, 40F);
            xrLabel49.StylePriority.UseFont = false;
            xrLabel49.StylePriority.UseTextAlignment = false;
            xrLabel49.Text = "Total multa + juro:";
            xrLabel49.TextAlignment = TextAlignment.TopRight;

            xrLabel53.Dpi = 254F;
            xrLabel53.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold);
            xrLabel53.LocationFloat = new PointFloat(9.269132E-06F, 230F);
            xrLabel53.Name = "xrLabel53";
            xrLabel53.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel53.SizeF = new SizeF(464.6267F, 40F);
            xrLabel53.StylePriority.UseFont = false;
            xrLabel53.StylePriority.UseTextAlignment = false;
            xrLabel53.Text = "Total valor recebido:";
            xrLabel53.TextAlignment = TextAlignment.TopRight;

            xrLabel52.Dpi = 254F;
            xrLabel52.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold);
            xrLabel52.LocationFloat = new PointFloat(9.269132E-06F, 190F);
            xrLabel52.Name = "xrLabel52";
            xrLabel52.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel52.SizeF = new SizeF(464.6266F, 40F);
            xrLabel52.StylePriority.UseFont = false;
            xrLabel52.StylePriority.UseTextAlignment = false;
            xrLabel52.Text = "Total desconto:";
            xrLabel52.TextAlignment = TextAlignment.TopRight;

            xrLabel51.Dpi = 254F;
            xrLabel51.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold);
            xrLabel51.LocationFloat = new PointFloat(9.269132E-06F, 110F);
            xrLabel51.Name = "xrLabel51";
            xrLabel51.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel51.SizeF = new SizeF(464.6267F, 40F);
            xrLabel51.StylePriority.UseFont = false;
            xrLabel51.StylePriority.UseTextAlignment = false;
            xrLabel51.Text = "Total multa:";
            xrLabel51.TextAlignment = TextAlignment.TopRight;

            xrLabel50.Dpi = 254F;
            xrLabel50.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold);
            xrLabel50.LocationFloat = new PointFloat(9.269132E-06F, 70.00003F);
            xrLabel50.Name = "xrLabel50";
            xrLabel50.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel50.SizeF = new SizeF(464.6267F, 40F);
            xrLabel50.StylePriority.UseFont = false;
            xrLabel50.StylePriority.UseTextAlignment = false;
            xrLabel50.Text = "Total juro:";
            xrLabel50.TextAlignment = TextAlignment.TopRight;

            xrLabel44.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Desconto") });
            xrLabel44.Dpi = 254F;
            xrLabel44.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold);
            xrLabel44.LocationFloat = new PointFloat(464.6267F, 190F);
            xrLabel44.Name = "xrLabel44";
            xrLabel44.Padding = new PaddingInfo(5, 10, 0, 0, 254F);
            xrLabel44.SizeF = new SizeF(229.3733F, 40F);
            xrLabel44.StylePriority.UseFont = false;
            xrLabel44.StylePriority.UsePadding = false;
            xrLabel44.StylePriority.UseTextAlignment = false;
            xrSummary4.FormatString = "{0:n2}";
            xrSummary4.Running = SummaryRunning.Report;
            xrLabel44.Summary = xrSummary4;
            xrLabel44.TextAlignment = TextAlignment.TopRight;

            xrLabel40.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Multa") });
            xrLabel40.Dpi = 254F;
            xrLabel40.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold);
            xrLabel40.LocationFloat = new PointFloat(464.6267F, 110F);
            xrLabel40.Name = "xrLabel40";
            xrLabel40.Padding = new PaddingInfo(5, 10, 0, 0, 254F);
            xrLabel40.SizeF = new SizeF(229.3733F, 40F);
            xrLabel40.StylePriority.UseFont = false;
            xrLabel40.StylePriority.UsePadding = false;
            xrLabel40.StylePriority.UseTextAlignment = false;
            xrSummary5.FormatString = "{0:n2}";
            xrSummary5.Running = SummaryRunning.Report;
            xrLabel40.Summary = xrSummary5;
            xrLabel40.TextAlignment = TextAlignment.TopRight;

            xrLabel39.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Juro") });
            xrLabel39.Dpi = 254F;
            xrLabel39.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold);
            xrLabel39.LocationFloat = new PointFloat(464.6267F, 70.00003F);
            xrLabel39.Name = "xrLabel39";
            xrLabel39.Padding = new PaddingInfo(5, 10, 0, 0, 254F);
            xrLabel39.SizeF = new SizeF(229.3733F, 40F);
            xrLabel39.StylePriority.UseFont = false;
            xrLabel39.StylePriority.UsePadding = false;
            xrLabel39.StylePriority.UseTextAlignment = false;
            xrSummary6.FormatString = "{0:n2}";
            xrSummary6.Running = SummaryRunning.Report;
            xrLabel39.Summary = xrSummary6;
            xrLabel39.TextAlignment = TextAlignment.TopRight;

            xrLabel38.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "ValorCorrigido") });
            xrLabel38.Dpi = 254F;
            xrLabel38.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold);
            xrLabel38.LocationFloat = new PointFloat(464.6267F, 30.00003F);
            xrLabel38.Name = "xrLabel38";
            xrLabel38.Padding = new PaddingInfo(5, 10, 0, 0, 254F);
            xrLabel38.SizeF = new SizeF(229.3733F, 40F);
            xrLabel38.StylePriority.UseFont = false;
            xrLabel38.StylePriority.UsePadding = false;
            xrLabel38.StylePriority.UseTextAlignment = false;
            xrSummary7.FormatString = "{0:n2}";
            xrSummary7.Running = SummaryRunning.Report;
            xrLabel38.Summary = xrSummary7;
            xrLabel38.TextAlignment = TextAlignment.TopRight;

            xrLine3.BorderDashStyle = BorderDashStyle.Solid;
            xrLine3.Dpi = 254F;
            xrLine3.LineWidth = 3;
            xrLine3.LocationFloat = new PointFloat(0F, 24.70836F);
            xrLine3.Name = "xrLine3";
            xrLine3.SizeF = new SizeF(694F, 5.291668F);
            xrLine3.StylePriority.UseBorderDashStyle = false;

            xrLabel33.Dpi = 254F;
            xrLabel33.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold);
            xrLabel33.LocationFloat = new PointFloat(0F, 30.00003F);
            xrLabel33.Name = "xrLabel33";
            xrLabel33.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel33.SizeF = new SizeF(464.6266F, 40F);
            xrLabel33.StylePriority.UseFont = false;
            xrLabel33.StylePriority.UseTextAlignment = false;
            xrLabel33.Text = "Total:";
            xrLabel33.TextAlignment = TextAlignment.TopRight;

            xrLabel34.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "ValorQuitado") });
            xrLabel34.Dpi = 254F;
            xrLabel34.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold);
            xrLabel34.LocationFloat = new PointFloat(464.6267F, 230F);
            xrLabel34.Name = "xrLabel34";
            xrLabel34.Padding = new PaddingInfo(5, 10, 0, 0, 254F);
            xrLabel34.SizeF = new SizeF(229.3733F, 40F);
            xrLabel34.StylePriority.UseFont = false;
            xrLabel34.StylePriority.UsePadding = false;
            xrLabel34.StylePriority.UseTextAlignment = false;
            xrSummary8.FormatString = "{0:n2}";
            xrSummary8.Running = SummaryRunning.Report;
            xrLabel34.Summary = xrSummary8;
            xrLabel34.TextAlignment = TextAlignment.TopRight;

            DataRecebimento.Expression = "Iif([DataQuitacao]=='01/01/0001 00:00:00', '' , [DataQuitacao])";
            DataRecebimento.Name = "DataRecebimento";

            bindingSource1.DataSource = typeof(PagamentoRecebimentoSituacaoRelatorioDto);

            JuroMulta.Expression = "[Juro] + [Multa]";
            JuroMulta.Name = "JuroMulta";

            xrLabel7.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel7.Borders = BorderSide.Bottom;
            xrLabel7.Dpi = 254F;
            xrLabel7.Font = new Font("Microsoft Sans Serif", 8.5F, FontStyle.Bold);
            xrLabel7.LocationFloat = new PointFloat(179.9167F, 172.0517F);
            xrLabel7.Name = "xrLabel7";
            xrLabel7.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel7.SizeF = new SizeF(167.0171F, 40.00002F);
            xrLabel7.StylePriority.UseBorderDashStyle = false;
            xrLabel7.StylePriority.UseBorders = false;
            xrLabel7.StylePriority.UseFont = false;
            xrLabel7.StylePriority.UseTextAlignment = false;
            xrLabel7.Text = "Emissão";
            xrLabel7.TextAlignment = TextAlignment.TopCenter;

            xrLabel8.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "DataEmissao", "{0:dd/MM/yy}") });
            xrLabel8.Dpi = 254F;
            xrLabel8.LocationFloat = new PointFloat(179.9167F, 0F);
            xrLabel8.Name = "xrLabel8";
            xrLabel8.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel8.SizeF = new SizeF(167.0171F, 40F);
            xrLabel8.StylePriority.UseTextAlignment = false;
            xrLabel8.TextAlignment = TextAlignment.TopCenter;

            Bands.AddRange(new Band[] { Detail, TopMargin, BottomMargin, GroupHeader1, GroupFooter1, ReportFooter });
            CalculatedFields.AddRange(new CalculatedField[] { DiasAtraso, DataRecebimento, JuroMulta });
            DataSource = bindingSource1;
            Dpi = 254F;
            FormattingRuleSheet.AddRange(new FormattingRule[] { formattingRule1 });
            Margins = new System.Drawing.Printing.Margins(0, 0, 0, 82);
            PageHeight = 705;
            PageWidth = 694;
            PaperKind = System.Drawing.Printing.PaperKind.Custom;
            ReportUnit = ReportUnit.TenthsOfAMillimeter;
            RollPaper = true;
            Version = "15.2";
            ((ISupportInitialize)bindingSource1).EndInit();
            ((ISupportInitialize)this).EndInit();
        }
    }
}
