/*
 * Builds a portrait A4 report of sales per federative unit for a chosen date range. The
 * constructor registers two date parameters in Parametros, and the caller fills them before
 * calling ObterRelatorio. That method asks the output-movement service for the rows between those
 * dates, sorts them by Sigla and binds them. Each detail row shows code, name, last sale date and
 * total, and the group footer accumulates Total over the whole report.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels.Tipos;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using System.Threading.Tasks;
using MelriRa.Infrastructure.Crosscutting.Report.Events;

#endregion

namespace Otus.Modulo.Relatorios.Reports.Movimentacao.Saida
{
    public class VendasPorUf : XtraReport, IRelatorioParametros, IRelatorioGeracaoAutomatica
    {
        private readonly DataViewModel _dataInicial;
        private readonly DataViewModel _dataFinal;
        private bool _favorito;

        private IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private XRLabel xrLabel7;
        private XRLabel xrLabel6;
        private XRLabel xrLabel5;
        private BindingSource bindingSource1;
        private GroupHeaderBand GroupHeader1;
        private XRLabel xrLabel3;
        private XRLabel xrLabel2;
        private XRLabel xrLabel1;
        private GroupFooterBand GroupFooter1;
        private XRLabel xrLabel9;
        private XRLabel xrLabel4;
        private XRLabel xrLabel11;

        public VendasPorUf()
        {
            InitializeComponent();

            // The Parametros initializer runs before this body, so the list already exists here;
            // the start date is added first and the end date second.
            _dataInicial = new DataViewModel(new TipoDto { Titulo = "Data inicial" });
            Parametros.Add(_dataInicial);

            _dataFinal = new DataViewModel(new TipoDto {Titulo = "Data final"});
            Parametros.Add(_dataFinal);
        }

        public IList<TipoViewModelBase> Parametros { get; protected set; } = new List<TipoViewModelBase>();

        public string TituloRelatorio
        {
            get { return "Vendas por UF"; }
        }

        public string SubTituloRelatorio
        {
            get
            {
                // Reads the same parameter objects the caller filled, so the subtitle shows
                // whatever dates were set, as day/month/year.
                return $"De {_dataInicial.DataHora:dd/MM/yyyy} até {_dataFinal.DataHora:dd/MM/yyyy}";
            }
        }

        public bool Retrato
        {
            get { return true; }
        }

        public string DescricaoDetalhada
        {
            get { return "Vendas por unidade da federação com filtro por período."; }
        }

        public bool Favorito
        {
            get { return _favorito; }
            set
            {
                _favorito = value;
                // Publishes on every set, even when the value is unchanged.
                DadosSistema.GetEventPublisher().Publish(new FavoritouRelatorioEvent(this, value));
            }
        }

        public async Task<XtraReport> ObterRelatorio()
        {
            var resultado = await DadosSistema.GetService()
                .Canal<IMovimentacaoSaidaRelatorioModuleService, Task<IEnumerable<MelriRa.Infrastructure.Crosscutting.Dto.Relatorios.MovimentacaoPorUfDto>>>(service =>
                    service.VendasPorUf(_dataInicial.DataHora, _dataFinal.DataHora));

            // Replaces the design-time bindingSource1 with the sorted rows; labels bind by field
            // name, so the rows need Sigla, Nome, DataUltimaMovimentacao and Total.
            DataSource = resultado.OrderBy(x => x.Sigla);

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
        /// Units are tenths of a millimetre with zero margins, so columns starting at 0, 147.37,
        /// 1570.83 and 1835.42 end exactly at 2100, the full 210 mm A4 width.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            var xrSummary1 = new XRSummary();
            Detail = new DetailBand();
            xrLabel4 = new XRLabel();
            xrLabel7 = new XRLabel();
            xrLabel6 = new XRLabel();
            xrLabel5 = new XRLabel();
            TopMargin = new TopMarginBand();
            BottomMargin = new BottomMarginBand();
            bindingSource1 = new BindingSource(components);
            GroupHeader1 = new GroupHeaderBand();
            xrLabel11 = new XRLabel();
            xrLabel3 = new XRLabel();
            xrLabel2 = new XRLabel();
            xrLabel1 = new XRLabel();
            GroupFooter1 = new GroupFooterBand();
            xrLabel9 = new XRLabel();
            ((ISupportInitialize)bindingSource1).BeginInit();
            ((ISupportInitialize)this).BeginInit();
            // 
            // Detail
            // 
            Detail.Controls.AddRange(new XRControl[] { xrLabel4, xrLabel7, xrLabel6, xrLabel5 });
            Detail.Dpi = 254F;
            Detail.Font = new Font("Segoe UI", 10F);
            Detail.HeightF = 55F;
            Detail.Name = "Detail";
            Detail.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            Detail.StylePriority.UseFont = false;
            Detail.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrLabel4
            // 
            xrLabel4.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Sigla") });
            xrLabel4.Dpi = 254F;
            xrLabel4.LocationFloat = new PointFloat(0F, 0F);
            xrLabel4.Name = "xrLabel4";
            xrLabel4.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel4.SizeF = new SizeF(147.3746F, 55F);
            xrLabel4.StylePriority.UseTextAlignment = false;
            xrLabel4.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel7
            // 
            xrLabel7.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Total", "{0:n2}") });
            xrLabel7.Dpi = 254F;
            xrLabel7.LocationFloat = new PointFloat(1835.417F, 0F);
            xrLabel7.Name = "xrLabel7";
            xrLabel7.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel7.SizeF = new SizeF(264.5835F, 55F);
            xrLabel7.StylePriority.UseTextAlignment = false;
            xrLabel7.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel6
            // 
            xrLabel6.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "DataUltimaMovimentacao", "{0:dd/MM/yyyy}") });
            xrLabel6.Dpi = 254F;
            xrLabel6.LocationFloat = new PointFloat(1570.833F, 0F);
            xrLabel6.Name = "xrLabel6";
            xrLabel6.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel6.SizeF = new SizeF(264.5834F, 55F);
            xrLabel6.StylePriority.UseTextAlignment = false;
            xrLabel6.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel5
            // 
            xrLabel5.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Nome") });
            xrLabel5.Dpi = 254F;
            xrLabel5.LocationFloat = new PointFloat(147.3746F, 0F);
            xrLabel5.Name = "xrLabel5";
            xrLabel5.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel5.SizeF = new SizeF(1423.458F, 55F);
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
            // bindingSource1
            // 
            bindingSource1.DataSource = typeof(MelriRa.Infrastructure.Crosscutting.Dto.Relatorios.MovimentacaoPorUfDto);
            // 
            // GroupHeader1
            // 
            GroupHeader1.Controls.AddRange(new XRControl[] { xrLabel11, xrLabel3, xrLabel2, xrLabel1 });
            GroupHeader1.Dpi = 254F;
            GroupHeader1.Font = new Font("Segoe UI", 12F);
            GroupHeader1.HeightF = 58.42001F;
            GroupHeader1.Name = "GroupHeader1";
            GroupHeader1.StylePriority.UseFont = false;
            // 
            // xrLabel11
            // 
            xrLabel11.Borders = BorderSide.Bottom;
            xrLabel11.Dpi = 254F;
            xrLabel11.LocationFloat = new PointFloat(147.3746F, 0F);
            xrLabel11.Name = "xrLabel11";
            xrLabel11.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel11.SizeF = new SizeF(1423.458F, 58.42F);
            xrLabel11.StylePriority.UseBorders = false;
            xrLabel11.Text = "Unidade da federação";
            // 
            // xrLabel3
            // 
            xrLabel3.Borders = BorderSide.Bottom;
            xrLabel3.Dpi = 254F;
            xrLabel3.LocationFloat = new PointFloat(1835.417F, 0F);
            xrLabel3.Name = "xrLabel3";
            xrLabel3.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel3.SizeF = new SizeF(264.5834F, 58.42F);
            xrLabel3.StylePriority.UseBorders = false;
            xrLabel3.StylePriority.UseTextAlignment = false;
            xrLabel3.Text = "Total";
            xrLabel3.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel2
            // 
            xrLabel2.Borders = BorderSide.Bottom;
            xrLabel2.Dpi = 254F;
            xrLabel2.LocationFloat = new PointFloat(1570.833F, 0F);
            xrLabel2.Name = "xrLabel2";
            xrLabel2.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel2.SizeF = new SizeF(264.5833F, 58.42001F);
            xrLabel2.StylePriority.UseBorders = false;
            xrLabel2.Text = "Última venda";
            // 
            // xrLabel1
            // 
            xrLabel1.Borders = BorderSide.Bottom;
            xrLabel1.Dpi = 254F;
            xrLabel1.LocationFloat = new PointFloat(0F, 0F);
            xrLabel1.Name = "xrLabel1";
            xrLabel1.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel1.SizeF = new SizeF(147.3746F, 58.42F);
            xrLabel1.StylePriority.UseBorders = false;
            xrLabel1.StylePriority.UseTextAlignment = false;
            xrLabel1.Text = "UF";
            xrLabel1.TextAlignment = TextAlignment.TopCenter;
            // 
            // GroupFooter1
            // 
            GroupFooter1.Controls.AddRange(new XRControl[] { xrLabel9 });
            GroupFooter1.Dpi = 254F;
            GroupFooter1.Font = new Font("Segoe UI", 10F, FontStyle.Bold);
            GroupFooter1.HeightF = 69.41667F;
            GroupFooter1.Name = "GroupFooter1";
            GroupFooter1.StylePriority.UseFont = false;
            // 
            // xrLabel9
            // 
            xrLabel9.Borders = BorderSide.Top;
            xrLabel9.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Total") });
            xrLabel9.Dpi = 254F;
            xrLabel9.LocationFloat = new PointFloat(1835.417F, 0F);
            xrLabel9.Name = "xrLabel9";
            xrLabel9.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel9.SizeF = new SizeF(264.5834F, 55F);
            xrLabel9.StylePriority.UseBorders = false;
            xrLabel9.StylePriority.UseTextAlignment = false;
            xrSummary1.FormatString = "{0:n2}";
            xrSummary1.Running = SummaryRunning.Report;
            xrLabel9.Summary = xrSummary1;
            xrLabel9.TextAlignment = TextAlignment.TopRight;
            // 
            // VendasPorUf
            // 
            Bands.AddRange(new Band[] { Detail, TopMargin, BottomMargin, GroupHeader1, GroupFooter1 });
            DataSource = bindingSource1;
            Dpi = 254F;
            Margins = new Margins(0, 0, 0, 0);
            PageHeight = 2970;
            PageWidth = 2100;
            PaperKind = PaperKind.A4;
            ReportUnit = ReportUnit.TenthsOfAMillimeter;
            Version = "15.2";
            ((ISupportInitialize)bindingSource1).EndInit();
            ((ISupportInitialize)this).EndInit();
        }
    }
}
