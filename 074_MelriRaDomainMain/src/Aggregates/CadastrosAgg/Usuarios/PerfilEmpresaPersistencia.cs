/*
 * Persistence base for PerfilEmpresa that keeps only the ObjectId references linking a company to
 * a profile.
 */
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios
{
	public class PerfilEmpresaPersistencia
	{
		#region [ Properties ]

		public virtual ObjectId EmpresaReferencia { get; protected set; }

		public virtual ObjectId PerfilReferencia { get; protected set; }

		#region Derivations

		/// <summary>
		/// Joins the two ids with no separator; two 24-character hex ids give a 48-character
		/// string.
		/// </summary>
		public virtual string InformacaoIsValid => EmpresaReferencia.ToString() + PerfilReferencia;

		#endregion Derivations

		#endregion [ Properties ]

		#region [ Constructors ]

		public PerfilEmpresaPersistencia(ObjectId empresaReferencia, ObjectId perfilReferencia)
		{
			EmpresaReferencia = empresaReferencia;
			PerfilReferencia = perfilReferencia;
		}

		/// <summary>
		/// Leaves both references at default(ObjectId).
		/// </summary>
		public PerfilEmpresaPersistencia()
		{
		}

		#endregion [ Constructors ]
	}
}
