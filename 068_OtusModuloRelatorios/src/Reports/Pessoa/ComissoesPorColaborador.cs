/*
 * Builds a DevExpress report that lists commissions per seller or technician. The constructor
 * creates the filter view models and adds them to Parametros. ObterRelatorio reads those filters
 * and calls the remote IPessoaRelatorioModuleService through DadosSistema.GetService().Canal. It
 * binds the returned RelatorioComissaoDto list as the DataSource, computes the grand totals and
 * shows or hides bands. InitializeComponent lays out a header per collaborator, a nested band over
 * each collaborator's Comissoes and a report footer with the totals. The constructor must run
 * before ObterRelatorio, because every filter is read from these fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Threading.Tasks;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Report.Events;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels.Tipos;

namespace Otus.Modulo.Relatorios.Reports.Pessoa
{
    public class ComissoesPorColaborador : XtraReport, IRelatorioParametros, IRelatorioGeracaoAutomatica
    {
        /// <summary>
        /// Optional person filter whose validator accepts only people flagged as technician or
        /// seller. An empty reference means all collaborators, and it also switches the report
        /// footer on in ObterRelatorio.
        /// </summary>
        private readonly SelecaoValidacaoViewModel<PessoaDto> _pessoa;
        private readonly DataHoraViewModel _dataInicial;
        private readonly DataHoraViewModel _dataFinal;
        /// <summary>
        /// Combo of situation codes 0 to 3 plus 99, labelled "Todas". The selected code is passed
        /// unchanged to the service.
        /// </summary>
        private readonly ComboBoxViewModel _situacoesComissao;
        private readonly BoleanoViewModel _filtrarPorDataRecebimento;
        private readonly BoleanoViewModel _ocultarTotalBaseValor;
        private readonly BoleanoViewModel _ocultarDetalhes;
        /// <summary>
        /// Always created, even though it is only offered as a parameter for a matriz in a
        /// matriz-filial setup. ObterRelatorio reads its Valor unconditionally, so elsewhere the
        /// false default is sent.
        /// </summary>
        private readonly BoleanoViewModel _consolidado;
        private bool _favorito;

        private IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private XRLabel xrLabel1;
        private XRLabel xrLabel8;
        private XRLabel xrLabel7;
        private XRLabel xrLabel6;
        private XRLabel xrLabel5;
        private XRLabel xrLabel4;
        private XRLabel xrLabel3;
        private XRLabel xrLabel2;
        /// <summary>
        /// Typed to RelatorioComissaoDto so the bindings have a schema at design time.
        /// ObterRelatorio replaces the report's DataSource with the service result.
        /// </summary>
        private System.Windows.Forms.BindingSource bindingSource1;
        private XRLabel xrLabel18;
        private XRLabel xrLabel17;
        private XRLabel xrLabel16;
        private XRLabel xrLabel15;
        private XRLabel xrLabel14;
        /// <summary>
        /// Per commission row, joins TipoComissao.Descricao, DocumentoReferencia and Pessoa.Nome
        /// into the form "Descricao: Referencia-Nome".
        /// </summary>
        private CalculatedField documentoOrigem;
        /// <summary>
        /// Sums Comissoes.Valor with SummaryRunning.Report, so the figure in each collaborator's
        /// footer keeps accumulating across the report instead of restarting per group.
        /// </summary>
        private XRLabel xrLabel21;
        private XRLabel xrLabel19;
        private XRLabel xrLabel22;
        /// <summary>
        /// This field and the next two take the seller's value when
        /// Colaborador.Fisica.Vendedor.IsVendedor is true, and otherwise the technician's.
        /// </summary>
        private CalculatedField regiaoAtuacao;
        private CalculatedField percentualComissao;
        private CalculatedField tipoComissao;
        private DetailReportBand DetailReport;
        private DetailBand Detail1;
        private GroupHeaderBand GroupHeader2;
        private GroupFooterBand GroupFooter2;
        private XRLabel xrLabel26;
        private XRLabel xrLabel25;
        private XRTableCell totalValor;
        private XRTableCell totalBaseCalculo;
        private XRTableRow xrTableRow5;
        private XRTable xrTable5;
        private ReportFooterBand ReportFooter;
        private XRTableCell totalLucro;
        private XRLabel tituloTotal;
        private XRLabel dataRecebimentoTitulo;
        /// <summary>
        /// Shows an empty string when DataRecebimento equals the default DateTime (01/01/0001
        /// 00:00:00), and the date itself otherwise.
        /// </summary>
        private CalculatedField dataRecebimentoField;
        private XRTable xrTable1;
        private XRTableRow xrTableRow1;
        private XRTableCell xrTableCell1;
        private XRTableCell dataRecebimento;
        private XRTableCell xrTableCell3;
        private XRTableCell xrTableCell4;
        private XRTableCell xrTableCell5;
        private XRTableCell xrTableCell6;
        private XRTableCell xrTableCell7;
        private XRTableCell xrTableCell8;

        public ComissoesPorColaborador()
        {
            InitializeComponent();
            // Added to Parametros first, and only for a matriz in a matriz-filial setup. The
            // remaining filters follow in the order of the Add calls below.
            _consolidado =
                new BoleanoViewModel(new BoleanoDto { Titulo = "Consolidado", Valor = false }, "");
            if (DadosSistema.IsMatrizFilial && DadosSistema.IsMatriz)
            {
                Parametros.Add(_consolidado);
            }
            _pessoa =
                new SelecaoValidacaoViewModel<PessoaDto>(
                    new SelecaoDto
                    {
                        Titulo = "Pessoa"
                    }, "PessoaListaView",
                    new ValidateParameterPessoa<PessoaDto>
                        (x => x.Fisica.Tecnico.IsTecnico || x.Fisica.Vendedor.IsVendedor,
                            "Selecione uma pessoa do tipo 'Vendedor' ou 'Técnico'!", TipoPessoaCadastro.Vendedor, System.Windows.HorizontalAlignment.Center), true);
            Parametros.Add(_pessoa);

            var listaSituacoes =
                new List<CodigoDescricaoDto>
                {
                    new CodigoDescricaoDto {Codigo = 0, Descricao = "Aguardando"},
                    new CodigoDescricaoDto {Codigo = 1, Descricao = "Pendente"},
                    new CodigoDescricaoDto {Codigo = 2, Descricao = "Gerado parcela à pagar"},
                    new CodigoDescricaoDto {Codigo = 3, Descricao = "Cancelado"},
                    new CodigoDescricaoDto {Codigo = 99, Descricao = "Todas"}
                };
            _situacoesComissao = new ComboBoxViewModel(new ComboBoxDto
            {
                Titulo = "Situação",
                Opcoes = listaSituacoes
            },
                "");
            Parametros.Add(_situacoesComissao);

            // The default range spans today: midnight here, and the ToFinalDia result of now for
            // the final date.
            _dataInicial = new DataHoraViewModel(new TipoDto { Titulo = "Data/Hora inicial" }) { DataHora = DateTime.Now.Date };
            Parametros.Add(_dataInicial);
            _dataFinal = new DataHoraViewModel(new TipoDto { Titulo = "Data/Hora final" })
            {
                DataHora = DateTime.Now.ToFinalDia()
            };
            Parametros.Add(_dataFinal);

            _filtrarPorDataRecebimento = new BoleanoViewModel(new BoleanoDto { Titulo = "Filtrar por data de recebimento da parcela" }, "");
            Parametros.Add(_filtrarPorDataRecebimento);

            _ocultarTotalBaseValor = new BoleanoViewModel(new BoleanoDto { Titulo = "Ocultar total (Base cálculo - valor comissões)" }, "");
            Parametros.Add(_ocultarTotalBaseValor);

            _ocultarDetalhes = new BoleanoViewModel(new BoleanoDto { Titulo = "Ocultar detalhamento" }, "");
            Parametros.Add(_ocultarDetalhes);
        }

        public IList<TipoViewModelBase> Parametros { get; protected set; } = new List<TipoViewModelBase>();
        public string TituloRelatorio => "Comissões por colaborador";
        public string SubTituloRelatorio => string.Format("De {0:dd/MM/yyyy HH:mm} até {1:dd/MM/yyyy HH:mm}", _dataInicial.DataHora, _dataFinal.DataHora);
        public bool Retrato => true;

        public string DescricaoDetalhada
            => "Relação de comissões por vendedor ou técnico com filtro por data e situação. Não selecione uma pessoa para exibir comissões de todos os vendedores/técnicos.";

        /// <summary>
        /// The setter publishes FavoritouRelatorioEvent on every assignment, even when the value
        /// does not change.
        /// </summary>
        public bool Favorito
        {
            get { return _favorito; }
            set
            {
                _favorito = value;
                DadosSistema.GetEventPublisher().Publish(new FavoritouRelatorioEvent(this, value));
            }
        }

        public async Task<XtraReport> ObterRelatorio()
        {
            // These filter values are copied into locals before the await. The service lambda
            // still reads the situation combo and _consolidado directly from the fields.
            var pessoaReferencia = _pessoa.Referencia;
            var dataInicial = _dataInicial.DataHora;
            var dataFinal = _dataFinal.DataHora;
            var filtrarPorDataRecebimento = _filtrarPorDataRecebimento.Valor;
            var infoComissoesPessoa =
                await DadosSistema.GetService()
                    .Canal<MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo.IPessoaRelatorioModuleService,
                            Task<IEnumerable<MelriRa.Application.Main.Dto.Financeiros.Comissoes.RelatorioComissaoDto>>>
                        (service => service.ObterComissaoPorPeriodoColaboradorESituacao(pessoaReferencia,
                            _situacoesComissao.ComboBox.ItemSelecionado.Codigo,
                            dataInicial, dataFinal, filtrarPorDataRecebimento,_consolidado.Valor));
            // Replaces the design-time binding source, so the nested band's "Comissoes" member
            // binds to each returned collaborator.
            DataSource = infoComissoesPessoa;
            
            // Grand totals appear only when no person is selected, that is, when several
            // collaborators can be listed.
            ReportFooter.Visible = HelperString.IsNullOrEmpty(pessoaReferencia);
            // The totals flatten every collaborator's Comissoes. For example, base values 1000 and
            // 500 with values 50 and 25 give 1,500.00 and 75.00, and a difference of 1,425.00 (n2
            // in the current culture). An empty result gives 0.00 throughout.
            var totalBaseCalculo =
                infoComissoesPessoa.SelectMany(x => x.Comissoes)
                    .Sum(y => y.BaseCalculo);
            this.totalBaseCalculo.Text = $"{totalBaseCalculo:n2}";
            var totalValor =
                infoComissoesPessoa.SelectMany(x => x.Comissoes)
                    .Sum(y => y.Valor);
            this.totalValor.Text = $"{totalValor:n2}";
            totalLucro.Text = $"{totalBaseCalculo - totalValor:n2}";
            totalLucro.Visible = !_ocultarTotalBaseValor.Valor;
            tituloTotal.Visible = !_ocultarTotalBaseValor.Valor;
            // Hiding details collapses the detail band and its table row to zero height and hides
            // the column header labels. The collaborator name, region, percentage and type still
            // print. The restore sizes 64 and 63 match the designer values, and 2100 is the page
            // width.
            Detail1.Height = _ocultarDetalhes.Valor ? 0 : 64;
            xrTableRow1.Size = _ocultarDetalhes.Valor ? new Size(2100, 0) : new Size(2100, 63);
            Detail1.Visible = !_ocultarDetalhes.Valor;
            xrLabel14.Visible = !_ocultarDetalhes.Valor;
            dataRecebimentoTitulo.Visible = !_ocultarDetalhes.Valor;
            xrLabel15.Visible = !_ocultarDetalhes.Valor;
            xrLabel22.Visible = !_ocultarDetalhes.Valor;
            xrLabel16.Visible = !_ocultarDetalhes.Valor;
            xrLabel17.Visible = !_ocultarDetalhes.Valor;
            xrLabel18.Visible = !_ocultarDetalhes.Valor;
            // Returns this same instance, so its DataSource and visibility settings persist until
            // the next call.
            return this;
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
        /// Uses tenths of a millimetre at Dpi 254 on an A4 page (2100 by 2970) with zero margins.
        /// The outer Detail band is empty. DetailReport iterates Comissoes with a header per
        /// collaborator, the row table and a footer holding the running sums, and ReportFooter
        /// holds the grand totals that ObterRelatorio fills in.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            var xrSummary1 = new XRSummary();
            var xrSummary2 = new XRSummary();
            Detail = new DetailBand();
            TopMargin = new TopMarginBand();
            BottomMargin = new BottomMarginBand();
            xrLabel4 = new XRLabel();
            xrLabel3 = new XRLabel();
            xrLabel2 = new XRLabel();
            xrLabel1 = new XRLabel();
            xrLabel5 = new XRLabel();
            xrLabel6 = new XRLabel();
            xrLabel7 = new XRLabel();
            xrLabel8 = new XRLabel();
            xrLabel22 = new XRLabel();
            xrLabel18 = new XRLabel();
            xrLabel17 = new XRLabel();
            xrLabel16 = new XRLabel();
            xrLabel15 = new XRLabel();
            xrLabel14 = new XRLabel();
            documentoOrigem = new CalculatedField();
            xrLabel21 = new XRLabel();
            xrLabel19 = new XRLabel();
            regiaoAtuacao = new CalculatedField();
            percentualComissao = new CalculatedField();
            tipoComissao = new CalculatedField();
            DetailReport = new DetailReportBand();
            Detail1 = new DetailBand();
            xrTable1 = new XRTable();
            xrTableRow1 = new XRTableRow();
            xrTableCell1 = new XRTableCell();
            dataRecebimento = new XRTableCell();
            xrTableCell3 = new XRTableCell();
            xrTableCell4 = new XRTableCell();
            xrTableCell5 = new XRTableCell();
            xrTableCell6 = new XRTableCell();
            xrTableCell7 = new XRTableCell();
            xrTableCell8 = new XRTableCell();
            GroupHeader2 = new GroupHeaderBand();
            dataRecebimentoTitulo = new XRLabel();
            GroupFooter2 = new GroupFooterBand();
            bindingSource1 = new System.Windows.Forms.BindingSource(components);
            xrLabel25 = new XRLabel();
            xrLabel26 = new XRLabel();
            xrTable5 = new XRTable();
            xrTableRow5 = new XRTableRow();
            totalBaseCalculo = new XRTableCell();
            totalValor = new XRTableCell();
            totalLucro = new XRTableCell();
            ReportFooter = new ReportFooterBand();
            tituloTotal = new XRLabel();
            dataRecebimentoField = new CalculatedField();
            ((ISupportInitialize)xrTable1).BeginInit();
            ((ISupportInitialize)bindingSource1).BeginInit();
            ((ISupportInitialize)xrTable5).BeginInit();
            ((ISupportInitialize)this).BeginInit();
            // 
            // Detail
            // 
            Detail.Dpi = 254F;
            Detail.Font = new Font("Segoe UI", 10F);
            Detail.HeightF = 0F;
            Detail.Name = "Detail";
            Detail.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            Detail.StylePriority.UseFont = false;
            Detail.TextAlignment = TextAlignment.TopLeft;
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
            // xrLabel4
            // 
            xrLabel4.Borders = BorderSide.Top | BorderSide.Right | BorderSide.Bottom;
            xrLabel4.Dpi = 254F;
            xrLabel4.Font = new Font("Segoe UI Semibold", 12F);
            xrLabel4.LocationFloat = new PointFloat(1803.666F, 28.15994F);
            xrLabel4.Name = "xrLabel4";
            xrLabel4.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel4.SizeF = new SizeF(296.3339F, 58.41999F);
            xrLabel4.StylePriority.UseBorders = false;
            xrLabel4.StylePriority.UseFont = false;
            xrLabel4.StylePriority.UseTextAlignment = false;
            xrLabel4.Text = "Tipo comissão";
            xrLabel4.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel3
            // 
            xrLabel3.Borders = BorderSide.Top | BorderSide.Bottom;
            xrLabel3.Dpi = 254F;
            xrLabel3.Font = new Font("Segoe UI Semibold", 12F);
            xrLabel3.LocationFloat = new PointFloat(1531.146F, 28.15994F);
            xrLabel3.Name = "xrLabel3";
            xrLabel3.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel3.SizeF = new SizeF(272.5201F, 58.42001F);
            xrLabel3.StylePriority.UseBorders = false;
            xrLabel3.StylePriority.UseFont = false;
            xrLabel3.StylePriority.UseTextAlignment = false;
            xrLabel3.Text = "% Comissão";
            xrLabel3.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel2
            // 
            xrLabel2.Borders = BorderSide.Top | BorderSide.Bottom;
            xrLabel2.Dpi = 254F;
            xrLabel2.Font = new Font("Segoe UI Semibold", 12F);
            xrLabel2.LocationFloat = new PointFloat(1224.229F, 28.15997F);
            xrLabel2.Name = "xrLabel2";
            xrLabel2.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel2.SizeF = new SizeF(306.9167F, 58.42F);
            xrLabel2.StylePriority.UseBorders = false;
            xrLabel2.StylePriority.UseFont = false;
            xrLabel2.Text = "Região atuação";
            // 
            // xrLabel1
            // 
            xrLabel1.Borders = BorderSide.Left | BorderSide.Top | BorderSide.Bottom;
            xrLabel1.Dpi = 254F;
            xrLabel1.Font = new Font("Segoe UI Semibold", 12F);
            xrLabel1.LocationFloat = new PointFloat(0F, 28.15994F);
            xrLabel1.Name = "xrLabel1";
            xrLabel1.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel1.SizeF = new SizeF(1224.229F, 58.41999F);
            xrLabel1.StylePriority.UseBorders = false;
            xrLabel1.StylePriority.UseFont = false;
            xrLabel1.Text = "Colaborador";
            // 
            // xrLabel5
            // 
            xrLabel5.Borders = BorderSide.Left | BorderSide.Bottom;
            xrLabel5.DataBindings.AddRange(new[] { new XRBinding("Text", null, "Colaborador.Nome") });
            xrLabel5.Dpi = 254F;
            xrLabel5.Font = new Font("Segoe UI", 10F);
            xrLabel5.LocationFloat = new PointFloat(0F, 86.57997F);
            xrLabel5.Name = "xrLabel5";
            xrLabel5.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel5.SizeF = new SizeF(1224.229F, 129.295F);
            xrLabel5.StylePriority.UseBorders = false;
            xrLabel5.StylePriority.UseFont = false;
            // 
            // xrLabel6
            // 
            xrLabel6.Borders = BorderSide.Bottom;
            xrLabel6.DataBindings.AddRange(new[] { new XRBinding("Text", null, "regiaoAtuacao") });
            xrLabel6.Dpi = 254F;
            xrLabel6.Font = new Font("Segoe UI", 10F);
            xrLabel6.LocationFloat = new PointFloat(1224.229F, 86.57997F);
            xrLabel6.Name = "xrLabel6";
            xrLabel6.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel6.SizeF = new SizeF(306.9167F, 129.295F);
            xrLabel6.StylePriority.UseBorders = false;
            xrLabel6.StylePriority.UseFont = false;
            // 
            // xrLabel7
            // 
            xrLabel7.Borders = BorderSide.Bottom;
            xrLabel7.DataBindings.AddRange(new[] { new XRBinding("Text", null, "percentualComissao", "{0:n2}") });
            xrLabel7.Dpi = 254F;
            xrLabel7.Font = new Font("Segoe UI", 10F);
            xrLabel7.LocationFloat = new PointFloat(1531.146F, 86.57997F);
            xrLabel7.Name = "xrLabel7";
            xrLabel7.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel7.SizeF = new SizeF(272.5201F, 129.295F);
            xrLabel7.StylePriority.UseBorders = false;
            xrLabel7.StylePriority.UseFont = false;
            xrLabel7.StylePriority.UseTextAlignment = false;
            xrLabel7.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel8
            // 
            xrLabel8.Borders = BorderSide.Right | BorderSide.Bottom;
            xrLabel8.DataBindings.AddRange(new[] { new XRBinding("Text", null, "tipoComissao") });
            xrLabel8.Dpi = 254F;
            xrLabel8.Font = new Font("Segoe UI", 10F);
            xrLabel8.LocationFloat = new PointFloat(1803.666F, 86.57997F);
            xrLabel8.Name = "xrLabel8";
            xrLabel8.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel8.SizeF = new SizeF(296.3334F, 129.295F);
            xrLabel8.StylePriority.UseBorders = false;
            xrLabel8.StylePriority.UseFont = false;
            xrLabel8.StylePriority.UseTextAlignment = false;
            xrLabel8.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel22
            // 
            xrLabel22.BackColor = Color.Gainsboro;
            xrLabel22.Borders = BorderSide.Right | BorderSide.Bottom;
            xrLabel22.Dpi = 254F;
            xrLabel22.Font = new Font("Segoe UI", 10F, FontStyle.Bold);
            xrLabel22.LocationFloat = new PointFloat(1224.229F, 215.875F);
            xrLabel22.Name = "xrLabel22";
            xrLabel22.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel22.SizeF = new SizeF(216.958F, 55.00002F);
            xrLabel22.StylePriority.UseBackColor = false;
            xrLabel22.StylePriority.UseBorders = false;
            xrLabel22.StylePriority.UseFont = false;
            xrLabel22.StylePriority.UseTextAlignment = false;
            xrLabel22.Text = "Situação";
            xrLabel22.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel18
            // 
            xrLabel18.BackColor = Color.Gainsboro;
            xrLabel18.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            xrLabel18.Dpi = 254F;
            xrLabel18.Font = new Font("Segoe UI", 10F, FontStyle.Bold);
            xrLabel18.LocationFloat = new PointFloat(1844.354F, 215.875F);
            xrLabel18.Name = "xrLabel18";
            xrLabel18.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel18.SizeF = new SizeF(255.6465F, 54.99997F);
            xrLabel18.StylePriority.UseBackColor = false;
            xrLabel18.StylePriority.UseBorders = false;
            xrLabel18.StylePriority.UseFont = false;
            xrLabel18.StylePriority.UseTextAlignment = false;
            xrLabel18.Text = "Valor";
            xrLabel18.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel17
            // 
            xrLabel17.BackColor = Color.Gainsboro;
            xrLabel17.Borders = BorderSide.Bottom;
            xrLabel17.Dpi = 254F;
            xrLabel17.Font = new Font("Segoe UI", 10F, FontStyle.Bold);
            xrLabel17.LocationFloat = new PointFloat(1629.04F, 215.875F);
            xrLabel17.Name = "xrLabel17";
            xrLabel17.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel17.SizeF = new SizeF(215.314F, 55.00002F);
            xrLabel17.StylePriority.UseBackColor = false;
            xrLabel17.StylePriority.UseBorders = false;
            xrLabel17.StylePriority.UseFont = false;
            xrLabel17.StylePriority.UseTextAlignment = false;
            xrLabel17.Text = "Base cálculo";
            xrLabel17.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel16
            // 
            xrLabel16.BackColor = Color.Gainsboro;
            xrLabel16.Borders = BorderSide.Right | BorderSide.Bottom;
            xrLabel16.Dpi = 254F;
            xrLabel16.Font = new Font("Segoe UI", 10F, FontStyle.Bold);
            xrLabel16.LocationFloat = new PointFloat(1441.187F, 215.875F);
            xrLabel16.Name = "xrLabel16";
            xrLabel16.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel16.SizeF = new SizeF(187.853F, 55.00002F);
            xrLabel16.StylePriority.UseBackColor = false;
            xrLabel16.StylePriority.UseBorders = false;
            xrLabel16.StylePriority.UseFont = false;
            xrLabel16.StylePriority.UseTextAlignment = false;
            xrLabel16.Text = "Percentual";
            xrLabel16.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel15
            // 
            xrLabel15.BackColor = Color.Gainsboro;
            xrLabel15.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            xrLabel15.Dpi = 254F;
            xrLabel15.Font = new Font("Segoe UI", 10F, FontStyle.Bold);
            xrLabel15.LocationFloat = new PointFloat(670.2328F, 215.875F);
            xrLabel15.Name = "xrLabel15";
            xrLabel15.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel15.SizeF = new SizeF(553.9962F, 55.00006F);
            xrLabel15.StylePriority.UseBackColor = false;
            xrLabel15.StylePriority.UseBorders = false;
            xrLabel15.StylePriority.UseFont = false;
            xrLabel15.Text = "Origem";
            // 
            // xrLabel14
            // 
            xrLabel14.BackColor = Color.Gainsboro;
            xrLabel14.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            xrLabel14.Dpi = 254F;
            xrLabel14.Font = new Font("Segoe UI", 10F, FontStyle.Bold);
            xrLabel14.LocationFloat = new PointFloat(0F, 215.8752F);
            xrLabel14.Name = "xrLabel14";
            xrLabel14.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel14.SizeF = new SizeF(336.0213F, 54.99998F);
            xrLabel14.StylePriority.UseBackColor = false;
            xrLabel14.StylePriority.UseBorders = false;
            xrLabel14.StylePriority.UseFont = false;
            xrLabel14.StylePriority.UseTextAlignment = false;
            xrLabel14.Text = "Data inclusão";
            xrLabel14.TextAlignment = TextAlignment.TopCenter;
            // 
            // documentoOrigem
            // 
            documentoOrigem.DataMember = "Comissoes";
            documentoOrigem.Expression = "Concat([TipoComissao.Descricao], ': ', [DocumentoReferencia], '-', [Pessoa.Nome])";
            documentoOrigem.Name = "documentoOrigem";
            // 
            // xrLabel21
            // 
            xrLabel21.Borders = BorderSide.None;
            xrLabel21.BorderWidth = 1F;
            xrLabel21.DataBindings.AddRange(new[] { new XRBinding("Text", null, "Comissoes.Valor") });
            xrLabel21.Dpi = 254F;
            xrLabel21.Font = new Font("Segoe UI", 12F, FontStyle.Bold);
            xrLabel21.LocationFloat = new PointFloat(1843.354F, 0F);
            xrLabel21.Name = "xrLabel21";
            xrLabel21.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel21.SizeF = new SizeF(256.6461F, 62.52422F);
            xrLabel21.StylePriority.UseBorders = false;
            xrLabel21.StylePriority.UseBorderWidth = false;
            xrLabel21.StylePriority.UseFont = false;
            xrLabel21.StylePriority.UseTextAlignment = false;
            xrSummary1.FormatString = "{0:n2}";
            xrSummary1.Running = SummaryRunning.Report;
            xrLabel21.Summary = xrSummary1;
            xrLabel21.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel19
            // 
            xrLabel19.Borders = BorderSide.None;
            xrLabel19.BorderWidth = 1F;
            xrLabel19.DataBindings.AddRange(new[] { new XRBinding("Text", null, "Comissoes.BaseCalculo") });
            xrLabel19.Dpi = 254F;
            xrLabel19.Font = new Font("Segoe UI", 12F, FontStyle.Bold);
            xrLabel19.LocationFloat = new PointFloat(1557.603F, 0F);
            xrLabel19.Name = "xrLabel19";
            xrLabel19.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel19.SizeF = new SizeF(285.7505F, 62.52422F);
            xrLabel19.StylePriority.UseBorders = false;
            xrLabel19.StylePriority.UseBorderWidth = false;
            xrLabel19.StylePriority.UseFont = false;
            xrLabel19.StylePriority.UseTextAlignment = false;
            xrSummary2.FormatString = "{0:n2}";
            xrSummary2.Running = SummaryRunning.Report;
            xrLabel19.Summary = xrSummary2;
            xrLabel19.TextAlignment = TextAlignment.TopRight;
            // 
            // regiaoAtuacao
            // 
            regiaoAtuacao.Expression = "Iif([Colaborador.Fisica.Vendedor.IsVendedor], [Colaborador.Fisica.Vendedor.RegiaoAtuacao], [Colaborador.Fisica.Tecnico.RegiaoAtuacao])";
            regiaoAtuacao.Name = "regiaoAtuacao";
            // 
            // percentualComissao
            // 
            percentualComissao.Expression = "Iif([Colaborador.Fisica.Vendedor.IsVendedor], [Colaborador.Fisica.Vendedor.PercentualComissao], [Colaborador.Fisica.Tecnico.PercentualComissao])";
            percentualComissao.Name = "percentualComissao";
            // 
            // tipoComissao
            // 
            tipoComissao.Expression = "Iif([Colaborador.Fisica.Vendedor.IsVendedor], [Colaborador.Fisica.Vendedor.Comissao.Descricao], [Colaborador.Fisica.Tecnico.Comissao.Descricao])";
            tipoComissao.Name = "tipoComissao";
            // 
            // DetailReport
            // 
            DetailReport.Bands.AddRange(new Band[] { Detail1, GroupHeader2, GroupFooter2 });
            DetailReport.DataMember = "Comissoes";
            DetailReport.DataSource = bindingSource1;
            DetailReport.Dpi = 254F;
            DetailReport.Level = 0;
            DetailReport.Name = "DetailReport";
            // 
            // Detail1
            // 
            Detail1.Controls.AddRange(new XRControl[] { xrTable1 });
            Detail1.Dpi = 254F;
            Detail1.Font = new Font("Segoe UI", 10F);
            Detail1.HeightF = 64F;
            Detail1.Name = "Detail1";
            Detail1.StylePriority.UseFont = false;
            // 
            // xrTable1
            // 
            xrTable1.Dpi = 254F;
            xrTable1.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrTable1.LocationFloat = new PointFloat(0F, 0F);
            xrTable1.Name = "xrTable1";
            xrTable1.Rows.AddRange(new[] { xrTableRow1 });
            xrTable1.SizeF = new SizeF(2100F, 63F);
            xrTable1.StylePriority.UseFont = false;
            // 
            // xrTableRow1
            // 
            xrTableRow1.Cells.AddRange(new[] { xrTableCell1, dataRecebimento, xrTableCell3, xrTableCell4, xrTableCell5, xrTableCell6, xrTableCell7, xrTableCell8 });
            xrTableRow1.Dpi = 254F;
            xrTableRow1.Name = "xrTableRow1";
            xrTableRow1.Weight = 1D;
            // 
            // xrTableCell1
            // 
            xrTableCell1.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            xrTableCell1.DataBindings.AddRange(new[] { new XRBinding("Text", null, "Comissoes.DataInclusao") });
            xrTableCell1.Dpi = 254F;
            xrTableCell1.Font = new Font("Segoe UI", 10F);
            xrTableCell1.Name = "xrTableCell1";
            xrTableCell1.Padding = new PaddingInfo(0, 5, 0, 0, 254F);
            xrTableCell1.StylePriority.UseBorders = false;
            xrTableCell1.StylePriority.UseFont = false;
            xrTableCell1.StylePriority.UsePadding = false;
            xrTableCell1.StylePriority.UseTextAlignment = false;
            xrTableCell1.TextAlignment = TextAlignment.TopCenter;
            xrTableCell1.Weight = 0.3130341031538654D;
            // 
            // dataRecebimento
            // 
            dataRecebimento.Borders = BorderSide.Bottom;
            dataRecebimento.DataBindings.AddRange(new[] { new XRBinding("Text", null, "Comissoes.dataRecebimentoField") });
            dataRecebimento.Dpi = 254F;
            dataRecebimento.Font = new Font("Segoe UI", 10F);
            dataRecebimento.Name = "dataRecebimento";
            dataRecebimento.Padding = new PaddingInfo(0, 5, 0, 0, 254F);
            dataRecebimento.StylePriority.UseBorders = false;
            dataRecebimento.StylePriority.UseFont = false;
            dataRecebimento.StylePriority.UsePadding = false;
            dataRecebimento.StylePriority.UseTextAlignment = false;
            dataRecebimento.TextAlignment = TextAlignment.TopCenter;
            dataRecebimento.Weight = 0.31134817346808874D;
            // 
            // xrTableCell3
            // 
            xrTableCell3.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            xrTableCell3.DataBindings.AddRange(new[] { new XRBinding("Text", null, "Comissoes.documentoOrigem") });
            xrTableCell3.Dpi = 254F;
            xrTableCell3.Font = new Font("Segoe UI", 10F);
            xrTableCell3.Name = "xrTableCell3";
            xrTableCell3.Padding = new PaddingInfo(3, 5, 0, 0, 254F);
            xrTableCell3.StylePriority.UseBorders = false;
            xrTableCell3.StylePriority.UseFont = false;
            xrTableCell3.StylePriority.UsePadding = false;
            xrTableCell3.StylePriority.UseTextAlignment = false;
            xrTableCell3.TextAlignment = TextAlignment.TopLeft;
            xrTableCell3.Weight = 0.516097192042688D;
            // 
            // xrTableCell4
            // 
            xrTableCell4.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            xrTableCell4.DataBindings.AddRange(new[] { new XRBinding("Text", null, "Comissoes.Situacao") });
            xrTableCell4.Dpi = 254F;
            xrTableCell4.Font = new Font("Segoe UI", 10F);
            xrTableCell4.Name = "xrTableCell4";
            xrTableCell4.Padding = new PaddingInfo(0, 5, 0, 0, 254F);
            xrTableCell4.StylePriority.UseBorders = false;
            xrTableCell4.StylePriority.UseFont = false;
            xrTableCell4.StylePriority.UsePadding = false;
            xrTableCell4.StylePriority.UseTextAlignment = false;
            xrTableCell4.TextAlignment = TextAlignment.TopCenter;
            xrTableCell4.Weight = 0.20211607116588826D;
            // 
            // xrTableCell5
            // 
            xrTableCell5.Borders = BorderSide.Left | BorderSide.Bottom;
            xrTableCell5.DataBindings.AddRange(new[] { new XRBinding("Text", null, "Comissoes.Percentual") });
            xrTableCell5.Dpi = 254F;
            xrTableCell5.Font = new Font("Segoe UI", 10F);
            xrTableCell5.Name = "xrTableCell5";
            xrTableCell5.Padding = new PaddingInfo(0, 5, 0, 0, 254F);
            xrTableCell5.StylePriority.UseBorders = false;
            xrTableCell5.StylePriority.UseFont = false;
            xrTableCell5.StylePriority.UsePadding = false;
            xrTableCell5.StylePriority.UseTextAlignment = false;
            xrTableCell5.TextAlignment = TextAlignment.TopRight;
            xrTableCell5.Weight = 0.1380295631596513D;
            // 
            // xrTableCell6
            // 
            xrTableCell6.Borders = BorderSide.Right | BorderSide.Bottom;
            xrTableCell6.Dpi = 254F;
            xrTableCell6.Font = new Font("Segoe UI", 10F);
            xrTableCell6.Name = "xrTableCell6";
            xrTableCell6.Padding = new PaddingInfo(0, 5, 0, 0, 254F);
            xrTableCell6.StylePriority.UseBorders = false;
            xrTableCell6.StylePriority.UseFont = false;
            xrTableCell6.StylePriority.UsePadding = false;
            xrTableCell6.StylePriority.UseTextAlignment = false;
            xrTableCell6.Text = "%";
            xrTableCell6.TextAlignment = TextAlignment.TopLeft;
            xrTableCell6.Weight = 0.036972284174844564D;
            // 
            // xrTableCell7
            // 
            xrTableCell7.Borders = BorderSide.Left | BorderSide.Bottom;
            xrTableCell7.DataBindings.AddRange(new[] { new XRBinding("Text", null, "Comissoes.BaseCalculo", "{0:n2}") });
            xrTableCell7.Dpi = 254F;
            xrTableCell7.Font = new Font("Segoe UI", 10F);
            xrTableCell7.Name = "xrTableCell7";
            xrTableCell7.Padding = new PaddingInfo(0, 5, 0, 0, 254F);
            xrTableCell7.StylePriority.UseBorders = false;
            xrTableCell7.StylePriority.UseFont = false;
            xrTableCell7.StylePriority.UsePadding = false;
            xrTableCell7.StylePriority.UseTextAlignment = false;
            xrTableCell7.TextAlignment = TextAlignment.TopRight;
            xrTableCell7.Weight = 0.19965187135764295D;
            // 
            // xrTableCell8
            // 
            xrTableCell8.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            xrTableCell8.DataBindings.AddRange(new[] { new XRBinding("Text", null, "Comissoes.Valor", "{0:n2}") });
            xrTableCell8.Dpi = 254F;
            xrTableCell8.Font = new Font("Segoe UI", 10F);
            xrTableCell8.Name = "xrTableCell8";
            xrTableCell8.Padding = new PaddingInfo(0, 5, 0, 0, 254F);
            xrTableCell8.StylePriority.UseBorders = false;
            xrTableCell8.StylePriority.UseFont = false;
            xrTableCell8.StylePriority.UsePadding = false;
            xrTableCell8.StylePriority.UseTextAlignment = false;
            xrTableCell8.TextAlignment = TextAlignment.TopRight;
            xrTableCell8.Weight = 0.2390893339379076D;
            // 
            // GroupHeader2
            // 
            GroupHeader2.Controls.AddRange(new XRControl[] { dataRecebimentoTitulo, xrLabel15, xrLabel14, xrLabel22, xrLabel16, xrLabel17, xrLabel18, xrLabel1, xrLabel5, xrLabel2, xrLabel6, xrLabel7, xrLabel8, xrLabel4, xrLabel3 });
            GroupHeader2.Dpi = 254F;
            GroupHeader2.HeightF = 270.8752F;
            GroupHeader2.KeepTogether = true;
            GroupHeader2.Name = "GroupHeader2";
            // 
            // dataRecebimentoTitulo
            // 
            dataRecebimentoTitulo.BackColor = Color.Gainsboro;
            dataRecebimentoTitulo.Borders = BorderSide.Bottom;
            dataRecebimentoTitulo.Dpi = 254F;
            dataRecebimentoTitulo.Font = new Font("Segoe UI", 10F, FontStyle.Bold);
            dataRecebimentoTitulo.LocationFloat = new PointFloat(336.021F, 215.875F);
            dataRecebimentoTitulo.Name = "dataRecebimentoTitulo";
            dataRecebimentoTitulo.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            dataRecebimentoTitulo.SizeF = new SizeF(334.2118F, 54.99997F);
            dataRecebimentoTitulo.StylePriority.UseBackColor = false;
            dataRecebimentoTitulo.StylePriority.UseBorders = false;
            dataRecebimentoTitulo.StylePriority.UseFont = false;
            dataRecebimentoTitulo.StylePriority.UseTextAlignment = false;
            dataRecebimentoTitulo.Text = "Data recebimento";
            dataRecebimentoTitulo.TextAlignment = TextAlignment.TopCenter;
            // 
            // GroupFooter2
            // 
            GroupFooter2.Controls.AddRange(new XRControl[] { xrLabel21, xrLabel19 });
            GroupFooter2.Dpi = 254F;
            GroupFooter2.Font = new Font("Segoe UI", 9.75F);
            GroupFooter2.HeightF = 62.52422F;
            GroupFooter2.Name = "GroupFooter2";
            GroupFooter2.StylePriority.UseFont = false;
            // 
            // bindingSource1
            // 
            bindingSource1.DataSource = typeof(MelriRa.Application.Main.Dto.Financeiros.Comissoes.RelatorioComissaoDto);
            // 
            // xrLabel25
            // 
            xrLabel25.Borders = BorderSide.Left | BorderSide.Top | BorderSide.Bottom;
            xrLabel25.Dpi = 254F;
            xrLabel25.Font = new Font("Segoe UI", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            xrLabel25.LocationFloat = new PointFloat(85.44884F, 77.67872F);
            xrLabel25.Name = "xrLabel25";
            xrLabel25.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel25.SizeF = new SizeF(643.1494F, 58.42F);
            xrLabel25.StylePriority.UseBorders = false;
            xrLabel25.StylePriority.UseFont = false;
            xrLabel25.StylePriority.UseTextAlignment = false;
            xrLabel25.Text = "Total base de cálculo";
            xrLabel25.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabel26
            // 
            xrLabel26.Borders = BorderSide.All;
            xrLabel26.Dpi = 254F;
            xrLabel26.Font = new Font("Segoe UI", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            xrLabel26.LocationFloat = new PointFloat(728.5988F, 77.67872F);
            xrLabel26.Name = "xrLabel26";
            xrLabel26.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel26.SizeF = new SizeF(632.5649F, 58.42001F);
            xrLabel26.StylePriority.UseBorders = false;
            xrLabel26.StylePriority.UseFont = false;
            xrLabel26.StylePriority.UseTextAlignment = false;
            xrLabel26.Text = "Total valor comissões";
            xrLabel26.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrTable5
            // 
            xrTable5.Dpi = 254F;
            xrTable5.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrTable5.LocationFloat = new PointFloat(85.44884F, 136.0988F);
            xrTable5.Name = "xrTable5";
            xrTable5.Rows.AddRange(new[] { xrTableRow5 });
            xrTable5.SizeF = new SizeF(1940.032F, 63.5F);
            xrTable5.StylePriority.UseFont = false;
            // 
            // xrTableRow5
            // 
            xrTableRow5.Cells.AddRange(new[] { totalBaseCalculo, totalValor, totalLucro });
            xrTableRow5.Dpi = 254F;
            xrTableRow5.Name = "xrTableRow5";
            xrTableRow5.Weight = 1D;
            // 
            // totalBaseCalculo
            // 
            totalBaseCalculo.Borders = BorderSide.Left | BorderSide.Bottom;
            totalBaseCalculo.Dpi = 254F;
            totalBaseCalculo.Name = "totalBaseCalculo";
            totalBaseCalculo.Padding = new PaddingInfo(0, 5, 0, 0, 254F);
            totalBaseCalculo.StylePriority.UseBorders = false;
            totalBaseCalculo.StylePriority.UsePadding = false;
            totalBaseCalculo.StylePriority.UseTextAlignment = false;
            totalBaseCalculo.TextAlignment = TextAlignment.MiddleCenter;
            totalBaseCalculo.Weight = 0.5991515176938588D;
            // 
            // totalValor
            // 
            totalValor.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            totalValor.Dpi = 254F;
            totalValor.Name = "totalValor";
            totalValor.Padding = new PaddingInfo(0, 5, 0, 0, 254F);
            totalValor.StylePriority.UseBorders = false;
            totalValor.StylePriority.UsePadding = false;
            totalValor.StylePriority.UseTextAlignment = false;
            totalValor.TextAlignment = TextAlignment.MiddleCenter;
            totalValor.Weight = 0.5892917730109886D;
            // 
            // totalLucro
            // 
            totalLucro.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            totalLucro.Dpi = 254F;
            totalLucro.Name = "totalLucro";
            totalLucro.Padding = new PaddingInfo(0, 5, 0, 0, 254F);
            totalLucro.StylePriority.UseBorders = false;
            totalLucro.StylePriority.UsePadding = false;
            totalLucro.StylePriority.UseTextAlignment = false;
            totalLucro.TextAlignment = TextAlignment.MiddleCenter;
            totalLucro.Weight = 0.6188712379205484D;
            // 
            // ReportFooter
            // 
            ReportFooter.Controls.AddRange(new XRControl[] { tituloTotal, xrLabel25, xrLabel26, xrTable5 });
            ReportFooter.Dpi = 254F;
            ReportFooter.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            ReportFooter.HeightF = 241.9321F;
            ReportFooter.Name = "ReportFooter";
            ReportFooter.StylePriority.UseFont = false;
            // 
            // tituloTotal
            // 
            tituloTotal.Borders = BorderSide.Top | BorderSide.Right | BorderSide.Bottom;
            tituloTotal.Dpi = 254F;
            tituloTotal.Font = new Font("Segoe UI", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            tituloTotal.LocationFloat = new PointFloat(1361.164F, 77.67872F);
            tituloTotal.Name = "tituloTotal";
            tituloTotal.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            tituloTotal.SizeF = new SizeF(664.3173F, 58.42001F);
            tituloTotal.StylePriority.UseBorders = false;
            tituloTotal.StylePriority.UseFont = false;
            tituloTotal.StylePriority.UseTextAlignment = false;
            tituloTotal.Text = "(Total base cálculo - Total valor)";
            tituloTotal.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // dataRecebimentoField
            // 
            dataRecebimentoField.DataMember = "Comissoes";
            dataRecebimentoField.DisplayName = "dataRecebimentoField";
            dataRecebimentoField.Expression = "Iif([DataRecebimento]== '01/01/0001 00:00:00', '', [DataRecebimento])";
            dataRecebimentoField.Name = "dataRecebimentoField";
            // 
            // ComissoesPorColaborador
            // 
            Bands.AddRange(new Band[] { Detail, TopMargin, BottomMargin, DetailReport, ReportFooter });
            CalculatedFields.AddRange(new[] { documentoOrigem, regiaoAtuacao, percentualComissao, tipoComissao, dataRecebimentoField });
            DataSource = bindingSource1;
            Dpi = 254F;
            Margins = new Margins(0, 0, 0, 0);
            PageHeight = 2970;
            PageWidth = 2100;
            PaperKind = PaperKind.A4;
            ReportUnit = ReportUnit.TenthsOfAMillimeter;
            Version = "15.2";
            ((ISupportInitialize)xrTable1).EndInit();
            ((ISupportInitialize)bindingSource1).EndInit();
            ((ISupportInitialize)xrTable5).EndInit();
            ((ISupportInitialize)this).EndInit();
        }
    }
}
