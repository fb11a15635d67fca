/*
 * Builds a printable A4 report of outgoing movements grouped by company, movement origin, movement
 * kind, purpose and seller, with each movement's item lines nested below it. The constructor
 * creates the filter view models and adds them to Parametros. ObterRelatorio reads those same view
 * models, queries the remote service, fills the grand-total label and binds the result as
 * DataSource. InitializeComponent lays out the bands: a Detail per movement, a nested DetailReport
 * over its Itens with a per-movement product total, and a grouped header and footer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.OrigensPesquisaMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Report.Events;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels.Tipos;

namespace Otus.Modulo.Relatorios.Reports.Movimentacao.Saida
{
    public class MovimentacoesPorVendedor : XtraReport, IRelatorioParametros, IRelatorioGeracaoAutomatica
    {
        /// <summary>
        /// Filter state shared by the constructor, SubTituloRelatorio and ObterRelatorio; the
        /// service query reads these values at call time.
        /// </summary>
        private readonly DataHoraViewModel _dataFinal;
        private readonly DataHoraViewModel _dataInicial;
        private readonly SelecaoValidacaoViewModel<PessoaDto> _pessoa;
        private readonly BoleanoViewModel _consolidado;
        private readonly ComboBoxViewModel _origensComboBox;
        private bool _favorito;

        private IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private XRLabel xrLabel2;
        private BindingSource bindingSource1;
        private XRLabel xrLabel1;
        private XRLabel xrLabel12;
        private XRLabel xrLabel11;
        private XRLabel xrLabel10;
        private XRLabel xrLabel9;
        private XRLabel xrLabel8;
        private XRLabel xrLabel7;
        private XRLabel xrLabel6;
        private XRLabel xrLabel5;
        private XRLabel xrLabel4;
        private XRLabel xrLabel3;
        private DetailReportBand DetailReport;
        private DetailBand Detail1;
        private XRLabel xrLabel25;
        private XRLabel xrLabel24;
        private XRLabel xrLabel23;
        private XRLabel xrLabel22;
        private XRLabel xrLabel21;
        private XRLabel xrLabel20;
        private GroupHeaderBand GroupHeader2;
        private XRLabel xrLabel19;
        private XRLabel xrLabel18;
        private XRLabel xrLabel17;
        private XRLabel xrLabel16;
        private XRLabel xrLabel15;
        private XRLabel xrLabel14;
        private XRLabel xrLabel13;
        private GroupFooterBand GroupFooter1;
        private XRLabel xrLabel27;
        private XRLabel xrLabel26;
        private GroupFooterBand GroupFooter2;
        private XRLabel xrLabel29;
        private XRLabel xrLabel28;
        private GroupHeaderBand GroupHeader1;
        private XRLabel xrLabel119;
        private XRLabel xrLabel120;
        private XRLabel xrLabel30;
        private XRLabel xrLabel31;
        private XRLabel xrLabel121;
        private XRLabel xrLabel34;
        private XRLabel xrLabel35;
        private XRLabel lblTituloTotalLiquidoDosItens;
        private XRLabel lblValorTotalLiquidoDosItens;
        private XRLabel xrLabel32;
        private XRLabel xrLabel33;

        /// <summary>
        /// Parameters appear in the order they are added in the constructor: consolidated flag
        /// (when present), seller, start, end, origin.
        /// </summary>
        public IList<TipoViewModelBase> Parametros { get; protected set; } = new List<TipoViewModelBase>();

        public MovimentacoesPorVendedor()
        {
            InitializeComponent();

            // Always created, even when not added to Parametros, so ObterRelatorio can pass its
            // Valor; outside a head office with branches it stays false.
            _consolidado = new BoleanoViewModel(new BoleanoDto { Titulo = "Consolidado", Valor = false });
            if (DadosSistema.IsMatrizFilial && DadosSistema.IsMatriz)
                Parametros.Add(_consolidado);

            // The validator accepts only a person whose Fisica.Vendedor is not the VendedorDtoNull
            // placeholder.
            _pessoa = new SelecaoValidacaoViewModel<PessoaDto>(new SelecaoDto { Titulo = "Vendedor" }, "PessoaListaView",
              new ValidateParameterPessoa<PessoaDto>(x => !x.Fisica.Vendedor.Is<VendedorDtoNull>(), "Selecione uma pessoa do tipo 'Vendedor'!", TipoPessoaCadastro.Vendedor, System.Windows.HorizontalAlignment.Center));
            Parametros.Add(_pessoa);

            // Defaults to today at 00:00; together with the next parameter the default period
            // covers the whole current day.
            _dataInicial = new DataHoraViewModel(new TipoDto { Titulo = "Data/Hora inicial" }) { DataHora = DateTime.Now.Date };
            Parametros.Add(_dataInicial);

            _dataFinal = new DataHoraViewModel(new TipoDto { Titulo = "Data/Hora final" }) { DataHora = DateTime.Now.ToFinalDia() };
            Parametros.Add(_dataFinal);

            // Origin options are narrowed by system type and the MEI flag before being shown.
            var contextos = OrigensPesquisaMovimentacao.ObterPorSistema(OrigensPesquisaMovimentacao.Obter<IOrigemSaida>(), DadosSistema.Sistema.Tipo, DadosSistema.HabilitadoMEI);
            _origensComboBox = new ComboBoxViewModel(new ComboBoxDto { Titulo = "Origem", Opcoes = contextos.Select(item => new CodigoDescricaoDto { Codigo = item.Codigo, Descricao = item.Descricao }) });
            _origensComboBox.ComboBox.PosicionarNoUltimo();
            Parametros.Add(_origensComboBox);
        }

        public string TituloRelatorio => "Movimentações por vendedor";
        public string SubTituloRelatorio
        {
            get
            {
                var sNomeVendedor = _pessoa.DescricaoReferencia.IsEmpty() ? "Todos" : _pessoa.DescricaoReferencia;
                return $"Vendedor: {sNomeVendedor}. De {_dataInicial.DataHora:dd/MM/yyyy HH:mm} até {_dataFinal.DataHora:dd/MM/yyyy HH:mm}";
            }
        }

        public bool Retrato => true;

        public string DescricaoDetalhada => "Relação de movimentações concluídas por vendedor com filtro por período e tipo de movimentação.";

        public bool Favorito
        {
            get => _favorito;
            set
            {
                _favorito = value;
                // Publishes on every assignment, even when the value does not change.
                DadosSistema.GetEventPublisher().Publish(new FavoritouRelatorioEvent(this, value));
            }
        }

        public async Task<XtraReport> ObterRelatorio()
        {
            // Awaits the service through the shared channel; every filter is read here, so
            // parameter edits made after this call do not affect the returned data.
            var lista = await DadosSistema.GetService().Canal<IMovimentacaoSaidaRelatorioModuleService, Task<IEnumerable<MovimentacaoRelatorioBaseDto>>>(service =>
                    service.ObterMovimentacoesPorVendedor(_dataInicial.DataHora, _dataFinal.DataHora, _pessoa.Referencia, _origensComboBox.ComboBox.ItemSelecionado, _consolidado.Valor));

            lblTituloTotalLiquidoDosItens.Text = !string.IsNullOrEmpty(_pessoa.Referencia) ? "Total líquido dos itens do vendedor:" : "Total líquido dos itens:";
            // Sums TotalLiquido over every item of every movement, across all groups: movements
            // with items 10.00 + 5.50 and 4.50 give 20.00. An empty list gives 0.
            lblValorTotalLiquidoDosItens.Text = lista.Sum(x => x.Itens.Sum(y => y.TotalLiquido)).FormatarCampoValor();

            // Replaces the design-time binding source with the fetched list; each call to
            // ObterRelatorio runs the query again and rebinds the same instance.
            DataSource = lista;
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
        /// Layout uses tenths of a millimetre at 254 DPI on a 2100 by 2970 page with zero side
        /// margins, so X positions up to 2100 span the full width. GroupHeader1 sorts ascending on
        /// its five group fields. The running summaries reset per group.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            XRSummary xrSummary1 = new XRSummary();
            XRSummary xrSummary2 = new XRSummary();
            XRSummary xrSummary3 = new XRSummary();
            Detail = new DetailBand();
            xrLabel12 = new XRLabel();
            xrLabel11 = new XRLabel();
            xrLabel10 = new XRLabel();
            xrLabel9 = new XRLabel();
            xrLabel8 = new XRLabel();
            xrLabel2 = new XRLabel();
            xrLabel7 = new XRLabel();
            xrLabel3 = new XRLabel();
            xrLabel4 = new XRLabel();
            xrLabel5 = new XRLabel();
            xrLabel6 = new XRLabel();
            xrLabel1 = new XRLabel();
            TopMargin = new TopMarginBand();
            BottomMargin = new BottomMarginBand();
            DetailReport = new DetailReportBand();
            Detail1 = new DetailBand();
            xrLabel25 = new XRLabel();
            xrLabel24 = new XRLabel();
            xrLabel23 = new XRLabel();
            xrLabel22 = new XRLabel();
            xrLabel21 = new XRLabel();
            xrLabel20 = new XRLabel();
            GroupHeader2 = new GroupHeaderBand();
            xrLabel19 = new XRLabel();
            xrLabel18 = new XRLabel();
            xrLabel17 = new XRLabel();
            xrLabel16 = new XRLabel();
            xrLabel15 = new XRLabel();
            xrLabel14 = new XRLabel();
            xrLabel13 = new XRLabel();
            GroupFooter1 = new GroupFooterBand();
            xrLabel27 = new XRLabel();
            xrLabel26 = new XRLabel();
            GroupFooter2 = new GroupFooterBand();
            lblTituloTotalLiquidoDosItens = new XRLabel();
            lblValorTotalLiquidoDosItens = new XRLabel();
            xrLabel29 = new XRLabel();
            xrLabel28 = new XRLabel();
            GroupHeader1 = new GroupHeaderBand();
            xrLabel32 = new XRLabel();
            xrLabel119 = new XRLabel();
            xrLabel120 = new XRLabel();
            xrLabel30 = new XRLabel();
            xrLabel31 = new XRLabel();
            xrLabel121 = new XRLabel();
            xrLabel34 = new XRLabel();
            xrLabel35 = new XRLabel();
            xrLabel33 = new XRLabel();
            bindingSource1 = new BindingSource(components);
            ((ISupportInitialize)bindingSource1).BeginInit();
            ((ISupportInitialize)this).BeginInit();
            // 
            // Detail
            // 
            Detail.Controls.AddRange(new XRControl[] { xrLabel12, xrLabel11, xrLabel10, xrLabel9, xrLabel8, xrLabel2, xrLabel7, xrLabel3, xrLabel4, xrLabel5, xrLabel6, xrLabel1 });
            Detail.Dpi = 254F;
            Detail.Font = new Font("Segoe UI", 10F);
            Detail.HeightF = 124.0033F;
            Detail.Name = "Detail";
            Detail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            Detail.StylePriority.UseFont = false;
            Detail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrLabel12
            // 
            xrLabel12.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "DataHoraEmissao", "{0:dd/MM/yyyy}") });
            xrLabel12.Dpi = 254F;
            xrLabel12.LocationFloat = new DevExpress.Utils.PointFloat(1846F, 69.00333F);
            xrLabel12.Name = "xrLabel12";
            xrLabel12.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel12.SizeF = new SizeF(254F, 55F);
            // 
            // xrLabel11
            // 
            xrLabel11.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "NomePessoa") });
            xrLabel11.Dpi = 254F;
            xrLabel11.LocationFloat = new DevExpress.Utils.PointFloat(1016F, 69.00333F);
            xrLabel11.Name = "xrLabel11";
            xrLabel11.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel11.SizeF = new SizeF(829.9998F, 55F);
            // 
            // xrLabel10
            // 
            xrLabel10.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "TipoMovimentacao") });
            xrLabel10.Dpi = 254F;
            xrLabel10.LocationFloat = new DevExpress.Utils.PointFloat(470.9586F, 69.00333F);
            xrLabel10.Name = "xrLabel10";
            xrLabel10.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel10.SizeF = new SizeF(545.0414F, 55F);
            // 
            // xrLabel9
            // 
            xrLabel9.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Serie") });
            xrLabel9.Dpi = 254F;
            xrLabel9.LocationFloat = new DevExpress.Utils.PointFloat(354.5417F, 69.00333F);
            xrLabel9.Name = "xrLabel9";
            xrLabel9.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel9.SizeF = new SizeF(116.4168F, 55F);
            // 
            // xrLabel8
            // 
            xrLabel8.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Modelo") });
            xrLabel8.Dpi = 254F;
            xrLabel8.LocationFloat = new DevExpress.Utils.PointFloat(185.2083F, 69.00333F);
            xrLabel8.Name = "xrLabel8";
            xrLabel8.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel8.SizeF = new SizeF(169.3333F, 55F);
            // 
            // xrLabel2
            // 
            xrLabel2.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Numero") });
            xrLabel2.Dpi = 254F;
            xrLabel2.LocationFloat = new DevExpress.Utils.PointFloat(0F, 69.00333F);
            xrLabel2.Name = "xrLabel2";
            xrLabel2.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel2.SizeF = new SizeF(185.2083F, 55F);
            // 
            // xrLabel7
            // 
            xrLabel7.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            xrLabel7.Dpi = 254F;
            xrLabel7.Font = new Font("Segoe UI", 12F);
            xrLabel7.LocationFloat = new DevExpress.Utils.PointFloat(1846F, 10.58333F);
            xrLabel7.Name = "xrLabel7";
            xrLabel7.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel7.SizeF = new SizeF(254F, 58.42F);
            xrLabel7.StylePriority.UseBorders = false;
            xrLabel7.StylePriority.UseFont = false;
            xrLabel7.Text = "Data";
            // 
            // xrLabel3
            // 
            xrLabel3.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            xrLabel3.Dpi = 254F;
            xrLabel3.Font = new Font("Segoe UI", 12F);
            xrLabel3.LocationFloat = new DevExpress.Utils.PointFloat(185.2082F, 10.58333F);
            xrLabel3.Name = "xrLabel3";
            xrLabel3.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel3.SizeF = new SizeF(169.3333F, 58.42F);
            xrLabel3.StylePriority.UseBorders = false;
            xrLabel3.StylePriority.UseFont = false;
            xrLabel3.Text = "Modelo";
            // 
            // xrLabel4
            // 
            xrLabel4.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            xrLabel4.Dpi = 254F;
            xrLabel4.Font = new Font("Segoe UI", 12F);
            xrLabel4.LocationFloat = new DevExpress.Utils.PointFloat(354.5415F, 10.58333F);
            xrLabel4.Name = "xrLabel4";
            xrLabel4.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel4.SizeF = new SizeF(116.4167F, 58.42F);
            xrLabel4.StylePriority.UseBorders = false;
            xrLabel4.StylePriority.UseFont = false;
            xrLabel4.Text = "Série";
            // 
            // xrLabel5
            // 
            xrLabel5.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            xrLabel5.Dpi = 254F;
            xrLabel5.Font = new Font("Segoe UI", 12F);
            xrLabel5.LocationFloat = new DevExpress.Utils.PointFloat(470.9582F, 10.58333F);
            xrLabel5.Name = "xrLabel5";
            xrLabel5.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel5.SizeF = new SizeF(545.0417F, 58.42F);
            xrLabel5.StylePriority.UseBorders = false;
            xrLabel5.StylePriority.UseFont = false;
            xrLabel5.Text = "Origem";
            // 
            // xrLabel6
            // 
            xrLabel6.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            xrLabel6.Dpi = 254F;
            xrLabel6.Font = new Font("Segoe UI", 12F);
            xrLabel6.LocationFloat = new DevExpress.Utils.PointFloat(1016F, 10.58333F);
            xrLabel6.Name = "xrLabel6";
            xrLabel6.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel6.SizeF = new SizeF(829.9999F, 58.42F);
            xrLabel6.StylePriority.UseBorders = false;
            xrLabel6.StylePriority.UseFont = false;
            xrLabel6.Text = "Pessoa";
            // 
            // xrLabel1
            // 
            xrLabel1.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            xrLabel1.Dpi = 254F;
            xrLabel1.Font = new Font("Segoe UI", 12F);
            xrLabel1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 10.58333F);
            xrLabel1.Name = "xrLabel1";
            xrLabel1.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel1.SizeF = new SizeF(185.2083F, 58.42F);
            xrLabel1.StylePriority.UseBorders = false;
            xrLabel1.StylePriority.UseFont = false;
            xrLabel1.Text = "Número";
            // 
            // TopMargin
            // 
            TopMargin.Dpi = 254F;
            TopMargin.HeightF = 0F;
            TopMargin.Name = "TopMargin";
            TopMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            TopMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // BottomMargin
            // 
            BottomMargin.Dpi = 254F;
            BottomMargin.HeightF = 21.16667F;
            BottomMargin.Name = "BottomMargin";
            BottomMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            BottomMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // DetailReport
            // 
            DetailReport.Bands.AddRange(new Band[] { Detail1, GroupHeader2, GroupFooter1 });
            DetailReport.DataMember = "Itens";
            DetailReport.DataSource = bindingSource1;
            DetailReport.Dpi = 254F;
            DetailReport.Level = 0;
            DetailReport.Name = "DetailReport";
            // 
            // Detail1
            // 
            Detail1.Controls.AddRange(new XRControl[] { xrLabel25, xrLabel24, xrLabel23, xrLabel22, xrLabel21, xrLabel20 });
            Detail1.Dpi = 254F;
            Detail1.Font = new Font("Segoe UI", 10F);
            Detail1.HeightF = 55F;
            Detail1.Name = "Detail1";
            Detail1.StylePriority.UseFont = false;
            // 
            // xrLabel25
            // 
            xrLabel25.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Itens.TotalLiquido", "{0:n2}") });
            xrLabel25.Dpi = 254F;
            xrLabel25.LocationFloat = new DevExpress.Utils.PointFloat(1846F, 0F);
            xrLabel25.Name = "xrLabel25";
            xrLabel25.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel25.SizeF = new SizeF(254F, 55F);
            xrLabel25.StylePriority.UseTextAlignment = false;
            xrLabel25.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel24
            // 
            xrLabel24.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Itens.TotalDesconto", "{0:n2}") });
            xrLabel24.Dpi = 254F;
            xrLabel24.LocationFloat = new DevExpress.Utils.PointFloat(1592F, 0F);
            xrLabel24.Name = "xrLabel24";
            xrLabel24.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel24.SizeF = new SizeF(254F, 55F);
            xrLabel24.StylePriority.UseTextAlignment = false;
            xrLabel24.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel23
            // 
            xrLabel23.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Itens.PrecoUnitario", "{0:n2}") });
            xrLabel23.Dpi = 254F;
            xrLabel23.LocationFloat = new DevExpress.Utils.PointFloat(1338F, 0F);
            xrLabel23.Name = "xrLabel23";
            xrLabel23.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel23.SizeF = new SizeF(254F, 55F);
            xrLabel23.StylePriority.UseTextAlignment = false;
            xrLabel23.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel22
            // 
            xrLabel22.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Itens.Quantidade", "{0:n2}") });
            xrLabel22.Dpi = 254F;
            xrLabel22.LocationFloat = new DevExpress.Utils.PointFloat(1084F, 0F);
            xrLabel22.Name = "xrLabel22";
            xrLabel22.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel22.SizeF = new SizeF(254F, 55F);
            xrLabel22.StylePriority.UseTextAlignment = false;
            xrLabel22.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel21
            // 
            xrLabel21.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Itens.Descricao") });
            xrLabel21.Dpi = 254F;
            xrLabel21.LocationFloat = new DevExpress.Utils.PointFloat(304.271F, 0F);
            xrLabel21.Name = "xrLabel21";
            xrLabel21.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel21.SizeF = new SizeF(777.875F, 55F);
            // 
            // xrLabel20
            // 
            xrLabel20.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Itens.CodigoInterno") });
            xrLabel20.Dpi = 254F;
            xrLabel20.LocationFloat = new DevExpress.Utils.PointFloat(50.271F, 0F);
            xrLabel20.Name = "xrLabel20";
            xrLabel20.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel20.SizeF = new SizeF(254F, 55F);
            // 
            // GroupHeader2
            // 
            GroupHeader2.Controls.AddRange(new XRControl[] { xrLabel19, xrLabel18, xrLabel17, xrLabel16, xrLabel15, xrLabel14, xrLabel13 });
            GroupHeader2.Dpi = 254F;
            GroupHeader2.Font = new Font("Segoe UI", 10F, FontStyle.Bold);
            GroupHeader2.HeightF = 116.84F;
            GroupHeader2.Name = "GroupHeader2";
            GroupHeader2.StylePriority.UseFont = false;
            // 
            // xrLabel19
            // 
            xrLabel19.Dpi = 254F;
            xrLabel19.LocationFloat = new DevExpress.Utils.PointFloat(1084F, 58.42F);
            xrLabel19.Name = "xrLabel19";
            xrLabel19.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel19.SizeF = new SizeF(254F, 58.42F);
            xrLabel19.StylePriority.UseTextAlignment = false;
            xrLabel19.Text = "Qtd";
            xrLabel19.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel18
            // 
            xrLabel18.Dpi = 254F;
            xrLabel18.LocationFloat = new DevExpress.Utils.PointFloat(1338F, 58.42F);
            xrLabel18.Name = "xrLabel18";
            xrLabel18.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel18.SizeF = new SizeF(254F, 58.42F);
            xrLabel18.StylePriority.UseTextAlignment = false;
            xrLabel18.Text = "Preço";
            xrLabel18.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel17
            // 
            xrLabel17.Dpi = 254F;
            xrLabel17.LocationFloat = new DevExpress.Utils.PointFloat(1592F, 58.42F);
            xrLabel17.Name = "xrLabel17";
            xrLabel17.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel17.SizeF = new SizeF(254F, 58.42F);
            xrLabel17.StylePriority.UseTextAlignment = false;
            xrLabel17.Text = "Desconto";
            xrLabel17.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel16
            // 
            xrLabel16.Dpi = 254F;
            xrLabel16.LocationFloat = new DevExpress.Utils.PointFloat(1846F, 58.42F);
            xrLabel16.Name = "xrLabel16";
            xrLabel16.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel16.SizeF = new SizeF(254F, 58.42F);
            xrLabel16.StylePriority.UseTextAlignment = false;
            xrLabel16.Text = "Total";
            xrLabel16.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel15
            // 
            xrLabel15.Dpi = 254F;
            xrLabel15.LocationFloat = new DevExpress.Utils.PointFloat(304.271F, 58.42F);
            xrLabel15.Name = "xrLabel15";
            xrLabel15.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel15.SizeF = new SizeF(254F, 58.42F);
            xrLabel15.Text = "Descrição";
            // 
            // xrLabel14
            // 
            xrLabel14.Dpi = 254F;
            xrLabel14.LocationFloat = new DevExpress.Utils.PointFloat(50.271F, 58.42F);
            xrLabel14.Name = "xrLabel14";
            xrLabel14.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel14.SizeF = new SizeF(254F, 58.42F);
            xrLabel14.Text = "Código";
            // 
            // xrLabel13
            // 
            xrLabel13.BorderColor = Color.LightGray;
            xrLabel13.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            xrLabel13.Dpi = 254F;
            xrLabel13.LocationFloat = new DevExpress.Utils.PointFloat(50.271F, 0F);
            xrLabel13.Name = "xrLabel13";
            xrLabel13.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel13.SizeF = new SizeF(2049.729F, 58.42F);
            xrLabel13.StylePriority.UseBorderColor = false;
            xrLabel13.StylePriority.UseBorders = false;
            xrLabel13.Text = "Produtos/Serviços";
            // 
            // GroupFooter1
            // 
            GroupFooter1.Controls.AddRange(new XRControl[] { xrLabel27, xrLabel26 });
            GroupFooter1.Dpi = 254F;
            GroupFooter1.Font = new Font("Segoe UI", 10F);
            GroupFooter1.HeightF = 83.42F;
            GroupFooter1.Name = "GroupFooter1";
            GroupFooter1.StylePriority.UseFont = false;
            // 
            // xrLabel27
            // 
            xrLabel27.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            xrLabel27.Dpi = 254F;
            xrLabel27.LocationFloat = new DevExpress.Utils.PointFloat(1592F, 25F);
            xrLabel27.Name = "xrLabel27";
            xrLabel27.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel27.SizeF = new SizeF(254F, 58.42F);
            xrLabel27.StylePriority.UseBorders = false;
            xrLabel27.StylePriority.UseTextAlignment = false;
            xrLabel27.Text = "Total produtos:";
            xrLabel27.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel26
            // 
            xrLabel26.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            xrLabel26.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Itens.TotalLiquido") });
            xrLabel26.Dpi = 254F;
            xrLabel26.Font = new Font("Segoe UI", 10F, FontStyle.Bold);
            xrLabel26.LocationFloat = new DevExpress.Utils.PointFloat(1846F, 25F);
            xrLabel26.Name = "xrLabel26";
            xrLabel26.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel26.SizeF = new SizeF(254F, 58.42F);
            xrLabel26.StylePriority.UseBorders = false;
            xrLabel26.StylePriority.UseFont = false;
            xrLabel26.StylePriority.UseTextAlignment = false;
            xrSummary1.FormatString = "{0:n2}";
            xrSummary1.Running = SummaryRunning.Group;
            xrLabel26.Summary = xrSummary1;
            xrLabel26.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // GroupFooter2
            // 
            GroupFooter2.Controls.AddRange(new XRControl[] { lblTituloTotalLiquidoDosItens, lblValorTotalLiquidoDosItens, xrLabel29, xrLabel28 });
            GroupFooter2.Dpi = 254F;
            GroupFooter2.Font = new Font("Segoe UI", 12F);
            GroupFooter2.HeightF = 138.9825F;
            GroupFooter2.Name = "GroupFooter2";
            GroupFooter2.StylePriority.UseFont = false;
            // 
            // lblTituloTotalLiquidoDosItens
            // 
            lblTituloTotalLiquidoDosItens.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            lblTituloTotalLiquidoDosItens.Dpi = 254F;
            lblTituloTotalLiquidoDosItens.LocationFloat = new DevExpress.Utils.PointFloat(0F, 8.913297F);
            lblTituloTotalLiquidoDosItens.Name = "lblTituloTotalLiquidoDosItens";
            lblTituloTotalLiquidoDosItens.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            lblTituloTotalLiquidoDosItens.SizeF = new SizeF(1771.917F, 58.41999F);
            lblTituloTotalLiquidoDosItens.StylePriority.UseBorders = false;
            lblTituloTotalLiquidoDosItens.StylePriority.UseTextAlignment = false;
            lblTituloTotalLiquidoDosItens.Text = "Total líquido dos itens:";
            lblTituloTotalLiquidoDosItens.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // lblValorTotalLiquidoDosItens
            // 
            lblValorTotalLiquidoDosItens.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            lblValorTotalLiquidoDosItens.Dpi = 254F;
            lblValorTotalLiquidoDosItens.Font = new Font("Segoe UI Semibold", 12F);
            lblValorTotalLiquidoDosItens.LocationFloat = new DevExpress.Utils.PointFloat(1771.917F, 8.913297F);
            lblValorTotalLiquidoDosItens.Name = "lblValorTotalLiquidoDosItens";
            lblValorTotalLiquidoDosItens.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 10, 0, 0, 254F);
            lblValorTotalLiquidoDosItens.SizeF = new SizeF(328.0828F, 58.42F);
            lblValorTotalLiquidoDosItens.StylePriority.UseBorders = false;
            lblValorTotalLiquidoDosItens.StylePriority.UseFont = false;
            lblValorTotalLiquidoDosItens.StylePriority.UsePadding = false;
            lblValorTotalLiquidoDosItens.StylePriority.UseTextAlignment = false;
            xrSummary2.FormatString = "{0:n2}";
            lblValorTotalLiquidoDosItens.Summary = xrSummary2;
            lblValorTotalLiquidoDosItens.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel29
            // 
            xrLabel29.Borders = DevExpress.XtraPrinting.BorderSide.None;
            xrLabel29.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Total") });
            xrLabel29.Dpi = 254F;
            xrLabel29.LocationFloat = new DevExpress.Utils.PointFloat(1771.917F, 67.33334F);
            xrLabel29.Name = "xrLabel29";
            xrLabel29.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel29.SizeF = new SizeF(328.0831F, 71.64913F);
            xrLabel29.StylePriority.UseBorders = false;
            xrLabel29.StylePriority.UseTextAlignment = false;
            xrSummary3.FormatString = "{0:n2}";
            xrSummary3.Running = SummaryRunning.Group;
            xrLabel29.Summary = xrSummary3;
            xrLabel29.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel28
            // 
            xrLabel28.Borders = DevExpress.XtraPrinting.BorderSide.None;
            xrLabel28.Dpi = 254F;
            xrLabel28.LocationFloat = new DevExpress.Utils.PointFloat(1338F, 67.33334F);
            xrLabel28.Name = "xrLabel28";
            xrLabel28.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel28.SizeF = new SizeF(433.9167F, 71.64913F);
            xrLabel28.StylePriority.UseBorders = false;
            xrLabel28.StylePriority.UseTextAlignment = false;
            xrLabel28.Text = "Total movimentações:";
            xrLabel28.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // GroupHeader1
            // 
            GroupHeader1.Controls.AddRange(new XRControl[] { xrLabel33, xrLabel32, xrLabel119, xrLabel120, xrLabel30, xrLabel31, xrLabel121, xrLabel34, xrLabel35 });
            GroupHeader1.Dpi = 254F;
            GroupHeader1.GroupFields.AddRange(new GroupField[] {
                new GroupField("CnpjEmpresa", XRColumnSortOrder.Ascending),
                new GroupField("TipoMovimentacao", XRColumnSortOrder.Ascending),
                new GroupField("TipoMovimento", XRColumnSortOrder.Ascending),
                new GroupField("Finalidade", XRColumnSortOrder.Ascending),
                new GroupField("Vendedor", XRColumnSortOrder.Ascending) });
            GroupHeader1.HeightF = 175.26F;
            GroupHeader1.Name = "GroupHeader1";
            // 
            // xrLabel32
            // 
            xrLabel32.Borders = DevExpress.XtraPrinting.BorderSide.None;
            xrLabel32.Dpi = 254F;
            xrLabel32.Font = new Font("Segoe UI", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            xrLabel32.LocationFloat = new DevExpress.Utils.PointFloat(0F, 116.84F);
            xrLabel32.Name = "xrLabel32";
            xrLabel32.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel32.SizeF = new SizeF(231.457F, 58.42F);
            xrLabel32.StylePriority.UseBorders = false;
            xrLabel32.StylePriority.UseFont = false;
            xrLabel32.Text = "Vendedor:";
            // 
            // xrLabel119
            // 
            xrLabel119.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            xrLabel119.Dpi = 254F;
            xrLabel119.Font = new Font("Segoe UI", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            xrLabel119.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrLabel119.Name = "xrLabel119";
            xrLabel119.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel119.SizeF = new SizeF(216.9583F, 58.42F);
            xrLabel119.StylePriority.UseBorders = false;
            xrLabel119.StylePriority.UseFont = false;
            xrLabel119.Text = "Empresa:";
            // 
            // xrLabel120
            // 
            xrLabel120.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            xrLabel120.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "CnpjEmpresa") });
            xrLabel120.Dpi = 254F;
            xrLabel120.Font = new Font("Segoe UI", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            xrLabel120.LocationFloat = new DevExpress.Utils.PointFloat(216.9583F, 0F);
            xrLabel120.Name = "xrLabel120";
            xrLabel120.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel120.SizeF = new SizeF(445.8755F, 58.42F);
            xrLabel120.StylePriority.UseBorders = false;
            xrLabel120.StylePriority.UseFont = false;
            // 
            // xrLabel30
            // 
            xrLabel30.Borders = DevExpress.XtraPrinting.BorderSide.None;
            xrLabel30.Dpi = 254F;
            xrLabel30.Font = new Font("Segoe UI", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            xrLabel30.LocationFloat = new DevExpress.Utils.PointFloat(0F, 58.42001F);
            xrLabel30.Name = "xrLabel30";
            xrLabel30.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel30.SizeF = new SizeF(574.1458F, 58.42F);
            xrLabel30.StylePriority.UseBorders = false;
            xrLabel30.StylePriority.UseFont = false;
            xrLabel30.Text = "Origem da movimentação:";
            // 
            // xrLabel31
            // 
            xrLabel31.Borders = DevExpress.XtraPrinting.BorderSide.None;
            xrLabel31.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "TipoMovimentacao") });
            xrLabel31.Dpi = 254F;
            xrLabel31.Font = new Font("Segoe UI", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            xrLabel31.LocationFloat = new DevExpress.Utils.PointFloat(574.1458F, 58.42001F);
            xrLabel31.Name = "xrLabel31";
            xrLabel31.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel31.SizeF = new SizeF(893.0211F, 58.42F);
            xrLabel31.StylePriority.UseBorders = false;
            xrLabel31.StylePriority.UseFont = false;
            // 
            // xrLabel121
            // 
            xrLabel121.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            xrLabel121.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Empresa") });
            xrLabel121.Dpi = 254F;
            xrLabel121.Font = new Font("Segoe UI", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            xrLabel121.LocationFloat = new DevExpress.Utils.PointFloat(662.8337F, 0F);
            xrLabel121.Name = "xrLabel121";
            xrLabel121.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel121.SizeF = new SizeF(1437.166F, 58.42F);
            xrLabel121.StylePriority.UseBorders = false;
            xrLabel121.StylePriority.UseFont = false;
            // 
            // xrLabel34
            // 
            xrLabel34.Borders = DevExpress.XtraPrinting.BorderSide.None;
            xrLabel34.Dpi = 254F;
            xrLabel34.Font = new Font("Segoe UI", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            xrLabel34.LocationFloat = new DevExpress.Utils.PointFloat(1467.167F, 58.42001F);
            xrLabel34.Name = "xrLabel34";
            xrLabel34.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel34.SizeF = new SizeF(231.4569F, 58.42F);
            xrLabel34.StylePriority.UseBorders = false;
            xrLabel34.StylePriority.UseFont = false;
            xrLabel34.Text = "Natureza:";
            // 
            // xrLabel35
            // 
            xrLabel35.Borders = DevExpress.XtraPrinting.BorderSide.None;
            xrLabel35.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "NaturezaOperacao") });
            xrLabel35.Dpi = 254F;
            xrLabel35.Font = new Font("Segoe UI", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            xrLabel35.LocationFloat = new DevExpress.Utils.PointFloat(1698.624F, 58.42001F);
            xrLabel35.Name = "xrLabel35";
            xrLabel35.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel35.SizeF = new SizeF(401.3763F, 58.41999F);
            xrLabel35.StylePriority.UseBorders = false;
            xrLabel35.StylePriority.UseFont = false;
            // 
            // xrLabel33
            // 
            xrLabel33.Borders = DevExpress.XtraPrinting.BorderSide.None;
            xrLabel33.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "VendedorToText") });
            xrLabel33.Dpi = 254F;
            xrLabel33.Font = new Font("Segoe UI", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            xrLabel33.LocationFloat = new DevExpress.Utils.PointFloat(231.457F, 116.84F);
            xrLabel33.Name = "xrLabel33";
            xrLabel33.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel33.SizeF = new SizeF(1868.543F, 58.42F);
            xrLabel33.StylePriority.UseBorders = false;
            xrLabel33.StylePriority.UseFont = false;
            // 
            // bindingSource1
            // 
            bindingSource1.DataSource = typeof(MovimentacaoRelatorioBaseDto);
            // 
            // MovimentacoesPorVendedor
            // 
            Bands.AddRange(new Band[] { Detail, TopMargin, BottomMargin, DetailReport, GroupFooter2, GroupHeader1 });
            DataSource = bindingSource1;
            Dpi = 254F;
            Margins = new System.Drawing.Printing.Margins(0, 0, 0, 21);
            PageHeight = 2970;
            PageWidth = 2100;
            PaperKind = System.Drawing.Printing.PaperKind.A4;
            ReportUnit = ReportUnit.TenthsOfAMillimeter;
            Version = "15.2";
            ((ISupportInitialize)bindingSource1).EndInit();
            ((ISupportInitialize)this).EndInit();
        }
    }
}
