/*
 * Links a company, a profile and a configuration through read-only properties backed by readonly
 * fields, while the ObjectId references and InformacaoIsValid come from PerfilEmpresaPersistencia.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MongoDB.Bson;
using MelriRa.Domain.Main.Resources;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios
{
	public class PerfilEmpresa : PerfilEmpresaPersistencia, IPerfilEmpresa
	{
		#region [ Properties ]

		public virtual Pessoa Empresa { get { return _empresa; } }
		private readonly Pessoa _empresa;

		public virtual Perfil Perfil { get { return _perfil; } }
		private readonly Perfil _perfil;

		public virtual Configuracao Configuracao { get { return _configuracao; } }
		private readonly Configuracao _configuracao;

		#endregion [ Properties ]

		#region [ Constructors ]

		/// <summary>
		/// Sets none of the readonly fields, so Empresa, Perfil and Configuracao stay null when an
		/// instance is built this way.
		/// </summary>
		public PerfilEmpresa()
		{
		}

		#endregion [ Constructors ]
	}
}
