/*
 * Builds a printable report of quotes over a date range from a set of user-chosen filters. The
 * constructor creates eight parameter view models and adds them to Parametros while keeping its
 * own references to them. ObterRelatorio reads those values and awaits a remote query for quote
 * movements. It sorts the accumulated items by the chosen ordering, binds the single result as the
 * data source and shows or hides the situation column. The two BeforePrint handlers read the
 * boolean parameters at print time to suppress the per-quote item lists or the per-situation
 * summary.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Printing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using DevExpress.XtraCharts;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.Produtos;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Report.Events;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels.Tipos;

namespace Otus.Modulo.Relatorios.Reports.Movimentacao.Saida
{
    /// <summary>
    /// ObterRelatorio returns this same instance, so the data source and column layout it sets stay
    /// on this object until the next call.
    /// </summary>
    public class OrcamentosPorPeriodo : XtraReport, IRelatorioParametros, IRelatorioGeracaoAutomatica
    {
        /// <summary>
        /// Holds the view models in the order the constructor adds them: situation, person, seller,
        /// start date, end date, item ordering, detail flag and summary flag.
        /// </summary>
        public IList<TipoViewModelBase> Parametros { get; protected set; } = new List<TipoViewModelBase>();

        /// <summary>
        /// These fields point to the same instances stored in Parametros, so the values the user
        /// edits there are the ones the report reads later.
        /// </summary>
        private readonly SelecaoValidacaoViewModel<PessoaDto> _pessoa;
        private readonly SelecaoValidacaoViewModel<PessoaDto> _vendedor;
        private readonly DataViewModel _dataInicial;
        private readonly DataViewModel _dataFinal;
        private readonly BoleanoViewModel _exibirDetalhesItens;
        private readonly ComboBoxViewModel _situacoesMovimentacoes;
        private readonly BoleanoViewModel _exibirAgrupamentoSituacao;
        private readonly ComboBoxViewModel _ordenacoesItensAgrupadosComboBox;
        private bool _favorito;

        private IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private System.Windows.Forms.BindingSource bindingSource1;
        private DetailReportBand DetailReport2;
        private DetailBand Detail3;
        private XRLabel xrLabel1;
        private XRLabel xrLabel2;
        private XRLabel tituloDestinatario;
        private XRLabel xrLabel7;
        private XRLabel xrLabel14;
        private XRLabel informacaoDestinatario;
        private XRLabel xrLabel9;
        private XRLabel xrLabel8;
        private DetailReportBand DetailReportItensMovimentacoes;
        private DetailBand Detail4;
        private GroupHeaderBand GroupHeader3;
        private XRLabel xrLabel32;
        private XRLabel xrLabel36;
        private XRLabel xrLabel37;
        private XRLabel xrLabel40;
        private XRLabel xrLabel41;
        private XRLabel xrLabel42;
        private XRLabel xrLabel43;
        private XRLabel xrLabel44;
        private XRLabel xrLabel46;
        private GroupHeaderBand GroupHeader2;
        private XRLabel origem;
        private XRLabel xrLabel20;
        private GroupHeaderBand GroupHeader5;
        private DetailReportBand DetailReport;
        private DetailBand Detail1;
        private XRLabel xrLabel18;
        private XRLabel xrLabel17;
        private GroupHeaderBand GroupHeader1;
        private XRLabel xrLabel10;
        private XRLabel xrLabel15;
        private XRLabel xrLabel16;
        private GroupFooterBand GroupFooter2;
        private XRLabel xrLabel3;
        private XRLabel xrLabel31;
        private XRLabel xrLabel29;
        private XRLabel xrLabel5;
        private XRLabel xrLabel13;
        private XRLabel xrLabel12;
        private XRLabel xrLabel38;
        private XRLabel xrLabel6;
        private XRLabel tituloSituacao;
        private XRLabel informacaoSituacao;
        private DetailReportBand DetailReport1;
        private DetailBand Detail2;
        private GroupHeaderBand GroupHeader4;
        private XRLabel xrLabel39;
        private XRLabel xrLabel45;
        private XRLabel xrLabel47;
        private XRLabel xrLabel30;
        private XRLabel xrLabel33;
        private GroupFooterBand GroupFooter1;
        private XRLabel xrLabel50;
        private XRLabel xrLabel11;
        private XRLabel xrLabel4;
        private GroupFooterBand GroupFooter3;
        private XRLabel xrLabel51;

        public OrcamentosPorPeriodo()
        {
	        InitializeComponent();

            // Each movement situation's code and description are copied into a CodigoDescricaoDto,
            // which becomes an option of the situation combo.
            var situacaoMovimentacaos = SituacoesMovimentacao.Dados;
            var situacoesMovimentacao = new List<CodigoDescricaoDto>();

            foreach (var situacaoMovimentacao in situacaoMovimentacaos) situacoesMovimentacao.Add(new CodigoDescricaoDto { Codigo = situacaoMovimentacao.Codigo, Descricao = situacaoMovimentacao.Descricao }); 
            
            _situacoesMovimentacoes = new ComboBoxViewModel(new ComboBoxDto { Titulo = "Situação das movimentações", Opcoes = situacoesMovimentacao }, string.Empty);
            Parametros.Add(_situacoesMovimentacoes);

            // The person filter accepts only a person whose Cliente is exactly a ClienteDto, and
            // it is paired with the message for a wrong choice.
            _pessoa = new SelecaoValidacaoViewModel<PessoaDto>(
                new SelecaoDto
                {
                    Titulo = "Pessoa"
                },
                "PessoaListaView",
                new ValidateParameterPessoa<PessoaDto>(pessoa => pessoa.Cliente.IsExactlyObject<ClienteDto>(), "Selecione uma pessoa do tipo 'Cliente'!", TipoPessoaCadastro.Cliente, HorizontalAlignment.Center), true);
            Parametros.Add(_pessoa);

            // The seller filter requires a person whose Fisica.Vendedor is not a VendedorDtoNull.
            _vendedor = new SelecaoValidacaoViewModel<PessoaDto>(
                new SelecaoDto
                {
                    Titulo = "Vendedor"
                },
                "PessoaListaView",
                new ValidateParameterPessoa<PessoaDto>(pessoa => pessoa.Fisica.Vendedor.IsNot<VendedorDtoNull>(), "Selecione uma pessoa do tipo 'Vendedor'!", TipoPessoaCadastro.Vendedor, HorizontalAlignment.Center), true);
            Parametros.Add(_vendedor);

            _dataInicial = new DataViewModel(new TipoDto { Titulo = "Data inicial" });
            Parametros.Add(_dataInicial);

            _dataFinal = new DataViewModel(new TipoDto { Titulo = "Data final" });
            Parametros.Add(_dataFinal);

            // ObterRelatorio's switch matches codes 1 and 2. A new option needs a case there as
            // well, or the items keep the order the service returned.
            var opcoesOrdenacaoItensAgrupados = new List<CodigoDescricaoDto>
            {
                new CodigoDescricaoDto
                {
                    Codigo = 1,
                    Descricao = "Código interno"
                },
                new CodigoDescricaoDto
                {
                    Codigo = 2,
                    Descricao = "Descrição"
                },
            };

            _ordenacoesItensAgrupadosComboBox = new ComboBoxViewModel(new ComboBoxDto { Titulo = "Ordenação itens agrupados", Opcoes = opcoesOrdenacaoItensAgrupados }, string.Empty);
            Parametros.Add(_ordenacoesItensAgrupadosComboBox);

            // Starts unchecked, so item details print only on request. The situation summary below
            // starts checked.
            _exibirDetalhesItens = new BoleanoViewModel(new BoleanoDto { Titulo = "Exibir detalhes dos itens", Valor = false }, string.Empty);
            Parametros.Add(_exibirDetalhesItens);

            _exibirAgrupamentoSituacao = new BoleanoViewModel(new BoleanoDto { Titulo = "Exibir quantidade de registros por situação", Valor = true }, string.Empty);
	        Parametros.Add(_exibirAgrupamentoSituacao);
        }

        public string TituloRelatorio
        {
            get { return "Orçamentos por período"; }
        }

        public string SubTituloRelatorio
        {
            get
            {
                // Produces "Filtrado por situação: <description>. De dd/MM/yyyy até dd/MM/yyyy.",
                // and the person and seller clauses are appended only when set.
                var retorno = $"Filtrado por situação: {_situacoesMovimentacoes.ComboBox.ItemSelecionado.Descricao}. De {_dataInicial.DataHora:dd/MM/yyyy} até {_dataFinal.DataHora:dd/MM/yyyy}.";

                // An empty Referencia means no person was chosen, so the clause is left out.
                if (!string.IsNullOrEmpty(_pessoa.Referencia))
                {
                    retorno += $" Da pessoa: {_pessoa.DescricaoReferencia}";
                }

                if (!string.IsNullOrEmpty(_vendedor.Referencia))
                {
                    retorno += $" Do vendedor: {_vendedor.DescricaoReferencia}";
                }

                return retorno;
            }

            // Assignments are discarded, because the text is always rebuilt from the current
            // parameters.
            set { }
        }

        public bool Retrato
        {
            get { return true; }
        }

        public string DescricaoDetalhada
        {
            get { return "Lista todas os Orçamentos no período, com possibilidade de filtrar por data de emissão, pessoa e vendedor. Contém resumo totalizando as quantidades dos itens. Se a pessoa e/ou o vendedor não forem informados, o relatório irá ignorar estes filtros."; }
        }

        public bool Favorito
        {
            get { return _favorito; }
            set
            {
                _favorito = value;
                // An event is published on every assignment, even when the value does not change.
                DadosSistema.GetEventPublisher().Publish(new FavoritouRelatorioEvent(this, value));
            }
        }

        public async Task<XtraReport> ObterRelatorio()
        {
            var servicoTeste = DadosSistema.GetService();

            // Sends the selected situation, the quote movement type, both dates and the person and
            // seller references, which may be empty, together with the fixed arguments shown.
            var teste = await servicoTeste.Canal<IMovimentacaoSaidaRelatorioModuleService, Task<DocumentosAuxiliaresPorPeriodoDto>>(
               servico => servico.DavOuPreVendaOuOrcamentoPorPeriodo(string.Empty, _situacoesMovimentacoes.ComboBox.ItemSelecionado, TipoMovimentacao.Orcamento, _dataInicial.DataHora, _dataFinal.DataHora, _pessoa.Referencia, _vendedor.Referencia, 2));

            // Code 1 sorts numerically through ToInt, so code "10" comes after "9" rather than
            // before it. Code 2 sorts by description. Any other code leaves the order unchanged.
            // OrderBy is deferred, so the sort runs only when the report enumerates the items.
            switch (_ordenacoesItensAgrupadosComboBox.ComboBox.ItemSelecionado.Codigo)
            {
                case 1:
                    teste.ItensAcumulados = teste.ItensAcumulados.OrderBy(x => x.CodigoInterno.ToInt());
                    break;

                case 2:
                    teste.ItensAcumulados = teste.ItensAcumulados.OrderBy(x => x.Descricao);
                    break;
            }

            // A one-element list gives the report a single root record, from which the
            // Movimentacoes, ItensAcumulados and ResumoSituacoes members resolve.
            DataSource = new List<DocumentosAuxiliaresPorPeriodoDto> { teste };

            // Only code 99 shows the situation column. Otherwise the client header is widened to
            // 941, and 537.85 + 941 reaches 1478.85, where the "Itens" header starts. With the
            // column shown, 537.85 + 616 ends at 1153.85, where the situation header starts.
            if (!_situacoesMovimentacoes.ComboBox.ItemSelecionado.Codigo.Equals(99))
            {
                tituloSituacao.Visible = false;
                informacaoSituacao.Visible = false;
                tituloDestinatario.Width = 941;
                informacaoDestinatario.Width = 941;
            }
            else
            {
                tituloSituacao.Visible = true;
                informacaoSituacao.Visible = true;
                tituloDestinatario.Width = 616;
                informacaoDestinatario.Width = 613;
            }

            return this;
        }

        private void DetailReportItensMovimentacoes_BeforePrint(object sender, PrintEventArgs e)
        {
            // Cancelling the band skips every quote's item list when the detail flag is off.
            e.Cancel = !_exibirDetalhesItens.Valor;
        }

        private void DetailReport1_BeforePrint(object sender, PrintEventArgs e)
        {
            // Cancelling the band skips the per-situation count section when the summary flag is
            // off.
            e.Cancel = !_exibirAgrupamentoSituacao.Valor;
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
        /// Lays out the report in tenths of a millimetre on a 1950 by 2970 page with zero margins.
        /// Level 0 lists Movimentacoes under column headers, nests each quote's items and ends with
        /// report-wide running totals. A header band prints the origin label. Level 1 lists
        /// ItensAcumulados with a running quantity total. Level 2 lists ResumoSituacoes with a
        /// running count. bindingSource1 is typed to DocumentosAuxiliaresPorPeriodoDto so these
        /// paths resolve at design time.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            var xrSummary1 = new XRSummary();
            var xrSummary2 = new XRSummary();
            var xrSummary3 = new XRSummary();
            var xrSummary4 = new XRSummary();
            var xrSummary5 = new XRSummary();
            Detail = new DetailBand();
            TopMargin = new TopMarginBand();
            BottomMargin = new BottomMarginBand();
            DetailReport2 = new DetailReportBand();
            Detail3 = new DetailBand();
            informacaoSituacao = new XRLabel();
            xrLabel14 = new XRLabel();
            xrLabel12 = new XRLabel();
            informacaoDestinatario = new XRLabel();
            xrLabel9 = new XRLabel();
            xrLabel8 = new XRLabel();
            DetailReportItensMovimentacoes = new DetailReportBand();
            Detail4 = new DetailBand();
            xrLabel41 = new XRLabel();
            xrLabel42 = new XRLabel();
            xrLabel43 = new XRLabel();
            xrLabel44 = new XRLabel();
            xrLabel46 = new XRLabel();
            GroupHeader3 = new GroupHeaderBand();
            xrLabel32 = new XRLabel();
            xrLabel36 = new XRLabel();
            xrLabel37 = new XRLabel();
            xrLabel38 = new XRLabel();
            xrLabel40 = new XRLabel();
            bindingSource1 = new System.Windows.Forms.BindingSource(components);
            GroupFooter2 = new GroupFooterBand();
            xrLabel3 = new XRLabel();
            xrLabel31 = new XRLabel();
            xrLabel29 = new XRLabel();
            GroupHeader5 = new GroupHeaderBand();
            tituloSituacao = new XRLabel();
            xrLabel1 = new XRLabel();
            xrLabel2 = new XRLabel();
            tituloDestinatario = new XRLabel();
            xrLabel6 = new XRLabel();
            xrLabel7 = new XRLabel();
            GroupHeader2 = new GroupHeaderBand();
            origem = new XRLabel();
            xrLabel20 = new XRLabel();
            DetailReport = new DetailReportBand();
            Detail1 = new DetailBand();
            xrLabel11 = new XRLabel();
            xrLabel13 = new XRLabel();
            xrLabel18 = new XRLabel();
            xrLabel17 = new XRLabel();
            GroupHeader1 = new GroupHeaderBand();
            xrLabel4 = new XRLabel();
            xrLabel5 = new XRLabel();
            xrLabel10 = new XRLabel();
            xrLabel15 = new XRLabel();
            xrLabel16 = new XRLabel();
            DetailReport1 = new DetailReportBand();
            Detail2 = new DetailBand();
            xrLabel30 = new XRLabel();
            xrLabel33 = new XRLabel();
            GroupHeader4 = new GroupHeaderBand();
            xrLabel39 = new XRLabel();
            xrLabel45 = new XRLabel();
            xrLabel47 = new XRLabel();
            GroupFooter1 = new GroupFooterBand();
            xrLabel50 = new XRLabel();
            GroupFooter3 = new GroupFooterBand();
            xrLabel51 = new XRLabel();
            ((ISupportInitialize)bindingSource1).BeginInit();
            ((ISupportInitialize)this).BeginInit();
            // 
            // Detail
            // 
            Detail.Dpi = 254F;
            Detail.HeightF = 0F;
            Detail.Name = "Detail";
            Detail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            Detail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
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
            // DetailReport2
            // 
            DetailReport2.Bands.AddRange(new Band[] { Detail3, DetailReportItensMovimentacoes, GroupFooter2, GroupHeader5 });
            DetailReport2.DataMember = "Movimentacoes";
            DetailReport2.DataSource = bindingSource1;
            DetailReport2.Dpi = 254F;
            DetailReport2.Level = 0;
            DetailReport2.Name = "DetailReport2";
            DetailReport2.ReportPrintOptions.PrintOnEmptyDataSource = false;
            // 
            // Detail3
            // 
            Detail3.Controls.AddRange(new XRControl[] { informacaoSituacao, xrLabel14, xrLabel12, informacaoDestinatario, xrLabel9, xrLabel8 });
            Detail3.Dpi = 254F;
            Detail3.HeightF = 58.42F;
            Detail3.Name = "Detail3";
            // 
            // informacaoSituacao
            // 
            informacaoSituacao.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Movimentacoes.Situacao") });
            informacaoSituacao.Dpi = 254F;
            informacaoSituacao.Font = new System.Drawing.Font("Segoe UI Semibold", 10F);
            informacaoSituacao.LocationFloat = new DevExpress.Utils.PointFloat(1153.695F, 0F);
            informacaoSituacao.Name = "informacaoSituacao";
            informacaoSituacao.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            informacaoSituacao.SizeF = new System.Drawing.SizeF(325F, 58.42F);
            informacaoSituacao.StylePriority.UseFont = false;
            informacaoSituacao.StylePriority.UseTextAlignment = false;
            informacaoSituacao.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel14
            // 
            xrLabel14.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Movimentacoes.Total", "{0:R$ #,0.00}") });
            xrLabel14.Dpi = 254F;
            xrLabel14.Font = new System.Drawing.Font("Segoe UI Semibold", 10F);
            xrLabel14.LocationFloat = new DevExpress.Utils.PointFloat(1685.19F, 0F);
            xrLabel14.Name = "xrLabel14";
            xrLabel14.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 13, 0, 0, 254F);
            xrLabel14.SizeF = new System.Drawing.SizeF(251.6199F, 58.42F);
            xrLabel14.StylePriority.UseFont = false;
            xrLabel14.StylePriority.UsePadding = false;
            xrLabel14.StylePriority.UseTextAlignment = false;
            xrLabel14.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // xrLabel12
            // 
            xrLabel12.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Movimentacoes.TotalProdutos", "{0:R$ #,0.00}") });
            xrLabel12.Dpi = 254F;
            xrLabel12.Font = new System.Drawing.Font("Segoe UI Semibold", 10F);
            xrLabel12.LocationFloat = new DevExpress.Utils.PointFloat(1478.815F, 0F);
            xrLabel12.Name = "xrLabel12";
            xrLabel12.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel12.SizeF = new System.Drawing.SizeF(206.375F, 58.42F);
            xrLabel12.StylePriority.UseFont = false;
            xrLabel12.StylePriority.UseTextAlignment = false;
            xrLabel12.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // informacaoDestinatario
            // 
            informacaoDestinatario.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Movimentacoes.Cliente") });
            informacaoDestinatario.Dpi = 254F;
            informacaoDestinatario.Font = new System.Drawing.Font("Segoe UI Semibold", 10F);
            informacaoDestinatario.LocationFloat = new DevExpress.Utils.PointFloat(540.6027F, 0F);
            informacaoDestinatario.Name = "informacaoDestinatario";
            informacaoDestinatario.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            informacaoDestinatario.SizeF = new System.Drawing.SizeF(613.0925F, 58.42F);
            informacaoDestinatario.StylePriority.UseFont = false;
            informacaoDestinatario.StylePriority.UseTextAlignment = false;
            informacaoDestinatario.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel9
            // 
            xrLabel9.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Movimentacoes.Data") });
            xrLabel9.Dpi = 254F;
            xrLabel9.Font = new System.Drawing.Font("Segoe UI Semibold", 10F);
            xrLabel9.LocationFloat = new DevExpress.Utils.PointFloat(204.313F, 0F);
            xrLabel9.Name = "xrLabel9";
            xrLabel9.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel9.SizeF = new System.Drawing.SizeF(336.2896F, 58.42F);
            xrLabel9.StylePriority.UseFont = false;
            xrLabel9.StylePriority.UseTextAlignment = false;
            xrLabel9.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLabel8
            // 
            xrLabel8.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Movimentacoes.Numero") });
            xrLabel8.Dpi = 254F;
            xrLabel8.Font = new System.Drawing.Font("Segoe UI Semibold", 10F);
            xrLabel8.LocationFloat = new DevExpress.Utils.PointFloat(2.645834F, 0F);
            xrLabel8.Name = "xrLabel8";
            xrLabel8.Padding = new DevExpress.XtraPrinting.PaddingInfo(13, 5, 0, 0, 254F);
            xrLabel8.SizeF = new System.Drawing.SizeF(201.6671F, 58.42F);
            xrLabel8.StylePriority.UseFont = false;
            xrLabel8.StylePriority.UsePadding = false;
            xrLabel8.StylePriority.UseTextAlignment = false;
            xrLabel8.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // DetailReportItensMovimentacoes
            // 
            DetailReportItensMovimentacoes.Bands.AddRange(new Band[] { Detail4, GroupHeader3 });
            DetailReportItensMovimentacoes.DataMember = "Movimentacoes.Itens";
            DetailReportItensMovimentacoes.DataSource = bindingSource1;
            DetailReportItensMovimentacoes.Dpi = 254F;
            DetailReportItensMovimentacoes.Level = 0;
            DetailReportItensMovimentacoes.Name = "DetailReportItensMovimentacoes";
            DetailReportItensMovimentacoes.BeforePrint += new PrintEventHandler(DetailReportItensMovimentacoes_BeforePrint);
            // 
            // Detail4
            // 
            Detail4.Controls.AddRange(new XRControl[] { xrLabel41, xrLabel42, xrLabel43, xrLabel44, xrLabel46 });
            Detail4.Dpi = 254F;
            Detail4.HeightF = 61F;
            Detail4.Name = "Detail4";
            // 
            // xrLabel41
            // 
            xrLabel41.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Movimentacoes.Itens.CodigoInterno") });
            xrLabel41.Dpi = 254F;
            xrLabel41.LocationFloat = new DevExpress.Utils.PointFloat(8.074442E-05F, 0F);
            xrLabel41.Name = "xrLabel41";
            xrLabel41.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel41.SizeF = new System.Drawing.SizeF(272.733F, 58.42F);
            // 
            // xrLabel42
            // 
            xrLabel42.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Movimentacoes.Itens.Descricao") });
            xrLabel42.Dpi = 254F;
            xrLabel42.LocationFloat = new DevExpress.Utils.PointFloat(272.733F, 0F);
            xrLabel42.Name = "xrLabel42";
            xrLabel42.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel42.SizeF = new System.Drawing.SizeF(997.6962F, 58.42F);
            // 
            // xrLabel43
            // 
            xrLabel43.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Movimentacoes.Itens.Quantidade", "{0: #,0.000}") });
            xrLabel43.Dpi = 254F;
            xrLabel43.LocationFloat = new DevExpress.Utils.PointFloat(1270.429F, 0F);
            xrLabel43.Name = "xrLabel43";
            xrLabel43.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel43.SizeF = new System.Drawing.SizeF(211.6667F, 58.42F);
            xrLabel43.StylePriority.UseTextAlignment = false;
            xrLabel43.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // xrLabel44
            // 
            xrLabel44.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Movimentacoes.Itens.Preco", "{0:R$ #,0.00}") });
            xrLabel44.Dpi = 254F;
            xrLabel44.LocationFloat = new DevExpress.Utils.PointFloat(1482.096F, 0F);
            xrLabel44.Name = "xrLabel44";
            xrLabel44.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel44.SizeF = new System.Drawing.SizeF(206.375F, 58.42F);
            xrLabel44.StylePriority.UseTextAlignment = false;
            xrLabel44.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel46
            // 
            xrLabel46.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Movimentacoes.Itens.Total", "{0:R$ #,0.00}") });
            xrLabel46.Dpi = 254F;
            xrLabel46.LocationFloat = new DevExpress.Utils.PointFloat(1688.471F, 0F);
            xrLabel46.Name = "xrLabel46";
            xrLabel46.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel46.SizeF = new System.Drawing.SizeF(248.339F, 58.42F);
            xrLabel46.StylePriority.UseTextAlignment = false;
            xrLabel46.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // GroupHeader3
            // 
            GroupHeader3.Controls.AddRange(new XRControl[] { xrLabel32, xrLabel36, xrLabel37, xrLabel38, xrLabel40 });
            GroupHeader3.Dpi = 254F;
            GroupHeader3.HeightF = 56F;
            GroupHeader3.Name = "GroupHeader3";
            // 
            // xrLabel32
            // 
            xrLabel32.BorderColor = System.Drawing.Color.LightGray;
            xrLabel32.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel32.Dpi = 254F;
            xrLabel32.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrLabel32.Name = "xrLabel32";
            xrLabel32.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel32.SizeF = new System.Drawing.SizeF(275.1674F, 53F);
            xrLabel32.StylePriority.UseBorderColor = false;
            xrLabel32.StylePriority.UseBorders = false;
            xrLabel32.Text = "Código";
            // 
            // xrLabel36
            // 
            xrLabel36.BorderColor = System.Drawing.Color.LightGray;
            xrLabel36.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel36.Dpi = 254F;
            xrLabel36.LocationFloat = new DevExpress.Utils.PointFloat(275.1674F, 0F);
            xrLabel36.Name = "xrLabel36";
            xrLabel36.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel36.SizeF = new System.Drawing.SizeF(995.2618F, 53F);
            xrLabel36.StylePriority.UseBorderColor = false;
            xrLabel36.StylePriority.UseBorders = false;
            xrLabel36.StylePriority.UseTextAlignment = false;
            xrLabel36.Text = "Descrição";
            xrLabel36.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrLabel37
            // 
            xrLabel37.BorderColor = System.Drawing.Color.LightGray;
            xrLabel37.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel37.Dpi = 254F;
            xrLabel37.LocationFloat = new DevExpress.Utils.PointFloat(1270.429F, 0F);
            xrLabel37.Name = "xrLabel37";
            xrLabel37.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel37.SizeF = new System.Drawing.SizeF(211.6667F, 53F);
            xrLabel37.StylePriority.UseBorderColor = false;
            xrLabel37.StylePriority.UseBorders = false;
            xrLabel37.StylePriority.UseTextAlignment = false;
            xrLabel37.Text = "Qtde";
            xrLabel37.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // xrLabel38
            // 
            xrLabel38.BorderColor = System.Drawing.Color.LightGray;
            xrLabel38.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel38.Dpi = 254F;
            xrLabel38.LocationFloat = new DevExpress.Utils.PointFloat(1482.096F, 0F);
            xrLabel38.Name = "xrLabel38";
            xrLabel38.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel38.SizeF = new System.Drawing.SizeF(206.375F, 53F);
            xrLabel38.StylePriority.UseBorderColor = false;
            xrLabel38.StylePriority.UseBorders = false;
            xrLabel38.StylePriority.UseTextAlignment = false;
            xrLabel38.Text = "Preço";
            xrLabel38.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel40
            // 
            xrLabel40.BorderColor = System.Drawing.Color.LightGray;
            xrLabel40.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel40.Dpi = 254F;
            xrLabel40.LocationFloat = new DevExpress.Utils.PointFloat(1688.471F, 0F);
            xrLabel40.Name = "xrLabel40";
            xrLabel40.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel40.SizeF = new System.Drawing.SizeF(248.339F, 53F);
            xrLabel40.StylePriority.UseBorderColor = false;
            xrLabel40.StylePriority.UseBorders = false;
            xrLabel40.StylePriority.UseTextAlignment = false;
            xrLabel40.Text = "Total";
            xrLabel40.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // bindingSource1
            // 
            bindingSource1.DataSource = typeof(DocumentosAuxiliaresPorPeriodoDto);
            // 
            // GroupFooter2
            // 
            GroupFooter2.Controls.AddRange(new XRControl[] { xrLabel3, xrLabel31, xrLabel29 });
            GroupFooter2.Dpi = 254F;
            GroupFooter2.HeightF = 109.2201F;
            GroupFooter2.Name = "GroupFooter2";
            // 
            // xrLabel3
            // 
            xrLabel3.BackColor = System.Drawing.Color.Transparent;
            xrLabel3.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            xrLabel3.Dpi = 254F;
            xrLabel3.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            xrLabel3.LocationFloat = new DevExpress.Utils.PointFloat(1318.69F, 50.80003F);
            xrLabel3.Name = "xrLabel3";
            xrLabel3.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 13, 0, 0, 254F);
            xrLabel3.SizeF = new System.Drawing.SizeF(163.4064F, 58.42002F);
            xrLabel3.StylePriority.UseBackColor = false;
            xrLabel3.StylePriority.UseBorders = false;
            xrLabel3.StylePriority.UseFont = false;
            xrLabel3.StylePriority.UsePadding = false;
            xrLabel3.StylePriority.UseTextAlignment = false;
            xrLabel3.Text = "Totais";
            xrLabel3.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrLabel31
            // 
            xrLabel31.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            xrLabel31.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Movimentacoes.TotalProdutos") });
            xrLabel31.Dpi = 254F;
            xrLabel31.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            xrLabel31.LocationFloat = new DevExpress.Utils.PointFloat(1482.307F, 50.80003F);
            xrLabel31.Name = "xrLabel31";
            xrLabel31.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel31.SizeF = new System.Drawing.SizeF(206.375F, 58.42F);
            xrLabel31.StylePriority.UseBorders = false;
            xrLabel31.StylePriority.UseFont = false;
            xrLabel31.StylePriority.UseTextAlignment = false;
            xrSummary1.FormatString = "{0:R$ #,0.00}";
            xrSummary1.Running = SummaryRunning.Report;
            xrLabel31.Summary = xrSummary1;
            xrLabel31.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel29
            // 
            xrLabel29.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            xrLabel29.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Movimentacoes.Total") });
            xrLabel29.Dpi = 254F;
            xrLabel29.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            xrLabel29.LocationFloat = new DevExpress.Utils.PointFloat(1688.682F, 50.80003F);
            xrLabel29.Name = "xrLabel29";
            xrLabel29.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel29.SizeF = new System.Drawing.SizeF(248.1277F, 58.41999F);
            xrLabel29.StylePriority.UseBorders = false;
            xrLabel29.StylePriority.UseFont = false;
            xrLabel29.StylePriority.UseTextAlignment = false;
            xrSummary2.FormatString = "{0:R$ #,0.00}";
            xrSummary2.Running = SummaryRunning.Report;
            xrLabel29.Summary = xrSummary2;
            xrLabel29.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // GroupHeader5
            // 
            GroupHeader5.Controls.AddRange(new XRControl[] { tituloSituacao, xrLabel1, xrLabel2, tituloDestinatario, xrLabel6, xrLabel7 });
            GroupHeader5.Dpi = 254F;
            GroupHeader5.HeightF = 53.0098F;
            GroupHeader5.Name = "GroupHeader5";
            // 
            // tituloSituacao
            // 
            tituloSituacao.BackColor = System.Drawing.Color.LightGray;
            tituloSituacao.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            tituloSituacao.Dpi = 254F;
            tituloSituacao.Font = new System.Drawing.Font("Segoe UI", 11F);
            tituloSituacao.LocationFloat = new DevExpress.Utils.PointFloat(1153.851F, 0F);
            tituloSituacao.Name = "tituloSituacao";
            tituloSituacao.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            tituloSituacao.SizeF = new System.Drawing.SizeF(325F, 53F);
            tituloSituacao.StylePriority.UseBackColor = false;
            tituloSituacao.StylePriority.UseBorders = false;
            tituloSituacao.StylePriority.UseFont = false;
            tituloSituacao.Text = "Situação";
            // 
            // xrLabel1
            // 
            xrLabel1.BackColor = System.Drawing.Color.LightGray;
            xrLabel1.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            xrLabel1.Dpi = 254F;
            xrLabel1.Font = new System.Drawing.Font("Segoe UI", 11F);
            xrLabel1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrLabel1.Name = "xrLabel1";
            xrLabel1.Padding = new DevExpress.XtraPrinting.PaddingInfo(13, 5, 0, 0, 254F);
            xrLabel1.SizeF = new System.Drawing.SizeF(201.5613F, 53F);
            xrLabel1.StylePriority.UseBackColor = false;
            xrLabel1.StylePriority.UseBorders = false;
            xrLabel1.StylePriority.UseFont = false;
            xrLabel1.StylePriority.UsePadding = false;
            xrLabel1.Text = "Número";
            // 
            // xrLabel2
            // 
            xrLabel2.BackColor = System.Drawing.Color.LightGray;
            xrLabel2.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            xrLabel2.Dpi = 254F;
            xrLabel2.Font = new System.Drawing.Font("Segoe UI", 11F);
            xrLabel2.LocationFloat = new DevExpress.Utils.PointFloat(201.5613F, 0F);
            xrLabel2.Name = "xrLabel2";
            xrLabel2.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel2.SizeF = new System.Drawing.SizeF(336.2897F, 53F);
            xrLabel2.StylePriority.UseBackColor = false;
            xrLabel2.StylePriority.UseBorders = false;
            xrLabel2.StylePriority.UseFont = false;
            xrLabel2.StylePriority.UseTextAlignment = false;
            xrLabel2.Text = "Data/Hora";
            xrLabel2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // tituloDestinatario
            // 
            tituloDestinatario.BackColor = System.Drawing.Color.LightGray;
            tituloDestinatario.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            tituloDestinatario.Dpi = 254F;
            tituloDestinatario.Font = new System.Drawing.Font("Segoe UI", 11F);
            tituloDestinatario.LocationFloat = new DevExpress.Utils.PointFloat(537.8511F, 0F);
            tituloDestinatario.Name = "tituloDestinatario";
            tituloDestinatario.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            tituloDestinatario.SizeF = new System.Drawing.SizeF(616F, 53.0098F);
            tituloDestinatario.StylePriority.UseBackColor = false;
            tituloDestinatario.StylePriority.UseBorders = false;
            tituloDestinatario.StylePriority.UseFont = false;
            tituloDestinatario.Text = "Cliente";
            // 
            // xrLabel6
            // 
            xrLabel6.BackColor = System.Drawing.Color.LightGray;
            xrLabel6.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            xrLabel6.Dpi = 254F;
            xrLabel6.Font = new System.Drawing.Font("Segoe UI", 11F);
            xrLabel6.LocationFloat = new DevExpress.Utils.PointFloat(1478.851F, 0F);
            xrLabel6.Name = "xrLabel6";
            xrLabel6.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel6.SizeF = new System.Drawing.SizeF(206.3391F, 53F);
            xrLabel6.StylePriority.UseBackColor = false;
            xrLabel6.StylePriority.UseBorders = false;
            xrLabel6.StylePriority.UseFont = false;
            xrLabel6.StylePriority.UseTextAlignment = false;
            xrLabel6.Text = "Itens";
            xrLabel6.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel7
            // 
            xrLabel7.BackColor = System.Drawing.Color.LightGray;
            xrLabel7.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            xrLabel7.Dpi = 254F;
            xrLabel7.Font = new System.Drawing.Font("Segoe UI", 11F);
            xrLabel7.LocationFloat = new DevExpress.Utils.PointFloat(1685.19F, 0F);
            xrLabel7.Name = "xrLabel7";
            xrLabel7.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 13, 0, 0, 254F);
            xrLabel7.SizeF = new System.Drawing.SizeF(251.6199F, 53F);
            xrLabel7.StylePriority.UseBackColor = false;
            xrLabel7.StylePriority.UseBorders = false;
            xrLabel7.StylePriority.UseFont = false;
            xrLabel7.StylePriority.UsePadding = false;
            xrLabel7.StylePriority.UseTextAlignment = false;
            xrLabel7.Text = "Total";
            xrLabel7.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // GroupHeader2
            // 
            GroupHeader2.Controls.AddRange(new XRControl[] { origem, xrLabel20 });
            GroupHeader2.Dpi = 254F;
            GroupHeader2.Font = new System.Drawing.Font("Segoe UI", 11F);
            GroupHeader2.HeightF = 89F;
            GroupHeader2.Name = "GroupHeader2";
            GroupHeader2.StylePriority.UseFont = false;
            // 
            // origem
            // 
            origem.Dpi = 254F;
            origem.LocationFloat = new DevExpress.Utils.PointFloat(162.6658F, 25.40002F);
            origem.Name = "origem";
            origem.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            origem.SizeF = new System.Drawing.SizeF(812.2709F, 63.49999F);
            origem.StylePriority.UseTextAlignment = false;
            origem.Text = "ORÇAMENTOS";
            origem.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel20
            // 
            xrLabel20.Dpi = 254F;
            xrLabel20.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            xrLabel20.LocationFloat = new DevExpress.Utils.PointFloat(2.645834F, 25.4F);
            xrLabel20.Name = "xrLabel20";
            xrLabel20.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel20.SizeF = new System.Drawing.SizeF(160.02F, 63.5F);
            xrLabel20.StylePriority.UseFont = false;
            xrLabel20.StylePriority.UseTextAlignment = false;
            xrLabel20.Text = "Origem:";
            xrLabel20.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // DetailReport
            // 
            DetailReport.Bands.AddRange(new Band[] { Detail1, GroupHeader1, GroupFooter3 });
            DetailReport.DataMember = "ItensAcumulados";
            DetailReport.DataSource = bindingSource1;
            DetailReport.Dpi = 254F;
            DetailReport.Level = 1;
            DetailReport.Name = "DetailReport";
            // 
            // Detail1
            // 
            Detail1.Controls.AddRange(new XRControl[] { xrLabel11, xrLabel13, xrLabel18, xrLabel17 });
            Detail1.Dpi = 254F;
            Detail1.HeightF = 53F;
            Detail1.Name = "Detail1";
            // 
            // xrLabel11
            // 
            xrLabel11.BorderColor = System.Drawing.Color.LightGray;
            xrLabel11.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel11.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "ItensAcumulados.Quantidade", "{0: #,0.000}") });
            xrLabel11.Dpi = 254F;
            xrLabel11.LocationFloat = new DevExpress.Utils.PointFloat(1321.768F, 0F);
            xrLabel11.Name = "xrLabel11";
            xrLabel11.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel11.SizeF = new System.Drawing.SizeF(234.0426F, 53F);
            xrLabel11.StylePriority.UseBorderColor = false;
            xrLabel11.StylePriority.UseBorders = false;
            xrLabel11.StylePriority.UseTextAlignment = false;
            xrLabel11.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // xrLabel13
            // 
            xrLabel13.BorderColor = System.Drawing.Color.LightGray;
            xrLabel13.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel13.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "ItensAcumulados.Total", "{0:n2}") });
            xrLabel13.Dpi = 254F;
            xrLabel13.LocationFloat = new DevExpress.Utils.PointFloat(1555.81F, 0F);
            xrLabel13.Name = "xrLabel13";
            xrLabel13.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel13.SizeF = new System.Drawing.SizeF(234.0426F, 53F);
            xrLabel13.StylePriority.UseBorderColor = false;
            xrLabel13.StylePriority.UseBorders = false;
            xrLabel13.StylePriority.UseTextAlignment = false;
            xrLabel13.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel18
            // 
            xrLabel18.BorderColor = System.Drawing.Color.LightGray;
            xrLabel18.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel18.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "ItensAcumulados.Descricao") });
            xrLabel18.Dpi = 254F;
            xrLabel18.LocationFloat = new DevExpress.Utils.PointFloat(404.3358F, 0F);
            xrLabel18.Name = "xrLabel18";
            xrLabel18.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel18.SizeF = new System.Drawing.SizeF(917.432F, 53F);
            xrLabel18.StylePriority.UseBorderColor = false;
            xrLabel18.StylePriority.UseBorders = false;
            // 
            // xrLabel17
            // 
            xrLabel17.BorderColor = System.Drawing.Color.LightGray;
            xrLabel17.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel17.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "ItensAcumulados.CodigoInterno") });
            xrLabel17.Dpi = 254F;
            xrLabel17.LocationFloat = new DevExpress.Utils.PointFloat(129.1685F, 0F);
            xrLabel17.Name = "xrLabel17";
            xrLabel17.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel17.SizeF = new System.Drawing.SizeF(275.1674F, 53F);
            xrLabel17.StylePriority.UseBorderColor = false;
            xrLabel17.StylePriority.UseBorders = false;
            // 
            // GroupHeader1
            // 
            GroupHeader1.Controls.AddRange(new XRControl[] { xrLabel4, xrLabel5, xrLabel10, xrLabel15, xrLabel16 });
            GroupHeader1.Dpi = 254F;
            GroupHeader1.HeightF = 163F;
            GroupHeader1.Name = "GroupHeader1";
            // 
            // xrLabel4
            // 
            xrLabel4.BackColor = System.Drawing.Color.LightGray;
            xrLabel4.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            xrLabel4.Dpi = 254F;
            xrLabel4.Font = new System.Drawing.Font("Segoe UI", 11F);
            xrLabel4.LocationFloat = new DevExpress.Utils.PointFloat(1321.768F, 109.5376F);
            xrLabel4.Name = "xrLabel4";
            xrLabel4.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel4.SizeF = new System.Drawing.SizeF(234.0422F, 53.00001F);
            xrLabel4.StylePriority.UseBackColor = false;
            xrLabel4.StylePriority.UseBorders = false;
            xrLabel4.StylePriority.UseFont = false;
            xrLabel4.StylePriority.UseTextAlignment = false;
            xrLabel4.Text = "Quantidade";
            xrLabel4.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // xrLabel5
            // 
            xrLabel5.Dpi = 254F;
            xrLabel5.Font = new System.Drawing.Font("Segoe UI Semibold", 12F);
            xrLabel5.LocationFloat = new DevExpress.Utils.PointFloat(2.645833F, 25.39993F);
            xrLabel5.Name = "xrLabel5";
            xrLabel5.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel5.SizeF = new System.Drawing.SizeF(1934.164F, 63.5F);
            xrLabel5.StylePriority.UseFont = false;
            xrLabel5.StylePriority.UseTextAlignment = false;
            xrLabel5.Text = "Agrupado por item";
            xrLabel5.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLabel10
            // 
            xrLabel10.BackColor = System.Drawing.Color.LightGray;
            xrLabel10.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            xrLabel10.Dpi = 254F;
            xrLabel10.Font = new System.Drawing.Font("Segoe UI", 11F);
            xrLabel10.LocationFloat = new DevExpress.Utils.PointFloat(129.1685F, 109.5375F);
            xrLabel10.Name = "xrLabel10";
            xrLabel10.Padding = new DevExpress.XtraPrinting.PaddingInfo(13, 5, 0, 0, 254F);
            xrLabel10.SizeF = new System.Drawing.SizeF(275.1674F, 53.00001F);
            xrLabel10.StylePriority.UseBackColor = false;
            xrLabel10.StylePriority.UseBorders = false;
            xrLabel10.StylePriority.UseFont = false;
            xrLabel10.StylePriority.UsePadding = false;
            xrLabel10.Text = "Código";
            // 
            // xrLabel15
            // 
            xrLabel15.BackColor = System.Drawing.Color.LightGray;
            xrLabel15.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            xrLabel15.Dpi = 254F;
            xrLabel15.Font = new System.Drawing.Font("Segoe UI", 11F);
            xrLabel15.LocationFloat = new DevExpress.Utils.PointFloat(404.3358F, 109.5376F);
            xrLabel15.Name = "xrLabel15";
            xrLabel15.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel15.SizeF = new System.Drawing.SizeF(917.432F, 53.00002F);
            xrLabel15.StylePriority.UseBackColor = false;
            xrLabel15.StylePriority.UseBorders = false;
            xrLabel15.StylePriority.UseFont = false;
            xrLabel15.StylePriority.UseTextAlignment = false;
            xrLabel15.Text = "Descrição";
            xrLabel15.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrLabel16
            // 
            xrLabel16.BackColor = System.Drawing.Color.LightGray;
            xrLabel16.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            xrLabel16.Dpi = 254F;
            xrLabel16.Font = new System.Drawing.Font("Segoe UI", 11F);
            xrLabel16.LocationFloat = new DevExpress.Utils.PointFloat(1555.81F, 109.5376F);
            xrLabel16.Name = "xrLabel16";
            xrLabel16.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel16.SizeF = new System.Drawing.SizeF(234.0422F, 53.00001F);
            xrLabel16.StylePriority.UseBackColor = false;
            xrLabel16.StylePriority.UseBorders = false;
            xrLabel16.StylePriority.UseFont = false;
            xrLabel16.StylePriority.UseTextAlignment = false;
            xrLabel16.Text = "Total";
            xrLabel16.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // DetailReport1
            // 
            DetailReport1.Bands.AddRange(new Band[] { Detail2, GroupHeader4, GroupFooter1 });
            DetailReport1.DataMember = "ResumoSituacoes";
            DetailReport1.DataSource = bindingSource1;
            DetailReport1.Dpi = 254F;
            DetailReport1.Level = 2;
            DetailReport1.Name = "DetailReport1";
            DetailReport1.BeforePrint += new PrintEventHandler(DetailReport1_BeforePrint);
            // 
            // Detail2
            // 
            Detail2.Controls.AddRange(new XRControl[] { xrLabel30, xrLabel33 });
            Detail2.Dpi = 254F;
            Detail2.HeightF = 53F;
            Detail2.Name = "Detail2";
            // 
            // xrLabel30
            // 
            xrLabel30.BorderColor = System.Drawing.Color.LightGray;
            xrLabel30.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel30.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "ResumoSituacoes.Situacao") });
            xrLabel30.Dpi = 254F;
            xrLabel30.LocationFloat = new DevExpress.Utils.PointFloat(268.24F, 0F);
            xrLabel30.Name = "xrLabel30";
            xrLabel30.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel30.SizeF = new System.Drawing.SizeF(1032.621F, 53F);
            xrLabel30.StylePriority.UseBorderColor = false;
            xrLabel30.StylePriority.UseBorders = false;
            xrLabel30.StylePriority.UseTextAlignment = false;
            xrLabel30.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel33
            // 
            xrLabel33.BorderColor = System.Drawing.Color.LightGray;
            xrLabel33.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel33.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "ResumoSituacoes.Quantidade") });
            xrLabel33.Dpi = 254F;
            xrLabel33.LocationFloat = new DevExpress.Utils.PointFloat(1300.864F, 0F);
            xrLabel33.Name = "xrLabel33";
            xrLabel33.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel33.SizeF = new System.Drawing.SizeF(428.6254F, 53F);
            xrLabel33.StylePriority.UseBorderColor = false;
            xrLabel33.StylePriority.UseBorders = false;
            xrLabel33.StylePriority.UseTextAlignment = false;
            xrSummary3.FormatString = "{0:n2}";
            xrLabel33.Summary = xrSummary3;
            xrLabel33.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // GroupHeader4
            // 
            GroupHeader4.Controls.AddRange(new XRControl[] { xrLabel39, xrLabel45, xrLabel47 });
            GroupHeader4.Dpi = 254F;
            GroupHeader4.HeightF = 162.54F;
            GroupHeader4.Name = "GroupHeader4";
            // 
            // xrLabel39
            // 
            xrLabel39.Dpi = 254F;
            xrLabel39.Font = new System.Drawing.Font("Segoe UI Semibold", 12F);
            xrLabel39.LocationFloat = new DevExpress.Utils.PointFloat(2.645834F, 25.4F);
            xrLabel39.Name = "xrLabel39";
            xrLabel39.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel39.SizeF = new System.Drawing.SizeF(1934.164F, 63.5F);
            xrLabel39.StylePriority.UseFont = false;
            xrLabel39.StylePriority.UseTextAlignment = false;
            xrLabel39.Text = "Agrupamento por Situação";
            xrLabel39.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLabel45
            // 
            xrLabel45.BackColor = System.Drawing.Color.LightGray;
            xrLabel45.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            xrLabel45.Dpi = 254F;
            xrLabel45.Font = new System.Drawing.Font("Segoe UI", 11F);
            xrLabel45.LocationFloat = new DevExpress.Utils.PointFloat(268.24F, 109.54F);
            xrLabel45.Name = "xrLabel45";
            xrLabel45.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel45.SizeF = new System.Drawing.SizeF(1032.621F, 53F);
            xrLabel45.StylePriority.UseBackColor = false;
            xrLabel45.StylePriority.UseBorders = false;
            xrLabel45.StylePriority.UseFont = false;
            xrLabel45.StylePriority.UseTextAlignment = false;
            xrLabel45.Text = "Situação";
            xrLabel45.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrLabel47
            // 
            xrLabel47.BackColor = System.Drawing.Color.LightGray;
            xrLabel47.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            xrLabel47.Dpi = 254F;
            xrLabel47.Font = new System.Drawing.Font("Segoe UI", 11F);
            xrLabel47.LocationFloat = new DevExpress.Utils.PointFloat(1300.864F, 109.54F);
            xrLabel47.Name = "xrLabel47";
            xrLabel47.Padding = new DevExpress.XtraPrinting.PaddingInfo(13, 5, 0, 0, 254F);
            xrLabel47.SizeF = new System.Drawing.SizeF(428.6257F, 53F);
            xrLabel47.StylePriority.UseBackColor = false;
            xrLabel47.StylePriority.UseBorders = false;
            xrLabel47.StylePriority.UseFont = false;
            xrLabel47.StylePriority.UsePadding = false;
            xrLabel47.StylePriority.UseTextAlignment = false;
            xrLabel47.Text = "Qtde registros";
            xrLabel47.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // GroupFooter1
            // 
            GroupFooter1.Controls.AddRange(new XRControl[] { xrLabel50 });
            GroupFooter1.Dpi = 254F;
            GroupFooter1.HeightF = 76.72916F;
            GroupFooter1.Name = "GroupFooter1";
            // 
            // xrLabel50
            // 
            xrLabel50.BorderColor = System.Drawing.Color.LightGray;
            xrLabel50.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel50.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "ResumoSituacoes.Quantidade") });
            xrLabel50.Dpi = 254F;
            xrLabel50.LocationFloat = new DevExpress.Utils.PointFloat(1300.864F, 0F);
            xrLabel50.Name = "xrLabel50";
            xrLabel50.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel50.SizeF = new System.Drawing.SizeF(428.6254F, 53F);
            xrLabel50.StylePriority.UseBorderColor = false;
            xrLabel50.StylePriority.UseBorders = false;
            xrLabel50.StylePriority.UseTextAlignment = false;
            xrSummary4.Running = SummaryRunning.Report;
            xrLabel50.Summary = xrSummary4;
            xrLabel50.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // GroupFooter3
            // 
            GroupFooter3.Controls.AddRange(new XRControl[] { xrLabel51 });
            GroupFooter3.Dpi = 254F;
            GroupFooter3.HeightF = 53F;
            GroupFooter3.Name = "GroupFooter3";
            // 
            // xrLabel51
            // 
            xrLabel51.BorderColor = System.Drawing.Color.LightGray;
            xrLabel51.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel51.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "ItensAcumulados.Quantidade") });
            xrLabel51.Dpi = 254F;
            xrLabel51.LocationFloat = new DevExpress.Utils.PointFloat(1321.768F, 0F);
            xrLabel51.Name = "xrLabel51";
            xrLabel51.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel51.SizeF = new System.Drawing.SizeF(234.0425F, 53F);
            xrLabel51.StylePriority.UseBorderColor = false;
            xrLabel51.StylePriority.UseBorders = false;
            xrLabel51.StylePriority.UseTextAlignment = false;
            xrSummary5.FormatString = "{0: #,0.000}";
            xrSummary5.Running = SummaryRunning.Report;
            xrLabel51.Summary = xrSummary5;
            xrLabel51.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // OrcamentosPorPeriodo
            // 
            Bands.AddRange(new Band[] { Detail, TopMargin, BottomMargin, DetailReport2, GroupHeader2, DetailReport, DetailReport1 });
            DataSource = bindingSource1;
            Dpi = 254F;
            Font = new System.Drawing.Font("Segoe UI", 10F);
            Margins = new Margins(0, 0, 0, 0);
            PageHeight = 2970;
            PageWidth = 1950;
            PaperKind = PaperKind.Custom;
            ReportUnit = ReportUnit.TenthsOfAMillimeter;
            Version = "15.2";
            ((ISupportInitialize)bindingSource1).EndInit();
            ((ISupportInitialize)this).EndInit();
        }
    }
}
