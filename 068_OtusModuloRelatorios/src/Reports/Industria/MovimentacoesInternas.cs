/*
 * Builds a landscape report of internal movements between physical stocks over a date range,
 * grouped by product. The constructor fills Parametros with selection, combo and date view models,
 * and the host edits them. ObterRelatorio reads those values, fetches the rows from a remote
 * service, sorts them and binds them as DataSource. InitializeComponent lays out the bands in
 * tenths of a millimetre: a product group header with column titles, one detail row per movement,
 * and a group footer with a quantity total.
 */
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
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Report.Events;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels.Tipos;
using Otus.Infraestrutura.Services;

namespace Otus.Modulo.Relatorios.Reports.Industria
{
    public class MovimentacoesInternas : XtraReport, IRelatorioParametros
    {
        /// <summary>
        /// Items are added in the constructor in the order the parameters are presented: product,
        /// stock type, physical stock, start date, end date, ordering.
        /// </summary>
        public IList<TipoViewModelBase> Parametros { get; protected set; } = new List<TipoViewModelBase>();

        private readonly SelecaoProdutoServicoEmpresaViewModel _produtoServicoDto;
        private readonly SelecaoCallBackViewModel<MelriRa.Application.Main.Dto.Industrias.EstoquesFisico.EstoqueFisicoDto> _estoqueFisicoDto;
        private readonly DataViewModel _dataInicial;
        private readonly DataViewModel _dataFinal;
        private readonly ComboBoxViewModel _tipoEstoqueFisico;
        private readonly ComboBoxViewModel _ordenacoesComboBox;
        private bool _favorito;
        /// <summary>
        /// Serves both as the combo option code for "origem" and as the value ObterRelatorio
        /// compares against, so the two stay in step.
        /// </summary>
        private const int EstoqueFisicoOrigem = 1;

        /// <summary>
        /// Owns objectDataSource1, and Dispose releases it through this container.
        /// </summary>
        private IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private ObjectDataSource objectDataSource1;
        private GroupHeaderBand GroupHeader1;
        private XRLabel xrLabel7;
        private XRLabel xrLabel6;
        private XRLabel xrLabel5;
        private XRLabel xrLabel4;
        private XRLabel xrLabel3;
        private XRLabel xrLabel10;
        private XRLabel xrLabel9;
        private XRRichText xrRichText1;
        private XRLabel xrLabel8;
        private XRLabel xrLabel2;
        private XRLabel xrLabel1;
        private XRLabel lblCodigoInterno;
        private XRLabel CodigoInterno;
        private XRLabel lblDescricao;
        private XRLabel Descricao;
        private FormattingRule formattingRule1;
        private XRLabel xrLabel14;
        private XRLabel xrLabel13;
        private XRLabel xrLabel12;
        private XRLabel xrLabel11;
        private GroupFooterBand GroupFooter1;
        private XRLabel xrLabel15;

        public MovimentacoesInternas()
        {
            InitializeComponent();

            _produtoServicoDto = new SelecaoProdutoServicoEmpresaViewModel(new SelecaoDto { Titulo = "Produto" }, "ProdutoServicoListaView");
            Parametros.Add(_produtoServicoDto);

            // Code 1 means the chosen physical stock filters by movement origin, and code 2 means
            // it filters by destination.
            _tipoEstoqueFisico = new ComboBoxViewModel(new ComboBoxDto
            {
                Titulo = "Tipo do estoque físico na movimentação interna",
                Opcoes = new List<MelriRa.Infrastructure.Crosscutting.Dto.CodigoDescricaoDto>
                {
                    new MelriRa.Infrastructure.Crosscutting.Dto.CodigoDescricaoDto {Codigo = EstoqueFisicoOrigem, Descricao = "Estoque físico origem"},
                    new MelriRa.Infrastructure.Crosscutting.Dto.CodigoDescricaoDto {Codigo = 2, Descricao = "Estoque físico destino"}
                }
            });
            Parametros.Add(_tipoEstoqueFisico);

            _estoqueFisicoDto = new SelecaoCallBackViewModel<MelriRa.Application.Main.Dto.Industrias.EstoquesFisico.EstoqueFisicoDto>(new SelecaoDto { Titulo = "Estoque físico" }, "EstoqueFisicoListaView", null, true);
            Parametros.Add(_estoqueFisicoDto);

            _dataInicial = new DataViewModel(new TipoDto { Titulo = "Data inicial" });
            Parametros.Add(_dataInicial);

            _dataFinal = new DataViewModel(new TipoDto { Titulo = "Data final" });
            Parametros.Add(_dataFinal);

            // Code 1 sorts by numeric internal code and any other code sorts by description; see
            // ObterRelatorio.
            var listaOrdenacoes = new List<MelriRa.Infrastructure.Crosscutting.Dto.CodigoDescricaoDto>
            {
                new MelriRa.Infrastructure.Crosscutting.Dto.CodigoDescricaoDto { Codigo = 1, Descricao = "Código interno"},
                new MelriRa.Infrastructure.Crosscutting.Dto.CodigoDescricaoDto { Codigo = 2, Descricao = "Descrição"}
            };
            _ordenacoesComboBox = new ComboBoxViewModel(new ComboBoxDto { Titulo = "Ordenação", Opcoes = listaOrdenacoes });
            Parametros.Add(_ordenacoesComboBox);
        }

        /// <summary>
        /// False matches Landscape = true in InitializeComponent.
        /// </summary>
        public bool Retrato => false;

        public string TituloRelatorio => "Movimentações internas";

        public string SubTituloRelatorio
        {
            get
            {
                // An empty or null Referencia means no product was chosen, so the subtitle reads
                // as covering every product.
                var produto = string.IsNullOrEmpty(_produtoServicoDto.Referencia)
                    ? "Todos os produtos. "
                    : $"Produto: {_produtoServicoDto.DescricaoReferencia}. ";

                return $"{produto} De {_dataInicial.DataHora:dd/MM/yyyy} até {_dataFinal.DataHora:dd/MM/yyyy}.";
            }
        }

        public string DescricaoDetalhada => "Movimentações internas entre estoques físicos por período. Se o produto e/ou o estoque físico não forem informados, o relatório irá ignorar estes filtros.";

        public bool Favorito
        {
            get { return _favorito; }
            // Publishes the event on every assignment, even when the value does not change.
            set
            {
                _favorito = value;
                DadosSistema.GetEventPublisher().Publish(new FavoritouRelatorioEvent(this, value));
            }
        }

        public async Task<XtraReport> ObterRelatorio()
        {
            // The boolean is true only when the stock-type combo holds code 1. For example,
            // choosing "Estoque físico destino" (code 2) sends false, so the service filters by
            // destination.
            var movimentacoes = await DadosSistema.GetService().Canal<IEstoqueFisicoRelatorioModuleService, Task<IEnumerable<MelriRa.Application.Main.Dto.Industrias.EstoquesFisico.EstoqueFisicoMovimentacaoInternaRelatorioDto>>>(service => service.ObterMovimentacoesInternasAsync(_produtoServicoDto.ProdutoServicoReferencia, _estoqueFisicoDto.Referencia, _tipoEstoqueFisico.ComboBox.ItemSelecionado.Codigo == EstoqueFisicoOrigem, _dataInicial.DataHora, _dataFinal.DataHora));

            IEnumerable<MelriRa.Application.Main.Dto.Industrias.EstoquesFisico.EstoqueFisicoMovimentacaoInternaRelatorioDto> modelo;

            // ToInt makes code 1 sort numerically, so "10" follows "9" rather than "1".
            modelo = _ordenacoesComboBox.ComboBox.ItemSelecionado.Codigo == 1
                        ? movimentacoes.OrderBy(x => x.ProdutoCodigoInterno.ToInt())
                        : movimentacoes.OrderBy(x => x.ProdutoDescricao);

            // Replaces the designer's objectDataSource1, which only supplies the DTO type whose
            // property names the bindings use.
            DataSource = modelo;
            return this;
        }

        /// <summary>
        /// Runs before each print of the rich-text control, which is once per detail row, and
        /// resets its font to Segoe UI 10 after the bound Rtf is applied.
        /// </summary>
        private void xrRichText1_BeforePrint(object sender, PrintEventArgs e)
        {
            (sender as XRControl).Font = new Font("Segoe UI", 10);
        }

        protected override void Dispose(bool disposing)
        {
            // The components container exists only after InitializeComponent runs, so it is
            // checked for null first.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Every size and position is in tenths of a millimetre at Dpi 254. The page is 2970 by
        /// 1900 with zero margins. formattingRule1 hides the Detail and GroupHeader1 bands when the
        /// data source has zero rows. GroupHeader1 starts a new group for each
        /// ProdutoCodigoInterno. In GroupFooter1, xrLabel15 totals Quantidade per group (the
        /// summary resets each group) and formats it with {0:n}. Bound field names such as
        /// Observacao, Colaborador and InformacaoEstoque must match the DTO properties.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MovimentacoesInternas));
            XRSummary xrSummary1 = new XRSummary();
            this.Detail = new DetailBand();
            this.xrLabel14 = new XRLabel();
            this.xrLabel13 = new XRLabel();
            this.xrRichText1 = new XRRichText();
            this.xrLabel3 = new XRLabel();
            this.xrLabel7 = new XRLabel();
            this.xrLabel6 = new XRLabel();
            this.xrLabel5 = new XRLabel();
            this.xrLabel4 = new XRLabel();
            this.formattingRule1 = new FormattingRule();
            this.TopMargin = new TopMarginBand();
            this.BottomMargin = new BottomMarginBand();
            this.objectDataSource1 = new ObjectDataSource(this.components);
            this.GroupHeader1 = new GroupHeaderBand();
            this.xrLabel12 = new XRLabel();
            this.xrLabel11 = new XRLabel();
            this.xrLabel8 = new XRLabel();
            this.xrLabel2 = new XRLabel();
            this.xrLabel1 = new XRLabel();
            this.lblCodigoInterno = new XRLabel();
            this.CodigoInterno = new XRLabel();
            this.lblDescricao = new XRLabel();
            this.Descricao = new XRLabel();
            this.xrLabel10 = new XRLabel();
            this.xrLabel9 = new XRLabel();
            this.GroupFooter1 = new GroupFooterBand();
            this.xrLabel15 = new XRLabel();
            ((ISupportInitialize)(this.xrRichText1)).BeginInit();
            ((ISupportInitialize)(this.objectDataSource1)).BeginInit();
            ((ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            this.Detail.Controls.AddRange(new XRControl[] {
            this.xrLabel14,
            this.xrLabel13,
            this.xrRichText1,
            this.xrLabel3,
            this.xrLabel7,
            this.xrLabel6,
            this.xrLabel5,
            this.xrLabel4});
            this.Detail.Dpi = 254F;
            this.Detail.FormattingRules.Add(this.formattingRule1);
            this.Detail.HeightF = 116.84F;
            this.Detail.Name = "Detail";
            this.Detail.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            this.Detail.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrLabel14
            // 
            this.xrLabel14.BorderDashStyle = BorderDashStyle.Dot;
            this.xrLabel14.Borders = BorderSide.Top;
            this.xrLabel14.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Observacao")});
            this.xrLabel14.Dpi = 254F;
            this.xrLabel14.LocationFloat = new PointFloat(1280.863F, 0F);
            this.xrLabel14.Name = "xrLabel14";
            this.xrLabel14.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel14.SizeF = new SizeF(812.1785F, 58.42F);
            this.xrLabel14.StylePriority.UseBorderDashStyle = false;
            this.xrLabel14.StylePriority.UseBorders = false;
            // 
            // xrLabel13
            // 
            this.xrLabel13.BorderDashStyle = BorderDashStyle.Dot;
            this.xrLabel13.Borders = BorderSide.Top;
            this.xrLabel13.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Colaborador")});
            this.xrLabel13.Dpi = 254F;
            this.xrLabel13.LocationFloat = new PointFloat(898.6873F, 0F);
            this.xrLabel13.Name = "xrLabel13";
            this.xrLabel13.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel13.SizeF = new SizeF(382.1757F, 58.42F);
            this.xrLabel13.StylePriority.UseBorderDashStyle = false;
            this.xrLabel13.StylePriority.UseBorders = false;
            this.xrLabel13.WordWrap = false;
            // 
            // xrRichText1
            // 
            this.xrRichText1.CanShrink = true;
            this.xrRichText1.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Rtf", null, "InformacaoEstoque")});
            this.xrRichText1.Dpi = 254F;
            this.xrRichText1.Font = new Font("Segoe UI", 10F);
            this.xrRichText1.LocationFloat = new PointFloat(145.5208F, 58.41996F);
            this.xrRichText1.Name = "xrRichText1";
            this.xrRichText1.SerializableRtfString = resources.GetString("xrRichText1.SerializableRtfString");
            this.xrRichText1.SizeF = new SizeF(2799.479F, 58.42F);
            this.xrRichText1.BeforePrint += new PrintEventHandler(this.xrRichText1_BeforePrint);
            // 
            // xrLabel3
            // 
            this.xrLabel3.BorderDashStyle = BorderDashStyle.Dot;
            this.xrLabel3.Borders = BorderSide.Top;
            this.xrLabel3.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "EstoqueFisicoOrigem")});
            this.xrLabel3.Dpi = 254F;
            this.xrLabel3.LocationFloat = new PointFloat(55.5625F, 0F);
            this.xrLabel3.Name = "xrLabel3";
            this.xrLabel3.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel3.SizeF = new SizeF(419.7914F, 58.42F);
            this.xrLabel3.StylePriority.UseBorderDashStyle = false;
            this.xrLabel3.StylePriority.UseBorders = false;
            this.xrLabel3.Text = "xrLabel3";
            // 
            // xrLabel7
            // 
            this.xrLabel7.BorderDashStyle = BorderDashStyle.Dot;
            this.xrLabel7.Borders = BorderSide.Top;
            this.xrLabel7.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "EstoqueFisicoDestino")});
            this.xrLabel7.Dpi = 254F;
            this.xrLabel7.LocationFloat = new PointFloat(475.3538F, 0F);
            this.xrLabel7.Name = "xrLabel7";
            this.xrLabel7.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel7.SizeF = new SizeF(423.3333F, 58.42F);
            this.xrLabel7.StylePriority.UseBorderDashStyle = false;
            this.xrLabel7.StylePriority.UseBorders = false;
            this.xrLabel7.Text = "xrLabel7";
            // 
            // xrLabel6
            // 
            this.xrLabel6.BorderDashStyle = BorderDashStyle.Dot;
            this.xrLabel6.Borders = BorderSide.Top;
            this.xrLabel6.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Quantidade", "{0:n}")});
            this.xrLabel6.Dpi = 254F;
            this.xrLabel6.LocationFloat = new PointFloat(2093.042F, 0F);
            this.xrLabel6.Name = "xrLabel6";
            this.xrLabel6.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel6.SizeF = new SizeF(214.3125F, 58.42F);
            this.xrLabel6.StylePriority.UseBorderDashStyle = false;
            this.xrLabel6.StylePriority.UseBorders = false;
            this.xrLabel6.StylePriority.UseTextAlignment = false;
            this.xrLabel6.Text = "xrLabel6";
            this.xrLabel6.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel5
            // 
            this.xrLabel5.BorderDashStyle = BorderDashStyle.Dot;
            this.xrLabel5.Borders = BorderSide.Top;
            this.xrLabel5.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "NomeUsuario")});
            this.xrLabel5.Dpi = 254F;
            this.xrLabel5.LocationFloat = new PointFloat(2661.896F, 0F);
            this.xrLabel5.Name = "xrLabel5";
            this.xrLabel5.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel5.SizeF = new SizeF(283.104F, 58.42001F);
            this.xrLabel5.StylePriority.UseBorderDashStyle = false;
            this.xrLabel5.StylePriority.UseBorders = false;
            this.xrLabel5.Text = "xrLabel5";
            // 
            // xrLabel4
            // 
            this.xrLabel4.BorderDashStyle = BorderDashStyle.Dot;
            this.xrLabel4.Borders = BorderSide.Top;
            this.xrLabel4.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Data", "{0:dd/MM/yyyy HH:mm}")});
            this.xrLabel4.Dpi = 254F;
            this.xrLabel4.LocationFloat = new PointFloat(2307.354F, 0F);
            this.xrLabel4.Name = "xrLabel4";
            this.xrLabel4.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel4.SizeF = new SizeF(354.5417F, 58.42F);
            this.xrLabel4.StylePriority.UseBorderDashStyle = false;
            this.xrLabel4.StylePriority.UseBorders = false;
            this.xrLabel4.StylePriority.UseTextAlignment = false;
            this.xrLabel4.Text = "xrLabel4";
            this.xrLabel4.TextAlignment = TextAlignment.TopCenter;
            // 
            // formattingRule1
            // 
            this.formattingRule1.Condition = "[DataSource.RowCount] == 0";
            this.formattingRule1.Formatting.Visible = DefaultBoolean.False;
            this.formattingRule1.Name = "formattingRule1";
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
            // objectDataSource1
            // 
            this.objectDataSource1.DataSource = typeof(MelriRa.Application.Main.Dto.Industrias.EstoquesFisico.EstoqueFisicoMovimentacaoInternaRelatorioDto);
            this.objectDataSource1.Name = "objectDataSource1";
            // 
            // GroupHeader1
            // 
            this.GroupHeader1.Controls.AddRange(new XRControl[] {
            this.xrLabel12,
            this.xrLabel11,
            this.xrLabel8,
            this.xrLabel2,
            this.xrLabel1,
            this.lblCodigoInterno,
            this.CodigoInterno,
            this.lblDescricao,
            this.Descricao,
            this.xrLabel10,
            this.xrLabel9});
            this.GroupHeader1.Dpi = 254F;
            this.GroupHeader1.FormattingRules.Add(this.formattingRule1);
            this.GroupHeader1.GroupFields.AddRange(new GroupField[] {
            new GroupField("ProdutoCodigoInterno", XRColumnSortOrder.Ascending)});
            this.GroupHeader1.HeightF = 141.84F;
            this.GroupHeader1.Name = "GroupHeader1";
            // 
            // xrLabel12
            // 
            this.xrLabel12.BorderDashStyle = BorderDashStyle.Dash;
            this.xrLabel12.Borders = BorderSide.None;
            this.xrLabel12.Dpi = 254F;
            this.xrLabel12.Font = new Font("Segoe UI Semibold", 9.5F);
            this.xrLabel12.LocationFloat = new PointFloat(1280.863F, 83.41999F);
            this.xrLabel12.Name = "xrLabel12";
            this.xrLabel12.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel12.SizeF = new SizeF(812.1785F, 58.41996F);
            this.xrLabel12.StylePriority.UseBorderDashStyle = false;
            this.xrLabel12.StylePriority.UseBorders = false;
            this.xrLabel12.StylePriority.UseFont = false;
            this.xrLabel12.StylePriority.UseTextAlignment = false;
            this.xrLabel12.Text = "Observação";
            this.xrLabel12.TextAlignment = TextAlignment.BottomLeft;
            // 
            // xrLabel11
            // 
            this.xrLabel11.BorderDashStyle = BorderDashStyle.Dash;
            this.xrLabel11.Borders = BorderSide.None;
            this.xrLabel11.Dpi = 254F;
            this.xrLabel11.Font = new Font("Segoe UI Semibold", 9.5F);
            this.xrLabel11.LocationFloat = new PointFloat(898.6871F, 83.42003F);
            this.xrLabel11.Name = "xrLabel11";
            this.xrLabel11.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel11.SizeF = new SizeF(382.1759F, 58.41998F);
            this.xrLabel11.StylePriority.UseBorderDashStyle = false;
            this.xrLabel11.StylePriority.UseBorders = false;
            this.xrLabel11.StylePriority.UseFont = false;
            this.xrLabel11.StylePriority.UseTextAlignment = false;
            this.xrLabel11.Text = "Colaborador";
            this.xrLabel11.TextAlignment = TextAlignment.BottomLeft;
            // 
            // xrLabel8
            // 
            this.xrLabel8.BorderDashStyle = BorderDashStyle.Dash;
            this.xrLabel8.Borders = BorderSide.None;
            this.xrLabel8.Dpi = 254F;
            this.xrLabel8.Font = new Font("Segoe UI Semibold", 9.5F);
            this.xrLabel8.LocationFloat = new PointFloat(2661.896F, 83.41998F);
            this.xrLabel8.Name = "xrLabel8";
            this.xrLabel8.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel8.SizeF = new SizeF(283.104F, 58.41998F);
            this.xrLabel8.StylePriority.UseBorderDashStyle = false;
            this.xrLabel8.StylePriority.UseBorders = false;
            this.xrLabel8.StylePriority.UseFont = false;
            this.xrLabel8.StylePriority.UseTextAlignment = false;
            this.xrLabel8.Text = "Usuário";
            this.xrLabel8.TextAlignment = TextAlignment.BottomLeft;
            // 
            // xrLabel2
            // 
            this.xrLabel2.BorderDashStyle = BorderDashStyle.Dash;
            this.xrLabel2.Borders = BorderSide.None;
            this.xrLabel2.Dpi = 254F;
            this.xrLabel2.Font = new Font("Segoe UI Semibold", 9.5F);
            this.xrLabel2.LocationFloat = new PointFloat(2093.042F, 83.42F);
            this.xrLabel2.Name = "xrLabel2";
            this.xrLabel2.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel2.SizeF = new SizeF(214.3125F, 58.41998F);
            this.xrLabel2.StylePriority.UseBorderDashStyle = false;
            this.xrLabel2.StylePriority.UseBorders = false;
            this.xrLabel2.StylePriority.UseFont = false;
            this.xrLabel2.StylePriority.UseTextAlignment = false;
            this.xrLabel2.Text = "Quantidade";
            this.xrLabel2.TextAlignment = TextAlignment.BottomRight;
            // 
            // xrLabel1
            // 
            this.xrLabel1.BorderDashStyle = BorderDashStyle.Dash;
            this.xrLabel1.Borders = BorderSide.None;
            this.xrLabel1.Dpi = 254F;
            this.xrLabel1.Font = new Font("Segoe UI Semibold", 9.5F);
            this.xrLabel1.LocationFloat = new PointFloat(2307.354F, 83.41999F);
            this.xrLabel1.Name = "xrLabel1";
            this.xrLabel1.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel1.SizeF = new SizeF(354.5417F, 58.41999F);
            this.xrLabel1.StylePriority.UseBorderDashStyle = false;
            this.xrLabel1.StylePriority.UseBorders = false;
            this.xrLabel1.StylePriority.UseFont = false;
            this.xrLabel1.StylePriority.UseTextAlignment = false;
            this.xrLabel1.Text = "Data";
            this.xrLabel1.TextAlignment = TextAlignment.BottomCenter;
            // 
            // lblCodigoInterno
            // 
            this.lblCodigoInterno.Borders = BorderSide.Top;
            this.lblCodigoInterno.Dpi = 254F;
            this.lblCodigoInterno.Font = new Font("Segoe UI", 11F);
            this.lblCodigoInterno.LocationFloat = new PointFloat(0F, 25F);
            this.lblCodigoInterno.Name = "lblCodigoInterno";
            this.lblCodigoInterno.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.lblCodigoInterno.SizeF = new SizeF(285.7502F, 58.42F);
            this.lblCodigoInterno.StylePriority.UseBorders = false;
            this.lblCodigoInterno.StylePriority.UseFont = false;
            this.lblCodigoInterno.StylePriority.UseTextAlignment = false;
            this.lblCodigoInterno.Text = "Código interno:";
            this.lblCodigoInterno.TextAlignment = TextAlignment.TopLeft;
            // 
            // CodigoInterno
            // 
            this.CodigoInterno.Borders = BorderSide.Top;
            this.CodigoInterno.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "ProdutoCodigoInterno")});
            this.CodigoInterno.Dpi = 254F;
            this.CodigoInterno.Font = new Font("Segoe UI Semibold", 11F);
            this.CodigoInterno.LocationFloat = new PointFloat(285.7502F, 25F);
            this.CodigoInterno.Name = "CodigoInterno";
            this.CodigoInterno.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.CodigoInterno.SizeF = new SizeF(306.9168F, 58.42F);
            this.CodigoInterno.StylePriority.UseBorders = false;
            this.CodigoInterno.StylePriority.UseFont = false;
            this.CodigoInterno.StylePriority.UseTextAlignment = false;
            this.CodigoInterno.TextAlignment = TextAlignment.TopLeft;
            // 
            // lblDescricao
            // 
            this.lblDescricao.Borders = BorderSide.Top;
            this.lblDescricao.Dpi = 254F;
            this.lblDescricao.Font = new Font("Segoe UI", 11F);
            this.lblDescricao.LocationFloat = new PointFloat(592.667F, 25F);
            this.lblDescricao.Name = "lblDescricao";
            this.lblDescricao.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.lblDescricao.SizeF = new SizeF(200.1876F, 58.42F);
            this.lblDescricao.StylePriority.UseBorders = false;
            this.lblDescricao.StylePriority.UseFont = false;
            this.lblDescricao.StylePriority.UseTextAlignment = false;
            this.lblDescricao.Text = "Descrição:";
            this.lblDescricao.TextAlignment = TextAlignment.TopLeft;
            // 
            // Descricao
            // 
            this.Descricao.Borders = BorderSide.Top;
            this.Descricao.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "ProdutoDescricao")});
            this.Descricao.Dpi = 254F;
            this.Descricao.Font = new Font("Segoe UI Semibold", 11F);
            this.Descricao.LocationFloat = new PointFloat(792.8546F, 25F);
            this.Descricao.Name = "Descricao";
            this.Descricao.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.Descricao.SizeF = new SizeF(2152.146F, 58.42F);
            this.Descricao.StylePriority.UseBorders = false;
            this.Descricao.StylePriority.UseFont = false;
            this.Descricao.StylePriority.UseTextAlignment = false;
            this.Descricao.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrLabel10
            // 
            this.xrLabel10.BorderDashStyle = BorderDashStyle.Dash;
            this.xrLabel10.Borders = BorderSide.None;
            this.xrLabel10.Dpi = 254F;
            this.xrLabel10.Font = new Font("Segoe UI Semibold", 9.5F);
            this.xrLabel10.LocationFloat = new PointFloat(475.3538F, 83.42F);
            this.xrLabel10.Name = "xrLabel10";
            this.xrLabel10.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel10.SizeF = new SizeF(423.3333F, 58.41998F);
            this.xrLabel10.StylePriority.UseBorderDashStyle = false;
            this.xrLabel10.StylePriority.UseBorders = false;
            this.xrLabel10.StylePriority.UseFont = false;
            this.xrLabel10.StylePriority.UseTextAlignment = false;
            this.xrLabel10.Text = "Destino";
            this.xrLabel10.TextAlignment = TextAlignment.BottomLeft;
            // 
            // xrLabel9
            // 
            this.xrLabel9.BorderDashStyle = BorderDashStyle.Dash;
            this.xrLabel9.Borders = BorderSide.None;
            this.xrLabel9.Dpi = 254F;
            this.xrLabel9.Font = new Font("Segoe UI Semibold", 9.5F);
            this.xrLabel9.LocationFloat = new PointFloat(55.5625F, 83.42F);
            this.xrLabel9.Name = "xrLabel9";
            this.xrLabel9.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel9.SizeF = new SizeF(419.7913F, 58.41998F);
            this.xrLabel9.StylePriority.UseBorderDashStyle = false;
            this.xrLabel9.StylePriority.UseBorders = false;
            this.xrLabel9.StylePriority.UseFont = false;
            this.xrLabel9.StylePriority.UseTextAlignment = false;
            this.xrLabel9.Text = "Origem";
            this.xrLabel9.TextAlignment = TextAlignment.BottomLeft;
            // 
            // GroupFooter1
            // 
            this.GroupFooter1.Controls.AddRange(new XRControl[] {
            this.xrLabel15});
            this.GroupFooter1.Dpi = 254F;
            this.GroupFooter1.HeightF = 80.55091F;
            this.GroupFooter1.Name = "GroupFooter1";
            // 
            // xrLabel15
            // 
            this.xrLabel15.BorderDashStyle = BorderDashStyle.Dot;
            this.xrLabel15.Borders = BorderSide.Top;
            this.xrLabel15.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Quantidade")});
            this.xrLabel15.Dpi = 254F;
            this.xrLabel15.LocationFloat = new PointFloat(2093.042F, 0F);
            this.xrLabel15.Name = "xrLabel15";
            this.xrLabel15.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel15.SizeF = new SizeF(214.3125F, 58.42F);
            this.xrLabel15.StylePriority.UseBorderDashStyle = false;
            this.xrLabel15.StylePriority.UseBorders = false;
            this.xrLabel15.StylePriority.UseTextAlignment = false;
            xrSummary1.FormatString = "{0:n}";
            xrSummary1.Running = SummaryRunning.Group;
            this.xrLabel15.Summary = xrSummary1;
            this.xrLabel15.TextAlignment = TextAlignment.TopRight;
            // 
            // MovimentacoesInternas
            // 
            this.Bands.AddRange(new Band[] {
            this.Detail,
            this.TopMargin,
            this.BottomMargin,
            this.GroupHeader1,
            this.GroupFooter1});
            this.ComponentStorage.AddRange(new IComponent[] {
            this.objectDataSource1});
            this.DataSource = this.objectDataSource1;
            this.Dpi = 254F;
            this.Font = new Font("Segoe UI", 10F);
            this.FormattingRuleSheet.AddRange(new FormattingRule[] {
            this.formattingRule1});
            this.Landscape = true;
            this.Margins = new Margins(0, 0, 0, 0);
            this.PageHeight = 1900;
            this.PageWidth = 2970;
            this.PaperKind = PaperKind.Custom;
            this.ReportUnit = ReportUnit.TenthsOfAMillimeter;
            this.Version = "15.2";
            ((ISupportInitialize)(this.xrRichText1)).EndInit();
            ((ISupportInitialize)(this.objectDataSource1)).EndInit();
            ((ISupportInitialize)(this)).EndInit();
        }
    }
}
