/*
 * Builds a paged report that lists, for one selected item, the rows returned by a report service,
 * each with internal code, description and quantity. The constructor creates two parameter view
 * models and adds them to Parametros: an item picker that accepts only three product types, and an
 * ordering combo box. ObterRelatorio reads both parameters. It validates the pick, fetches the
 * rows asynchronously, sorts them by the chosen option and binds them as the report's data.
 * InitializeComponent lays out a header band and a detail band whose labels bind to
 * MateriaPrimaRelatorioDto fields.
 */
using DevExpress.XtraReports.UI;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels.Tipos;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Otus.Infraestrutura.Interfaces;
using Task = System.Threading.Tasks.Task;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Report.Events;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Application.Main.Dto.Industrias.FichasTecnicas;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.Relatorios.Reports.Industria
{
    public class ProdutosPorMateriaPrima : XtraReport, IRelatorioParametros
    {
        #region Campos

        private readonly SelecaoProdutoServicoEmpresaViewModel _produtoProduzido;
        private readonly ComboBoxViewModel _ordenacoesComboBox;
        private bool _favorito;

        #endregion

        public  ProdutosPorMateriaPrima()
        {
            InitializeComponent();

            _produtoProduzido = new SelecaoProdutoServicoEmpresaViewModel(new SelecaoDto
            {
                Titulo = "Matéria-prima"
            }, "ProdutoServicoListaView", produto =>
            {
                // Only Produto, ProdutoProduzido and Servico items pass this check; picking any
                // other type throws with this message.
                if (produto.ProdutoServico.Tipo != TipoProdutoServico.Produto &&
                    produto.ProdutoServico.Tipo != TipoProdutoServico.ProdutoProduzido &&
                    produto.ProdutoServico.Tipo != TipoProdutoServico.Servico)
                {
                    throw new Exception("Selecione um registro do tipo 'Produto', 'Serviço' ou 'Produto produzido'!");
                }
            });

            Parametros.Add(_produtoProduzido);

            var listaOrdenacao = new List<MelriRa.Infrastructure.Crosscutting.Dto.CodigoDescricaoDto>
            {
                new MelriRa.Infrastructure.Crosscutting.Dto.CodigoDescricaoDto()
                {
                    // ObterRelatorio checks only for code 1, which sorts by internal code. Every
                    // other code, here 2, sorts by description.
                    Codigo = 1,
                    Descricao = "Código interno"
                },
                new MelriRa.Infrastructure.Crosscutting.Dto.CodigoDescricaoDto()
                {
                    Codigo = 2,
                    Descricao = "Descrição"
                }
            };

            _ordenacoesComboBox = new ComboBoxViewModel(new ComboBoxDto()
            {
                Titulo = "Ordenação",
                Opcoes = listaOrdenacao
            }, "");

            Parametros.Add(_ordenacoesComboBox);
        }

        #region Propriedades

        public bool Retrato => true;
       
        public string TituloRelatorio => "Produtos por matéria-prima";

        /// <summary>
        /// Reflects the current selection each time it is read, for example "Matéria-prima:
        /// Farinha" once that item is picked.
        /// </summary>
        public string SubTituloRelatorio => string.Format("Matéria-prima: {0}", _produtoProduzido.DescricaoReferencia);

        public string DescricaoDetalhada => "Listagem com produtos que contenham a matéria-prima indicada em sua ficha técnica.";

        public IList<TipoViewModelBase> Parametros { get; protected set; } = new List<TipoViewModelBase>();

        public bool Favorito
        {
            get { return _favorito; }
            set
            {
                _favorito = value;
                // The event is published on every assignment, even when the value does not change.
                DadosSistema.GetEventPublisher().Publish(new FavoritouRelatorioEvent((XtraReport)this, value));
            }
        }

        #endregion

        public async System.Threading.Tasks.Task<XtraReport> ObterRelatorio()
        {
            // Runs before the service call, so a blank selection throws without making any remote
            // request.
            ValidarParametros();

            var dados = await DadosSistema.GetService().Canal<IProdutoServicoRelatorioModuleService, System.Threading.Tasks.Task<IEnumerable<MateriaPrimaRelatorioDto>>>(service =>
                service.ObterProdutosProduzidosPorMateriaPrimaUtilizada(_produtoProduzido.ProdutoServicoReferencia));

            // Code 1 sorts numerically through HelperString.ToInt, so "9" comes before "10",
            // whereas a string sort would put "10" first. The sort is deferred and runs when the
            // report enumerates DataSource.
            var data = _ordenacoesComboBox.ComboBox.ItemSelecionado.Codigo == 1 ? dados.OrderBy(x => HelperString.ToInt(x.CodigoInternoProdutoProduzido)) : dados.OrderBy(x => x.DescricaoProdutoProduzido);

            // Replaces bindingSource1, which InitializeComponent set as the initial DataSource.
            DataSource = data;

            return this;
        }

        private void ValidarParametros()
        {
            // Whitespace-only references count as empty, just like null or "".
            if (String.IsNullOrWhiteSpace(_produtoProduzido.Referencia))
            {
                throw new Exception("Selecione uma matéria-prima.");
            }
        }
        
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                // Releases the designer container that owns bindingSource1.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated code

        /// <summary>
        /// Units are tenths of a millimetre at 254 DPI, so the 1900 x 2970 page with zero margins
        /// is 190 x 297 mm. Header labels share X offsets 306.9168 and 1637.771 with the detail
        /// labels, which keeps each title above its column. Quantity uses format n4, so 2.5 prints
        /// as "2.5000", with culture-dependent separators.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            Detail = new DevExpress.XtraReports.UI.DetailBand();
            xrLabel2 = new DevExpress.XtraReports.UI.XRLabel();
            Descricao = new DevExpress.XtraReports.UI.XRLabel();
            CodigoInterno = new DevExpress.XtraReports.UI.XRLabel();
            TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
            BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
            GroupHeader1 = new DevExpress.XtraReports.UI.GroupHeaderBand();
            xrLabel1 = new DevExpress.XtraReports.UI.XRLabel();
            lblDescricao = new DevExpress.XtraReports.UI.XRLabel();
            lblCodigoInterno = new DevExpress.XtraReports.UI.XRLabel();
            bindingSource1 = new System.Windows.Forms.BindingSource(components);
            ((System.ComponentModel.ISupportInitialize)(bindingSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            xrLabel2,
            Descricao,
            CodigoInterno});
            Detail.Dpi = 254F;
            Detail.HeightF = 58.42F;
            Detail.Name = "Detail";
            Detail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            Detail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrLabel2
            // 
            xrLabel2.Borders = DevExpress.XtraPrinting.BorderSide.None;
            xrLabel2.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Quantidade", "{0:n4}")});
            xrLabel2.Dpi = 254F;
            xrLabel2.Font = new System.Drawing.Font("Segoe UI Semibold", 10F);
            xrLabel2.LocationFloat = new DevExpress.Utils.PointFloat(1637.771F, 0F);
            xrLabel2.Name = "xrLabel2";
            xrLabel2.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel2.SizeF = new System.Drawing.SizeF(248.9994F, 58.42F);
            xrLabel2.StylePriority.UseBorders = false;
            xrLabel2.StylePriority.UseFont = false;
            xrLabel2.StylePriority.UseTextAlignment = false;
            xrLabel2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // Descricao
            // 
            Descricao.Borders = DevExpress.XtraPrinting.BorderSide.None;
            Descricao.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "DescricaoProdutoProduzido")});
            Descricao.Dpi = 254F;
            Descricao.Font = new System.Drawing.Font("Segoe UI Semibold", 10F);
            Descricao.LocationFloat = new DevExpress.Utils.PointFloat(306.9168F, 0F);
            Descricao.Name = "Descricao";
            Descricao.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            Descricao.SizeF = new System.Drawing.SizeF(1330.855F, 58.42F);
            Descricao.StylePriority.UseBorders = false;
            Descricao.StylePriority.UseFont = false;
            Descricao.StylePriority.UseTextAlignment = false;
            Descricao.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // CodigoInterno
            // 
            CodigoInterno.Borders = DevExpress.XtraPrinting.BorderSide.None;
            CodigoInterno.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "CodigoInternoProdutoProduzido")});
            CodigoInterno.Dpi = 254F;
            CodigoInterno.Font = new System.Drawing.Font("Segoe UI Semibold", 10F);
            CodigoInterno.LocationFloat = new DevExpress.Utils.PointFloat(25.00001F, 0F);
            CodigoInterno.Name = "CodigoInterno";
            CodigoInterno.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            CodigoInterno.SizeF = new System.Drawing.SizeF(281.9168F, 58.42F);
            CodigoInterno.StylePriority.UseBorders = false;
            CodigoInterno.StylePriority.UseFont = false;
            CodigoInterno.StylePriority.UseTextAlignment = false;
            CodigoInterno.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // TopMargin
            // 
            TopMargin.Dpi = 254F;
            TopMargin.HeightF = 0F;
            TopMargin.Name = "TopMargin";
            TopMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            TopMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // BottomMargin
            // 
            BottomMargin.Dpi = 254F;
            BottomMargin.HeightF = 0F;
            BottomMargin.Name = "BottomMargin";
            BottomMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            BottomMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // GroupHeader1
            // 
            GroupHeader1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            xrLabel1,
            lblDescricao,
            lblCodigoInterno});
            GroupHeader1.Dpi = 254F;
            GroupHeader1.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            GroupHeader1.HeightF = 58.42F;
            GroupHeader1.Name = "GroupHeader1";
            GroupHeader1.StylePriority.UseFont = false;
            // 
            // xrLabel1
            // 
            xrLabel1.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel1.Dpi = 254F;
            xrLabel1.Font = new System.Drawing.Font("Segoe UI", 11F);
            xrLabel1.LocationFloat = new DevExpress.Utils.PointFloat(1637.771F, 0F);
            xrLabel1.Name = "xrLabel1";
            xrLabel1.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel1.SizeF = new System.Drawing.SizeF(248.9994F, 58.42F);
            xrLabel1.StylePriority.UseBorders = false;
            xrLabel1.StylePriority.UseFont = false;
            xrLabel1.StylePriority.UseTextAlignment = false;
            xrLabel1.Text = "Quantidade";
            xrLabel1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // lblDescricao
            // 
            lblDescricao.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            lblDescricao.Dpi = 254F;
            lblDescricao.Font = new System.Drawing.Font("Segoe UI", 11F);
            lblDescricao.LocationFloat = new DevExpress.Utils.PointFloat(306.9168F, 0F);
            lblDescricao.Name = "lblDescricao";
            lblDescricao.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            lblDescricao.SizeF = new System.Drawing.SizeF(1330.855F, 58.42F);
            lblDescricao.StylePriority.UseBorders = false;
            lblDescricao.StylePriority.UseFont = false;
            lblDescricao.Text = "Descrição";
            // 
            // lblCodigoInterno
            // 
            lblCodigoInterno.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            lblCodigoInterno.Dpi = 254F;
            lblCodigoInterno.Font = new System.Drawing.Font("Segoe UI", 11F);
            lblCodigoInterno.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            lblCodigoInterno.Name = "lblCodigoInterno";
            lblCodigoInterno.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            lblCodigoInterno.SizeF = new System.Drawing.SizeF(306.9168F, 58.42F);
            lblCodigoInterno.StylePriority.UseBorders = false;
            lblCodigoInterno.StylePriority.UseFont = false;
            lblCodigoInterno.StylePriority.UseTextAlignment = false;
            lblCodigoInterno.Text = "Código interno";
            lblCodigoInterno.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // bindingSource1
            // 
            bindingSource1.DataSource = typeof(MateriaPrimaRelatorioDto);
            // 
            // ProdutosPorMateriaPrima
            // 
            Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            Detail,
            TopMargin,
            BottomMargin,
            GroupHeader1});
            DataSource = bindingSource1;
            Dpi = 254F;
            Font = new System.Drawing.Font("Segoe UI", 10F);
            Margins = new System.Drawing.Printing.Margins(0, 0, 0, 0);
            PageHeight = 2970;
            PageWidth = 1900;
            PaperKind = System.Drawing.Printing.PaperKind.Custom;
            ReportUnit = DevExpress.XtraReports.UI.ReportUnit.TenthsOfAMillimeter;
            Version = "15.2";
            ((System.ComponentModel.ISupportInitialize)(bindingSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }

        #endregion

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraReports.UI.DetailBand Detail;
        private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
        private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
        private System.Windows.Forms.BindingSource bindingSource1;
        private DevExpress.XtraReports.UI.XRLabel CodigoInterno;
        private DevExpress.XtraReports.UI.GroupHeaderBand GroupHeader1;
        private DevExpress.XtraReports.UI.XRLabel lblDescricao;
        private DevExpress.XtraReports.UI.XRLabel lblCodigoInterno;
        private DevExpress.XtraReports.UI.XRLabel Descricao;
        private DevExpress.XtraReports.UI.XRLabel xrLabel1;
        private DevExpress.XtraReports.UI.XRLabel xrLabel2;
    }
}
