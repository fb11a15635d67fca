/*
 * Builds a DevExpress report of iFood orders within a date range, filtered by situation. The
 * constructor creates five parameter view models and adds them to Parametros. ObterRelatorio reads
 * those parameters, fetches one DocumentosAuxiliaresPorPeriodoDto from the remote module service,
 * makes it the report's only root record and adjusts the client and situation columns. Three
 * detail bands render the record's Movimentacoes (with nested Itens), ItensAcumulados and
 * ResumoSituacoes. Two BeforePrint handlers read the boolean parameters at print time to suppress
 * the item rows or the situation summary.
 */
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Report.Events;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels.Tipos;

namespace Otus.Modulo.Relatorios.Reports.PedidoIfood
{
    public class PedidosIfoodPorPeriodo : XtraReport, IRelatorioParametros, IRelatorioGeracaoAutomatica
    {
        /// <summary>
        /// Parameter view models created in the constructor and read again by ObterRelatorio,
        /// SubTituloRelatorio and the BeforePrint handlers, so their current values at those
        /// moments drive the output.
        /// </summary>
        private readonly DataHoraViewModel _dataInicial;
        private readonly DataHoraViewModel _dataFinal;
        private readonly BoleanoViewModel _exibirDetalhesItens;
        private readonly ComboBoxViewModel _situacoesPedidoIfood;
        private readonly BoleanoViewModel _exibirAgrupamentoSituacao;

        private System.ComponentModel.IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private System.Windows.Forms.BindingSource bindingSource1;
        private DetailReportBand DetailReport2;
        private DetailBand Detail3;
        private XRLabel xrLabel1;
        private XRLabel xrLabel2;
        private XRLabel tituloDestinatario;
        private XRLabel xrLabel7;
        private XRLabel xrLabel14;
        private XRLabel informacaoDestinatario;
        private XRLabel xrLabel9;
        private XRLabel xrLabel8;
        private DetailReportBand DetailReportItensMovimentacoes;
        private DetailBand Detail4;
        private GroupHeaderBand GroupHeader3;
        private XRLabel xrLabel36;
        private XRLabel xrLabel37;
        private XRLabel xrLabel40;
        private XRLabel xrLabel42;
        private XRLabel xrLabel43;
        private XRLabel xrLabel44;
        private XRLabel xrLabel46;
        private GroupHeaderBand GroupHeader5;
        private DetailReportBand DetailReport;
        private DetailBand Detail1;
        private XRLabel xrLabel18;
        private GroupHeaderBand GroupHeader1;
        private XRLabel xrLabel15;
        private XRLabel xrLabel16;
        private GroupFooterBand GroupFooter2;
        private XRLabel xrLabel3;
        private XRLabel xrLabel31;
        private XRLabel xrLabel29;
        private XRLabel xrLabel5;
        private XRLabel xrLabel13;
        private XRLabel xrLabel12;
        private XRLabel xrLabel38;
        private XRLabel xrLabel6;
        private XRLabel tituloSituacao;
        private XRLabel informacaoSituacao;
        private DetailReportBand DetailReport1;
        private DetailBand Detail2;
        private GroupHeaderBand GroupHeader4;
        private XRLabel xrLabel39;
        private XRLabel xrLabel45;
        private XRLabel xrLabel47;
        private XRLabel xrLabel30;
        private XRLabel xrLabel33;
        private GroupFooterBand GroupFooter1;
        private XRLabel xrLabel50;

        /// <summary>
        /// Filled in constructor order: situation, start date, end date, item-details flag,
        /// situation-grouping flag.
        /// </summary>
        public IList<TipoViewModelBase> Parametros { get; protected set; } = new List<TipoViewModelBase>();

        public PedidosIfoodPorPeriodo()
        {
            InitializeComponent();

            // Each enum pair becomes an option whose Codigo is the enum's integer value and whose
            // Descricao is the pair's key; ObterRelatorio casts Codigo back to the enum.
            var opcoes = HelperEnum.ObterParDeValores<SituacaoPedidoIfood>()
                            .Select(x => new CodigoDescricaoDto { Codigo = (int)x.Value, Descricao = x.Key })
                            .ToListEmptyWhenNull();

            _situacoesPedidoIfood = new ComboBoxViewModel(new ComboBoxDto { Titulo = "Situação", Opcoes = opcoes }, "");
            // SubTituloRelatorio and ObterRelatorio both dereference ItemSelecionado, so the combo
            // needs a selection before either runs.
            _situacoesPedidoIfood.ComboBox.PosicionarNoPrimeiro();
            Parametros.Add(_situacoesPedidoIfood);

            // The start defaults to midnight of the current day, and the end comes from ToFinalDia
            // applied to the current moment.
            _dataInicial = new DataHoraViewModel(new TipoDto { Titulo = "Data/Hora inicial" }) { DataHora = System.DateTime.Now.Date };
            Parametros.Add(_dataInicial);
            _dataFinal = new DataHoraViewModel(new TipoDto { Titulo = "Data/Hora final" }) { DataHora = System.DateTime.Now.ToFinalDia() };
            Parametros.Add(_dataFinal);
            _exibirDetalhesItens = new BoleanoViewModel(new BoleanoDto { Titulo = "Exibir detalhes dos itens", Valor = false }, "");
            Parametros.Add(_exibirDetalhesItens);
            _exibirAgrupamentoSituacao = new BoleanoViewModel(new BoleanoDto { Titulo = "Exibir quantidade de registros por situação", Valor = true }, "");
            Parametros.Add(_exibirAgrupamentoSituacao);
        }

        public string TituloRelatorio { get { return "Pedidos iFood por período"; } }
        /// <summary>
        /// Only the date part of each bound is shown, so any time of day chosen in the parameters
        /// is absent from the subtitle.
        /// </summary>
        public string SubTituloRelatorio { get { return $"Filtrado por situação: {_situacoesPedidoIfood.ComboBox.ItemSelecionado.Descricao}. De {_dataInicial.DataHora:dd/MM/yyyy} até {_dataFinal.DataHora:dd/MM/yyyy}."; } }
        public bool Retrato { get { return true; } }

        public string DescricaoDetalhada
        {
            get
            {
                return "Lista todos os pedidos iFood no período, com possibilidade de filtrar por data de emissão e situação. Contém resumo totalizando as quantidades dos itens.";
            }
        }

        /// <summary>
        /// Backing field for Favorito.
        /// </summary>
        private bool _favorito;
        public bool Favorito
        {
            get { return _favorito; }
            set
            {
                _favorito = value;
                // Publishes on every assignment, even when the value does not change.
                DadosSistema.GetEventPublisher().Publish(new FavoritouRelatorioEvent(this, value));
            }
        }

        public async Task<XtraReport> ObterRelatorio()
        {
            // The remote call receives the selected situation code cast to SituacaoPedidoIfood
            // plus both date/time bounds and returns a single DTO.
            var listaRelatorio = await DadosSistema.GetService().Canal<IPedidoIfoodModuleService, Task<DocumentosAuxiliaresPorPeriodoDto>>(service =>
                service.PedidoIfoodPorPeriodo((SituacaoPedidoIfood)_situacoesPedidoIfood.ComboBox.ItemSelecionado.Codigo, _dataInicial.DataHora, _dataFinal.DataHora));

            var registro = listaRelatorio;
            // Wrapping the DTO in a one-element list gives the report one root row; the nested
            // bands then iterate its collections.
            DataSource = new List<DocumentosAuxiliaresPorPeriodoDto> { registro };

            // Only code 99 keeps the Situação header and value visible; any other code hides them
            // and widens the Cliente header and value, widths being in tenths of a millimetre.
            if (!_situacoesPedidoIfood.ComboBox.ItemSelecionado.Codigo.Equals(99))
            {
                tituloSituacao.Visible = false;
                informacaoSituacao.Visible = false;

                tituloDestinatario.Width = 1104;
                informacaoDestinatario.Width = 1101;
            }
            else
            {
                tituloSituacao.Visible = true;
                informacaoSituacao.Visible = true;

                tituloDestinatario.Width = 779;
                informacaoDestinatario.Width = 776;
            }

            // Returns the same instance, now bound to fresh data and with its layout adjusted.
            return this;
        }

        private void DetailReportItensMovimentacoes_BeforePrint(object sender, PrintEventArgs e)
        {
            // Cancelling the band suppresses every item row and its header for each order when the
            // flag is false.
            e.Cancel = !_exibirDetalhesItens.Valor;
        }

        private void DetailReport1_BeforePrint(object sender, PrintEventArgs e)
        {
            // When the flag is false, the whole "Agrupamento por Situação" section, including its
            // footer total, is skipped.
            e.Cancel = !_exibirAgrupamentoSituacao.Valor;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the report at 254 dpi in tenths of a millimetre on a 2100 × 2970 A4 page with
        /// zero margins. The root Detail band has height 0, so the single root row prints nothing
        /// itself. Levels 0, 1 and 2 order the orders list, the per-item totals and the situation
        /// summary. Until ObterRelatorio runs, bindingSource1 holds only the DTO type, so no rows
        /// exist. The order totals and the final record count use report-running summaries over
        /// their bound fields. The orders band does not print when Movimentacoes is empty.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            XRSummary xrSummary1 = new XRSummary();
            XRSummary xrSummary2 = new XRSummary();
            XRSummary xrSummary3 = new XRSummary();
            XRSummary xrSummary4 = new XRSummary();
            Detail = new DetailBand();
            TopMargin = new TopMarginBand();
            BottomMargin = new BottomMarginBand();
            DetailReport2 = new DetailReportBand();
            Detail3 = new DetailBand();
            informacaoSituacao = new XRLabel();
            xrLabel14 = new XRLabel();
            xrLabel12 = new XRLabel();
            informacaoDestinatario = new XRLabel();
            xrLabel9 = new XRLabel();
            xrLabel8 = new XRLabel();
            DetailReportItensMovimentacoes = new DetailReportBand();
            Detail4 = new DetailBand();
            xrLabel42 = new XRLabel();
            xrLabel43 = new XRLabel();
            xrLabel44 = new XRLabel();
            xrLabel46 = new XRLabel();
            GroupHeader3 = new GroupHeaderBand();
            xrLabel36 = new XRLabel();
            xrLabel37 = new XRLabel();
            xrLabel38 = new XRLabel();
            xrLabel40 = new XRLabel();
            bindingSource1 = new System.Windows.Forms.BindingSource(components);
            GroupFooter2 = new GroupFooterBand();
            xrLabel3 = new XRLabel();
            xrLabel31 = new XRLabel();
            xrLabel29 = new XRLabel();
            GroupHeader5 = new GroupHeaderBand();
            tituloSituacao = new XRLabel();
            xrLabel1 = new XRLabel();
            xrLabel2 = new XRLabel();
            tituloDestinatario = new XRLabel();
            xrLabel6 = new XRLabel();
            xrLabel7 = new XRLabel();
            DetailReport = new DetailReportBand();
            Detail1 = new DetailBand();
            xrLabel13 = new XRLabel();
            xrLabel18 = new XRLabel();
            GroupHeader1 = new GroupHeaderBand();
            xrLabel5 = new XRLabel();
            xrLabel15 = new XRLabel();
            xrLabel16 = new XRLabel();
            DetailReport1 = new DetailReportBand();
            Detail2 = new DetailBand();
            xrLabel30 = new XRLabel();
            xrLabel33 = new XRLabel();
            GroupHeader4 = new GroupHeaderBand();
            xrLabel39 = new XRLabel();
            xrLabel45 = new XRLabel();
            xrLabel47 = new XRLabel();
            GroupFooter1 = new GroupFooterBand();
            xrLabel50 = new XRLabel();
            ((System.ComponentModel.ISupportInitialize)bindingSource1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this).BeginInit();

            Detail.Dpi = 254F;
            Detail.HeightF = 0F;
            Detail.Name = "Detail";
            Detail.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            Detail.TextAlignment = TextAlignment.TopLeft;

            TopMargin.Dpi = 254F;
            TopMargin.HeightF = 0F;
            TopMargin.Name = "TopMargin";
            TopMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            TopMargin.TextAlignment = TextAlignment.TopLeft;

            BottomMargin.Dpi = 254F;
            BottomMargin.HeightF = 0F;
            BottomMargin.Name = "BottomMargin";
            BottomMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            BottomMargin.TextAlignment = TextAlignment.TopLeft;

            DetailReport2.Bands.AddRange(new Band[] { Detail3, DetailReportItensMovimentacoes, GroupFooter2, GroupHeader5 });
            DetailReport2.DataMember = "Movimentacoes";
            DetailReport2.DataSource = bindingSource1;
            DetailReport2.Dpi = 254F;
            DetailReport2.Level = 0;
            DetailReport2.Name = "DetailReport2";
            DetailReport2.ReportPrintOptions.PrintOnEmptyDataSource = false;

            Detail3.Controls.AddRange(new XRControl[] { informacaoSituacao, xrLabel14, xrLabel12, informacaoDestinatario, xrLabel9, xrLabel8 });
            Detail3.Dpi = 254F;
            Detail3.HeightF = 58.42F;
            Detail3.Name = "Detail3";

            informacaoSituacao.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Movimentacoes.Situacao") });
            informacaoSituacao.Dpi = 254F;
            informacaoSituacao.Font = new Font("Segoe UI", 10F);
            informacaoSituacao.LocationFloat = new DevExpress.Utils.PointFloat(1317.253F, 0F);
            informacaoSituacao.Name = "informacaoSituacao";
            informacaoSituacao.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            informacaoSituacao.SizeF = new SizeF(325.12F, 58.42F);
            informacaoSituacao.StylePriority.UseFont = false;
            informacaoSituacao.StylePriority.UseTextAlignment = false;
            informacaoSituacao.TextAlignment = TextAlignment.MiddleLeft;

            xrLabel14.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Movimentacoes.Total", "{0:R$ #,0.00}") });
            xrLabel14.Dpi = 254F;
            xrLabel14.Font = new Font("Segoe UI", 10F);
            xrLabel14.LocationFloat = new DevExpress.Utils.PointFloat(1848.96F, 0F);
            xrLabel14.Name = "xrLabel14";
            xrLabel14.Padding = new PaddingInfo(5, 13, 0, 0, 254F);
            xrLabel14.SizeF = new SizeF(251.04F, 58.42F);
            xrLabel14.StylePriority.UseFont = false;
            xrLabel14.StylePriority.UsePadding = false;
            xrLabel14.StylePriority.UseTextAlignment = false;
            xrLabel14.TextAlignment = TextAlignment.MiddleRight;

            xrLabel12.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Movimentacoes.TotalProdutos", "{0:R$ #,0.00}") });
            xrLabel12.Dpi = 254F;
            xrLabel12.Font = new Font("Segoe UI", 10F);
            xrLabel12.LocationFloat = new DevExpress.Utils.PointFloat(1642.373F, 0F);
            xrLabel12.Name = "xrLabel12";
            xrLabel12.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel12.SizeF = new SizeF(206.375F, 58.42F);
            xrLabel12.StylePriority.UseFont = false;
            xrLabel12.StylePriority.UseTextAlignment = false;
            xrLabel12.TextAlignment = TextAlignment.MiddleRight;

            informacaoDestinatario.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Movimentacoes.Cliente") });
            informacaoDestinatario.Dpi = 254F;
            informacaoDestinatario.Font = new Font("Segoe UI", 10F);
            informacaoDestinatario.LocationFloat = new DevExpress.Utils.PointFloat(585.4762F, 0F);
            informacaoDestinatario.Name = "informacaoDestinatario";
            informacaoDestinatario.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            informacaoDestinatario.SizeF = new SizeF(731.7769F, 58.42F);
            informacaoDestinatario.StylePriority.UseFont = false;
            informacaoDestinatario.StylePriority.UseTextAlignment = false;
            informacaoDestinatario.TextAlignment = TextAlignment.MiddleLeft;

            xrLabel9.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Movimentacoes.Data", "{0:dd/MM/yyyy HH:mm}") });
            xrLabel9.Dpi = 254F;
            xrLabel9.Font = new Font("Segoe UI", 10F);
            xrLabel9.LocationFloat = new DevExpress.Utils.PointFloat(172.5629F, 0F);
            xrLabel9.Name = "xrLabel9";
            xrLabel9.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel9.SizeF = new SizeF(412.9131F, 58.42F);
            xrLabel9.StylePriority.UseFont = false;
            xrLabel9.StylePriority.UseTextAlignment = false;
            xrLabel9.TextAlignment = TextAlignment.MiddleCenter;

            xrLabel8.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Movimentacoes.Numero") });
            xrLabel8.Dpi = 254F;
            xrLabel8.Font = new Font("Segoe UI", 10F);
            xrLabel8.LocationFloat = new DevExpress.Utils.PointFloat(2.645833F, 0F);
            xrLabel8.Name = "xrLabel8";
            xrLabel8.Padding = new PaddingInfo(13, 5, 0, 0, 254F);
            xrLabel8.SizeF = new SizeF(169.9171F, 58.42F);
            xrLabel8.StylePriority.UseFont = false;
            xrLabel8.StylePriority.UsePadding = false;
            xrLabel8.StylePriority.UseTextAlignment = false;
            xrLabel8.TextAlignment = TextAlignment.MiddleLeft;

            DetailReportItensMovimentacoes.Bands.AddRange(new Band[] { Detail4, GroupHeader3 });
            DetailReportItensMovimentacoes.DataMember = "Movimentacoes.Itens";
            DetailReportItensMovimentacoes.DataSource = bindingSource1;
            DetailReportItensMovimentacoes.Dpi = 254F;
            DetailReportItensMovimentacoes.Level = 0;
            DetailReportItensMovimentacoes.Name = "DetailReportItensMovimentacoes";
            DetailReportItensMovimentacoes.BeforePrint += new PrintEventHandler(DetailReportItensMovimentacoes_BeforePrint);

            Detail4.Controls.AddRange(new XRControl[] { xrLabel42, xrLabel43, xrLabel44, xrLabel46 });
            Detail4.Dpi = 254F;
            Detail4.HeightF = 58.42F;
            Detail4.Name = "Detail4";

            xrLabel42.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Movimentacoes.Itens.Descricao") });
            xrLabel42.Dpi = 254F;
            xrLabel42.LocationFloat = new DevExpress.Utils.PointFloat(2.645834F, 0F);
            xrLabel42.Name = "xrLabel42";
            xrLabel42.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel42.SizeF = new SizeF(1428.06F, 58.42F);

            xrLabel43.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Movimentacoes.Itens.Quantidade", "{0: #,0.000}") });
            xrLabel43.Dpi = 254F;
            xrLabel43.LocationFloat = new DevExpress.Utils.PointFloat(1430.706F, 0F);
            xrLabel43.Name = "xrLabel43";
            xrLabel43.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel43.SizeF = new SizeF(211.667F, 58.42F);
            xrLabel43.StylePriority.UseTextAlignment = false;
            xrLabel43.TextAlignment = TextAlignment.TopCenter;

            xrLabel44.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Movimentacoes.Itens.Preco", "{0:R$ #,0.00}") });
            xrLabel44.Dpi = 254F;
            xrLabel44.LocationFloat = new DevExpress.Utils.PointFloat(1642.373F, 0F);
            xrLabel44.Name = "xrLabel44";
            xrLabel44.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel44.SizeF = new SizeF(206.375F, 58.42F);
            xrLabel44.StylePriority.UseTextAlignment = false;
            xrLabel44.TextAlignment = TextAlignment.TopRight;

            xrLabel46.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Movimentacoes.Itens.Total", "{0:R$ #,0.00}") });
            xrLabel46.Dpi = 254F;
            xrLabel46.LocationFloat = new DevExpress.Utils.PointFloat(1848.748F, 0F);
            xrLabel46.Name = "xrLabel46";
            xrLabel46.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel46.SizeF = new SizeF(248.3387F, 58.42F);
            xrLabel46.StylePriority.UseTextAlignment = false;
            xrLabel46.TextAlignment = TextAlignment.TopRight;

            GroupHeader3.Controls.AddRange(new XRControl[] { xrLabel36, xrLabel37, xrLabel38, xrLabel40 });
            GroupHeader3.Dpi = 254F;
            GroupHeader3.HeightF = 53F;
            GroupHeader3.Name = "GroupHeader3";

            xrLabel36.BorderColor = Color.LightGray;
            xrLabel36.Borders = BorderSide.Bottom;
            xrLabel36.Dpi = 254F;
            xrLabel36.Font = new Font("Segoe UI Semibold", 10F);
            xrLabel36.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrLabel36.Name = "xrLabel36";
            xrLabel36.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel36.SizeF = new SizeF(1430.706F, 53F);
            xrLabel36.StylePriority.UseBorderColor = false;
            xrLabel36.StylePriority.UseBorders = false;
            xrLabel36.StylePriority.UseFont = false;
            xrLabel36.StylePriority.UseTextAlignment = false;
            xrLabel36.Text = "Descrição";
            xrLabel36.TextAlignment = TextAlignment.TopLeft;

            xrLabel37.BorderColor = Color.LightGray;
            xrLabel37.Borders = BorderSide.Bottom;
            xrLabel37.Dpi = 254F;
            xrLabel37.Font = new Font("Segoe UI Semibold", 10F);
            xrLabel37.LocationFloat = new DevExpress.Utils.PointFloat(1430.706F, 0F);
            xrLabel37.Name = "xrLabel37";
            xrLabel37.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel37.SizeF = new SizeF(211.667F, 53F);
            xrLabel37.StylePriority.UseBorderColor = false;
            xrLabel37.StylePriority.UseBorders = false;
            xrLabel37.StylePriority.UseFont = false;
            xrLabel37.StylePriority.UseTextAlignment = false;
            xrLabel37.Text = "Qtde";
            xrLabel37.TextAlignment = TextAlignment.TopCenter;

            xrLabel38.BorderColor = Color.LightGray;
            xrLabel38.Borders = BorderSide.Bottom;
            xrLabel38.Dpi = 254F;
            xrLabel38.Font = new Font("Segoe UI Semibold", 10F);
            xrLabel38.LocationFloat = new DevExpress.Utils.PointFloat(1642.373F, 0F);
            xrLabel38.Name = "xrLabel38";
            xrLabel38.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel38.SizeF = new SizeF(206.375F, 53F);
            xrLabel38.StylePriority.UseBorderColor = false;
            xrLabel38.StylePriority.UseBorders = false;
            xrLabel38.StylePriority.UseFont = false;
            xrLabel38.StylePriority.UseTextAlignment = false;
            xrLabel38.Text = "Preço";
            xrLabel38.TextAlignment = TextAlignment.TopRight;

            xrLabel40.BorderColor = Color.LightGray;
            xrLabel40.Borders = BorderSide.Bottom;
            xrLabel40.Dpi = 254F;
            xrLabel40.Font = new Font("Segoe UI Semibold", 10F);
            xrLabel40.LocationFloat = new DevExpress.Utils.PointFloat(1848.748F, 0F);
            xrLabel40.Name = "xrLabel40";
            xrLabel40.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel40.SizeF = new SizeF(248.3387F, 53F);
            xrLabel40.StylePriority.UseBorderColor = false;
            xrLabel40.StylePriority.UseBorders = false;
            xrLabel40.StylePriority.UseFont = false;
            xrLabel40.StylePriority.UseTextAlignment = false;
            xrLabel40.Text = "Total";
            xrLabel40.TextAlignment = TextAlignment.TopRight;

            bindingSource1.DataSource = typeof(DocumentosAuxiliaresPorPeriodoDto);

            GroupFooter2.Controls.AddRange(new XRControl[] { xrLabel3, xrLabel31, xrLabel29 });
            GroupFooter2.Dpi = 254F;
            GroupFooter2.HeightF = 109F;
            GroupFooter2.Name = "GroupFooter2";

            xrLabel3.BackColor = Color.Transparent;
            xrLabel3.Borders = BorderSide.Top;
            xrLabel3.Dpi = 254F;
            xrLabel3.Font = new Font("Segoe UI Semibold", 10F, FontStyle.Bold);
            xrLabel3.LocationFloat = new DevExpress.Utils.PointFloat(1493.996F, 50.79988F);
            xrLabel3.Name = "xrLabel3";
            xrLabel3.Padding = new PaddingInfo(5, 13, 0, 0, 254F);
            xrLabel3.SizeF = new SizeF(148.3773F, 58.42003F);
            xrLabel3.StylePriority.UseBackColor = false;
            xrLabel3.StylePriority.UseBorders = false;
            xrLabel3.StylePriority.UseFont = false;
            xrLabel3.StylePriority.UsePadding = false;
            xrLabel3.StylePriority.UseTextAlignment = false;
            xrLabel3.Text = "Totais";
            xrLabel3.TextAlignment = TextAlignment.TopLeft;

            xrLabel31.Borders = BorderSide.Top;
            xrLabel31.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Movimentacoes.TotalProdutos") });
            xrLabel31.Dpi = 254F;
            xrLabel31.Font = new Font("Segoe UI Semibold", 10F, FontStyle.Bold);
            xrLabel31.LocationFloat = new DevExpress.Utils.PointFloat(1642.373F, 50.8F);
            xrLabel31.Name = "xrLabel31";
            xrLabel31.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel31.SizeF = new SizeF(206.375F, 58.41999F);
            xrLabel31.StylePriority.UseBorders = false;
            xrLabel31.StylePriority.UseFont = false;
            xrLabel31.StylePriority.UseTextAlignment = false;
            xrSummary1.FormatString = "{0:R$ #,0.00}";
            xrSummary1.Running = SummaryRunning.Report;
            xrLabel31.Summary = xrSummary1;
            xrLabel31.TextAlignment = TextAlignment.TopRight;

            xrLabel29.Borders = BorderSide.Top;
            xrLabel29.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Movimentacoes.Total") });
            xrLabel29.Dpi = 254F;
            xrLabel29.Font = new Font("Segoe UI Semibold", 10F, FontStyle.Bold);
            xrLabel29.LocationFloat = new DevExpress.Utils.PointFloat(1848.96F, 50.80003F);
            xrLabel29.Name = "xrLabel29";
            xrLabel29.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel29.SizeF = new SizeF(248.1276F, 58.41999F);
            xrLabel29.StylePriority.UseBorders = false;
            xrLabel29.StylePriority.UseFont = false;
            xrLabel29.StylePriority.UseTextAlignment = false;
            xrSummary2.FormatString = "{0:R$ #,0.00}";
            xrSummary2.Running = SummaryRunning.Report;
            xrLabel29.Summary = xrSummary2;
            xrLabel29.TextAlignment = TextAlignment.TopRight;

            GroupHeader5.Controls.AddRange(new XRControl[] { tituloSituacao, xrLabel1, xrLabel2, tituloDestinatario, xrLabel6, xrLabel7 });
            GroupHeader5.Dpi = 254F;
            GroupHeader5.HeightF = 53F;
            GroupHeader5.Name = "GroupHeader5";

            tituloSituacao.BackColor = Color.LightGray;
            tituloSituacao.Borders = BorderSide.Top;
            tituloSituacao.Dpi = 254F;
            tituloSituacao.Font = new Font("Segoe UI", 11F);
            tituloSituacao.LocationFloat = new DevExpress.Utils.PointFloat(1317.253F, 0F);
            tituloSituacao.Name = "tituloSituacao";
            tituloSituacao.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            tituloSituacao.SizeF = new SizeF(325.12F, 53F);
            tituloSituacao.StylePriority.UseBackColor = false;
            tituloSituacao.StylePriority.UseBorders = false;
            tituloSituacao.StylePriority.UseFont = false;
            tituloSituacao.Text = "Situação";

            xrLabel1.BackColor = Color.LightGray;
            xrLabel1.Borders = BorderSide.Top;
            xrLabel1.Dpi = 254F;
            xrLabel1.Font = new Font("Segoe UI", 11F);
            xrLabel1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrLabel1.Name = "xrLabel1";
            xrLabel1.Padding = new PaddingInfo(13, 5, 0, 0, 254F);
            xrLabel1.SizeF = new SizeF(172.5629F, 53F);
            xrLabel1.StylePriority.UseBackColor = false;
            xrLabel1.StylePriority.UseBorders = false;
            xrLabel1.StylePriority.UseFont = false;
            xrLabel1.StylePriority.UsePadding = false;
            xrLabel1.Text = "Número";

            xrLabel2.BackColor = Color.LightGray;
            xrLabel2.Borders = BorderSide.Top;
            xrLabel2.Dpi = 254F;
            xrLabel2.Font = new Font("Segoe UI", 11F);
            xrLabel2.LocationFloat = new DevExpress.Utils.PointFloat(172.5629F, 0F);
            xrLabel2.Name = "xrLabel2";
            xrLabel2.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel2.SizeF = new SizeF(412.9131F, 53F);
            xrLabel2.StylePriority.UseBackColor = false;
            xrLabel2.StylePriority.UseBorders = false;
            xrLabel2.StylePriority.UseFont = false;
            xrLabel2.StylePriority.UseTextAlignment = false;
            xrLabel2.Text = "Data/Hora";
            xrLabel2.TextAlignment = TextAlignment.TopCenter;

            tituloDestinatario.BackColor = Color.LightGray;
            tituloDestinatario.Borders = BorderSide.Top;
            tituloDestinatario.Dpi = 254F;
            tituloDestinatario.Font = new Font("Segoe UI", 11F);
            tituloDestinatario.LocationFloat = new DevExpress.Utils.PointFloat(585.4761F, 0F);
            tituloDestinatario.Name = "tituloDestinatario";
            tituloDestinatario.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            tituloDestinatario.SizeF = new SizeF(731.7768F, 53F);
            tituloDestinatario.StylePriority.UseBackColor = false;
            tituloDestinatario.StylePriority.UseBorders = false;
            tituloDestinatario.StylePriority.UseFont = false;
            tituloDestinatario.Text = "Cliente";

            xrLabel6.BackColor = Color.LightGray;
            xrLabel6.Borders = BorderSide.Top;
            xrLabel6.Dpi = 254F;
            xrLabel6.Font = new Font("Segoe UI", 11F);
            xrLabel6.LocationFloat = new DevExpress.Utils.PointFloat(1642.373F, 0F);
            xrLabel6.Name = "xrLabel6";
            xrLabel6.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel6.SizeF = new SizeF(206.375F, 53F);
            xrLabel6.StylePriority.UseBackColor = false;
            xrLabel6.StylePriority.UseBorders = false;
            xrLabel6.StylePriority.UseFont = false;
            xrLabel6.StylePriority.UseTextAlignment = false;
            xrLabel6.Text = "Itens";
            xrLabel6.TextAlignment = TextAlignment.TopRight;

            xrLabel7.BackColor = Color.LightGray;
            xrLabel7.Borders = BorderSide.Top;
            xrLabel7.Dpi = 254F;
            xrLabel7.Font = new Font("Segoe UI", 11F);
            xrLabel7.LocationFloat = new DevExpress.Utils.PointFloat(1848.748F, 0F);
            xrLabel7.Name = "xrLabel7";
            xrLabel7.Padding = new PaddingInfo(5, 13, 0, 0, 254F);
            xrLabel7.SizeF = new SizeF(248.3387F, 53F);
            xrLabel7.StylePriority.UseBackColor = false;
            xrLabel7.StylePriority.UseBorders = false;
            xrLabel7.StylePriority.UseFont = false;
            xrLabel7.StylePriority.UsePadding = false;
            xrLabel7.StylePriority.UseTextAlignment = false;
            xrLabel7.Text = "Total";
            xrLabel7.TextAlignment = TextAlignment.TopRight;

            DetailReport.Bands.AddRange(new Band[] { Detail1, GroupHeader1 });
            DetailReport.DataMember = "ItensAcumulados";
            DetailReport.DataSource = bindingSource1;
            DetailReport.Dpi = 254F;
            DetailReport.Level = 1;
            DetailReport.Name = "DetailReport";

            Detail1.Controls.AddRange(new XRControl[] { xrLabel13, xrLabel18 });
            Detail1.Dpi = 254F;
            Detail1.HeightF = 53F;
            Detail1.Name = "Detail1";

            xrLabel13.BorderColor = Color.LightGray;
            xrLabel13.Borders = BorderSide.Bottom;
            xrLabel13.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "ItensAcumulados.Quantidade", "{0: #,0.000}") });
            xrLabel13.Dpi = 254F;
            xrLabel13.LocationFloat = new DevExpress.Utils.PointFloat(1727.999F, 0F);
            xrLabel13.Name = "xrLabel13";
            xrLabel13.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel13.SizeF = new SizeF(234.0426F, 53F);
            xrLabel13.StylePriority.UseBorderColor = false;
            xrLabel13.StylePriority.UseBorders = false;
            xrLabel13.StylePriority.UseTextAlignment = false;
            xrLabel13.TextAlignment = TextAlignment.TopCenter;

            xrLabel18.BorderColor = Color.LightGray;
            xrLabel18.Borders = BorderSide.Bottom;
            xrLabel18.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "ItensAcumulados.Descricao") });
            xrLabel18.Dpi = 254F;
            xrLabel18.LocationFloat = new DevExpress.Utils.PointFloat(129.1685F, 0F);
            xrLabel18.Name = "xrLabel18";
            xrLabel18.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel18.SizeF = new SizeF(1598.83F, 53F);
            xrLabel18.StylePriority.UseBorderColor = false;
            xrLabel18.StylePriority.UseBorders = false;

            GroupHeader1.Controls.AddRange(new XRControl[] { xrLabel5, xrLabel15, xrLabel16 });
            GroupHeader1.Dpi = 254F;
            GroupHeader1.HeightF = 162.5376F;
            GroupHeader1.Name = "GroupHeader1";

            xrLabel5.Dpi = 254F;
            xrLabel5.Font = new Font("Segoe UI Semibold", 12F);
            xrLabel5.LocationFloat = new DevExpress.Utils.PointFloat(2.645834F, 25.39993F);
            xrLabel5.Name = "xrLabel5";
            xrLabel5.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel5.SizeF = new SizeF(2094.442F, 63.5F);
            xrLabel5.StylePriority.UseFont = false;
            xrLabel5.StylePriority.UseTextAlignment = false;
            xrLabel5.Text = "Agrupado por item";
            xrLabel5.TextAlignment = TextAlignment.MiddleCenter;

            xrLabel15.BackColor = Color.LightGray;
            xrLabel15.Borders = BorderSide.Top;
            xrLabel15.Dpi = 254F;
            xrLabel15.Font = new Font("Segoe UI", 11F);
            xrLabel15.LocationFloat = new DevExpress.Utils.PointFloat(129.1685F, 109.5376F);
            xrLabel15.Name = "xrLabel15";
            xrLabel15.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel15.SizeF = new SizeF(1598.83F, 53.00002F);
            xrLabel15.StylePriority.UseBackColor = false;
            xrLabel15.StylePriority.UseBorders = false;
            xrLabel15.StylePriority.UseFont = false;
            xrLabel15.StylePriority.UseTextAlignment = false;
            xrLabel15.Text = "Descrição";
            xrLabel15.TextAlignment = TextAlignment.TopLeft;

            xrLabel16.BackColor = Color.LightGray;
            xrLabel16.Borders = BorderSide.Top;
            xrLabel16.Dpi = 254F;
            xrLabel16.Font = new Font("Segoe UI", 11F);
            xrLabel16.LocationFloat = new DevExpress.Utils.PointFloat(1727.999F, 109.5375F);
            xrLabel16.Name = "xrLabel16";
            xrLabel16.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel16.SizeF = new SizeF(234.0422F, 53F);
            xrLabel16.StylePriority.UseBackColor = false;
            xrLabel16.StylePriority.UseBorders = false;
            xrLabel16.StylePriority.UseFont = false;
            xrLabel16.StylePriority.UseTextAlignment = false;
            xrLabel16.Text = "Quantidade";
            xrLabel16.TextAlignment = TextAlignment.TopCenter;

            DetailReport1.Bands.AddRange(new Band[] { Detail2, GroupHeader4, GroupFooter1 });
            DetailReport1.DataMember = "ResumoSituacoes";
            DetailReport1.DataSource = bindingSource1;
            DetailReport1.Dpi = 254F;
            DetailReport1.Level = 2;
            DetailReport1.Name = "DetailReport1";
            DetailReport1.BeforePrint += new PrintEventHandler(DetailReport1_BeforePrint);

            Detail2.Controls.AddRange(new XRControl[] { xrLabel30, xrLabel33 });
            Detail2.Dpi = 254F;
            Detail2.HeightF = 53F;
            Detail2.Name = "Detail2";

            xrLabel30.BorderColor = Color.LightGray;
            xrLabel30.Borders = BorderSide.Bottom;
            xrLabel30.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "ResumoSituacoes.Situacao") });
            xrLabel30.Dpi = 254F;
            xrLabel30.LocationFloat = new DevExpress.Utils.PointFloat(339.1408F, 0F);
            xrLabel30.Name = "xrLabel30";
            xrLabel30.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel30.SizeF = new SizeF(1032.621F, 53F);
            xrLabel30.StylePriority.UseBorderColor = false;
            xrLabel30.StylePriority.UseBorders = false;
            xrLabel30.StylePriority.UseTextAlignment = false;
            xrLabel30.TextAlignment = TextAlignment.MiddleLeft;

            xrLabel33.BorderColor = Color.LightGray;
            xrLabel33.Borders = BorderSide.Bottom;
            xrLabel33.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "ResumoSituacoes.Quantidade") });
            xrLabel33.Dpi = 254F;
            xrLabel33.LocationFloat = new DevExpress.Utils.PointFloat(1371.762F, 0F);
            xrLabel33.Name = "xrLabel33";
            xrLabel33.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel33.SizeF = new SizeF(428.6254F, 53F);
            xrLabel33.StylePriority.UseBorderColor = false;
            xrLabel33.StylePriority.UseBorders = false;
            xrLabel33.StylePriority.UseTextAlignment = false;
            xrSummary3.FormatString = "{0:n2}";
            xrLabel33.Summary = xrSummary3;
            xrLabel33.TextAlignment = TextAlignment.MiddleRight;

            GroupHeader4.Controls.AddRange(new XRControl[] { xrLabel39, xrLabel45, xrLabel47 });
            GroupHeader4.Dpi = 254F;
            GroupHeader4.HeightF = 168F;
            GroupHeader4.Name = "GroupHeader4";

            xrLabel39.Dpi = 254F;
            xrLabel39.Font = new Font("Segoe UI Semibold", 12F);
            xrLabel39.LocationFloat = new DevExpress.Utils.PointFloat(0F, 25.4F);
            xrLabel39.Name = "xrLabel39";
            xrLabel39.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel39.SizeF = new SizeF(2091.796F, 63.49999F);
            xrLabel39.StylePriority.UseFont = false;
            xrLabel39.StylePriority.UseTextAlignment = false;
            xrLabel39.Text = "Agrupamento por Situação";
            xrLabel39.TextAlignment = TextAlignment.MiddleCenter;

            xrLabel45.BackColor = Color.LightGray;
            xrLabel45.Borders = BorderSide.Top;
            xrLabel45.Dpi = 254F;
            xrLabel45.Font = new Font("Segoe UI", 11F);
            xrLabel45.LocationFloat = new DevExpress.Utils.PointFloat(339.1408F, 114.4016F);
            xrLabel45.Name = "xrLabel45";
            xrLabel45.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel45.SizeF = new SizeF(1032.621F, 53.00002F);
            xrLabel45.StylePriority.UseBackColor = false;
            xrLabel45.StylePriority.UseBorders = false;
            xrLabel45.StylePriority.UseFont = false;
            xrLabel45.StylePriority.UseTextAlignment = false;
            xrLabel45.Text = "Situação";
            xrLabel45.TextAlignment = TextAlignment.TopLeft;

            xrLabel47.BackColor = Color.LightGray;
            xrLabel47.Borders = BorderSide.Top;
            xrLabel47.Dpi = 254F;
            xrLabel47.Font = new Font("Segoe UI", 11F);
            xrLabel47.LocationFloat = new DevExpress.Utils.PointFloat(1371.762F, 114.4016F);
            xrLabel47.Name = "xrLabel47";
            xrLabel47.Padding = new PaddingInfo(13, 5, 0, 0, 254F);
            xrLabel47.SizeF = new SizeF(428.6257F, 53.00002F);
            xrLabel47.StylePriority.UseBackColor = false;
            xrLabel47.StylePriority.UseBorders = false;
            xrLabel47.StylePriority.UseFont = false;
            xrLabel47.StylePriority.UsePadding = false;
            xrLabel47.StylePriority.UseTextAlignment = false;
            xrLabel47.Text = "Qtde registros";
            xrLabel47.TextAlignment = TextAlignment.MiddleRight;

            GroupFooter1.Controls.AddRange(new XRControl[] { xrLabel50 });
            GroupFooter1.Dpi = 254F;
            GroupFooter1.HeightF = 69F;
            GroupFooter1.Name = "GroupFooter1";

            xrLabel50.BorderColor = Color.LightGray;
            xrLabel50.Borders = BorderSide.Bottom;
            xrLabel50.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "ResumoSituacoes.Quantidade") });
            xrLabel50.Dpi = 254F;
            xrLabel50.LocationFloat = new DevExpress.Utils.PointFloat(1371.762F, 0F);
            xrLabel50.Name = "xrLabel50";
            xrLabel50.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel50.SizeF = new SizeF(428.6254F, 53F);
            xrLabel50.StylePriority.UseBorderColor = false;
            xrLabel50.StylePriority.UseBorders = false;
            xrLabel50.StylePriority.UseTextAlignment = false;
            xrSummary4.Running = SummaryRunning.Report;
            xrLabel50.Summary = xrSummary4;
            xrLabel50.TextAlignment = TextAlignment.MiddleRight;

            Bands.AddRange(new Band[] { Detail, TopMargin, BottomMargin, DetailReport2, DetailReport, DetailReport1 });
            DataSource = bindingSource1;
            Dpi = 254F;
            Font = new Font("Segoe UI", 10F);
            Margins = new System.Drawing.Printing.Margins(0, 0, 0, 0);
            PageHeight = 2970;
            PageWidth = 2100;
            PaperKind = System.Drawing.Printing.PaperKind.A4;
            ReportUnit = ReportUnit.TenthsOfAMillimeter;
            Version = "15.2";
            ((System.ComponentModel.ISupportInitialize)bindingSource1).EndInit();
            ((System.ComponentModel.ISupportInitialize)this).EndInit();
        }
    }
}
