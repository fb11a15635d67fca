/*
 * Builds a landscape A4 DevExpress report of a client's open stays. The constructor creates four
 * parameter view models and adds them to Parametros: person, start date, end date and room
 * situation. ObterRelatorio checks that a person is set, passes the parameter values to the
 * hospedagem service and binds the returned rows as the report's data. The detail band prints one
 * row per stay under a header band with matching columns. The footer totals consumption, daily
 * charges, guests and room count across the whole report.
 */
namespace Otus.Modulo.Relatorios.Reports.Hospedagem
{
    using global::MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
    using global::MelriRa.Infrastructure.Crosscutting.Dto;
    using global::MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
    using global::MelriRa.Infrastructure.Crosscutting.Helper;
    using global::MelriRa.Infrastructure.Crosscutting.Model.Hospedagens;
    using global::MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
    using global::MelriRa.Infrastructure.Crosscutting.Report.Events;
    using global::Otus.Infraestrutura.Interfaces;
    using global::Otus.Infraestrutura.Models;
    using global::Otus.Infraestrutura.ViewModels.Tipos;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows;
    using DevExpress.DataAccess.ObjectBinding;
    using DevExpress.Utils;
    using DevExpress.XtraPrinting;
    using DevExpress.XtraReports.UI;

    public class QuartosAbertosPorPessoa : XtraReport, IRelatorioParametros
    {
        #region [委 Campos / Construtor 委]

        private readonly DataHoraViewModel _dataInicial;
        private readonly DataHoraViewModel _dataFinal;
        private readonly ComboBoxViewModel _situacoesQuartos;
        /// <summary>
        /// Person selector; its reference is the required key sent to the service and shown in the
        /// subtitle.
        /// </summary>
        private readonly SelecaoValidacaoViewModel<global::MelriRa.Application.Main.Dto.Cadastros.Pessoas.PessoaDto> _pessoa;
        /// <summary>
        /// Backing value for Favorito; it is written only through that property, so the event is
        /// published with every assignment.
        /// </summary>
        private bool _favorito;

        private IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private ObjectDataSource objectDataSource1;
        private CalculatedField TotalValorBaseIcmsEntrada;
        private CalculatedField TotalValorContabilEntrada;
        private CalculatedField TotalValorIcmsEntrada;
        private CalculatedField TotalValorIsentoEntrada;
        private CalculatedField TotalValorOutrosEntrada;
        private CalculatedField TotalValorBaseIcmsSaida;
        private CalculatedField TotalValorContabilSaida;
        private CalculatedField TotalValorIcmsSaida;
        private CalculatedField TotalValorIsentoSaida;
        private CalculatedField TotalValorOutrosSaida;
        private FormattingRule ExibirEntradas;
        private FormattingRule ExibirSaidas;
        private XRLabel xrLabel6;
        private XRLabel xrLabel5;
        private XRLabel xrLabel4;
        private XRLabel xrLabel20;
        private XRLabel xrLabel11;
        private XRLabel xrLabel10;
        private XRLabel xrLabel9;
        private XRLabel xrLabel8;
        private GroupHeaderBand GroupHeader1;
        private XRLabel xrLabel7;
        private XRLabel xrLabel1;
        private ReportFooterBand ReportFooter;
        private XRLabel xrLabel16;
        private XRLabel xrLabel15;
        private XRLabel xrLabel14;
        private XRLabel totalQuartos;
        private XRLabel xrLabel18;
        private XRLabel xrLabel13;
        private XRLabel xrLabel17;
        private XRLabel xrLabel2;
        private XRLabel xrLabel21;
        private XRLabel xrLabel19;
        private XRLabel xrLabel12;
        private XRLabel xrLabel3;

        #endregion

        #region [委 Construtor 委]

        public QuartosAbertosPorPessoa()
        {
            InitializeComponent();

            // The validator accepts only people whose Cliente is not a ClienteDtoNull; otherwise
            // it shows the given message.
            this._pessoa = new SelecaoValidacaoViewModel<global::MelriRa.Application.Main.Dto.Cadastros.Pessoas.PessoaDto>(new global::MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SelecaoDto { Titulo = "Pessoa" }, "PessoaListaView", new global::MelriRa.Infrastructure.Crosscutting.Mvvm.Commands.ValidateParameterPessoa<global::MelriRa.Application.Main.Dto.Cadastros.Pessoas.PessoaDto>(x => !HelperObject.Is<global::MelriRa.Application.Main.Dto.Cadastros.Pessoas.ClienteDtoNull>(x.Cliente), "Selecione uma pessoa do tipo 'Cliente'!", global::MelriRa.Infrastructure.Crosscutting.Enum.TipoPessoaCadastro.Cliente, System.Windows.HorizontalAlignment.Center), true);
            this.Parametros.Add(this._pessoa);

            this._dataInicial = new DataHoraViewModel(new global::MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.TipoDto { Titulo = "Data inicial" });
            this.Parametros.Add(this._dataInicial);

            this._dataFinal = new DataHoraViewModel(new global::MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.TipoDto { Titulo = "Data final" });
            this.Parametros.Add(this._dataFinal);

            // Turns each entry of SituacoesQuartos.Dados into a code/description option for the
            // situation combo box.
            var situacoes = SituacoesQuartos.Dados.Select(situacao => new CodigoDescricaoDto { Codigo = situacao.Codigo, Descricao = situacao.Descricao }).ToList();

            this._situacoesQuartos = new ComboBoxViewModel(new global::MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.ComboBoxDto { Titulo = "Situação", Opcoes = situacoes }, "");
            // Removes the options with codes 7, 6 and 5 so the user cannot select them.
            this._situacoesQuartos.ComboBox.Remover(this._situacoesQuartos.ComboBox.Itens.FirstOrDefault(x => x.Codigo.Equals(7)));
            this._situacoesQuartos.ComboBox.Remover(this._situacoesQuartos.ComboBox.Itens.FirstOrDefault(x => x.Codigo.Equals(6)));
            this._situacoesQuartos.ComboBox.Remover(this._situacoesQuartos.ComboBox.Itens.FirstOrDefault(x => x.Codigo.Equals(5)));
            this._situacoesQuartos.ComboBox.PosicionarNoUltimo();
            this.Parametros.Add(this._situacoesQuartos);
        }

        #endregion

        #region [委 Metodos 委]

        public string TituloRelatorio => "Quartos em aberto por pessoa";

        /// <summary>
        /// Reads the parameter values each time it is accessed, so it reflects the selection at
        /// that moment; both dates use dd/MM/yyyy HH:mm.
        /// </summary>
        public string SubTituloRelatorio => $"Pessoa: {this._pessoa.DescricaoReferencia}. De {this._dataInicial.DataHora:dd/MM/yyyy HH:mm} até {this._dataFinal.DataHora:dd/MM/yyyy HH:mm}.";

        public bool Retrato => false;

        public async Task<XtraReport> ObterRelatorio()
        {
            // A null or empty reference stops the run here, before any service call is made.
            if (string.IsNullOrEmpty(this._pessoa.Referencia))
            {
                throw new Exception("Pessoa não informada.");
            }

            // Sends the code of the selected situation, not its description, along with both dates
            // and the person reference.
            var relatorio = await DadosSistema.GetService().Canal<IHospedagemModuleService, Task<IEnumerable<HospedagemRelatorioDto>>>(x => x.ObterHospedagensEmAbertoPorPessoa(this._dataInicial.DataHora, this._dataFinal.DataHora, this._situacoesQuartos.ComboBox.ItemSelecionado.Codigo, this._pessoa.Referencia));
            // Copies the result into a List and replaces the objectDataSource1 that the designer
            // assigned, so the bands bind to these rows.
            this.DataSource = new List<HospedagemRelatorioDto>(relatorio);
            // Returns this same instance with its data now loaded, rather than a new report.
            return this;
        }

        protected override void Dispose(bool disposing)
        {
            // Only an explicit dispose releases the designer container, which owns
            // objectDataSource1.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion

        #region [委 Propriedades 委]

        /// <summary>
        /// Filled by the constructor in the order person, start date, end date, situation.
        /// </summary>
        public IList<TipoViewModelBase> Parametros { get; protected set; } = new List<TipoViewModelBase>();

        public bool Favorito
        {
            get
            {
                return _favorito;
            }

            set
            {
                this._favorito = value;
                // Publishes on every set, even if the value is unchanged, and passes this report
                // and the new flag.
                DadosSistema.GetEventPublisher().Publish(new FavoritouRelatorioEvent(this, value));
            }
        }

        public string DescricaoDetalhada => "Quartos em aberto por pessoa.";

        #endregion

        #region Designer generated code

        /// <summary>
        /// Each header label shares its x position and width with its detail column so they line
        /// up. For example, Quarto is at 0 with width 85.375, and Situação starts at 85.375. The
        /// footer summaries use Running = Report, so they cover every row. xrLabel21, xrLabel19 and
        /// xrLabel16 use the default summary to total TotalConsumido, TotalDiaria and
        /// TotalHospedes. totalQuartos uses Count over Quarto, so it shows the number of rows. The
        /// page is 1169 by 827 in landscape.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            XRSummary xrSummary1 = new XRSummary();
            XRSummary xrSummary2 = new XRSummary();
            XRSummary xrSummary3 = new XRSummary();
            XRSummary xrSummary4 = new XRSummary();
            this.Detail = new DetailBand();
            this.xrLabel18 = new XRLabel();
            this.xrLabel7 = new XRLabel();
            this.xrLabel9 = new XRLabel();
            this.xrLabel13 = new XRLabel();
            this.xrLabel8 = new XRLabel();
            this.xrLabel11 = new XRLabel();
            this.xrLabel10 = new XRLabel();
            this.TopMargin = new TopMarginBand();
            this.BottomMargin = new BottomMarginBand();
            this.ExibirEntradas = new FormattingRule();
            this.ExibirSaidas = new FormattingRule();
            this.TotalValorBaseIcmsEntrada = new CalculatedField();
            this.TotalValorContabilEntrada = new CalculatedField();
            this.TotalValorIcmsEntrada = new CalculatedField();
            this.TotalValorIsentoEntrada = new CalculatedField();
            this.TotalValorOutrosEntrada = new CalculatedField();
            this.TotalValorBaseIcmsSaida = new CalculatedField();
            this.TotalValorContabilSaida = new CalculatedField();
            this.TotalValorIcmsSaida = new CalculatedField();
            this.TotalValorIsentoSaida = new CalculatedField();
            this.TotalValorOutrosSaida = new CalculatedField();
            this.xrLabel20 = new XRLabel();
            this.xrLabel4 = new XRLabel();
            this.xrLabel5 = new XRLabel();
            this.xrLabel6 = new XRLabel();
            this.GroupHeader1 = new GroupHeaderBand();
            this.xrLabel17 = new XRLabel();
            this.xrLabel1 = new XRLabel();
            this.xrLabel2 = new XRLabel();
            this.ReportFooter = new ReportFooterBand();
            this.xrLabel21 = new XRLabel();
            this.xrLabel19 = new XRLabel();
            this.xrLabel12 = new XRLabel();
            this.xrLabel3 = new XRLabel();
            this.xrLabel16 = new XRLabel();
            this.xrLabel15 = new XRLabel();
            this.xrLabel14 = new XRLabel();
            this.totalQuartos = new XRLabel();
            this.objectDataSource1 = new ObjectDataSource(this.components);
            ((ISupportInitialize)this.objectDataSource1).BeginInit();
            ((ISupportInitialize)this).BeginInit();
            // 
            // Detail
            // 
            this.Detail.Controls.AddRange(new XRControl[] {
                this.xrLabel18,
                this.xrLabel7,
                this.xrLabel9,
                this.xrLabel13,
                this.xrLabel8,
                this.xrLabel11,
                this.xrLabel10});
            this.Detail.Dpi = 100F;
            this.Detail.HeightF = 23F;
            this.Detail.Name = "Detail";
            this.Detail.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            this.Detail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrLabel18
            // 
            this.xrLabel18.Borders = BorderSide.Right | BorderSide.Bottom;
            this.xrLabel18.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "TotalConsumido", "{0:0.00}")});
            this.xrLabel18.Dpi = 100F;
            this.xrLabel18.Font = new Font("Segoe UI Semibold", 10F);
            this.xrLabel18.LocationFloat = new PointFloat(797.1662F, 0F);
            this.xrLabel18.Name = "xrLabel18";
            this.xrLabel18.Padding = new PaddingInfo(5, 2, 0, 0, 100F);
            this.xrLabel18.SizeF = new SizeF(184.4169F, 23F);
            this.xrLabel18.StylePriority.UseBorders = false;
            this.xrLabel18.StylePriority.UseFont = false;
            this.xrLabel18.StylePriority.UsePadding = false;
            this.xrLabel18.StylePriority.UseTextAlignment = false;
            this.xrLabel18.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLabel7
            // 
            this.xrLabel7.Borders = BorderSide.Right | BorderSide.Bottom;
            this.xrLabel7.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "Situacao")});
            this.xrLabel7.Dpi = 100F;
            this.xrLabel7.Font = new Font("Segoe UI Semibold", 10F);
            this.xrLabel7.LocationFloat = new PointFloat(85.375F, 0F);
            this.xrLabel7.Name = "xrLabel7";
            this.xrLabel7.Padding = new PaddingInfo(5, 2, 0, 0, 100F);
            this.xrLabel7.SizeF = new SizeF(106.2914F, 23F);
            this.xrLabel7.StylePriority.UseBorders = false;
            this.xrLabel7.StylePriority.UseFont = false;
            this.xrLabel7.StylePriority.UsePadding = false;
            this.xrLabel7.StylePriority.UseTextAlignment = false;
            this.xrLabel7.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLabel9
            // 
            this.xrLabel9.Borders = BorderSide.Right | BorderSide.Bottom;
            this.xrLabel9.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "NomeHospedes")});
            this.xrLabel9.Dpi = 100F;
            this.xrLabel9.Font = new Font("Segoe UI Semibold", 10F);
            this.xrLabel9.LocationFloat = new PointFloat(191.6664F, 0F);
            this.xrLabel9.Name = "xrLabel9";
            this.xrLabel9.Padding = new PaddingInfo(5, 2, 0, 0, 100F);
            this.xrLabel9.SizeF = new SizeF(328.4583F, 23F);
            this.xrLabel9.StylePriority.UseBorders = false;
            this.xrLabel9.StylePriority.UseFont = false;
            this.xrLabel9.StylePriority.UsePadding = false;
            this.xrLabel9.StylePriority.UseTextAlignment = false;
            this.xrLabel9.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLabel13
            // 
            this.xrLabel13.Borders = BorderSide.Right | BorderSide.Bottom;
            this.xrLabel13.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "TotalDiaria", "{0:n2}")});
            this.xrLabel13.Dpi = 100F;
            this.xrLabel13.Font = new Font("Segoe UI Semibold", 10F);
            this.xrLabel13.LocationFloat = new PointFloat(981.5831F, 0F);
            this.xrLabel13.Name = "xrLabel13";
            this.xrLabel13.Padding = new PaddingInfo(5, 2, 0, 0, 100F);
            this.xrLabel13.SizeF = new SizeF(185.4169F, 23F);
            this.xrLabel13.StylePriority.UseBorders = false;
            this.xrLabel13.StylePriority.UseFont = false;
            this.xrLabel13.StylePriority.UsePadding = false;
            this.xrLabel13.StylePriority.UseTextAlignment = false;
            this.xrLabel13.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLabel8
            // 
            this.xrLabel8.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrLabel8.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "Quarto")});
            this.xrLabel8.Dpi = 100F;
            this.xrLabel8.Font = new Font("Segoe UI Semibold", 10F);
            this.xrLabel8.LocationFloat = new PointFloat(0F, 0F);
            this.xrLabel8.Name = "xrLabel8";
            this.xrLabel8.Padding = new PaddingInfo(5, 2, 0, 0, 100F);
            this.xrLabel8.SizeF = new SizeF(85.375F, 23F);
            this.xrLabel8.StylePriority.UseBorders = false;
            this.xrLabel8.StylePriority.UseFont = false;
            this.xrLabel8.StylePriority.UsePadding = false;
            this.xrLabel8.StylePriority.UseTextAlignment = false;
            this.xrLabel8.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLabel11
            // 
            this.xrLabel11.Borders = BorderSide.Right | BorderSide.Bottom;
            this.xrLabel11.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "DataFinal", "{0:dd/MM/yy HH:mm}")});
            this.xrLabel11.Dpi = 100F;
            this.xrLabel11.Font = new Font("Segoe UI Semibold", 10F);
            this.xrLabel11.LocationFloat = new PointFloat(658.6455F, 0F);
            this.xrLabel11.Name = "xrLabel11";
            this.xrLabel11.Padding = new PaddingInfo(5, 2, 0, 0, 100F);
            this.xrLabel11.SizeF = new SizeF(138.5207F, 23F);
            this.xrLabel11.StylePriority.UseBorders = false;
            this.xrLabel11.StylePriority.UseFont = false;
            this.xrLabel11.StylePriority.UsePadding = false;
            this.xrLabel11.StylePriority.UseTextAlignment = false;
            this.xrLabel11.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLabel10
            // 
            this.xrLabel10.Borders = BorderSide.Right | BorderSide.Bottom;
            this.xrLabel10.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "DataInicial", "{0:dd/MM/yyyy HH:mm}")});
            this.xrLabel10.Dpi = 100F;
            this.xrLabel10.Font = new Font("Segoe UI Semibold", 10F);
            this.xrLabel10.LocationFloat = new PointFloat(520.1246F, 0F);
            this.xrLabel10.Name = "xrLabel10";
            this.xrLabel10.Padding = new PaddingInfo(5, 2, 0, 0, 100F);
            this.xrLabel10.SizeF = new SizeF(138.5208F, 23F);
            this.xrLabel10.StylePriority.UseBorders = false;
            this.xrLabel10.StylePriority.UseFont = false;
            this.xrLabel10.StylePriority.UsePadding = false;
            this.xrLabel10.StylePriority.UseTextAlignment = false;
            this.xrLabel10.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // TopMargin
            // 
            this.TopMargin.Dpi = 100F;
            this.TopMargin.HeightF = 0F;
            this.TopMargin.Name = "TopMargin";
            this.TopMargin.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            this.TopMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // BottomMargin
            // 
            this.BottomMargin.Dpi = 100F;
            this.BottomMargin.HeightF = 6F;
            this.BottomMargin.Name = "BottomMargin";
            this.BottomMargin.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            this.BottomMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // ExibirEntradas
            // 
            this.ExibirEntradas.Name = "ExibirEntradas";
            // 
            // ExibirSaidas
            // 
            this.ExibirSaidas.Condition = "[Saidas].Count() > 0";
            this.ExibirSaidas.Formatting.Visible = DefaultBoolean.True;
            this.ExibirSaidas.Name = "ExibirSaidas";
            // 
            // TotalValorBaseIcmsEntrada
            // 
            this.TotalValorBaseIcmsEntrada.DataMember = "Entradas";
            this.TotalValorBaseIcmsEntrada.Expression = "Sum([ValorBaseIcms])";
            this.TotalValorBaseIcmsEntrada.Name = "TotalValorBaseIcmsEntrada";
            // 
            // TotalValorContabilEntrada
            // 
            this.TotalValorContabilEntrada.DataMember = "Entradas";
            this.TotalValorContabilEntrada.Expression = "Sum([ValorContabil])";
            this.TotalValorContabilEntrada.Name = "TotalValorContabilEntrada";
            // 
            // TotalValorIcmsEntrada
            // 
            this.TotalValorIcmsEntrada.DataMember = "Entradas";
            this.TotalValorIcmsEntrada.Expression = "Sum([ValorIcms])";
            this.TotalValorIcmsEntrada.Name = "TotalValorIcmsEntrada";
            // 
            // TotalValorIsentoEntrada
            // 
            this.TotalValorIsentoEntrada.DataMember = "Entradas";
            this.TotalValorIsentoEntrada.Expression = "Sum([ValorIsento])";
            this.TotalValorIsentoEntrada.Name = "TotalValorIsentoEntrada";
            // 
            // TotalValorOutrosEntrada
            // 
            this.TotalValorOutrosEntrada.DataMember = "Entradas";
            this.TotalValorOutrosEntrada.Expression = "Sum([ValorOutros])";
            this.TotalValorOutrosEntrada.Name = "TotalValorOutrosEntrada";
            // 
            // TotalValorBaseIcmsSaida
            // 
            this.TotalValorBaseIcmsSaida.DataMember = "Saidas";
            this.TotalValorBaseIcmsSaida.Expression = "Sum([ValorBaseIcms])";
            this.TotalValorBaseIcmsSaida.Name = "TotalValorBaseIcmsSaida";
            // 
            // TotalValorContabilSaida
            // 
            this.TotalValorContabilSaida.DataMember = "Saidas";
            this.TotalValorContabilSaida.Expression = "Sum([ValorContabil])";
            this.TotalValorContabilSaida.Name = "TotalValorContabilSaida";
            // 
            // TotalValorIcmsSaida
            // 
            this.TotalValorIcmsSaida.DataMember = "Saidas";
            this.TotalValorIcmsSaida.Expression = "Sum([ValorIcms])";
            this.TotalValorIcmsSaida.Name = "TotalValorIcmsSaida";
            // 
            // TotalValorIsentoSaida
            // 
            this.TotalValorIsentoSaida.DataMember = "Saidas";
            this.TotalValorIsentoSaida.Expression = "Sum([ValorIsento])";
            this.TotalValorIsentoSaida.Name = "TotalValorIsentoSaida";
            // 
            // TotalValorOutrosSaida
            // 
            this.TotalValorOutrosSaida.DataMember = "Saidas";
            this.TotalValorOutrosSaida.Expression = "Sum([ValorOutros])";
            this.TotalValorOutrosSaida.Name = "TotalValorOutrosSaida";
            // 
            // xrLabel20
            // 
            this.xrLabel20.BackColor = Color.Gainsboro;
            this.xrLabel20.Borders = BorderSide.All;
            this.xrLabel20.Dpi = 100F;
            this.xrLabel20.Font = new Font("Segoe UI Semibold", 11F);
            this.xrLabel20.LocationFloat = new PointFloat(0F, 0F);
            this.xrLabel20.Name = "xrLabel20";
            this.xrLabel20.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel20.SizeF = new SizeF(85.375F, 25F);
            this.xrLabel20.StylePriority.UseBackColor = false;
            this.xrLabel20.StylePriority.UseBorders = false;
            this.xrLabel20.StylePriority.UseFont = false;
            this.xrLabel20.StylePriority.UseTextAlignment = false;
            this.xrLabel20.Text = "Quarto";
            this.xrLabel20.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLabel4
            // 
            this.xrLabel4.BackColor = Color.Gainsboro;
            this.xrLabel4.Borders = BorderSide.Top | BorderSide.Right | BorderSide.Bottom;
            this.xrLabel4.Dpi = 100F;
            this.xrLabel4.Font = new Font("Segoe UI Semibold", 11F);
            this.xrLabel4.LocationFloat = new PointFloat(520.1246F, 0F);
            this.xrLabel4.Name = "xrLabel4";
            this.xrLabel4.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel4.SizeF = new SizeF(138.5208F, 25F);
            this.xrLabel4.StylePriority.UseBackColor = false;
            this.xrLabel4.StylePriority.UseBorders = false;
            this.xrLabel4.StylePriority.UseFont = false;
            this.xrLabel4.StylePriority.UseTextAlignment = false;
            this.xrLabel4.Text = "Check-in";
            this.xrLabel4.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLabel5
            // 
            this.xrLabel5.BackColor = Color.Gainsboro;
            this.xrLabel5.Borders = BorderSide.Top | BorderSide.Right | BorderSide.Bottom;
            this.xrLabel5.Dpi = 100F;
            this.xrLabel5.Font = new Font("Segoe UI Semibold", 11F);
            this.xrLabel5.LocationFloat = new PointFloat(191.6664F, 0F);
            this.xrLabel5.Name = "xrLabel5";
            this.xrLabel5.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel5.SizeF = new SizeF(328.4582F, 25F);
            this.xrLabel5.StylePriority.UseBackColor = false;
            this.xrLabel5.StylePriority.UseBorders = false;
            this.xrLabel5.StylePriority.UseFont = false;
            this.xrLabel5.StylePriority.UseTextAlignment = false;
            this.xrLabel5.Text = "Hóspede(s)";
            this.xrLabel5.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLabel6
            // 
            this.xrLabel6.BackColor = Color.Gainsboro;
            this.xrLabel6.Borders = BorderSide.Top | BorderSide.Right | BorderSide.Bottom;
            this.xrLabel6.Dpi = 100F;
            this.xrLabel6.Font = new Font("Segoe UI Semibold", 11F);
            this.xrLabel6.LocationFloat = new PointFloat(658.6455F, 0F);
            this.xrLabel6.Name = "xrLabel6";
            this.xrLabel6.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel6.SizeF = new SizeF(138.5207F, 25F);
            this.xrLabel6.StylePriority.UseBackColor = false;
            this.xrLabel6.StylePriority.UseBorders = false;
            this.xrLabel6.StylePriority.UseFont = false;
            this.xrLabel6.StylePriority.UseTextAlignment = false;
            this.xrLabel6.Text = "Check-out";
            this.xrLabel6.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // GroupHeader1
            // 
            this.GroupHeader1.Controls.AddRange(new XRControl[] {
                this.xrLabel17,
                this.xrLabel1,
                this.xrLabel20,
                this.xrLabel2,
                this.xrLabel5,
                this.xrLabel4,
                this.xrLabel6});
            this.GroupHeader1.Dpi = 100F;
            this.GroupHeader1.HeightF = 25F;
            this.GroupHeader1.Name = "GroupHeader1";
            // 
            // xrLabel17
            // 
            this.xrLabel17.BackColor = Color.Gainsboro;
            this.xrLabel17.Borders = BorderSide.Top | BorderSide.Right | BorderSide.Bottom;
            this.xrLabel17.Dpi = 100F;
            this.xrLabel17.Font = new Font("Segoe UI Semibold", 11F);
            this.xrLabel17.LocationFloat = new PointFloat(797.1662F, 0F);
            this.xrLabel17.Name = "xrLabel17";
            this.xrLabel17.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel17.SizeF = new SizeF(184.417F, 25F);
            this.xrLabel17.StylePriority.UseBackColor = false;
            this.xrLabel17.StylePriority.UseBorders = false;
            this.xrLabel17.StylePriority.UseFont = false;
            this.xrLabel17.StylePriority.UseTextAlignment = false;
            this.xrLabel17.Text = "Total itens";
            this.xrLabel17.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLabel1
            // 
            this.xrLabel1.BackColor = Color.Gainsboro;
            this.xrLabel1.Borders = BorderSide.Top | BorderSide.Right | BorderSide.Bottom;
            this.xrLabel1.Dpi = 100F;
            this.xrLabel1.Font = new Font("Segoe UI Semibold", 11F);
            this.xrLabel1.LocationFloat = new PointFloat(85.375F, 0F);
            this.xrLabel1.Name = "xrLabel1";
            this.xrLabel1.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel1.SizeF = new SizeF(106.2914F, 25F);
            this.xrLabel1.StylePriority.UseBackColor = false;
            this.xrLabel1.StylePriority.UseBorders = false;
            this.xrLabel1.StylePriority.UseFont = false;
            this.xrLabel1.StylePriority.UseTextAlignment = false;
            this.xrLabel1.Text = "Situação";
            this.xrLabel1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLabel2
            // 
            this.xrLabel2.BackColor = Color.Gainsboro;
            this.xrLabel2.Borders = BorderSide.Top | BorderSide.Right | BorderSide.Bottom;
            this.xrLabel2.Dpi = 100F;
            this.xrLabel2.Font = new Font("Segoe UI Semibold", 11F);
            this.xrLabel2.LocationFloat = new PointFloat(981.5832F, 0F);
            this.xrLabel2.Name = "xrLabel2";
            this.xrLabel2.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel2.SizeF = new SizeF(185.4169F, 25F);
            this.xrLabel2.StylePriority.UseBackColor = false;
            this.xrLabel2.StylePriority.UseBorders = false;
            this.xrLabel2.StylePriority.UseFont = false;
            this.xrLabel2.StylePriority.UseTextAlignment = false;
            this.xrLabel2.Text = "Total diária";
            this.xrLabel2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // ReportFooter
            // 
            this.ReportFooter.Controls.AddRange(new XRControl[] {
                this.xrLabel21,
                this.xrLabel19,
                this.xrLabel12,
                this.xrLabel3,
                this.xrLabel16,
                this.xrLabel15,
                this.xrLabel14,
                this.totalQuartos});
            this.ReportFooter.Dpi = 100F;
            this.ReportFooter.HeightF = 118.25F;
            this.ReportFooter.Name = "ReportFooter";
            // 
            // xrLabel21
            // 
            this.xrLabel21.Borders = BorderSide.Top | BorderSide.Right;
            this.xrLabel21.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "TotalConsumido")});
            this.xrLabel21.Dpi = 100F;
            this.xrLabel21.Font = new Font("Segoe UI Semibold", 11F);
            this.xrLabel21.LocationFloat = new PointFloat(1054F, 10.95835F);
            this.xrLabel21.Name = "xrLabel21";
            this.xrLabel21.Padding = new PaddingInfo(2, 10, 0, 0, 100F);
            this.xrLabel21.SizeF = new SizeF(113.0001F, 25F);
            this.xrLabel21.StylePriority.UseBorders = false;
            this.xrLabel21.StylePriority.UseFont = false;
            this.xrLabel21.StylePriority.UsePadding = false;
            this.xrLabel21.StylePriority.UseTextAlignment = false;
            xrSummary1.FormatString = "{0:n2}";
            xrSummary1.Running = SummaryRunning.Report;
            this.xrLabel21.Summary = xrSummary1;
            this.xrLabel21.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // xrLabel19
            // 
            this.xrLabel19.Borders = BorderSide.Top | BorderSide.Right;
            this.xrLabel19.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "TotalDiaria")});
            this.xrLabel19.Dpi = 100F;
            this.xrLabel19.Font = new Font("Segoe UI Semibold", 11F);
            this.xrLabel19.LocationFloat = new PointFloat(1054F, 35.95835F);
            this.xrLabel19.Name = "xrLabel19";
            this.xrLabel19.Padding = new PaddingInfo(2, 10, 0, 0, 100F);
            this.xrLabel19.SizeF = new SizeF(113F, 25F);
            this.xrLabel19.StylePriority.UseBorders = false;
            this.xrLabel19.StylePriority.UseFont = false;
            this.xrLabel19.StylePriority.UsePadding = false;
            this.xrLabel19.StylePriority.UseTextAlignment = false;
            xrSummary2.FormatString = "{0:n2}";
            xrSummary2.Running = SummaryRunning.Report;
            this.xrLabel19.Summary = xrSummary2;
            this.xrLabel19.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // xrLabel12
            // 
            this.xrLabel12.BackColor = Color.Transparent;
            this.xrLabel12.Borders = BorderSide.Left | BorderSide.Top;
            this.xrLabel12.Dpi = 100F;
            this.xrLabel12.Font = new Font("Segoe UI Semibold", 11F);
            this.xrLabel12.LocationFloat = new PointFloat(905.7495F, 35.95835F);
            this.xrLabel12.Name = "xrLabel12";
            this.xrLabel12.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel12.SizeF = new SizeF(148.2505F, 25F);
            this.xrLabel12.StylePriority.UseBackColor = false;
            this.xrLabel12.StylePriority.UseBorders = false;
            this.xrLabel12.StylePriority.UseFont = false;
            this.xrLabel12.StylePriority.UseTextAlignment = false;
            this.xrLabel12.Text = "Total de diárias:";
            this.xrLabel12.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // xrLabel3
            // 
            this.xrLabel3.BackColor = Color.Transparent;
            this.xrLabel3.Borders = BorderSide.Left | BorderSide.Top;
            this.xrLabel3.Dpi = 100F;
            this.xrLabel3.Font = new Font("Segoe UI Semibold", 11F);
            this.xrLabel3.LocationFloat = new PointFloat(905.7494F, 10.95835F);
            this.xrLabel3.Name = "xrLabel3";
            this.xrLabel3.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel3.SizeF = new SizeF(148.2506F, 25F);
            this.xrLabel3.StylePriority.UseBackColor = false;
            this.xrLabel3.StylePriority.UseBorders = false;
            this.xrLabel3.StylePriority.UseFont = false;
            this.xrLabel3.StylePriority.UseTextAlignment = false;
            this.xrLabel3.Text = "Total consumido:";
            this.xrLabel3.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // xrLabel16
            // 
            this.xrLabel16.Borders = BorderSide.Top | BorderSide.Right | BorderSide.Bottom;
            this.xrLabel16.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "TotalHospedes")});
            this.xrLabel16.Dpi = 100F;
            this.xrLabel16.Font = new Font("Segoe UI Semibold", 11F);
            this.xrLabel16.LocationFloat = new PointFloat(1054F, 85.95836F);
            this.xrLabel16.Name = "xrLabel16";
            this.xrLabel16.Padding = new PaddingInfo(2, 10, 0, 0, 100F);
            this.xrLabel16.SizeF = new SizeF(112.9999F, 25F);
            this.xrLabel16.StylePriority.UseBorders = false;
            this.xrLabel16.StylePriority.UseFont = false;
            this.xrLabel16.StylePriority.UsePadding = false;
            this.xrLabel16.StylePriority.UseTextAlignment = false;
            xrSummary3.FormatString = "{0:#,#}";
            xrSummary3.Running = SummaryRunning.Report;
            this.xrLabel16.Summary = xrSummary3;
            this.xrLabel16.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // xrLabel15
            // 
            this.xrLabel15.BackColor = Color.Transparent;
            this.xrLabel15.Borders = BorderSide.Left | BorderSide.Top | BorderSide.Bottom;
            this.xrLabel15.Dpi = 100F;
            this.xrLabel15.Font = new Font("Segoe UI Semibold", 11F);
            this.xrLabel15.LocationFloat = new PointFloat(905.7494F, 85.95835F);
            this.xrLabel15.Name = "xrLabel15";
            this.xrLabel15.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel15.SizeF = new SizeF(148.2506F, 25F);
            this.xrLabel15.StylePriority.UseBackColor = false;
            this.xrLabel15.StylePriority.UseBorders = false;
            this.xrLabel15.StylePriority.UseFont = false;
            this.xrLabel15.StylePriority.UseTextAlignment = false;
            this.xrLabel15.Text = "Total de hóspedes:";
            this.xrLabel15.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // xrLabel14
            // 
            this.xrLabel14.BackColor = Color.Transparent;
            this.xrLabel14.Borders = BorderSide.Left | BorderSide.Top;
            this.xrLabel14.Dpi = 100F;
            this.xrLabel14.Font = new Font("Segoe UI Semibold", 11F);
            this.xrLabel14.LocationFloat = new PointFloat(905.7494F, 60.95835F);
            this.xrLabel14.Name = "xrLabel14";
            this.xrLabel14.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel14.SizeF = new SizeF(148.2507F, 25F);
            this.xrLabel14.StylePriority.UseBackColor = false;
            this.xrLabel14.StylePriority.UseBorders = false;
            this.xrLabel14.StylePriority.UseFont = false;
            this.xrLabel14.StylePriority.UseTextAlignment = false;
            this.xrLabel14.Text = "Total de quartos:";
            this.xrLabel14.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // totalQuartos
            // 
            this.totalQuartos.Borders = BorderSide.Top | BorderSide.Right;
            this.totalQuartos.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "Quarto")});
            this.totalQuartos.Dpi = 100F;
            this.totalQuartos.Font = new Font("Segoe UI Semibold", 11F);
            this.totalQuartos.LocationFloat = new PointFloat(1054F, 60.95835F);
            this.totalQuartos.Name = "totalQuartos";
            this.totalQuartos.Padding = new PaddingInfo(2, 10, 0, 0, 100F);
            this.totalQuartos.SizeF = new SizeF(113F, 25F);
            this.totalQuartos.StylePriority.UseBorders = false;
            this.totalQuartos.StylePriority.UseFont = false;
            this.totalQuartos.StylePriority.UsePadding = false;
            this.totalQuartos.StylePriority.UseTextAlignment = false;
            xrSummary4.FormatString = "{0:#,#}";
            xrSummary4.Func = SummaryFunc.Count;
            xrSummary4.Running = SummaryRunning.Report;
            this.totalQuartos.Summary = xrSummary4;
            this.totalQuartos.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // objectDataSource1
            // 
            this.objectDataSource1.DataSource = typeof(HospedagemRelatorioDto);
            this.objectDataSource1.Name = "objectDataSource1";
            // 
            // QuartosAbertosPorPessoa
            // 
            this.Bands.AddRange(new Band[] {
                this.Detail,
                this.TopMargin,
                this.BottomMargin,
                this.GroupHeader1,
                this.ReportFooter});
            this.CalculatedFields.AddRange(new CalculatedField[] {
                this.TotalValorBaseIcmsEntrada,
                this.TotalValorContabilEntrada,
                this.TotalValorIcmsEntrada,
                this.TotalValorIsentoEntrada,
                this.TotalValorOutrosEntrada,
                this.TotalValorBaseIcmsSaida,
                this.TotalValorContabilSaida,
                this.TotalValorIcmsSaida,
                this.TotalValorIsentoSaida,
                this.TotalValorOutrosSaida});
            this.ComponentStorage.AddRange(new IComponent[] {
                this.objectDataSource1});
            this.DataSource = this.objectDataSource1;
            this.FormattingRuleSheet.AddRange(new FormattingRule[] {
                this.ExibirEntradas,
                this.ExibirSaidas});
            this.Landscape = true;
            this.Margins = new System.Drawing.Printing.Margins(0, 0, 0, 6);
            this.PageHeight = 827;
            this.PageWidth = 1169;
            this.PaperKind = System.Drawing.Printing.PaperKind.A4;
            this.Version = "15.2";
            ((ISupportInitialize)this.objectDataSource1).EndInit();
            ((ISupportInitialize)this).EndInit();
        }

        #endregion
    }
}
