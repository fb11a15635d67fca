using System.Linq.Expressions;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios
{
	/// <summary>
	/// Static query specifications over Perfil.
	/// </summary>
	public static class PerfilSpecifications
	{
		#region Definição de Especificações

		public static ISpecification<Perfil> PorPerfilAdministrador()
		{
			// Matches by runtime type, so only PerfilAdministrador instances or their subclasses
			// pass.
			return new DirectSpecification<Perfil>(x => x is PerfilAdministrador);
		}

		#endregion Definição de Especificações
	}
}
