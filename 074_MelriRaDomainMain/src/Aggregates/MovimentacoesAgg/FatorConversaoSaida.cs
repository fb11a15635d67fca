using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg
{
	public class FatorConversaoSaida
	{
		/// <summary>
		/// Descricao do fator de conversão
		/// </summary>
		public virtual string Descricao { get; set; }

		/// <summary>
		/// Fator de conversão da quantidade
		/// </summary>
		public virtual double FatorConversaoQuantidade { get; set; }

		/// <summary>
		/// Indicador de fator de multiplicacao
		/// </summary>
		public virtual bool Multiplicacao { get; set; }

		/// <summary>
		/// Indicador para o calculo da multiplicacao da quantidade para metros quadrados
		/// </summary>
		public virtual bool CalculaMetrosQuadrados { get; set; }

		/// <summary>
		/// Indicador para o calculo da multiplicacao da quantidade para metros cubicos
		/// </summary>
		public virtual bool CalculaMetrosCubicos { get; set; }

		/// <summary>
		/// Indicador para informar se a quantidade calculada para o fator deve ser arredondada
		/// </summary>
		public virtual bool Arredondar { get; set; }

		public virtual decimal PrecoAlternativo { get; set; }

		public virtual bool UtilizaPrecoAlternativo { get; set; }

		public virtual string CodigoBarras { get; set; }

		public virtual decimal QuantidadeAreaVolume { get; set; }

		public virtual decimal Comprimento { get; set; }

		public virtual decimal Largura { get; set; }

		public virtual decimal Profundidade { get; set; }

		/// <summary>
		/// Parameter order differs from the property order: arredondar comes before
		/// calculaMetrosCubicos, and utilizaPrecoAlternativo before precoAlternativo. Positional
		/// callers must follow this signature, since swapped bools or flags compile without error.
		/// </summary>
		public FatorConversaoSaida(string descricao, double fatorConversaoQuantidade, bool multiplicacao, bool calculaMetrosQuadrados, bool arredondar, bool calculaMetrosCubicos, bool utilizaPrecoAlternativo, decimal precoAlternativo, string codigoBarras, decimal quantidadeAreavolume, decimal comprimento, decimal largura, decimal profundidade)
		{
			Descricao = descricao;
			FatorConversaoQuantidade = fatorConversaoQuantidade;
			Multiplicacao = multiplicacao;
			CalculaMetrosQuadrados = calculaMetrosQuadrados;
			Arredondar = arredondar;
			CalculaMetrosCubicos = calculaMetrosCubicos;
			PrecoAlternativo = precoAlternativo;
			UtilizaPrecoAlternativo = utilizaPrecoAlternativo;
			CodigoBarras = codigoBarras;
			// The parameter spelling quantidadeAreavolume differs in case from the property; this
			// is only the name of the argument.
			QuantidadeAreaVolume = quantidadeAreavolume;
			Comprimento = comprimento;
			Largura = largura;
			Profundidade = profundidade;
		}

		/// <summary>
		/// Leaves every member at its default: zero factors and dimensions, false flags, and null
		/// description and barcode.
		/// </summary>
		public FatorConversaoSaida()
		{
		}
	}
}
