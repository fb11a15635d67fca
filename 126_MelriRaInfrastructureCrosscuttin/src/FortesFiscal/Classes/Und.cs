/*
 * Holds a unit code and its description for a UND record and renders them as one line: the tag,
 * then the unit with 6 and the description with 60 as the second argument to FormatarAlfanumerico.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes
{
	public class Und : IRegistro
	{
		private Und(string unidademedida, string descricao)
		{
			UnidadeMedida = unidademedida;
			Descricao = descricao;
		}

		private Und() { }

		public string Tipo
		{
			get { return "UND"; }
		}

		public string UnidadeMedida { get; protected set; }

		public string Descricao { get; protected set; }

		public string ObterLinha()
		{
			return Tipo + Formatos.FormatarAlfanumerico(UnidadeMedida, 6) + Formatos.FormatarAlfanumerico(Descricao, 60);
		}

		/// <summary>
		/// Copies both values into a new instance; the instance the Com method was called on keeps
		/// the change as well.
		/// </summary>
		protected Und Build()
		{
			return new Und(UnidadeMedida, Descricao);
		}

		public static Und Criar()
		{
			return new Und();
		}

		/// <summary>
		/// Example: Criar().ComUnidadeMedida("KG").ComDescricao("Quilo") returns a copy holding
		/// both values.
		/// </summary>
		public Und ComUnidadeMedida(string unidademedida)
		{
			UnidadeMedida = unidademedida;

			return Build();
		}

		public Und ComDescricao(string descricao)
		{
			Descricao = descricao;

			return Build();
		}
	}
}
