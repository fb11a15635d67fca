/*
 * Builds a printable report of production-order disassemblies from user-chosen filters. The
 * constructor creates filter view models and adds them to Parametros, which the host UI fills in.
 * ObterRelatorio then passes those values to ObterDesmontagensAsync on the production-order report
 * service, sorts the result by the chosen ordering and binds it as the report's data source. The
 * layout from InitializeComponent prints one header block per returned record and an optional
 * nested band for its Itens collection. Four BeforePrint handlers share Formatar to reset
 * rich-text fonts.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Threading.Tasks;
using DevExpress.DataAccess.ObjectBinding;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Industrias.OrdensProducao;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Report.Events;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels.Tipos;

#endregion

namespace Otus.Modulo.Relatorios.Reports.Industria
{
    /// <summary>
    /// The report object is both the parameter provider and the printable result: ObterRelatorio
    /// returns this same instance after loading data.
    /// </summary>
    public class Desmontagens : XtraReport, IRelatorioParametros, IViewModelItemImprimirRelatorio
        , IRelatorioGeracaoAutomatica
    {
        #region Atributos

        private readonly DataViewModel _dataInicial;

        private readonly DataViewModel _dataFinal;

        private readonly SelecaoViewModel<OrdemProducaoDto> _ordemProducao;

        private readonly SelecaoProdutoServicoEmpresaViewModel _produtoProduzido;

        private readonly ComboBoxViewModel _opcoesData;

        private readonly ComboBoxViewModel _ordenacoesComboBox;

        private readonly BoleanoViewModel _exibirDetalhes;

        private bool _favorito;

        /// <summary>
        /// Code of the "Data de início" option; when selected, the service call's final argument is
        /// true, and the other option (code 2) makes it false.
        /// </summary>
        private const int PesquisarDataInicial = 1;

        /// <summary>
        /// Sort codes shown in the ordering combo box; Ordenar matches only OrdenarProdutoProduzido
        /// explicitly, so OrdenarNumero acts through the default branch.
        /// </summary>
        private const int OrdenarNumero = 1;

        private const int OrdenarProdutoProduzido = 4;

        #endregion

        #region Componentes

        private IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private ObjectDataSource objectDataSource1;
        private XRLabel xrLabel11;
        private XRLabel xrLabel10;
        private XRLabel xrLabel9;
        private XRLabel xrLabel8;
        private XRLabel xrLabel7;
        private XRLabel xrLabel6;
        private XRLabel xrLabel4;
        private XRLabel xrLabel3;
        private XRLabel xrLabel2;
        private XRLabel xrLabel1;
        private XRLabel xrLabel13;
        private XRLabel xrLabel12;
        private XRRichText informacaoEstoqueDesmontada;
        private XRRichText informacaoEstoque;
        private DetailReportBand Detalhes;
        private DetailBand Detail1;
        private XRRichText informacaoEstoqueMateriaPrima;
        private XRRichText informacaoEstoqueMateriaPrimaRetornada;
        private XRLabel xrLabel17;
        private XRLabel xrLabel16;
        private XRLabel xrLabel14;
        private GroupHeaderBand GroupHeader1;
        private XRLabel xrLabel20;
        private XRLabel xrLabel19;
        private XRLabel xrLabel18;
        private GroupFooterBand GroupFooter1;
        private XRLine xrLine1;

        #endregion

        #region IRelatorioParametros

        /// <summary>
        /// The UI gets the filters in the order the constructor adds them: product, order, date
        /// type, start date, end date, details flag, ordering.
        /// </summary>
        public IList<TipoViewModelBase> Parametros { get; protected set; } = new List<TipoViewModelBase>();

        #endregion

        #region Construtor

        /// <summary>
        /// InitializeComponent runs first so the Detalhes band exists before ObterRelatorio toggles
        /// its visibility.
        /// </summary>
        public Desmontagens()
        {
            InitializeComponent();

            #region Parâmetros

            _produtoProduzido = new SelecaoProdutoServicoEmpresaViewModel(
                new SelecaoDto {Titulo = "Produto produzido"}, "ProdutoServicoListaView", item =>
            {
                // The selection callback throws for any product whose type is not
                // ProdutoProduzido, so the message reaches the caller as an exception.
                if (item.ProdutoServico.Tipo != TipoProdutoServico.ProdutoProduzido)
                {
                    throw new Exception("Selecione um registro do tipo 'Produto produzido'!");
                }
            });

            Parametros.Add(_produtoProduzido);

            _ordemProducao = new SelecaoViewModel<OrdemProducaoDto>(new SelecaoDto {Titulo = "Ordem de produção"},
                "OrdemProducaoListaView", true);

            Parametros.Add(_ordemProducao);

            _opcoesData = new ComboBoxViewModel(new ComboBoxDto
            {
                Titulo = "Tipo da data",
                Opcoes = new List<CodigoDescricaoDto>
                {
                    new CodigoDescricaoDto {
                        Codigo = PesquisarDataInicial,
                        Descricao = "Data de início"
                    },
                    new CodigoDescricaoDto {
                        Codigo = 2,
                        Descricao = "Data de fim"
                    }
                }
            }, string.Empty);

            Parametros.Add(_opcoesData);

            _dataInicial = new DataViewModel(new TipoDto {Titulo = "Data inicial"});
            Parametros.Add(_dataInicial);

            _dataFinal = new DataViewModel(new TipoDto {Titulo = "Data final"});
            Parametros.Add(_dataFinal);

            // Starts false, so the per-item Detalhes band stays hidden unless the user ticks the
            // box.
            _exibirDetalhes = new BoleanoViewModel(new BoleanoDto {Titulo = "Exibir detalhes", Valor = false},
                string.Empty);

            Parametros.Add(_exibirDetalhes);

            var codigosOrdenacoes = new List<CodigoDescricaoDto> {
                new CodigoDescricaoDto {
                    Codigo = OrdenarNumero,
                    Descricao = "Número"
                },
                new CodigoDescricaoDto {
                    Codigo = OrdenarProdutoProduzido,
                    Descricao = "Produto produzido"
                }
            };

            _ordenacoesComboBox = new ComboBoxViewModel(new ComboBoxDto
            {
                Titulo = "Ordenação",
                Opcoes = codigosOrdenacoes
            }, string.Empty);

            Parametros.Add(_ordenacoesComboBox);

            #endregion
        }

        #endregion

        #region IRelatorioParametros

        public bool Retrato => true;

        public string TituloRelatorio => "Desmontagens";

        /// <summary>
        /// Adds the product prefix only when a product reference is set; otherwise the text starts
        /// with " De", followed by both dates as dd/MM/yyyy.
        /// </summary>
        public string SubTituloRelatorio
        {
            get
            {
                var produto = string.IsNullOrEmpty(_produtoProduzido.Referencia)
                    ? string.Empty
                    : $"Produto: {_produtoProduzido.DescricaoReferencia}. ";

                return $"{produto} De {_dataInicial.DataHora:dd/MM/yyyy} até {_dataFinal.DataHora:dd/MM/yyyy}.";
            }
        }

        public string DescricaoDetalhada => "Desmontagens com filtro por período, produto produzido e ordem de produção. " +
                                   "Se o produto produzido e/ou a ordem de produção não forem informados, o relatório irá ignorar estes filtros.";

        #endregion
        
        #region IViewModelItemImprimirRelatorio

        /// <summary>
        /// Every assignment publishes a FavoritouRelatorioEvent, even when the value does not
        /// change.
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

        #endregion

        #region IViewModelItemImprimirRelatorio

        /// <summary>
        /// Reads all filter view models at call time, so they must hold selections before this
        /// runs; the date-type comparison yields a bool instead of passing the code.
        /// </summary>
        public async Task<XtraReport> ObterRelatorio()
        {
            var lista = await DadosSistema.GetService().Canal<IOrdemProducaoRelatorioModuleService, Task<IEnumerable<DesmontagemRelatorioDto>>>(s =>
                s.ObterDesmontagensAsync(_produtoProduzido.ProdutoServicoReferencia, _ordemProducao.Referencia, _dataInicial.DataHora, _dataFinal.DataHora, _opcoesData.ComboBox.ItemSelecionado.Codigo == PesquisarDataInicial));

            // Ordenar returns a deferred OrderBy, so the sort runs when the report enumerates the
            // data source.
            DataSource = Ordenar(lista);

            // Hiding Detalhes suppresses the Itens rows and their column header, but each record's
            // header block still prints.
            Detalhes.Visible = _exibirDetalhes.Valor;

            return this;
        }

        /// <summary>
        /// Selected code 4 sorts by the produced product's description; code 1 or any other code
        /// sorts by NumeroOrdemProducao. OrderBy is stable, so ties keep the service's order.
        /// </summary>
        private IEnumerable<DesmontagemRelatorioDto> Ordenar(IEnumerable<DesmontagemRelatorioDto> lista)
        {
            switch (_ordenacoesComboBox.ComboBox.ItemSelecionado.Codigo)
            {
                case OrdenarProdutoProduzido:
                    return lista.OrderBy(x => x.ProdutoProduzido.ProdutoDescricao);
                default:
                    return lista.OrderBy(x => x.NumeroOrdemProducao);
            }
        }

        #endregion

        /// <summary>
        /// All four rich-text BeforePrint handlers delegate to Formatar, so each bound RTF control
        /// gets the same font just before it prints.
        /// </summary>
        private void informacaoEstoqueDesmontada_BeforePrint(object sender, PrintEventArgs e)
        {
            Formatar( sender );
        }

        private void informacaoEstoque_BeforePrint(object sender, PrintEventArgs e) {
            Formatar(sender);
        }

        private void informacaoEstoqueMateriaPrima_BeforePrint(object sender, PrintEventArgs e)
        {
            Formatar(sender);
        }

        private void informacaoEstoqueMateriaPrimaRetornada_BeforePrint(object sender, PrintEventArgs e)
        {
            Formatar(sender);
        }

        /// <summary>
        /// The cast assumes the sender is an XRRichText, which holds because only the rich-text
        /// controls are wired to these handlers.
        /// </summary>
        private void Formatar(object sender)
        {
            ( sender as XRRichText ).Font = new Font("Segoe UI", 10F);
        }

        /// <summary>
        /// Disposes the designer container that holds objectDataSource1, then lets XtraReport
        /// release the bands and controls.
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
        /// Units are tenths of a millimetre (Dpi 254), so the 1900 by 2770 custom page is 190 mm by
        /// 277 mm with zero margins. Detail binds order number, start and end timestamps, product
        /// and quantities from each DesmontagemRelatorioDto. Detalhes binds its labels through the
        /// "Itens" member, and GroupHeader1 prints its column titles. GroupFooter1 draws the
        /// closing line.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            var resources = new ComponentResourceManager(typeof(Desmontagens));
            Detail = new DetailBand();
            informacaoEstoqueDesmontada = new XRRichText();
            informacaoEstoque = new XRRichText();
            xrLabel13 = new XRLabel();
            xrLabel12 = new XRLabel();
            xrLabel11 = new XRLabel();
            xrLabel10 = new XRLabel();
            xrLabel9 = new XRLabel();
            xrLabel8 = new XRLabel();
            xrLabel7 = new XRLabel();
            xrLabel6 = new XRLabel();
            xrLabel4 = new XRLabel();
            xrLabel3 = new XRLabel();
            xrLabel2 = new XRLabel();
            xrLabel1 = new XRLabel();
            TopMargin = new TopMarginBand();
            BottomMargin = new BottomMarginBand();
            objectDataSource1 = new ObjectDataSource(components);
            Detalhes = new DetailReportBand();
            Detail1 = new DetailBand();
            informacaoEstoqueMateriaPrima = new XRRichText();
            informacaoEstoqueMateriaPrimaRetornada = new XRRichText();
            xrLabel17 = new XRLabel();
            xrLabel16 = new XRLabel();
            xrLabel14 = new XRLabel();
            GroupHeader1 = new GroupHeaderBand();
            xrLabel20 = new XRLabel();
            xrLabel19 = new XRLabel();
            xrLabel18 = new XRLabel();
            GroupFooter1 = new GroupFooterBand();
            xrLine1 = new XRLine();
            ((ISupportInitialize)informacaoEstoqueDesmontada).BeginInit();
            ((ISupportInitialize)informacaoEstoque).BeginInit();
            ((ISupportInitialize)objectDataSource1).BeginInit();
            ((ISupportInitialize)informacaoEstoqueMateriaPrima).BeginInit();
            ((ISupportInitialize)informacaoEstoqueMateriaPrimaRetornada).BeginInit();
            ((ISupportInitialize)this).BeginInit();
            // 
            // Detail
            // 
            Detail.Controls.AddRange(new XRControl[] {
                informacaoEstoqueDesmontada,
                informacaoEstoque,
                xrLabel13,
                xrLabel12,
                xrLabel11,
                xrLabel10,
                xrLabel9,
                xrLabel8,
                xrLabel7,
                xrLabel6,
                xrLabel4,
                xrLabel3,
                xrLabel2,
                xrLabel1});
            Detail.Dpi = 254F;
            Detail.HeightF = 233.26F;
            Detail.Name = "Detail";
            Detail.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            Detail.TextAlignment = TextAlignment.TopLeft;
            // 
            // informacaoEstoqueDesmontada
            // 
            informacaoEstoqueDesmontada.CanShrink = true;
            informacaoEstoqueDesmontada.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Rtf", null, "ProdutoProduzido.InformacaoEstoqueDesmontada")});
            informacaoEstoqueDesmontada.Dpi = 254F;
            informacaoEstoqueDesmontada.Font = new Font("Segoe UI", 10F);
            informacaoEstoqueDesmontada.LocationFloat = new PointFloat(960.5833F, 175.26F);
            informacaoEstoqueDesmontada.Name = "informacaoEstoqueDesmontada";
            informacaoEstoqueDesmontada.SerializableRtfString = resources.GetString("informacaoEstoqueDesmontada.SerializableRtfString");
            informacaoEstoqueDesmontada.SizeF = new SizeF(939.4167F, 58F);
            informacaoEstoqueDesmontada.BeforePrint += new PrintEventHandler(informacaoEstoqueDesmontada_BeforePrint);
            // 
            // informacaoEstoque
            // 
            informacaoEstoque.CanShrink = true;
            informacaoEstoque.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Rtf", null, "ProdutoProduzido.InformacaoEstoque")});
            informacaoEstoque.Dpi = 254F;
            informacaoEstoque.Font = new Font("Segoe UI", 10F);
            informacaoEstoque.LocationFloat = new PointFloat(10.58333F, 175.26F);
            informacaoEstoque.Name = "informacaoEstoque";
            informacaoEstoque.SerializableRtfString = resources.GetString("informacaoEstoque.SerializableRtfString");
            informacaoEstoque.SizeF = new SizeF(936.7708F, 58F);
            informacaoEstoque.BeforePrint += new PrintEventHandler(informacaoEstoque_BeforePrint);
            // 
            // xrLabel13
            // 
            xrLabel13.Dpi = 254F;
            xrLabel13.LocationFloat = new PointFloat(947.3542F, 116.84F);
            xrLabel13.Name = "xrLabel13";
            xrLabel13.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel13.SizeF = new SizeF(283.1041F, 58.42F);
            xrLabel13.StylePriority.UseTextAlignment = false;
            xrLabel13.Text = "Qtd desmontada:";
            xrLabel13.TextAlignment = TextAlignment.BottomLeft;
            // 
            // xrLabel12
            // 
            xrLabel12.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "ProdutoProduzido.QuantidadeDesmontada", "{0:n}")});
            xrLabel12.Dpi = 254F;
            xrLabel12.Font = new Font("Segoe UI Semibold", 10F);
            xrLabel12.LocationFloat = new PointFloat(1230.458F, 116.84F);
            xrLabel12.Name = "xrLabel12";
            xrLabel12.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel12.SizeF = new SizeF(351.0416F, 58.42F);
            xrLabel12.StylePriority.UseFont = false;
            xrLabel12.StylePriority.UseTextAlignment = false;
            xrLabel12.Text = "xrLabel12";
            xrLabel12.TextAlignment = TextAlignment.BottomLeft;
            // 
            // xrLabel11
            // 
            xrLabel11.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "ProdutoProduzido.Quantidade", "{0:n}")});
            xrLabel11.Dpi = 254F;
            xrLabel11.Font = new Font("Segoe UI Semibold", 10F);
            xrLabel11.LocationFloat = new PointFloat(246.0625F, 116.84F);
            xrLabel11.Name = "xrLabel11";
            xrLabel11.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel11.SizeF = new SizeF(351.0416F, 58.41999F);
            xrLabel11.StylePriority.UseFont = false;
            xrLabel11.StylePriority.UseTextAlignment = false;
            xrLabel11.Text = "xrLabel11";
            xrLabel11.TextAlignment = TextAlignment.BottomLeft;
            // 
            // xrLabel10
            // 
            xrLabel10.Dpi = 254F;
            xrLabel10.LocationFloat = new PointFloat(0F, 116.84F);
            xrLabel10.Name = "xrLabel10";
            xrLabel10.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel10.SizeF = new SizeF(246.0625F, 58.41999F);
            xrLabel10.StylePriority.UseTextAlignment = false;
            xrLabel10.Text = "Qtd produzida:";
            xrLabel10.TextAlignment = TextAlignment.BottomLeft;
            // 
            // xrLabel9
            // 
            xrLabel9.Borders = BorderSide.Top;
            xrLabel9.Dpi = 254F;
            xrLabel9.LocationFloat = new PointFloat(1421.104F, 0F);
            xrLabel9.Name = "xrLabel9";
            xrLabel9.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel9.SizeF = new SizeF(100.5417F, 58.41999F);
            xrLabel9.StylePriority.UseBorders = false;
            xrLabel9.StylePriority.UseTextAlignment = false;
            xrLabel9.Text = "Fim:";
            xrLabel9.TextAlignment = TextAlignment.BottomLeft;
            // 
            // xrLabel8
            // 
            xrLabel8.Borders = BorderSide.Top;
            xrLabel8.Dpi = 254F;
            xrLabel8.LocationFloat = new PointFloat(870.7708F, 0F);
            xrLabel8.Name = "xrLabel8";
            xrLabel8.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel8.SizeF = new SizeF(124.3541F, 58.42F);
            xrLabel8.StylePriority.UseBorders = false;
            xrLabel8.StylePriority.UseTextAlignment = false;
            xrLabel8.Text = "Início:";
            xrLabel8.TextAlignment = TextAlignment.BottomLeft;
            // 
            // xrLabel7
            // 
            xrLabel7.Dpi = 254F;
            xrLabel7.LocationFloat = new PointFloat(0F, 58.41996F);
            xrLabel7.Name = "xrLabel7";
            xrLabel7.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel7.SizeF = new SizeF(322.7917F, 58.42F);
            xrLabel7.StylePriority.UseTextAlignment = false;
            xrLabel7.Text = "Produto produzido:";
            xrLabel7.TextAlignment = TextAlignment.BottomLeft;
            // 
            // xrLabel6
            // 
            xrLabel6.Borders = BorderSide.Top;
            xrLabel6.Dpi = 254F;
            xrLabel6.LocationFloat = new PointFloat(0F, 0F);
            xrLabel6.Name = "xrLabel6";
            xrLabel6.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel6.SizeF = new SizeF(216.9583F, 58.42F);
            xrLabel6.StylePriority.UseBorders = false;
            xrLabel6.StylePriority.UseTextAlignment = false;
            xrLabel6.Text = "Número OP:";
            xrLabel6.TextAlignment = TextAlignment.BottomLeft;
            // 
            // xrLabel4
            // 
            xrLabel4.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "ProdutoProduzido.ProdutoDescricao")});
            xrLabel4.Dpi = 254F;
            xrLabel4.Font = new Font("Segoe UI Semibold", 10F);
            xrLabel4.LocationFloat = new PointFloat(322.7915F, 58.41996F);
            xrLabel4.Name = "xrLabel4";
            xrLabel4.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel4.SizeF = new SizeF(1577.208F, 58.42001F);
            xrLabel4.StylePriority.UseFont = false;
            xrLabel4.StylePriority.UseTextAlignment = false;
            xrLabel4.Text = "xrLabel4";
            xrLabel4.TextAlignment = TextAlignment.BottomLeft;
            // 
            // xrLabel3
            // 
            xrLabel3.Borders = BorderSide.Top;
            xrLabel3.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "DataHoraFim", "{0:dd/MM/yyyy HH:mm:ss}")});
            xrLabel3.Dpi = 254F;
            xrLabel3.Font = new Font("Segoe UI Semibold", 10F);
            xrLabel3.LocationFloat = new PointFloat(1521.646F, 0F);
            xrLabel3.Name = "xrLabel3";
            xrLabel3.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel3.SizeF = new SizeF(378.3541F, 58.42F);
            xrLabel3.StylePriority.UseBorders = false;
            xrLabel3.StylePriority.UseFont = false;
            xrLabel3.StylePriority.UseTextAlignment = false;
            xrLabel3.Text = "xrLabel3";
            xrLabel3.TextAlignment = TextAlignment.BottomLeft;
            // 
            // xrLabel2
            // 
            xrLabel2.Borders = BorderSide.Top;
            xrLabel2.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "DataHoraInicio", "{0:dd/MM/yyyy HH:mm:ss}")});
            xrLabel2.Dpi = 254F;
            xrLabel2.Font = new Font("Segoe UI Semibold", 10F);
            xrLabel2.LocationFloat = new PointFloat(995.1249F, 0F);
            xrLabel2.Name = "xrLabel2";
            xrLabel2.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel2.SizeF = new SizeF(425.9791F, 58.42F);
            xrLabel2.StylePriority.UseBorders = false;
            xrLabel2.StylePriority.UseFont = false;
            xrLabel2.StylePriority.UseTextAlignment = false;
            xrLabel2.Text = "xrLabel2";
            xrLabel2.TextAlignment = TextAlignment.BottomLeft;
            // 
            // xrLabel1
            // 
            xrLabel1.Borders = BorderSide.Top;
            xrLabel1.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "NumeroOrdemProducao")});
            xrLabel1.Dpi = 254F;
            xrLabel1.Font = new Font("Segoe UI Semibold", 10F);
            xrLabel1.LocationFloat = new PointFloat(216.9583F, 0F);
            xrLabel1.Name = "xrLabel1";
            xrLabel1.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel1.SizeF = new SizeF(653.8125F, 58.42F);
            xrLabel1.StylePriority.UseBorders = false;
            xrLabel1.StylePriority.UseFont = false;
            xrLabel1.StylePriority.UseTextAlignment = false;
            xrLabel1.Text = "xrLabel1";
            xrLabel1.TextAlignment = TextAlignment.BottomLeft;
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
            // objectDataSource1
            // 
            objectDataSource1.DataSource = typeof(DesmontagemRelatorioDto);
            objectDataSource1.Name = "objectDataSource1";
            // 
            // Detalhes
            // 
            Detalhes.Bands.AddRange(new Band[] {
                Detail1,
                GroupHeader1});
            Detalhes.DataMember = "Itens";
            Detalhes.DataSource = objectDataSource1;
            Detalhes.Dpi = 254F;
            Detalhes.Level = 0;
            Detalhes.Name = "Detalhes";
            // 
            // Detail1
            // 
            Detail1.Controls.AddRange(new XRControl[] {
                informacaoEstoqueMateriaPrima,
                informacaoEstoqueMateriaPrimaRetornada,
                xrLabel17,
                xrLabel16,
                xrLabel14});
            Detail1.Dpi = 254F;
            Detail1.HeightF = 116.42F;
            Detail1.Name = "Detail1";
            // 
            // informacaoEstoqueMateriaPrima
            // 
            informacaoEstoqueMateriaPrima.CanShrink = true;
            informacaoEstoqueMateriaPrima.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Rtf", null, "Itens.InformacaoEstoque")});
            informacaoEstoqueMateriaPrima.Dpi = 254F;
            informacaoEstoqueMateriaPrima.Font = new Font("Segoe UI", 10F);
            informacaoEstoqueMateriaPrima.LocationFloat = new PointFloat(151.1043F, 58.41996F);
            informacaoEstoqueMateriaPrima.Name = "informacaoEstoqueMateriaPrima";
            informacaoEstoqueMateriaPrima.SerializableRtfString = resources.GetString("informacaoEstoqueMateriaPrima.SerializableRtfString");
            informacaoEstoqueMateriaPrima.SizeF = new SizeF(825.6458F, 58.00001F);
            informacaoEstoqueMateriaPrima.BeforePrint += new PrintEventHandler(informacaoEstoqueMateriaPrima_BeforePrint);
            // 
            // informacaoEstoqueMateriaPrimaRetornada
            // 
            informacaoEstoqueMateriaPrimaRetornada.CanShrink = true;
            informacaoEstoqueMateriaPrimaRetornada.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Rtf", null, "Itens.InformacaoEstoqueDesmontada")});
            informacaoEstoqueMateriaPrimaRetornada.Dpi = 254F;
            informacaoEstoqueMateriaPrimaRetornada.Font = new Font("Segoe UI", 10F);
            informacaoEstoqueMateriaPrimaRetornada.LocationFloat = new PointFloat(976.7501F, 58.41996F);
            informacaoEstoqueMateriaPrimaRetornada.Name = "informacaoEstoqueMateriaPrimaRetornada";
            informacaoEstoqueMateriaPrimaRetornada.SerializableRtfString = resources.GetString("informacaoEstoqueMateriaPrimaRetornada.SerializableRtfString");
            informacaoEstoqueMateriaPrimaRetornada.SizeF = new SizeF(825.6458F, 58.00001F);
            informacaoEstoqueMateriaPrimaRetornada.BeforePrint += new PrintEventHandler(informacaoEstoqueMateriaPrimaRetornada_BeforePrint);
            // 
            // xrLabel17
            // 
            xrLabel17.BorderDashStyle = BorderDashStyle.Dot;
            xrLabel17.Borders = BorderSide.Top;
            xrLabel17.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "Itens.QuantidadeDesmontada", "{0:n}")});
            xrLabel17.Dpi = 254F;
            xrLabel17.LocationFloat = new PointFloat(1577.354F, 0F);
            xrLabel17.Name = "xrLabel17";
            xrLabel17.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel17.SizeF = new SizeF(259.1458F, 58.42F);
            xrLabel17.StylePriority.UseBorderDashStyle = false;
            xrLabel17.StylePriority.UseBorders = false;
            xrLabel17.StylePriority.UseTextAlignment = false;
            xrLabel17.Text = "xrLabel17";
            xrLabel17.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel16
            // 
            xrLabel16.BorderDashStyle = BorderDashStyle.Dot;
            xrLabel16.Borders = BorderSide.Top;
            xrLabel16.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "Itens.Quantidade", "{0:n}")});
            xrLabel16.Dpi = 254F;
            xrLabel16.LocationFloat = new PointFloat(1318.208F, 0F);
            xrLabel16.Name = "xrLabel16";
            xrLabel16.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel16.SizeF = new SizeF(259.1458F, 58.42F);
            xrLabel16.StylePriority.UseBorderDashStyle = false;
            xrLabel16.StylePriority.UseBorders = false;
            xrLabel16.StylePriority.UseTextAlignment = false;
            xrLabel16.Text = "xrLabel16";
            xrLabel16.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel14
            // 
            xrLabel14.BorderDashStyle = BorderDashStyle.Dot;
            xrLabel14.Borders = BorderSide.Top;
            xrLabel14.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "Itens.ProdutoDescricao")});
            xrLabel14.Dpi = 254F;
            xrLabel14.LocationFloat = new PointFloat(100.8335F, 0F);
            xrLabel14.Name = "xrLabel14";
            xrLabel14.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel14.SizeF = new SizeF(1217.375F, 58.42F);
            xrLabel14.StylePriority.UseBorderDashStyle = false;
            xrLabel14.StylePriority.UseBorders = false;
            xrLabel14.Text = "xrLabel14";
            // 
            // GroupHeader1
            // 
            GroupHeader1.Controls.AddRange(new XRControl[] {
                xrLabel20,
                xrLabel19,
                xrLabel18});
            GroupHeader1.Dpi = 254F;
            GroupHeader1.HeightF = 58.42F;
            GroupHeader1.Name = "GroupHeader1";
            // 
            // xrLabel20
            // 
            xrLabel20.Dpi = 254F;
            xrLabel20.Font = new Font("Segoe UI Semibold", 10F);
            xrLabel20.LocationFloat = new PointFloat(1577.354F, 0F);
            xrLabel20.Name = "xrLabel20";
            xrLabel20.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel20.SizeF = new SizeF(259.1458F, 58.41999F);
            xrLabel20.StylePriority.UseFont = false;
            xrLabel20.StylePriority.UseTextAlignment = false;
            xrLabel20.Text = "Qtd retornada";
            xrLabel20.TextAlignment = TextAlignment.BottomRight;
            // 
            // xrLabel19
            // 
            xrLabel19.Dpi = 254F;
            xrLabel19.Font = new Font("Segoe UI Semibold", 10F);
            xrLabel19.LocationFloat = new PointFloat(1318.208F, 0F);
            xrLabel19.Name = "xrLabel19";
            xrLabel19.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel19.SizeF = new SizeF(259.1456F, 58.41999F);
            xrLabel19.StylePriority.UseFont = false;
            xrLabel19.StylePriority.UseTextAlignment = false;
            xrLabel19.Text = "Qtd utilizada";
            xrLabel19.TextAlignment = TextAlignment.BottomRight;
            // 
            // xrLabel18
            // 
            xrLabel18.Dpi = 254F;
            xrLabel18.Font = new Font("Segoe UI Semibold", 10F);
            xrLabel18.LocationFloat = new PointFloat(100.8335F, 0F);
            xrLabel18.Name = "xrLabel18";
            xrLabel18.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel18.SizeF = new SizeF(1217.375F, 58.42F);
            xrLabel18.StylePriority.UseFont = false;
            xrLabel18.StylePriority.UseTextAlignment = false;
            xrLabel18.Text = "Matéria-prima";
            xrLabel18.TextAlignment = TextAlignment.BottomLeft;
            // 
            // GroupFooter1
            // 
            GroupFooter1.Controls.AddRange(new XRControl[] {
                xrLine1});
            GroupFooter1.Dpi = 254F;
            GroupFooter1.HeightF = 5.291667F;
            GroupFooter1.Name = "GroupFooter1";
            // 
            // xrLine1
            // 
            xrLine1.Dpi = 254F;
            xrLine1.LineWidth = 3;
            xrLine1.LocationFloat = new PointFloat(4.037221E-05F, 0F);
            xrLine1.Name = "xrLine1";
            xrLine1.SizeF = new SizeF(1900F, 5.291667F);
            // 
            // Desmontagens
            // 
            Bands.AddRange(new Band[] {
                Detail,
                TopMargin,
                BottomMargin,
                Detalhes,
                GroupFooter1});
            ComponentStorage.AddRange(new IComponent[] {
                objectDataSource1});
            DataSource = objectDataSource1;
            Dpi = 254F;
            Font = new Font("Segoe UI", 10F);
            Margins = new Margins(0, 0, 0, 0);
            PageHeight = 2770;
            PageWidth = 1900;
            PaperKind = PaperKind.Custom;
            ReportUnit = ReportUnit.TenthsOfAMillimeter;
            Version = "15.2";
            ((ISupportInitialize)informacaoEstoqueDesmontada).EndInit();
            ((ISupportInitialize)informacaoEstoque).EndInit();
            ((ISupportInitialize)objectDataSource1).EndInit();
            ((ISupportInitialize)informacaoEstoqueMateriaPrima).EndInit();
            ((ISupportInitialize)informacaoEstoqueMateriaPrimaRetornada).EndInit();
            ((ISupportInitialize)this).EndInit();
        }
    }
}
