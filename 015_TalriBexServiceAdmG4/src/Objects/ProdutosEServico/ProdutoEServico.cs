/*
 * Maps one Estoque record onto the fields of a product or service row. SetarProdutoEServico must
 * run first: it stores the record in _estoque, which GradeValida and every other method read, and
 * it takes the next code from a counter passed by ref. After that, callers may build the grid, the
 * row and column labels, the stock quantity object, the custom-field values and, for compositions,
 * the component list, each read from the same stored record. Most source values are converted with
 * helper extensions such as ToInt and ToDecimal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Helpers;
using TalriBex.Infra.Core.Attributes.PropertyHolding;
using TalriBex.ServiceAdmG4.Objects.CamposPersonalizados;
using TalriBex.ServiceAdmG4.Objects.ProdutosEServico.Composicoes;
using TalriBex.ServiceAdmG4.Objects.ProdutosEServico.Quantidades;
using TalriBex.ServiceAdmG4.Objects.ProdutosEServico.Tributacoes.Federal;
using TalriBex.ServiceAdmG4.Types;

namespace TalriBex.ServiceAdmG4.Objects.ProdutosEServico
{
	public class ProdutoEServico
	{
		private Estoque _estoque;

		public ProdutoEServico()
		{
			InformacoesCamposPersonalizados = new List<InformacaoCampoPersonalizado>();
		}

		public void SetarProdutoEServico(ref int codigo, Estoque estoque, ILookup<string, TributacaoFederal> tributacoesFederais, ILookup<string, Unidades> unidadesMedidas)
		{
			_estoque = estoque;
			// Incrementing before assigning means a counter starting at 0 gives this product code
			// 1, and the caller's counter ends at the last code used.
			codigo++;
			Codigo = codigo;
			// Purely numeric codes are round-tripped through int to drop leading zeros, so
			// "000123" becomes "123"; codes with any non-digit are kept as they are.
			// GerarComposicao normalizes component codes the same way so that they match.
			CodigoInterno = _estoque.Codigo.All(Char.IsDigit) ? _estoque.Codigo.ToInt().ToString() : _estoque.Codigo;
			Ativo = true;
			DataInclusao = DateTime.Now;
			CodigoBarra = _estoque.Barras;
			SetarPadraoBarra(_estoque.Barras);
			Nome = _estoque.Nome;
			Caracteristica = _estoque.Caracteristica;
			Localizacao = _estoque.Local_Armazenado;
			Observacao = _estoque.Observacao;
			// The product is weighable only when Padrao equals the name of the Peso member of
			// ProdutoPadraoBarra.
			Pesavel = _estoque.Padrao == ProdutoPadraoBarra.Peso.GetNameEnum();
			// A group that is empty or holds any non-digit becomes subgroup 0.
			IdSubGrupo = _estoque.Grupo.IsNotNullOrEmpty() && _estoque.Grupo.All(Char.IsDigit) ? _estoque.Grupo.ToInt() : 0;
			// The unit text is trimmed before the lookup; the ILookup indexer returns an empty
			// sequence for a missing key, so an unknown or blank unit gives 0.
			IdUnidadeMedida = _estoque.Und_Venda.IsNotNullOrEmpty() ? (unidadesMedidas[_estoque.Und_Venda.Trim()].FirstOrDefault()?.Id ?? 0) : 0;
			// SingleOrDefault gives 0 when the code has no federal taxation, but throws if the
			// code has more than one; the list class reports that failure together with the
			// product code.
			IdTributacaoFederal = tributacoesFederais[_estoque.Codigo].SingleOrDefault()?.Id ?? 0;
			IdTributacaoEstadual = _estoque.Cod_Trib.ToInt();
			IdSetor = _estoque.Setor;
			Cest = _estoque.Cest;
			PrecoCusto = _estoque.Preco_De_Custo.ToDecimal();
			PrecoVenda = _estoque.Preco_Consumidor.ToDecimal();
			PrecoCustoMedio = _estoque.Custo_Medio.ToDecimal();
			PercentualComissao = _estoque.Per_Com_Vendedor.ToDecimal();
			Ncm = _estoque.Ncm;
			CodigoAtividade = _estoque.CodAtividade.ToString();
			CodigoGenero = _estoque.Cod_Genero;
			PesoLiquido = _estoque.Peso_Liquido.ToDecimal();
			PesoBruto = _estoque.Peso_Bruto.ToDecimal();
			Fci = _estoque.Fci;
			SetarIat(_estoque.Iat);
			SetarIppt(_estoque.Ippt);
			DiasValidade = _estoque.Validade.ToInt();
			// Depends on DiasValidade, which is set on the line above.
			SetarTipoValidade(DiasValidade);
			Vendavel = _estoque.Vendavel;
			// GradeValida reads _estoque, which was assigned at the top of this method.
			SetarClassificaoProdutoServico(GradeValida, _estoque.Utiliza_Serial, _estoque.Servico, _estoque.Tipo);
			TipoDoItem = !string.IsNullOrWhiteSpace(_estoque.Tipo_Do_Item) ? _estoque.Tipo_Do_Item.ToInt() : 0;
		}

		/// <summary>
		/// True only when both the row and column grid strings are non-empty. It gates grid
		/// creation, label extraction and the Grade classification.
		/// </summary>
		public bool GradeValida => _estoque.Grade_Y.IsNotNullOrEmpty() && _estoque.Grade_X.IsNotNullOrEmpty();

		[CSVPropertyIgnore]
		public Grade GerarGrade(ref int codigo)
		{
			// Grid codes come from their own counter, separate from the product codes.
			codigo++;
			return new Grade(codigo, $"Grade produto código interno : {CodigoInterno}", _estoque.Grade_Y, _estoque.Grade_X);
		}

		public IEnumerable<string> ObterLinhasColunas()
		{
			if (!GradeValida)
				return Enumerable.Empty<string>();

			var linhas = _estoque.Grade_Y.Split(';')
				.Where(l => l.IsNotNullOrEmpty())
				.ToList();
			var colunas = _estoque.Grade_X.Split(';')
				.Where(c => c.IsNotNullOrEmpty())
				.ToList();
			// Union already removes repeats, so a label used as both a row and a column appears
			// once: rows "P;M" with columns "M;Azul" give P, M, Azul.
			return linhas.Union(colunas)
				.GroupBy(lc => lc)
				.Select(lc => lc.Key);
		}

		[CSVPropertyIgnore]
		public void GerarComposicao(ILookup<string, KeyValuePair<int, string>> componentes)
		{
			// Component codes are normalized like CodigoInterno before the lookup, and entries
			// with an empty Codigo are dropped. A code with no matching component yields a default
			// KeyValuePair, so its Key is 0.
			Componentes = _estoque.Componentes
				.Where(componente => componente.Codigo.IsNotNullOrEmpty())
				.Select(componente => new
				{
					componente,
					codigo = componentes[componente.Codigo.ToInt().ToString()].FirstOrDefault().Key
				})
				.Select(a => new ServiceAdmG4.Objects.ProdutosEServico.Composicoes.Componente(a.codigo, a.componente.Qtd.ToDecimal()))
				.ToList();
		}

		[CSVPropertyIgnore]
		public void GerarEstoqueQuantidade()
		{
			// Grid quantities take precedence over serials, and serials over plain quantities;
			// only one of the three objects is created.
			if (_estoque.Grade_Qua.IsNotNullOrEmpty())
			{
				GerarEstoqueQuantidadeGrade();
				return;
			}
			if (_estoque.Seriais.Any())
			{
				GerarEstoqueQuantidadeSerial();
				return;
			}
			GerarEstoqueQuantidadeNormal();
		}

		private void GerarEstoqueQuantidadeNormal()
		{
			Estoque = new QuantidadeNormal
			(
				_estoque.Qtd_Em_Estoque.ToDecimal(),
				_estoque.Qtd_Minima.ToDecimal(),
				_estoque.Qtd_Maxima.ToDecimal()
			);
		}

		private void GerarEstoqueQuantidadeGrade()
		{
			Estoque = new QuantidadeGrade
			(
				_estoque.Qtd_Em_Estoque.ToDecimal(),
				_estoque.Qtd_Minima.ToDecimal(),
				_estoque.Qtd_Maxima.ToDecimal(),
				_estoque.Grade_Qua
			);
		}

		private void GerarEstoqueQuantidadeSerial()
		{
			Estoque = new QuantidadeSerial
			(
				_estoque.Qtd_Em_Estoque.ToDecimal(),
				_estoque.Qtd_Minima.ToDecimal(),
				_estoque.Qtd_Maxima.ToDecimal(),
				_estoque.Seriais.Select(s => s.Serial)
					.ToList()
			);
		}

		private void SetarPadraoBarra(string codigoBarra)
		{
			// A length of 13 gives Ean13. Any other non-empty length except 8 gives Gtin. Null,
			// empty or 8 characters falls through to Ean8; for example, "12345678901234" (14
			// characters) is Gtin.
			if (codigoBarra?.Length == 13)
			{
				PadraoBarra = ProdutoPadraoBarra.Ean13;
				return;
			}

			if (codigoBarra.IsNotNullOrEmpty() && codigoBarra?.Length != 8)
			{
				PadraoBarra = ProdutoPadraoBarra.Gtin;
				return;
			}

			PadraoBarra = ProdutoPadraoBarra.Ean8;
		}

		private void SetarIat(string iat)
		{
			// Casts 1 when the text exactly equals the description of Iat.Arredondamento,
			// otherwise 0.
			Iat = (Iat)(iat == Iat.Arredondamento.GetDescriptionEnum() ? 1 : 0);
		}

		private void SetarIppt(string ippt)
		{
			// Same rule as SetarIat, matched against the description of Ippt.Terceiro.
			Ippt = (Ippt)(ippt == Ippt.Terceiro.GetDescriptionEnum() ? 1 : 0);
		}

		private void SetarClassificaoProdutoServico(bool produtoGrade, bool produtoSerial, bool servico, string tipo)
		{
			// The first match wins: service, then grid, then serial, then the Tipo text compared
			// with the descriptions of Componente, Composicao and ConsumoProprio; anything else is
			// Normal. A service that also has a grid is still classified as Servico.
			if (servico)
			{
				Classificacao = ClassificacaoProdutoServico.Servico;
				return;
			}

			if (produtoGrade)
			{
				Classificacao = ClassificacaoProdutoServico.Grade;
				return;
			}

			if (produtoSerial)
			{
				Classificacao = ClassificacaoProdutoServico.Serial;
				return;
			}

			if (tipo == ClassificacaoProdutoServico.Componente.GetDescriptionEnum())
			{
				Classificacao = ClassificacaoProdutoServico.Componente;
				return;
			}

			if (tipo == ClassificacaoProdutoServico.Composicao.GetDescriptionEnum())
			{
				Classificacao = ClassificacaoProdutoServico.Composicao;
				return;
			}

			if (tipo == ClassificacaoProdutoServico.ConsumoProprio.GetDescriptionEnum())
			{
				Classificacao = ClassificacaoProdutoServico.ConsumoProprio;
				return;
			}

			Classificacao = ClassificacaoProdutoServico.Normal;
		}

		private void SetarTipoValidade(int dias)
		{
			// More than 31 days casts 1, otherwise 0; for example, 31 gives 0 and 45 gives 1.
			TipoValidade = (TipoValidade)(dias > 31 ? 1 : 0);
		}

		public void GerarInformacaoCampoPersonalizado(IEnumerable<CampoPersonalizado> camposPersonalizados)
		{
			// When the record has no custom values, nothing is added and the list created in the
			// constructor stays empty.
			if (_estoque.InformacoesCamposPersonalizados is null || !_estoque.InformacoesCamposPersonalizados.Any())
				return;

			foreach (var campoPersonalizado in camposPersonalizados)
			{
				// Each field is looked up in the record by its Campo name, and a null or empty
				// value skips that field. Codigo is used here, so SetarProdutoEServico must
				// already have run.
				var informacao = _estoque.InformacoesCamposPersonalizados[campoPersonalizado.Campo];
				string valorInformacao = informacao?.ToString();
				if (valorInformacao.IsNullOrEmpty())
					continue;

				var informacaoCampoPersonalizado = new InformacaoCampoPersonalizado(Codigo, valorInformacao, campoPersonalizado.Codigo, campoPersonalizado);
				InformacoesCamposPersonalizados.Add(informacaoCampoPersonalizado);
			}
		}

		[CSVProperty(0)]
		public int Codigo { get; private set; }

		[CSVProperty(1)]
		public DateTime DataInclusao { get; private set; }

		[CSVProperty(2)]
		public bool Ativo { get; private set; }

		[CSVProperty(3)]
		public string CodigoInterno { get; private set; }

		[CSVProperty(4)]
		public string CodigoBarra { get; private set; }

		[CSVProperty(5)]
		public ProdutoPadraoBarra PadraoBarra { get; private set; }

		[CSVProperty(6)]
		public string Nome { get; private set; }

		[CSVProperty(7)]
		public string Caracteristica { get; private set; }

		[CSVProperty(8)]
		public string Localizacao { get; private set; }

		[CSVProperty(9)]
		public string Observacao { get; private set; }

		[CSVProperty(10)]
		public bool Pesavel { get; private set; }

		[CSVProperty(11)]
		public int IdSubGrupo { get; private set; }

		[CSVProperty(12)]
		public int IdUnidadeMedida { get; private set; }

		[CSVProperty(13)]
		public int IdTributacaoFederal { get; private set; }

		[CSVProperty(14)]
		public int IdTributacaoEstadual { get; private set; }

		[CSVProperty(15)]
		public int IdTributacaoMunicipal { get; }

		[CSVProperty(16)]
		public int IdSetor { get; private set; }

		[CSVProperty(17)]
		public string Cest { get; private set; }

		[CSVProperty(18)]
		public decimal PrecoCusto { get; private set; }

		[CSVProperty(19)]
		public decimal PrecoVenda { get; private set; }

		[CSVProperty(20)]
		public decimal PrecoCustoMedio { get; private set; }

		[CSVProperty(21)]
		public decimal PercentualComissao { get; private set; }

		[CSVProperty(22)]
		public string Ncm { get; private set; }

		[CSVProperty(23)]
		public string CodigoAtividade { get; private set; }

		[CSVProperty(24)]
		public int CodigoGenero { get; private set; }

		[CSVProperty(25)]
		public decimal PesoLiquido { get; private set; }

		[CSVProperty(26)]
		public decimal PesoBruto { get; private set; }

		[CSVProperty(27)]
		public string Fci { get; private set; }

		[CSVProperty(28)]
		public Iat Iat { get; private set; }

		[CSVProperty(29)]
		public Ippt Ippt { get; private set; }

		[CSVProperty(30)]
		public bool Vendavel { get; private set; }

		[CSVProperty(31)]
		public ClassificacaoProdutoServico Classificacao { get; private set; }

		[CSVProperty(32)]
		public int TipoDoItem { get; private set; }

		[CSVProperty(33)]
		public int DiasValidade { get; private set; }

		[CSVProperty(34)]
		public TipoValidade TipoValidade { get; private set; }

		[CSVPropertyListNumberOfValues(6)]
		[CSVPropertyListIgnoreLastEmpty(2)]
		public IEnumerable<ServiceAdmG4.Objects.ProdutosEServico.Composicoes.Componente> Componentes { get; private set; }

		/// <summary>
		/// Each of the three quantity types must be assignable to QuantidadeNormal, because
		/// GerarEstoqueQuantidade stores whichever one it builds here.
		/// </summary>
		[CSVProperty(7)]
		public QuantidadeNormal Estoque { get; private set; }

		[CSVPropertyList(32)]
		[CSVPropertyListIgnoreLastEmpty(146)]
		public IList<InformacaoCampoPersonalizado> InformacoesCamposPersonalizados { get; private set; }
	}
}
