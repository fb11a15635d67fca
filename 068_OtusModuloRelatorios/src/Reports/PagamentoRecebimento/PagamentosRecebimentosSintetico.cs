/*
 * Builds a synthetic A4 report listing payments or receivables, chosen by one constructor flag
 * that also changes several captions. The constructor creates the filter view models and adds them
 * to Parametros. ObterRelatorio reads those filters, fetches rows from the remote service and
 * sorts them in memory by the chosen ordering. It then hands the rows to the report bands laid out
 * in InitializeComponent. Rows are grouped by company CNPJ, and also by account when no account
 * filter is set, with per-group and whole-report totals of the corrected and settled values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.Xpf.Editors.Helpers;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Report.Events;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Utilidades;
using Otus.Infraestrutura.ViewModels.Tipos;

namespace Otus.Modulo.Relatorios.Reports.PagamentoRecebimento
{
    /// <summary>
    /// Acts as its own parameter source and as the finished report, so ObterRelatorio fills this
    /// same instance and returns it.
    /// </summary>
    public class PagamentosRecebimentosSintetico : XtraReport, IRelatorioParametros, IRelatorioGeracaoAutomatica
    {
        /// <summary>
        /// Fixed at construction; selects the receivables service call over the payments call and
        /// picks the receive or pay wording in titles, options and a column heading.
        /// </summary>
        private readonly bool _recebimento;
        private readonly DataViewModel _dataInicial;
        private readonly DataViewModel _dataFinal;
        private readonly ComboBoxViewModel _ordenacoesComboBox;
        private readonly ComboBoxViewModel _tiposFiltroDataComboBox;
        private readonly ComboBoxViewModel _situacoesComboBox;
        /// <summary>
        /// Always created, but only offered to the user at a head-office company; otherwise its DTO
        /// value of false is what ObterRelatorio sends.
        /// </summary>
        private readonly BoleanoViewModel _consolidado;
        /// <summary>
        /// An empty Referencia means no account filter, which also turns on grouping by account in
        /// ObterRelatorio.
        /// </summary>
        private readonly SelecaoViewModel<ContaDto> _conta;

        public string TituloRelatorio => !_recebimento ? "Lista de pagamentos sintético" : "Lista de recebimentos sintético";

        /// <summary>
        /// Built from the current selections, so it should be read after the user has chosen them;
        /// a missing account description shows as "Não informado".
        /// </summary>
        public string SubTituloRelatorio => $"Conta: {HelperObject.IsNullUse(_conta.DescricaoReferencia, "Não informado")}.  " +
                                            $"Tipo de data: {_tiposFiltroDataComboBox.ComboBox.ItemSelecionado.Descricao}.  " +
                                            $"Situação: {_situacoesComboBox.ComboBox.ItemSelecionado.Descricao}.  " +
                                            $"De {_dataInicial.DataHora:dd/MM/yyyy} até {_dataFinal.DataHora:dd/MM/yyyy}.";

        /// <summary>
        /// The order of the Add calls in the constructor is the order in which the parameters are
        /// listed.
        /// </summary>
        public IList<TipoViewModelBase> Parametros { get; protected set; } = new List<TipoViewModelBase>();

        /// <summary>
        /// Always true, matching the page set up in InitializeComponent: 2100 wide by 2970 high, in
        /// tenths of a millimetre.
        /// </summary>
        public bool Retrato => true;

        public PagamentosRecebimentosSintetico(bool recebimento)
        {
            // Runs first so the bands and labels exist before any parameter is created.
            InitializeComponent();

            _recebimento = recebimento;

            _consolidado = new BoleanoViewModel(new BoleanoDto { Titulo = "Consolidado", Valor = false }, "");
            // The consolidated option is added only when both flags hold; elsewhere the list
            // starts with the initial date.
            if (DadosSistema.IsMatrizFilial && DadosSistema.IsMatriz)
            {
                Parametros.Add(_consolidado);
            }

            _dataInicial = new DataViewModel(new TipoDto { Titulo = "Data inicial" });
            Parametros.Add(_dataInicial);

            _dataFinal = new DataViewModel(new TipoDto { Titulo = "Data final" });
            Parametros.Add(_dataFinal);

            // These codes are sent to the service inside the selected item; code 3 is the
            // settlement date, whose caption depends on _recebimento.
            var tipossDatas = new List<CodigoDescricaoDto>
                         {
                             new CodigoDescricaoDto
                             {
                                 Codigo = 1,
                                 Descricao = "Data de inclusão"
                             },
                             new CodigoDescricaoDto
                             {
                                 Codigo = 2,
                                 Descricao = "Data de vencimento"
                             },
                             new CodigoDescricaoDto
                             {
                                 Codigo = 3,
                                 Descricao = _recebimento ? "Data de recebimento" : "Data de pagamento"
                             },
                             new CodigoDescricaoDto
                             {
                                 Codigo = 4,
                                 Descricao = "Data de emissão"
                             }
                         };
            _tiposFiltroDataComboBox = new ComboBoxViewModel(
                                  new ComboBoxDto
                                      {
                                          Titulo = "Filtrar por tipo de data",
                                          Opcoes = tipossDatas
                                      }, "");

            Parametros.Add(_tiposFiltroDataComboBox);

            // Code 6 combines codes 2 and 4, as its caption states; the service receives the whole
            // selected item, not only its code.
            var situacoes = new List<CodigoDescricaoDto>
                            {
                                new CodigoDescricaoDto
                                {
                                    Codigo = 1,
                                    Descricao = "Todas"
                                },
                                new CodigoDescricaoDto
                                {
                                    Codigo = 2,
                                    Descricao = "A vencer"
                                },
                                new CodigoDescricaoDto
                                {
                                    Codigo = 3,
                                    Descricao = _recebimento ? "Recebidas" : "Pagas"
                                },
                                new CodigoDescricaoDto
                                {
                                    Codigo = 4,
                                    Descricao = "Atrasadas"
                                },
                                new CodigoDescricaoDto
                                {
                                    Codigo = 5,
                                    Descricao = "Estornadas"
                                },
                                new CodigoDescricaoDto
                                {
                                    Codigo = 6,
                                    Descricao = "Em aberto (A Vencer + Atrasadas)"
                                }
                            };
            _situacoesComboBox = new ComboBoxViewModel(
                                         new ComboBoxDto
                                         {
                                             Titulo = "Situação",
                                             Opcoes = situacoes
                                         }, "");

            Parametros.Add(_situacoesComboBox);

            // The last argument lets the user clear the chosen account, which returns Referencia
            // to empty.
            _conta = new SelecaoViewModel<ContaDto>(new SelecaoDto { Titulo = "Conta" }, "ContaListaView", habilitarLimparSelecao: true);
            Parametros.Add(_conta);

            // Listed in display order so each ascending option sits beside its descending pair,
            // while the codes (1–4 ascending, 5–8 descending, 9–10 emission) are the values the
            // switch in ObterRelatorio tests.
            var ordenacoes = new List<CodigoDescricaoDto>
                             {
                                 new CodigoDescricaoDto
                                 {
                                     Codigo = 1,
                                     Descricao = "Número parcela (crescente)"
                                 },
                                 new CodigoDescricaoDto
                                 {
                                     Codigo = 5,
                                     Descricao = "Número parcela (decrescente)"
                                 },
                                 new CodigoDescricaoDto
                                 {
                                     Codigo = 2,
                                     Descricao = "Data de inclusão (crescente)"
                                 },
                                 new CodigoDescricaoDto
                                 {
                                     Codigo = 6,
                                     Descricao = "Data de inclusão (decrescente)"
                                 },
                                 new CodigoDescricaoDto
                                 {
                                     Codigo = 3,
                                     Descricao = "Data de vencimento (crescente)"
                                 },
                                 new CodigoDescricaoDto
                                 {
                                     Codigo = 7,
                                     Descricao = "Data de vencimento (decrescente)"
                                 },
                                 new CodigoDescricaoDto
                                 {
                                     Codigo = 4,
                                     Descricao = _recebimento ? "Data de recebimento (crescente)" : "Data de pagamento (crescente)"
                                 },
                                 new CodigoDescricaoDto
                                 {
                                     Codigo = 8,
                                     Descricao = _recebimento ? "Data de recebimento (decrescente)" : "Data de pagamento (decrescente)"
                                 },
                                 new CodigoDescricaoDto
                                 {
                                     Codigo = 9,
                                     Descricao = "Data de emissão (crescente)"
                                 },
                                 new CodigoDescricaoDto
                                 {
                                     Codigo = 10,
                                     Descricao = "Data de emissão (decrescente)"
                                 }
                             };
            _ordenacoesComboBox = new ComboBoxViewModel(
                                 new ComboBoxDto
                                     {
                                         Titulo = "Ordenação",
                                         Opcoes = ordenacoes
                                     }, "");

            Parametros.Add(_ordenacoesComboBox);
        }

        public string DescricaoDetalhada
        {
            get
            {
                var descricao = _recebimento ? "recebimentos" : "pagamentos";
                return $"Lista de {descricao} sintético com identificação da pessoa e filtro por situação, período e conta.";
            }
        }

        private bool _favorito;

        /// <summary>
        /// The setter publishes a FavoritouRelatorioEvent on every assignment, even when the value
        /// does not change.
        /// </summary>
        public bool Favorito
        {
            get
            {
                return _favorito;
            }
            set
            {
                _favorito = value;
                DadosSistema.GetEventPublisher().Publish(new FavoritouRelatorioEvent(this, value));
            }
        }

        /// <summary>
        /// Expects the parameters to be filled in first. Both service branches send the same six
        /// filter values, then sorting, grouping, data binding and the heading caption are applied
        /// to this instance before it is returned.
        /// </summary>
        public async Task<XtraReport> ObterRelatorio()
        {
            // The date-type and situation filters are sent as the selected CodigoDescricaoDto
            // items, and the account as its Referencia.
            var programasDtos = _recebimento ?
                await DadosSistema.GetService().Canal<IPagamentoRecebimentoRelatorioModuleService, Task<IEnumerable<PagamentoRecebimentoRelatorioDto>>>(
                x => x.ObterListaRecebimentos(
                    _dataInicial.DataHora, 
                    _dataFinal.DataHora,
                    _tiposFiltroDataComboBox.ComboBox.ItemSelecionado,
                    _situacoesComboBox.ComboBox.ItemSelecionado,
                    _consolidado.Valor,
                    _conta.Referencia))
                :
                await DadosSistema.GetService().Canal<IPagamentoRecebimentoRelatorioModuleService, Task<IEnumerable<PagamentoRecebimentoRelatorioDto>>>
                    (x => x.ObterListaPagamentos(
                        _dataInicial.DataHora,
                        _dataFinal.DataHora,
                        _tiposFiltroDataComboBox.ComboBox.ItemSelecionado,
                        _situacoesComboBox.ComboBox.ItemSelecionado,
                        _consolidado.Valor,
                        _conta.Referencia));

            // A code outside 1–10 leaves the rows in the order the service returned them.
            switch (_ordenacoesComboBox.ComboBox.ItemSelecionado.Codigo)
            {
                // Sorts by Documento passed through TryConvertToDecimal, then by Ordem; for
                // example, two rows with the same document come out as Ordem 1 and then 2.
                case 1:
                    programasDtos = programasDtos.OrderBy(x => x.Documento.TryConvertToDecimal()).ThenBy(x => x.Ordem);
                    break;
                case 2:
                    programasDtos = programasDtos.OrderBy(x => x.DataInclusao);
                    break;
                case 3:
                    programasDtos = programasDtos.OrderBy(x => x.DataVencimento);
                    break;
                case 4:
                    // The settlement-date ordering uses DataQuitacao.
                    programasDtos = programasDtos.OrderBy(x => x.DataQuitacao);
                    break;
                // Only the document key is reversed; rows with equal documents still run Ordem
                // ascending, for example documents 20, 10, 10 shown as Ordem 1 and 2 under 10.
                case 5:
                    programasDtos = programasDtos.OrderByDescending(x => x.Documento.TryConvertToDecimal()).ThenBy(x => x.Ordem);
                    break;
                case 6:
                    programasDtos = programasDtos.OrderByDescending(x => x.DataInclusao);
                    break;
                case 7:
                    programasDtos = programasDtos.OrderByDescending(x => x.DataVencimento);
                    break;
                case 8:
                    programasDtos = programasDtos.OrderByDescending(x => x.DataQuitacao);
                    break;
                case 9:
                    programasDtos = programasDtos.OrderBy(x => x.DataEmissao);
                    break;
                case 10:
                    programasDtos = programasDtos.OrderByDescending(x => x.DataEmissao);
                    break;
            }

            // With no account chosen, rows are grouped by ContaReferencia inside the EmpresaCnpj
            // group, so the group-footer subtotals become per company and account.
            if (_conta.Referencia.IsNullOrEmpty())
            {
                GroupHeader1.GroupFields.Add(new GroupField("ContaReferencia", XRColumnSortOrder.Ascending));
            }

            // Replaces the design-time binding source with the sorted sequence; LINQ ordering is
            // deferred, so the sort runs when the report enumerates the rows.
            DataSource = programasDtos;

            // Overrides the "Valor Recebido" caption set in InitializeComponent, so payment
            // reports read "Valor pago".
            labelValorPagoRecebido.Text = _recebimento ? "Valor recebido" : "Valor pago";

            return this;
        }

        /// <summary>
        /// Disposes the designer container only when called from Dispose(true), then lets the base
        /// report release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Owns bindingSource1, which is why Dispose releases it.
        /// </summary>
        private IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        /// <summary>
        /// Designed to group on EmpresaCnpj and sort groups by Empresa.Nome; ObterRelatorio may add
        /// ContaReferencia as a second group field.
        /// </summary>
        private GroupHeaderBand GroupHeader1;
        private XRLabel lblValor;
        private XRLabel lblPessoa;
        private XRLabel xrLabel7;
        private XRLabel xrLabel4;
        private XRLabel xrLabel3;
        private XRLabel xrLabel2;
        private XRLabel xrLabel1;
        private GroupFooterBand GroupFooter1;
        private XRLabel xrLabel13;
        private ReportFooterBand ReportFooter;
        private XRLabel xrLabel15;
        /// <summary>
        /// Typed to PagamentoRecebimentoRelatorioDto so field names resolve at design time;
        /// ObterRelatorio replaces it as DataSource.
        /// </summary>
        private BindingSource bindingSource1;
        private XRLabel pessoa;
        private XRLabel xrLabel18;
        private XRLabel xrLabel17;
        private XRLabel xrLabel24;
        private XRLabel xrLabel21;
        /// <summary>
        /// Yields an empty string when DataQuitacao equals the default DateTime (01/01/0001), and
        /// the date otherwise.
        /// </summary>
        private CalculatedField dataQuitado;
        private XRLabel xrLabel31;
        private XRLabel xrLabel26;
        private XRLabel xrLabel8;
        private XRLabel xrLabel6;
        private XRLabel labelValorPagoRecebido;
        private XRLabel xrLabel9;
        private XRLabel xrLabel10;

        /// <summary>
        /// Lays out an A4 page with zero margins at 254 dpi. Columns share x positions between
        /// header and detail: the document at 0, Ordem at 206.375, person at 285.75, situation at
        /// 1206.104, due date at 1401.896, ValorCorrigido at 1615.26 and ValorQuitado at 1846. The
        /// group footer holds running Group sums of both values, and the report footer holds
        /// Report-wide sums.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            XRGroupSortingSummary xrGroupSortingSummary1 = new XRGroupSortingSummary();
            XRSummary xrSummary1 = new XRSummary();
            XRSummary xrSummary2 = new XRSummary();
            XRSummary xrSummary3 = new XRSummary();
            XRSummary xrSummary4 = new XRSummary();
            this.Detail = new DetailBand();
            this.xrLabel24 = new XRLabel();
            this.xrLabel21 = new XRLabel();
            this.pessoa = new XRLabel();
            this.xrLabel18 = new XRLabel();
            this.xrLabel17 = new XRLabel();
            this.TopMargin = new TopMarginBand();
            this.BottomMargin = new BottomMarginBand();
            this.GroupHeader1 = new GroupHeaderBand();
            this.xrLabel31 = new XRLabel();
            this.lblValor = new XRLabel();
            this.lblPessoa = new XRLabel();
            this.xrLabel7 = new XRLabel();
            this.xrLabel4 = new XRLabel();
            this.xrLabel3 = new XRLabel();
            this.xrLabel2 = new XRLabel();
            this.xrLabel1 = new XRLabel();
            this.GroupFooter1 = new GroupFooterBand();
            this.xrLabel13 = new XRLabel();
            this.ReportFooter = new ReportFooterBand();
            this.xrLabel15 = new XRLabel();
            this.dataQuitado = new CalculatedField();
            this.bindingSource1 = new BindingSource(this.components);
            this.xrLabel26 = new XRLabel();
            this.xrLabel8 = new XRLabel();
            this.labelValorPagoRecebido = new XRLabel();
            this.xrLabel6 = new XRLabel();
            this.xrLabel9 = new XRLabel();
            this.xrLabel10 = new XRLabel();
            ((ISupportInitialize)(this.bindingSource1)).BeginInit();
            ((ISupportInitialize)(this)).BeginInit();

            this.Detail.Controls.AddRange(new XRControl[] {
            this.xrLabel24,
            this.xrLabel21,
            this.pessoa,
            this.xrLabel18,
            this.xrLabel17,
            this.xrLabel6,
            this.xrLabel8});
            this.Detail.Dpi = 254F;
            this.Detail.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.Detail.HeightF = 58.42F;
            this.Detail.Name = "Detail";
            this.Detail.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            this.Detail.StylePriority.UseFont = false;
            this.Detail.TextAlignment = TextAlignment.TopLeft;

            this.xrLabel24.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "ValorCorrigido", "{0:n2}")});
            this.xrLabel24.Dpi = 254F;
            this.xrLabel24.LocationFloat = new DevExpress.Utils.PointFloat(1615.26F, 0F);
            this.xrLabel24.Name = "xrLabel24";
            this.xrLabel24.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel24.SizeF = new System.Drawing.SizeF(230.7401F, 58.42F);
            this.xrLabel24.StylePriority.UseTextAlignment = false;
            this.xrLabel24.TextAlignment = TextAlignment.TopRight;

            this.xrLabel21.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "DataVencimento", "{0:dd/MM/yyyy}")});
            this.xrLabel21.Dpi = 254F;
            this.xrLabel21.LocationFloat = new DevExpress.Utils.PointFloat(1401.896F, 0F);
            this.xrLabel21.Name = "xrLabel21";
            this.xrLabel21.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel21.SizeF = new System.Drawing.SizeF(213.3639F, 58.42F);
            this.xrLabel21.StylePriority.UseTextAlignment = false;
            this.xrLabel21.Text = "xrLabel21";
            this.xrLabel21.TextAlignment = TextAlignment.TopCenter;

            this.pessoa.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "PessoaToText")});
            this.pessoa.Dpi = 254F;
            this.pessoa.LocationFloat = new DevExpress.Utils.PointFloat(285.7496F, 0F);
            this.pessoa.Name = "pessoa";
            this.pessoa.Padding = new PaddingInfo(5, 10, 0, 0, 254F);
            this.pessoa.SizeF = new System.Drawing.SizeF(920.3545F, 58.42F);
            this.pessoa.StylePriority.UsePadding = false;
            this.pessoa.WordWrap = false;

            this.xrLabel18.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Ordem")});
            this.xrLabel18.Dpi = 254F;
            this.xrLabel18.LocationFloat = new DevExpress.Utils.PointFloat(206.375F, 0F);
            this.xrLabel18.Name = "xrLabel18";
            this.xrLabel18.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel18.SizeF = new System.Drawing.SizeF(79.375F, 58.42F);
            this.xrLabel18.Text = "xrLabel18";

            this.xrLabel17.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Documento")});
            this.xrLabel17.Dpi = 254F;
            this.xrLabel17.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrLabel17.Name = "xrLabel17";
            this.xrLabel17.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel17.SizeF = new System.Drawing.SizeF(206.375F, 58.42F);
            this.xrLabel17.Text = "xrLabel17";

            this.TopMargin.Dpi = 254F;
            this.TopMargin.HeightF = 0F;
            this.TopMargin.Name = "TopMargin";
            this.TopMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            this.TopMargin.TextAlignment = TextAlignment.TopLeft;

            this.BottomMargin.Dpi = 254F;
            this.BottomMargin.HeightF = 0F;
            this.BottomMargin.Name = "BottomMargin";
            this.BottomMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            this.BottomMargin.TextAlignment = TextAlignment.TopLeft;

            this.GroupHeader1.Controls.AddRange(new XRControl[] {
            this.xrLabel31,
            this.lblValor,
            this.lblPessoa,
            this.xrLabel7,
            this.xrLabel4,
            this.xrLabel3,
            this.xrLabel2,
            this.xrLabel1,
            this.labelValorPagoRecebido,
            this.xrLabel26});
            this.GroupHeader1.Dpi = 254F;
            this.GroupHeader1.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            this.GroupHeader1.GroupFields.AddRange(new GroupField[] {
            new GroupField("EmpresaCnpj", XRColumnSortOrder.Ascending)});
            this.GroupHeader1.HeightF = 254F;
            this.GroupHeader1.Name = "GroupHeader1";
            xrGroupSortingSummary1.FieldName = "Empresa.Nome";
            this.GroupHeader1.SortingSummary = xrGroupSortingSummary1;
            this.GroupHeader1.StylePriority.UseFont = false;

            this.xrLabel31.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "ContaDescricao")});
            this.xrLabel31.Dpi = 254F;
            this.xrLabel31.LocationFloat = new DevExpress.Utils.PointFloat(0F, 133.1733F);
            this.xrLabel31.Name = "xrLabel31";
            this.xrLabel31.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel31.SizeF = new System.Drawing.SizeF(2100F, 58.41997F);
            this.xrLabel31.StylePriority.UseTextAlignment = false;
            this.xrLabel31.TextAlignment = TextAlignment.MiddleLeft;

            this.lblValor.BorderDashStyle = BorderDashStyle.Dash;
            this.lblValor.Borders = BorderSide.Bottom;
            this.lblValor.Dpi = 254F;
            this.lblValor.Font = new System.Drawing.Font("Segoe UI Semibold", 10F);
            this.lblValor.LocationFloat = new DevExpress.Utils.PointFloat(1615.26F, 195.58F);
            this.lblValor.Name = "lblValor";
            this.lblValor.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.lblValor.SizeF = new System.Drawing.SizeF(230.7401F, 58.42F);
            this.lblValor.StylePriority.UseBorderDashStyle = false;
            this.lblValor.StylePriority.UseBorders = false;
            this.lblValor.StylePriority.UseFont = false;
            this.lblValor.StylePriority.UseTextAlignment = false;
            this.lblValor.Text = "Valor";
            this.lblValor.TextAlignment = TextAlignment.MiddleRight;

            this.lblPessoa.BorderDashStyle = BorderDashStyle.Dash;
            this.lblPessoa.Borders = BorderSide.Bottom;
            this.lblPessoa.Dpi = 254F;
            this.lblPessoa.Font = new System.Drawing.Font("Segoe UI Semibold", 10F);
            this.lblPessoa.LocationFloat = new DevExpress.Utils.PointFloat(285.75F, 195.58F);
            this.lblPessoa.Name = "lblPessoa";
            this.lblPessoa.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.lblPessoa.SizeF = new System.Drawing.SizeF(920.3541F, 58.42F);
            this.lblPessoa.StylePriority.UseBorderDashStyle = false;
            this.lblPessoa.StylePriority.UseBorders = false;
            this.lblPessoa.StylePriority.UseFont = false;
            this.lblPessoa.StylePriority.UseTextAlignment = false;
            this.lblPessoa.Text = "Pessoa";
            this.lblPessoa.TextAlignment = TextAlignment.MiddleLeft;

            this.xrLabel7.BorderDashStyle = BorderDashStyle.Dash;
            this.xrLabel7.Borders = BorderSide.Bottom;
            this.xrLabel7.Dpi = 254F;
            this.xrLabel7.Font = new System.Drawing.Font("Segoe UI Semibold", 10F);
            this.xrLabel7.LocationFloat = new DevExpress.Utils.PointFloat(1401.896F, 195.58F);
            this.xrLabel7.Name = "xrLabel7";
            this.xrLabel7.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel7.SizeF = new System.Drawing.SizeF(213.3639F, 58F);
            this.xrLabel7.StylePriority.UseBorderDashStyle = false;
            this.xrLabel7.StylePriority.UseBorders = false;
            this.xrLabel7.StylePriority.UseFont = false;
            this.xrLabel7.StylePriority.UseTextAlignment = false;
            this.xrLabel7.Text = "Vencimento";
            this.xrLabel7.TextAlignment = TextAlignment.MiddleCenter;

            this.xrLabel4.BorderDashStyle = BorderDashStyle.Dash;
            this.xrLabel4.Borders = BorderSide.Bottom;
            this.xrLabel4.Dpi = 254F;
            this.xrLabel4.Font = new System.Drawing.Font("Segoe UI Semibold", 10F);
            this.xrLabel4.LocationFloat = new DevExpress.Utils.PointFloat(206.375F, 195.58F);
            this.xrLabel4.Name = "xrLabel4";
            this.xrLabel4.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel4.SizeF = new System.Drawing.SizeF(79.375F, 58.42F);
            this.xrLabel4.StylePriority.UseBorderDashStyle = false;
            this.xrLabel4.StylePriority.UseBorders = false;
            this.xrLabel4.StylePriority.UseFont = false;
            this.xrLabel4.StylePriority.UseTextAlignment = false;
            this.xrLabel4.Text = "Ord";
            this.xrLabel4.TextAlignment = TextAlignment.MiddleLeft;

            this.xrLabel3.BorderDashStyle = BorderDashStyle.Dash;
            this.xrLabel3.Borders = BorderSide.Bottom;
            this.xrLabel3.Dpi = 254F;
            this.xrLabel3.Font = new System.Drawing.Font("Segoe UI Semibold", 10F);
            this.xrLabel3.LocationFloat = new DevExpress.Utils.PointFloat(0F, 195.58F);
            this.xrLabel3.Name = "xrLabel3";
            this.xrLabel3.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel3.SizeF = new System.Drawing.SizeF(206.375F, 58.42F);
            this.xrLabel3.StylePriority.UseBorderDashStyle = false;
            this.xrLabel3.StylePriority.UseBorders = false;
            this.xrLabel3.StylePriority.UseFont = false;
            this.xrLabel3.StylePriority.UseTextAlignment = false;
            this.xrLabel3.Text = "Documento";
            this.xrLabel3.TextAlignment = TextAlignment.MiddleLeft;

            this.xrLabel2.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "EmpresaCnpj")});
            this.xrLabel2.Dpi = 254F;
            this.xrLabel2.LocationFloat = new DevExpress.Utils.PointFloat(0F, 74.7533F);
            this.xrLabel2.Name = "xrLabel2";
            this.xrLabel2.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel2.SizeF = new System.Drawing.SizeF(669.3959F, 58.41999F);
            this.xrLabel2.StylePriority.UseTextAlignment = false;
            this.xrLabel2.TextAlignment = TextAlignment.MiddleLeft;

            this.xrLabel1.Borders = BorderSide.Top;
            this.xrLabel1.Dpi = 254F;
            this.xrLabel1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 16.33334F);
            this.xrLabel1.Name = "xrLabel1";
            this.xrLabel1.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel1.SizeF = new System.Drawing.SizeF(2100F, 58.42001F);
            this.xrLabel1.StylePriority.UseBorders = false;
            this.xrLabel1.StylePriority.UseTextAlignment = false;
            this.xrLabel1.TextAlignment = TextAlignment.MiddleLeft;

            this.GroupFooter1.Controls.AddRange(new XRControl[] {
            this.xrLabel9,
            this.xrLabel13});
            this.GroupFooter1.Dpi = 254F;
            this.GroupFooter1.Font = new System.Drawing.Font("Segoe UI Semibold", 10F);
            this.GroupFooter1.HeightF = 71.23758F;
            this.GroupFooter1.Name = "GroupFooter1";
            this.GroupFooter1.StylePriority.UseFont = false;
            this.GroupFooter1.StylePriority.UseTextAlignment = false;
            this.GroupFooter1.TextAlignment = TextAlignment.TopJustify;

            this.xrLabel13.Borders = BorderSide.Top;
            this.xrLabel13.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "ValorCorrigido")});
            this.xrLabel13.Dpi = 254F;
            this.xrLabel13.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrLabel13.Name = "xrLabel13";
            this.xrLabel13.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel13.SizeF = new System.Drawing.SizeF(1846F, 58.42F);
            this.xrLabel13.StylePriority.UseBorders = false;
            this.xrLabel13.StylePriority.UseTextAlignment = false;
            xrSummary1.FormatString = "{0:n2}";
            xrSummary1.Running = SummaryRunning.Group;
            this.xrLabel13.Summary = xrSummary1;
            this.xrLabel13.TextAlignment = TextAlignment.TopRight;

            this.ReportFooter.Controls.AddRange(new XRControl[] {
            this.xrLabel10,
            this.xrLabel15});
            this.ReportFooter.Dpi = 254F;
            this.ReportFooter.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            this.ReportFooter.HeightF = 97.89584F;
            this.ReportFooter.Name = "ReportFooter";
            this.ReportFooter.StylePriority.UseFont = false;

            this.xrLabel15.Borders = BorderSide.Top;
            this.xrLabel15.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "ValorCorrigido")});
            this.xrLabel15.Dpi = 254F;
            this.xrLabel15.LocationFloat = new DevExpress.Utils.PointFloat(0F, 25.40002F);
            this.xrLabel15.Name = "xrLabel15";
            this.xrLabel15.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel15.SizeF = new System.Drawing.SizeF(1846F, 58.42F);
            this.xrLabel15.StylePriority.UseBorders = false;
            this.xrLabel15.StylePriority.UseTextAlignment = false;
            xrSummary2.FormatString = "{0:n2}";
            xrSummary2.Running = SummaryRunning.Report;
            this.xrLabel15.Summary = xrSummary2;
            this.xrLabel15.TextAlignment = TextAlignment.TopRight;

            this.dataQuitado.Expression = "Iif([DataQuitacao]  ==  '01/01/0001 00:00:00', '', [DataQuitacao])";
            this.dataQuitado.Name = "dataQuitado";

            this.bindingSource1.DataSource = typeof(PagamentoRecebimentoRelatorioDto);

            this.xrLabel26.BorderDashStyle = BorderDashStyle.Dash;
            this.xrLabel26.Borders = BorderSide.Bottom;
            this.xrLabel26.Dpi = 254F;
            this.xrLabel26.Font = new System.Drawing.Font("Segoe UI Semibold", 10F);
            this.xrLabel26.LocationFloat = new DevExpress.Utils.PointFloat(1206.104F, 195.58F);
            this.xrLabel26.Name = "xrLabel26";
            this.xrLabel26.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel26.SizeF = new System.Drawing.SizeF(195.7917F, 58.42F);
            this.xrLabel26.StylePriority.UseBorderDashStyle = false;
            this.xrLabel26.StylePriority.UseBorders = false;
            this.xrLabel26.StylePriority.UseFont = false;
            this.xrLabel26.StylePriority.UseTextAlignment = false;
            this.xrLabel26.Text = "Situação";
            this.xrLabel26.TextAlignment = TextAlignment.MiddleLeft;

            this.xrLabel8.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Situacao")});
            this.xrLabel8.Dpi = 254F;
            this.xrLabel8.LocationFloat = new DevExpress.Utils.PointFloat(1206.104F, 0F);
            this.xrLabel8.Name = "xrLabel8";
            this.xrLabel8.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel8.SizeF = new System.Drawing.SizeF(195.7917F, 58.42F);

            this.labelValorPagoRecebido.BorderDashStyle = BorderDashStyle.Dash;
            this.labelValorPagoRecebido.Borders = BorderSide.Bottom;
            this.labelValorPagoRecebido.Dpi = 254F;
            this.labelValorPagoRecebido.Font = new System.Drawing.Font("Segoe UI Semibold", 10F);
            this.labelValorPagoRecebido.LocationFloat = new DevExpress.Utils.PointFloat(1846F, 195.16F);
            this.labelValorPagoRecebido.Name = "labelValorPagoRecebido";
            this.labelValorPagoRecebido.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.labelValorPagoRecebido.SizeF = new System.Drawing.SizeF(254F, 58.42F);
            this.labelValorPagoRecebido.StylePriority.UseBorderDashStyle = false;
            this.labelValorPagoRecebido.StylePriority.UseBorders = false;
            this.labelValorPagoRecebido.StylePriority.UseFont = false;
            this.labelValorPagoRecebido.StylePriority.UseTextAlignment = false;
            this.labelValorPagoRecebido.Text = "Valor Recebido";
            this.labelValorPagoRecebido.TextAlignment = TextAlignment.MiddleRight;

            this.xrLabel6.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "ValorQuitado", "{0:n2}")});
            this.xrLabel6.Dpi = 254F;
            this.xrLabel6.LocationFloat = new DevExpress.Utils.PointFloat(1846F, 0F);
            this.xrLabel6.Name = "xrLabel6";
            this.xrLabel6.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel6.SizeF = new System.Drawing.SizeF(254F, 58.42F);
            this.xrLabel6.StylePriority.UseTextAlignment = false;
            this.xrLabel6.TextAlignment = TextAlignment.TopRight;

            this.xrLabel9.Borders = BorderSide.Top;
            this.xrLabel9.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "ValorQuitado")});
            this.xrLabel9.Dpi = 254F;
            this.xrLabel9.LocationFloat = new DevExpress.Utils.PointFloat(1846F, 0F);
            this.xrLabel9.Name = "xrLabel9";
            this.xrLabel9.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel9.SizeF = new System.Drawing.SizeF(254F, 58.42F);
            this.xrLabel9.StylePriority.UseBorders = false;
            this.xrLabel9.StylePriority.UseTextAlignment = false;
            xrSummary3.FormatString = "{0:n2}";
            xrSummary3.Running = SummaryRunning.Group;
            this.xrLabel9.Summary = xrSummary3;
            this.xrLabel9.TextAlignment = TextAlignment.TopRight;

            this.xrLabel10.Borders = BorderSide.Top;
            this.xrLabel10.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "ValorQuitado")});
            this.xrLabel10.Dpi = 254F;
            this.xrLabel10.LocationFloat = new DevExpress.Utils.PointFloat(1846F, 25.40002F);
            this.xrLabel10.Name = "xrLabel10";
            this.xrLabel10.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel10.SizeF = new System.Drawing.SizeF(254F, 58.42F);
            this.xrLabel10.StylePriority.UseBorders = false;
            this.xrLabel10.StylePriority.UseTextAlignment = false;
            xrSummary4.FormatString = "{0:n2}";
            xrSummary4.Running = SummaryRunning.Report;
            this.xrLabel10.Summary = xrSummary4;
            this.xrLabel10.TextAlignment = TextAlignment.TopRight;

            this.Bands.AddRange(new Band[] {
            this.Detail,
            this.TopMargin,
            this.BottomMargin,
            this.GroupHeader1,
            this.GroupFooter1,
            this.ReportFooter});
            this.CalculatedFields.AddRange(new CalculatedField[] {
            this.dataQuitado});
            this.DataSource = this.bindingSource1;
            this.Dpi = 254F;
            this.Margins = new System.Drawing.Printing.Margins(0, 0, 0, 0);
            this.PageHeight = 2970;
            this.PageWidth = 2100;
            this.PaperKind = System.Drawing.Printing.PaperKind.A4;
            this.ReportUnit = ReportUnit.TenthsOfAMillimeter;
            this.Version = "15.2";
            ((ISupportInitialize)(this.bindingSource1)).EndInit();
            ((ISupportInitialize)(this)).EndInit();
        }
    }
}
