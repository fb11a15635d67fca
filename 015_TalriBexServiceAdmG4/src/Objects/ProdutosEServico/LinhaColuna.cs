/*
 * Holds one numbered row or column label, exposed as two indexed CSV properties.
 */
using TalriBex.Infra.Core.Attributes.PropertyHolding;

namespace TalriBex.ServiceAdmG4.Objects.ProdutosEServico
{
	public class LinhaColuna
	{
		public LinhaColuna(int codigo, string descricao)
		{
			Codigo = codigo;
			Descricao = descricao;
		}

		[CSVProperty(0)]
		public int Codigo { get; private set; }

		[CSVProperty(1)]
		public string Descricao { get; private set; }

		/// <summary>
		/// Lets a bare string become a LinhaColuna with code 0; callers that need a real code must
		/// use the constructor.
		/// </summary>
		public static implicit operator LinhaColuna(string descricao)
		{
			return new LinhaColuna(0, descricao);
		}
	}
}
