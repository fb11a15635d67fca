/*
 * Builds a landscape A4 report of one product's or service's stock movements over a date range.
 * The constructor registers the parameter view models that the caller fills in. ObterRelatorio
 * then reads those values, fetches the movements, filters items by movement type and shows or
 * hides the matching footer labels. It then orders each product's items by date, stamps a running
 * balance on each item and sets the report's DataSource. The layout built in InitializeComponent
 * binds the product row, its Itens (level 0) and its Grades (level 1) to the fetched DTOs. A
 * BeforePrint handler suppresses the grade section for products without grades.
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
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Report.Events;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels.Tipos;
using Otus.Modulo.Relatorios.Services;
using Otus.Modulo.Relatorios.Views.ProdutoServico;

namespace Otus.Modulo.Relatorios.Reports.ProdutoServico
{
    public class MovimentacaoProdutoServico : XtraReport, IRelatorioParametros, IViewModelItemImprimirRelatorio, IViewModelImprimir
    {
        /// <summary>
        /// Always created, but only offered as a parameter when the system is both matrix/branch
        /// and the matrix; otherwise its Valor keeps the initial false and is still sent to the
        /// service.
        /// </summary>
        private readonly BoleanoViewModel _consolidado;
        private readonly SelecaoProdutoServicoEmpresaViewModel _produtoServicoEmpresa;
        private readonly DataViewModel _dataInicial;
        private readonly DataViewModel _dataFinal;
        private readonly ComboBoxViewModel _tiposMovimentoComboBox;

        private IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private GroupHeaderBand GroupHeader1;
        private XRLabel xrLabel1;
        private XRLabel xrLabel2;
        private XRLabel xrLabel3;
        private XRLabel xrLabel4;
        private XRLabel xrLabel5;
        private System.Windows.Forms.BindingSource bindingSource1;
        private XRLabel xrLabel8;
        private XRLabel xrLabel7;
        private XRLabel xrLabel6;
        private XRLabel xrLabel10;
        private XRLabel xrLabel9;
        private DetailReportBand DetailReport;
        private DetailBand Detail1;
        private GroupHeaderBand GroupHeader2;
        private XRLabel xrLabel11;
        private XRLabel xrLabel12;
        private XRLabel xrLabel16;
        private XRLabel xrLabel17;
        private XRLabel xrLabel14;
        private XRLabel xrLabel13;
        private XRLabel xrLabel18;
        private XRLabel xrLabel15;
        private XRLabel xrLabel26;
        private XRLabel xrLabel25;
        private XRLabel xrLabel24;
        private XRLabel xrLabel23;
        private XRLabel xrLabel22;
        private XRLabel xrLabel21;
        private XRLabel xrLabel20;
        private XRLabel xrLabel19;
        private GroupFooterBand GroupFooter1;
        private XRLabel xrLabel27;
        private XRLabel xrLabel28;
        private XRLabel tituloTipoMovimentacaoEntrada;
        private XRLabel tituloTipoMovimentacaoSaida;
        private XRLabel quantidadeMovimentacaoSaida;
        private XRLabel quantidadeMovimentacaoEntrada;
        private XRLabel xrLabel33;
        private XRLabel xrLabel34;
        private XRLabel xrLabel35;
        private XRLabel xrLabel36;
        /// <summary>
        /// Report-level calculated field shown in the footer: (QuantidadeInicial +
        /// QuantidadeEntrada) - QuantidadeSaida, e.g. 10 + 5 - 3 = 12. It is separate from the
        /// per-item Saldo that ObterRelatorio computes.
        /// </summary>
        private CalculatedField Saldo;
        private XRLabel xrLabel37;
        /// <summary>
        /// Saldo minus QuantidadeEmEstoque, using the calculated Saldo above; e.g. Saldo 12 with 11
        /// in stock gives 1.
        /// </summary>
        private CalculatedField Diferenca;
        private XRLabel xrLabel38;
        private XRLabel xrLabel40;
        private XRLabel xrLabel39;
        private XRLabel xrLabel41;
        private XRLabel valorMovimentacaoEntrada;
        private XRLabel valorMovimentacaoSaida;
        private XRLabel xrLabel29;
        private XRLabel xrLabel30;
        private XRLabel xrLabel32;
        private XRLabel xrLabel31;
        private XRLabel xrLabel43;
        private XRLabel xrLabel42;
        private XRLabel xrLabel45;
        private XRLabel xrLabel44;
        private XRLabel xrLabel47;
        private XRLabel xrLabel46;
        private DetailReportBand DetailReportGrade;
        private GroupHeaderBand GroupHeaderGrade;
        private DetailBand DetailGrade;
        private XRLabel tituloGrade;
        private XRLabel tituloGradePosicao;
        private XRLabel tituloGradeLinha;
        private XRLabel tituloGradeColuna;
        private XRLabel tituloGradeCodigoBarras;
        private XRLabel tituloGradeQuantidade;
        private XRLabel tituloGradeValor;
        private XRLabel gradePosicao;
        private XRLabel gradeLinha;
        private XRLabel gradeColuna;
        private XRLabel gradeCodigoBarras;
        private XRLabel gradeQuantidade;
        private XRLabel gradeValor;
        /// <summary>
        /// Attached to DetailGrade with condition [MaisVendida] == True on the Grades member;
        /// matching rows print in semibold.
        /// </summary>
        private FormattingRule formattingRuleGradeMaisVendida;

        public MovimentacaoProdutoServico()
        {
            InitializeComponent();

            // The same handler is hooked to both the grade header and the grade rows, so the title
            // and column headings disappear together with the rows.
            GroupHeaderGrade.BeforePrint += OcultarGradeQuandoProdutoNaoTemGrade;
            DetailGrade.BeforePrint += OcultarGradeQuandoProdutoNaoTemGrade;

            _consolidado = new BoleanoViewModel(new BoleanoDto {Titulo = "Consolidado", Valor = false});
            if (DadosSistema.IsMatrizFilial && DadosSistema.IsMatriz)
            {
                Parametros.Add(_consolidado);
            }
            _produtoServicoEmpresa = new SelecaoProdutoServicoEmpresaViewModel(new SelecaoDto { Titulo = "Produto ou serviço" }, nameof(ProdutoServicoListaView));
            Parametros.Add(_produtoServicoEmpresa);

            _dataInicial = new DataViewModel(new TipoDto { Titulo = "Data inicial"});
            Parametros.Add(_dataInicial);

            _dataFinal = new DataViewModel(new TipoDto {Titulo = "Data final"});
            Parametros.Add(_dataFinal);

            var fonte = new List<CodigoDescricaoDto>
                        {
                            new CodigoDescricaoDto {Codigo = (int) TipoMovimentoProdutoServico.Saida, Descricao = "Saída"},
                            new CodigoDescricaoDto {Codigo = (int) TipoMovimentoProdutoServico.Entrada, Descricao = "Entrada"},
                            new CodigoDescricaoDto {Codigo = (int) TipoMovimentoProdutoServico.Todas, Descricao = "Todas"}
                        };
            _tiposMovimentoComboBox = new ComboBoxViewModel(new ComboBoxDto { Titulo = "Tipo de movimento", Opcoes = fonte });
            // Todas is the last entry in fonte, so reordering that list changes which option this
            // call picks.
            _tiposMovimentoComboBox.ComboBox.PosicionarNoUltimo();
            Parametros.Add(_tiposMovimentoComboBox);
        }

        private void OcultarGradeQuandoProdutoNaoTemGrade(object sender, PrintEventArgs e)
        {
            var currentRow = GetCurrentRow() as MovimentacaoProdutoServicoDto;
            // When the current row is not a MovimentacaoProdutoServicoDto, the cast yields null
            // and the band prints normally.
            if (currentRow.IsNull())
            {
                return;
            }
            // A null Grades collection is treated the same as an empty one: the band is cancelled.
            e.Cancel = currentRow.Grades.IsNull() || !currentRow.Grades.Any();
        }

        public IList<TipoViewModelBase> Parametros { get; protected set; } = new List<TipoViewModelBase>();

        public string TituloRelatorio => "Movimentações por produto ou serviço";

        public string SubTituloRelatorio => $"De {_dataInicial.DataHora:dd/MM/yyyy} até {_dataFinal.DataHora:dd/MM/yyyy}";
        /// <summary>
        /// Matches Landscape = true set in InitializeComponent.
        /// </summary>
        public bool Retrato => false;

        /// <summary>
        /// Must run after the parameters are filled; it mutates the fetched DTOs and returns this
        /// same report instance.
        /// </summary>
        public async Task<XtraReport> ObterRelatorio()
        {
            // Validation happens before any service call, so a missing product never reaches the
            // server.
            if (_produtoServicoEmpresa.ProdutoServicoReferencia.IsEmpty())
            {
                throw new Exception("Produto ou serviço não informado!");
            }
            var movimentacoes = await DadosSistema.GetService().Canal(x => x.ObterMovimentacoesProdutoServico(_produtoServicoEmpresa.ProdutoServicoReferencia, _dataInicial.DataHora, _dataFinal.DataHora, _consolidado.Valor));

            // All type-specific labels and the grade band are reset to visible on every call. A
            // previous call on the same instance may have hidden them.
            tituloTipoMovimentacaoEntrada.Visible = true;
            valorMovimentacaoEntrada.Visible = true;
            quantidadeMovimentacaoEntrada.Visible = true;

            tituloTipoMovimentacaoSaida.Visible = true;
            valorMovimentacaoSaida.Visible = true;
            quantidadeMovimentacaoSaida.Visible = true;

            DetailReportGrade.Visible = true;

            // Todas has no case, so items stay unfiltered and every label stays visible.
            switch ((TipoMovimentoProdutoServico)_tiposMovimentoComboBox.ComboBox.ItemSelecionado.Codigo)
            {
                case TipoMovimentoProdutoServico.Saida:
                    foreach (var movimentacao in movimentacoes)
                    {
                        // The comparison is exact and case-sensitive against the accented text
                        // "Saída"; the Where is deferred and is evaluated when Itens is
                        // enumerated.
                        movimentacao.Itens = movimentacao.Itens.Where(x => x.TipoMovimento.Equals("Saída"));
                    }
                    tituloTipoMovimentacaoEntrada.Visible = false;
                    valorMovimentacaoEntrada.Visible = false;
                    quantidadeMovimentacaoEntrada.Visible = false;
                    break;
                case TipoMovimentoProdutoServico.Entrada:
                    foreach (var movimentacao in movimentacoes)
                    {
                        movimentacao.Itens = movimentacao.Itens.Where(x => x.TipoMovimento.Equals("Entrada"));
                    }
                    tituloTipoMovimentacaoSaida.Visible = false;
                    valorMovimentacaoSaida.Visible = false;
                    quantidadeMovimentacaoSaida.Visible = false;
                    // Choosing Entrada also hides the grade section; Saída keeps it.
                    DetailReportGrade.Visible = false;
                    break;
            }

            foreach (var movimentacaoProdutoServicoDto in movimentacoes)
            {
                // Sorting by DataEntradaSaida must come before the balance loop, because each
                // balance depends on the previous item's.
                movimentacaoProdutoServicoDto.Itens = movimentacaoProdutoServicoDto.Itens.OrderBy(x => x.DataEntradaSaida);
                // Worked example: initial 10, then Entrada 5 gives 15, Saída 3 gives 12, and a
                // non-stock item after that shows 12.
                var saldoAnterior = movimentacaoProdutoServicoDto.QuantidadeInicial;
                foreach (var movimentacaoProdutoServicoItemDto in movimentacaoProdutoServicoDto.Itens)
                {
                    // Items that do not move stock show the current balance without changing it.
                    if (!movimentacaoProdutoServicoItemDto.MovimentaEstoque)
                    {
                        movimentacaoProdutoServicoItemDto.Saldo = saldoAnterior;
                        continue;
                    }
                    // Any TipoMovimento other than exactly "Saída" is added to the balance.
                    if (movimentacaoProdutoServicoItemDto.TipoMovimento.Equals("Saída"))
                    {
                        movimentacaoProdutoServicoItemDto.Saldo = saldoAnterior - movimentacaoProdutoServicoItemDto.Quantidade;
                    }
                    else
                    {
                        movimentacaoProdutoServicoItemDto.Saldo = saldoAnterior + movimentacaoProdutoServicoItemDto.Quantidade;
                    }
                    saldoAnterior = movimentacaoProdutoServicoItemDto.Saldo;
                }
            }

            // Replaces the design-time bindingSource1, which only supplies the DTO schema to the
            // bands.
            DataSource = movimentacoes;
            return this;
        }

        public string DescricaoDetalhada => "Resumo das movimentações emitidas para o produto ou serviço selecionado. O relatório deve ser gerado com data igual ou superior a data de cadastro do produto.";
        private bool _favorito;

        public bool Favorito
        {
            get { return _favorito; }
            // Publishes FavoritouRelatorioEvent on every assignment, including when the value does
            // not change.
            set
            {
                _favorito = value;
                DadosSistema.GetEventPublisher().Publish(new FavoritouRelatorioEvent(this, value));
            }
        }

        protected override void Dispose(bool disposing)
        {
            // components holds bindingSource1, so disposing it releases that source with the
            // report.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout in tenths of a millimetre (Dpi 254) on a 2970 x 2100 page. Detail and
        /// GroupHeader1 show product fields; DetailReport (DataMember Itens) and DetailReportGrade
        /// (DataMember Grades) nest under each product at levels 0 and 1. GroupFooter1 holds the
        /// entry/exit totals and the Saldo/Diferenca calculated fields.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            Detail = new DetailBand();
            xrLabel30 = new XRLabel();
            xrLabel10 = new XRLabel();
            xrLabel9 = new XRLabel();
            xrLabel8 = new XRLabel();
            xrLabel7 = new XRLabel();
            xrLabel6 = new XRLabel();
            TopMargin = new TopMarginBand();
            BottomMargin = new BottomMarginBand();
            GroupHeader1 = new GroupHeaderBand();
            xrLabel29 = new XRLabel();
            xrLabel1 = new XRLabel();
            xrLabel2 = new XRLabel();
            xrLabel3 = new XRLabel();
            xrLabel4 = new XRLabel();
            xrLabel5 = new XRLabel();
            DetailReport = new DetailReportBand();
            Detail1 = new DetailBand();
            xrLabel47 = new XRLabel();
            xrLabel45 = new XRLabel();
            xrLabel43 = new XRLabel();
            xrLabel32 = new XRLabel();
            xrLabel40 = new XRLabel();
            xrLabel26 = new XRLabel();
            xrLabel25 = new XRLabel();
            xrLabel24 = new XRLabel();
            xrLabel23 = new XRLabel();
            xrLabel22 = new XRLabel();
            xrLabel21 = new XRLabel();
            xrLabel20 = new XRLabel();
            xrLabel19 = new XRLabel();
            GroupHeader2 = new GroupHeaderBand();
            xrLabel46 = new XRLabel();
            xrLabel44 = new XRLabel();
            xrLabel42 = new XRLabel();
            xrLabel31 = new XRLabel();
            xrLabel39 = new XRLabel();
            xrLabel11 = new XRLabel();
            xrLabel12 = new XRLabel();
            xrLabel16 = new XRLabel();
            xrLabel17 = new XRLabel();
            xrLabel14 = new XRLabel();
            xrLabel13 = new XRLabel();
            xrLabel18 = new XRLabel();
            xrLabel15 = new XRLabel();
            bindingSource1 = new System.Windows.Forms.BindingSource(components);
            DetailReportGrade = new DetailReportBand();
            DetailGrade = new DetailBand();
            gradePosicao = new XRLabel();
            gradeLinha = new XRLabel();
            gradeColuna = new XRLabel();
            gradeCodigoBarras = new XRLabel();
            gradeQuantidade = new XRLabel();
            gradeValor = new XRLabel();
            formattingRuleGradeMaisVendida = new FormattingRule();
            GroupHeaderGrade = new GroupHeaderBand();
            tituloGrade = new XRLabel();
            tituloGradePosicao = new XRLabel();
            tituloGradeLinha = new XRLabel();
            tituloGradeColuna = new XRLabel();
            tituloGradeCodigoBarras = new XRLabel();
            tituloGradeQuantidade = new XRLabel();
            tituloGradeValor = new XRLabel();
            GroupFooter1 = new GroupFooterBand();
            xrLabel41 = new XRLabel();
            valorMovimentacaoEntrada = new XRLabel();
            valorMovimentacaoSaida = new XRLabel();
            xrLabel38 = new XRLabel();
            xrLabel37 = new XRLabel();
            xrLabel36 = new XRLabel();
            xrLabel33 = new XRLabel();
            xrLabel34 = new XRLabel();
            xrLabel35 = new XRLabel();
            quantidadeMovimentacaoSaida = new XRLabel();
            quantidadeMovimentacaoEntrada = new XRLabel();
            tituloTipoMovimentacaoEntrada = new XRLabel();
            tituloTipoMovimentacaoSaida = new XRLabel();
            xrLabel27 = new XRLabel();
            xrLabel28 = new XRLabel();
            Saldo = new CalculatedField();
            Diferenca = new CalculatedField();
            ((ISupportInitialize)bindingSource1).BeginInit();
            ((ISupportInitialize)this).BeginInit();
            // 
            // Detail
            // 
            Detail.Controls.AddRange(new XRControl[] { xrLabel30, xrLabel10, xrLabel9, xrLabel8, xrLabel7, xrLabel6 });
            Detail.Dpi = 254F;
            Detail.HeightF = 60.85417F;
            Detail.Name = "Detail";
            Detail.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            Detail.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrLabel30
            // 
            xrLabel30.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "DataCadastroProduto", "{0:dd/MM/yyyy}") });
            xrLabel30.Dpi = 254F;
            xrLabel30.LocationFloat = new PointFloat(2611.624F, 0F);
            xrLabel30.Name = "xrLabel30";
            xrLabel30.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel30.SizeF = new SizeF(343.96F, 58.42F);
            xrLabel30.StylePriority.UseTextAlignment = false;
            xrLabel30.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel10
            // 
            xrLabel10.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Subgrupo") });
            xrLabel10.Dpi = 254F;
            xrLabel10.LocationFloat = new PointFloat(2033.406F, 0F);
            xrLabel10.Multiline = true;
            xrLabel10.Name = "xrLabel10";
            xrLabel10.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel10.SizeF = new SizeF(578.2181F, 58.42F);
            xrLabel10.Text = "xrLabel10";
            // 
            // xrLabel9
            // 
            xrLabel9.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "QuantidadeEmEstoque", "{0:n3}") });
            xrLabel9.Dpi = 254F;
            xrLabel9.LocationFloat = new PointFloat(1694.739F, 0F);
            xrLabel9.Name = "xrLabel9";
            xrLabel9.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel9.SizeF = new SizeF(338.6669F, 58.42F);
            xrLabel9.StylePriority.UseTextAlignment = false;
            xrLabel9.Text = "xrLabel9";
            xrLabel9.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel8
            // 
            xrLabel8.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Unidade") });
            xrLabel8.Dpi = 254F;
            xrLabel8.LocationFloat = new PointFloat(1514.822F, 0F);
            xrLabel8.Name = "xrLabel8";
            xrLabel8.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel8.SizeF = new SizeF(179.9166F, 58.42F);
            xrLabel8.StylePriority.UseTextAlignment = false;
            xrLabel8.Text = "xrLabel8";
            xrLabel8.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel7
            // 
            xrLabel7.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Descricao") });
            xrLabel7.Dpi = 254F;
            xrLabel7.LocationFloat = new PointFloat(234.2391F, 0F);
            xrLabel7.Name = "xrLabel7";
            xrLabel7.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel7.SizeF = new SizeF(1280.583F, 58.42F);
            xrLabel7.Text = "xrLabel7";
            // 
            // xrLabel6
            // 
            xrLabel6.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "CodigoInterno") });
            xrLabel6.Dpi = 254F;
            xrLabel6.LocationFloat = new PointFloat(0F, 0F);
            xrLabel6.Name = "xrLabel6";
            xrLabel6.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel6.SizeF = new SizeF(234.2391F, 58.42F);
            xrLabel6.Text = "xrLabel6";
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
            BottomMargin.HeightF = 60.34414F;
            BottomMargin.Name = "BottomMargin";
            BottomMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            BottomMargin.TextAlignment = TextAlignment.TopLeft;
            // 
            // GroupHeader1
            // 
            GroupHeader1.Controls.AddRange(new XRControl[] { xrLabel29, xrLabel1, xrLabel2, xrLabel3, xrLabel4, xrLabel5 });
            GroupHeader1.Dpi = 254F;
            GroupHeader1.HeightF = 53F;
            GroupHeader1.Name = "GroupHeader1";
            // 
            // xrLabel29
            // 
            xrLabel29.Borders = BorderSide.Bottom;
            xrLabel29.Dpi = 254F;
            xrLabel29.Font = new Font("Segoe UI Semibold", 12F);
            xrLabel29.LocationFloat = new PointFloat(2611.624F, 0F);
            xrLabel29.Name = "xrLabel29";
            xrLabel29.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel29.SizeF = new SizeF(343.9595F, 53F);
            xrLabel29.StylePriority.UseBorders = false;
            xrLabel29.StylePriority.UseFont = false;
            xrLabel29.StylePriority.UseTextAlignment = false;
            xrLabel29.Text = "Data de cadastro";
            xrLabel29.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel1
            // 
            xrLabel1.Borders = BorderSide.Bottom;
            xrLabel1.Dpi = 254F;
            xrLabel1.Font = new Font("Segoe UI Semibold", 12F);
            xrLabel1.LocationFloat = new PointFloat(0F, 0F);
            xrLabel1.Name = "xrLabel1";
            xrLabel1.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel1.SizeF = new SizeF(234.2391F, 53F);
            xrLabel1.StylePriority.UseBorders = false;
            xrLabel1.StylePriority.UseFont = false;
            xrLabel1.Text = "Código";
            // 
            // xrLabel2
            // 
            xrLabel2.Borders = BorderSide.Bottom;
            xrLabel2.Dpi = 254F;
            xrLabel2.Font = new Font("Segoe UI Semibold", 12F);
            xrLabel2.LocationFloat = new PointFloat(234.2391F, 0F);
            xrLabel2.Name = "xrLabel2";
            xrLabel2.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel2.SizeF = new SizeF(1280.583F, 53F);
            xrLabel2.StylePriority.UseBorders = false;
            xrLabel2.StylePriority.UseFont = false;
            xrLabel2.Text = "Descrição";
            // 
            // xrLabel3
            // 
            xrLabel3.Borders = BorderSide.Bottom;
            xrLabel3.Dpi = 254F;
            xrLabel3.Font = new Font("Segoe UI Semibold", 12F);
            xrLabel3.LocationFloat = new PointFloat(1514.822F, 0F);
            xrLabel3.Name = "xrLabel3";
            xrLabel3.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel3.SizeF = new SizeF(179.9167F, 53F);
            xrLabel3.StylePriority.UseBorders = false;
            xrLabel3.StylePriority.UseFont = false;
            xrLabel3.StylePriority.UseTextAlignment = false;
            xrLabel3.Text = "Unidade";
            xrLabel3.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel4
            // 
            xrLabel4.Borders = BorderSide.Bottom;
            xrLabel4.Dpi = 254F;
            xrLabel4.Font = new Font("Segoe UI Semibold", 12F);
            xrLabel4.LocationFloat = new PointFloat(1694.739F, 0F);
            xrLabel4.Name = "xrLabel4";
            xrLabel4.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel4.SizeF = new SizeF(338.6669F, 53F);
            xrLabel4.StylePriority.UseBorders = false;
            xrLabel4.StylePriority.UseFont = false;
            xrLabel4.StylePriority.UseTextAlignment = false;
            xrLabel4.Text = "Quantidade";
            xrLabel4.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel5
            // 
            xrLabel5.Borders = BorderSide.Bottom;
            xrLabel5.Dpi = 254F;
            xrLabel5.Font = new Font("Segoe UI Semibold", 12F);
            xrLabel5.LocationFloat = new PointFloat(2033.406F, 0F);
            xrLabel5.Name = "xrLabel5";
            xrLabel5.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel5.SizeF = new SizeF(578.2183F, 53F);
            xrLabel5.StylePriority.UseBorders = false;
            xrLabel5.StylePriority.UseFont = false;
            xrLabel5.Text = "Subgrupo";
            // 
            // DetailReport
            // 
            DetailReport.Bands.AddRange(new Band[] { Detail1, GroupHeader2 });
            DetailReport.DataMember = "Itens";
            DetailReport.DataSource = bindingSource1;
            DetailReport.Dpi = 254F;
            DetailReport.Level = 0;
            DetailReport.Name = "DetailReport";
            // 
            // Detail1
            // 
            Detail1.Controls.AddRange(new XRControl[] { xrLabel47, xrLabel45, xrLabel43, xrLabel32, xrLabel40, xrLabel26, xrLabel25, xrLabel24, xrLabel23, xrLabel22, xrLabel21, xrLabel20, xrLabel19 });
            Detail1.Dpi = 254F;
            Detail1.HeightF = 58.42F;
            Detail1.Name = "Detail1";
            // 
            // xrLabel47
            // 
            xrLabel47.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Itens.Saldo", "{0:n3}") });
            xrLabel47.Dpi = 254F;
            xrLabel47.LocationFloat = new PointFloat(1928.104F, 0F);
            xrLabel47.Name = "xrLabel47";
            xrLabel47.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel47.SizeF = new SizeF(214.3132F, 58.42F);
            xrLabel47.StylePriority.UseTextAlignment = false;
            xrLabel47.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel45
            // 
            xrLabel45.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Itens.Cfop") });
            xrLabel45.Dpi = 254F;
            xrLabel45.LocationFloat = new PointFloat(150.231F, 0F);
            xrLabel45.Name = "xrLabel45";
            xrLabel45.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel45.SizeF = new SizeF(142.875F, 58.42F);
            xrLabel45.StylePriority.UseTextAlignment = false;
            xrLabel45.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel43
            // 
            xrLabel43.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Itens.DataEfetivacao", "{0:dd/MM/yyyy}") });
            xrLabel43.Dpi = 254F;
            xrLabel43.LocationFloat = new PointFloat(786.2F, 0F);
            xrLabel43.Name = "xrLabel43";
            xrLabel43.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel43.SizeF = new SizeF(222.7811F, 58.42F);
            xrLabel43.StylePriority.UseTextAlignment = false;
            xrLabel43.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel32
            // 
            xrLabel32.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Itens.DataEntradaSaida", "{0:dd/MM/yyyy}") });
            xrLabel32.Dpi = 254F;
            xrLabel32.LocationFloat = new PointFloat(507.231F, 0F);
            xrLabel32.Name = "xrLabel32";
            xrLabel32.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel32.SizeF = new SizeF(278.9691F, 58.42F);
            xrLabel32.StylePriority.UseTextAlignment = false;
            xrLabel32.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel40
            // 
            xrLabel40.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Itens.TotalLiquido", "{0:n2}") });
            xrLabel40.Dpi = 254F;
            xrLabel40.LocationFloat = new PointFloat(2706.417F, 0F);
            xrLabel40.Name = "xrLabel40";
            xrLabel40.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel40.SizeF = new SizeF(263.5833F, 58.42F);
            xrLabel40.StylePriority.UseTextAlignment = false;
            xrLabel40.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel26
            // 
            xrLabel26.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Itens.Total", "{0:n2}") });
            xrLabel26.Dpi = 254F;
            xrLabel26.LocationFloat = new PointFloat(2482.521F, 0F);
            xrLabel26.Name = "xrLabel26";
            xrLabel26.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel26.SizeF = new SizeF(223.8958F, 58.42F);
            xrLabel26.StylePriority.UseTextAlignment = false;
            xrLabel26.Text = "xrLabel26";
            xrLabel26.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel25
            // 
            xrLabel25.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Itens.Desconto", "{0:n2}") });
            xrLabel25.Dpi = 254F;
            xrLabel25.LocationFloat = new PointFloat(2345.146F, 0F);
            xrLabel25.Name = "xrLabel25";
            xrLabel25.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel25.SizeF = new SizeF(137.3743F, 58.42F);
            xrLabel25.StylePriority.UseTextAlignment = false;
            xrLabel25.Text = "xrLabel25";
            xrLabel25.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel24
            // 
            xrLabel24.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Itens.Preco", "{0:n2}") });
            xrLabel24.Dpi = 254F;
            xrLabel24.LocationFloat = new PointFloat(2142.417F, 0F);
            xrLabel24.Name = "xrLabel24";
            xrLabel24.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel24.SizeF = new SizeF(202.7295F, 58.42F);
            xrLabel24.StylePriority.UseTextAlignment = false;
            xrLabel24.Text = "xrLabel24";
            xrLabel24.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel23
            // 
            xrLabel23.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Itens.Quantidade", "{0:n3}") });
            xrLabel23.Dpi = 254F;
            xrLabel23.LocationFloat = new PointFloat(1771.999F, 0F);
            xrLabel23.Name = "xrLabel23";
            xrLabel23.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel23.SizeF = new SizeF(156.1042F, 58.42F);
            xrLabel23.StylePriority.UseTextAlignment = false;
            xrLabel23.Text = "xrLabel23";
            xrLabel23.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel22
            // 
            xrLabel22.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Itens.Pessoa") });
            xrLabel22.Dpi = 254F;
            xrLabel22.LocationFloat = new PointFloat(1244.46F, 0F);
            xrLabel22.Name = "xrLabel22";
            xrLabel22.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel22.SizeF = new SizeF(527.5391F, 58.42F);
            xrLabel22.Text = "xrLabel22";
            xrLabel22.WordWrap = false;
            // 
            // xrLabel21
            // 
            xrLabel21.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Itens.DataEmissao", "{0:dd/MM/yyyy}") });
            xrLabel21.Dpi = 254F;
            xrLabel21.LocationFloat = new PointFloat(293.106F, 0F);
            xrLabel21.Name = "xrLabel21";
            xrLabel21.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel21.SizeF = new SizeF(214.125F, 58.41999F);
            xrLabel21.StylePriority.UseTextAlignment = false;
            xrLabel21.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel20
            // 
            xrLabel20.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Itens.NumeroDocumento") });
            xrLabel20.Dpi = 254F;
            xrLabel20.LocationFloat = new PointFloat(1008.981F, 0F);
            xrLabel20.Name = "xrLabel20";
            xrLabel20.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel20.SizeF = new SizeF(235.4791F, 58.42F);
            xrLabel20.Text = "xrLabel20";
            // 
            // xrLabel19
            // 
            xrLabel19.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Itens.TipoMovimento") });
            xrLabel19.Dpi = 254F;
            xrLabel19.LocationFloat = new PointFloat(4.22915F, 0F);
            xrLabel19.Name = "xrLabel19";
            xrLabel19.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel19.SizeF = new SizeF(146.0018F, 58.41999F);
            xrLabel19.Text = "xrLabel19";
            // 
            // GroupHeader2
            // 
            GroupHeader2.Controls.AddRange(new XRControl[] { xrLabel46, xrLabel44, xrLabel42, xrLabel31, xrLabel39, xrLabel11, xrLabel12, xrLabel16, xrLabel17, xrLabel14, xrLabel13, xrLabel18, xrLabel15 });
            GroupHeader2.Dpi = 254F;
            GroupHeader2.HeightF = 53F;
            GroupHeader2.Name = "GroupHeader2";
            // 
            // xrLabel46
            // 
            xrLabel46.Borders = BorderSide.Bottom;
            xrLabel46.Dpi = 254F;
            xrLabel46.Font = new Font("Segoe UI Semibold", 12F);
            xrLabel46.LocationFloat = new PointFloat(1928.104F, 0F);
            xrLabel46.Name = "xrLabel46";
            xrLabel46.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel46.SizeF = new SizeF(214.3132F, 53F);
            xrLabel46.StylePriority.UseBorders = false;
            xrLabel46.StylePriority.UseFont = false;
            xrLabel46.StylePriority.UseTextAlignment = false;
            xrLabel46.Text = "Saldo";
            xrLabel46.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel44
            // 
            xrLabel44.Borders = BorderSide.Bottom;
            xrLabel44.Dpi = 254F;
            xrLabel44.Font = new Font("Segoe UI Semibold", 12F);
            xrLabel44.LocationFloat = new PointFloat(150.231F, 0F);
            xrLabel44.Name = "xrLabel44";
            xrLabel44.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel44.SizeF = new SizeF(142.875F, 53F);
            xrLabel44.StylePriority.UseBorders = false;
            xrLabel44.StylePriority.UseFont = false;
            xrLabel44.StylePriority.UseTextAlignment = false;
            xrLabel44.Text = "CFOP";
            xrLabel44.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel42
            // 
            xrLabel42.Borders = BorderSide.Bottom;
            xrLabel42.Dpi = 254F;
            xrLabel42.Font = new Font("Segoe UI Semibold", 12F);
            xrLabel42.LocationFloat = new PointFloat(785.9811F, 0F);
            xrLabel42.Name = "xrLabel42";
            xrLabel42.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel42.SizeF = new SizeF(223F, 53F);
            xrLabel42.StylePriority.UseBorders = false;
            xrLabel42.StylePriority.UseFont = false;
            xrLabel42.StylePriority.UseTextAlignment = false;
            xrLabel42.Text = "Efetivação";
            xrLabel42.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel31
            // 
            xrLabel31.Borders = BorderSide.Bottom;
            xrLabel31.Dpi = 254F;
            xrLabel31.Font = new Font("Segoe UI Semibold", 12F);
            xrLabel31.LocationFloat = new PointFloat(507.231F, 0F);
            xrLabel31.Name = "xrLabel31";
            xrLabel31.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel31.SizeF = new SizeF(278.75F, 53F);
            xrLabel31.StylePriority.UseBorders = false;
            xrLabel31.StylePriority.UseFont = false;
            xrLabel31.StylePriority.UseTextAlignment = false;
            xrLabel31.Text = "Entrada/Saída";
            xrLabel31.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel39
            // 
            xrLabel39.Borders = BorderSide.Bottom;
            xrLabel39.Dpi = 254F;
            xrLabel39.Font = new Font("Segoe UI Semibold", 12F);
            xrLabel39.LocationFloat = new PointFloat(2706.417F, 0F);
            xrLabel39.Name = "xrLabel39";
            xrLabel39.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel39.SizeF = new SizeF(263.5835F, 53F);
            xrLabel39.StylePriority.UseBorders = false;
            xrLabel39.StylePriority.UseFont = false;
            xrLabel39.StylePriority.UseTextAlignment = false;
            xrLabel39.Text = "Total líquido";
            xrLabel39.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel11
            // 
            xrLabel11.Borders = BorderSide.Bottom;
            xrLabel11.Dpi = 254F;
            xrLabel11.Font = new Font("Segoe UI Semibold", 12F);
            xrLabel11.LocationFloat = new PointFloat(0F, 0F);
            xrLabel11.Name = "xrLabel11";
            xrLabel11.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel11.SizeF = new SizeF(150.231F, 53F);
            xrLabel11.StylePriority.UseBorders = false;
            xrLabel11.StylePriority.UseFont = false;
            xrLabel11.Text = "Tipo";
            // 
            // xrLabel12
            // 
            xrLabel12.Borders = BorderSide.Bottom;
            xrLabel12.Dpi = 254F;
            xrLabel12.Font = new Font("Segoe UI Semibold", 12F);
            xrLabel12.LocationFloat = new PointFloat(293.106F, 0F);
            xrLabel12.Name = "xrLabel12";
            xrLabel12.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel12.SizeF = new SizeF(214.125F, 53F);
            xrLabel12.StylePriority.UseBorders = false;
            xrLabel12.StylePriority.UseFont = false;
            xrLabel12.StylePriority.UseTextAlignment = false;
            xrLabel12.Text = "Emissão";
            xrLabel12.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel16
            // 
            xrLabel16.Borders = BorderSide.Bottom;
            xrLabel16.Dpi = 254F;
            xrLabel16.Font = new Font("Segoe UI Semibold", 12F);
            xrLabel16.LocationFloat = new PointFloat(1008.981F, 0F);
            xrLabel16.Name = "xrLabel16";
            xrLabel16.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel16.SizeF = new SizeF(235.4791F, 53F);
            xrLabel16.StylePriority.UseBorders = false;
            xrLabel16.StylePriority.UseFont = false;
            xrLabel16.StylePriority.UseTextAlignment = false;
            xrLabel16.Text = "Documento";
            xrLabel16.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel17
            // 
            xrLabel17.Borders = BorderSide.Bottom;
            xrLabel17.Dpi = 254F;
            xrLabel17.Font = new Font("Segoe UI Semibold", 12F);
            xrLabel17.LocationFloat = new PointFloat(1244.46F, 0F);
            xrLabel17.Name = "xrLabel17";
            xrLabel17.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel17.SizeF = new SizeF(527.5391F, 53F);
            xrLabel17.StylePriority.UseBorders = false;
            xrLabel17.StylePriority.UseFont = false;
            xrLabel17.Text = "Pessoa";
            // 
            // xrLabel14
            // 
            xrLabel14.Borders = BorderSide.Bottom;
            xrLabel14.Dpi = 254F;
            xrLabel14.Font = new Font("Segoe UI Semibold", 12F);
            xrLabel14.LocationFloat = new PointFloat(1771.999F, 0F);
            xrLabel14.Name = "xrLabel14";
            xrLabel14.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel14.SizeF = new SizeF(156.1042F, 53F);
            xrLabel14.StylePriority.UseBorders = false;
            xrLabel14.StylePriority.UseFont = false;
            xrLabel14.StylePriority.UseTextAlignment = false;
            xrLabel14.Text = "Qtde";
            xrLabel14.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel13
            // 
            xrLabel13.Borders = BorderSide.Bottom;
            xrLabel13.Dpi = 254F;
            xrLabel13.Font = new Font("Segoe UI Semibold", 12F);
            xrLabel13.LocationFloat = new PointFloat(2142.417F, 0F);
            xrLabel13.Name = "xrLabel13";
            xrLabel13.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel13.SizeF = new SizeF(202.7294F, 53F);
            xrLabel13.StylePriority.UseBorders = false;
            xrLabel13.StylePriority.UseFont = false;
            xrLabel13.StylePriority.UseTextAlignment = false;
            xrLabel13.Text = "Preço";
            xrLabel13.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel18
            // 
            xrLabel18.Borders = BorderSide.Bottom;
            xrLabel18.Dpi = 254F;
            xrLabel18.Font = new Font("Segoe UI Semibold", 12F);
            xrLabel18.LocationFloat = new PointFloat(2345.146F, 0F);
            xrLabel18.Name = "xrLabel18";
            xrLabel18.Padding = new PaddingInfo(0, 5, 0, 0, 254F);
            xrLabel18.SizeF = new SizeF(137.375F, 53F);
            xrLabel18.StylePriority.UseBorders = false;
            xrLabel18.StylePriority.UseFont = false;
            xrLabel18.StylePriority.UsePadding = false;
            xrLabel18.StylePriority.UseTextAlignment = false;
            xrLabel18.Text = "Desc.";
            xrLabel18.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel15
            // 
            xrLabel15.Borders = BorderSide.Bottom;
            xrLabel15.Dpi = 254F;
            xrLabel15.Font = new Font("Segoe UI Semibold", 12F);
            xrLabel15.LocationFloat = new PointFloat(2482.521F, 0F);
            xrLabel15.Name = "xrLabel15";
            xrLabel15.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel15.SizeF = new SizeF(223.896F, 53F);
            xrLabel15.StylePriority.UseBorders = false;
            xrLabel15.StylePriority.UseFont = false;
            xrLabel15.StylePriority.UseTextAlignment = false;
            xrLabel15.Text = "Total";
            xrLabel15.TextAlignment = TextAlignment.TopRight;
            // 
            // bindingSource1
            // 
            bindingSource1.DataSource = typeof(MovimentacaoProdutoServicoDto);
            // 
            // DetailReportGrade
            // 
            DetailReportGrade.Bands.AddRange(new Band[] { DetailGrade, GroupHeaderGrade });
            DetailReportGrade.DataMember = "Grades";
            DetailReportGrade.DataSource = bindingSource1;
            DetailReportGrade.Dpi = 254F;
            DetailReportGrade.Level = 1;
            DetailReportGrade.Name = "DetailReportGrade";
            // 
            // DetailGrade
            // 
            DetailGrade.Controls.AddRange(new XRControl[] { gradePosicao, gradeLinha, gradeColuna, gradeCodigoBarras, gradeQuantidade, gradeValor });
            DetailGrade.Dpi = 254F;
            DetailGrade.FormattingRules.Add(formattingRuleGradeMaisVendida);
            DetailGrade.HeightF = 58.42F;
            DetailGrade.Name = "DetailGrade";
            DetailGrade.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            DetailGrade.TextAlignment = TextAlignment.TopLeft;
            // 
            // gradePosicao
            // 
            gradePosicao.Borders = BorderSide.Left | BorderSide.Bottom;
            gradePosicao.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Grades.Posicao", "{0}º") });
            gradePosicao.Dpi = 254F;
            gradePosicao.LocationFloat = new PointFloat(0F, 0F);
            gradePosicao.Name = "gradePosicao";
            gradePosicao.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            gradePosicao.SizeF = new SizeF(110F, 58.42F);
            gradePosicao.StylePriority.UseBorders = false;
            gradePosicao.StylePriority.UseFont = false;
            gradePosicao.StylePriority.UseTextAlignment = false;
            gradePosicao.TextAlignment = TextAlignment.TopCenter;
            // 
            // gradeLinha
            // 
            gradeLinha.Borders = BorderSide.Bottom;
            gradeLinha.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Grades.Linha") });
            gradeLinha.Dpi = 254F;
            gradeLinha.LocationFloat = new PointFloat(110F, 0F);
            gradeLinha.Name = "gradeLinha";
            gradeLinha.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            gradeLinha.SizeF = new SizeF(520F, 58.42F);
            gradeLinha.StylePriority.UseBorders = false;
            gradeLinha.StylePriority.UseFont = false;
            // 
            // gradeColuna
            // 
            gradeColuna.Borders = BorderSide.Bottom;
            gradeColuna.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Grades.Coluna") });
            gradeColuna.Dpi = 254F;
            gradeColuna.LocationFloat = new PointFloat(630F, 0F);
            gradeColuna.Name = "gradeColuna";
            gradeColuna.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            gradeColuna.SizeF = new SizeF(520F, 58.42F);
            gradeColuna.StylePriority.UseBorders = false;
            gradeColuna.StylePriority.UseFont = false;
            // 
            // gradeCodigoBarras
            // 
            gradeCodigoBarras.Borders = BorderSide.Bottom;
            gradeCodigoBarras.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Grades.CodigoBarras") });
            gradeCodigoBarras.Dpi = 254F;
            gradeCodigoBarras.LocationFloat = new PointFloat(1150F, 0F);
            gradeCodigoBarras.Name = "gradeCodigoBarras";
            gradeCodigoBarras.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            gradeCodigoBarras.SizeF = new SizeF(520F, 58.42F);
            gradeCodigoBarras.StylePriority.UseBorders = false;
            gradeCodigoBarras.StylePriority.UseFont = false;
            // 
            // gradeQuantidade
            // 
            gradeQuantidade.Borders = BorderSide.Bottom;
            gradeQuantidade.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Grades.Quantidade", "{0:n3}") });
            gradeQuantidade.Dpi = 254F;
            gradeQuantidade.LocationFloat = new PointFloat(1670F, 0F);
            gradeQuantidade.Name = "gradeQuantidade";
            gradeQuantidade.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            gradeQuantidade.SizeF = new SizeF(420F, 58.42F);
            gradeQuantidade.StylePriority.UseBorders = false;
            gradeQuantidade.StylePriority.UseFont = false;
            gradeQuantidade.StylePriority.UseTextAlignment = false;
            gradeQuantidade.TextAlignment = TextAlignment.TopCenter;
            // 
            // gradeValor
            // 
            gradeValor.Borders = BorderSide.Right | BorderSide.Bottom;
            gradeValor.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Grades.Total", "{0:n2}") });
            gradeValor.Dpi = 254F;
            gradeValor.LocationFloat = new PointFloat(2090F, 0F);
            gradeValor.Name = "gradeValor";
            gradeValor.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            gradeValor.SizeF = new SizeF(420F, 58.42F);
            gradeValor.StylePriority.UseBorders = false;
            gradeValor.StylePriority.UseFont = false;
            gradeValor.StylePriority.UseTextAlignment = false;
            gradeValor.TextAlignment = TextAlignment.TopCenter;
            // 
            // formattingRuleGradeMaisVendida
            // 
            formattingRuleGradeMaisVendida.Condition = "[MaisVendida] == True";
            formattingRuleGradeMaisVendida.DataMember = "Grades";
            formattingRuleGradeMaisVendida.Formatting.Font = new Font("Segoe UI Semibold", 9.75F);
            formattingRuleGradeMaisVendida.Formatting.Visible = DefaultBoolean.True;
            formattingRuleGradeMaisVendida.Name = "formattingRuleGradeMaisVendida";
            // 
            // GroupHeaderGrade
            // 
            GroupHeaderGrade.Controls.AddRange(new XRControl[] { tituloGrade, tituloGradePosicao, tituloGradeLinha, tituloGradeColuna, tituloGradeCodigoBarras, tituloGradeQuantidade, tituloGradeValor });
            GroupHeaderGrade.Dpi = 254F;
            GroupHeaderGrade.HeightF = 163.9792F;
            GroupHeaderGrade.Name = "GroupHeaderGrade";
            // 
            // tituloGrade
            // 
            tituloGrade.Borders = BorderSide.None;
            tituloGrade.Dpi = 254F;
            tituloGrade.Font = new Font("Segoe UI Semibold", 9.75F);
            tituloGrade.LocationFloat = new PointFloat(0F, 59.97927F);
            tituloGrade.Name = "tituloGrade";
            tituloGrade.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            tituloGrade.SizeF = new SizeF(2510F, 52.99999F);
            tituloGrade.StylePriority.UseBorders = false;
            tituloGrade.StylePriority.UseFont = false;
            tituloGrade.Text = "VARIAÇÕES DA GRADE VENDIDAS NO PERÍODO (DA MAIOR PARA A MENOR QUANTIDADE)";
            // 
            // tituloGradePosicao
            // 
            tituloGradePosicao.Borders = BorderSide.Left | BorderSide.Top | BorderSide.Bottom;
            tituloGradePosicao.Dpi = 254F;
            tituloGradePosicao.Font = new Font("Segoe UI", 12F);
            tituloGradePosicao.LocationFloat = new PointFloat(0F, 112.9792F);
            tituloGradePosicao.Name = "tituloGradePosicao";
            tituloGradePosicao.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            tituloGradePosicao.SizeF = new SizeF(110F, 51F);
            tituloGradePosicao.StylePriority.UseBorders = false;
            tituloGradePosicao.StylePriority.UseFont = false;
            tituloGradePosicao.StylePriority.UseTextAlignment = false;
            tituloGradePosicao.Text = "#";
            tituloGradePosicao.TextAlignment = TextAlignment.TopCenter;
            // 
            // tituloGradeLinha
            // 
            tituloGradeLinha.Borders = BorderSide.Top | BorderSide.Bottom;
            tituloGradeLinha.Dpi = 254F;
            tituloGradeLinha.Font = new Font("Segoe UI", 12F);
            tituloGradeLinha.LocationFloat = new PointFloat(110F, 112.9792F);
            tituloGradeLinha.Name = "tituloGradeLinha";
            tituloGradeLinha.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            tituloGradeLinha.SizeF = new SizeF(520F, 51F);
            tituloGradeLinha.StylePriority.UseBorders = false;
            tituloGradeLinha.StylePriority.UseFont = false;
            tituloGradeLinha.Text = "Linha";
            // 
            // tituloGradeColuna
            // 
            tituloGradeColuna.Borders = BorderSide.Top | BorderSide.Bottom;
            tituloGradeColuna.Dpi = 254F;
            tituloGradeColuna.Font = new Font("Segoe UI", 12F);
            tituloGradeColuna.LocationFloat = new PointFloat(630F, 112.9792F);
            tituloGradeColuna.Name = "tituloGradeColuna";
            tituloGradeColuna.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            tituloGradeColuna.SizeF = new SizeF(520F, 51F);
            tituloGradeColuna.StylePriority.UseBorders = false;
            tituloGradeColuna.StylePriority.UseFont = false;
            tituloGradeColuna.Text = "Coluna";
            // 
            // tituloGradeCodigoBarras
            // 
            tituloGradeCodigoBarras.Borders = BorderSide.Top | BorderSide.Bottom;
            tituloGradeCodigoBarras.Dpi = 254F;
            tituloGradeCodigoBarras.Font = new Font("Segoe UI", 12F);
            tituloGradeCodigoBarras.LocationFloat = new PointFloat(1150F, 112.9792F);
            tituloGradeCodigoBarras.Name = "tituloGradeCodigoBarras";
            tituloGradeCodigoBarras.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            tituloGradeCodigoBarras.SizeF = new SizeF(520F, 51F);
            tituloGradeCodigoBarras.StylePriority.UseBorders = false;
            tituloGradeCodigoBarras.StylePriority.UseFont = false;
            tituloGradeCodigoBarras.Text = "Código de barras";
            // 
            // tituloGradeQuantidade
            // 
            tituloGradeQuantidade.Borders = BorderSide.Top | BorderSide.Bottom;
            tituloGradeQuantidade.Dpi = 254F;
            tituloGradeQuantidade.Font = new Font("Segoe UI", 12F);
            tituloGradeQuantidade.LocationFloat = new PointFloat(1670F, 112.9792F);
            tituloGradeQuantidade.Name = "tituloGradeQuantidade";
            tituloGradeQuantidade.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            tituloGradeQuantidade.SizeF = new SizeF(420F, 51F);
            tituloGradeQuantidade.StylePriority.UseBorders = false;
            tituloGradeQuantidade.StylePriority.UseFont = false;
            tituloGradeQuantidade.StylePriority.UseTextAlignment = false;
            tituloGradeQuantidade.Text = "Quantidade";
            tituloGradeQuantidade.TextAlignment = TextAlignment.TopCenter;
            // 
            // tituloGradeValor
            // 
            tituloGradeValor.Borders = BorderSide.Top | BorderSide.Right | BorderSide.Bottom;
            tituloGradeValor.Dpi = 254F;
            tituloGradeValor.Font = new Font("Segoe UI", 12F);
            tituloGradeValor.LocationFloat = new PointFloat(2090F, 112.9792F);
            tituloGradeValor.Name = "tituloGradeValor";
            tituloGradeValor.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            tituloGradeValor.SizeF = new SizeF(420F, 51F);
            tituloGradeValor.StylePriority.UseBorders = false;
            tituloGradeValor.StylePriority.UseFont = false;
            tituloGradeValor.StylePriority.UseTextAlignment = false;
            tituloGradeValor.Text = "Valor";
            tituloGradeValor.TextAlignment = TextAlignment.TopCenter;
            // 
            // GroupFooter1
            // 
            GroupFooter1.Controls.AddRange(new XRControl[] { xrLabel41, valorMovimentacaoEntrada, valorMovimentacaoSaida, xrLabel38, xrLabel37, xrLabel36, xrLabel33, xrLabel34, xrLabel35, quantidadeMovimentacaoSaida, quantidadeMovimentacaoEntrada, tituloTipoMovimentacaoEntrada, tituloTipoMovimentacaoSaida, xrLabel27, xrLabel28 });
            GroupFooter1.Dpi = 254F;
            GroupFooter1.HeightF = 446.6636F;
            GroupFooter1.Name = "GroupFooter1";
            // 
            // xrLabel41
            // 
            xrLabel41.Borders = BorderSide.Top;
            xrLabel41.Dpi = 254F;
            xrLabel41.Font = new Font("Segoe UI Semibold", 9.75F);
            xrLabel41.LocationFloat = new PointFloat(1994.5F, 59.98695F);
            xrLabel41.Name = "xrLabel41";
            xrLabel41.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel41.SizeF = new SizeF(431.2708F, 53F);
            xrLabel41.StylePriority.UseBorders = false;
            xrLabel41.StylePriority.UseFont = false;
            xrLabel41.StylePriority.UseTextAlignment = false;
            xrLabel41.Text = "VALOR MOVIMENTADO";
            xrLabel41.TextAlignment = TextAlignment.TopCenter;
            // 
            // valorMovimentacaoEntrada
            // 
            valorMovimentacaoEntrada.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "TotalEntrada", "{0:n2}") });
            valorMovimentacaoEntrada.Dpi = 254F;
            valorMovimentacaoEntrada.LocationFloat = new PointFloat(1994.5F, 113.0495F);
            valorMovimentacaoEntrada.Name = "valorMovimentacaoEntrada";
            valorMovimentacaoEntrada.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            valorMovimentacaoEntrada.SizeF = new SizeF(431.2708F, 58.41999F);
            valorMovimentacaoEntrada.StylePriority.UseTextAlignment = false;
            valorMovimentacaoEntrada.TextAlignment = TextAlignment.TopCenter;
            // 
            // valorMovimentacaoSaida
            // 
            valorMovimentacaoSaida.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "TotalSaida", "{0:n2}") });
            valorMovimentacaoSaida.Dpi = 254F;
            valorMovimentacaoSaida.LocationFloat = new PointFloat(1994.5F, 171.4694F);
            valorMovimentacaoSaida.Name = "valorMovimentacaoSaida";
            valorMovimentacaoSaida.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            valorMovimentacaoSaida.SizeF = new SizeF(431.2706F, 58.41999F);
            valorMovimentacaoSaida.StylePriority.UseTextAlignment = false;
            valorMovimentacaoSaida.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel38
            // 
            xrLabel38.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Diferenca", "{0:n3}") });
            xrLabel38.Dpi = 254F;
            xrLabel38.LocationFloat = new PointFloat(2541.26F, 373.9363F);
            xrLabel38.Name = "xrLabel38";
            xrLabel38.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel38.SizeF = new SizeF(322.396F, 58.42001F);
            xrLabel38.StylePriority.UseTextAlignment = false;
            xrLabel38.Text = "xrLabel38";
            xrLabel38.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel37
            // 
            xrLabel37.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Saldo", "{0:n3}") });
            xrLabel37.Dpi = 254F;
            xrLabel37.LocationFloat = new PointFloat(2541.26F, 315.5163F);
            xrLabel37.Name = "xrLabel37";
            xrLabel37.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel37.SizeF = new SizeF(322.396F, 58.41995F);
            xrLabel37.StylePriority.UseTextAlignment = false;
            xrLabel37.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel36
            // 
            xrLabel36.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "QuantidadeInicial", "{0:n3}") });
            xrLabel36.Dpi = 254F;
            xrLabel36.LocationFloat = new PointFloat(2541.26F, 257.0963F);
            xrLabel36.Name = "xrLabel36";
            xrLabel36.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel36.SizeF = new SizeF(322.396F, 58.41998F);
            xrLabel36.StylePriority.UseTextAlignment = false;
            xrLabel36.Text = "xrLabel36";
            xrLabel36.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel33
            // 
            xrLabel33.Dpi = 254F;
            xrLabel33.Font = new Font("Segoe UI", 10F);
            xrLabel33.LocationFloat = new PointFloat(1054.302F, 257.0963F);
            xrLabel33.Name = "xrLabel33";
            xrLabel33.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel33.SizeF = new SizeF(1486.958F, 56F);
            xrLabel33.StylePriority.UseFont = false;
            xrLabel33.StylePriority.UseTextAlignment = false;
            xrLabel33.Text = "Quantidade na data inicial:";
            xrLabel33.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel34
            // 
            xrLabel34.Dpi = 254F;
            xrLabel34.Font = new Font("Segoe UI", 10F);
            xrLabel34.LocationFloat = new PointFloat(1054.302F, 313.0964F);
            xrLabel34.Name = "xrLabel34";
            xrLabel34.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel34.SizeF = new SizeF(1486.958F, 60.83994F);
            xrLabel34.StylePriority.UseFont = false;
            xrLabel34.StylePriority.UseTextAlignment = false;
            xrLabel34.Text = " Saldo = (Quantidade na data inicial + Quantidade Entrada) - Quantidade Saída:";
            xrLabel34.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel35
            // 
            xrLabel35.Dpi = 254F;
            xrLabel35.Font = new Font("Segoe UI", 10F);
            xrLabel35.LocationFloat = new PointFloat(1054.302F, 373.9363F);
            xrLabel35.Name = "xrLabel35";
            xrLabel35.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel35.SizeF = new SizeF(1486.958F, 58.42001F);
            xrLabel35.StylePriority.UseFont = false;
            xrLabel35.StylePriority.UseTextAlignment = false;
            xrLabel35.Text = " Diferença = (Saldo - Quantidade Estoque):";
            xrLabel35.TextAlignment = TextAlignment.TopRight;
            // 
            // quantidadeMovimentacaoSaida
            // 
            quantidadeMovimentacaoSaida.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "QuantidadeSaida", "{0:n3}") });
            quantidadeMovimentacaoSaida.Dpi = 254F;
            quantidadeMovimentacaoSaida.LocationFloat = new PointFloat(2425.771F, 171.4694F);
            quantidadeMovimentacaoSaida.Name = "quantidadeMovimentacaoSaida";
            quantidadeMovimentacaoSaida.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            quantidadeMovimentacaoSaida.SizeF = new SizeF(519.2288F, 58.41998F);
            quantidadeMovimentacaoSaida.StylePriority.UseTextAlignment = false;
            quantidadeMovimentacaoSaida.TextAlignment = TextAlignment.TopCenter;
            // 
            // quantidadeMovimentacaoEntrada
            // 
            quantidadeMovimentacaoEntrada.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "QuantidadeEntrada", "{0:n3}") });
            quantidadeMovimentacaoEntrada.Dpi = 254F;
            quantidadeMovimentacaoEntrada.LocationFloat = new PointFloat(2425.771F, 113.0495F);
            quantidadeMovimentacaoEntrada.Name = "quantidadeMovimentacaoEntrada";
            quantidadeMovimentacaoEntrada.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            quantidadeMovimentacaoEntrada.SizeF = new SizeF(519.2288F, 58.41998F);
            quantidadeMovimentacaoEntrada.StylePriority.UseTextAlignment = false;
            quantidadeMovimentacaoEntrada.Text = "quantidadeMovimentacaoEntrada";
            quantidadeMovimentacaoEntrada.TextAlignment = TextAlignment.TopCenter;
            // 
            // tituloTipoMovimentacaoEntrada
            // 
            tituloTipoMovimentacaoEntrada.Dpi = 254F;
            tituloTipoMovimentacaoEntrada.Font = new Font("Segoe UI", 10F);
            tituloTipoMovimentacaoEntrada.LocationFloat = new PointFloat(1523.542F, 113.0495F);
            tituloTipoMovimentacaoEntrada.Name = "tituloTipoMovimentacaoEntrada";
            tituloTipoMovimentacaoEntrada.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            tituloTipoMovimentacaoEntrada.SizeF = new SizeF(470.9583F, 58.41994F);
            tituloTipoMovimentacaoEntrada.StylePriority.UseFont = false;
            tituloTipoMovimentacaoEntrada.StylePriority.UseTextAlignment = false;
            tituloTipoMovimentacaoEntrada.Text = "Entrada";
            tituloTipoMovimentacaoEntrada.TextAlignment = TextAlignment.TopCenter;
            // 
            // tituloTipoMovimentacaoSaida
            // 
            tituloTipoMovimentacaoSaida.Dpi = 254F;
            tituloTipoMovimentacaoSaida.Font = new Font("Segoe UI", 10F);
            tituloTipoMovimentacaoSaida.LocationFloat = new PointFloat(1523.542F, 171.4694F);
            tituloTipoMovimentacaoSaida.Name = "tituloTipoMovimentacaoSaida";
            tituloTipoMovimentacaoSaida.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            tituloTipoMovimentacaoSaida.SizeF = new SizeF(470.9583F, 58.41996F);
            tituloTipoMovimentacaoSaida.StylePriority.UseFont = false;
            tituloTipoMovimentacaoSaida.StylePriority.UseTextAlignment = false;
            tituloTipoMovimentacaoSaida.Text = "Saída";
            tituloTipoMovimentacaoSaida.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel27
            // 
            xrLabel27.Borders = BorderSide.Top;
            xrLabel27.Dpi = 254F;
            xrLabel27.Font = new Font("Segoe UI Semibold", 9.75F);
            xrLabel27.LocationFloat = new PointFloat(1523.542F, 59.98695F);
            xrLabel27.Name = "xrLabel27";
            xrLabel27.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel27.SizeF = new SizeF(470.9583F, 53F);
            xrLabel27.StylePriority.UseBorders = false;
            xrLabel27.StylePriority.UseFont = false;
            xrLabel27.StylePriority.UseTextAlignment = false;
            xrLabel27.Text = "TIPO DE MOVIMENTAÇÃO";
            xrLabel27.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel28
            // 
            xrLabel28.Borders = BorderSide.Top;
            xrLabel28.Dpi = 254F;
            xrLabel28.Font = new Font("Segoe UI Semibold", 9.75F);
            xrLabel28.LocationFloat = new PointFloat(2425.771F, 59.98695F);
            xrLabel28.Name = "xrLabel28";
            xrLabel28.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel28.SizeF = new SizeF(519.2288F, 52.99999F);
            xrLabel28.StylePriority.UseBorders = false;
            xrLabel28.StylePriority.UseFont = false;
            xrLabel28.StylePriority.UseTextAlignment = false;
            xrLabel28.Text = "QUANTIDADE MOVIMENTADA";
            xrLabel28.TextAlignment = TextAlignment.TopCenter;
            // 
            // Saldo
            // 
            Saldo.Expression = "([QuantidadeInicial] + [QuantidadeEntrada]) - [QuantidadeSaida]";
            Saldo.Name = "Saldo";
            // 
            // Diferenca
            // 
            Diferenca.Expression = "[Saldo] - [QuantidadeEmEstoque]";
            Diferenca.Name = "Diferenca";
            // 
            // MovimentacaoProdutoServico
            // 
            Bands.AddRange(new Band[] { Detail, TopMargin, BottomMargin, GroupHeader1, DetailReport, DetailReportGrade, GroupFooter1 });
            CalculatedFields.AddRange(new CalculatedField[] { Saldo, Diferenca });
            DataSource = bindingSource1;
            Dpi = 254F;
            Font = new Font("Segoe UI", 10F);
            FormattingRuleSheet.AddRange(new FormattingRule[] { formattingRuleGradeMaisVendida });
            Landscape = true;
            Margins = new System.Drawing.Printing.Margins(0, 0, 0, 60);
            PageHeight = 2100;
            PageWidth = 2970;
            PaperKind = PaperKind.A4;
            ReportUnit = ReportUnit.TenthsOfAMillimeter;
            Version = "15.2";
            ((ISupportInitialize)bindingSource1).EndInit();
            ((ISupportInitialize)this).EndInit();
        }
    }
}
