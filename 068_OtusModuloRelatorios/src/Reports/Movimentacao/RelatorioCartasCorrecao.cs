/*
 * Builds a landscape report that lists correction letters from a date range and a chosen
 * situation. The constructor lays out the bands and then registers three user parameters: initial
 * date, final date and situation. The host reads those parameters and later awaits ObterRelatorio,
 * which reads them to query the movimentação service and binds the result as the data source.
 * Title, subtitle, orientation and the favourite flag are exposed to the host through the
 * implemented interfaces.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Dto;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels.Tipos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Report.Events;

namespace Otus.Modulo.Relatorios.Reports.Movimentacao
{
    public class RelatorioCartasCorrecao : XtraReport, IRelatorioParametros, IRelatorioGeracaoAutomatica
    {
        /// <summary>
        /// These view models are also added to Parametros; the same instances are read back for the
        /// subtitle and the service query.
        /// </summary>
        private readonly DataViewModel _dataHoraInicial;
        private readonly DataViewModel _dataHoraFinal;
        private readonly ComboBoxViewModel _situacaoComboBox;
        private bool _favorito;

        private IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private BindingSource bindingSource1;
        private XRLabel xrLabel1;
        private XRLabel xrLabel5;
        private XRLabel xrLabel4;
        private XRLabel xrLabel3;
        private XRLabel xrLabel2;
        private GroupHeaderBand GroupHeader1;
        private XRLabel xrLabel10;
        private XRLabel xrLabel9;
        private XRLabel xrLabel8;
        private XRLabel xrLabel7;
        private XRLabel xrLabel6;
        private GroupFooterBand GroupFooter1;
        private XRLabel xrLabel12;
        private XRLabel xrLabel11;
        private CalculatedField count;

        /// <summary>
        /// Filled by the constructor in a fixed order: initial date, final date, then situation.
        /// </summary>
        public IList<TipoViewModelBase> Parametros { get; protected set; } = new List<TipoViewModelBase>();
        public RelatorioCartasCorrecao()
        {
            // Runs before the parameters are built, so the bands and labels exist from the start.
            InitializeComponent();

            _dataHoraInicial = new DataViewModel(new TipoDto
            {
                Titulo = "Data inicial"
            });

            Parametros.Add(_dataHoraInicial);

            _dataHoraFinal = new DataViewModel(new TipoDto
            {
                Titulo = "Data final"
            });

            Parametros.Add(_dataHoraFinal);

            // The Codigo of the selected option is what ObterRelatorio sends to the service as the
            // situation filter.
            var situacoes = new List<CodigoDescricaoDto>
            {
                new CodigoDescricaoDto {Codigo = 1, Descricao = "Aguardando"},
                new CodigoDescricaoDto {Codigo = 2, Descricao = "Efetivada"},
                new CodigoDescricaoDto {Codigo = 3, Descricao = "Rejeitada"}
            };

            _situacaoComboBox = new ComboBoxViewModel(new ComboBoxDto
            {
                Titulo = "Situação",
                Opcoes = situacoes
            }, "");

            Parametros.Add(_situacaoComboBox);
        }

        public string TituloRelatorio => "Cartas de correção";

        /// <summary>
        /// For example, 01/03 to 31/03 of a year renders as "De 01/03/yyyy até 31/03/yyyy", with
        /// the time part dropped.
        /// </summary>
        public string SubTituloRelatorio => $"De {_dataHoraInicial.DataHora:dd/MM/yyyy} até {_dataHoraFinal.DataHora:dd/MM/yyyy}";

        public bool Retrato => false;

        public string DescricaoDetalhada => "Cartas de correção por situação e período";

        public bool Favorito
        {
            get
            {
                return _favorito;
            }
            set
            {
                _favorito = value;
                // The event is published on every assignment, even when the value does not change.
                DadosSistema.GetEventPublisher().Publish(new FavoritouRelatorioEvent(this, value));
            }
        }

        public async Task<XtraReport> ObterRelatorio()
        {
            // The fetched result replaces the design-time bindingSource1 as the data source, so
            // the data bindings resolve against the service data.
            DataSource = await DadosSistema.GetService().Canal((IMovimentacaoRelatorioModuleService service) => service.ObterCartasCorrecao(_dataHoraInicial.DataHora, _dataHoraFinal.DataHora,
               _situacaoComboBox.ComboBox.ItemSelecionado.Codigo));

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
        /// The column widths add up to 254 + 881.0625 + 214.3125 + 719.1873 + 701.4375 ≈ 2770, the
        /// PageWidth with zero margins. Each header label shares its X position and width with the
        /// detail column below it.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.Detail = new DetailBand();
            this.xrLabel1 = new XRLabel();
            this.TopMargin = new TopMarginBand();
            this.BottomMargin = new BottomMarginBand();
            this.bindingSource1 = new BindingSource(this.components);
            this.xrLabel2 = new XRLabel();
            this.xrLabel3 = new XRLabel();
            this.xrLabel4 = new XRLabel();
            this.xrLabel5 = new XRLabel();
            this.GroupHeader1 = new GroupHeaderBand();
            this.xrLabel6 = new XRLabel();
            this.xrLabel7 = new XRLabel();
            this.xrLabel8 = new XRLabel();
            this.xrLabel9 = new XRLabel();
            this.xrLabel10 = new XRLabel();
            this.GroupFooter1 = new GroupFooterBand();
            this.xrLabel11 = new XRLabel();
            this.xrLabel12 = new XRLabel();
            this.count = new CalculatedField();
            ((ISupportInitialize)(this.bindingSource1)).BeginInit();
            ((ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            this.Detail.Controls.AddRange(new XRControl[] {
            this.xrLabel5,
            this.xrLabel4,
            this.xrLabel3,
            this.xrLabel2,
            this.xrLabel1});
            this.Detail.Dpi = 254F;
            this.Detail.Font = new Font("Segoe UI", 10F);
            this.Detail.HeightF = 58.42F;
            this.Detail.Name = "Detail";
            this.Detail.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            this.Detail.StylePriority.UseFont = false;
            this.Detail.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrLabel1
            // 
            this.xrLabel1.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "DataInclusao", "{0:dd/MM/yyyy}")});
            this.xrLabel1.Dpi = 254F;
            this.xrLabel1.LocationFloat = new PointFloat(0F, 0F);
            this.xrLabel1.Name = "xrLabel1";
            this.xrLabel1.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel1.SizeF = new SizeF(254F, 58.42F);
            this.xrLabel1.StylePriority.UseTextAlignment = false;
            this.xrLabel1.Text = "xrLabel1";
            this.xrLabel1.TextAlignment = TextAlignment.MiddleLeft;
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
            // bindingSource1
            // 
            this.bindingSource1.DataSource = typeof(CartaCorrecaoDto);
            // 
            // xrLabel2
            // 
            this.xrLabel2.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "ChaveAcessoDocumentoFiscal")});
            this.xrLabel2.Dpi = 254F;
            this.xrLabel2.LocationFloat = new PointFloat(254F, 0F);
            this.xrLabel2.Name = "xrLabel2";
            this.xrLabel2.Padding = new PaddingInfo(2, 2, 0, 0, 96F);
            this.xrLabel2.SizeF = new SizeF(881.0625F, 58.42F);
            this.xrLabel2.StylePriority.UseTextAlignment = false;
            this.xrLabel2.Text = "xrLabel2";
            this.xrLabel2.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel3
            // 
            this.xrLabel3.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Sequencia")});
            this.xrLabel3.Dpi = 254F;
            this.xrLabel3.LocationFloat = new PointFloat(1135.063F, 0F);
            this.xrLabel3.Name = "xrLabel3";
            this.xrLabel3.Padding = new PaddingInfo(2, 2, 0, 0, 96F);
            this.xrLabel3.SizeF = new SizeF(214.3125F, 58.42F);
            this.xrLabel3.StylePriority.UseTextAlignment = false;
            this.xrLabel3.Text = "xrLabel3";
            this.xrLabel3.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabel4
            // 
            this.xrLabel4.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Descricao")});
            this.xrLabel4.Dpi = 254F;
            this.xrLabel4.LocationFloat = new PointFloat(1349.375F, 0F);
            this.xrLabel4.Name = "xrLabel4";
            this.xrLabel4.Padding = new PaddingInfo(2, 2, 0, 0, 96F);
            this.xrLabel4.SizeF = new SizeF(719.1873F, 58.42F);
            this.xrLabel4.StylePriority.UseTextAlignment = false;
            this.xrLabel4.Text = "xrLabel4";
            this.xrLabel4.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel5
            // 
            this.xrLabel5.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Motivo")});
            this.xrLabel5.Dpi = 254F;
            this.xrLabel5.LocationFloat = new PointFloat(2068.562F, 0F);
            this.xrLabel5.Name = "xrLabel5";
            this.xrLabel5.Padding = new PaddingInfo(2, 2, 0, 0, 96F);
            this.xrLabel5.SizeF = new SizeF(701.4375F, 58.42F);
            this.xrLabel5.StylePriority.UseTextAlignment = false;
            this.xrLabel5.Text = "xrLabel5";
            this.xrLabel5.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // GroupHeader1
            // 
            this.GroupHeader1.Controls.AddRange(new XRControl[] {
            this.xrLabel10,
            this.xrLabel9,
            this.xrLabel8,
            this.xrLabel7,
            this.xrLabel6});
            this.GroupHeader1.Dpi = 254F;
            this.GroupHeader1.Font = new Font("Segoe UI Semibold", 11F);
            this.GroupHeader1.HeightF = 58.42F;
            this.GroupHeader1.Name = "GroupHeader1";
            this.GroupHeader1.StylePriority.UseFont = false;
            // 
            // xrLabel6
            // 
            this.xrLabel6.Borders = BorderSide.Bottom;
            this.xrLabel6.Dpi = 254F;
            this.xrLabel6.LocationFloat = new PointFloat(0F, 0F);
            this.xrLabel6.Name = "xrLabel6";
            this.xrLabel6.Padding = new PaddingInfo(2, 2, 0, 0, 96F);
            this.xrLabel6.SizeF = new SizeF(254F, 58.42F);
            this.xrLabel6.StylePriority.UseBorders = false;
            this.xrLabel6.Text = "Data";
            // 
            // xrLabel7
            // 
            this.xrLabel7.Borders = BorderSide.Bottom;
            this.xrLabel7.Dpi = 254F;
            this.xrLabel7.LocationFloat = new PointFloat(254F, 0F);
            this.xrLabel7.Name = "xrLabel7";
            this.xrLabel7.Padding = new PaddingInfo(2, 2, 0, 0, 96F);
            this.xrLabel7.SizeF = new SizeF(881.0625F, 58.42F);
            this.xrLabel7.StylePriority.UseBorders = false;
            this.xrLabel7.Text = "Chave de acesso do documento fiscal";
            // 
            // xrLabel8
            // 
            this.xrLabel8.Borders = BorderSide.Bottom;
            this.xrLabel8.Dpi = 254F;
            this.xrLabel8.LocationFloat = new PointFloat(1135.063F, 0F);
            this.xrLabel8.Name = "xrLabel8";
            this.xrLabel8.Padding = new PaddingInfo(2, 2, 0, 0, 96F);
            this.xrLabel8.SizeF = new SizeF(214.3125F, 58.42F);
            this.xrLabel8.StylePriority.UseBorders = false;
            this.xrLabel8.StylePriority.UseTextAlignment = false;
            this.xrLabel8.Text = "Sequência";
            this.xrLabel8.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel9
            // 
            this.xrLabel9.Borders = BorderSide.Bottom;
            this.xrLabel9.Dpi = 254F;
            this.xrLabel9.LocationFloat = new PointFloat(1349.375F, 0F);
            this.xrLabel9.Name = "xrLabel9";
            this.xrLabel9.Padding = new PaddingInfo(2, 2, 0, 0, 96F);
            this.xrLabel9.SizeF = new SizeF(719.1873F, 58.42F);
            this.xrLabel9.StylePriority.UseBorders = false;
            this.xrLabel9.Text = "Descrição";
            // 
            // xrLabel10
            // 
            this.xrLabel10.Borders = BorderSide.Bottom;
            this.xrLabel10.Dpi = 254F;
            this.xrLabel10.LocationFloat = new PointFloat(2068.562F, 0F);
            this.xrLabel10.Name = "xrLabel10";
            this.xrLabel10.Padding = new PaddingInfo(2, 2, 0, 0, 96F);
            this.xrLabel10.SizeF = new SizeF(701.438F, 58.42F);
            this.xrLabel10.StylePriority.UseBorders = false;
            this.xrLabel10.Text = "Situação";
            // 
            // GroupFooter1
            // 
            this.GroupFooter1.Controls.AddRange(new XRControl[] {
            this.xrLabel12,
            this.xrLabel11});
            this.GroupFooter1.Dpi = 254F;
            this.GroupFooter1.Font = new Font("Segoe UI Semibold", 11F);
            this.GroupFooter1.HeightF = 58.42F;
            this.GroupFooter1.Name = "GroupFooter1";
            this.GroupFooter1.StylePriority.UseFont = false;
            // 
            // xrLabel11
            // 
            this.xrLabel11.Borders = BorderSide.Top;
            this.xrLabel11.Dpi = 254F;
            this.xrLabel11.LocationFloat = new PointFloat(0F, 0F);
            this.xrLabel11.Name = "xrLabel11";
            this.xrLabel11.Padding = new PaddingInfo(2, 2, 0, 0, 96F);
            this.xrLabel11.SizeF = new SizeF(560.9167F, 58.42F);
            this.xrLabel11.StylePriority.UseBorders = false;
            this.xrLabel11.Text = "Cartas de correção no período:";
            // 
            // xrLabel12
            // 
            this.xrLabel12.Borders = BorderSide.Top;
            this.xrLabel12.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "count")});
            this.xrLabel12.Dpi = 254F;
            this.xrLabel12.LocationFloat = new PointFloat(560.9167F, 0F);
            this.xrLabel12.Name = "xrLabel12";
            this.xrLabel12.Padding = new PaddingInfo(2, 2, 0, 0, 96F);
            this.xrLabel12.SizeF = new SizeF(2209.083F, 58.42F);
            this.xrLabel12.StylePriority.UseBorders = false;
            // 
            // count
            // 
            this.count.Expression = "[].Count()";
            this.count.Name = "count";
            // 
            // RelatorioCartasCorrecao
            // 
            this.Bands.AddRange(new Band[] {
            this.Detail,
            this.TopMargin,
            this.BottomMargin,
            this.GroupHeader1,
            this.GroupFooter1});
            this.CalculatedFields.AddRange(new CalculatedField[] {
            this.count});
            this.DataSource = this.bindingSource1;
            this.Dpi = 254F;
            this.Landscape = true;
            this.Margins = new Margins(0, 0, 0, 0);
            this.PageHeight = 1900;
            this.PageWidth = 2770;
            this.PaperKind = PaperKind.Custom;
            this.ReportUnit = ReportUnit.TenthsOfAMillimeter;
            this.Version = "15.2";
            ((ISupportInitialize)(this.bindingSource1)).EndInit();
            ((ISupportInitialize)(this)).EndInit();
        }
    }
}
