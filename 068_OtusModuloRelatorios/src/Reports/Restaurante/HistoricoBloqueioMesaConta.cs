/*
 * A DevExpress report that lists the lock and unlock history of restaurant tables or customer
 * accounts, grouped by number. The constructor registers one parameter, _mesaConta, in Parametros.
 * The caller sets that parameter's Valor and then awaits ObterRelatorio, which loads the rows from
 * a service and makes them the report's data. The title, subtitle and description switch wording
 * on DadosSistema.TipoMesaConta.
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
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.ViewModels.Tipos;
using Otus.Infraestrutura.Models;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Report.Events;

namespace Otus.Modulo.Relatorios.Reports.Restaurante
{
    public class HistoricoBloqueioMesaConta : XtraReport, IRelatorioParametros
    {
        /// <summary>
        /// Selected number. Its Valor drives both the subtitle and the service query.
        /// </summary>
        private readonly ValorLongoViewModel _mesaConta;
        private bool _favorito;

        private IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private XRLabel xrLabel3;
        private XRLabel xrLabel2;
        private XRLabel xrLabel1;
        private BindingSource bindingSource1;
        private CalculatedField calculatedField1;
        private GroupHeaderBand GroupHeader1;
        private XRLabel xrLabel4;
        private XRLabel xrLabel7;
        private XRLabel xrLabel6;
        private XRLabel xrLabel5;
        private XRLabel lblTipo;

        /// <summary>
        /// The constructor adds exactly one entry, _mesaConta.
        /// </summary>
        public IList<TipoViewModelBase> Parametros { get; protected set; } = new List<TipoViewModelBase>();

        public HistoricoBloqueioMesaConta()
        {
            InitializeComponent();
            // The parameter's caption is taken from DadosSistema.TipoRestaurante.
            _mesaConta = new ValorLongoViewModel(new MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.TipoDto
            {
                Titulo = DadosSistema.TipoRestaurante
            });

            Parametros.Add(_mesaConta);
        }

        public string TituloRelatorio
        {
            get
            {
                var mesaOuConta = DadosSistema.TipoMesaConta ==
                                  MelriRa.Infrastructure.Crosscutting.Enum.TipoMesaContaCliente.Mesa
                    ? "mesas"
                    : "contas de cliente";

                return $"Histórico de bloqueio de {mesaOuConta}";
            }
        }

        public string SubTituloRelatorio
        {
            get
            {
                var mesaOuConta = DadosSistema.TipoMesaConta ==
                                  MelriRa.Infrastructure.Crosscutting.Enum.TipoMesaContaCliente.Mesa
                    ? "Todas as mesas"
                    : "Todas as contas de cliente";

                // A Valor of zero or below means no single one is chosen. For example, Valor 0
                // with TipoMesaConta Mesa gives "Todas as mesas". Valor 12 gives TipoRestaurante
                // followed by "número 12".
                if (_mesaConta.Valor <= 0)
                    return mesaOuConta;

                return $"{DadosSistema.TipoRestaurante} número {_mesaConta.Valor}";
            }
        }

        public bool Retrato
        {
            get { return true; }
        }

        public string DescricaoDetalhada
        {
            get
            {
                var mesaOuConta = DadosSistema.TipoMesaConta ==
                                  MelriRa.Infrastructure.Crosscutting.Enum.TipoMesaContaCliente.Mesa
                    ? "mesas"
                    : "contas de cliente";

                return $"Histórico de bloqueios/desbloqueio de {mesaOuConta}.";
            }
        }

        public bool Favorito
        {
            get { return _favorito; }
            set
            {
                _favorito = value;  
                // Publishes on every assignment, even if the value has not changed.
                DadosSistema.GetEventPublisher().Publish(new FavoritouRelatorioEvent(this, value));
            }
        }

        public async Task<XtraReport> ObterRelatorio()
        {
            // Sets the prefix printed before each group's number in the group header.
            lblTipo.Text = $"{DadosSistema.TipoRestaurante}: ";
            // Replaces the design-time bindingSource1 with the fetched rows. _mesaConta.Valor is
            // passed unchanged, including zero.
            DataSource = await DadosSistema.GetService()
            .Canal<IBloqueioMesaContaClienteModuleService,
                Task<IEnumerable<MelriRa.Infrastructure.Crosscutting.Dto.Relatorios.HistoricoBloqueioMesaContaDto>>>(
                    service => service.ObterRelatorio(_mesaConta.Valor));

            return this;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each group header, ordered by Numero ascending, shows lblTipo, the number and the column
        /// captions. Detail rows show calculatedField1, DataHora and NomeUsuario. calculatedField1
        /// turns Bloqueado true into "Bloqueio efetuado" and false into "Desbloqueio efetuado".
        /// Sizes are in tenths of a millimetre on a 1900 by 2794 page with zero margins.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.Detail = new DetailBand();
            this.xrLabel3 = new XRLabel();
            this.xrLabel2 = new XRLabel();
            this.xrLabel1 = new XRLabel();
            this.TopMargin = new TopMarginBand();
            this.BottomMargin = new BottomMarginBand();
            this.bindingSource1 = new BindingSource(this.components);
            this.calculatedField1 = new CalculatedField();
            this.GroupHeader1 = new GroupHeaderBand();
            this.xrLabel4 = new XRLabel();
            this.xrLabel5 = new XRLabel();
            this.xrLabel6 = new XRLabel();
            this.xrLabel7 = new XRLabel();
            this.lblTipo = new XRLabel();
            ((ISupportInitialize)(this.bindingSource1)).BeginInit();
            ((ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            this.Detail.Controls.AddRange(new XRControl[] {
            this.xrLabel3,
            this.xrLabel2,
            this.xrLabel1});
            this.Detail.Dpi = 254F;
            this.Detail.Font = new Font("Segoe UI", 11F);
            this.Detail.HeightF = 58.42F;
            this.Detail.Name = "Detail";
            this.Detail.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            this.Detail.StylePriority.UseFont = false;
            this.Detail.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrLabel3
            // 
            this.xrLabel3.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "NomeUsuario")});
            this.xrLabel3.Dpi = 254F;
            this.xrLabel3.LocationFloat = new PointFloat(1283.229F, 0F);
            this.xrLabel3.Name = "xrLabel3";
            this.xrLabel3.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel3.SizeF = new SizeF(616.7709F, 58.42F);
            this.xrLabel3.StylePriority.UseTextAlignment = false;
            this.xrLabel3.Text = "xrLabel3";
            this.xrLabel3.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel2
            // 
            this.xrLabel2.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "DataHora")});
            this.xrLabel2.Dpi = 254F;
            this.xrLabel2.LocationFloat = new PointFloat(714.375F, 0F);
            this.xrLabel2.Name = "xrLabel2";
            this.xrLabel2.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel2.SizeF = new SizeF(568.8541F, 58.42F);
            this.xrLabel2.Text = "xrLabel2";
            // 
            // xrLabel1
            // 
            this.xrLabel1.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "calculatedField1")});
            this.xrLabel1.Dpi = 254F;
            this.xrLabel1.LocationFloat = new PointFloat(127F, 0F);
            this.xrLabel1.Name = "xrLabel1";
            this.xrLabel1.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel1.SizeF = new SizeF(587.375F, 58.42F);
            this.xrLabel1.Text = "xrLabel1";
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
            this.bindingSource1.DataSource = typeof(MelriRa.Infrastructure.Crosscutting.Dto.Relatorios.HistoricoBloqueioMesaContaDto);
            // 
            // calculatedField1
            // 
            this.calculatedField1.DisplayName = "BloqueadoToString";
            this.calculatedField1.Expression = "Iif([Bloqueado], 'Bloqueio efetuado', 'Desbloqueio efetuado')";
            this.calculatedField1.Name = "calculatedField1";
            // 
            // GroupHeader1
            // 
            this.GroupHeader1.Controls.AddRange(new XRControl[] {
            this.lblTipo,
            this.xrLabel7,
            this.xrLabel6,
            this.xrLabel5,
            this.xrLabel4});
            this.GroupHeader1.Dpi = 254F;
            this.GroupHeader1.Font = new Font("Segoe UI Semibold", 12F);
            this.GroupHeader1.GroupFields.AddRange(new GroupField[] {
            new GroupField("Numero", XRColumnSortOrder.Ascending)});
            this.GroupHeader1.HeightF = 142.3334F;
            this.GroupHeader1.Name = "GroupHeader1";
            this.GroupHeader1.StylePriority.UseFont = false;
            // 
            // xrLabel4
            // 
            this.xrLabel4.Borders = BorderSide.Top;
            this.xrLabel4.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Numero")});
            this.xrLabel4.Dpi = 254F;
            this.xrLabel4.LocationFloat = new PointFloat(333.375F, 25.49344F);
            this.xrLabel4.Name = "xrLabel4";
            this.xrLabel4.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel4.SizeF = new SizeF(1566.625F, 58.41996F);
            this.xrLabel4.StylePriority.UseBorders = false;
            this.xrLabel4.Text = "xrLabel4";
            // 
            // xrLabel5
            // 
            this.xrLabel5.Borders = BorderSide.None;
            this.xrLabel5.Dpi = 254F;
            this.xrLabel5.LocationFloat = new PointFloat(127F, 83.9134F);
            this.xrLabel5.Name = "xrLabel5";
            this.xrLabel5.Padding = new PaddingInfo(2, 2, 0, 0, 96F);
            this.xrLabel5.SizeF = new SizeF(587.375F, 58.42001F);
            this.xrLabel5.StylePriority.UseBorders = false;
            this.xrLabel5.Text = "Operação";
            // 
            // xrLabel6
            // 
            this.xrLabel6.Borders = BorderSide.None;
            this.xrLabel6.Dpi = 254F;
            this.xrLabel6.LocationFloat = new PointFloat(714.375F, 83.91338F);
            this.xrLabel6.Name = "xrLabel6";
            this.xrLabel6.Padding = new PaddingInfo(2, 2, 0, 0, 96F);
            this.xrLabel6.SizeF = new SizeF(568.854F, 58.42F);
            this.xrLabel6.StylePriority.UseBorders = false;
            this.xrLabel6.Text = "Data/Hora";
            // 
            // xrLabel7
            // 
            this.xrLabel7.Borders = BorderSide.None;
            this.xrLabel7.Dpi = 254F;
            this.xrLabel7.LocationFloat = new PointFloat(1283.229F, 83.91338F);
            this.xrLabel7.Name = "xrLabel7";
            this.xrLabel7.Padding = new PaddingInfo(2, 2, 0, 0, 96F);
            this.xrLabel7.SizeF = new SizeF(616.771F, 58.42F);
            this.xrLabel7.StylePriority.UseBorders = false;
            this.xrLabel7.StylePriority.UseTextAlignment = false;
            this.xrLabel7.Text = "Usuário";
            this.xrLabel7.TextAlignment = TextAlignment.TopRight;
            // 
            // lblTipo
            // 
            this.lblTipo.Borders = BorderSide.Top;
            this.lblTipo.Dpi = 254F;
            this.lblTipo.LocationFloat = new PointFloat(0F, 25.49344F);
            this.lblTipo.Name = "lblTipo";
            this.lblTipo.Padding = new PaddingInfo(2, 2, 0, 0, 96F);
            this.lblTipo.SizeF = new SizeF(333.375F, 58.42F);
            this.lblTipo.StylePriority.UseBorders = false;
            this.lblTipo.Text = "lblTipo";
            // 
            // HistoricoBloqueioMesaConta
            // 
            this.Bands.AddRange(new Band[] {
            this.Detail,
            this.TopMargin,
            this.BottomMargin,
            this.GroupHeader1});
            this.CalculatedFields.AddRange(new CalculatedField[] {
            this.calculatedField1});
            this.DataSource = this.bindingSource1;
            this.Dpi = 254F;
            this.Margins = new Margins(0, 0, 0, 0);
            this.PageHeight = 2794;
            this.PageWidth = 1900;
            this.PaperKind = PaperKind.Custom;
            this.ReportUnit = ReportUnit.TenthsOfAMillimeter;
            this.Version = "15.2";
            ((ISupportInitialize)(this.bindingSource1)).EndInit();
            ((ISupportInitialize)(this)).EndInit();
        }
    }
}
