/*
 * Builds a DevExpress report that lists objects grouped by person, with a person selector as its
 * only parameter. The constructor lays out the bands and registers the selector in Parametros,
 * where callers can set its reference. ObterRelatorio then reads that reference, fetches the
 * matching objects through the object module service and binds them to the report before returning
 * it. SubTituloRelatorio reads the same selector state, so the title and the fetched data follow
 * one selection.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Threading.Tasks;
using DevExpress.DataAccess.ObjectBinding;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Cadastros.Objetos;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Report.Events;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels.Tipos;

namespace Otus.Modulo.Relatorios.Reports.Pessoa
{
    public class ObjetosPorPessoa : XtraReport, IRelatorioParametros, IRelatorioGeracaoAutomatica
    {
        /// <summary>
        /// Shared by the subtitle and by ObterRelatorio, so both reflect the same selection.
        /// </summary>
        private readonly SelecaoViewModel<PessoaDto> _pessoa;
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
        private FormattingRule mostrarDetalhesVeiculo;
        private XRLabel xrLabel6;
        private XRLabel xrLabel8;
        private XRLabel xrLabel9;
        private XRLabel xrLabel4;
        private XRLabel xrLabel7;
        private XRLabel xrLabel10;
        private XRLabel xrLabel11;
        private XRLabel xrLabel5;
        private SubBand Veiculo;
        private XRLabel xrLabel13;
        private XRLabel xrLabel12;
        private XRLabel xrLabel14;
        private XRLabel xrLabel17;
        private XRLabel xrLabel15;
        private XRLabel xrLabel18;
        private XRLabel xrLabel16;
        private XRLabel xrLabel19;
        private CalculatedField celulares;
        private GroupHeaderBand GroupHeader1;
        private XRLabel xrLabel1;
        private XRLabel xrLabel2;
        private XRLabel xrLabel20;
        private XRLabel xrLabel21;
        private XRLabel xrLabel3;
        private SubBand SubBand1;
        private XRRichText campoPersonalizadoItens;
        private XRLabel xrLabel28;
        private XRLabel xrLabel29;
        private XRLabel xrLabel22;
        private XRLabel xrLabel23;
        private XRLabel xrLabel24;
        private XRLabel xrLabel25;
        private XRLabel xrLabel26;
        private XRLabel xrLabel27;
       
        /// <summary>
        /// The constructor fills this with exactly one entry, the person selector.
        /// </summary>
        public IList<TipoViewModelBase> Parametros { get; protected set; } = new List<TipoViewModelBase>();
        public ObjetosPorPessoa()
        {
            InitializeComponent();
           
            // Must run after InitializeComponent; the selector's Referencia starts unset, which
            // the subtitle reports as "Todas as pessoas".
            _pessoa = new SelecaoViewModel<PessoaDto>(new SelecaoDto { Titulo = "Pessoa" }, "PessoaListaView", true);

            Parametros.Add(_pessoa);
        }

        public string TituloRelatorio { get { return "Objetos por pessoa"; } }

        public string SubTituloRelatorio
        {
            get
            {
                // An empty or null Referencia counts as no selection; otherwise the selector's
                // description text is shown.
                if (!string.IsNullOrEmpty(_pessoa.Referencia))
                    return string.Format("Pessoa: {0}", _pessoa.DescricaoReferencia);
                return "Todas as pessoas";
            }
        }

        public bool Retrato => true;

        public async Task<XtraReport> ObterRelatorio()
        {
            // The current Referencia is sent as is, even when empty, so the parameter must be set
            // before this call.
            var result  = await DadosSistema.GetService().Canal<IObjetoModuleService, Task<IEnumerable<ObjetoDto>>>(service => service.ObterObjetosPorPessoa(_pessoa.Referencia));
            // Replaces the design-time typed source with the fetched list; the bindings resolve by
            // ObjetoDto property names.
            DataSource = result;
            return this;
        }

        public string DescricaoDetalhada { get { return "Relação dos objetos por pessoa."; } }

        public bool Favorito
        {
            get { return _favorito; }
            set
            {
                _favorito = value;
                // Publishes on every assignment, including when the value is unchanged.
                DadosSistema.GetEventPublisher().Publish(new FavoritouRelatorioEvent(this, value));
            }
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
        /// Units are tenths of a millimetre at 254 dpi, so the 2159 by 2794 page is US Letter with
        /// zero margins. Rows are grouped by PessoaReferencia ascending. The vehicle sub-band
        /// starts hidden, and its formatting rule shows it only for rows where Veiculo is true.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ObjetosPorPessoa));
            this.Detail = new DetailBand();
            this.xrLabel9 = new XRLabel();
            this.xrLabel4 = new XRLabel();
            this.xrLabel11 = new XRLabel();
            this.xrLabel5 = new XRLabel();
            this.xrLabel7 = new XRLabel();
            this.xrLabel6 = new XRLabel();
            this.xrLabel10 = new XRLabel();
            this.xrLabel8 = new XRLabel();
            this.Veiculo = new SubBand();
            this.xrLabel20 = new XRLabel();
            this.xrLabel21 = new XRLabel();
            this.xrLabel13 = new XRLabel();
            this.xrLabel12 = new XRLabel();
            this.xrLabel14 = new XRLabel();
            this.xrLabel17 = new XRLabel();
            this.xrLabel15 = new XRLabel();
            this.xrLabel18 = new XRLabel();
            this.xrLabel16 = new XRLabel();
            this.xrLabel19 = new XRLabel();
            this.mostrarDetalhesVeiculo = new FormattingRule();
            this.SubBand1 = new SubBand();
            this.campoPersonalizadoItens = new XRRichText();
            this.TopMargin = new TopMarginBand();
            this.BottomMargin = new BottomMarginBand();
            this.Title = new XRControlStyle();
            this.FieldCaption = new XRControlStyle();
            this.PageInfo = new XRControlStyle();
            this.DataField = new XRControlStyle();
            this.celulares = new CalculatedField();
            this.GroupHeader1 = new GroupHeaderBand();
            this.xrLabel3 = new XRLabel();
            this.xrLabel1 = new XRLabel();
            this.xrLabel2 = new XRLabel();
            this.objectDataSource1 = new ObjectDataSource(this.components);
            this.xrLabel22 = new XRLabel();
            this.xrLabel23 = new XRLabel();
            this.xrLabel24 = new XRLabel();
            this.xrLabel25 = new XRLabel();
            this.xrLabel26 = new XRLabel();
            this.xrLabel27 = new XRLabel();
            this.xrLabel28 = new XRLabel();
            this.xrLabel29 = new XRLabel();
            ((ISupportInitialize)(this.campoPersonalizadoItens)).BeginInit();
            ((ISupportInitialize)(this.objectDataSource1)).BeginInit();
            ((ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            this.Detail.Controls.AddRange(new XRControl[] {
            this.xrLabel9,
            this.xrLabel4,
            this.xrLabel11,
            this.xrLabel5,
            this.xrLabel7,
            this.xrLabel6,
            this.xrLabel10,
            this.xrLabel8});
            this.Detail.Dpi = 254F;
            this.Detail.HeightF = 116.84F;
            this.Detail.Name = "Detail";
            this.Detail.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            this.Detail.SubBands.AddRange(new SubBand[] {
            this.Veiculo,
            this.SubBand1});
            this.Detail.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrLabel9
            // 
            this.xrLabel9.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Modelo")});
            this.xrLabel9.Dpi = 254F;
            this.xrLabel9.Font = new Font("Segoe UI", 11F);
            this.xrLabel9.LocationFloat = new PointFloat(1317.625F, 58.41996F);
            this.xrLabel9.Name = "xrLabel9";
            this.xrLabel9.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel9.SizeF = new SizeF(816.3748F, 58.41999F);
            this.xrLabel9.StylePriority.UseFont = false;
            // 
            // xrLabel4
            // 
            this.xrLabel4.Borders = BorderSide.Top;
            this.xrLabel4.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "ToTextPlacaSerial")});
            this.xrLabel4.Dpi = 254F;
            this.xrLabel4.Font = new Font("Segoe UI", 11F);
            this.xrLabel4.LocationFloat = new PointFloat(1317.625F, 0F);
            this.xrLabel4.Name = "xrLabel4";
            this.xrLabel4.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel4.SizeF = new SizeF(816.3748F, 58.42F);
            this.xrLabel4.StylePriority.UseBorders = false;
            this.xrLabel4.StylePriority.UseFont = false;
            // 
            // xrLabel11
            // 
            this.xrLabel11.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Marca")});
            this.xrLabel11.Dpi = 254F;
            this.xrLabel11.Font = new Font("Segoe UI", 11F);
            this.xrLabel11.LocationFloat = new PointFloat(227.5411F, 58.42001F);
            this.xrLabel11.Name = "xrLabel11";
            this.xrLabel11.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel11.SizeF = new SizeF(836.0834F, 58.41999F);
            this.xrLabel11.StylePriority.UseFont = false;
            // 
            // xrLabel5
            // 
            this.xrLabel5.Borders = BorderSide.Top;
            this.xrLabel5.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Descricao")});
            this.xrLabel5.Dpi = 254F;
            this.xrLabel5.Font = new Font("Segoe UI", 11F);
            this.xrLabel5.LocationFloat = new PointFloat(227.5411F, 7.629395E-06F);
            this.xrLabel5.Name = "xrLabel5";
            this.xrLabel5.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel5.SizeF = new SizeF(836.0834F, 58.41999F);
            this.xrLabel5.StylePriority.UseBorders = false;
            this.xrLabel5.StylePriority.UseFont = false;
            // 
            // xrLabel7
            // 
            this.xrLabel7.Borders = BorderSide.Top;
            this.xrLabel7.Dpi = 254F;
            this.xrLabel7.Font = new Font("Segoe UI Semibold", 11F);
            this.xrLabel7.LocationFloat = new PointFloat(13.22945F, 0F);
            this.xrLabel7.Name = "xrLabel7";
            this.xrLabel7.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel7.SizeF = new SizeF(214.3117F, 58.42F);
            this.xrLabel7.StylePriority.UseBorders = false;
            this.xrLabel7.StylePriority.UseFont = false;
            this.xrLabel7.StylePriority.UseTextAlignment = false;
            this.xrLabel7.Text = "Descrição:";
            this.xrLabel7.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrLabel6
            // 
            this.xrLabel6.Borders = BorderSide.Top;
            this.xrLabel6.Dpi = 254F;
            this.xrLabel6.Font = new Font("Segoe UI Semibold", 11F);
            this.xrLabel6.LocationFloat = new PointFloat(1063.625F, 0F);
            this.xrLabel6.Name = "xrLabel6";
            this.xrLabel6.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel6.SizeF = new SizeF(254.0007F, 58.42F);
            this.xrLabel6.StylePriority.UseBorders = false;
            this.xrLabel6.StylePriority.UseFont = false;
            this.xrLabel6.Text = "Placa/Serial:";
            // 
            // xrLabel10
            // 
            this.xrLabel10.Borders = BorderSide.None;
            this.xrLabel10.Dpi = 254F;
            this.xrLabel10.Font = new Font("Segoe UI Semibold", 11F);
            this.xrLabel10.LocationFloat = new PointFloat(13.22945F, 58.42F);
            this.xrLabel10.Name = "xrLabel10";
            this.xrLabel10.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel10.SizeF = new SizeF(214.3117F, 58.42F);
            this.xrLabel10.StylePriority.UseBorders = false;
            this.xrLabel10.StylePriority.UseFont = false;
            this.xrLabel10.StylePriority.UseTextAlignment = false;
            this.xrLabel10.Text = "Marca:";
            this.xrLabel10.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrLabel8
            // 
            this.xrLabel8.Borders = BorderSide.None;
            this.xrLabel8.Dpi = 254F;
            this.xrLabel8.Font = new Font("Segoe UI Semibold", 11F);
            this.xrLabel8.LocationFloat = new PointFloat(1063.625F, 58.42001F);
            this.xrLabel8.Name = "xrLabel8";
            this.xrLabel8.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel8.SizeF = new SizeF(254.0007F, 58.41999F);
            this.xrLabel8.StylePriority.UseBorders = false;
            this.xrLabel8.StylePriority.UseFont = false;
            this.xrLabel8.Text = "Modelo:";
            // 
            // Veiculo
            // 
            this.Veiculo.Controls.AddRange(new XRControl[] {
            this.xrLabel28,
            this.xrLabel29,
            this.xrLabel22,
            this.xrLabel23,
            this.xrLabel24,
            this.xrLabel25,
            this.xrLabel26,
            this.xrLabel27,
            this.xrLabel20,
            this.xrLabel21,
            this.xrLabel13,
            this.xrLabel12,
            this.xrLabel14,
            this.xrLabel17,
            this.xrLabel15,
            this.xrLabel18,
            this.xrLabel16,
            this.xrLabel19});
            this.Veiculo.Dpi = 254F;
            this.Veiculo.FormattingRules.Add(this.mostrarDetalhesVeiculo);
            this.Veiculo.HeightF = 175.2599F;
            this.Veiculo.Name = "Veiculo";
            this.Veiculo.Visible = false;
            // 
            // xrLabel20
            // 
            this.xrLabel20.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "TipoCombustivel.Descricao")});
            this.xrLabel20.Dpi = 254F;
            this.xrLabel20.Font = new Font("Segoe UI", 11F);
            this.xrLabel20.LocationFloat = new PointFloat(1617.198F, 58.41995F);
            this.xrLabel20.Name = "xrLabel20";
            this.xrLabel20.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel20.SizeF = new SizeF(516.8019F, 58.42F);
            this.xrLabel20.StylePriority.UseFont = false;
            // 
            // xrLabel21
            // 
            this.xrLabel21.Dpi = 254F;
            this.xrLabel21.Font = new Font("Segoe UI Semibold", 11F);
            this.xrLabel21.LocationFloat = new PointFloat(1359.958F, 58.41996F);
            this.xrLabel21.Name = "xrLabel21";
            this.xrLabel21.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel21.SizeF = new SizeF(257.2396F, 58.41999F);
            this.xrLabel21.StylePriority.UseFont = false;
            this.xrLabel21.Text = "Combustível:";
            // 
            // xrLabel13
            // 
            this.xrLabel13.Dpi = 254F;
            this.xrLabel13.Font = new Font("Segoe UI Semibold", 11F);
            this.xrLabel13.LocationFloat = new PointFloat(13.22945F, 0F);
            this.xrLabel13.Name = "xrLabel13";
            this.xrLabel13.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel13.SizeF = new SizeF(214.3117F, 58.41999F);
            this.xrLabel13.StylePriority.UseFont = false;
            this.xrLabel13.Text = "Renavam:";
            // 
            // xrLabel12
            // 
            this.xrLabel12.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Renavam")});
            this.xrLabel12.Dpi = 254F;
            this.xrLabel12.Font = new Font("Segoe UI", 11F);
            this.xrLabel12.LocationFloat = new PointFloat(227.5411F, 0F);
            this.xrLabel12.Name = "xrLabel12";
            this.xrLabel12.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel12.SizeF = new SizeF(836.0833F, 58.42F);
            this.xrLabel12.StylePriority.UseFont = false;
            // 
            // xrLabel14
            // 
            this.xrLabel14.Dpi = 254F;
            this.xrLabel14.Font = new Font("Segoe UI Semibold", 11F);
            this.xrLabel14.LocationFloat = new PointFloat(13.22945F, 58.41996F);
            this.xrLabel14.Name = "xrLabel14";
            this.xrLabel14.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel14.SizeF = new SizeF(214.3117F, 58.41999F);
            this.xrLabel14.StylePriority.UseFont = false;
            this.xrLabel14.Text = "Chassi:";
            // 
            // xrLabel17
            // 
            this.xrLabel17.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Chassi")});
            this.xrLabel17.Dpi = 254F;
            this.xrLabel17.Font = new Font("Segoe UI", 11F);
            this.xrLabel17.LocationFloat = new PointFloat(227.5411F, 58.41996F);
            this.xrLabel17.Name = "xrLabel17";
            this.xrLabel17.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel17.SizeF = new SizeF(836.0833F, 58.42F);
            this.xrLabel17.StylePriority.UseFont = false;
            // 
            // xrLabel15
            // 
            this.xrLabel15.Dpi = 254F;
            this.xrLabel15.Font = new Font("Segoe UI Semibold", 11F);
            this.xrLabel15.LocationFloat = new PointFloat(1063.625F, 0F);
            this.xrLabel15.Name = "xrLabel15";
            this.xrLabel15.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel15.SizeF = new SizeF(137.5839F, 58.41999F);
            this.xrLabel15.StylePriority.UseFont = false;
            this.xrLabel15.Text = "Cor:";
            // 
            // xrLabel18
            // 
            this.xrLabel18.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Cor")});
            this.xrLabel18.Dpi = 254F;
            this.xrLabel18.Font = new Font("Segoe UI", 11F);
            this.xrLabel18.LocationFloat = new PointFloat(1201.208F, 0F);
            this.xrLabel18.Name = "xrLabel18";
            this.xrLabel18.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel18.SizeF = new SizeF(932.7916F, 58.42F);
            this.xrLabel18.StylePriority.UseFont = false;
            // 
            // xrLabel16
            // 
            this.xrLabel16.Dpi = 254F;
            this.xrLabel16.Font = new Font("Segoe UI Semibold", 11F);
            this.xrLabel16.LocationFloat = new PointFloat(1063.624F, 58.41996F);
            this.xrLabel16.Name = "xrLabel16";
            this.xrLabel16.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel16.SizeF = new SizeF(137.584F, 58.41999F);
            this.xrLabel16.StylePriority.UseFont = false;
            this.xrLabel16.Text = "Ano:";
            // 
            // xrLabel19
            // 
            this.xrLabel19.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "AnoFabricacao")});
            this.xrLabel19.Dpi = 254F;
            this.xrLabel19.Font = new Font("Segoe UI", 11F);
            this.xrLabel19.LocationFloat = new PointFloat(1201.208F, 58.41996F);
            this.xrLabel19.Name = "xrLabel19";
            this.xrLabel19.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel19.SizeF = new SizeF(158.7501F, 58.42F);
            this.xrLabel19.StylePriority.UseFont = false;
            // 
            // mostrarDetalhesVeiculo
            // 
            this.mostrarDetalhesVeiculo.Condition = "[Veiculo] == True";
            this.mostrarDetalhesVeiculo.Formatting.Visible = DefaultBoolean.True;
            this.mostrarDetalhesVeiculo.Name = "mostrarDetalhesVeiculo";
            // 
            // SubBand1
            // 
            this.SubBand1.Controls.AddRange(new XRControl[] {
            this.campoPersonalizadoItens});
            this.SubBand1.Dpi = 254F;
            this.SubBand1.HeightF = 5.291667F;
            this.SubBand1.Name = "SubBand1";
            // 
            // campoPersonalizadoItens
            // 
            this.campoPersonalizadoItens.CanShrink = true;
            this.campoPersonalizadoItens.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Rtf", null, "Personalizado.CamposToText")});
            this.campoPersonalizadoItens.Dpi = 254F;
            this.campoPersonalizadoItens.Font = new Font("Segoe UI", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.campoPersonalizadoItens.LocationFloat = new PointFloat(13.22945F, 0F);
            this.campoPersonalizadoItens.Name = "campoPersonalizadoItens";
            this.campoPersonalizadoItens.Padding = new PaddingInfo(5, 15, 0, 0, 254F);
            this.campoPersonalizadoItens.SerializableRtfString = resources.GetString("campoPersonalizadoItens.SerializableRtfString");
            this.campoPersonalizadoItens.SizeF = new SizeF(2120.77F, 5.291667F);
            this.campoPersonalizadoItens.StylePriority.UseFont = false;
            this.campoPersonalizadoItens.StylePriority.UsePadding = false;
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
            // Title
            // 
            this.Title.BackColor = Color.Transparent;
            this.Title.BorderColor = Color.Black;
            this.Title.Borders = BorderSide.None;
            this.Title.BorderWidth = 1F;
            this.Title.Font = new Font("Times New Roman", 20F, FontStyle.Bold);
            this.Title.ForeColor = Color.Maroon;
            this.Title.Name = "Title";
            // 
            // FieldCaption
            // 
            this.FieldCaption.BackColor = Color.Transparent;
            this.FieldCaption.BorderColor = Color.Black;
            this.FieldCaption.Borders = BorderSide.None;
            this.FieldCaption.BorderWidth = 1F;
            this.FieldCaption.Font = new Font("Arial", 10F, FontStyle.Bold);
            this.FieldCaption.ForeColor = Color.Maroon;
            this.FieldCaption.Name = "FieldCaption";
            // 
            // PageInfo
            // 
            this.PageInfo.BackColor = Color.Transparent;
            this.PageInfo.BorderColor = Color.Black;
            this.PageInfo.Borders = BorderSide.None;
            this.PageInfo.BorderWidth = 1F;
            this.PageInfo.Font = new Font("Times New Roman", 10F, FontStyle.Bold);
            this.PageInfo.ForeColor = Color.Black;
            this.PageInfo.Name = "PageInfo";
            // 
            // DataField
            // 
            this.DataField.BackColor = Color.Transparent;
            this.DataField.BorderColor = Color.Black;
            this.DataField.Borders = BorderSide.None;
            this.DataField.BorderWidth = 1F;
            this.DataField.Font = new Font("Times New Roman", 10F);
            this.DataField.ForeColor = Color.Black;
            this.DataField.Name = "DataField";
            this.DataField.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            // 
            // celulares
            // 
            this.celulares.DataMember = "Itens";
            this.celulares.Expression = "[Pessoa.Celulares.Numero]";
            this.celulares.FieldType = FieldType.String;
            this.celulares.Name = "celulares";
            // 
            // GroupHeader1
            // 
            this.GroupHeader1.Controls.AddRange(new XRControl[] {
            this.xrLabel3,
            this.xrLabel1,
            this.xrLabel2});
            this.GroupHeader1.Dpi = 254F;
            this.GroupHeader1.GroupFields.AddRange(new GroupField[] {
            new GroupField("PessoaReferencia", XRColumnSortOrder.Ascending)});
            this.GroupHeader1.HeightF = 116.84F;
            this.GroupHeader1.Name = "GroupHeader1";
            // 
            // xrLabel3
            // 
            this.xrLabel3.BorderDashStyle = BorderDashStyle.Dot;
            this.xrLabel3.Borders = BorderSide.Bottom;
            this.xrLabel3.Dpi = 254F;
            this.xrLabel3.Font = new Font("Segoe UI Semibold", 11F);
            this.xrLabel3.LocationFloat = new PointFloat(13.22945F, 58.42001F);
            this.xrLabel3.Name = "xrLabel3";
            this.xrLabel3.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel3.SizeF = new SizeF(2120.771F, 58.41999F);
            this.xrLabel3.StylePriority.UseBorderDashStyle = false;
            this.xrLabel3.StylePriority.UseBorders = false;
            this.xrLabel3.StylePriority.UseFont = false;
            this.xrLabel3.StylePriority.UseTextAlignment = false;
            this.xrLabel3.Text = "Objetos";
            this.xrLabel3.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrLabel1
            // 
            this.xrLabel1.BorderDashStyle = BorderDashStyle.Solid;
            this.xrLabel1.Borders = ((BorderSide)((BorderSide.Top | BorderSide.Bottom)));
            this.xrLabel1.Dpi = 254F;
            this.xrLabel1.Font = new Font("Segoe UI Semibold", 11F, FontStyle.Bold);
            this.xrLabel1.LocationFloat = new PointFloat(13.22945F, 0F);
            this.xrLabel1.Name = "xrLabel1";
            this.xrLabel1.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel1.SizeF = new SizeF(193.145F, 58.42F);
            this.xrLabel1.StylePriority.UseBorderDashStyle = false;
            this.xrLabel1.StylePriority.UseBorders = false;
            this.xrLabel1.StylePriority.UseFont = false;
            this.xrLabel1.Text = "Pessoa:";
            // 
            // xrLabel2
            // 
            this.xrLabel2.BorderDashStyle = BorderDashStyle.Solid;
            this.xrLabel2.Borders = ((BorderSide)((BorderSide.Top | BorderSide.Bottom)));
            this.xrLabel2.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "PessoaNome")});
            this.xrLabel2.Dpi = 254F;
            this.xrLabel2.Font = new Font("Segoe UI", 11F, FontStyle.Bold);
            this.xrLabel2.LocationFloat = new PointFloat(206.3744F, 0F);
            this.xrLabel2.Name = "xrLabel2";
            this.xrLabel2.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel2.SizeF = new SizeF(1927.626F, 58.42F);
            this.xrLabel2.StylePriority.UseBorderDashStyle = false;
            this.xrLabel2.StylePriority.UseBorders = false;
            this.xrLabel2.StylePriority.UseFont = false;
            // 
            // objectDataSource1
            // 
            this.objectDataSource1.DataSource = typeof(ObjetoDto);
            this.objectDataSource1.Name = "objectDataSource1";
            // 
            // xrLabel22
            // 
            this.xrLabel22.Dpi = 254F;
            this.xrLabel22.Font = new Font("Segoe UI Semibold", 11F);
            this.xrLabel22.LocationFloat = new PointFloat(13.23054F, 116.84F);
            this.xrLabel22.Name = "xrLabel22";
            this.xrLabel22.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel22.SizeF = new SizeF(214.3117F, 58.41999F);
            this.xrLabel22.StylePriority.UseFont = false;
            this.xrLabel22.Text = "Cilindrada:";
            // 
            // xrLabel23
            // 
            this.xrLabel23.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Cilindrada")});
            this.xrLabel23.Dpi = 254F;
            this.xrLabel23.Font = new Font("Segoe UI", 11F);
            this.xrLabel23.LocationFloat = new PointFloat(227.5422F, 116.8399F);
            this.xrLabel23.Name = "xrLabel23";
            this.xrLabel23.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel23.SizeF = new SizeF(171.978F, 58.42001F);
            this.xrLabel23.StylePriority.UseFont = false;
            // 
            // xrLabel24
            // 
            this.xrLabel24.Dpi = 254F;
            this.xrLabel24.Font = new Font("Segoe UI Semibold", 11F);
            this.xrLabel24.LocationFloat = new PointFloat(399.5202F, 116.8399F);
            this.xrLabel24.Name = "xrLabel24";
            this.xrLabel24.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel24.SizeF = new SizeF(185.209F, 58.41999F);
            this.xrLabel24.StylePriority.UseFont = false;
            this.xrLabel24.Text = "Potência:";
            // 
            // xrLabel25
            // 
            this.xrLabel25.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Potencia")});
            this.xrLabel25.Dpi = 254F;
            this.xrLabel25.Font = new Font("Segoe UI", 11F);
            this.xrLabel25.LocationFloat = new PointFloat(584.7292F, 116.8399F);
            this.xrLabel25.Name = "xrLabel25";
            this.xrLabel25.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel25.SizeF = new SizeF(177.271F, 58.41999F);
            this.xrLabel25.StylePriority.UseFont = false;
            // 
            // xrLabel26
            // 
            this.xrLabel26.Dpi = 254F;
            this.xrLabel26.Font = new Font("Segoe UI Semibold", 11F);
            this.xrLabel26.LocationFloat = new PointFloat(762.0002F, 116.8399F);
            this.xrLabel26.Name = "xrLabel26";
            this.xrLabel26.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel26.SizeF = new SizeF(143.4688F, 58.41999F);
            this.xrLabel26.StylePriority.UseFont = false;
            this.xrLabel26.Text = "Motor:";
            // 
            // xrLabel27
            // 
            this.xrLabel27.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Motor")});
            this.xrLabel27.Dpi = 254F;
            this.xrLabel27.Font = new Font("Segoe UI", 11F);
            this.xrLabel27.LocationFloat = new PointFloat(905.4691F, 116.8399F);
            this.xrLabel27.Name = "xrLabel27";
            this.xrLabel27.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel27.SizeF = new SizeF(711.7287F, 58.41999F);
            this.xrLabel27.StylePriority.UseFont = false;
            // 
            // xrLabel28
            // 
            this.xrLabel28.Dpi = 254F;
            this.xrLabel28.Font = new Font("Segoe UI Semibold", 11F);
            this.xrLabel28.LocationFloat = new PointFloat(1617.198F, 116.8399F);
            this.xrLabel28.Name = "xrLabel28";
            this.xrLabel28.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel28.SizeF = new SizeF(215.5002F, 58.41999F);
            this.xrLabel28.StylePriority.UseFont = false;
            this.xrLabel28.Text = "Segmento:";
            // 
            // xrLabel29
            // 
            this.xrLabel29.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Segmento")});
            this.xrLabel29.Dpi = 254F;
            this.xrLabel29.Font = new Font("Segoe UI", 11F);
            this.xrLabel29.LocationFloat = new PointFloat(1832.698F, 116.8399F);
            this.xrLabel29.Name = "xrLabel29";
            this.xrLabel29.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel29.SizeF = new SizeF(301.3013F, 58.42002F);
            this.xrLabel29.StylePriority.UseFont = false;
            // 
            // ObjetosPorPessoa
            // 
            this.Bands.AddRange(new Band[] {
            this.Detail,
            this.TopMargin,
            this.BottomMargin,
            this.GroupHeader1});
            this.CalculatedFields.AddRange(new CalculatedField[] {
            this.celulares});
            this.ComponentStorage.AddRange(new IComponent[] {
            this.objectDataSource1});
            this.DataSource = this.objectDataSource1;
            this.Dpi = 254F;
            this.Font = new Font("Segoe UI", 10F);
            this.FormattingRuleSheet.AddRange(new FormattingRule[] {
            this.mostrarDetalhesVeiculo});
            this.Margins = new Margins(0, 0, 0, 0);
            this.PageHeight = 2794;
            this.PageWidth = 2159;
            this.ReportUnit = ReportUnit.TenthsOfAMillimeter;
            this.StyleSheet.AddRange(new XRControlStyle[] {
            this.Title,
            this.FieldCaption,
            this.PageInfo,
            this.DataField});
            this.Version = "15.2";
            ((ISupportInitialize)(this.campoPersonalizadoItens)).EndInit();
            ((ISupportInitialize)(this.objectDataSource1)).EndInit();
            ((ISupportInitialize)(this)).EndInit();
        }
    }
}
