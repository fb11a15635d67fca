/*
 * Base for shortcut classifications: Descricao defaults to the runtime type name, such as
 * "Primario", and each subclass maps a sequence number to a key gesture.
 */
namespace Otus.Modulo.Menus.Models.Menus.Classificacao
{
	using MelriRa.Infrastructure.Crosscutting.KeyGesture;

	public abstract class Classificacao : Infraestrutura.Interfaces.IClassificacao
	{
		#region Propriedades

		public virtual string Descricao => GetType().Name;

		#endregion

		#region Métodos

		public abstract KeyGestureCustom ObterTecla(int sequencia);

		#endregion
	}
}
