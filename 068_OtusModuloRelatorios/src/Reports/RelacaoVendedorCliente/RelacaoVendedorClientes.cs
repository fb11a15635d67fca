/*
 * Defines a report that lists the clients of one chosen seller, with each client's name, phone and
 * document, and a count of clients at the end. The constructor builds the layout and adds a seller
 * selection to Parametros. ObterRelatorio then uses that selection to fetch the rows from a
 * service and bind them to the report. Setting Favorito publishes an event so other parts of the
 * program can react.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Threading.Tasks;
using System.Windows;

using DevExpress.DataAccess.ObjectBinding;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using TextAlignment = DevExpress.XtraPrinting.TextAlignment;

using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.ViewModels.Tipos;
using Otus.Infraestrutura.Models;

using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Report.Events;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using System.ComponentModel;

namespace Otus.Modulo.Relatorios.Reports.RelacaoVendedorCliente
{
    public class RelacaoVendedorClientes : XtraReport, IRelatorioParametros, IViewModelItemImprimirRelatorio
    {
        #region Campos
        /// <summary>
        /// Seller chosen by the user. Its Referencia is the key sent to the query, and its
        /// DescricaoReferencia fills SubTituloRelatorio.
        /// </summary>
        private readonly SelecaoViewModelBase _vendedor;
        private bool _favorito;
        private IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private ObjectDataSource objectDataSource1;
        private XRControlStyle Title;
        private XRControlStyle FieldCaption;
        private XRControlStyle PageInfo;
        private XRControlStyle DataField;
        private XRLabel xrLabel2;
        private XRLabel xrLabel1;
        private GroupFooterBand GroupFooter1;
        private XRLine xrLine1;
        private XRLabel xrLabel4;
        private XRLabel xrLabel3;
        private GroupHeaderBand GroupHeader1;
        private XRLabel xrLabel6;
        private XRLabel xrLabel5;
        private XRLabel xrLabel7;
        private XRLabel xrLabel8;
        #endregion
        public IList<TipoViewModelBase> Parametros { get; protected set; } = new List<TipoViewModelBase>();
        public RelacaoVendedorClientes()
        {
            InitializeComponent();
            // The validator accepts only a person whose Fisica.Vendedor.IsVendedor is true. Any
            // other choice is rejected with the message given here.
            _vendedor = new SelecaoValidacaoViewModel<PessoaDto>(new SelecaoDto { Titulo = "Vendedor" },
                                                                    "PessoaListaView",
                                                                    new ValidateParameterPessoa<PessoaDto>(x => x.Fisica.Vendedor.IsVendedor,
                                                                                                            "Selecione um cadastro do tipo 'Vendedor'!",
                                                                                                            TipoPessoaCadastro.Vendedor,
                                                                                                            HorizontalAlignment.Center),
                                                                    true);
            // The selection must be in Parametros so the caller can show it and fill it before
            // calling ObterRelatorio.
            Parametros.Add(_vendedor);
        }

        public string TituloRelatorio { get {return "Relação Vendedor Clientes"; } }
        public string SubTituloRelatorio { get { return string.Format("Vendedor: {0}", _vendedor.DescricaoReferencia); } }
        public bool Retrato { get { return true; } }
        public async Task<XtraReport> ObterRelatorio()
        {
            // An empty or whitespace-only reference stops the call with an exception, so the
            // service is never queried without a seller.
            if(string.IsNullOrWhiteSpace(_vendedor.Referencia))
            {
                throw new System.Exception("O vendedor deve ser informado.");
            }
            // This assignment replaces objectDataSource1, which only told the layout the row type.
            // The report then prints the rows this service returns.
            DataSource = await DadosSistema.GetService().Canal<IRelacaoVendedorClienteRelatorioModuleService, Task<IEnumerable<RelacaoVendedorClientesDto>>>(x => x.ObterRelacaoVendedorClientes(_vendedor.Referencia));
            return this;
        }

        public string DescricaoDetalhada {
            get { return "Relação de clientes do vendedor selecionado."; }
        }

        public bool Favorito {
            get { return _favorito; }
            set
            {
                _favorito = value;
                // The event is published on every set, even when the value does not change.
                DadosSistema.GetEventPublisher().Publish(new FavoritouRelatorioEvent(this, value));
            }
        }

        protected override void Dispose(bool disposing)
        {
            // This releases the components container, which owns objectDataSource1.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sizes are in tenths of a millimetre, so the page is 190 by 297 mm with no margins. The
        /// header captions sit above the detail columns at the same x positions: 0, 891.9 and
        /// 1307.3. The footer label counts NomeCliente over the whole report, which gives the
        /// number of client rows.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            XRSummary xrSummary1 = new XRSummary();
            Detail = new DetailBand();
            xrLabel2 = new XRLabel();
            xrLabel1 = new XRLabel();
            TopMargin = new TopMarginBand();
            BottomMargin = new BottomMarginBand();
            objectDataSource1 = new ObjectDataSource(components);
            Title = new XRControlStyle();
            FieldCaption = new XRControlStyle();
            PageInfo = new XRControlStyle();
            DataField = new XRControlStyle();
            GroupFooter1 = new GroupFooterBand();
            xrLine1 = new XRLine();
            xrLabel4 = new XRLabel();
            xrLabel3 = new XRLabel();
            GroupHeader1 = new GroupHeaderBand();
            xrLabel7 = new XRLabel();
            xrLabel6 = new XRLabel();
            xrLabel5 = new XRLabel();
            xrLabel8 = new XRLabel();
            ((ISupportInitialize)objectDataSource1).BeginInit();
            ((ISupportInitialize)this).BeginInit();
            // 
            // Detail
            // 
            Detail.Controls.AddRange(new XRControl[] { xrLabel8, xrLabel2, xrLabel1 });
            Detail.Dpi = 254F;
            Detail.HeightF = 58.42F;
            Detail.Name = "Detail";
            Detail.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            Detail.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrLabel2
            // 
            xrLabel2.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "DocumentoCliente") });
            xrLabel2.Dpi = 254F;
            xrLabel2.LocationFloat = new PointFloat(1307.333F, 0F);
            xrLabel2.Name = "xrLabel2";
            xrLabel2.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel2.SizeF = new SizeF(592.6666F, 58.42F);
            xrLabel2.StylePriority.UseTextAlignment = false;
            xrLabel2.Text = "xrLabel2";
            xrLabel2.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel1
            // 
            xrLabel1.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "NomeCliente") });
            xrLabel1.Dpi = 254F;
            xrLabel1.LocationFloat = new PointFloat(0F, 0F);
            xrLabel1.Name = "xrLabel1";
            xrLabel1.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel1.SizeF = new SizeF(891.9371F, 58.42F);
            xrLabel1.StylePriority.UseTextAlignment = false;
            xrLabel1.Text = "xrLabel1";
            xrLabel1.TextAlignment = TextAlignment.MiddleLeft;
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
            objectDataSource1.DataSource = typeof(RelacaoVendedorClientesDto);
            objectDataSource1.Name = "objectDataSource1";
            // 
            // Title
            // 
            Title.BackColor = Color.Transparent;
            Title.BorderColor = Color.Black;
            Title.Borders = BorderSide.None;
            Title.BorderWidth = 1F;
            Title.Font = new Font("Times New Roman", 20F, System.Drawing.FontStyle.Bold);
            Title.ForeColor = Color.Maroon;
            Title.Name = "Title";
            // 
            // FieldCaption
            // 
            FieldCaption.BackColor = Color.Transparent;
            FieldCaption.BorderColor = Color.Black;
            FieldCaption.Borders = BorderSide.None;
            FieldCaption.BorderWidth = 1F;
            FieldCaption.Font = new Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            FieldCaption.ForeColor = Color.Maroon;
            FieldCaption.Name = "FieldCaption";
            // 
            // PageInfo
            // 
            PageInfo.BackColor = Color.Transparent;
            PageInfo.BorderColor = Color.Black;
            PageInfo.Borders = BorderSide.None;
            PageInfo.BorderWidth = 1F;
            PageInfo.Font = new Font("Times New Roman", 10F, System.Drawing.FontStyle.Bold);
            PageInfo.ForeColor = Color.Black;
            PageInfo.Name = "PageInfo";
            // 
            // DataField
            // 
            DataField.BackColor = Color.Transparent;
            DataField.BorderColor = Color.Black;
            DataField.Borders = BorderSide.None;
            DataField.BorderWidth = 1F;
            DataField.Font = new Font("Times New Roman", 10F);
            DataField.ForeColor = Color.Black;
            DataField.Name = "DataField";
            DataField.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            // 
            // GroupFooter1
            // 
            GroupFooter1.Controls.AddRange(new XRControl[] { xrLine1, xrLabel4, xrLabel3 });
            GroupFooter1.Dpi = 254F;
            GroupFooter1.Font = new Font("Segoe UI", 12F);
            GroupFooter1.HeightF = 63.71167F;
            GroupFooter1.Name = "GroupFooter1";
            GroupFooter1.StylePriority.UseFont = false;
            // 
            // xrLine1
            // 
            xrLine1.Dpi = 254F;
            xrLine1.LineWidth = 3;
            xrLine1.LocationFloat = new PointFloat(0F, 0F);
            xrLine1.Name = "xrLine1";
            xrLine1.SizeF = new SizeF(1900F, 5.291667F);
            // 
            // xrLabel4
            // 
            xrLabel4.Dpi = 254F;
            xrLabel4.LocationFloat = new PointFloat(722.6042F, 5.291667F);
            xrLabel4.Name = "xrLabel4";
            xrLabel4.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel4.SizeF = new SizeF(584.7291F, 58.42F);
            xrLabel4.StylePriority.UseTextAlignment = false;
            xrLabel4.Text = "Total de clientes relacionados:";
            xrLabel4.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel3
            // 
            xrLabel3.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "NomeCliente") });
            xrLabel3.Dpi = 254F;
            xrLabel3.LocationFloat = new PointFloat(1307.333F, 5.291667F);
            xrLabel3.Name = "xrLabel3";
            xrLabel3.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel3.SizeF = new SizeF(592.6666F, 58.42F);
            xrLabel3.StylePriority.UseTextAlignment = false;
            xrSummary1.Func = SummaryFunc.Count;
            xrSummary1.Running = SummaryRunning.Report;
            xrLabel3.Summary = xrSummary1;
            xrLabel3.TextAlignment = TextAlignment.TopRight;
            // 
            // GroupHeader1
            // 
            GroupHeader1.Controls.AddRange(new XRControl[] { xrLabel7, xrLabel6, xrLabel5 });
            GroupHeader1.Dpi = 254F;
            GroupHeader1.Font = new Font("Segoe UI", 12F);
            GroupHeader1.HeightF = 58.42F;
            GroupHeader1.Name = "GroupHeader1";
            GroupHeader1.StylePriority.UseFont = false;
            // 
            // xrLabel7
            // 
            xrLabel7.BorderDashStyle = BorderDashStyle.Dot;
            xrLabel7.Borders = BorderSide.Bottom;
            xrLabel7.Dpi = 254F;
            xrLabel7.LocationFloat = new PointFloat(891.9371F, 0F);
            xrLabel7.Name = "xrLabel7";
            xrLabel7.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel7.SizeF = new SizeF(415.3961F, 58.42F);
            xrLabel7.StylePriority.UseBorderDashStyle = false;
            xrLabel7.StylePriority.UseBorders = false;
            xrLabel7.Text = "Telefone";
            // 
            // xrLabel6
            // 
            xrLabel6.BorderDashStyle = BorderDashStyle.Dot;
            xrLabel6.Borders = BorderSide.Bottom;
            xrLabel6.Dpi = 254F;
            xrLabel6.LocationFloat = new PointFloat(1307.333F, 0F);
            xrLabel6.Name = "xrLabel6";
            xrLabel6.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel6.SizeF = new SizeF(592.6666F, 58.42F);
            xrLabel6.StylePriority.UseBorderDashStyle = false;
            xrLabel6.StylePriority.UseBorders = false;
            xrLabel6.StylePriority.UseTextAlignment = false;
            xrLabel6.Text = "Documento";
            // 
            // xrLabel5
            // 
            xrLabel5.BorderDashStyle = BorderDashStyle.Dot;
            xrLabel5.Borders = BorderSide.Bottom;
            xrLabel5.Dpi = 254F;
            xrLabel5.LocationFloat = new PointFloat(0F, 0F);
            xrLabel5.Name = "xrLabel5";
            xrLabel5.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel5.SizeF = new SizeF(891.9371F, 58.42F);
            xrLabel5.StylePriority.UseBorderDashStyle = false;
            xrLabel5.StylePriority.UseBorders = false;
            xrLabel5.Text = "Cliente";
            // 
            // xrLabel8
            // 
            xrLabel8.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Telefone") });
            xrLabel8.Dpi = 254F;
            xrLabel8.LocationFloat = new PointFloat(891.9371F, 0F);
            xrLabel8.Name = "xrLabel8";
            xrLabel8.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel8.SizeF = new SizeF(415.3962F, 58.42F);
            xrLabel8.StylePriority.UseTextAlignment = false;
            xrLabel8.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // RelacaoVendedorClientes
            // 
            Bands.AddRange(new Band[] { Detail, TopMargin, BottomMargin, GroupFooter1, GroupHeader1 });
            ComponentStorage.AddRange(new IComponent[] { objectDataSource1 });
            DataSource = objectDataSource1;
            Dpi = 254F;
            Font = new Font("Segoe UI", 10F);
            Margins = new Margins(0, 0, 0, 0);
            PageHeight = 2970;
            PageWidth = 1900;
            PaperKind = PaperKind.Custom;
            ReportUnit = ReportUnit.TenthsOfAMillimeter;
            StyleSheet.AddRange(new XRControlStyle[] { Title, FieldCaption, PageInfo, DataField });
            Version = "15.2";
            ((ISupportInitialize)objectDataSource1).EndInit();
            ((ISupportInitialize)this).EndInit();
        }
    }
}
