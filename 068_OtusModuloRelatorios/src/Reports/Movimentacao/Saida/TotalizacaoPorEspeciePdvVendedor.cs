/*
 * Builds a sales report that totals amounts per payment type, optionally grouped by seller and by
 * day, from a summary fetched through a service channel. The constructor creates the filter view
 * models in `Parametros`, and the viewer edits them. `ObterRelatorio` then reads those filters,
 * calls the service and stores the reply in `_lista`. It optionally drops the store-credit type,
 * runs the three grouping steps in a fixed order to choose `_resultado` and band visibility, and
 * binds the rows. It also derives card installment summaries and binds them to the two footer
 * subreports.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraReports.UI;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Relatorios.ViewerHelpers;
using Otus.Infraestrutura.ViewModels.Tipos;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Report.Events;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Recebimentos;
using MelriRa.Distributed.Wcf.Main;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using DevExpress.XtraPrinting;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.Relatorios.Reports.Movimentacao.Saida
{
	public class TotalizacaoPorEspeciePdvVendedor : XtraReport, IRelatorioParametros, IRelatorioGeracaoAutomatica
	{
		private readonly SelecaoValidacaoViewModel<PessoaDto> _vendedor;
		private readonly DataHoraViewModel _dataInicial;
		private readonly DataHoraViewModel _dataFinal;
		private readonly ComboBoxViewModel _origensComboBox;
		private readonly ComboBoxViewModel _situacoesComboBox;
		private readonly BoleanoViewModel _agruparPorVendedor;
		private readonly BoleanoViewModel _agruparPorDia;
		/// <summary>
		/// Rows bound to the main report; which shape it holds depends on the last grouping step
		/// that assigns it.
		/// </summary>
		private IEnumerable<TotalizacaoEspecieDto> _resultado;
		/// <summary>
		/// Raw service reply; `Lista` feeds the main rows and `ListaCartoes` feeds the card
		/// subreports.
		/// </summary>
		private ResumoTotalizacaoEspecieDto _lista;
		private readonly SelecaoCentroCustoViewModel _centroCusto;
		private readonly BoleanoViewModel _omitirCreditoLoja;

		private IContainer components;
		private DetailBand ListaEspecie;
		private TopMarginBand TopMargin;
		private BottomMarginBand BottomMargin;
		private BindingSource bindingSource1;
		private GroupHeaderBand GrupoVendedor;
		private XRLabel lblVendedor;
		private XRLabel xrLabel20;
		private XRLabel xrLabel21;
		private XRLabel vendedor;
		private XRLabel origem;
		private XRLabel situacao;
		private XRLabel xrLabel11;
		private XRLabel xrLabel9;
		private XRLabel xrLabel8;
		private XRLabel xrLabel7;
		private XRLabel xrLabel5;
		private XRLabel xrLabel4;
		private XRLabel xrLabel3;
		private ReportHeaderBand ReportHeader;
		private XRLabel xrLabel12;
		private XRLabel xrLabel13;
		private XRLabel xrLabel14;
		private XRLabel xrLabel15;
		private XRLabel xrLabel16;
		private ReportFooterBand footer;
		private XRLabel xrLabel17;
		private XRLabel xrLabel18;
		private XRLabel xrLabel19;
		private XRLabel xrLabel22;
		private XRLabel xrLabel10;
		private XRLabel xrLabel23;
		private GroupHeaderBand GrupoEspecie;
		private FormattingRule SeNaoForCartaoNaoMostrar;
		private SubBand TituloEspecie;
		private GroupFooterBand TotalizacaoPorEspecie;
		private GroupFooterBand TotalizacaoPorVendedor;
		private XRLabel xrLabel26;
		private XRLabel xrLabel25;
		private XRLabel xrLabel24;
		private XRLabel xrLabel1;
		private XRLabel xrLabel28;
		private XRLabel xrLabel27;
		private XRLabel xrLabel29;
		private GroupHeaderBand GrupoData;
		private XRLabel xrLabel30;
		private XRSubreport totalizacao;
		private XRSubreport resumo;

		/// <summary>
		/// Order of insertion here is the order the filters are added; every constructor step
		/// appends one entry.
		/// </summary>
		public IList<TipoViewModelBase> Parametros { get; protected set; } = new List<TipoViewModelBase>();

		public TotalizacaoPorEspeciePdvVendedor()
		{
			InitializeComponent();

			// The selection only validates when the chosen person has a seller record that is not
			// the null-object `VendedorDtoNull`.
			_vendedor = new SelecaoValidacaoViewModel<PessoaDto>(new SelecaoDto { Titulo = "Vendedor" }, "PessoaListaView", new ValidateParameterPessoa<PessoaDto>(x => !x.Fisica.Vendedor.Is<VendedorDtoNull>(), "Selecione uma pessoa do tipo 'Vendedor'!", TipoPessoaCadastro.Vendedor));
			Parametros.Add(_vendedor);

			_dataInicial = new DataHoraViewModel(new TipoDto { Titulo = "Data/Hora inicial" }) { DataHora = DateTime.Now.Date };
			Parametros.Add(_dataInicial);

			_dataFinal = new DataHoraViewModel(new TipoDto { Titulo = "Data/Hora final" }) { DataHora = DateTime.Now.ToFinalDia() };
			Parametros.Add(_dataFinal);

			List<CodigoDescricaoDto> origens;
			// The origin choices differ by the `IsMEI` flag, but the option list always ends with
			// the catch-all entry added below.
			if (DadosSistema.IsMEI)
			{
				origens = new List<CodigoDescricaoDto>();

				origens.Add(new CodigoDescricaoValorDto { Codigo = 1, Descricao = "Registro de venda", Valor = Convert.ToString(15) });
				origens.Add(new CodigoDescricaoValorDto { Codigo = 2, Descricao = "Nota fiscal de consumidor eletrônica", Valor = Convert.ToString(8) });
			}
			else
			{
				origens = new List<CodigoDescricaoDto>();
				origens.Add(new CodigoDescricaoValorDto { Codigo = 1, Descricao = "Cupom fiscal", Valor = Convert.ToString(6) });
				origens.Add(new CodigoDescricaoValorDto { Codigo = 2, Descricao = "Nota fiscal de consumidor eletrônica", Valor = Convert.ToString(8) });
				origens.Add(new CodigoDescricaoValorDto { Codigo = 3, Descricao = "Cupom fiscal eletrônico", Valor = Convert.ToString(7) });
				origens.Add(new CodigoDescricaoValorDto { Codigo = 4, Descricao = "Nota fiscal eletrônica", Valor = Convert.ToString(3) });
				origens.Add(new CodigoDescricaoValorDto { Codigo = 5, Descricao = "Nota fiscal emitida manualmente", Valor = Convert.ToString(5) });
				origens.Add(new CodigoDescricaoValorDto { Codigo = 6, Descricao = "Nota fiscal de serviço", Valor = Convert.ToString(12) });
			}

			// The catch-all entry is appended last in both branches, so `PosicionarNoUltimo` makes
			// it the initial selection.
			origens.Add(new CodigoDescricaoValorDto { Codigo = 7, Descricao = "Todos os documentos fiscais de saída", Valor = Convert.ToString(101) });
			_origensComboBox = new ComboBoxViewModel(new ComboBoxDto { Titulo = "Origem", Opcoes = origens });
			Parametros.Add(_origensComboBox);
			_origensComboBox.ComboBox.PosicionarNoUltimo();

			var situacoes = new List<CodigoDescricaoDto>()
			{
				new CodigoDescricaoValorDto { Codigo = 1, Descricao = "Concluído", Valor = Convert.ToString(2) },
				new CodigoDescricaoValorDto { Codigo = 2, Descricao = "Cancelado", Valor = Convert.ToString(4) },
				new CodigoDescricaoValorDto { Codigo = 3, Descricao = "Contingência", Valor = Convert.ToString(14) },
				new CodigoDescricaoValorDto { Codigo = 4, Descricao = "Contingência + Concluído", Valor = Convert.ToString(99) }
			};
			_situacoesComboBox = new ComboBoxViewModel(new ComboBoxDto { Titulo = "Situação", Opcoes = situacoes });
			Parametros.Add(_situacoesComboBox);

			_agruparPorVendedor = new BoleanoViewModel(new BoleanoDto { Titulo = "Agrupar por vendedor" });
			Parametros.Add(_agruparPorVendedor);

			_agruparPorDia = new BoleanoViewModel(new BoleanoDto { Titulo = "Agrupar por dia" });
			Parametros.Add(_agruparPorDia);

			_centroCusto = new SelecaoCentroCustoViewModel(new SelecaoDto { Titulo = "Centro de custo" }, "CentroCustoListaView");
			Parametros.Add(_centroCusto);

			_omitirCreditoLoja = new BoleanoViewModel(new BoleanoDto { Titulo = "Omitir espécie 'Crédito loja'" });
			Parametros.Add(_omitirCreditoLoja);
		}

		public string TituloRelatorio => "Totalização por espécie por vendedor";

		public string SubTituloRelatorio
		{
			get
			{
				var result = $"De {_dataInicial.DataHora:dd/MM/yyyy HH:mm} até {_dataFinal.DataHora:dd/MM/yyyy HH:mm}.";

				// Seller and cost centre are only appended when a description is present, so an
				// empty filter leaves just the date range.
				if (!string.IsNullOrEmpty(_vendedor.DescricaoReferencia))
				{
					result += string.Format(" Vendedor: {0}", _vendedor.DescricaoReferencia);
				}

				if (!string.IsNullOrEmpty(_centroCusto.DescricaoReferencia))
				{
					result += string.Format(" Centro de custo: {0}", _centroCusto.DescricaoReferencia);
				}

				return result;
			}
		}

		public bool Retrato => true;

		public string DescricaoDetalhada => @"Exibe o total acumulado em cada meio de pagamento utilizado em vendas, com possibilidade de filtrar e agrupar por vendedor. O valor de cada venda é rateado entre os vendedores dos itens.";

		private bool _favorito;
		/// <summary>
		/// Each assignment publishes an event, even when the value does not change.
		/// </summary>
		public bool Favorito
		{
			get { return _favorito; }
			set
			{
				_favorito = value;
				DadosSistema.GetEventPublisher().Publish(new FavoritouRelatorioEvent(this, value));
			}
		}

		public async Task<XtraReport> ObterRelatorio()
		{
			// Both combo values are stored as strings and parsed back to integers, so each combo
			// must have a selected item of type `CodigoDescricaoValorDto`. The day flag is passed
			// to the service, so the rows can carry a `Data` for day grouping.
			_lista = await DadosSistema.GetService().Canal<IMovimentacaoSaidaRelatorioModuleService, Task<ResumoTotalizacaoEspecieDto>>(service => service.TotalizacaoPorEspeciePorVendedor(_dataInicial.DataHora, _dataFinal.DataHora, _vendedor.Referencia,
				Convert.ToString(_origensComboBox.ComboBox.ItemSelecionado.To<CodigoDescricaoValorDto>().Valor).ToInt(),
				Convert.ToString(_situacoesComboBox.ComboBox.ItemSelecionado.To<CodigoDescricaoValorDto>().Valor).ToInt(),
				_agruparPorDia.Valor,
				_centroCusto.Referencia));

			// Filtering matches on the description text of a new `CreditoLoja`. Only `Lista` is
			// filtered, so card rows in `ListaCartoes` still reach the subreports.
			if (_omitirCreditoLoja.Valor)
			{
				_lista.Lista = _lista.Lista.Where(x => !x.Descricao.Equals(new CreditoLoja().Descricao));
			}

			situacao.Text = _situacoesComboBox.ComboBox.ItemSelecionado.Descricao;
			origem.Text = _origensComboBox.ComboBox.ItemSelecionado.Descricao;

			// The order matters: `AgruparMeioPagamento` runs last and replaces `_resultado` with
			// aggregated rows unless seller grouping is active. Without that step, `_resultado`
			// would stay null when no grouping applies.
			AgruparVendedor();
			AgruparData();
			AgruparMeioPagamento();

			DataSource = _resultado;

			var resultado = CriarResumoETotalizacaoPorParcelamentoEmCartao();

			// The same single-item list shape goes to both subreports, and each reads its own part
			// of the shared result.
			resumo.ReportSource.DataSource = new List<ResumoETotalizacaoEspecieDto> { resultado };
			totalizacao.ReportSource.DataSource = new List<ResumoETotalizacaoEspecieDto> { resultado };

			return this;
		}

		/// <summary>
		/// Applies only when grouping by seller is requested and no single seller is filtered,
		/// because a filtered seller would produce one group. It adds the seller group field and
		/// shows the seller header and footer.
		/// </summary>
		private void AgruparVendedor()
		{
			if (!_agruparPorVendedor.Valor || !string.IsNullOrEmpty(_vendedor.DescricaoReferencia))
				return;

			GrupoVendedor.GroupFields.Add(new GroupField("Vendedor", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending));

			lblVendedor.Visible = true;
			vendedor.Visible = true;
			TotalizacaoPorVendedor.Visible = true;
			_resultado = _lista.Lista;
		}

		private void AgruparData()
		{
			// The date band is hidden rather than removed when day grouping is off, so its layout
			// stays in place.
			GrupoData.Visible = _agruparPorDia.Valor;

			if (!_agruparPorDia.Valor)
				return;

			GrupoData.GroupFields.Add(new GroupField("Data", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending));
			_resultado = _lista.Lista;
		}

		/// <summary>
		/// This is the exact complement of the `AgruparVendedor` condition, so exactly one of the
		/// two runs. Here the seller bands are hidden and the service rows are merged across
		/// sellers.
		/// </summary>
		private void AgruparMeioPagamento()
		{
			if (_agruparPorVendedor.Valor && string.IsNullOrEmpty(_vendedor.DescricaoReferencia))
				return;

			GrupoVendedor.GroupFields.Clear();

			lblVendedor.Visible = false;
			vendedor.Visible = false;
			TotalizacaoPorVendedor.Visible = false;

			// Rows sharing a type code, description and card brand (plus day, when grouping by
			// day) are summed. For example, two seller rows for the same brand with values 30 and
			// 20 and quantities 1 and 2 become one row with value 50 and quantity 3.
			_resultado = _agruparPorDia.Valor
				? _lista.Lista
				.ToList()
				.GroupBy(g => new { g.Codigo, g.Descricao, g.DescricaoBandeira, g.Data })
				.Select(s => new TotalizacaoEspecieDto
				{
					Codigo = s.Key.Codigo,
					Descricao = s.Key.Descricao,
					DescricaoBandeira = s.Key.DescricaoBandeira,
					Quantidade = s.Sum(x => x.Quantidade),
					Valor = s.Sum(x => x.Valor),
					Participacao = s.Sum(x => x.Participacao),
					Data = s.Key.Data
				})
				.ToListEmptyWhenNull()
				: _lista.Lista
				.ToList()
				.GroupBy(g => new { g.Codigo, g.Descricao, g.DescricaoBandeira })
				.Select(s => new TotalizacaoEspecieDto
				{
					Codigo = s.Key.Codigo,
					Descricao = s.Key.Descricao,
					DescricaoBandeira = s.Key.DescricaoBandeira,
					Quantidade = s.Sum(x => x.Quantidade),
					Valor = s.Sum(x => x.Valor),
					Participacao = s.Sum(x => x.Participacao)
				})
				.ToListEmptyWhenNull();
		}

		/// <summary>
		/// Builds two independent breakdowns of the card rows: one per brand, debit flag and
		/// installment count, and one across brands per debit flag and installment count.
		/// </summary>
		private ResumoETotalizacaoEspecieDto CriarResumoETotalizacaoPorParcelamentoEmCartao()
		{
			var resumo = new List<ItemTotalizacaoEspecieDto>();
			var totalizacao = new List<ItemTotalizacaoEspecieDto>();

			// Sorting by brand only; groups of the same brand keep the order in which they first
			// appear in `ListaCartoes`.
			foreach (var resumoBandeira in _lista.ListaCartoes.GroupBy(x => new { x.DescricaoBandeira, x.Debito, x.NumeroParcelas }).OrderBy(x => x.Key.DescricaoBandeira))
			{
				// Debit shows the brand alone, and credit shows the brand plus the installment
				// count. A count of 0 is printed as 1, so brand "X" with 0 installments becomes "X
				// 1x" and with 3 installments becomes "X 3x".
				var descricao = resumoBandeira.Key.Debito
					? string.Format("{0}", resumoBandeira.Key.DescricaoBandeira)
					: (!resumoBandeira.Key.Debito && resumoBandeira.Key.NumeroParcelas == 0)
						? string.Format("{0} 1x", resumoBandeira.Key.DescricaoBandeira)
						: string.Format("{0} {1}x", resumoBandeira.Key.DescricaoBandeira, resumoBandeira.Key.NumeroParcelas);

				resumo.Add(new ItemTotalizacaoEspecieDto
				{
					Descricao = descricao,
					Valor = resumoBandeira.Sum(x => x.Valor)
				});
			}

			// Ordering by the boolean puts credit groups (false) before debit (true), so "Débito"
			// lines come last.
			foreach (var totalizacaoBandeira in _lista.ListaCartoes.GroupBy(x => new { x.Debito, x.NumeroParcelas }).OrderBy(x => x.Key.Debito))
			{
				var descricao = totalizacaoBandeira.Key.Debito ? "Débito" : (!totalizacaoBandeira.Key.Debito && totalizacaoBandeira.Key.NumeroParcelas == 0) ? "1x" : string.Format("{0}x", totalizacaoBandeira.Key.NumeroParcelas);

				totalizacao.Add(new ItemTotalizacaoEspecieDto
				{
					Descricao = descricao,
					Valor = totalizacaoBandeira.Sum(x => x.Valor)
				});
			}

			return new ResumoETotalizacaoEspecieDto
			{
				Resumo = resumo,
				Totalizacao = totalizacao
			};
		}

		/// <summary>
		/// Releases the designer container that owns `bindingSource1`, then the report itself.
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
		/// Lays out the bands in tenths of a millimetre on a 1900 by 2970 custom page with no
		/// margins. The seller group (level 2) nests outside the day group (level 1), which nests
		/// outside the per-type group sorted by `Descricao`. The rule `SeNaoForCartaoNaoMostrar`
		/// hides the brand column when `Codigo` is 1, 3 or 4. Group-footer summaries reset per
		/// group, while report-footer summaries run over the whole report.
		/// </summary>
		private void InitializeComponent()
		{
			components = new Container();
			var xrSummary1 = new XRSummary();
			var xrSummary2 = new XRSummary();
			var xrSummary3 = new XRSummary();
			var xrSummary4 = new XRSummary();
			var xrSummary5 = new XRSummary();
			var xrSummary6 = new XRSummary();
			var xrSummary7 = new XRSummary();
			var xrSummary8 = new XRSummary();
			var xrSummary9 = new XRSummary();
			ListaEspecie = new DetailBand();
			xrLabel10 = new XRLabel();
			SeNaoForCartaoNaoMostrar = new FormattingRule();
			xrLabel15 = new XRLabel();
			xrLabel11 = new XRLabel();
			xrLabel9 = new XRLabel();
			xrLabel8 = new XRLabel();
			xrLabel7 = new XRLabel();
			TopMargin = new TopMarginBand();
			BottomMargin = new BottomMarginBand();
			GrupoVendedor = new GroupHeaderBand();
			lblVendedor = new XRLabel();
			vendedor = new XRLabel();
			xrLabel5 = new XRLabel();
			xrLabel4 = new XRLabel();
			xrLabel3 = new XRLabel();
			xrLabel20 = new XRLabel();
			xrLabel21 = new XRLabel();
			origem = new XRLabel();
			situacao = new XRLabel();
			ReportHeader = new ReportHeaderBand();
			xrLabel16 = new XRLabel();
			xrLabel12 = new XRLabel();
			xrLabel13 = new XRLabel();
			xrLabel14 = new XRLabel();
			footer = new ReportFooterBand();
			xrLabel28 = new XRLabel();
			xrLabel17 = new XRLabel();
			xrLabel18 = new XRLabel();
			xrLabel19 = new XRLabel();
			xrLabel22 = new XRLabel();
			xrLabel23 = new XRLabel();
			GrupoEspecie = new GroupHeaderBand();
			TituloEspecie = new SubBand();
			TotalizacaoPorEspecie = new GroupFooterBand();
			xrLabel29 = new XRLabel();
			TotalizacaoPorVendedor = new GroupFooterBand();
			xrLabel27 = new XRLabel();
			xrLabel26 = new XRLabel();
			xrLabel25 = new XRLabel();
			xrLabel24 = new XRLabel();
			xrLabel1 = new XRLabel();
			GrupoData = new GroupHeaderBand();
			xrLabel30 = new XRLabel();
			bindingSource1 = new BindingSource(components);
			resumo = new XRSubreport();
			totalizacao = new XRSubreport();
			((ISupportInitialize)bindingSource1).BeginInit();
			((ISupportInitialize)this).BeginInit();

			// ListaEspecie
			ListaEspecie.Controls.AddRange(new XRControl[] { xrLabel10, xrLabel15, xrLabel11, xrLabel9, xrLabel8 });
			ListaEspecie.Dpi = 254F;
			ListaEspecie.Font = new Font("Segoe UI", 10F);
			ListaEspecie.HeightF = 58.42F;
			ListaEspecie.Name = "ListaEspecie";
			ListaEspecie.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
			ListaEspecie.StylePriority.UseFont = false;
			ListaEspecie.TextAlignment = TextAlignment.TopLeft;

			// xrLabel10
			xrLabel10.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "DescricaoBandeira") });
			xrLabel10.Dpi = 254F;
			xrLabel10.FormattingRules.Add(SeNaoForCartaoNaoMostrar);
			xrLabel10.LocationFloat = new PointFloat(694.4239F, 0F);
			xrLabel10.Name = "xrLabel10";
			xrLabel10.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
			xrLabel10.SizeF = new SizeF(436.5615F, 58.42F);

			// SeNaoForCartaoNaoMostrar
			SeNaoForCartaoNaoMostrar.Condition = "([Codigo] == 1) Or ([Codigo] == 3) Or ([Codigo] == 4)";
			SeNaoForCartaoNaoMostrar.Formatting.Visible = DefaultBoolean.False;
			SeNaoForCartaoNaoMostrar.Name = "SeNaoForCartaoNaoMostrar";

			// xrLabel15
			xrLabel15.Dpi = 254F;
			xrLabel15.LocationFloat = new PointFloat(1279.152F, 0F);
			xrLabel15.Name = "xrLabel15";
			xrLabel15.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
			xrLabel15.SizeF = new SizeF(47.625F, 58.42F);
			xrLabel15.StylePriority.UseTextAlignment = false;
			xrLabel15.Text = "%";
			xrLabel15.TextAlignment = TextAlignment.TopRight;

			// xrLabel11
			xrLabel11.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Valor", "{0:0.00}") });
			xrLabel11.Dpi = 254F;
			xrLabel11.LocationFloat = new PointFloat(1654.863F, 0F);
			xrLabel11.Name = "xrLabel11";
			xrLabel11.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
			xrLabel11.SizeF = new SizeF(245.1373F, 58.42F);
			xrLabel11.StylePriority.UseTextAlignment = false;
			xrLabel11.TextAlignment = TextAlignment.TopRight;

			// xrLabel9
			xrLabel9.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Quantidade", "{0:#}") });
			xrLabel9.Dpi = 254F;
			xrLabel9.LocationFloat = new PointFloat(1326.777F, 0F);
			xrLabel9.Name = "xrLabel9";
			xrLabel9.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
			xrLabel9.SizeF = new SizeF(328.0848F, 58.42F);
			xrLabel9.StylePriority.UseTextAlignment = false;
			xrLabel9.TextAlignment = TextAlignment.TopRight;

			// xrLabel8
			xrLabel8.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Participacao", "{0:0.00}") });
			xrLabel8.Dpi = 254F;
			xrLabel8.LocationFloat = new PointFloat(1130.986F, 0F);
			xrLabel8.Name = "xrLabel8";
			xrLabel8.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
			xrLabel8.SizeF = new SizeF(148.1664F, 58.42F);
			xrLabel8.StylePriority.UseTextAlignment = false;
			xrLabel8.TextAlignment = TextAlignment.TopRight;

			// xrLabel7
			xrLabel7.Borders = BorderSide.Bottom;
			xrLabel7.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Descricao") });
			xrLabel7.Dpi = 254F;
			xrLabel7.Font = new Font("Segoe UI Semibold", 11F);
			xrLabel7.LocationFloat = new PointFloat(119.1959F, 0F);
			xrLabel7.Name = "xrLabel7";
			xrLabel7.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
			xrLabel7.SizeF = new SizeF(1780.804F, 58.41998F);
			xrLabel7.StylePriority.UseBorders = false;
			xrLabel7.StylePriority.UseFont = false;

			// TopMargin
			TopMargin.Dpi = 254F;
			TopMargin.HeightF = 0F;
			TopMargin.Name = "TopMargin";
			TopMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
			TopMargin.TextAlignment = TextAlignment.TopLeft;

			// BottomMargin
			BottomMargin.Dpi = 254F;
			BottomMargin.HeightF = 0F;
			BottomMargin.Name = "BottomMargin";
			BottomMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
			BottomMargin.TextAlignment = TextAlignment.TopLeft;

			// GrupoVendedor
			GrupoVendedor.Controls.AddRange(new XRControl[] { lblVendedor, vendedor });
			GrupoVendedor.Dpi = 254F;
			GrupoVendedor.Font = new Font("Segoe UI", 11F);
			GrupoVendedor.HeightF = 95.25F;
			GrupoVendedor.Level = 2;
			GrupoVendedor.Name = "GrupoVendedor";
			GrupoVendedor.StylePriority.UseFont = false;

			// lblVendedor
			lblVendedor.BackColor = Color.Gainsboro;
			lblVendedor.Borders = BorderSide.Top;
			lblVendedor.Dpi = 254F;
			lblVendedor.Font = new Font("Segoe UI Semibold", 11F, FontStyle.Bold);
			lblVendedor.LocationFloat = new PointFloat(2.779175F, 31.74998F);
			lblVendedor.Name = "lblVendedor";
			lblVendedor.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
			lblVendedor.SizeF = new SizeF(201.6671F, 63.5F);
			lblVendedor.StylePriority.UseBackColor = false;
			lblVendedor.StylePriority.UseBorders = false;
			lblVendedor.StylePriority.UseFont = false;
			lblVendedor.StylePriority.UseTextAlignment = false;
			lblVendedor.Text = "Vendedor:";
			lblVendedor.TextAlignment = TextAlignment.MiddleLeft;

			// vendedor
			vendedor.BackColor = Color.Gainsboro;
			vendedor.Borders = BorderSide.Top;
			vendedor.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Vendedor") });
			vendedor.Dpi = 254F;
			vendedor.Font = new Font("Segoe UI", 11F, FontStyle.Bold);
			vendedor.LocationFloat = new PointFloat(204.4463F, 31.75F);
			vendedor.Name = "vendedor";
			vendedor.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
			vendedor.SizeF = new SizeF(1695.554F, 63.5F);
			vendedor.StylePriority.UseBackColor = false;
			vendedor.StylePriority.UseBorders = false;
			vendedor.StylePriority.UseFont = false;
			vendedor.StylePriority.UseTextAlignment = false;
			vendedor.TextAlignment = TextAlignment.MiddleLeft;

			// xrLabel5
			xrLabel5.BackColor = Color.Transparent;
			xrLabel5.BorderDashStyle = BorderDashStyle.Dash;
			xrLabel5.Borders = BorderSide.Bottom;
			xrLabel5.Dpi = 254F;
			xrLabel5.Font = new Font("Segoe UI Semibold", 11F);
			xrLabel5.LocationFloat = new PointFloat(1654.863F, 0F);
			xrLabel5.Name = "xrLabel5";
			xrLabel5.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
			xrLabel5.SizeF = new SizeF(245.1373F, 58.42F);
			xrLabel5.StylePriority.UseBackColor = false;
			xrLabel5.StylePriority.UseBorderDashStyle = false;
			xrLabel5.StylePriority.UseBorders = false;
			xrLabel5.StylePriority.UseFont = false;
			xrLabel5.StylePriority.UseTextAlignment = false;
			xrLabel5.Text = "Valor";
			xrLabel5.TextAlignment = TextAlignment.TopRight;

			// xrLabel4
			xrLabel4.BackColor = Color.Transparent;
			xrLabel4.BorderDashStyle = BorderDashStyle.Dash;
			xrLabel4.Borders = BorderSide.Bottom;
			xrLabel4.Dpi = 254F;
			xrLabel4.Font = new Font("Segoe UI Semibold", 11F);
			xrLabel4.LocationFloat = new PointFloat(1326.778F, 0F);
			xrLabel4.Name = "xrLabel4";
			xrLabel4.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
			xrLabel4.SizeF = new SizeF(328.085F, 58.42F);
			xrLabel4.StylePriority.UseBackColor = false;
			xrLabel4.StylePriority.UseBorderDashStyle = false;
			xrLabel4.StylePriority.UseBorders = false;
			xrLabel4.StylePriority.UseFont = false;
			xrLabel4.StylePriority.UseTextAlignment = false;
			xrLabel4.Text = "Qtd. Finalizações";
			xrLabel4.TextAlignment = TextAlignment.TopRight;

			// xrLabel3
			xrLabel3.BackColor = Color.Transparent;
			xrLabel3.BorderDashStyle = BorderDashStyle.Dash;
			xrLabel3.Borders = BorderSide.Bottom;
			xrLabel3.Dpi = 254F;
			xrLabel3.Font = new Font("Segoe UI Semibold", 11F);
			xrLabel3.LocationFloat = new PointFloat(1130.986F, 0F);
			xrLabel3.Name = "xrLabel3";
			xrLabel3.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
			xrLabel3.SizeF = new SizeF(195.7916F, 58.42001F);
			xrLabel3.StylePriority.UseBackColor = false;
			xrLabel3.StylePriority.UseBorderDashStyle = false;
			xrLabel3.StylePriority.UseBorders = false;
			xrLabel3.StylePriority.UseFont = false;
			xrLabel3.StylePriority.UseTextAlignment = false;
			xrLabel3.Text = "Percentual";
			xrLabel3.TextAlignment = TextAlignment.TopRight;

			// xrLabel20
			xrLabel20.Dpi = 254F;
			xrLabel20.Font = new Font("Segoe UI Semibold", 11F);
			xrLabel20.LocationFloat = new PointFloat(0F, 10.58333F);
			xrLabel20.Name = "xrLabel20";
			xrLabel20.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
			xrLabel20.SizeF = new SizeF(160.02F, 63.5F);
			xrLabel20.StylePriority.UseFont = false;
			xrLabel20.StylePriority.UseTextAlignment = false;
			xrLabel20.Text = "Origem:";
			xrLabel20.TextAlignment = TextAlignment.MiddleLeft;

			// xrLabel21
			xrLabel21.Dpi = 254F;
			xrLabel21.Font = new Font("Segoe UI Semibold", 11F);
			xrLabel21.LocationFloat = new PointFloat(0F, 74.08334F);
			xrLabel21.Name = "xrLabel21";
			xrLabel21.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
			xrLabel21.SizeF = new SizeF(177.8F, 63.50002F);
			xrLabel21.StylePriority.UseFont = false;
			xrLabel21.StylePriority.UseTextAlignment = false;
			xrLabel21.Text = "Situação:";
			xrLabel21.TextAlignment = TextAlignment.MiddleLeft;

			// origem
			origem.Dpi = 254F;
			origem.LocationFloat = new PointFloat(160.02F, 10.58333F);
			origem.Name = "origem";
			origem.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
			origem.SizeF = new SizeF(812.2709F, 63.5F);
			origem.StylePriority.UseTextAlignment = false;
			origem.Text = "origem";
			origem.TextAlignment = TextAlignment.MiddleLeft;

			// situacao
			situacao.Dpi = 254F;
			situacao.LocationFloat = new PointFloat(177.8F, 74.08334F);
			situacao.Name = "situacao";
			situacao.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
			situacao.SizeF = new SizeF(794.4907F, 63.50002F);
			situacao.StylePriority.UseTextAlignment = false;
			situacao.Text = "situacao";
			situacao.TextAlignment = TextAlignment.MiddleLeft;

			// ReportHeader
			ReportHeader.Controls.AddRange(new XRControl[] { xrLabel20, origem, xrLabel21, situacao });
			ReportHeader.Dpi = 254F;
			ReportHeader.Font = new Font("Segoe UI", 11F);
			ReportHeader.HeightF = 137.5833F;
			ReportHeader.Name = "ReportHeader";
			ReportHeader.StylePriority.UseFont = false;

			// xrLabel16
			xrLabel16.BorderDashStyle = BorderDashStyle.Dash;
			xrLabel16.Borders = BorderSide.Top;
			xrLabel16.Dpi = 254F;
			xrLabel16.LocationFloat = new PointFloat(1279.152F, 0F);
			xrLabel16.Name = "xrLabel16";
			xrLabel16.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
			xrLabel16.SizeF = new SizeF(47.625F, 58.42F);
			xrLabel16.StylePriority.UseBorderDashStyle = false;
			xrLabel16.StylePriority.UseBorders = false;
			xrLabel16.StylePriority.UseTextAlignment = false;
			xrLabel16.Text = "%";
			xrLabel16.TextAlignment = TextAlignment.TopRight;

			// xrLabel12
			xrLabel12.BorderDashStyle = BorderDashStyle.Dash;
			xrLabel12.Borders = BorderSide.Top;
			xrLabel12.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Participacao") });
			xrLabel12.Dpi = 254F;
			xrLabel12.LocationFloat = new PointFloat(1130.985F, 0F);
			xrLabel12.Name = "xrLabel12";
			xrLabel12.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
			xrLabel12.SizeF = new SizeF(148.1666F, 58.42F);
			xrLabel12.StylePriority.UseBorderDashStyle = false;
			xrLabel12.StylePriority.UseBorders = false;
			xrLabel12.StylePriority.UseTextAlignment = false;
			xrSummary1.FormatString = "{0:0.00}";
			xrSummary1.Running = SummaryRunning.Group;
			xrLabel12.Summary = xrSummary1;
			xrLabel12.TextAlignment = TextAlignment.TopRight;

			// xrLabel13
			xrLabel13.BorderDashStyle = BorderDashStyle.Dash;
			xrLabel13.Borders = BorderSide.Top;
			xrLabel13.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Quantidade") });
			xrLabel13.Dpi = 254F;
			xrLabel13.LocationFloat = new PointFloat(1326.777F, 0F);
			xrLabel13.Name = "xrLabel13";
			xrLabel13.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
			xrLabel13.SizeF = new SizeF(328.0848F, 58.42F);
			xrLabel13.StylePriority.UseBorderDashStyle = false;
			xrLabel13.StylePriority.UseBorders = false;
			xrLabel13.StylePriority.UseTextAlignment = false;
			xrSummary2.FormatString = "{0:#}";
			xrSummary2.Running = SummaryRunning.Group;
			xrLabel13.Summary = xrSummary2;
			xrLabel13.TextAlignment = TextAlignment.TopRight;

			// xrLabel14
			xrLabel14.BorderDashStyle = BorderDashStyle.Dash;
			xrLabel14.Borders = BorderSide.Top;
			xrLabel14.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Valor") });
			xrLabel14.Dpi = 254F;
			xrLabel14.LocationFloat = new PointFloat(1654.863F, 8.074442E-05F);
			xrLabel14.Name = "xrLabel14";
			xrLabel14.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
			xrLabel14.SizeF = new SizeF(245.1368F, 58.42F);
			xrLabel14.StylePriority.UseBorderDashStyle = false;
			xrLabel14.StylePriority.UseBorders = false;
			xrLabel14.StylePriority.UseTextAlignment = false;
			xrSummary3.FormatString = "{0:0.00}";
			xrSummary3.Running = SummaryRunning.Group;
			xrLabel14.Summary = xrSummary3;
			xrLabel14.TextAlignment = TextAlignment.TopRight;

			// footer
			footer.Controls.AddRange(new XRControl[] { totalizacao, resumo, xrLabel28, xrLabel17, xrLabel18, xrLabel19, xrLabel22 });
			footer.Dpi = 254F;
			footer.Font = new Font("Segoe UI", 12F);
			footer.HeightF = 341.25F;
			footer.Name = "footer";
			footer.StylePriority.UseFont = false;

			// xrLabel28
			xrLabel28.BackColor = Color.Transparent;
			xrLabel28.BorderDashStyle = BorderDashStyle.Solid;
			xrLabel28.Borders = BorderSide.Top;
			xrLabel28.BorderWidth = 2F;
			xrLabel28.Dpi = 254F;
			xrLabel28.Font = new Font("Segoe UI Semibold", 11F);
			xrLabel28.LocationFloat = new PointFloat(2.779465F, 44.87323F);
			xrLabel28.Name = "xrLabel28";
			xrLabel28.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
			xrLabel28.SizeF = new SizeF(1128.205F, 60.00005F);
			xrLabel28.StylePriority.UseBackColor = false;
			xrLabel28.StylePriority.UseBorderDashStyle = false;
			xrLabel28.StylePriority.UseBorders = false;
			xrLabel28.StylePriority.UseBorderWidth = false;
			xrLabel28.StylePriority.UseFont = false;
			xrLabel28.StylePriority.UseTextAlignment = false;
			xrLabel28.Text = "Totalização geral:";
			xrLabel28.TextAlignment = TextAlignment.TopRight;

			// xrLabel17
			xrLabel17.Borders = BorderSide.Top;
			xrLabel17.BorderWidth = 2F;
			xrLabel17.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Valor") });
			xrLabel17.Dpi = 254F;
			xrLabel17.LocationFloat = new PointFloat(1654.863F, 44.87323F);
			xrLabel17.Name = "xrLabel17";
			xrLabel17.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
			xrLabel17.SizeF = new SizeF(245.1368F, 60F);
			xrLabel17.StylePriority.UseBorders = false;
			xrLabel17.StylePriority.UseBorderWidth = false;
			xrLabel17.StylePriority.UseTextAlignment = false;
			xrSummary4.FormatString = "{0:0.00}";
			xrSummary4.Running = SummaryRunning.Report;
			xrLabel17.Summary = xrSummary4;
			xrLabel17.TextAlignment = TextAlignment.TopRight;

			// xrLabel18
			xrLabel18.Borders = BorderSide.Top;
			xrLabel18.BorderWidth = 2F;
			xrLabel18.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Quantidade") });
			xrLabel18.Dpi = 254F;
			xrLabel18.LocationFloat = new PointFloat(1326.777F, 44.87323F);
			xrLabel18.Name = "xrLabel18";
			xrLabel18.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
			xrLabel18.SizeF = new SizeF(328.0848F, 60F);
			xrLabel18.StylePriority.UseBorders = false;
			xrLabel18.StylePriority.UseBorderWidth = false;
			xrLabel18.StylePriority.UseTextAlignment = false;
			xrSummary5.FormatString = "{0:#}";
			xrSummary5.Running = SummaryRunning.Report;
			xrLabel18.Summary = xrSummary5;
			xrLabel18.TextAlignment = TextAlignment.TopRight;

			// xrLabel19
			xrLabel19.Borders = BorderSide.Top;
			xrLabel19.BorderWidth = 2F;
			xrLabel19.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Participacao") });
			xrLabel19.Dpi = 254F;
			xrLabel19.LocationFloat = new PointFloat(1130.985F, 44.87323F);
			xrLabel19.Name = "xrLabel19";
			xrLabel19.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
			xrLabel19.SizeF = new SizeF(148.1666F, 60.00002F);
			xrLabel19.StylePriority.UseBorders = false;
			xrLabel19.StylePriority.UseBorderWidth = false;
			xrLabel19.StylePriority.UseTextAlignment = false;
			xrSummary6.FormatString = "{0:0.00}";
			xrSummary6.Running = SummaryRunning.Report;
			xrLabel19.Summary = xrSummary6;
			xrLabel19.TextAlignment = TextAlignment.TopRight;

			// xrLabel22
			xrLabel22.Borders = BorderSide.Top;
			xrLabel22.BorderWidth = 2F;
			xrLabel22.Dpi = 254F;
			xrLabel22.LocationFloat = new PointFloat(1279.152F, 44.87339F);
			xrLabel22.Name = "xrLabel22";
			xrLabel22.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
			xrLabel22.SizeF = new SizeF(47.625F, 60F);
			xrLabel22.StylePriority.UseBorders = false;
			xrLabel22.StylePriority.UseBorderWidth = false;
			xrLabel22.StylePriority.UseTextAlignment = false;
			xrLabel22.Text = "%";
			xrLabel22.TextAlignment = TextAlignment.TopRight;

			// xrLabel23
			xrLabel23.BackColor = Color.Transparent;
			xrLabel23.BorderDashStyle = BorderDashStyle.Dash;
			xrLabel23.Borders = BorderSide.Bottom;
			xrLabel23.Dpi = 254F;
			xrLabel23.Font = new Font("Segoe UI Semibold", 11F);
			xrLabel23.FormattingRules.Add(SeNaoForCartaoNaoMostrar);
			xrLabel23.LocationFloat = new PointFloat(694.425F, 0F);
			xrLabel23.Name = "xrLabel23";
			xrLabel23.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
			xrLabel23.SizeF = new SizeF(436.5611F, 58.42001F);
			xrLabel23.StylePriority.UseBackColor = false;
			xrLabel23.StylePriority.UseBorderDashStyle = false;
			xrLabel23.StylePriority.UseBorders = false;
			xrLabel23.StylePriority.UseFont = false;
			xrLabel23.Text = "Bandeira";

			// GrupoEspecie
			GrupoEspecie.Controls.AddRange(new XRControl[] { xrLabel7 });
			GrupoEspecie.Dpi = 254F;
			GrupoEspecie.Font = new Font("Segoe UI", 9.75F);
			GrupoEspecie.GroupFields.AddRange(new GroupField[] { new GroupField("Descricao", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending) });
			GrupoEspecie.HeightF = 58.41999F;
			GrupoEspecie.Name = "GrupoEspecie";
			GrupoEspecie.StylePriority.UseFont = false;
			GrupoEspecie.SubBands.AddRange(new SubBand[] { TituloEspecie });

			// TituloEspecie
			TituloEspecie.Controls.AddRange(new XRControl[] { xrLabel23, xrLabel3, xrLabel4, xrLabel5 });
			TituloEspecie.Dpi = 254F;
			TituloEspecie.HeightF = 58.42001F;
			TituloEspecie.Name = "TituloEspecie";

			// TotalizacaoPorEspecie
			TotalizacaoPorEspecie.Controls.AddRange(new XRControl[] { xrLabel29, xrLabel14, xrLabel13, xrLabel12, xrLabel16 });
			TotalizacaoPorEspecie.Dpi = 254F;
			TotalizacaoPorEspecie.Font = new Font("Segoe UI Semibold", 11F);
			TotalizacaoPorEspecie.HeightF = 58.42008F;
			TotalizacaoPorEspecie.Name = "TotalizacaoPorEspecie";
			TotalizacaoPorEspecie.StylePriority.UseFont = false;

			// xrLabel29
			xrLabel29.BackColor = Color.Transparent;
			xrLabel29.BorderDashStyle = BorderDashStyle.Dash;
			xrLabel29.Borders = BorderSide.Top;
			xrLabel29.Dpi = 254F;
			xrLabel29.Font = new Font("Segoe UI Semibold", 11F);
			xrLabel29.LocationFloat = new PointFloat(694.4239F, 0F);
			xrLabel29.Name = "xrLabel29";
			xrLabel29.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
			xrLabel29.SizeF = new SizeF(436.5613F, 58.41996F);
			xrLabel29.StylePriority.UseBackColor = false;
			xrLabel29.StylePriority.UseBorderDashStyle = false;
			xrLabel29.StylePriority.UseBorders = false;
			xrLabel29.StylePriority.UseFont = false;
			xrLabel29.StylePriority.UseTextAlignment = false;
			xrLabel29.Text = "Totalização da espécie:";
			xrLabel29.TextAlignment = TextAlignment.TopLeft;

			// TotalizacaoPorVendedor
			TotalizacaoPorVendedor.Controls.AddRange(new XRControl[] { xrLabel27, xrLabel26, xrLabel25, xrLabel24, xrLabel1 });
			TotalizacaoPorVendedor.Dpi = 254F;
			TotalizacaoPorVendedor.Font = new Font("Segoe UI Semibold", 11F);
			TotalizacaoPorVendedor.HeightF = 100.2117F;
			TotalizacaoPorVendedor.Level = 2;
			TotalizacaoPorVendedor.Name = "TotalizacaoPorVendedor";
			TotalizacaoPorVendedor.StylePriority.UseFont = false;

			// xrLabel27
			xrLabel27.BackColor = Color.Transparent;
			xrLabel27.BorderDashStyle = BorderDashStyle.DashDot;
			xrLabel27.Borders = BorderSide.Top;
			xrLabel27.Dpi = 254F;
			xrLabel27.Font = new Font("Segoe UI Semibold", 11F);
			xrLabel27.LocationFloat = new PointFloat(160.02F, 41.7917F);
			xrLabel27.Name = "xrLabel27";
			xrLabel27.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
			xrLabel27.SizeF = new SizeF(960.436F, 58.41996F);
			xrLabel27.StylePriority.UseBackColor = false;
			xrLabel27.StylePriority.UseBorderDashStyle = false;
			xrLabel27.StylePriority.UseBorders = false;
			xrLabel27.StylePriority.UseFont = false;
			xrLabel27.StylePriority.UseTextAlignment = false;
			xrLabel27.Text = "Totalização do vendedor:";
			xrLabel27.TextAlignment = TextAlignment.TopRight;

			// xrLabel26
			xrLabel26.BorderDashStyle = BorderDashStyle.DashDot;
			xrLabel26.Borders = BorderSide.Top;
			xrLabel26.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Valor") });
			xrLabel26.Dpi = 254F;
			xrLabel26.LocationFloat = new PointFloat(1654.863F, 41.7917F);
			xrLabel26.Name = "xrLabel26";
			xrLabel26.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
			xrLabel26.SizeF = new SizeF(245.1368F, 58.42F);
			xrLabel26.StylePriority.UseBorderDashStyle = false;
			xrLabel26.StylePriority.UseBorders = false;
			xrLabel26.StylePriority.UseTextAlignment = false;
			xrSummary7.FormatString = "{0:0.00}";
			xrSummary7.Running = SummaryRunning.Group;
			xrLabel26.Summary = xrSummary7;
			xrLabel26.TextAlignment = TextAlignment.TopRight;

			// xrLabel25
			xrLabel25.BorderDashStyle = BorderDashStyle.DashDot;
			xrLabel25.Borders = BorderSide.Top;
			xrLabel25.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Quantidade") });
			xrLabel25.Dpi = 254F;
			xrLabel25.LocationFloat = new PointFloat(1326.778F, 41.7917F);
			xrLabel25.Name = "xrLabel25";
			xrLabel25.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
			xrLabel25.SizeF = new SizeF(328.0848F, 58.42F);
			xrLabel25.StylePriority.UseBorderDashStyle = false;
			xrLabel25.StylePriority.UseBorders = false;
			xrLabel25.StylePriority.UseTextAlignment = false;
			xrSummary8.FormatString = "{0:#}";
			xrSummary8.Running = SummaryRunning.Group;
			xrLabel25.Summary = xrSummary8;
			xrLabel25.TextAlignment = TextAlignment.TopRight;

			// xrLabel24
			xrLabel24.BorderDashStyle = BorderDashStyle.DashDot;
			xrLabel24.Borders = BorderSide.Top;
			xrLabel24.Dpi = 254F;
			xrLabel24.LocationFloat = new PointFloat(1279.153F, 41.7917F);
			xrLabel24.Name = "xrLabel24";
			xrLabel24.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
			xrLabel24.SizeF = new SizeF(47.625F, 58.42F);
			xrLabel24.StylePriority.UseBorderDashStyle = false;
			xrLabel24.StylePriority.UseBorders = false;
			xrLabel24.StylePriority.UseTextAlignment = false;
			xrLabel24.Text = "%";
			xrLabel24.TextAlignment = TextAlignment.TopRight;

			// xrLabel1
			xrLabel1.BorderDashStyle = BorderDashStyle.DashDot;
			xrLabel1.Borders = BorderSide.Top;
			xrLabel1.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Participacao") });
			xrLabel1.Dpi = 254F;
			xrLabel1.LocationFloat = new PointFloat(1130.986F, 41.7917F);
			xrLabel1.Name = "xrLabel1";
			xrLabel1.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
			xrLabel1.SizeF = new SizeF(148.1666F, 58.42F);
			xrLabel1.StylePriority.UseBorderDashStyle = false;
			xrLabel1.StylePriority.UseBorders = false;
			xrLabel1.StylePriority.UseTextAlignment = false;
			xrSummary9.FormatString = "{0:0.00}";
			xrSummary9.Running = SummaryRunning.Group;
			xrLabel1.Summary = xrSummary9;
			xrLabel1.TextAlignment = TextAlignment.TopRight;

			// GrupoData
			GrupoData.Controls.AddRange(new XRControl[] { xrLabel30 });
			GrupoData.Dpi = 254F;
			GrupoData.Font = new Font("Segoe UI", 11F);
			GrupoData.HeightF = 58.42F;
			GrupoData.Level = 1;
			GrupoData.Name = "GrupoData";
			GrupoData.StylePriority.UseFont = false;

			// xrLabel30
			xrLabel30.BackColor = Color.Gainsboro;
			xrLabel30.BorderDashStyle = BorderDashStyle.Solid;
			xrLabel30.Borders = BorderSide.None;
			xrLabel30.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Data", "{0:dd/MM/yyyy}") });
			xrLabel30.Dpi = 254F;
			xrLabel30.Font = new Font("Segoe UI", 11F, FontStyle.Bold);
			xrLabel30.LocationFloat = new PointFloat(2.779465F, 0F);
			xrLabel30.Name = "xrLabel30";
			xrLabel30.Padding = new PaddingInfo(11, 11, 11, 10, 254F);
			xrLabel30.SizeF = new SizeF(1897.221F, 58.42F);
			xrLabel30.StylePriority.UseBackColor = false;
			xrLabel30.StylePriority.UseBorderDashStyle = false;
			xrLabel30.StylePriority.UseBorders = false;
			xrLabel30.StylePriority.UseFont = false;
			xrLabel30.StylePriority.UsePadding = false;
			xrLabel30.StylePriority.UseTextAlignment = false;
			xrLabel30.Text = "xrLabel30";
			xrLabel30.TextAlignment = TextAlignment.MiddleLeft;

			// bindingSource1
			bindingSource1.DataSource = typeof(TotalizacaoEspecieDto);

			// resumo
			resumo.Dpi = 254F;
			resumo.LocationFloat = new PointFloat(0F, 146.7049F);
			resumo.Name = "resumo";
			resumo.ReportSource = new ResumoPorParcelamentoEmCartao();
			resumo.SizeF = new SizeF(1900F, 58.42006F);

			// totalizacao
			totalizacao.Dpi = 254F;
			totalizacao.LocationFloat = new PointFloat(0F, 234.2291F);
			totalizacao.Name = "totalizacao";
			totalizacao.ReportSource = new TotalizacaoPorParcelamentoEmCartao();
			totalizacao.SizeF = new SizeF(1900F, 58.42006F);

			// TotalizacaoPorEspeciePdvVendedor
			Bands.AddRange(new Band[] { ListaEspecie, TopMargin, BottomMargin, GrupoVendedor, ReportHeader, footer, GrupoEspecie, TotalizacaoPorEspecie, TotalizacaoPorVendedor, GrupoData });
			DataSource = bindingSource1;
			Dpi = 254F;
			FormattingRuleSheet.AddRange(new FormattingRule[] { SeNaoForCartaoNaoMostrar });
			Margins = new Margins(0, 0, 0, 0);
			PageHeight = 2970;
			PageWidth = 1900;
			PaperKind = System.Drawing.Printing.PaperKind.Custom;
			ReportUnit = ReportUnit.TenthsOfAMillimeter;
			Version = "15.2";
			((ISupportInitialize)bindingSource1).EndInit();
			((ISupportInitialize)this).EndInit();
		}
	}
}
