/*
 * Describes a pharmacy's registration data and pairs it with a null-object subclass. FarmaciaDto
 * holds settable values, while FarmaciaDtoNull overrides only the getters to return fixed
 * defaults. KnownType lets a DataContractSerializer accept the subclass wherever the base type is
 * declared.
 */
using System;
using System.Runtime.Serialization;
using NullGuard;
using MelriRa.Application.Main.Dto.Cadastros.Usuarios;

namespace MelriRa.Application.Main.Dto.Cadastros.Pessoas
{
	[KnownType(typeof(FarmaciaDtoNull))]
    public class FarmaciaDto
    {
		/// <summary>
		/// The user starts as a null-object instance rather than null, so callers can read
		/// UsuarioFarmaciaPopular without a null check.
		/// </summary>
		private UsuarioFarmaciaPopularDto _usuario = new UsuarioFarmaciaPopularDtoNull();
		private string _numeroLicencaFuncionamento = String.Empty;
		private string _numeroAutorizacaoFuncionamento = String.Empty;

		/// <summary>
		/// Defaults to 2 for new instances; the null subclass also returns 2.
		/// </summary>
		public virtual int AmbienteCodigo
		{
			get;
			set;
		} = 2;

		public virtual UsuarioFarmaciaPopularDto UsuarioFarmaciaPopular
		{
			get
			{
				return _usuario;
			}
			set
			{
				_usuario = value;
			}
		}

		public virtual string NumeroLicencaFuncionamento
		{
			get
			{
				return _numeroLicencaFuncionamento;
			}
			set
			{
				_numeroLicencaFuncionamento = value;
			}
		}

		public virtual string NumeroAutorizacaoFuncionamento
		{
			get
			{
				return _numeroAutorizacaoFuncionamento;
			}
			set
			{
				_numeroAutorizacaoFuncionamento = value;
			}
		}
	}

	/// <summary>
	/// Only getters are overridden here. Writes still reach the base storage through the inherited
	/// setters, but reads through this type ignore them and always return the constants below.
	/// </summary>
	public class FarmaciaDtoNull : FarmaciaDto
	{
		public override int AmbienteCodigo
		{
			get
			{
				return 2;
			}
		}

		public override UsuarioFarmaciaPopularDto UsuarioFarmaciaPopular
		{
			get
			{
				// A new null-object user is created on each read, so two reads never return the
				// same reference.
				return new UsuarioFarmaciaPopularDtoNull();
			}
		}

		public override string NumeroLicencaFuncionamento
		{
			get
			{
				return System.String.Empty;
			}
		}

		public override string NumeroAutorizacaoFuncionamento
		{
			get
			{
				return System.String.Empty;
			}
		}
	}
}
