/*
 * Defines a DevExpress report that lists products and services in four columns: active flag, code,
 * description and whether the key is valid. A single yes/no parameter, created in the constructor,
 * is exposed through Parametros. The same parameter drives both the subtitle and the filter sent
 * to the module service. ObterRelatorio must run after that value is set, because it reads the
 * value at call time and replaces the design-time data source with the fetched rows.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Report.Events;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels.Tipos;

namespace Otus.Modulo.Relatorios.Reports.ProdutoServico
{
    public class IntegridadeEstoque : XtraReport, IRelatorioParametros, IViewModelItemImprimirRelatorio, IViewModelImprimir, IDisposable, IRelatorioGeracaoAutomatica
    {
        /// <summary>
        /// The only report parameter; SubTituloRelatorio and ObterRelatorio both read its Valor.
        /// </summary>
        private readonly BoleanoViewModel _somenteInvalidos;
        private bool _favorito;
        private IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private BindingSource bindingSource1;
        private XRLabel xrLabel4;
        private XRLabel xrLabel3;
        private XRLabel xrLabel2;
        private XRLabel xrLabel1;
        private CalculatedField ativoToText;
        private CalculatedField chaveValidaToText;
        private FormattingRule isChaveValida;
        private FormattingRule isChaveInvalida;
        private GroupHeaderBand GroupHeader1;
        private XRLabel xrLabel8;
        private XRLabel xrLabel7;
        private XRLabel xrLabel6;
        private XRLabel xrLabel5;

        /// <summary>
        /// After construction this list holds just _somenteInvalidos.
        /// </summary>
        public System.Collections.Generic.IList<TipoViewModelBase> Parametros { get; protected set; } = new System.Collections.Generic.List<TipoViewModelBase>();

        public IntegridadeEstoque()
        {
            this.InitializeComponent();
            this._somenteInvalidos = new BoleanoViewModel(new BoleanoDto()
            {
                Titulo = "Somente produtos e serviços com chave inválida"
            }, "");
            this.Parametros.Add((TipoViewModelBase) this._somenteInvalidos);
        }

        public string TituloRelatorio
        {
            get
            {
                return "Integridade do estoque";
            }
        }

        public string SubTituloRelatorio
        {
            get
            {
                // The null-conditional covers a missing view model; a null or false Valor both
                // give the "all" subtitle, and only true narrows it.
                bool? valor = this._somenteInvalidos?.Valor;
                if (!valor.HasValue || !valor.Value)
                    return "Todos os produtos e serviços";
                return "Produtos e serviços com chave inválida";
            }
        }

        public string DescricaoDetalhada
        {
            get
            {
                return "Lista de produtos e serviços com a indicação de integridade da chave do PAF";
            }
        }

        public bool Favorito
        {
            get
            {
                return this._favorito;
            }
            set
            {
                this._favorito = value;
                // Publishes on every assignment, even when the value does not change.
                DadosSistema.GetEventPublisher().Publish<FavoritouRelatorioEvent>(new FavoritouRelatorioEvent((XtraReport) this, value));
            }
        }

        public bool Retrato
        {
            get
            {
                return true;
            }
        }

        public async Task<XtraReport> ObterRelatorio()
        {
            // Overwrites the design-time binding source with the service result, so column
            // bindings resolve against RelatorioIntegridadeEstoqueDto properties; each call
            // queries again.
            this.DataSource = (object) await DadosSistema.GetService().Canal<IProdutoServicoRelatorioModuleService, Task<System.Collections.Generic.IEnumerable<RelatorioIntegridadeEstoqueDto>>>((Func<IProdutoServicoRelatorioModuleService, Task<System.Collections.Generic.IEnumerable<RelatorioIntegridadeEstoqueDto>>>) (service => service.ObterDadosRelatorioIntegridadeEstoque(this._somenteInvalidos.Valor)));
            return (XtraReport) this;
        }

        protected override void Dispose(bool disposing)
        {
            // components owns bindingSource1, so disposing it releases that binding source too.
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Units are tenths of a millimetre. Columns start at 0, 182.5625, 555.625 and 1717.438, so
        /// the widths add to about 1900, the PageWidth. Header labels reuse those positions.
        /// Calculated fields turn Ativo and ChaveValida into Sim/Não. isChaveInvalida paints a row
        /// RosyBrown whenever ChaveValida is not True.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = (IContainer) new System.ComponentModel.Container();
            this.Detail = new DetailBand();
            this.xrLabel4 = new XRLabel();
            this.xrLabel3 = new XRLabel();
            this.xrLabel2 = new XRLabel();
            this.xrLabel1 = new XRLabel();
            this.TopMargin = new TopMarginBand();
            this.BottomMargin = new BottomMarginBand();
            this.bindingSource1 = new BindingSource(this.components);
            this.ativoToText = new CalculatedField();
            this.chaveValidaToText = new CalculatedField();
            this.isChaveValida = new FormattingRule();
            this.isChaveInvalida = new FormattingRule();
            this.GroupHeader1 = new GroupHeaderBand();
            this.xrLabel5 = new XRLabel();
            this.xrLabel6 = new XRLabel();
            this.xrLabel7 = new XRLabel();
            this.xrLabel8 = new XRLabel();
            ((ISupportInitialize) this.bindingSource1).BeginInit();
            ((ISupportInitialize) this).BeginInit();
            this.Detail.Controls.AddRange(new XRControl[]
            {
                (XRControl) this.xrLabel4,
                (XRControl) this.xrLabel3,
                (XRControl) this.xrLabel2,
                (XRControl) this.xrLabel1
            });
            this.Detail.Dpi = 254f;
            this.Detail.Font = new System.Drawing.Font("Segoe UI", 10f);
            this.Detail.FormattingRules.Add(this.isChaveInvalida);
            this.Detail.FormattingRules.Add(this.isChaveValida);
            this.Detail.HeightF = 58.42f;
            this.Detail.Name = "Detail";
            this.Detail.Padding = new PaddingInfo(0, 0, 0, 0, 254f);
            this.Detail.StylePriority.UseFont = false;
            this.Detail.TextAlignment = TextAlignment.TopLeft;
            this.xrLabel4.BorderDashStyle = BorderDashStyle.Dash;
            this.xrLabel4.Borders = BorderSide.Bottom;
            this.xrLabel4.DataBindings.AddRange(new XRBinding[1]
            {
                new XRBinding("Text", (object) null, "chaveValidaToText")
            });
            this.xrLabel4.Dpi = 254f;
            this.xrLabel4.LocationFloat = new DevExpress.Utils.PointFloat(1717.438f, 0.0f);
            this.xrLabel4.Name = "xrLabel4";
            this.xrLabel4.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            this.xrLabel4.SizeF = new System.Drawing.SizeF(182.5625f, 58.42f);
            this.xrLabel4.StylePriority.UseBorderDashStyle = false;
            this.xrLabel4.StylePriority.UseBorders = false;
            this.xrLabel4.StylePriority.UseTextAlignment = false;
            this.xrLabel4.TextAlignment = TextAlignment.MiddleCenter;
            this.xrLabel3.BorderDashStyle = BorderDashStyle.Dash;
            this.xrLabel3.Borders = BorderSide.Bottom;
            this.xrLabel3.DataBindings.AddRange(new XRBinding[1]
            {
                new XRBinding("Text", (object) null, "ativoToText")
            });
            this.xrLabel3.Dpi = 254f;
            this.xrLabel3.LocationFloat = new DevExpress.Utils.PointFloat(0.0f, 0.0f);
            this.xrLabel3.Name = "xrLabel3";
            this.xrLabel3.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            this.xrLabel3.SizeF = new System.Drawing.SizeF(182.5625f, 58.42f);
            this.xrLabel3.StylePriority.UseBorderDashStyle = false;
            this.xrLabel3.StylePriority.UseBorders = false;
            this.xrLabel3.StylePriority.UseTextAlignment = false;
            this.xrLabel3.TextAlignment = TextAlignment.MiddleCenter;
            this.xrLabel2.BorderDashStyle = BorderDashStyle.Dash;
            this.xrLabel2.Borders = BorderSide.Bottom;
            this.xrLabel2.DataBindings.AddRange(new XRBinding[1]
            {
                new XRBinding("Text", (object) null, "Descricao")
            });
            this.xrLabel2.Dpi = 254f;
            this.xrLabel2.LocationFloat = new DevExpress.Utils.PointFloat(555.625f, 0.0f);
            this.xrLabel2.Name = "xrLabel2";
            this.xrLabel2.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            this.xrLabel2.SizeF = new System.Drawing.SizeF(1161.813f, 58.42f);
            this.xrLabel2.StylePriority.UseBorderDashStyle = false;
            this.xrLabel2.StylePriority.UseBorders = false;
            this.xrLabel2.StylePriority.UseTextAlignment = false;
            this.xrLabel2.Text = "xrLabel2";
            this.xrLabel2.TextAlignment = TextAlignment.MiddleLeft;
            this.xrLabel1.BorderDashStyle = BorderDashStyle.Dash;
            this.xrLabel1.Borders = BorderSide.Bottom;
            this.xrLabel1.DataBindings.AddRange(new XRBinding[1]
            {
                new XRBinding("Text", (object) null, "Codigo")
            });
            this.xrLabel1.Dpi = 254f;
            this.xrLabel1.LocationFloat = new DevExpress.Utils.PointFloat(182.5625f, 0.0f);
            this.xrLabel1.Name = "xrLabel1";
            this.xrLabel1.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            this.xrLabel1.SizeF = new System.Drawing.SizeF(373.0625f, 58.42f);
            this.xrLabel1.StylePriority.UseBorderDashStyle = false;
            this.xrLabel1.StylePriority.UseBorders = false;
            this.xrLabel1.StylePriority.UseTextAlignment = false;
            this.xrLabel1.Text = "xrLabel1";
            this.xrLabel1.TextAlignment = TextAlignment.MiddleCenter;
            this.TopMargin.Dpi = 254f;
            this.TopMargin.HeightF = 0.0f;
            this.TopMargin.Name = "TopMargin";
            this.TopMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254f);
            this.TopMargin.TextAlignment = TextAlignment.TopLeft;
            this.BottomMargin.Dpi = 254f;
            this.BottomMargin.HeightF = 0.0f;
            this.BottomMargin.Name = "BottomMargin";
            this.BottomMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254f);
            this.BottomMargin.TextAlignment = TextAlignment.TopLeft;
            this.bindingSource1.DataSource = (object) typeof (RelatorioIntegridadeEstoqueDto);
            this.ativoToText.Expression = "Iif([Ativo] == True, 'Sim', 'Não')";
            this.ativoToText.Name = "ativoToText";
            this.chaveValidaToText.Expression = "Iif([ChaveValida] == True, 'Sim', 'Não')";
            this.chaveValidaToText.Name = "chaveValidaToText";
            this.isChaveValida.Condition = "[ChaveValida] == True";
            this.isChaveValida.Name = "isChaveValida";
            this.isChaveInvalida.Condition = "[ChaveValida] != True";
            ((BrickStyle) this.isChaveInvalida.Formatting).BackColor = System.Drawing.Color.RosyBrown;
            this.isChaveInvalida.Name = "isChaveInvalida";
            this.GroupHeader1.Controls.AddRange(new XRControl[]
            {
                (XRControl) this.xrLabel8,
                (XRControl) this.xrLabel7,
                (XRControl) this.xrLabel6,
                (XRControl) this.xrLabel5
            });
            this.GroupHeader1.Dpi = 254f;
            this.GroupHeader1.Font = new System.Drawing.Font("Segoe UI Semibold", 10f);
            this.GroupHeader1.HeightF = 58.42001f;
            this.GroupHeader1.Name = "GroupHeader1";
            this.GroupHeader1.StylePriority.UseFont = false;
            this.xrLabel5.Borders = BorderSide.Bottom;
            this.xrLabel5.Dpi = 254f;
            this.xrLabel5.LocationFloat = new DevExpress.Utils.PointFloat(0.0f, 0.0f);
            this.xrLabel5.Name = "xrLabel5";
            this.xrLabel5.Padding = new PaddingInfo(2, 2, 0, 0, 96f);
            this.xrLabel5.SizeF = new System.Drawing.SizeF(182.5625f, 58.42f);
            this.xrLabel5.StylePriority.UseBorders = false;
            this.xrLabel5.StylePriority.UseTextAlignment = false;
            this.xrLabel5.Text = "Ativo";
            this.xrLabel5.TextAlignment = TextAlignment.MiddleCenter;
            this.xrLabel6.Borders = BorderSide.Bottom;
            this.xrLabel6.Dpi = 254f;
            this.xrLabel6.LocationFloat = new DevExpress.Utils.PointFloat(182.5625f, 0.0f);
            this.xrLabel6.Name = "xrLabel6";
            this.xrLabel6.Padding = new PaddingInfo(2, 2, 0, 0, 96f);
            this.xrLabel6.SizeF = new System.Drawing.SizeF(373.0625f, 58.42f);
            this.xrLabel6.StylePriority.UseBorders = false;
            this.xrLabel6.StylePriority.UseTextAlignment = false;
            this.xrLabel6.Text = "Código";
            this.xrLabel6.TextAlignment = TextAlignment.MiddleCenter;
            this.xrLabel7.Borders = BorderSide.Bottom;
            this.xrLabel7.Dpi = 254f;
            this.xrLabel7.LocationFloat = new DevExpress.Utils.PointFloat(555.625f, 0.0f);
            this.xrLabel7.Name = "xrLabel7";
            this.xrLabel7.Padding = new PaddingInfo(2, 2, 0, 0, 96f);
            this.xrLabel7.SizeF = new System.Drawing.SizeF(1161.813f, 58.42f);
            this.xrLabel7.StylePriority.UseBorders = false;
            this.xrLabel7.StylePriority.UseTextAlignment = false;
            this.xrLabel7.Text = "Descrição";
            this.xrLabel7.TextAlignment = TextAlignment.MiddleLeft;
            this.xrLabel8.Borders = BorderSide.Bottom;
            this.xrLabel8.Dpi = 254f;
            this.xrLabel8.LocationFloat = new DevExpress.Utils.PointFloat(1717.438f, 0.0f);
            this.xrLabel8.Name = "xrLabel8";
            this.xrLabel8.Padding = new PaddingInfo(2, 2, 0, 0, 96f);
            this.xrLabel8.SizeF = new System.Drawing.SizeF(182.562f, 58.42001f);
            this.xrLabel8.StylePriority.UseBorders = false;
            this.xrLabel8.StylePriority.UseTextAlignment = false;
            this.xrLabel8.Text = "Válido";
            this.xrLabel8.TextAlignment = TextAlignment.MiddleCenter;
            this.Bands.AddRange(new Band[]
            {
                (Band) this.Detail,
                (Band) this.TopMargin,
                (Band) this.BottomMargin,
                (Band) this.GroupHeader1
            });
            this.CalculatedFields.AddRange(new CalculatedField[]
            {
                this.ativoToText,
                this.chaveValidaToText
            });
            this.DataSource = (object) this.bindingSource1;
            this.Dpi = 254f;
            this.FormattingRuleSheet.AddRange(new FormattingRule[]
            {
                this.isChaveValida,
                this.isChaveInvalida
            });
            this.Margins = new System.Drawing.Printing.Margins(0, 0, 0, 0);
            this.PageHeight = 2970;
            this.PageWidth = 1900;
            this.PaperKind = System.Drawing.Printing.PaperKind.Custom;
            this.ReportUnit = DevExpress.XtraReports.UI.ReportUnit.TenthsOfAMillimeter;
            this.Version = "15.2";
            ((ISupportInitialize) this.bindingSource1).EndInit();
            ((ISupportInitialize) this).EndInit();
        }
    }
}
