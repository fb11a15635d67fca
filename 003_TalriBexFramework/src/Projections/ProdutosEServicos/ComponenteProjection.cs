/*
 * Projects framework product components into domain ComponenteBase objects carrying the product
 * description, the product reference and the quantity.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.ProdutosEServicosEmpresa.Objects;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Infrastructure.Crosscutting;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.Framework.Projections.ProdutosEServicos
{
	public static class ComponenteProjection
	{
		public static ComponenteBase Morfar(this TalriBex.Framework.Models.Cadastros.ProdutosEServicosEmpresa.Objects.Componente componente)
		{
			return FluentFactory<ComponenteFactory>
				.Init()
				.SetarProdutoDescricao(componente.ProdutoDescricao)
				.SetarProdutoReferencia(componente.ProdutoReferencia)
				.SetarQuantidade(componente.Quantidade)
				.Criar();
		}

		public static IEnumerable<ComponenteBase> MorfarCollection(this IEnumerable<TalriBex.Framework.Models.Cadastros.ProdutosEServicosEmpresa.Objects.Componente> componentes)
		{
			// When Is reports the collection as a sequence of ComponenteNull, null is returned
			// instead of an empty sequence, so callers must check for null. Otherwise the lazy
			// Select projects each component in order.
			return componentes.Is<IEnumerable<ComponenteNull>>() ? null : componentes.Select(Morfar);
		}
	}
}
