/*
 * Builds a narrow, receipt-width report of fuelings grouped by attendant. The constructor creates
 * six parameter view models and adds them to Parametros. SubTituloRelatorio reads those models to
 * build a multi-line caption. ObterRelatorio snapshots the chosen attendant, nozzle and date
 * range, and fetches rows through the service channel. It then filters and sorts those rows and
 * switches bands on or off before returning this same instance. InitializeComponent lays out the
 * bands in tenths of a millimetre, with per-group and whole-report summaries.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.PostosCombustiveis;
using MelriRa.Application.Main.Dto.Movimentacoes.Relatorios;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Types;
using MelriRa.Infrastructure.Crosscutting.Report.Events;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels.Tipos;

namespace Otus.Modulo.Relatorios.Reports.PostoCombustivel
{
    public class AbastecimentosPorFrentista40Colunas : XtraReport, IRelatorioParametros40Colunas, IRelatorioGeracaoAutomatica
    {
        /// <summary>
        /// Attendant picker whose validator accepts only people flagged as attendants. Its
        /// Referencia feeds the service query and also decides which footer band is shown.
        /// </summary>
        private readonly SelecaoValidacaoViewModel<PessoaDto> _frentista;
        private readonly SelecaoViewModel<BicoDto> _bico;

        private readonly DataHoraViewModel _dataHoraInicial;
        private readonly DataHoraViewModel _dataHoraFinal;

        private readonly BoleanoViewModel _mostrarAbastecimentos;
        private readonly BoleanoViewModel _mostrarAfericoes;

        /// <summary>
        /// Backing field for Favorito; the setter publishes an event on every assignment, even when
        /// the value is unchanged.
        /// </summary>
        private bool _favorito;

        private IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private GroupHeaderBand GroupHeader1;
        private ReportFooterBand ReportFooter;
        private BindingSource bindingSource1;
        private XRLabel xrLabel10;
        private XRLabel xrLabel9;
        private XRLabel xrLabel8;
        private XRLabel xrLabel7;
        private XRLabel xrLabel6;
        private XRLabel lblTotal;
        private XRLabel lblPreco;
        private XRLabel lblLitros;
        private XRLabel lblBico;
        private XRLabel xrLabel11;
        private XRLabel xrLabel12;
        private XRLabel xrLabel13;
        private GroupFooterBand gfFrentista;
        private XRLabel xrLabel14;
        private XRLabel xrLabel15;
        private XRLabel xrLabel16;
        private XRLabel xrLabel17;
        private XRLabel xrLabel3;
        private XRLabel xrLabel1;
        private XRLabel xrLabel2;
        private XRLabel xrLabel19;
        private XRLabel xrLabel18;
        private XRLabel xrLabel5;
        private XRLabel xrLabel4;
        private XRLabel xrLabel30;
        private XRLabel xrLabel29;
        private XRLabel lblPago;
        private XRLabel lblDesconto;
        private XRLabel xrLabel26;
        private XRLabel xrLabel25;
        private XRLabel xrLabel24;
        private XRLabel xrLabel20;
        private XRLabel xrLabel21;
        private XRLabel xrLabel22;
        private XRLabel xrLabel23;
        private GroupHeaderBand GroupHeader2;

        public AbastecimentosPorFrentista40Colunas()
        {
            InitializeComponent();

            // The validator checks x.Fisica.Frentista.IsFrentista. When that is false, the given
            // message is shown.
            _frentista = new SelecaoValidacaoViewModel<PessoaDto>(new SelecaoDto
            {
                Titulo = "Frentista"
            },
                "PessoaListaView",

                new ValidateParameterPessoa<PessoaDto>(
                    x => x.Fisica.Frentista.IsFrentista,
                    "Selecione uma pessoa do tipo 'Frentista'!",
                    TipoPessoaCadastro.FrentistaEntregador,
                    System.Windows.HorizontalAlignment.Center),
                true);
            // SubTituloRelatorio and ObterRelatorio read the private fields directly, not this
            // list.
            Parametros.Add(_frentista);

            _bico = new SelecaoViewModel<BicoDto>(new SelecaoDto
            {
                Titulo = "Bico"
            },
                "BicoListaView", true);
            Parametros.Add(_bico);

            _dataHoraInicial = new DataHoraViewModel(new TipoDto
            {
                Titulo = "Data/Hora inicial"
            });
            Parametros.Add(_dataHoraInicial);

            _dataHoraFinal = new DataHoraViewModel(new TipoDto
            {
                Titulo = "Data/Hora final"
            });
            Parametros.Add(_dataHoraFinal);

            _mostrarAbastecimentos = new BoleanoViewModel(new BoleanoDto
            {
                Titulo = "Mostrar abastecimentos"
            })
            {
                // Valor is set on the view model here, while the aferições flag below passes its
                // Valor through BoleanoDto instead.
                Valor = true
            };
            Parametros.Add(_mostrarAbastecimentos);

            _mostrarAfericoes = new BoleanoViewModel(new BoleanoDto
            {
                Titulo = "Mostrar aferições",
                Valor = true
            });
            Parametros.Add(_mostrarAfericoes);

        }

        public IList<TipoViewModelBase> Parametros { get; protected set; } = new List<TipoViewModelBase>();

        public string TituloRelatorio => "Abastecimentos por frentista - 40 colunas";

        public string SubTituloRelatorio
        {
            get
            {
                // Starts as null, and C# treats null + string as the string. So with no attendant
                // but nozzle "3", the caption begins with a line break followed by "Bico 3".
                string subTituloRelatorio = null;

                if (!string.IsNullOrEmpty(_frentista.DescricaoReferencia))
                {
                    subTituloRelatorio = $"Filtrando por frentista {_frentista.DescricaoReferencia}";
                }

                if (!string.IsNullOrEmpty(_bico.DescricaoReferencia))
                {
                    subTituloRelatorio += $"{Environment.NewLine}Bico {_bico.DescricaoReferencia}";
                }

                subTituloRelatorio += $"{Environment.NewLine}De {_dataHoraInicial.DataHora:dd/MM/yyyy HH:mm} até {_dataHoraFinal.DataHora:dd/MM/yyyy HH:mm}";

                subTituloRelatorio += $"{Environment.NewLine}Data/hora da impressão {DateTime.Now: dd/MM/yyyy HH:mm}";

                return subTituloRelatorio;
            }
        }

        public bool Retrato => true;

        public string DescricaoDetalhada => "Lista de abastecimentos realizados por frentista para impressão em impressora não fiscal 40 colunas";

        public bool Favorito
        {
            get => _favorito;
            // Every assignment goes through DadosSistema's event publisher with this report and
            // the new value.
            set
            {
                _favorito = value;
                DadosSistema.GetEventPublisher().Publish(
                    new FavoritouRelatorioEvent(this, value));
            }
        }

        public async Task<XtraReport> ObterRelatorio()
        {
            // Copied into locals before the lambda so the service call captures fixed values
            // rather than the live view models.
            var frentistaReferencia = _frentista.Referencia;
            var bicoReferencia = _bico.Referencia;
            var dataHoraInicial = _dataHoraInicial.DataHora;
            var dataHoraFinal = _dataHoraFinal.DataHora;

            var abastecimentos = await DadosSistema.GetService().Canal<IPostoCombustivelRelatorioModuleService, Task<IEnumerable<AbastecimentoRelatorioDto>>>(service =>
                service.ObterAbastecimentosPorFrentista(frentistaReferencia, bicoReferencia, dataHoraInicial, dataHoraFinal));

            // Replaces the bindingSource1 placed in InitializeComponent. Both branches sort by
            // nozzle number, then date/time. When aferições are hidden, rows with status Afericao
            // are dropped before sorting.
            DataSource = _mostrarAfericoes.Valor
                ? abastecimentos.OrderBy(x => x.NumeroDoBicoNoSoftware).ThenBy(x => x.DataHora).ToListEmptyWhenNull()
                : abastecimentos.Where(x => x.Status != StatusDoAbastecimento.Afericao).OrderBy(x => x.NumeroDoBicoNoSoftware).ThenBy(x => x.DataHora).ToListEmptyWhenNull();

            // Hiding Detail and GroupHeader1 removes the individual rows and their column
            // captions, leaving attendant names and totals.
            if (!_mostrarAbastecimentos.Valor)
            {
                Detail.Visible = false;
                GroupHeader1.Visible = false;
            }
            else
            {
                Detail.Visible = true;
                GroupHeader1.Visible = true;
            }

            // Exactly one footer shows. With an attendant chosen, the per-attendant totals appear;
            // with none, only the grand totals appear.
            gfFrentista.Visible = !string.IsNullOrEmpty(_frentista.Referencia);
            ReportFooter.Visible = string.IsNullOrEmpty(_frentista.Referencia);

            // Returns the same mutated instance, so each call reconfigures it for the current
            // parameters.
            return this;
        }

        /// <summary>
        /// Disposes the designer container that owns bindingSource1, then the base report.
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
        /// The page is 694 units wide with zero margins, and the widths of each row add up to that.
        /// For example, 80 + 135 + 100 + 140.08 + 100 + 138.92 ≈ 694 for the first Detail row. Each
        /// record uses two 45-unit rows: nozzle, litres, price, total, discount and paid on the
        /// first; date, fuel and status on the second, above a dashed rule. Both group headers
        /// group on Frentista. GroupHeader2, at Level 1, is the outer header carrying the name, and
        /// GroupHeader1 repeats the captions. Summaries in gfFrentista reset per group, those in
        /// ReportFooter run over the whole report, and litres use three decimals.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            XRSummary xrSummary1 = new XRSummary();
            XRSummary xrSummary2 = new XRSummary();
            XRSummary xrSummary3 = new XRSummary();
            XRSummary xrSummary4 = new XRSummary();
            XRSummary xrSummary5 = new XRSummary();
            XRSummary xrSummary6 = new XRSummary();
            XRSummary xrSummary7 = new XRSummary();
            XRSummary xrSummary8 = new XRSummary();
            this.Detail = new DetailBand();
            this.xrLabel30 = new XRLabel();
            this.xrLabel29 = new XRLabel();
            this.xrLabel17 = new XRLabel();
            this.xrLabel12 = new XRLabel();
            this.xrLabel10 = new XRLabel();
            this.xrLabel9 = new XRLabel();
            this.xrLabel8 = new XRLabel();
            this.xrLabel7 = new XRLabel();
            this.xrLabel6 = new XRLabel();
            this.TopMargin = new TopMarginBand();
            this.BottomMargin = new BottomMarginBand();
            this.GroupHeader1 = new GroupHeaderBand();
            this.lblPago = new XRLabel();
            this.lblDesconto = new XRLabel();
            this.lblTotal = new XRLabel();
            this.lblPreco = new XRLabel();
            this.lblLitros = new XRLabel();
            this.lblBico = new XRLabel();
            this.xrLabel13 = new XRLabel();
            this.ReportFooter = new ReportFooterBand();
            this.xrLabel26 = new XRLabel();
            this.xrLabel25 = new XRLabel();
            this.xrLabel24 = new XRLabel();
            this.xrLabel20 = new XRLabel();
            this.xrLabel21 = new XRLabel();
            this.xrLabel22 = new XRLabel();
            this.xrLabel23 = new XRLabel();
            this.xrLabel15 = new XRLabel();
            this.xrLabel11 = new XRLabel();
            this.gfFrentista = new GroupFooterBand();
            this.xrLabel2 = new XRLabel();
            this.xrLabel19 = new XRLabel();
            this.xrLabel18 = new XRLabel();
            this.xrLabel5 = new XRLabel();
            this.xrLabel4 = new XRLabel();
            this.xrLabel3 = new XRLabel();
            this.xrLabel1 = new XRLabel();
            this.xrLabel16 = new XRLabel();
            this.xrLabel14 = new XRLabel();
            this.bindingSource1 = new BindingSource(this.components);
            this.GroupHeader2 = new GroupHeaderBand();
            ((ISupportInitialize)(this.bindingSource1)).BeginInit();
            ((ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            this.Detail.Controls.AddRange(new XRControl[] {
                this.xrLabel30,
                this.xrLabel29,
                this.xrLabel17,
                this.xrLabel12,
                this.xrLabel10,
                this.xrLabel9,
                this.xrLabel8,
                this.xrLabel7,
                this.xrLabel6});
            this.Detail.Dpi = 254F;
            this.Detail.Font = new Font("Segoe UI", 10F);
            this.Detail.HeightF = 90F;
            this.Detail.Name = "Detail";
            this.Detail.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            this.Detail.StylePriority.UseFont = false;
            this.Detail.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrLabel30
            // 
            this.xrLabel30.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "ValorPago", "{0:0.00##}")});
            this.xrLabel30.Dpi = 254F;
            this.xrLabel30.Font = new Font("Segoe UI", 9F);
            this.xrLabel30.LocationFloat = new PointFloat(555.0847F, 0F);
            this.xrLabel30.Name = "xrLabel30";
            this.xrLabel30.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel30.SizeF = new SizeF(138.9151F, 45F);
            this.xrLabel30.StylePriority.UseFont = false;
            this.xrLabel30.StylePriority.UseTextAlignment = false;
            this.xrLabel30.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel29
            // 
            this.xrLabel29.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "Desconto", "{0:0.00##}")});
            this.xrLabel29.Dpi = 254F;
            this.xrLabel29.Font = new Font("Segoe UI", 9F);
            this.xrLabel29.LocationFloat = new PointFloat(455.0843F, 0F);
            this.xrLabel29.Name = "xrLabel29";
            this.xrLabel29.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel29.SizeF = new SizeF(100.0004F, 45F);
            this.xrLabel29.StylePriority.UseFont = false;
            this.xrLabel29.StylePriority.UseTextAlignment = false;
            this.xrLabel29.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel17
            // 
            this.xrLabel17.BorderDashStyle = BorderDashStyle.Dash;
            this.xrLabel17.Borders = BorderSide.Bottom;
            this.xrLabel17.CanGrow = false;
            this.xrLabel17.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "SituacaoAbastecimento")});
            this.xrLabel17.Dpi = 254F;
            this.xrLabel17.Font = new Font("Segoe UI", 9F);
            this.xrLabel17.LocationFloat = new PointFloat(508F, 45F);
            this.xrLabel17.Name = "xrLabel17";
            this.xrLabel17.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel17.SizeF = new SizeF(186.0002F, 45F);
            this.xrLabel17.StylePriority.UseBorderDashStyle = false;
            this.xrLabel17.StylePriority.UseBorders = false;
            this.xrLabel17.StylePriority.UseFont = false;
            this.xrLabel17.StylePriority.UseTextAlignment = false;
            this.xrLabel17.Text = "xrLabel17";
            this.xrLabel17.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel12
            // 
            this.xrLabel12.BorderDashStyle = BorderDashStyle.Dash;
            this.xrLabel12.Borders = BorderSide.Bottom;
            this.xrLabel12.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "DataHora", "{0:dd/MM/yy HH:mm}")});
            this.xrLabel12.Dpi = 254F;
            this.xrLabel12.Font = new Font("Segoe UI", 9F);
            this.xrLabel12.LocationFloat = new PointFloat(0F, 45F);
            this.xrLabel12.Name = "xrLabel12";
            this.xrLabel12.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel12.SizeF = new SizeF(267.2292F, 45F);
            this.xrLabel12.StylePriority.UseBorderDashStyle = false;
            this.xrLabel12.StylePriority.UseBorders = false;
            this.xrLabel12.StylePriority.UseFont = false;
            this.xrLabel12.StylePriority.UseTextAlignment = false;
            this.xrLabel12.Text = "xrLabel12";
            this.xrLabel12.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrLabel10
            // 
            this.xrLabel10.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "Total", "{0:0.00##}")});
            this.xrLabel10.Dpi = 254F;
            this.xrLabel10.Font = new Font("Segoe UI", 9F);
            this.xrLabel10.LocationFloat = new PointFloat(315.0001F, 0F);
            this.xrLabel10.Name = "xrLabel10";
            this.xrLabel10.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel10.SizeF = new SizeF(140.0842F, 45F);
            this.xrLabel10.StylePriority.UseFont = false;
            this.xrLabel10.StylePriority.UseTextAlignment = false;
            this.xrLabel10.Text = "xrLabel10";
            this.xrLabel10.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel9
            // 
            this.xrLabel9.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "Preco", "{0:0.00##}")});
            this.xrLabel9.Dpi = 254F;
            this.xrLabel9.Font = new Font("Segoe UI", 9F);
            this.xrLabel9.LocationFloat = new PointFloat(215F, 0F);
            this.xrLabel9.Name = "xrLabel9";
            this.xrLabel9.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel9.SizeF = new SizeF(99.99998F, 45F);
            this.xrLabel9.StylePriority.UseFont = false;
            this.xrLabel9.StylePriority.UseTextAlignment = false;
            this.xrLabel9.Text = "xrLabel9";
            this.xrLabel9.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel8
            // 
            this.xrLabel8.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "Litros", "{0:0.00##}")});
            this.xrLabel8.Dpi = 254F;
            this.xrLabel8.Font = new Font("Segoe UI", 9F);
            this.xrLabel8.LocationFloat = new PointFloat(80F, 0F);
            this.xrLabel8.Name = "xrLabel8";
            this.xrLabel8.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel8.SizeF = new SizeF(135F, 45F);
            this.xrLabel8.StylePriority.UseFont = false;
            this.xrLabel8.StylePriority.UseTextAlignment = false;
            this.xrLabel8.Text = "xrLabel8";
            this.xrLabel8.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel7
            // 
            this.xrLabel7.BorderDashStyle = BorderDashStyle.Dash;
            this.xrLabel7.Borders = BorderSide.Bottom;
            this.xrLabel7.CanGrow = false;
            this.xrLabel7.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "Combustivel")});
            this.xrLabel7.Dpi = 254F;
            this.xrLabel7.Font = new Font("Segoe UI", 9F);
            this.xrLabel7.LocationFloat = new PointFloat(267.2292F, 45F);
            this.xrLabel7.Name = "xrLabel7";
            this.xrLabel7.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel7.SizeF = new SizeF(240.7708F, 45F);
            this.xrLabel7.StylePriority.UseBorderDashStyle = false;
            this.xrLabel7.StylePriority.UseBorders = false;
            this.xrLabel7.StylePriority.UseFont = false;
            this.xrLabel7.Text = "xrLabel7";
            // 
            // xrLabel6
            // 
            this.xrLabel6.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "NumeroDoBicoNoSoftware")});
            this.xrLabel6.Dpi = 254F;
            this.xrLabel6.Font = new Font("Segoe UI", 9F);
            this.xrLabel6.LocationFloat = new PointFloat(0F, 0F);
            this.xrLabel6.Name = "xrLabel6";
            this.xrLabel6.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel6.SizeF = new SizeF(80F, 45F);
            this.xrLabel6.StylePriority.UseFont = false;
            this.xrLabel6.Text = "xrLabel6";
            // 
            // TopMargin
            // 
            this.TopMargin.Dpi = 254F;
            this.TopMargin.HeightF = 0F;
            this.TopMargin.Name = "TopMargin";
            this.TopMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            this.TopMargin.TextAlignment = TextAlignment.TopLeft;
            // 
            // BottomMargin
            // 
            this.BottomMargin.Dpi = 254F;
            this.BottomMargin.HeightF = 0F;
            this.BottomMargin.Name = "BottomMargin";
            this.BottomMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            this.BottomMargin.TextAlignment = TextAlignment.TopLeft;
            // 
            // GroupHeader1
            // 
            this.GroupHeader1.Controls.AddRange(new XRControl[] {
                this.lblPago,
                this.lblDesconto,
                this.lblTotal,
                this.lblPreco,
                this.lblLitros,
                this.lblBico});
            this.GroupHeader1.Dpi = 254F;
            this.GroupHeader1.Font = new Font("Segoe UI Semibold", 10F);
            this.GroupHeader1.GroupFields.AddRange(new GroupField[] {
                new GroupField("Frentista", XRColumnSortOrder.Ascending)});
            this.GroupHeader1.HeightF = 45F;
            this.GroupHeader1.Name = "GroupHeader1";
            this.GroupHeader1.StylePriority.UseFont = false;
            // 
            // lblPago
            // 
            this.lblPago.Borders = BorderSide.Bottom;
            this.lblPago.Dpi = 254F;
            this.lblPago.LocationFloat = new PointFloat(555.0843F, 0F);
            this.lblPago.Name = "lblPago";
            this.lblPago.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.lblPago.SizeF = new SizeF(138.9155F, 45F);
            this.lblPago.StylePriority.UseBorders = false;
            this.lblPago.StylePriority.UseTextAlignment = false;
            this.lblPago.Text = "Pago";
            this.lblPago.TextAlignment = TextAlignment.TopRight;
            // 
            // lblDesconto
            // 
            this.lblDesconto.Borders = BorderSide.Bottom;
            this.lblDesconto.Dpi = 254F;
            this.lblDesconto.LocationFloat = new PointFloat(455.0843F, 0F);
            this.lblDesconto.Name = "lblDesconto";
            this.lblDesconto.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.lblDesconto.SizeF = new SizeF(100F, 45F);
            this.lblDesconto.StylePriority.UseBorders = false;
            this.lblDesconto.StylePriority.UseTextAlignment = false;
            this.lblDesconto.Text = "Desc.";
            this.lblDesconto.TextAlignment = TextAlignment.TopRight;
            // 
            // lblTotal
            // 
            this.lblTotal.Borders = BorderSide.Bottom;
            this.lblTotal.Dpi = 254F;
            this.lblTotal.LocationFloat = new PointFloat(315F, 0F);
            this.lblTotal.Name = "lblTotal";
            this.lblTotal.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.lblTotal.SizeF = new SizeF(140.0843F, 45F);
            this.lblTotal.StylePriority.UseBorders = false;
            this.lblTotal.StylePriority.UseTextAlignment = false;
            this.lblTotal.Text = "Total";
            this.lblTotal.TextAlignment = TextAlignment.TopRight;
            // 
            // lblPreco
            // 
            this.lblPreco.Borders = BorderSide.Bottom;
            this.lblPreco.Dpi = 254F;
            this.lblPreco.LocationFloat = new PointFloat(215F, 0F);
            this.lblPreco.Name = "lblPreco";
            this.lblPreco.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.lblPreco.SizeF = new SizeF(100F, 45F);
            this.lblPreco.StylePriority.UseBorders = false;
            this.lblPreco.StylePriority.UseTextAlignment = false;
            this.lblPreco.Text = "Preço";
            this.lblPreco.TextAlignment = TextAlignment.TopRight;
            // 
            // lblLitros
            // 
            this.lblLitros.Borders = BorderSide.Bottom;
            this.lblLitros.Dpi = 254F;
            this.lblLitros.LocationFloat = new PointFloat(80F, 0F);
            this.lblLitros.Name = "lblLitros";
            this.lblLitros.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.lblLitros.SizeF = new SizeF(135F, 45F);
            this.lblLitros.StylePriority.UseBorders = false;
            this.lblLitros.StylePriority.UseTextAlignment = false;
            this.lblLitros.Text = "Litros";
            this.lblLitros.TextAlignment = TextAlignment.TopRight;
            // 
            // lblBico
            // 
            this.lblBico.Borders = BorderSide.Bottom;
            this.lblBico.Dpi = 254F;
            this.lblBico.LocationFloat = new PointFloat(0F, 0F);
            this.lblBico.Name = "lblBico";
            this.lblBico.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.lblBico.SizeF = new SizeF(80F, 45F);
            this.lblBico.StylePriority.UseBorders = false;
            this.lblBico.Text = "Bico";
            // 
            // xrLabel13
            // 
            this.xrLabel13.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "Frentista")});
            this.xrLabel13.Dpi = 254F;
            this.xrLabel13.LocationFloat = new PointFloat(0.0009285609F, 23.8125F);
            this.xrLabel13.Name = "xrLabel13";
            this.xrLabel13.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel13.SizeF = new SizeF(693.9988F, 45F);
            this.xrLabel13.Text = "xrLabel13";
            // 
            // ReportFooter
            // 
            this.ReportFooter.Controls.AddRange(new XRControl[] {
                this.xrLabel26,
                this.xrLabel25,
                this.xrLabel24,
                this.xrLabel20,
                this.xrLabel21,
                this.xrLabel22,
                this.xrLabel23,
                this.xrLabel15,
                this.xrLabel11});
            this.ReportFooter.Dpi = 254F;
            this.ReportFooter.Font = new Font("Segoe UI", 12F);
            this.ReportFooter.HeightF = 306.375F;
            this.ReportFooter.Name = "ReportFooter";
            this.ReportFooter.StylePriority.UseFont = false;
            this.ReportFooter.StylePriority.UseTextAlignment = false;
            this.ReportFooter.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel26
            // 
            this.xrLabel26.Borders = BorderSide.None;
            this.xrLabel26.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "ValorPago")});
            this.xrLabel26.Dpi = 254F;
            this.xrLabel26.Font = new Font("Segoe UI Semibold", 11F);
            this.xrLabel26.LocationFloat = new PointFloat(455.084F, 220F);
            this.xrLabel26.Name = "xrLabel26";
            this.xrLabel26.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel26.SizeF = new SizeF(238.9168F, 55F);
            this.xrLabel26.StylePriority.UseBorders = false;
            this.xrLabel26.StylePriority.UseFont = false;
            this.xrLabel26.StylePriority.UseTextAlignment = false;
            xrSummary1.FormatString = "{0:n2}";
            xrSummary1.Running = SummaryRunning.Report;
            this.xrLabel26.Summary = xrSummary1;
            this.xrLabel26.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel25
            // 
            this.xrLabel25.Borders = BorderSide.None;
            this.xrLabel25.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "Desconto")});
            this.xrLabel25.Dpi = 254F;
            this.xrLabel25.Font = new Font("Segoe UI Semibold", 11F);
            this.xrLabel25.LocationFloat = new PointFloat(455.084F, 165F);
            this.xrLabel25.Name = "xrLabel25";
            this.xrLabel25.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel25.SizeF = new SizeF(238.9168F, 55F);
            this.xrLabel25.StylePriority.UseBorders = false;
            this.xrLabel25.StylePriority.UseFont = false;
            this.xrLabel25.StylePriority.UseTextAlignment = false;
            xrSummary2.FormatString = "{0:n2}";
            xrSummary2.Running = SummaryRunning.Report;
            this.xrLabel25.Summary = xrSummary2;
            this.xrLabel25.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel24
            // 
            this.xrLabel24.Borders = BorderSide.None;
            this.xrLabel24.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "Litros")});
            this.xrLabel24.Dpi = 254F;
            this.xrLabel24.Font = new Font("Segoe UI Semibold", 11F);
            this.xrLabel24.LocationFloat = new PointFloat(455.084F, 54.99999F);
            this.xrLabel24.Name = "xrLabel24";
            this.xrLabel24.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel24.SizeF = new SizeF(238.9168F, 55F);
            this.xrLabel24.StylePriority.UseBorders = false;
            this.xrLabel24.StylePriority.UseFont = false;
            this.xrLabel24.StylePriority.UseTextAlignment = false;
            xrSummary3.FormatString = "{0:0.000}";
            xrSummary3.Running = SummaryRunning.Report;
            this.xrLabel24.Summary = xrSummary3;
            this.xrLabel24.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel20
            // 
            this.xrLabel20.Borders = BorderSide.None;
            this.xrLabel20.Dpi = 254F;
            this.xrLabel20.Font = new Font("Segoe UI Semibold", 12F);
            this.xrLabel20.LocationFloat = new PointFloat(0.0006661415F, 54.99999F);
            this.xrLabel20.Name = "xrLabel20";
            this.xrLabel20.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel20.SizeF = new SizeF(455.0833F, 55F);
            this.xrLabel20.StylePriority.UseBorders = false;
            this.xrLabel20.StylePriority.UseFont = false;
            this.xrLabel20.StylePriority.UseTextAlignment = false;
            this.xrLabel20.Text = "Litros:";
            this.xrLabel20.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel21
            // 
            this.xrLabel21.Borders = BorderSide.None;
            this.xrLabel21.Dpi = 254F;
            this.xrLabel21.Font = new Font("Segoe UI Semibold", 12F);
            this.xrLabel21.LocationFloat = new PointFloat(0.0006661415F, 110F);
            this.xrLabel21.Name = "xrLabel21";
            this.xrLabel21.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel21.SizeF = new SizeF(455.0833F, 55F);
            this.xrLabel21.StylePriority.UseBorders = false;
            this.xrLabel21.StylePriority.UseFont = false;
            this.xrLabel21.StylePriority.UseTextAlignment = false;
            this.xrLabel21.Text = "Total bruto:";
            this.xrLabel21.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel22
            // 
            this.xrLabel22.Borders = BorderSide.None;
            this.xrLabel22.Dpi = 254F;
            this.xrLabel22.Font = new Font("Segoe UI Semibold", 12F);
            this.xrLabel22.LocationFloat = new PointFloat(0.0006863276F, 165F);
            this.xrLabel22.Name = "xrLabel22";
            this.xrLabel22.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel22.SizeF = new SizeF(455.0833F, 55F);
            this.xrLabel22.StylePriority.UseBorders = false;
            this.xrLabel22.StylePriority.UseFont = false;
            this.xrLabel22.StylePriority.UseTextAlignment = false;
            this.xrLabel22.Text = "Total descontos:";
            this.xrLabel22.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel23
            // 
            this.xrLabel23.Borders = BorderSide.None;
            this.xrLabel23.Dpi = 254F;
            this.xrLabel23.Font = new Font("Segoe UI Semibold", 12F);
            this.xrLabel23.LocationFloat = new PointFloat(0.0006661415F, 220F);
            this.xrLabel23.Name = "xrLabel23";
            this.xrLabel23.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel23.SizeF = new SizeF(455.0833F, 55F);
            this.xrLabel23.StylePriority.UseBorders = false;
            this.xrLabel23.StylePriority.UseFont = false;
            this.xrLabel23.StylePriority.UseTextAlignment = false;
            this.xrLabel23.Text = "Total faturado:";
            this.xrLabel23.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel15
            // 
            this.xrLabel15.Borders = BorderSide.Top;
            this.xrLabel15.Dpi = 254F;
            this.xrLabel15.Font = new Font("Segoe UI Semibold", 12F);
            this.xrLabel15.LocationFloat = new PointFloat(0.0006661415F, 0F);
            this.xrLabel15.Name = "xrLabel15";
            this.xrLabel15.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel15.SizeF = new SizeF(693.9996F, 54.99999F);
            this.xrLabel15.StylePriority.UseBorders = false;
            this.xrLabel15.StylePriority.UseFont = false;
            this.xrLabel15.StylePriority.UseTextAlignment = false;
            this.xrLabel15.Text = "Totais gerais";
            this.xrLabel15.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel11
            // 
            this.xrLabel11.Borders = BorderSide.None;
            this.xrLabel11.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "Total")});
            this.xrLabel11.Dpi = 254F;
            this.xrLabel11.Font = new Font("Segoe UI Semibold", 11F);
            this.xrLabel11.LocationFloat = new PointFloat(455.084F, 110F);
            this.xrLabel11.Name = "xrLabel11";
            this.xrLabel11.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel11.SizeF = new SizeF(238.9168F, 55F);
            this.xrLabel11.StylePriority.UseBorders = false;
            this.xrLabel11.StylePriority.UseFont = false;
            this.xrLabel11.StylePriority.UseTextAlignment = false;
            xrSummary4.FormatString = "{0:n2}";
            xrSummary4.Running = SummaryRunning.Report;
            this.xrLabel11.Summary = xrSummary4;
            this.xrLabel11.TextAlignment = TextAlignment.TopRight;
            // 
            // gfFrentista
            // 
            this.gfFrentista.Controls.AddRange(new XRControl[] {
                this.xrLabel2,
                this.xrLabel19,
                this.xrLabel18,
                this.xrLabel5,
                this.xrLabel4,
                this.xrLabel3,
                this.xrLabel1,
                this.xrLabel16,
                this.xrLabel14});
            this.gfFrentista.Dpi = 254F;
            this.gfFrentista.HeightF = 285.5834F;
            this.gfFrentista.Name = "gfFrentista";
            // 
            // xrLabel2
            // 
            this.xrLabel2.Borders = BorderSide.None;
            this.xrLabel2.Dpi = 254F;
            this.xrLabel2.Font = new Font("Segoe UI Semibold", 12F);
            this.xrLabel2.LocationFloat = new PointFloat(0F, 230.5834F);
            this.xrLabel2.Name = "xrLabel2";
            this.xrLabel2.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel2.SizeF = new SizeF(455.0833F, 55F);
            this.xrLabel2.StylePriority.UseBorders = false;
            this.xrLabel2.StylePriority.UseFont = false;
            this.xrLabel2.StylePriority.UseTextAlignment = false;
            this.xrLabel2.Text = "Total faturado:";
            this.xrLabel2.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel19
            // 
            this.xrLabel19.Borders = BorderSide.Top;
            this.xrLabel19.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "Desconto")});
            this.xrLabel19.Dpi = 254F;
            this.xrLabel19.Font = new Font("Segoe UI Semibold", 11F);
            this.xrLabel19.LocationFloat = new PointFloat(455.0829F, 175.5834F);
            this.xrLabel19.Name = "xrLabel19";
            this.xrLabel19.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel19.SizeF = new SizeF(238.917F, 55F);
            this.xrLabel19.StylePriority.UseBorders = false;
            this.xrLabel19.StylePriority.UseFont = false;
            this.xrLabel19.StylePriority.UseTextAlignment = false;
            xrSummary5.FormatString = "{0:n2}";
            xrSummary5.Running = SummaryRunning.Group;
            this.xrLabel19.Summary = xrSummary5;
            this.xrLabel19.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel18
            // 
            this.xrLabel18.Borders = BorderSide.None;
            this.xrLabel18.Dpi = 254F;
            this.xrLabel18.Font = new Font("Segoe UI Semibold", 12F);
            this.xrLabel18.LocationFloat = new PointFloat(2.018611E-05F, 175.5834F);
            this.xrLabel18.Name = "xrLabel18";
            this.xrLabel18.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel18.SizeF = new SizeF(455.0833F, 55F);
            this.xrLabel18.StylePriority.UseBorders = false;
            this.xrLabel18.StylePriority.UseFont = false;
            this.xrLabel18.StylePriority.UseTextAlignment = false;
            this.xrLabel18.Text = "Total descontos:";
            this.xrLabel18.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel5
            // 
            this.xrLabel5.Borders = BorderSide.None;
            this.xrLabel5.Dpi = 254F;
            this.xrLabel5.Font = new Font("Segoe UI Semibold", 12F);
            this.xrLabel5.LocationFloat = new PointFloat(0F, 120.5833F);
            this.xrLabel5.Name = "xrLabel5";
            this.xrLabel5.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel5.SizeF = new SizeF(455.0833F, 55F);
            this.xrLabel5.StylePriority.UseBorders = false;
            this.xrLabel5.StylePriority.UseFont = false;
            this.xrLabel5.StylePriority.UseTextAlignment = false;
            this.xrLabel5.Text = "Total bruto:";
            this.xrLabel5.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel4
            // 
            this.xrLabel4.Borders = BorderSide.None;
            this.xrLabel4.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "ValorPago")});
            this.xrLabel4.Dpi = 254F;
            this.xrLabel4.Font = new Font("Segoe UI Semibold", 11F);
            this.xrLabel4.LocationFloat = new PointFloat(455.0833F, 230.5834F);
            this.xrLabel4.Name = "xrLabel4";
            this.xrLabel4.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel4.SizeF = new SizeF(238.917F, 55F);
            this.xrLabel4.StylePriority.UseBorders = false;
            this.xrLabel4.StylePriority.UseFont = false;
            this.xrLabel4.StylePriority.UseTextAlignment = false;
            xrSummary6.FormatString = "{0:n2}";
            xrSummary6.Running = SummaryRunning.Group;
            this.xrLabel4.Summary = xrSummary6;
            this.xrLabel4.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel3
            // 
            this.xrLabel3.Borders = BorderSide.None;
            this.xrLabel3.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "Total")});
            this.xrLabel3.Dpi = 254F;
            this.xrLabel3.Font = new Font("Segoe UI Semibold", 11F);
            this.xrLabel3.LocationFloat = new PointFloat(455.0829F, 120.5833F);
            this.xrLabel3.Name = "xrLabel3";
            this.xrLabel3.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel3.SizeF = new SizeF(238.917F, 55F);
            this.xrLabel3.StylePriority.UseBorders = false;
            this.xrLabel3.StylePriority.UseFont = false;
            this.xrLabel3.StylePriority.UseTextAlignment = false;
            xrSummary7.FormatString = "{0:n2}";
            xrSummary7.Running = SummaryRunning.Group;
            this.xrLabel3.Summary = xrSummary7;
            this.xrLabel3.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel1
            // 
            this.xrLabel1.Borders = BorderSide.None;
            this.xrLabel1.Dpi = 254F;
            this.xrLabel1.Font = new Font("Segoe UI Semibold", 12F);
            this.xrLabel1.LocationFloat = new PointFloat(0F, 65.58334F);
            this.xrLabel1.Name = "xrLabel1";
            this.xrLabel1.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel1.SizeF = new SizeF(455.0833F, 55F);
            this.xrLabel1.StylePriority.UseBorders = false;
            this.xrLabel1.StylePriority.UseFont = false;
            this.xrLabel1.StylePriority.UseTextAlignment = false;
            this.xrLabel1.Text = "Litros:";
            this.xrLabel1.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel16
            // 
            this.xrLabel16.Borders = BorderSide.Top;
            this.xrLabel16.Dpi = 254F;
            this.xrLabel16.Font = new Font("Segoe UI Semibold", 12F);
            this.xrLabel16.LocationFloat = new PointFloat(0F, 10.58333F);
            this.xrLabel16.Name = "xrLabel16";
            this.xrLabel16.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel16.SizeF = new SizeF(693.9999F, 55F);
            this.xrLabel16.StylePriority.UseBorders = false;
            this.xrLabel16.StylePriority.UseFont = false;
            this.xrLabel16.StylePriority.UseTextAlignment = false;
            this.xrLabel16.Text = "Totais do frentista";
            this.xrLabel16.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel14
            // 
            this.xrLabel14.Borders = BorderSide.Top;
            this.xrLabel14.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "Litros")});
            this.xrLabel14.Dpi = 254F;
            this.xrLabel14.Font = new Font("Segoe UI Semibold", 11F);
            this.xrLabel14.LocationFloat = new PointFloat(455.0833F, 65.58334F);
            this.xrLabel14.Name = "xrLabel14";
            this.xrLabel14.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel14.SizeF = new SizeF(238.917F, 55F);
            this.xrLabel14.StylePriority.UseBorders = false;
            this.xrLabel14.StylePriority.UseFont = false;
            this.xrLabel14.StylePriority.UseTextAlignment = false;
            xrSummary8.FormatString = "{0:0.000}";
            xrSummary8.Running = SummaryRunning.Group;
            this.xrLabel14.Summary = xrSummary8;
            this.xrLabel14.TextAlignment = TextAlignment.TopRight;
            // 
            // bindingSource1
            // 
            this.bindingSource1.DataSource = typeof(AbastecimentoRelatorioDto);
            // 
            // GroupHeader2
            // 
            this.GroupHeader2.Controls.AddRange(new XRControl[] {
                this.xrLabel13});
            this.GroupHeader2.Dpi = 254F;
            this.GroupHeader2.Font = new Font("Segoe UI", 10F, FontStyle.Bold);
            this.GroupHeader2.GroupFields.AddRange(new GroupField[] {
                new GroupField("Frentista", XRColumnSortOrder.Ascending)});
            this.GroupHeader2.HeightF = 68.8125F;
            this.GroupHeader2.Level = 1;
            this.GroupHeader2.Name = "GroupHeader2";
            this.GroupHeader2.StylePriority.UseFont = false;
            // 
            // AbastecimentosPorFrentista40Colunas
            // 
            this.Bands.AddRange(new Band[] {
                this.Detail,
                this.TopMargin,
                this.BottomMargin,
                this.GroupHeader1,
                this.ReportFooter,
                this.gfFrentista,
                this.GroupHeader2});
            this.DataSource = this.bindingSource1;
            this.Dpi = 254F;
            this.Margins = new System.Drawing.Printing.Margins(0, 0, 0, 0);
            this.PageHeight = 2770;
            this.PageWidth = 694;
            this.PaperKind = System.Drawing.Printing.PaperKind.Custom;
            this.ReportUnit = ReportUnit.TenthsOfAMillimeter;
            this.Version = "15.2";
            ((ISupportInitialize)(this.bindingSource1)).EndInit();
            ((ISupportInitialize)(this)).EndInit();
        }
    }
}
