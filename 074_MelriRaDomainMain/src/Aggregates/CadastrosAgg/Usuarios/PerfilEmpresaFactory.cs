/*
 * Fluent builder that gathers a company and a profile through chained Setar calls; Criar then
 * returns the administrator or the ordinary type depending on a flag.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios
{
	public class PerfilEmpresaFactory
	{
		private Pessoa empresa;
		private Perfil perfil;
		/// <summary>
		/// Starts false and cannot be reset, so after SetarPerfilEmpresaAdministrador every later
		/// Criar builds an administrator.
		/// </summary>
		private bool perfilEmpresaAdministrador;

		public virtual PerfilEmpresaFactory SetarEmpresa(Pessoa empresa)
		{
			this.empresa = empresa;
			return this;
		}

		public virtual PerfilEmpresaFactory SetarPerfil(Perfil perfil)
		{
			this.perfil = perfil;
			return this;
		}

		public virtual PerfilEmpresaFactory SetarPerfilEmpresaAdministrador()
		{
			perfilEmpresaAdministrador = true;
			return this;
		}

		public virtual IPerfilEmpresa Criar()
		{
			// Both branches pass a null configuration; an unset perfil or empresa makes the
			// administrator constructor throw when it reads Id.
			return perfilEmpresaAdministrador ?
				 new PerfilEmpresaAdministrador(empresa, perfil, (Configuracao)null) :
				 (IPerfilEmpresa)new PerfilEmpresa(empresa, perfil, (Configuracao)null);
		}

		public PerfilEmpresaFactory()
		{
		}
	}
}
