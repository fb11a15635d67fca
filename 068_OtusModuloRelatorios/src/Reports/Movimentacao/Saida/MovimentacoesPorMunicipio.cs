/*
 * Builds a DevExpress report that lists municipalities with their last movement date and total,
 * filtered by salesperson, period, origin and movement situation. The constructor creates one view
 * model per filter and adds them to Parametros in display order. The caller lets the user fill
 * them in, then awaits ObterRelatorio, which reads the same view models to call the
 * outbound-movement report service and binds the sorted rows. SubTituloRelatorio reads those same
 * selections, so it shows whatever is selected at the moment it is read.
 */
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels.Tipos;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.OrigensPesquisaMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Report.Events;

namespace Otus.Modulo.Relatorios.Reports.Movimentacao.Saida {
    public class MovimentacoesPorMunicipio : XtraReport, IRelatorioParametros, IRelatorioGeracaoAutomatica {
        public IList<TipoViewModelBase> Parametros { get; protected set; } = new List<TipoViewModelBase>();
        private readonly DataViewModel _dataInicial;
        private readonly DataViewModel _dataFinal;
        private readonly SelecaoViewModel<PessoaDto> _pessoa;
        private readonly ComboBoxViewModel _origensComboBox;
        private readonly ComboBoxViewModel _situacoesMovimentacoes;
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
        private GroupFooterBand GroupFooter1;
        private XRLabel xrLabel9;
        private XRLabel xrLabel11;

        public MovimentacoesPorMunicipio()
        {
            InitializeComponent();

            _pessoa = new SelecaoViewModel<PessoaDto>(new SelecaoDto
            {
                Titulo = @"Vendedor"
            }, "PessoaListaView", true);
            // Parametros order is the order filters are added here: salesperson, start date, end
            // date, origin, situation.
            Parametros.Add(_pessoa);

            _dataInicial = new DataViewModel(new TipoDto{Titulo = "Data inicial"});
            Parametros.Add(_dataInicial);

            _dataFinal = new DataViewModel(new TipoDto{Titulo = "Data final"});
            Parametros.Add(_dataFinal);

            // Origins are the outbound origins filtered by the current system type and MEI flag;
            // the origin with code 101 is then appended at the end of the list.
            var origens = OrigensPesquisaMovimentacao.ObterPorSistema(OrigensPesquisaMovimentacao.Obter<IOrigemSaida>(), DadosSistema.Sistema.Tipo, DadosSistema.HabilitadoMEI).ToListEmptyWhenNull();
            origens.Add(OrigensPesquisaMovimentacao.ObterPorCodigo(101));

            _origensComboBox = new ComboBoxViewModel(new ComboBoxDto
            {
                Titulo = @"Origem",
                Opcoes = origens.Select(item => new CodigoDescricaoDto { Codigo = item.Codigo, Descricao = item.Descricao })
            }, "");
            // Selects the last option, which is the origin appended above.
            _origensComboBox.ComboBox.PosicionarNoUltimo();
            Parametros.Add(_origensComboBox);

            var situacoes = SituacoesMovimentacao.Dados.Select(situacao => new CodigoDescricaoDto { Codigo = situacao.Codigo, Descricao = situacao.Descricao }).ToList();

            _situacoesMovimentacoes = new ComboBoxViewModel(new ComboBoxDto
            {
                Titulo = @"Situação das movimentações",
                Opcoes = situacoes
            }, "");
            // Preselects the situation whose Codigo is 2.
            _situacoesMovimentacoes.ComboBox.Posicionar(x => x.Codigo.Equals(2));
            Parametros.Add(_situacoesMovimentacoes);
        }

        public string TituloRelatorio => "Movimentações por Município";

        public string SubTituloRelatorio
        {
            get
            {
                // Each filter goes on its own line via "\n". The salesperson part is appended only
                // when a reference is selected, giving for example "... Com a situação: X.
                // Vendedor: Y.".
                string parametros = $"De {_dataInicial.DataHora:dd/MM/yyyy} até {_dataFinal.DataHora:dd/MM/yyyy}. \n" +
                                    $"Origem: {_origensComboBox.ComboBox.ItemSelecionado.Descricao}. \n" +
                                    $"Com a situação: {_situacoesMovimentacoes.ComboBox.ItemSelecionado.Descricao}.";

                if(!_pessoa.Referencia.IsNullOrEmpty())
                {
                    parametros +=  $" Vendedor: {_pessoa.DescricaoReferencia}.";
                }

                return parametros;
            }
        }

        public bool Retrato => true;

        public string DescricaoDetalhada => "Movimentações por município com filtro por vendedor, " +
                                           "origem, situação e período. O filtro de vendedor será ignorado caso não seja informado.";

        public bool Favorito
        {
            get => _favorito;
            set
            {
                _favorito = value;
                // Publishes on every assignment, even when the value does not change, with this
                // report as the event source.
                DadosSistema.GetEventPublisher().Publish(new FavoritouRelatorioEvent(this,value));
            }
        }

        public async Task<XtraReport> ObterRelatorio()
        {
            // All filter values are read at call time, so the query uses the current selections.
            // Referencia is passed even when empty.
            var movimentacoes = await DadosSistema.GetService().Canal((IMovimentacaoSaidaRelatorioModuleService service) => service.MovimentacoesPorMunicipio(_dataInicial.DataHora,
                _dataFinal.DataHora, _pessoa.Referencia, _origensComboBox.ComboBox.ItemSelecionado.Codigo,
                _situacoesMovimentacoes.ComboBox.ItemSelecionado.Codigo));

            // Replaces the bindingSource1 set at design time. The OrderBy by Nome is deferred, so
            // it is enumerated when the report renders.
            DataSource = movimentacoes.OrderBy(x=>x.Nome);

            // Returns this same instance, so each call rebinds the same report object.
            return this;
        }

        /// <summary>
        /// Disposes components, which owns bindingSource1, only on explicit disposal, then lets the
        /// base report dispose itself.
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
        /// With Dpi 254 and TenthsOfAMillimeter, coordinates are in tenths of a millimetre, so the
        /// A4 page is 2100 by 2970. With zero margins, the columns 0–1570.833, 1570.833–1835.417
        /// and 1835.417–2100 fill the full width, and the header labels use the same x positions.
        /// The footer summary on Total runs over the whole report and uses the n2 format.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            XRSummary xrSummary1 = new XRSummary();
            Detail = new DetailBand();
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
            GroupFooter1 = new GroupFooterBand();
            xrLabel9 = new XRLabel();
            ((ISupportInitialize)bindingSource1).BeginInit();
            ((ISupportInitialize)this).BeginInit();
            // 
            // Detail
            // 
            Detail.Controls.AddRange(new XRControl[] { xrLabel7, xrLabel6, xrLabel5 });
            Detail.Dpi = 254F;
            Detail.Font = new Font("Segoe UI", 10F);
            Detail.HeightF = 55F;
            Detail.Name = "Detail";
            Detail.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            Detail.StylePriority.UseFont = false;
            Detail.TextAlignment = TextAlignment.TopLeft;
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
            xrLabel5.LocationFloat = new PointFloat(0F, 0F);
            xrLabel5.Name = "xrLabel5";
            xrLabel5.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel5.SizeF = new SizeF(1570.833F, 55F);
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
            bindingSource1.DataSource = typeof(MovimentacaoPorMunicipioDto);
            // 
            // GroupHeader1
            // 
            GroupHeader1.Controls.AddRange(new XRControl[] { xrLabel11, xrLabel3, xrLabel2 });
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
            xrLabel11.LocationFloat = new PointFloat(0F, 0F);
            xrLabel11.Name = "xrLabel11";
            xrLabel11.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel11.SizeF = new SizeF(1570.833F, 58.42F);
            xrLabel11.StylePriority.UseBorders = false;
            xrLabel11.Text = "Município";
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
            // MovimentacoesPorMunicipio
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
