/*
 * Builds a 40-column roll-paper report of the products one operator sold in a date range. The
 * constructor lays out the bands and registers four parameter view models in Parametros: start
 * date, end date, operator and sort order. The caller fills these before calling ObterRelatorio.
 * That method rejects a missing operator, fetches the rows from the outgoing-movement report
 * service, sorts them, writes the period and operator into the header and binds the rows as the
 * data source. The group footer prints the summed quantity and total.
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
using MelriRa.Application.Main.Dto.Cadastros.Usuarios;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Report.Events;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels.Tipos;

namespace Otus.Modulo.Relatorios.Reports.Movimentacao.Saida
{
    public class VendasPorProdutoPorOperador : XtraReport, IRelatorioParametros40Colunas
    {
        readonly DataViewModel _dataInicial;
        readonly DataViewModel _dataFinal;
        readonly ComboBoxViewModel _ordenacao;
        /// <summary>
        /// Sort codes, used both as the combo box option values and as the cases matched in
        /// ObterRelatorio.
        /// </summary>
        const int OrdemDescricao = 0;
        const int OrdemCodigoInterno = 1;
        readonly SelecaoViewModel<UsuarioDto> _usuario;
        bool _favorito;

        IContainer components;
        DetailBand Detail;
        TopMarginBand TopMargin;
        BottomMarginBand BottomMargin;
        ObjectDataSource objectDataSource1;
        GroupHeaderBand GroupHeader1;
        XRLabel xrLabel8;
        XRLabel xrLabel7;
        XRLabel xrLabel6;
        XRLabel xrLabel5;
        XRLabel xrLabel4;
        XRLabel xrLabel3;
        XRLabel xrLabel2;
        XRLabel xrLabel1;
        GroupFooterBand GroupFooter1;
        XRLabel xrLabel10;
        XRLabel xrLabel9;
        XRLabel txtOperador;

        #region Construtor
        public VendasPorProdutoPorOperador()
        {
            InitializeComponent();

            _dataInicial = new DataViewModel(new TipoDto {Titulo = "Data inicial"});
            Parametros.Add(_dataInicial);
            _dataFinal = new DataViewModel(new TipoDto {Titulo = "Data final"});
            Parametros.Add(_dataFinal);
            _usuario = new SelecaoViewModel<UsuarioDto>(new SelecaoDto {Titulo = "Operador"}, "UsuarioListaView", true);
            Parametros.Add(_usuario);
            _ordenacao = new ComboBoxViewModel(new ComboBoxDto
            {
                Titulo = "Ordenação",
                Opcoes = new[]
                {
                    new CodigoDescricaoDto {Codigo = OrdemDescricao, Descricao = "Descrição"},
                    new CodigoDescricaoDto {Codigo = OrdemCodigoInterno, Descricao = "Código interno"}
                }
            }, "");
            Parametros.Add(_ordenacao);
        }
        #endregion

        #region IRelatorioParametros
        public string TituloRelatorio => "Vendas por produto e operador";

        public string SubTituloRelatorio => string.Empty;

        public bool Retrato => false;

        public string DescricaoDetalhada
            => "Relação de produtos vendidos com filtro por período e operador.\nImpresso em 40 colunas.";

        public bool Favorito
        {
            get => _favorito;
            set
            {
                _favorito = value;
                // Every assignment publishes the event, even when the value is unchanged.
                DadosSistema.GetEventPublisher().Publish(new FavoritouRelatorioEvent(this, value));
            }
        }

        public IList<TipoViewModelBase> Parametros { get; protected set; } = new List<TipoViewModelBase>();

        public async Task<XtraReport> ObterRelatorio()
        {
            // A null or empty operator reference throws before any service call, so an operator
            // must be selected.
            if (string.IsNullOrEmpty(_usuario.Referencia))
            {
                throw new Exception("Operador não informado.");
            }

            IEnumerable<VendasPorProdutoPorOperadorDto> produtos = await DadosSistema.GetService()
                .Canal<IMovimentacaoSaidaRelatorioModuleService, Task<IEnumerable<VendasPorProdutoPorOperadorDto>>>(
                    service => service.ObterVendasPorProdutoEOperador(_dataInicial.DataHora, _dataFinal.DataHora,
                        _usuario.Referencia));

            // Any code other than OrdemCodigoInterno, including OrdemDescricao, falls to default
            // and sorts by description.
            switch (_ordenacao.ComboBox.ItemSelecionado.Codigo)
            {
                default:
                    produtos = produtos.OrderBy(x => x.Descricao);
                    break;
                case OrdemCodigoInterno:
                    // Sorts by the ToInt value of CodigoInterno rather than the string, under
                    // which "10" would come before "9".
                    produtos = produtos.OrderBy(x => x.CodigoInterno.ToInt());
                    break;
            }

            // The header label is rewritten on each call with the chosen period and the operator's
            // display text.
            txtOperador.Text =
                $"De {_dataInicial.DataHora:dd/MM/yyyy} até {_dataFinal.DataHora:dd/MM/yyyy}. Operador: {_usuario.DescricaoReferencia}.";
            // Replaces the designer's objectDataSource1 with the sorted sequence, which the report
            // enumerates when it renders.
            DataSource = produtos;

            return this;
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            // components owns objectDataSource1, so disposing it releases the designer data
            // source.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated code
        /// <summary>
        /// Units are tenths of a millimetre on a 69.4 mm custom roll with zero margins. Header
        /// titles share x positions with their detail columns. The detail band formats TotalVenda
        /// with two decimals and Quantidade with three. The footer labels use group-running
        /// summaries with the same formats.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            XRSummary xrSummary1 = new XRSummary();
            XRSummary xrSummary2 = new XRSummary();
            Detail = new DetailBand();
            xrLabel8 = new XRLabel();
            xrLabel7 = new XRLabel();
            xrLabel6 = new XRLabel();
            xrLabel5 = new XRLabel();
            TopMargin = new TopMarginBand();
            BottomMargin = new BottomMarginBand();
            objectDataSource1 = new ObjectDataSource(components);
            GroupHeader1 = new GroupHeaderBand();
            txtOperador = new XRLabel();
            xrLabel4 = new XRLabel();
            xrLabel3 = new XRLabel();
            xrLabel2 = new XRLabel();
            xrLabel1 = new XRLabel();
            GroupFooter1 = new GroupFooterBand();
            xrLabel10 = new XRLabel();
            xrLabel9 = new XRLabel();
            ((ISupportInitialize)objectDataSource1).BeginInit();
            ((ISupportInitialize)this).BeginInit();
            // 
            // Detail
            // 
            Detail.Controls.AddRange(new XRControl[] {xrLabel8, xrLabel7, xrLabel6, xrLabel5});
            Detail.Dpi = 254F;
            Detail.Font = new Font("Segoe UI", 10F);
            Detail.HeightF = 58.42F;
            Detail.Name = "Detail";
            Detail.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            Detail.StylePriority.UseFont = false;
            Detail.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrLabel8
            // 
            xrLabel8.BorderDashStyle = BorderDashStyle.Dot;
            xrLabel8.Borders = BorderSide.Bottom;
            xrLabel8.DataBindings.AddRange(new[] {new XRBinding("Text", null, "TotalVenda", "{0:n2}")});
            xrLabel8.Dpi = 254F;
            xrLabel8.LocationFloat = new PointFloat(547.5209F, 0F);
            xrLabel8.Name = "xrLabel8";
            xrLabel8.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel8.SizeF = new SizeF(140.2292F, 58.42F);
            xrLabel8.StylePriority.UseBorderDashStyle = false;
            xrLabel8.StylePriority.UseBorders = false;
            xrLabel8.StylePriority.UseTextAlignment = false;
            xrLabel8.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel7
            // 
            xrLabel7.BorderDashStyle = BorderDashStyle.Dot;
            xrLabel7.Borders = BorderSide.Bottom;
            xrLabel7.DataBindings.AddRange(new[] {new XRBinding("Text", null, "Quantidade", "{0:n3}")});
            xrLabel7.Dpi = 254F;
            xrLabel7.LocationFloat = new PointFloat(407.2917F, 0F);
            xrLabel7.Name = "xrLabel7";
            xrLabel7.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel7.SizeF = new SizeF(140.2292F, 58.42F);
            xrLabel7.StylePriority.UseBorderDashStyle = false;
            xrLabel7.StylePriority.UseBorders = false;
            xrLabel7.StylePriority.UseTextAlignment = false;
            xrLabel7.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel6
            // 
            xrLabel6.BorderDashStyle = BorderDashStyle.Dot;
            xrLabel6.Borders = BorderSide.Bottom;
            xrLabel6.DataBindings.AddRange(new[] {new XRBinding("Text", null, "Descricao")});
            xrLabel6.Dpi = 254F;
            xrLabel6.LocationFloat = new PointFloat(140.2292F, 0F);
            xrLabel6.Name = "xrLabel6";
            xrLabel6.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel6.SizeF = new SizeF(267.0625F, 58.42F);
            xrLabel6.StylePriority.UseBorderDashStyle = false;
            xrLabel6.StylePriority.UseBorders = false;
            xrLabel6.WordWrap = false;
            // 
            // xrLabel5
            // 
            xrLabel5.BorderDashStyle = BorderDashStyle.Dot;
            xrLabel5.Borders = BorderSide.Bottom;
            xrLabel5.DataBindings.AddRange(new[] {new XRBinding("Text", null, "CodigoInterno")});
            xrLabel5.Dpi = 254F;
            xrLabel5.LocationFloat = new PointFloat(0F, 0F);
            xrLabel5.Name = "xrLabel5";
            xrLabel5.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel5.SizeF = new SizeF(140.2292F, 58.42F);
            xrLabel5.StylePriority.UseBorderDashStyle = false;
            xrLabel5.StylePriority.UseBorders = false;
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
            objectDataSource1.DataSource = typeof(VendasPorProdutoPorOperadorDto);
            objectDataSource1.Name = "objectDataSource1";
            // 
            // GroupHeader1
            // 
            GroupHeader1.Controls.AddRange(new XRControl[] {txtOperador, xrLabel4, xrLabel3, xrLabel2, xrLabel1});
            GroupHeader1.Dpi = 254F;
            GroupHeader1.Font = new Font("Segoe UI", 10F);
            GroupHeader1.HeightF = 198.6492F;
            GroupHeader1.Name = "GroupHeader1";
            GroupHeader1.StylePriority.UseFont = false;
            // 
            // txtOperador
            // 
            txtOperador.Borders = BorderSide.None;
            txtOperador.Dpi = 254F;
            txtOperador.LocationFloat = new PointFloat(0F, 25.00001F);
            txtOperador.Multiline = true;
            txtOperador.Name = "txtOperador";
            txtOperador.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            txtOperador.SizeF = new SizeF(687.7501F, 58.42F);
            txtOperador.StylePriority.UseBorders = false;
            txtOperador.StylePriority.UseTextAlignment = false;
            txtOperador.Text = "Descrição";
            txtOperador.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel4
            // 
            xrLabel4.Borders = BorderSide.Bottom;
            xrLabel4.Dpi = 254F;
            xrLabel4.LocationFloat = new PointFloat(547.5209F, 140.2292F);
            xrLabel4.Name = "xrLabel4";
            xrLabel4.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel4.SizeF = new SizeF(140.2292F, 58.42F);
            xrLabel4.StylePriority.UseBorders = false;
            xrLabel4.StylePriority.UseTextAlignment = false;
            xrLabel4.Text = "Total";
            xrLabel4.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel3
            // 
            xrLabel3.Borders = BorderSide.Bottom;
            xrLabel3.Dpi = 254F;
            xrLabel3.LocationFloat = new PointFloat(407.2917F, 140.2292F);
            xrLabel3.Name = "xrLabel3";
            xrLabel3.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel3.SizeF = new SizeF(140.2292F, 58.42F);
            xrLabel3.StylePriority.UseBorders = false;
            xrLabel3.StylePriority.UseTextAlignment = false;
            xrLabel3.Text = "Qtde";
            xrLabel3.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel2
            // 
            xrLabel2.Borders = BorderSide.Bottom;
            xrLabel2.Dpi = 254F;
            xrLabel2.LocationFloat = new PointFloat(140.2292F, 140.2292F);
            xrLabel2.Name = "xrLabel2";
            xrLabel2.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel2.SizeF = new SizeF(267.0625F, 58.42F);
            xrLabel2.StylePriority.UseBorders = false;
            xrLabel2.Text = "Descrição";
            // 
            // xrLabel1
            // 
            xrLabel1.Borders = BorderSide.Bottom;
            xrLabel1.Dpi = 254F;
            xrLabel1.LocationFloat = new PointFloat(0F, 140.2292F);
            xrLabel1.Name = "xrLabel1";
            xrLabel1.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel1.SizeF = new SizeF(140.2292F, 58.42F);
            xrLabel1.StylePriority.UseBorders = false;
            xrLabel1.Text = "Código";
            // 
            // GroupFooter1
            // 
            GroupFooter1.Controls.AddRange(new XRControl[] {xrLabel10, xrLabel9});
            GroupFooter1.Dpi = 254F;
            GroupFooter1.Font = new Font("Segoe UI Semibold", 10F);
            GroupFooter1.HeightF = 148.1667F;
            GroupFooter1.Name = "GroupFooter1";
            GroupFooter1.StylePriority.UseFont = false;
            // 
            // xrLabel10
            // 
            xrLabel10.BorderDashStyle = BorderDashStyle.Solid;
            xrLabel10.Borders = BorderSide.None;
            xrLabel10.DataBindings.AddRange(new[] {new XRBinding("Text", null, "TotalVenda")});
            xrLabel10.Dpi = 254F;
            xrLabel10.LocationFloat = new PointFloat(547.5209F, 44.43753F);
            xrLabel10.Name = "xrLabel10";
            xrLabel10.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel10.SizeF = new SizeF(140.2292F, 58.42F);
            xrLabel10.StylePriority.UseBorderDashStyle = false;
            xrLabel10.StylePriority.UseBorders = false;
            xrLabel10.StylePriority.UseTextAlignment = false;
            xrSummary1.FormatString = "{0:n2}";
            xrSummary1.Running = SummaryRunning.Group;
            xrLabel10.Summary = xrSummary1;
            xrLabel10.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel9
            // 
            xrLabel9.BorderDashStyle = BorderDashStyle.Solid;
            xrLabel9.Borders = BorderSide.None;
            xrLabel9.DataBindings.AddRange(new[] {new XRBinding("Text", null, "Quantidade")});
            xrLabel9.Dpi = 254F;
            xrLabel9.LocationFloat = new PointFloat(407.2917F, 44.43753F);
            xrLabel9.Name = "xrLabel9";
            xrLabel9.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel9.SizeF = new SizeF(140.2292F, 58.42F);
            xrLabel9.StylePriority.UseBorderDashStyle = false;
            xrLabel9.StylePriority.UseBorders = false;
            xrLabel9.StylePriority.UseTextAlignment = false;
            xrSummary2.FormatString = "{0:n3}";
            xrSummary2.Running = SummaryRunning.Group;
            xrLabel9.Summary = xrSummary2;
            xrLabel9.TextAlignment = TextAlignment.TopRight;
            // 
            // VendasPorProdutoPorOperador
            // 
            Bands.AddRange(new Band[] {Detail, TopMargin, BottomMargin, GroupHeader1, GroupFooter1});
            ComponentStorage.AddRange(new IComponent[] {objectDataSource1});
            DataSource = objectDataSource1;
            Dpi = 254F;
            Landscape = true;
            Margins = new Margins(0, 0, 0, 0);
            PageHeight = 2100;
            PageWidth = 694;
            PaperKind = PaperKind.Custom;
            ReportUnit = ReportUnit.TenthsOfAMillimeter;
            RollPaper = true;
            Version = "15.2";
            ((ISupportInitialize)objectDataSource1).EndInit();
            ((ISupportInitialize)this).EndInit();
        }
        #endregion
    }
}
