/*
 * Describes one component of a composition, with a quantity that can only be set from within the
 * class hierarchy.
 */
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Model.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos
{
	public class Componente : ComponenteBase
	{
		#region Propriedades

		public virtual decimal Quantidade { get; protected set; }

		#endregion

		#region Construtores

		public Componente()
		{
			// Any non-positive quantity falls back to 1, so 0 or -2 becomes 1.
			Quantidade = Quantidade > default(decimal) ? Quantidade : 1;
		}

		#endregion
	}
}
