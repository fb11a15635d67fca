/*
 * Defines a filterable DevExpress report of load manifests (romaneios de carga). The constructor
 * registers a vendor picker, two dates and a situation combo in `Parametros`. `ObterRelatorio`
 * later reads those same view models, asks the WCF module service for one
 * `RomaneioCargaResumoRelatorioDto` and binds it as the report's data source. The subtitle is
 * built from the same parameter state, so it reflects whatever values the user picked before
 * generation. `InitializeComponent` lays out four nested detail reports over the DTO's lists:
 * manifests, movements, products and volumes, printed in that order by their `Level` values 0 to
 * 3.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Threading.Tasks;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Report.Events;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels.Tipos;

namespace Otus.Modulo.Relatorios.Reports.RomaneioCarga
{
    public class RomaneiosCargaPorPeriodoSituacaoEVendedor : XtraReport, IRelatorioParametros, IRelatorioGeracaoAutomatica
    {
        /// <summary>
        /// Filled once by the constructor in a fixed order: vendor, start date, end date,
        /// situation.
        /// </summary>
        public IList<TipoViewModelBase> Parametros { get; protected set; } = new List<TipoViewModelBase>();

        /// <summary>
        /// Read both when querying the service and when composing the subtitle.
        /// </summary>
        private readonly SelecaoValidacaoViewModel<PessoaDto> _vendedor;
        private readonly DataViewModel _dataInicial;
        private readonly DataViewModel _dataFinal;
        private readonly ComboBoxViewModel _situacaoComboBox;

        public RomaneiosCargaPorPeriodoSituacaoEVendedor()
        {
            InitializeComponent();

            // Validation accepts a person only when `Fisica.Vendedor` is not the `VendedorDtoNull`
            // marker; otherwise the given message is shown.
            _vendedor = new SelecaoValidacaoViewModel<PessoaDto>(new SelecaoDto
            {
                Titulo = "Vendedor"
            }, "PessoaListaView", new ValidateParameterPessoa<PessoaDto>(x => !x.Fisica.Vendedor.Is<VendedorDtoNull>(), "Selecione uma pessoa do tipo 'Vendedor'!", TipoPessoaCadastro.Vendedor, System.Windows.HorizontalAlignment.Center), true);
            Parametros.Add(_vendedor);

            _dataInicial = new DataViewModel(new TipoDto
            {
                Titulo = "Data inicial"
            });
            Parametros.Add(_dataInicial);

            _dataFinal = new DataViewModel(new TipoDto
            {
                Titulo = "Data final"
            });
            Parametros.Add(_dataFinal);

            // The code chosen here is what the service receives as the situation filter: 1 for
            // Aguardando, 2 for Concluído.
            var situacaoDisponiveis = new List<CodigoDescricaoDto>
            {
                new CodigoDescricaoDto
                {
                    Codigo = 1,
                    Descricao = "Aguardando"
                },
                new CodigoDescricaoDto
                {
                    Codigo = 2,
                    Descricao = "Concluído"
                }
            };
            _situacaoComboBox = new ComboBoxViewModel(new ComboBoxDto
            {
                Titulo = "Situação",
                Opcoes = situacaoDisponiveis
            }, "");
            Parametros.Add(_situacaoComboBox);
        }

        public string TituloRelatorio
        {
            get { return "Romaneios de carga"; }
        }

        public string SubTituloRelatorio
        {
            get
            {
                // Dates print as day/month/year with no time. The situation text comes from the
                // selected item's `Descricao`, not its code.
                string subTitulo = string.Format("Filtrado por situação: {0}. De {1:dd/MM/yyyy} até {2:dd/MM/yyyy}.", _situacaoComboBox.ComboBox.ItemSelecionado.Descricao, _dataInicial.DataHora, _dataFinal.DataHora);
                // An empty `Referencia` means no vendor was chosen, so the vendor suffix is left
                // off.
                if (!string.IsNullOrEmpty(_vendedor.Referencia))
                {
                    subTitulo += string.Format(" Do vendedor: {0}", _vendedor.DescricaoReferencia);
                }

                return subTitulo;
            }

            // Intentionally discards assignments; the subtitle is always derived from the current
            // parameters.
            set { }
        }

        public bool Retrato
        {
            get { return true; }
        }

        /// <summary>
        /// Must be called after the parameters are set, because they are read at call time. The
        /// service result replaces the design-time `bindingSource1` data source with a one-element
        /// list. The zero-height main `Detail` band prints nothing for that single record; its
        /// nested bands render its collections. Returning `this` hands the populated report back to
        /// the caller.
        /// </summary>
        public async Task<XtraReport> ObterRelatorio()
        {
            // An empty vendor reference is passed through as is; the service call carries the same
            // four filters that the subtitle describes.
            var resultado = await DadosSistema.GetService()
                .Canal<IRomaneioCargaModuleService, Task<RomaneioCargaResumoRelatorioDto>>(service =>
                    service.ObterRomaneiosCargaPorPeriodoSituacaoEVendedor(
                        _dataInicial.DataHora,
                        _dataFinal.DataHora,
                        _vendedor.Referencia,
                        _situacaoComboBox.ComboBox.ItemSelecionado.Codigo));

            DataSource = new List<RomaneioCargaResumoRelatorioDto>
            {
                resultado
            };

            return this;
        }

        public string DescricaoDetalhada
        {
            get { return "Relação de romaneios de carga por período, com filtro por vendedor e situação."; }
        }

        private bool _favorito;
        public bool Favorito
        {
            get { return _favorito; }
            // Publishes `FavoritouRelatorioEvent` on every assignment, even when the value does
            // not change.
            set
            {
                _favorito = value;
                DadosSistema.GetEventPublisher().Publish(new FavoritouRelatorioEvent(this, value));
            }
        }

        /// <summary>
        /// Owns `bindingSource1`, which is created with this container, and is disposed in
        /// `Dispose`.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private System.Windows.Forms.BindingSource bindingSource1;
        private DetailReportBand detailItens;
        private DetailBand Detail1;
        private XRLabel xrLabel5;
        private XRLabel xrLabel4;
        private XRLabel xrLabel3;
        private XRLabel xrLabel2;
        private XRLabel xrLabel1;
        private GroupHeaderBand groupItens;
        private XRLabel xrLabel10;
        private XRLabel xrLabel9;
        private XRLabel xrLabel8;
        private XRLabel xrLabel7;
        private XRLabel xrLabel6;
        private DetailReportBand detailVolumes;
        private DetailBand Detail2;
        private XRLabel xrLabel16;
        private XRLabel xrLabel15;
        private XRLabel xrLabel14;
        private XRLabel xrLabel13;
        private XRLabel xrLabel12;
        private XRLabel xrLabel11;
        private GroupHeaderBand groupVolumes;
        private XRLabel xrLabel22;
        private XRLabel xrLabel21;
        private XRLabel xrLabel20;
        private XRLabel xrLabel19;
        private XRLabel xrLabel18;
        private XRLabel xrLabel17;
        private XRLabel xrLabel23;
        private XRLabel xrLabel24;
        private DetailReportBand detailMovimentacoesReferenciadas;
        private DetailBand Detail3;
        private GroupHeaderBand GroupHeader3;
        private XRLabel xrLabel28;
        private GroupFooterBand GroupFooter1;
        private GroupFooterBand GroupFooter2;
        private XRLabel xrLabel32;
        private XRLabel xrLabel31;
        private XRLabel xrLabel34;
        private XRLabel xrLabel33;
        private XRLine xrLine3;
        private XRLine xrLine4;
        private XRLabel xrLabel29;
        private XRLabel xrLabel30;
        private XRLabel xrLabel37;
        private XRLabel xrLabel36;
        private XRLabel xrLabel35;
        private DetailReportBand detailRomaneios;
        private DetailBand Detail4;
        private GroupHeaderBand GroupHeader1;
        private XRLabel xrLabel46;
        private XRLabel xrLabel45;
        private XRLabel xrLabel38;
        private XRLabel xrLabel39;
        private XRLabel xrLabel40;
        private XRLabel xrLabel41;
        private XRTable xrTable1;
        private XRTableRow xrTableRow1;
        private XRTableCell xrTableCell1;
        private XRTableCell xrTableCell2;
        private XRTableCell xrTableCell3;
        private XRTableCell xrTableCell4;
        private XRTableCell xrTableCell5;
        private XRTable xrTable2;
        private XRTableRow xrTableRow2;
        private XRTableCell xrTableCell6;
        private XRTableCell xrTableCell7;
        private XRTableCell xrTableCell8;
        private XRTableCell xrTableCell9;
        private XRLabel xrLabel25;
        private GroupFooterBand GroupFooter3;
        private XRLabel xrLabel26;
        private XRLabel xrLabel27;
        private XRTableCell xrTableCell10;
        private XRLabel xrLabel42;
        private XRLabel xrLabel43;

        /// <summary>
        /// Disposes the component container only on an explicit dispose, then always lets
        /// `XtraReport` release its own resources.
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
        /// Units are tenths of a millimetre at 254 DPI, on a custom 1902 × 2794 page with zero side
        /// margins. Every table row is about 1895.79 wide, which fits inside the 1902 page width.
        /// Each group footer label uses a group-running summary, so it totals its column over its
        /// own list only; for example, it totals `Volumes.PesoBruto` across the volumes of one
        /// load.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            XRSummary xrSummary1 = new XRSummary();
            XRSummary xrSummary2 = new XRSummary();
            XRSummary xrSummary3 = new XRSummary();
            XRSummary xrSummary4 = new XRSummary();
            XRSummary xrSummary5 = new XRSummary();
            XRSummary xrSummary6 = new XRSummary();
            XRSummary xrSummary7 = new XRSummary();
            XRSummary xrSummary8 = new XRSummary();
            XRSummary xrSummary9 = new XRSummary();
            Detail = new DetailBand();
            TopMargin = new TopMarginBand();
            BottomMargin = new BottomMarginBand();
            detailItens = new DetailReportBand();
            Detail1 = new DetailBand();
            xrLine3 = new XRLine();
            xrLabel32 = new XRLabel();
            xrLabel5 = new XRLabel();
            xrLabel4 = new XRLabel();
            xrLabel3 = new XRLabel();
            xrLabel2 = new XRLabel();
            xrLabel1 = new XRLabel();
            groupItens = new GroupHeaderBand();
            xrLabel31 = new XRLabel();
            xrLabel23 = new XRLabel();
            xrLabel10 = new XRLabel();
            xrLabel9 = new XRLabel();
            xrLabel8 = new XRLabel();
            xrLabel7 = new XRLabel();
            xrLabel6 = new XRLabel();
            GroupFooter1 = new GroupFooterBand();
            xrLabel34 = new XRLabel();
            xrLabel33 = new XRLabel();
            bindingSource1 = new System.Windows.Forms.BindingSource(components);
            detailVolumes = new DetailReportBand();
            Detail2 = new DetailBand();
            xrLine4 = new XRLine();
            xrLabel16 = new XRLabel();
            xrLabel15 = new XRLabel();
            xrLabel14 = new XRLabel();
            xrLabel13 = new XRLabel();
            xrLabel12 = new XRLabel();
            xrLabel11 = new XRLabel();
            groupVolumes = new GroupHeaderBand();
            xrLabel24 = new XRLabel();
            xrLabel22 = new XRLabel();
            xrLabel21 = new XRLabel();
            xrLabel20 = new XRLabel();
            xrLabel19 = new XRLabel();
            xrLabel18 = new XRLabel();
            xrLabel17 = new XRLabel();
            GroupFooter2 = new GroupFooterBand();
            xrLabel27 = new XRLabel();
            xrLabel29 = new XRLabel();
            xrLabel30 = new XRLabel();
            detailMovimentacoesReferenciadas = new DetailReportBand();
            Detail3 = new DetailBand();
            xrTable2 = new XRTable();
            xrTableRow2 = new XRTableRow();
            xrTableCell6 = new XRTableCell();
            xrTableCell7 = new XRTableCell();
            xrTableCell8 = new XRTableCell();
            xrTableCell10 = new XRTableCell();
            xrTableCell9 = new XRTableCell();
            GroupHeader3 = new GroupHeaderBand();
            xrLabel42 = new XRLabel();
            xrLabel25 = new XRLabel();
            xrLabel37 = new XRLabel();
            xrLabel36 = new XRLabel();
            xrLabel35 = new XRLabel();
            xrLabel28 = new XRLabel();
            GroupFooter3 = new GroupFooterBand();
            xrLabel43 = new XRLabel();
            xrLabel26 = new XRLabel();
            detailRomaneios = new DetailReportBand();
            Detail4 = new DetailBand();
            xrTable1 = new XRTable();
            xrTableRow1 = new XRTableRow();
            xrTableCell1 = new XRTableCell();
            xrTableCell2 = new XRTableCell();
            xrTableCell3 = new XRTableCell();
            xrTableCell4 = new XRTableCell();
            xrTableCell5 = new XRTableCell();
            GroupHeader1 = new GroupHeaderBand();
            xrLabel46 = new XRLabel();
            xrLabel45 = new XRLabel();
            xrLabel38 = new XRLabel();
            xrLabel39 = new XRLabel();
            xrLabel40 = new XRLabel();
            xrLabel41 = new XRLabel();
            ((System.ComponentModel.ISupportInitialize)bindingSource1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)xrTable2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)xrTable1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this).BeginInit();
            // 
            // Detail
            // 
            Detail.Dpi = 254F;
            Detail.Font = new Font("Segoe UI", 12F);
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
            BottomMargin.HeightF = 33.18418F;
            BottomMargin.Name = "BottomMargin";
            BottomMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            BottomMargin.TextAlignment = TextAlignment.TopLeft;
            // 
            // detailItens
            // 
            detailItens.Bands.AddRange(new Band[] { Detail1, groupItens, GroupFooter1 });
            detailItens.DataMember = "Itens";
            detailItens.DataSource = bindingSource1;
            detailItens.Dpi = 254F;
            detailItens.Level = 2;
            detailItens.Name = "detailItens";
            // 
            // Detail1
            // 
            Detail1.Controls.AddRange(new XRControl[] { xrLine3, xrLabel32, xrLabel5, xrLabel4, xrLabel3, xrLabel2, xrLabel1 });
            Detail1.Dpi = 254F;
            Detail1.Font = new Font("Segoe UI", 12F);
            Detail1.HeightF = 55F;
            Detail1.Name = "Detail1";
            Detail1.StylePriority.UseFont = false;
            // 
            // xrLine3
            // 
            xrLine3.BorderDashStyle = BorderDashStyle.Dot;
            xrLine3.Borders = BorderSide.None;
            xrLine3.Dpi = 254F;
            xrLine3.LineStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            xrLine3.LineWidth = 3;
            xrLine3.LocationFloat = new PointFloat(0F, 50F);
            xrLine3.Name = "xrLine3";
            xrLine3.SizeF = new SizeF(1895.792F, 5F);
            xrLine3.StylePriority.UseBorderDashStyle = false;
            xrLine3.StylePriority.UseBorders = false;
            // 
            // xrLabel32
            // 
            xrLabel32.Borders = BorderSide.Right;
            xrLabel32.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Itens.TotalPesoBruto", "{0:0.00#}") });
            xrLabel32.Dpi = 254F;
            xrLabel32.Font = new Font("Segoe UI", 10F);
            xrLabel32.LocationFloat = new PointFloat(1376.125F, 0F);
            xrLabel32.Name = "xrLabel32";
            xrLabel32.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel32.SizeF = new SizeF(230.1874F, 50F);
            xrLabel32.StylePriority.UseBorders = false;
            xrLabel32.StylePriority.UseFont = false;
            xrLabel32.StylePriority.UseTextAlignment = false;
            xrSummary1.FormatString = "{0:0.00##}";
            xrLabel32.Summary = xrSummary1;
            xrLabel32.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel5
            // 
            xrLabel5.Borders = BorderSide.Right;
            xrLabel5.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Itens.UnidadeMedida") });
            xrLabel5.Dpi = 254F;
            xrLabel5.Font = new Font("Segoe UI", 10F);
            xrLabel5.LocationFloat = new PointFloat(1780.938F, 0F);
            xrLabel5.Name = "xrLabel5";
            xrLabel5.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel5.SizeF = new SizeF(114.853F, 50F);
            xrLabel5.StylePriority.UseBorders = false;
            xrLabel5.StylePriority.UseFont = false;
            xrLabel5.StylePriority.UseTextAlignment = false;
            xrLabel5.Text = "xrLabel5";
            xrLabel5.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel4
            // 
            xrLabel4.Borders = BorderSide.Right;
            xrLabel4.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Itens.Quantidade", "{0:0.####}") });
            xrLabel4.Dpi = 254F;
            xrLabel4.Font = new Font("Segoe UI", 10F);
            xrLabel4.LocationFloat = new PointFloat(1606.313F, 0F);
            xrLabel4.Name = "xrLabel4";
            xrLabel4.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel4.SizeF = new SizeF(174.6255F, 50F);
            xrLabel4.StylePriority.UseBorders = false;
            xrLabel4.StylePriority.UseFont = false;
            xrLabel4.StylePriority.UseTextAlignment = false;
            xrSummary2.FormatString = "{0:0.00##}";
            xrLabel4.Summary = xrSummary2;
            xrLabel4.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel3
            // 
            xrLabel3.Borders = BorderSide.Right;
            xrLabel3.CanGrow = false;
            xrLabel3.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Itens.Localizacao") });
            xrLabel3.Dpi = 254F;
            xrLabel3.Font = new Font("Segoe UI", 10F);
            xrLabel3.LocationFloat = new PointFloat(1042.75F, 0F);
            xrLabel3.Name = "xrLabel3";
            xrLabel3.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel3.SizeF = new SizeF(333.375F, 50F);
            xrLabel3.StylePriority.UseBorders = false;
            xrLabel3.StylePriority.UseFont = false;
            xrLabel3.Text = "xrLabel3";
            xrLabel3.WordWrap = false;
            // 
            // xrLabel2
            // 
            xrLabel2.Borders = BorderSide.Right;
            xrLabel2.CanGrow = false;
            xrLabel2.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Itens.ProdutoDescricao") });
            xrLabel2.Dpi = 254F;
            xrLabel2.Font = new Font("Segoe UI", 10F);
            xrLabel2.LocationFloat = new PointFloat(227.5417F, 0F);
            xrLabel2.Name = "xrLabel2";
            xrLabel2.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel2.SizeF = new SizeF(815.2083F, 50F);
            xrLabel2.StylePriority.UseBorders = false;
            xrLabel2.StylePriority.UseFont = false;
            xrLabel2.Text = "xrLabel2";
            xrLabel2.WordWrap = false;
            // 
            // xrLabel1
            // 
            xrLabel1.Borders = BorderSide.Left | BorderSide.Right;
            xrLabel1.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Itens.CodigoInterno") });
            xrLabel1.Dpi = 254F;
            xrLabel1.Font = new Font("Segoe UI", 10F);
            xrLabel1.LocationFloat = new PointFloat(0F, 0F);
            xrLabel1.Name = "xrLabel1";
            xrLabel1.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel1.SizeF = new SizeF(227.54F, 50F);
            xrLabel1.StylePriority.UseBorders = false;
            xrLabel1.StylePriority.UseFont = false;
            xrLabel1.Text = "xrLabel1";
            // 
            // groupItens
            // 
            groupItens.Controls.AddRange(new XRControl[] { xrLabel31, xrLabel23, xrLabel10, xrLabel9, xrLabel8, xrLabel7, xrLabel6 });
            groupItens.Dpi = 254F;
            groupItens.Font = new Font("Segoe UI", 12F);
            groupItens.HeightF = 135.84F;
            groupItens.Name = "groupItens";
            groupItens.StylePriority.UseFont = false;
            // 
            // xrLabel31
            // 
            xrLabel31.Borders = BorderSide.Right | BorderSide.Bottom;
            xrLabel31.Dpi = 254F;
            xrLabel31.Font = new Font("Segoe UI Semibold", 12F);
            xrLabel31.LocationFloat = new PointFloat(1376.125F, 77.42F);
            xrLabel31.Name = "xrLabel31";
            xrLabel31.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel31.SizeF = new SizeF(230.1874F, 58.42001F);
            xrLabel31.StylePriority.UseBorders = false;
            xrLabel31.StylePriority.UseFont = false;
            xrLabel31.StylePriority.UseTextAlignment = false;
            xrLabel31.Text = "Peso bruto";
            xrLabel31.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel23
            // 
            xrLabel23.BackColor = Color.Gainsboro;
            xrLabel23.Borders = BorderSide.Left | BorderSide.Top | BorderSide.Right;
            xrLabel23.Dpi = 254F;
            xrLabel23.LocationFloat = new PointFloat(0F, 19F);
            xrLabel23.Name = "xrLabel23";
            xrLabel23.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel23.SizeF = new SizeF(1895.791F, 58.42F);
            xrLabel23.StylePriority.UseBackColor = false;
            xrLabel23.StylePriority.UseBorders = false;
            xrLabel23.Text = "Produtos";
            // 
            // xrLabel10
            // 
            xrLabel10.Borders = BorderSide.Right | BorderSide.Bottom;
            xrLabel10.Dpi = 254F;
            xrLabel10.Font = new Font("Segoe UI Semibold", 12F);
            xrLabel10.LocationFloat = new PointFloat(1780.938F, 77.42F);
            xrLabel10.Name = "xrLabel10";
            xrLabel10.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel10.SizeF = new SizeF(114.853F, 58.42001F);
            xrLabel10.StylePriority.UseBorders = false;
            xrLabel10.StylePriority.UseFont = false;
            xrLabel10.StylePriority.UseTextAlignment = false;
            xrLabel10.Text = "UN";
            xrLabel10.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel9
            // 
            xrLabel9.Borders = BorderSide.Right | BorderSide.Bottom;
            xrLabel9.Dpi = 254F;
            xrLabel9.Font = new Font("Segoe UI Semibold", 12F);
            xrLabel9.LocationFloat = new PointFloat(1606.313F, 77.42F);
            xrLabel9.Name = "xrLabel9";
            xrLabel9.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel9.SizeF = new SizeF(174.6255F, 58.42001F);
            xrLabel9.StylePriority.UseBorders = false;
            xrLabel9.StylePriority.UseFont = false;
            xrLabel9.StylePriority.UseTextAlignment = false;
            xrLabel9.Text = "Qtde";
            xrLabel9.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel8
            // 
            xrLabel8.Borders = BorderSide.Right | BorderSide.Bottom;
            xrLabel8.Dpi = 254F;
            xrLabel8.Font = new Font("Segoe UI Semibold", 12F);
            xrLabel8.LocationFloat = new PointFloat(1042.75F, 77.42F);
            xrLabel8.Name = "xrLabel8";
            xrLabel8.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel8.SizeF = new SizeF(333.375F, 58.42F);
            xrLabel8.StylePriority.UseBorders = false;
            xrLabel8.StylePriority.UseFont = false;
            xrLabel8.Text = "Localização";
            // 
            // xrLabel7
            // 
            xrLabel7.Borders = BorderSide.Right | BorderSide.Bottom;
            xrLabel7.Dpi = 254F;
            xrLabel7.Font = new Font("Segoe UI Semibold", 12F);
            xrLabel7.LocationFloat = new PointFloat(227.5417F, 77.42F);
            xrLabel7.Multiline = true;
            xrLabel7.Name = "xrLabel7";
            xrLabel7.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel7.SizeF = new SizeF(815.2083F, 58.42F);
            xrLabel7.StylePriority.UseBorders = false;
            xrLabel7.StylePriority.UseFont = false;
            xrLabel7.Text = "Descrição";
            // 
            // xrLabel6
            // 
            xrLabel6.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            xrLabel6.Dpi = 254F;
            xrLabel6.Font = new Font("Segoe UI Semibold", 12F);
            xrLabel6.LocationFloat = new PointFloat(0F, 77.42F);
            xrLabel6.Name = "xrLabel6";
            xrLabel6.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel6.SizeF = new SizeF(227.5417F, 58.42F);
            xrLabel6.StylePriority.UseBorders = false;
            xrLabel6.StylePriority.UseFont = false;
            xrLabel6.Text = "Código";
            // 
            // GroupFooter1
            // 
            GroupFooter1.Controls.AddRange(new XRControl[] { xrLabel34, xrLabel33 });
            GroupFooter1.Dpi = 254F;
            GroupFooter1.Font = new Font("Segoe UI", 12F);
            GroupFooter1.HeightF = 69.94088F;
            GroupFooter1.Name = "GroupFooter1";
            GroupFooter1.StylePriority.UseFont = false;
            // 
            // xrLabel34
            // 
            xrLabel34.Borders = BorderSide.Top | BorderSide.Right | BorderSide.Bottom;
            xrLabel34.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Itens.Quantidade") });
            xrLabel34.Dpi = 254F;
            xrLabel34.LocationFloat = new PointFloat(1606.313F, 0F);
            xrLabel34.Name = "xrLabel34";
            xrLabel34.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel34.SizeF = new SizeF(174.6255F, 63.71167F);
            xrLabel34.StylePriority.UseBorders = false;
            xrLabel34.StylePriority.UseTextAlignment = false;
            xrSummary3.FormatString = "{0:0.####}";
            xrSummary3.Running = SummaryRunning.Group;
            xrLabel34.Summary = xrSummary3;
            xrLabel34.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel33
            // 
            xrLabel33.Borders = BorderSide.All;
            xrLabel33.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Itens.TotalPesoBruto") });
            xrLabel33.Dpi = 254F;
            xrLabel33.LocationFloat = new PointFloat(1376.125F, 0F);
            xrLabel33.Name = "xrLabel33";
            xrLabel33.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel33.SizeF = new SizeF(230.1874F, 63.71167F);
            xrLabel33.StylePriority.UseBorders = false;
            xrLabel33.StylePriority.UseTextAlignment = false;
            xrSummary4.FormatString = "{0:0.00#}";
            xrSummary4.Running = SummaryRunning.Group;
            xrLabel33.Summary = xrSummary4;
            xrLabel33.TextAlignment = TextAlignment.TopCenter;
            // 
            // bindingSource1
            // 
            bindingSource1.DataSource = typeof(RomaneioCargaResumoRelatorioDto);
            // 
            // detailVolumes
            // 
            detailVolumes.Bands.AddRange(new Band[] { Detail2, groupVolumes, GroupFooter2 });
            detailVolumes.DataMember = "Volumes";
            detailVolumes.Dpi = 254F;
            detailVolumes.Level = 3;
            detailVolumes.Name = "detailVolumes";
            // 
            // Detail2
            // 
            Detail2.Controls.AddRange(new XRControl[] { xrLine4, xrLabel16, xrLabel15, xrLabel14, xrLabel13, xrLabel12, xrLabel11 });
            Detail2.Dpi = 254F;
            Detail2.Font = new Font("Segoe UI", 12F);
            Detail2.HeightF = 55F;
            Detail2.Name = "Detail2";
            Detail2.StylePriority.UseFont = false;
            // 
            // xrLine4
            // 
            xrLine4.BorderDashStyle = BorderDashStyle.Dot;
            xrLine4.Borders = BorderSide.None;
            xrLine4.Dpi = 254F;
            xrLine4.LineStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            xrLine4.LineWidth = 3;
            xrLine4.LocationFloat = new PointFloat(0F, 50F);
            xrLine4.Name = "xrLine4";
            xrLine4.SizeF = new SizeF(1895.791F, 5F);
            xrLine4.StylePriority.UseBorderDashStyle = false;
            xrLine4.StylePriority.UseBorders = false;
            // 
            // xrLabel16
            // 
            xrLabel16.Borders = BorderSide.Right;
            xrLabel16.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Volumes.PesoLiquido", "{0:0.00##}") });
            xrLabel16.Dpi = 254F;
            xrLabel16.Font = new Font("Segoe UI", 10F);
            xrLabel16.LocationFloat = new PointFloat(1646F, 0F);
            xrLabel16.Name = "xrLabel16";
            xrLabel16.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel16.SizeF = new SizeF(249.7909F, 50F);
            xrLabel16.StylePriority.UseBorders = false;
            xrLabel16.StylePriority.UseFont = false;
            xrLabel16.StylePriority.UseTextAlignment = false;
            xrLabel16.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel15
            // 
            xrLabel15.Borders = BorderSide.Right;
            xrLabel15.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Volumes.PesoBruto", "{0:0.00##}") });
            xrLabel15.Dpi = 254F;
            xrLabel15.Font = new Font("Segoe UI", 10F);
            xrLabel15.LocationFloat = new PointFloat(1392F, 0F);
            xrLabel15.Name = "xrLabel15";
            xrLabel15.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel15.SizeF = new SizeF(254F, 50F);
            xrLabel15.StylePriority.UseBorders = false;
            xrLabel15.StylePriority.UseFont = false;
            xrLabel15.StylePriority.UseTextAlignment = false;
            xrLabel15.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel14
            // 
            xrLabel14.Borders = BorderSide.Right;
            xrLabel14.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Volumes.Quantidade") });
            xrLabel14.Dpi = 254F;
            xrLabel14.Font = new Font("Segoe UI", 10F);
            xrLabel14.LocationFloat = new PointFloat(1138F, 0F);
            xrLabel14.Name = "xrLabel14";
            xrLabel14.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel14.SizeF = new SizeF(254F, 50F);
            xrLabel14.StylePriority.UseBorders = false;
            xrLabel14.StylePriority.UseFont = false;
            xrLabel14.StylePriority.UseTextAlignment = false;
            xrLabel14.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel13
            // 
            xrLabel13.Borders = BorderSide.Right;
            xrLabel13.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Volumes.Marca") });
            xrLabel13.Dpi = 254F;
            xrLabel13.Font = new Font("Segoe UI", 10F);
            xrLabel13.LocationFloat = new PointFloat(762F, 0F);
            xrLabel13.Name = "xrLabel13";
            xrLabel13.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel13.SizeF = new SizeF(376F, 50F);
            xrLabel13.StylePriority.UseBorders = false;
            xrLabel13.StylePriority.UseFont = false;
            // 
            // xrLabel12
            // 
            xrLabel12.Borders = BorderSide.Right;
            xrLabel12.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Volumes.Especie") });
            xrLabel12.Dpi = 254F;
            xrLabel12.Font = new Font("Segoe UI", 10F);
            xrLabel12.LocationFloat = new PointFloat(254F, 0F);
            xrLabel12.Name = "xrLabel12";
            xrLabel12.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel12.SizeF = new SizeF(508F, 50F);
            xrLabel12.StylePriority.UseBorders = false;
            xrLabel12.StylePriority.UseFont = false;
            // 
            // xrLabel11
            // 
            xrLabel11.Borders = BorderSide.Left | BorderSide.Right;
            xrLabel11.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Volumes.Numeracao") });
            xrLabel11.Dpi = 254F;
            xrLabel11.Font = new Font("Segoe UI", 10F);
            xrLabel11.LocationFloat = new PointFloat(0F, 0F);
            xrLabel11.Name = "xrLabel11";
            xrLabel11.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel11.SizeF = new SizeF(254F, 50F);
            xrLabel11.StylePriority.UseBorders = false;
            xrLabel11.StylePriority.UseFont = false;
            // 
            // groupVolumes
            // 
            groupVolumes.Controls.AddRange(new XRControl[] { xrLabel24, xrLabel22, xrLabel21, xrLabel20, xrLabel19, xrLabel18, xrLabel17 });
            groupVolumes.Dpi = 254F;
            groupVolumes.Font = new Font("Segoe UI", 12F);
            groupVolumes.HeightF = 135.84F;
            groupVolumes.Name = "groupVolumes";
            groupVolumes.StylePriority.UseFont = false;
            // 
            // xrLabel24
            // 
            xrLabel24.BackColor = Color.Gainsboro;
            xrLabel24.Borders = BorderSide.Left | BorderSide.Top | BorderSide.Right;
            xrLabel24.Dpi = 254F;
            xrLabel24.LocationFloat = new PointFloat(0F, 19F);
            xrLabel24.Name = "xrLabel24";
            xrLabel24.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel24.SizeF = new SizeF(1895.791F, 58.42F);
            xrLabel24.StylePriority.UseBackColor = false;
            xrLabel24.StylePriority.UseBorders = false;
            xrLabel24.Text = "Volumes";
            // 
            // xrLabel22
            // 
            xrLabel22.Borders = BorderSide.Right | BorderSide.Bottom;
            xrLabel22.Dpi = 254F;
            xrLabel22.Font = new Font("Segoe UI Semibold", 12F);
            xrLabel22.LocationFloat = new PointFloat(1646F, 77.42F);
            xrLabel22.Name = "xrLabel22";
            xrLabel22.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel22.SizeF = new SizeF(249.791F, 58.42F);
            xrLabel22.StylePriority.UseBorders = false;
            xrLabel22.StylePriority.UseFont = false;
            xrLabel22.StylePriority.UseTextAlignment = false;
            xrLabel22.Text = "Peso líquido";
            xrLabel22.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel21
            // 
            xrLabel21.Borders = BorderSide.Right | BorderSide.Bottom;
            xrLabel21.Dpi = 254F;
            xrLabel21.Font = new Font("Segoe UI Semibold", 12F);
            xrLabel21.LocationFloat = new PointFloat(1392F, 77.42F);
            xrLabel21.Name = "xrLabel21";
            xrLabel21.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel21.SizeF = new SizeF(254F, 58.42F);
            xrLabel21.StylePriority.UseBorders = false;
            xrLabel21.StylePriority.UseFont = false;
            xrLabel21.StylePriority.UseTextAlignment = false;
            xrLabel21.Text = "Peso bruto";
            xrLabel21.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel20
            // 
            xrLabel20.Borders = BorderSide.Right | BorderSide.Bottom;
            xrLabel20.Dpi = 254F;
            xrLabel20.Font = new Font("Segoe UI Semibold", 12F);
            xrLabel20.LocationFloat = new PointFloat(1138F, 77.42F);
            xrLabel20.Name = "xrLabel20";
            xrLabel20.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel20.SizeF = new SizeF(254F, 58.42F);
            xrLabel20.StylePriority.UseBorders = false;
            xrLabel20.StylePriority.UseFont = false;
            xrLabel20.StylePriority.UseTextAlignment = false;
            xrLabel20.Text = "Quantidade";
            xrLabel20.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel19
            // 
            xrLabel19.Borders = BorderSide.Right | BorderSide.Bottom;
            xrLabel19.Dpi = 254F;
            xrLabel19.Font = new Font("Segoe UI Semibold", 12F);
            xrLabel19.LocationFloat = new PointFloat(762F, 77.42F);
            xrLabel19.Name = "xrLabel19";
            xrLabel19.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel19.SizeF = new SizeF(376.0001F, 58.42F);
            xrLabel19.StylePriority.UseBorders = false;
            xrLabel19.StylePriority.UseFont = false;
            xrLabel19.Text = "Marca";
            // 
            // xrLabel18
            // 
            xrLabel18.Borders = BorderSide.Right | BorderSide.Bottom;
            xrLabel18.Dpi = 254F;
            xrLabel18.Font = new Font("Segoe UI Semibold", 12F);
            xrLabel18.LocationFloat = new PointFloat(253.9999F, 77.42F);
            xrLabel18.Name = "xrLabel18";
            xrLabel18.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel18.SizeF = new SizeF(508F, 58.42F);
            xrLabel18.StylePriority.UseBorders = false;
            xrLabel18.StylePriority.UseFont = false;
            xrLabel18.Text = "Espécie";
            // 
            // xrLabel17
            // 
            xrLabel17.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            xrLabel17.Dpi = 254F;
            xrLabel17.Font = new Font("Segoe UI Semibold", 12F);
            xrLabel17.LocationFloat = new PointFloat(0F, 77.42F);
            xrLabel17.Name = "xrLabel17";
            xrLabel17.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel17.SizeF = new SizeF(254F, 58.42F);
            xrLabel17.StylePriority.UseBorders = false;
            xrLabel17.StylePriority.UseFont = false;
            xrLabel17.Text = "Número";
            // 
            // GroupFooter2
            // 
            GroupFooter2.Controls.AddRange(new XRControl[] { xrLabel27, xrLabel29, xrLabel30 });
            GroupFooter2.Dpi = 254F;
            GroupFooter2.HeightF = 70.00333F;
            GroupFooter2.Name = "GroupFooter2";
            // 
            // xrLabel27
            // 
            xrLabel27.Borders = BorderSide.All;
            xrLabel27.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Volumes.Quantidade") });
            xrLabel27.Dpi = 254F;
            xrLabel27.Font = new Font("Segoe UI", 12F);
            xrLabel27.LocationFloat = new PointFloat(1138F, 0F);
            xrLabel27.Name = "xrLabel27";
            xrLabel27.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel27.SizeF = new SizeF(254F, 63.71167F);
            xrLabel27.StylePriority.UseBorders = false;
            xrLabel27.StylePriority.UseFont = false;
            xrLabel27.StylePriority.UseTextAlignment = false;
            xrSummary5.Running = SummaryRunning.Group;
            xrLabel27.Summary = xrSummary5;
            xrLabel27.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel29
            // 
            xrLabel29.Borders = BorderSide.Top | BorderSide.Right | BorderSide.Bottom;
            xrLabel29.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Volumes.PesoBruto") });
            xrLabel29.Dpi = 254F;
            xrLabel29.Font = new Font("Segoe UI", 12F);
            xrLabel29.LocationFloat = new PointFloat(1392F, 0F);
            xrLabel29.Name = "xrLabel29";
            xrLabel29.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel29.SizeF = new SizeF(254F, 63.71167F);
            xrLabel29.StylePriority.UseBorders = false;
            xrLabel29.StylePriority.UseFont = false;
            xrLabel29.StylePriority.UseTextAlignment = false;
            xrSummary6.FormatString = "{0:0.00##}";
            xrSummary6.Running = SummaryRunning.Group;
            xrLabel29.Summary = xrSummary6;
            xrLabel29.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel30
            // 
            xrLabel30.Borders = BorderSide.Top | BorderSide.Right | BorderSide.Bottom;
            xrLabel30.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Volumes.PesoLiquido") });
            xrLabel30.Dpi = 254F;
            xrLabel30.Font = new Font("Segoe UI", 12F);
            xrLabel30.LocationFloat = new PointFloat(1646F, 0F);
            xrLabel30.Name = "xrLabel30";
            xrLabel30.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel30.SizeF = new SizeF(249.7909F, 63.71167F);
            xrLabel30.StylePriority.UseBorders = false;
            xrLabel30.StylePriority.UseFont = false;
            xrLabel30.StylePriority.UseTextAlignment = false;
            xrSummary7.FormatString = "{0:0.00##}";
            xrSummary7.Running = SummaryRunning.Group;
            xrLabel30.Summary = xrSummary7;
            xrLabel30.TextAlignment = TextAlignment.TopCenter;
            // 
            // detailMovimentacoesReferenciadas
            // 
            detailMovimentacoesReferenciadas.Bands.AddRange(new Band[] { Detail3, GroupHeader3, GroupFooter3 });
            detailMovimentacoesReferenciadas.DataMember = "MovimentacoesReferenciadas";
            detailMovimentacoesReferenciadas.DataSource = bindingSource1;
            detailMovimentacoesReferenciadas.Dpi = 254F;
            detailMovimentacoesReferenciadas.Level = 1;
            detailMovimentacoesReferenciadas.Name = "detailMovimentacoesReferenciadas";
            // 
            // Detail3
            // 
            Detail3.Controls.AddRange(new XRControl[] { xrTable2 });
            Detail3.Dpi = 254F;
            Detail3.Font = new Font("Segoe UI", 12F);
            Detail3.HeightF = 50F;
            Detail3.MultiColumn.Mode = MultiColumnMode.UseColumnCount;
            Detail3.Name = "Detail3";
            Detail3.StylePriority.UseFont = false;
            // 
            // xrTable2
            // 
            xrTable2.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            xrTable2.Dpi = 254F;
            xrTable2.Font = new Font("Segoe UI", 10F);
            xrTable2.LocationFloat = new PointFloat(0.002075195F, 0F);
            xrTable2.Name = "xrTable2";
            xrTable2.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrTable2.Rows.AddRange(new XRTableRow[] { xrTableRow2 });
            xrTable2.SizeF = new SizeF(1895.788F, 50F);
            xrTable2.StylePriority.UseBorders = false;
            xrTable2.StylePriority.UseFont = false;
            xrTable2.StylePriority.UsePadding = false;
            // 
            // xrTableRow2
            // 
            xrTableRow2.Cells.AddRange(new XRTableCell[] { xrTableCell6, xrTableCell7, xrTableCell8, xrTableCell10, xrTableCell9 });
            xrTableRow2.Dpi = 254F;
            xrTableRow2.Name = "xrTableRow2";
            xrTableRow2.Weight = 1D;
            // 
            // xrTableCell6
            // 
            xrTableCell6.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "MovimentacoesReferenciadas.Numero") });
            xrTableCell6.Dpi = 254F;
            xrTableCell6.Name = "xrTableCell6";
            xrTableCell6.Weight = 0.8958334735059362D;
            // 
            // xrTableCell7
            // 
            xrTableCell7.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "MovimentacoesReferenciadas.DataHoraEmissao", "{0:dd/MM/yyyy}") });
            xrTableCell7.Dpi = 254F;
            xrTableCell7.Name = "xrTableCell7";
            xrTableCell7.Weight = 1.0021309439591535D;
            // 
            // xrTableCell8
            // 
            xrTableCell8.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "MovimentacoesReferenciadas.NomePessoa") });
            xrTableCell8.Dpi = 254F;
            xrTableCell8.Name = "xrTableCell8";
            xrTableCell8.Weight = 3.7490082192678145D;
            // 
            // xrTableCell10
            // 
            xrTableCell10.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "MovimentacoesReferenciadas.QuantidadeVolumes") });
            xrTableCell10.Dpi = 254F;
            xrTableCell10.Name = "xrTableCell10";
            xrTableCell10.StylePriority.UseTextAlignment = false;
            xrTableCell10.TextAlignment = TextAlignment.TopRight;
            xrTableCell10.Weight = 0.8333346372045569D;
            // 
            // xrTableCell9
            // 
            xrTableCell9.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "MovimentacoesReferenciadas.Total", "{0:n2}") });
            xrTableCell9.Dpi = 254F;
            xrTableCell9.Name = "xrTableCell9";
            xrTableCell9.StylePriority.UseTextAlignment = false;
            xrTableCell9.TextAlignment = TextAlignment.TopRight;
            xrTableCell9.Weight = 0.9834231646867861D;
            // 
            // GroupHeader3
            // 
            GroupHeader3.Controls.AddRange(new XRControl[] { xrLabel42, xrLabel25, xrLabel37, xrLabel36, xrLabel35, xrLabel28 });
            GroupHeader3.Dpi = 254F;
            GroupHeader3.Font = new Font("Segoe UI", 12F);
            GroupHeader3.HeightF = 135.84F;
            GroupHeader3.Name = "GroupHeader3";
            GroupHeader3.StylePriority.UseFont = false;
            // 
            // xrLabel42
            // 
            xrLabel42.Borders = BorderSide.Right | BorderSide.Bottom;
            xrLabel42.Dpi = 254F;
            xrLabel42.Font = new Font("Segoe UI Semibold", 12F);
            xrLabel42.LocationFloat = new PointFloat(1434.333F, 77.41994F);
            xrLabel42.Name = "xrLabel42";
            xrLabel42.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel42.SizeF = new SizeF(211.6671F, 58.42002F);
            xrLabel42.StylePriority.UseBorders = false;
            xrLabel42.StylePriority.UseFont = false;
            xrLabel42.StylePriority.UseTextAlignment = false;
            xrLabel42.Text = "Volumes";
            xrLabel42.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel25
            // 
            xrLabel25.Borders = BorderSide.Right | BorderSide.Bottom;
            xrLabel25.Dpi = 254F;
            xrLabel25.Font = new Font("Segoe UI Semibold", 12F);
            xrLabel25.LocationFloat = new PointFloat(1646F, 77.42001F);
            xrLabel25.Name = "xrLabel25";
            xrLabel25.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel25.SizeF = new SizeF(249.79F, 58.42002F);
            xrLabel25.StylePriority.UseBorders = false;
            xrLabel25.StylePriority.UseFont = false;
            xrLabel25.StylePriority.UseTextAlignment = false;
            xrLabel25.Text = "Total";
            xrLabel25.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel37
            // 
            xrLabel37.Borders = BorderSide.Right | BorderSide.Bottom;
            xrLabel37.Dpi = 254F;
            xrLabel37.Font = new Font("Segoe UI Semibold", 12F);
            xrLabel37.LocationFloat = new PointFloat(482.0829F, 77.42001F);
            xrLabel37.Name = "xrLabel37";
            xrLabel37.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel37.SizeF = new SizeF(952.2502F, 58.42003F);
            xrLabel37.StylePriority.UseBorders = false;
            xrLabel37.StylePriority.UseFont = false;
            xrLabel37.Text = "Pessoa";
            // 
            // xrLabel36
            // 
            xrLabel36.Borders = BorderSide.Right | BorderSide.Bottom;
            xrLabel36.Dpi = 254F;
            xrLabel36.Font = new Font("Segoe UI Semibold", 12F);
            xrLabel36.LocationFloat = new PointFloat(227.5417F, 77.42F);
            xrLabel36.Name = "xrLabel36";
            xrLabel36.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel36.SizeF = new SizeF(254.5412F, 58.42F);
            xrLabel36.StylePriority.UseBorders = false;
            xrLabel36.StylePriority.UseFont = false;
            xrLabel36.Text = "Data";
            // 
            // xrLabel35
            // 
            xrLabel35.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            xrLabel35.Dpi = 254F;
            xrLabel35.Font = new Font("Segoe UI Semibold", 12F);
            xrLabel35.LocationFloat = new PointFloat(0F, 77.42F);
            xrLabel35.Name = "xrLabel35";
            xrLabel35.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel35.SizeF = new SizeF(227.5417F, 58.42F);
            xrLabel35.StylePriority.UseBorders = false;
            xrLabel35.StylePriority.UseFont = false;
            xrLabel35.Text = "Número";
            // 
            // xrLabel28
            // 
            xrLabel28.BackColor = Color.Gainsboro;
            xrLabel28.Borders = BorderSide.Left | BorderSide.Top | BorderSide.Right;
            xrLabel28.Dpi = 254F;
            xrLabel28.LocationFloat = new PointFloat(0F, 19F);
            xrLabel28.Name = "xrLabel28";
            xrLabel28.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel28.SizeF = new SizeF(1895.791F, 58.42F);
            xrLabel28.StylePriority.UseBackColor = false;
            xrLabel28.StylePriority.UseBorders = false;
            xrLabel28.Text = "Movimentações";
            // 
            // GroupFooter3
            // 
            GroupFooter3.Controls.AddRange(new XRControl[] { xrLabel43, xrLabel26 });
            GroupFooter3.Dpi = 254F;
            GroupFooter3.Font = new Font("Segoe UI", 9.75F);
            GroupFooter3.HeightF = 63.71167F;
            GroupFooter3.Name = "GroupFooter3";
            GroupFooter3.StylePriority.UseFont = false;
            // 
            // xrLabel43
            // 
            xrLabel43.Borders = BorderSide.Left | BorderSide.Bottom;
            xrLabel43.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "MovimentacoesReferenciadas.QuantidadeVolumes") });
            xrLabel43.Dpi = 254F;
            xrLabel43.Font = new Font("Segoe UI", 12F);
            xrLabel43.LocationFloat = new PointFloat(1431.333F, 0F);
            xrLabel43.Name = "xrLabel43";
            xrLabel43.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel43.SizeF = new SizeF(211.6671F, 63.71167F);
            xrLabel43.StylePriority.UseBorders = false;
            xrLabel43.StylePriority.UseFont = false;
            xrLabel43.StylePriority.UseTextAlignment = false;
            xrSummary8.Running = SummaryRunning.Group;
            xrLabel43.Summary = xrSummary8;
            xrLabel43.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel26
            // 
            xrLabel26.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            xrLabel26.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "MovimentacoesReferenciadas.Total") });
            xrLabel26.Dpi = 254F;
            xrLabel26.Font = new Font("Segoe UI", 12F);
            xrLabel26.LocationFloat = new PointFloat(1643F, 0F);
            xrLabel26.Name = "xrLabel26";
            xrLabel26.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel26.SizeF = new SizeF(252.79F, 63.71167F);
            xrLabel26.StylePriority.UseBorders = false;
            xrLabel26.StylePriority.UseFont = false;
            xrLabel26.StylePriority.UseTextAlignment = false;
            xrSummary9.FormatString = "{0:n2}";
            xrSummary9.Running = SummaryRunning.Group;
            xrLabel26.Summary = xrSummary9;
            xrLabel26.TextAlignment = TextAlignment.TopRight;
            // 
            // detailRomaneios
            // 
            detailRomaneios.Bands.AddRange(new Band[] { Detail4, GroupHeader1 });
            detailRomaneios.DataMember = "RomaneiosCarga";
            detailRomaneios.DataSource = bindingSource1;
            detailRomaneios.Dpi = 254F;
            detailRomaneios.Level = 0;
            detailRomaneios.Name = "detailRomaneios";
            // 
            // Detail4
            // 
            Detail4.Controls.AddRange(new XRControl[] { xrTable1 });
            Detail4.Dpi = 254F;
            Detail4.Font = new Font("Segoe UI", 12F);
            Detail4.HeightF = 50F;
            Detail4.Name = "Detail4";
            Detail4.StylePriority.UseFont = false;
            // 
            // xrTable1
            // 
            xrTable1.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            xrTable1.Dpi = 254F;
            xrTable1.Font = new Font("Segoe UI", 10F);
            xrTable1.LocationFloat = new PointFloat(0F, 0F);
            xrTable1.Name = "xrTable1";
            xrTable1.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrTable1.Rows.AddRange(new XRTableRow[] { xrTableRow1 });
            xrTable1.SizeF = new SizeF(1895.79F, 50F);
            xrTable1.StylePriority.UseBorders = false;
            xrTable1.StylePriority.UseFont = false;
            xrTable1.StylePriority.UsePadding = false;
            // 
            // xrTableRow1
            // 
            xrTableRow1.Cells.AddRange(new XRTableCell[] { xrTableCell1, xrTableCell2, xrTableCell3, xrTableCell4, xrTableCell5 });
            xrTableRow1.Dpi = 254F;
            xrTableRow1.Name = "xrTableRow1";
            xrTableRow1.Weight = 1D;
            // 
            // xrTableCell1
            // 
            xrTableCell1.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "RomaneiosCarga.Numero") });
            xrTableCell1.Dpi = 254F;
            xrTableCell1.Name = "xrTableCell1";
            xrTableCell1.Weight = 0.8958334735059362D;
            // 
            // xrTableCell2
            // 
            xrTableCell2.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "RomaneiosCarga.Data", "{0:dd/MM/yyyy}") });
            xrTableCell2.Dpi = 254F;
            xrTableCell2.Name = "xrTableCell2";
            xrTableCell2.Weight = 1.0021309439591535D;
            // 
            // xrTableCell3
            // 
            xrTableCell3.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "RomaneiosCarga.Placa") });
            xrTableCell3.Dpi = 254F;
            xrTableCell3.Name = "xrTableCell3";
            xrTableCell3.Weight = 0.9062492190383551D;
            // 
            // xrTableCell4
            // 
            xrTableCell4.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "RomaneiosCarga.Motorista") });
            xrTableCell4.Dpi = 254F;
            xrTableCell4.Name = "xrTableCell4";
            xrTableCell4.Weight = 1.1479650719882384D;
            // 
            // xrTableCell5
            // 
            xrTableCell5.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "RomaneiosCarga.Observacao") });
            xrTableCell5.Dpi = 254F;
            xrTableCell5.Name = "xrTableCell5";
            xrTableCell5.Weight = 3.511562369720915D;
            // 
            // GroupHeader1
            // 
            GroupHeader1.Controls.AddRange(new XRControl[] { xrLabel46, xrLabel45, xrLabel38, xrLabel39, xrLabel40, xrLabel41 });
            GroupHeader1.Dpi = 254F;
            GroupHeader1.Font = new Font("Segoe UI", 12F);
            GroupHeader1.HeightF = 135.84F;
            GroupHeader1.Name = "GroupHeader1";
            GroupHeader1.StylePriority.UseFont = false;
            // 
            // xrLabel46
            // 
            xrLabel46.Borders = BorderSide.Right | BorderSide.Bottom;
            xrLabel46.Dpi = 254F;
            xrLabel46.Font = new Font("Segoe UI Semibold", 12F);
            xrLabel46.LocationFloat = new PointFloat(1003.853F, 77.42001F);
            xrLabel46.Name = "xrLabel46";
            xrLabel46.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel46.SizeF = new SizeF(891.9374F, 58.42001F);
            xrLabel46.StylePriority.UseBorders = false;
            xrLabel46.StylePriority.UseFont = false;
            xrLabel46.Text = "Observação";
            // 
            // xrLabel45
            // 
            xrLabel45.Borders = BorderSide.Right | BorderSide.Bottom;
            xrLabel45.Dpi = 254F;
            xrLabel45.Font = new Font("Segoe UI Semibold", 12F);
            xrLabel45.LocationFloat = new PointFloat(712.2704F, 77.42001F);
            xrLabel45.Name = "xrLabel45";
            xrLabel45.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel45.SizeF = new SizeF(291.583F, 58.42003F);
            xrLabel45.StylePriority.UseBorders = false;
            xrLabel45.StylePriority.UseFont = false;
            xrLabel45.Text = "Motorista";
            // 
            // xrLabel38
            // 
            xrLabel38.BackColor = Color.Gainsboro;
            xrLabel38.Borders = BorderSide.Left | BorderSide.Top | BorderSide.Right;
            xrLabel38.Dpi = 254F;
            xrLabel38.LocationFloat = new PointFloat(0F, 19F);
            xrLabel38.Name = "xrLabel38";
            xrLabel38.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel38.SizeF = new SizeF(1895.791F, 58.42F);
            xrLabel38.StylePriority.UseBackColor = false;
            xrLabel38.StylePriority.UseBorders = false;
            xrLabel38.Text = "Romaneios";
            // 
            // xrLabel39
            // 
            xrLabel39.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            xrLabel39.Dpi = 254F;
            xrLabel39.Font = new Font("Segoe UI Semibold", 12F);
            xrLabel39.LocationFloat = new PointFloat(0F, 77.42001F);
            xrLabel39.Name = "xrLabel39";
            xrLabel39.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel39.SizeF = new SizeF(227.5417F, 58.42001F);
            xrLabel39.StylePriority.UseBorders = false;
            xrLabel39.StylePriority.UseFont = false;
            xrLabel39.Text = "Número";
            // 
            // xrLabel40
            // 
            xrLabel40.Borders = BorderSide.Right | BorderSide.Bottom;
            xrLabel40.Dpi = 254F;
            xrLabel40.Font = new Font("Segoe UI Semibold", 12F);
            xrLabel40.LocationFloat = new PointFloat(227.5417F, 77.42001F);
            xrLabel40.Name = "xrLabel40";
            xrLabel40.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel40.SizeF = new SizeF(254.5413F, 58.42001F);
            xrLabel40.StylePriority.UseBorders = false;
            xrLabel40.StylePriority.UseFont = false;
            xrLabel40.Text = "Data";
            // 
            // xrLabel41
            // 
            xrLabel41.Borders = BorderSide.Right | BorderSide.Bottom;
            xrLabel41.Dpi = 254F;
            xrLabel41.Font = new Font("Segoe UI Semibold", 12F);
            xrLabel41.LocationFloat = new PointFloat(482.0829F, 77.42001F);
            xrLabel41.Name = "xrLabel41";
            xrLabel41.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel41.SizeF = new SizeF(230.1874F, 58.42003F);
            xrLabel41.StylePriority.UseBorders = false;
            xrLabel41.StylePriority.UseFont = false;
            xrLabel41.Text = "Placa";
            // 
            // RomaneiosCargaPorPeriodoSituacaoEVendedor
            // 
            Bands.AddRange(new Band[] { Detail, TopMargin, BottomMargin, detailItens, detailVolumes, detailMovimentacoesReferenciadas, detailRomaneios });
            DataSource = bindingSource1;
            Dpi = 254F;
            Margins = new System.Drawing.Printing.Margins(0, 0, 0, 33);
            PageHeight = 2794;
            PageWidth = 1902;
            PaperKind = System.Drawing.Printing.PaperKind.Custom;
            ReportUnit = ReportUnit.TenthsOfAMillimeter;
            Version = "15.2";
            ((System.ComponentModel.ISupportInitialize)bindingSource1).EndInit();
            ((System.ComponentModel.ISupportInitialize)xrTable2).EndInit();
            ((System.ComponentModel.ISupportInitialize)xrTable1).EndInit();
            ((System.ComponentModel.ISupportInitialize)this).EndInit();
        }
    }
}
