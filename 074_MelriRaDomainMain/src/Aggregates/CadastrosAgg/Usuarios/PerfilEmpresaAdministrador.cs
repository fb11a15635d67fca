/*
 * Administrator variant of the company-profile link that implements IPerfilEmpresa directly,
 * keeping both the linked objects and their ObjectId references, which the constructor takes from
 * the objects passed in.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios
{
	public class PerfilEmpresaAdministrador : IPerfilEmpresa
	{
		#region [ Properties ]

		public virtual Pessoa Empresa { get { return _empresa; } }
		private readonly Pessoa _empresa;

		public virtual Perfil Perfil { get; protected set; }

		public virtual Configuracao Configuracao { get { return _configuracao; } }
		private readonly Configuracao _configuracao;

		public virtual ObjectId EmpresaReferencia { get; protected set; }

		public virtual ObjectId PerfilReferencia { get { return _perfilReferencia; } }
		private readonly ObjectId _perfilReferencia;

		#endregion [ Properties ]

		#region [ Constructors ]

		public PerfilEmpresaAdministrador(Pessoa empresa, Perfil perfil, Configuracao configuracao = null)
		{
			// The cast yields null when empresa is not an Emitente, while EmpresaReferencia below
			// still takes its Id.
			_empresa = empresa as Emitente;

			Perfil = perfil;

			_configuracao = configuracao;

			// A null empresa or perfil throws here or on the next assignment.
			EmpresaReferencia = empresa.Id;

			_perfilReferencia = perfil.Id;
		}

		public PerfilEmpresaAdministrador()
		{
		}

		#endregion [ Constructors ]

		#region [ Methods ]

		#region Derivations

		/// <summary>
		/// Uses only the company reference, whereas PerfilEmpresaPersistencia also appends
		/// PerfilReferencia.
		/// </summary>
		public virtual string InformacaoIsValid => EmpresaReferencia.ToString();

		#endregion Derivations

		#endregion [ Methods ]
	}
}
