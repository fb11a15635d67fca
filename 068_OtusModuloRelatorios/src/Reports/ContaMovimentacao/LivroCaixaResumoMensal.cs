/*
 * Builds a monthly cash-book summary report. The constructor creates the user-facing filters: an
 * optional consolidation flag, a start date, an end date and an account, in that order.
 * ObterRelatorio reads those filters, fetches the monthly rows from the remote service and binds
 * them as the data source. InitializeComponent lays out one row per month, grouped by account,
 * with the current balance in each group footer.
 */
#region Referências

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Threading.Tasks;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Report.Events;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels.Tipos;

#endregion

namespace Otus.Modulo.Relatorios.Reports.ContaMovimentacao
{
    public class LivroCaixaResumoMensal : XtraReport, IRelatorioParametros, IViewModelItemImprimirRelatorio, IViewModelImprimir, IDisposable, IRelatorioGeracaoAutomatica
    {
        #region Atributos

        private readonly DataViewModel _dataFinal;
        private readonly BoleanoViewModel _consolidado;
        private readonly SelecaoViewModel<MelriRa.Application.Main.Dto.Financeiros.Contas.ContaDto> _conta;
        private readonly DataViewModel _dataInicial;
        private bool _favorito;
        private IContainer components;

        #endregion

        public IList<TipoViewModelBase> Parametros { get; protected set; } = new List<TipoViewModelBase>();

        /// <summary>
        /// Parametros order is the display order, so the consolidation flag, when present, comes
        /// before the dates and the account.
        /// </summary>
        public LivroCaixaResumoMensal()
        {
            InitializeComponent();

            _consolidado = new BoleanoViewModel(new BoleanoDto { Titulo = "Consolidado", Valor = false }, "");
            // The consolidation flag is only offered when both conditions hold. Otherwise it stays
            // hidden, keeps its default false and is still sent to the service.
            if (DadosSistema.IsMatrizFilial && DadosSistema.IsMatriz)
            {
                Parametros.Add(_consolidado);
            }
            _dataInicial = new DataViewModel(new TipoDto { Titulo = "Data inicial" });
            Parametros.Add(_dataInicial);
            _dataFinal = new DataViewModel(new TipoDto { Titulo = "Data final" });
            Parametros.Add(_dataFinal);
            _conta = new SelecaoViewModel<MelriRa.Application.Main.Dto.Financeiros.Contas.ContaDto>(new SelecaoDto { Titulo = "Conta" }, "ContaListaView", true);
            Parametros.Add(_conta);
        }

        #region Implementação de IRelatorioParametros

        public string TituloRelatorio => "Livro caixa resumo mensal";
        /// <summary>
        /// The "Conta: ... . " prefix is dropped when no account description is set, leaving only
        /// "De dd/MM/yyyy até dd/MM/yyyy".
        /// </summary>
        public string SubTituloRelatorio =>
            $"{(String.IsNullOrEmpty(_conta.DescricaoReferencia) ? string.Empty : $"Conta: {_conta.DescricaoReferencia}. ")}De {_dataInicial.DataHora:dd/MM/yyyy} até {_dataFinal.DataHora:dd/MM/yyyy}";
        public bool Retrato => true;
        public string DescricaoDetalhada => "Listagem dos saldos mensais com filtro por período e conta.";

        public bool Favorito
        {
            get { return _favorito; }
            // Publishes an event on every assignment, even when the value does not change.
            set
            {
                _favorito = value;
                DadosSistema.GetEventPublisher().Publish(new FavoritouRelatorioEvent(this, value));
            }
        }

        public async Task<XtraReport> ObterRelatorio()
        {
            // The two empty strings fill the service's extra arguments, and the account reference
            // goes through as-is, so an empty selection is left for the service to interpret.
            var registros = await DadosSistema.GetService().Canal((IContaMovimentacaoRelatorioModuleService service) => service.ObterResumoMensalLivroCaixa(_dataInicial.DataHora, _dataFinal.DataHora, _conta.Referencia, string.Empty, string.Empty, _consolidado.Valor));
            // Replaces the design-time binding source set in InitializeComponent with the fetched
            // rows, and the method returns this same instance.
            DataSource = registros;
            return this;
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            // The components container owns bindingSource1, so disposing it releases that source.
            if (disposing && components != null) components.Dispose();
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Units are tenths of a millimetre on an A4 page 2100 wide. Header captions share the
        /// detail columns' x positions (0, 778.7, 1059.4, 1340, 1720), so moving one column means
        /// moving both. Rows are grouped by Conta in ascending order.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            var summary1 = new XRSummary();
            Detail = new DetailBand();
            xrLabel3 = new XRLabel();
            xrLabel2 = new XRLabel();
            xrLabel1 = new XRLabel();
            xrLabel16 = new XRLabel();
            xrLabel15 = new XRLabel();
            lblConta = new XRLabel();
            lblSaldoInicial = new XRLabel();
            lblSaldoFinal = new XRLabel();
            TopMargin = new TopMarginBand();
            BottomMargin = new BottomMarginBand();
            entrada = new CalculatedField();
            saida = new CalculatedField();
            bindingSource1 = new System.Windows.Forms.BindingSource(components);
            movimentosConta = new FormattingRule();
            lblSaldoAtualTotal = new XRLabel();
            xrLabel21 = new XRLabel();
            pessoaNome = new CalculatedField();
            GroupHeader1 = new GroupHeaderBand();
            xrLabel27 = new XRLabel();
            xrLabel25 = new XRLabel();
            xrLabel24 = new XRLabel();
            GroupFooter1 = new GroupFooterBand();
            ((ISupportInitialize)bindingSource1).BeginInit();
            ((ISupportInitialize)this).BeginInit();
            // 
            // Detail
            // 
            Detail.Controls.AddRange(new XRControl[] {
            xrLabel3,
            xrLabel2,
            xrLabel1,
            xrLabel16,
            xrLabel15});
            Detail.Dpi = 254F;
            Detail.Font = new Font("Segoe UI", 10F);
            Detail.HeightF = 58.42001F;
            Detail.Name = "Detail";
            Detail.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            Detail.StylePriority.UseFont = false;
            Detail.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrLabel3
            // 
            xrLabel3.BorderDashStyle = BorderDashStyle.Dot;
            xrLabel3.Borders = BorderSide.Bottom;
            xrLabel3.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "MesAno")});
            xrLabel3.Dpi = 254F;
            xrLabel3.Font = new Font("Segoe UI", 10F);
            xrLabel3.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrLabel3.Name = "xrLabel3";
            xrLabel3.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel3.SizeF = new SizeF(778.7083F, 58.42001F);
            xrLabel3.StylePriority.UseBorderDashStyle = false;
            xrLabel3.StylePriority.UseBorders = false;
            xrLabel3.StylePriority.UseFont = false;
            xrLabel3.StylePriority.UseTextAlignment = false;
            xrLabel3.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrLabel2
            // 
            xrLabel2.BorderDashStyle = BorderDashStyle.Dot;
            xrLabel2.Borders = BorderSide.Bottom;
            xrLabel2.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "UltimoDiaMes", "{0:dd/MM/yyyy}")});
            xrLabel2.Dpi = 254F;
            xrLabel2.Font = new Font("Segoe UI", 10F);
            xrLabel2.LocationFloat = new DevExpress.Utils.PointFloat(1059.354F, 0F);
            xrLabel2.Name = "xrLabel2";
            xrLabel2.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel2.SizeF = new SizeF(280.6461F, 58.42001F);
            xrLabel2.StylePriority.UseBorderDashStyle = false;
            xrLabel2.StylePriority.UseBorders = false;
            xrLabel2.StylePriority.UseFont = false;
            xrLabel2.StylePriority.UseTextAlignment = false;
            xrLabel2.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel1
            // 
            xrLabel1.BorderDashStyle = BorderDashStyle.Dot;
            xrLabel1.Borders = BorderSide.Bottom;
            xrLabel1.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "PrimeiroDiaMes", "{0:dd/MM/yyyy}")});
            xrLabel1.Dpi = 254F;
            xrLabel1.Font = new Font("Segoe UI", 10F);
            xrLabel1.LocationFloat = new DevExpress.Utils.PointFloat(778.7083F, 0F);
            xrLabel1.Name = "xrLabel1";
            xrLabel1.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel1.SizeF = new SizeF(280.6461F, 58.42001F);
            xrLabel1.StylePriority.UseBorderDashStyle = false;
            xrLabel1.StylePriority.UseBorders = false;
            xrLabel1.StylePriority.UseFont = false;
            xrLabel1.StylePriority.UseTextAlignment = false;
            xrLabel1.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel16
            // 
            xrLabel16.BorderDashStyle = BorderDashStyle.Dot;
            xrLabel16.Borders = BorderSide.Bottom;
            xrLabel16.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "SaldoFinal", "{0:c2}")});
            xrLabel16.Dpi = 254F;
            xrLabel16.Font = new Font("Segoe UI", 10F);
            xrLabel16.LocationFloat = new DevExpress.Utils.PointFloat(1720F, 0F);
            xrLabel16.Name = "xrLabel16";
            xrLabel16.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel16.SizeF = new SizeF(379.9995F, 58.42F);
            xrLabel16.StylePriority.UseBorderDashStyle = false;
            xrLabel16.StylePriority.UseBorders = false;
            xrLabel16.StylePriority.UseFont = false;
            xrLabel16.StylePriority.UseTextAlignment = false;
            xrLabel16.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel15
            // 
            xrLabel15.BorderDashStyle = BorderDashStyle.Dot;
            xrLabel15.Borders = BorderSide.Bottom;
            xrLabel15.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "SaldoInicial", "{0:c2}")});
            xrLabel15.Dpi = 254F;
            xrLabel15.Font = new Font("Segoe UI", 10F);
            xrLabel15.LocationFloat = new DevExpress.Utils.PointFloat(1340F, 0F);
            xrLabel15.Name = "xrLabel15";
            xrLabel15.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel15.SizeF = new SizeF(380F, 58.42001F);
            xrLabel15.StylePriority.UseBorderDashStyle = false;
            xrLabel15.StylePriority.UseBorders = false;
            xrLabel15.StylePriority.UseFont = false;
            xrLabel15.StylePriority.UseTextAlignment = false;
            xrLabel15.TextAlignment = TextAlignment.TopRight;
            // 
            // lblConta
            // 
            lblConta.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            lblConta.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Conta")});
            lblConta.Dpi = 254F;
            lblConta.Font = new Font("Segoe UI Semibold", 11F);
            lblConta.LocationFloat = new DevExpress.Utils.PointFloat(0F, 39.6875F);
            lblConta.Name = "lblConta";
            lblConta.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            lblConta.SizeF = new System.Drawing.SizeF(2100F, 58.42001F);
            lblConta.StylePriority.UseBorders = false;
            lblConta.StylePriority.UseFont = false;
            // 
            // lblSaldoInicial
            // 
            lblSaldoInicial.BorderDashStyle = BorderDashStyle.Dot;
            lblSaldoInicial.Borders = BorderSide.Bottom;
            lblSaldoInicial.Dpi = 254F;
            lblSaldoInicial.Font = new Font("Segoe UI Semibold", 10F);
            lblSaldoInicial.LocationFloat = new DevExpress.Utils.PointFloat(1340F, 136.0487F);
            lblSaldoInicial.Name = "lblSaldoInicial";
            lblSaldoInicial.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            lblSaldoInicial.SizeF = new System.Drawing.SizeF(380F, 58.42F);
            lblSaldoInicial.StylePriority.UseBorderDashStyle = false;
            lblSaldoInicial.StylePriority.UseBorders = false;
            lblSaldoInicial.StylePriority.UseFont = false;
            lblSaldoInicial.StylePriority.UseTextAlignment = false;
            lblSaldoInicial.Text = "Saldo inicial";
            lblSaldoInicial.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // lblSaldoFinal
            // 
            lblSaldoFinal.BorderDashStyle = BorderDashStyle.Dot;
            lblSaldoFinal.Borders = BorderSide.Bottom;
            lblSaldoFinal.Dpi = 254F;
            lblSaldoFinal.Font = new Font("Segoe UI Semibold", 10F);
            lblSaldoFinal.LocationFloat = new DevExpress.Utils.PointFloat(1720F, 136.0487F);
            lblSaldoFinal.Name = "lblSaldoFinal";
            lblSaldoFinal.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            lblSaldoFinal.SizeF = new System.Drawing.SizeF(380F, 58.42F);
            lblSaldoFinal.StylePriority.UseBorderDashStyle = false;
            lblSaldoFinal.StylePriority.UseBorders = false;
            lblSaldoFinal.StylePriority.UseFont = false;
            lblSaldoFinal.StylePriority.UseTextAlignment = false;
            lblSaldoFinal.Text = "Saldo final";
            lblSaldoFinal.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // TopMargin
            // 
            TopMargin.Dpi = 254F;
            TopMargin.HeightF = 0F;
            TopMargin.Name = "TopMargin";
            TopMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            TopMargin.TextAlignment = TextAlignment.TopLeft;
            // 
            // BottomMargin
            // 
            BottomMargin.Dpi = 254F;
            BottomMargin.HeightF = 0F;
            BottomMargin.Name = "BottomMargin";
            BottomMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            BottomMargin.TextAlignment = TextAlignment.TopLeft;
            // 
            // entrada
            // 
            entrada.DataMember = "MovimentosConta";
            entrada.Expression = "Iif([CreditoDebitoItemSelecionado] == 1, [Valor], 0)";
            entrada.Name = "entrada";
            // 
            // saida
            // 
            saida.DataMember = "MovimentosConta";
            saida.Expression = "Iif([CreditoDebitoItemSelecionado] == 1, 0, [Valor])";
            saida.Name = "saida";
            // 
            // bindingSource1
            // 
            bindingSource1.DataSource = typeof(MelriRa.Application.Main.Dto.Financeiros.MovimentosConta.LivroCaixaResumoMensalDto);
            // 
            // movimentosConta
            // 
            movimentosConta.Condition = "[DataSource.RowCount] == 0";
            movimentosConta.DataMember = "MovimentosConta";
            movimentosConta.Formatting.Visible = DevExpress.Utils.DefaultBoolean.False;
            movimentosConta.Name = "movimentosConta";
            // 
            // lblSaldoAtualTotal
            // 
            lblSaldoAtualTotal.BorderDashStyle = BorderDashStyle.Solid;
            lblSaldoAtualTotal.Borders = BorderSide.Top;
            lblSaldoAtualTotal.Dpi = 254F;
            lblSaldoAtualTotal.Font = new Font("Segoe UI", 11F);
            lblSaldoAtualTotal.LocationFloat = new DevExpress.Utils.PointFloat(1453.615F, 25.00001F);
            lblSaldoAtualTotal.Name = "lblSaldoAtualTotal";
            lblSaldoAtualTotal.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            lblSaldoAtualTotal.SizeF = new System.Drawing.SizeF(266.3856F, 58.42001F);
            lblSaldoAtualTotal.StylePriority.UseBorderDashStyle = false;
            lblSaldoAtualTotal.StylePriority.UseBorders = false;
            lblSaldoAtualTotal.StylePriority.UseFont = false;
            lblSaldoAtualTotal.Text = "Saldo atual";
            // 
            // xrLabel21
            // 
            xrLabel21.BorderDashStyle = BorderDashStyle.Solid;
            xrLabel21.Borders = BorderSide.Top;
            xrLabel21.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "SaldoAtual", "{0:c2}")});
            xrLabel21.Dpi = 254F;
            xrLabel21.Font = new Font("Segoe UI", 11F);
            xrLabel21.LocationFloat = new DevExpress.Utils.PointFloat(1720F, 25.00001F);
            xrLabel21.Name = "xrLabel21";
            xrLabel21.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel21.SizeF = new SizeF(380F, 58.42001F);
            xrLabel21.StylePriority.UseBorderDashStyle = false;
            xrLabel21.StylePriority.UseBorders = false;
            xrLabel21.StylePriority.UseFont = false;
            xrLabel21.StylePriority.UseTextAlignment = false;
            summary1.FormatString = "{0:c2}";
            xrLabel21.Summary = summary1;
            xrLabel21.TextAlignment = TextAlignment.TopRight;
            // 
            // pessoaNome
            // 
            pessoaNome.DataMember = "MovimentosConta";
            pessoaNome.Expression = "Iif([Pessoa.Nome] != '', Concat('Pessoa: ', [Pessoa.Nome]), '')";
            pessoaNome.Name = "pessoaNome";
            // 
            // GroupHeader1
            // 
            GroupHeader1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            xrLabel27,
            xrLabel25,
            xrLabel24,
            lblConta,
            lblSaldoInicial,
            lblSaldoFinal});
            GroupHeader1.Dpi = 254F;
            GroupHeader1.GroupFields.AddRange(new DevExpress.XtraReports.UI.GroupField[] {
            new DevExpress.XtraReports.UI.GroupField("Conta", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending)});
            GroupHeader1.HeightF = 194.4687F;
            GroupHeader1.Name = "GroupHeader1";
            // 
            // xrLabel27
            // 
            xrLabel27.BorderDashStyle = BorderDashStyle.Dot;
            xrLabel27.Borders = BorderSide.Bottom;
            xrLabel27.Dpi = 254F;
            xrLabel27.Font = new Font("Segoe UI Semibold", 10F);
            xrLabel27.LocationFloat = new DevExpress.Utils.PointFloat(1059.354F, 136.0487F);
            xrLabel27.Name = "xrLabel27";
            xrLabel27.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel27.SizeF = new System.Drawing.SizeF(280.6461F, 58.42F);
            xrLabel27.StylePriority.UseBorderDashStyle = false;
            xrLabel27.StylePriority.UseBorders = false;
            xrLabel27.StylePriority.UseFont = false;
            xrLabel27.StylePriority.UseTextAlignment = false;
            xrLabel27.Text = "Data final";
            xrLabel27.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLabel25
            // 
            xrLabel25.BorderDashStyle = BorderDashStyle.Dot;
            xrLabel25.Borders = BorderSide.Bottom;
            xrLabel25.Dpi = 254F;
            xrLabel25.Font = new Font("Segoe UI Semibold", 10F);
            xrLabel25.LocationFloat = new DevExpress.Utils.PointFloat(778.7083F, 136.0487F);
            xrLabel25.Name = "xrLabel25";
            xrLabel25.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel25.SizeF = new System.Drawing.SizeF(280.6461F, 58.42F);
            xrLabel25.StylePriority.UseBorderDashStyle = false;
            xrLabel25.StylePriority.UseBorders = false;
            xrLabel25.StylePriority.UseFont = false;
            xrLabel25.StylePriority.UseTextAlignment = false;
            xrLabel25.Text = "Data inicial";
            xrLabel25.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLabel24
            // 
            xrLabel24.BorderDashStyle = BorderDashStyle.Dot;
            xrLabel24.Borders = BorderSide.Bottom;
            xrLabel24.Dpi = 254F;
            xrLabel24.Font = new Font("Segoe UI Semibold", 10F);
            xrLabel24.LocationFloat = new DevExpress.Utils.PointFloat(0F, 136.0487F);
            xrLabel24.Name = "xrLabel24";
            xrLabel24.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel24.SizeF = new System.Drawing.SizeF(778.7083F, 58.42F);
            xrLabel24.StylePriority.UseBorderDashStyle = false;
            xrLabel24.StylePriority.UseBorders = false;
            xrLabel24.StylePriority.UseFont = false;
            xrLabel24.StylePriority.UseTextAlignment = false;
            xrLabel24.Text = "Período";
            xrLabel24.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // GroupFooter1
            // 
            GroupFooter1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            xrLabel21,
            lblSaldoAtualTotal});
            GroupFooter1.Dpi = 254F;
            GroupFooter1.HeightF = 121.7083F;
            GroupFooter1.Name = "GroupFooter1";
            // 
            // LivroCaixaResumoMensal
            // 
            Bands.AddRange(new Band[] {
            Detail,
            TopMargin,
            BottomMargin,
            GroupHeader1,
            GroupFooter1});
            CalculatedFields.AddRange(new CalculatedField[] {
            entrada,
            saida,
            pessoaNome});
            DataSource = bindingSource1;
            Dpi = 254F;
            FormattingRuleSheet.AddRange(new FormattingRule[] { movimentosConta });
            Margins = new Margins(0, 0, 0, 0);
            PageHeight = 2970;
            PageWidth = 2100;
            PaperKind = PaperKind.A4;
            ReportUnit = ReportUnit.TenthsOfAMillimeter;
            Version = "15.2";
            ((ISupportInitialize)bindingSource1).EndInit();
            ((ISupportInitialize)this).EndInit();
        }
        #endregion

        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private System.Windows.Forms.BindingSource bindingSource1;
        /// <summary>
        /// For each movement, entrada yields Valor when CreditoDebitoItemSelecionado is 1 and 0
        /// otherwise, and saida yields the opposite.
        /// </summary>
        private CalculatedField entrada;
        private CalculatedField saida;
        private XRLabel lblSaldoAtualTotal;
        private XRLabel xrLabel21;
        private XRLabel lblConta;
        private XRLabel lblSaldoInicial;
        private XRLabel lblSaldoFinal;
        private XRLabel xrLabel16;
        private XRLabel xrLabel15;
        private FormattingRule movimentosConta;
        private CalculatedField pessoaNome;
        private GroupHeaderBand GroupHeader1;
        private XRLabel xrLabel3;
        private XRLabel xrLabel2;
        private XRLabel xrLabel1;
        private XRLabel xrLabel27;
        private XRLabel xrLabel25;
        private XRLabel xrLabel24;
        private GroupFooterBand GroupFooter1;
    }
}
