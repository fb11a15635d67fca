 /*
  * Pairs an order number with the ObjectId of a referenced menu. Criar returns an empty instance,
  * and ComOrdem and ComMenuReferencia fill it in place and return the same object for chaining.
  * Build copies both values into a new instance, so later changes to the builder leave what Build
  * already returned untouched.
  */
 using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.MenusRapido
{
	public class ItemOrdemMenuRapido
	{
		#region 9 - Construtores [Protected e/ou Private]
		private ItemOrdemMenuRapido() { }

		private ItemOrdemMenuRapido(int ordem, ObjectId menuReferencia)
		{
			Ordem = ordem;
			MenuReferencia = menuReferencia;
		}
		#endregion

		#region 6 - Campos calculados
		#endregion

		#region 2 - Defaults e pesquisa
		#endregion

		#region 7 - Validações que geram eventos de dominio
		#endregion

		#region 3 - Campos estaticos publicos
		#endregion

		#region 5 - Fabricas de Objetos
		public static ItemOrdemMenuRapido Criar()
		{
			return new ItemOrdemMenuRapido();
		}
		#endregion

		#region 8 - Helpers
		#endregion

		#region 4 - Propriedades Virtuais Publicas
		public virtual int Ordem { get; protected set; }
		#endregion

		#region 98 - Propriedades navegaveis no mongo
		public virtual ObjectId MenuReferencia { get; protected set; }
		#endregion

		#region 1 - Métodos
		public virtual ItemOrdemMenuRapido ComOrdem(int ordem)
		{
			Ordem = ordem;

			return this;
		}

		public virtual ItemOrdemMenuRapido ComMenuReferencia(string menuReferencia)
		{
			// The TryParse result is ignored: null or any string that is not a 24-character hex
			// ObjectId leaves the out value at the default ObjectId, and that value is stored.
			ObjectId.TryParse(menuReferencia, out ObjectId menuReferenciaObj);

			MenuReferencia = menuReferenciaObj;

			return this;
		}

		public virtual ItemOrdemMenuRapido Build()
		{
			return new ItemOrdemMenuRapido(Ordem, MenuReferencia);
		}
		#endregion
	}
}
