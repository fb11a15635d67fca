/*
 * Holds one module name paired with one view name; the two-argument constructor sets both, the
 * parameterless one leaves them null, and protected setters limit later changes to derived
 * classes.
 */
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios
{
	public class ModuloPinado
	{
		#region [ Properties ]

		public virtual string Modulo { get; protected set; }

		public virtual string View { get; protected set; }

		#endregion [ Properties ]

		#region [ Constructors ]

		public ModuloPinado(string modulo, string view)
		{
			Modulo = modulo;
			View = view;
		}

		public ModuloPinado()
		{
		}

		#endregion [ Constructors ]
	}
}
