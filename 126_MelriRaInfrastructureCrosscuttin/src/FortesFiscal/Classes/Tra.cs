/*
 * Builds the TRA record, a line made of its tag and the QuantidadeLinhas count, which callers set
 * directly since it has no Com method.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes
{
	public class Tra : IRegistro
	{
		private Tra() { }

		/// <summary>
		/// Public setter with no builder step; Criar leaves it at 0.
		/// </summary>
		public int QuantidadeLinhas { get; set; }
		public string Tipo
		{
			get { return "TRA"; }
		}

		public string ObterLinha()
		{
			return string.Empty + Tipo + Formatos.FormatarInteiro(QuantidadeLinhas);
		}

		public static Tra Criar()
		{
			return new Tra();
		}
	}
}
