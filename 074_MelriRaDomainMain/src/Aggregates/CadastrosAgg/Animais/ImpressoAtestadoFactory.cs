/*
 * Collects, through chained setter calls, every value an Impresso needs and then builds it in one
 * step. Each Setar method stores its argument in the matching protected field and returns the same
 * factory, so the calls can form one fluent chain in any order, and a repeated call simply
 * overwrites the earlier value. Criar reads all the fields as they stand and passes them to the
 * Impresso constructor. It does not reset them, so the same factory can produce several Impresso
 * objects that share whatever was set.
 */
using System;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Animais
{
	public class ImpressoAtestadoFactory : FactoryEntityBase<ImpressoAtestadoFactory>
	{
        /// <summary>
        /// The fields hold pending values until Criar. Any left unset pass their defaults on:
        /// DateTime.MinValue for dates, false for the flag and null for the strings.
        /// </summary>
        protected DateTime dataInclusao;
        protected bool atestadoTransito;
        protected string veterinarioReferencia;
        protected string laboratorioAntirabica;
        protected string nomeComercialAntirabica;
        protected string loteAntirabica;
        /// <summary>
        /// The application and expiry dates are stored independently, and nothing here checks how
        /// one relates to the other.
        /// </summary>
        protected DateTime dataAplicacaoAntirabica;
        protected DateTime dataValidadeAntirabica;
        /// <summary>
        /// The internal and external antiparasitic groups each have the same four fields:
        /// laboratory, commercial name, active ingredient and application date. Each group travels
        /// separately through its own setters and its own argument positions in Criar.
        /// </summary>
        protected string laboratorioInternoAntiparasitario;
        protected string nomeComercialInternoAntiparasitario;
        protected string principioAtivoInternoAntiparasitario;
        protected DateTime dataAplicacaoInternoAntiparasitario;
        protected string laboratorioExternoAntiparasitario;
        protected string nomeComercialExternoAntiparasitario;
        protected string principioAtivoExternoAntiparasitario;
        protected DateTime dataAplicacaoExternoAntiparasitario;
        protected string informacoesAdicionais;
        protected string atestoAnimalVacinado;
        protected string revacinar;
        protected string tituloImpressoGenerico;
        protected string conteudoImpressoGenerico;

		/// <summary>
		/// Returning this is what allows the chain. The value is stored as given, with no
		/// validation.
		/// </summary>
		public virtual ImpressoAtestadoFactory SetarDataInclusao(DateTime dataInclusao)
		{
			this.dataInclusao = dataInclusao;

			return this;
		}

		public virtual ImpressoAtestadoFactory SetarAtestadoTransito(bool atestadoTransito)
		{
			this.atestadoTransito = atestadoTransito;

			return this;
		}

		public virtual ImpressoAtestadoFactory SetarVeterinarioReferencia(string veterinarioReferencia)
		{
			this.veterinarioReferencia = veterinarioReferencia;

			return this;
		}

		/// <summary>
		/// The antirabies values are set one at a time, and no setter requires another to have been
		/// called first.
		/// </summary>
		public virtual ImpressoAtestadoFactory SetarLaboratorioAntirabica(string laboratorioAntirabica)
		{
			this.laboratorioAntirabica = laboratorioAntirabica;

			return this;
		}

		public virtual ImpressoAtestadoFactory SetarNomeComercialAntirabica(string nomeComercialAntirabica)
		{
			this.nomeComercialAntirabica = nomeComercialAntirabica;

			return this;
		}

		public virtual ImpressoAtestadoFactory SetarLoteAntirabica(string loteAntirabica)
		{
			this.loteAntirabica = loteAntirabica;

			return this;
		}

		public virtual ImpressoAtestadoFactory SetarDataAplicacaoAntirabica(DateTime dataAplicacaoAntirabica)
		{
			this.dataAplicacaoAntirabica = dataAplicacaoAntirabica;

			return this;
		}

		public virtual ImpressoAtestadoFactory SetarDataValidadeAntirabica(DateTime dataValidadeAntirabica)
		{
			this.dataValidadeAntirabica = dataValidadeAntirabica;

			return this;
		}

		public virtual ImpressoAtestadoFactory SetarLaboratorioInternoAntiparasitario(string laboratorioInternoAntiparasitario)
		{
			this.laboratorioInternoAntiparasitario = laboratorioInternoAntiparasitario;

			return this;
		}

		public virtual ImpressoAtestadoFactory SetarNomeComercialInternoAntiparasitario(string nomeComercialInternoAntiparasitario)
		{
			this.nomeComercialInternoAntiparasitario = nomeComercialInternoAntiparasitario;

			return this;
		}

		public virtual ImpressoAtestadoFactory SetarPrincipioAtivoInternoAntiparasitario(string principioAtivoInternoAntiparasitario)
		{
			this.principioAtivoInternoAntiparasitario = principioAtivoInternoAntiparasitario;

			return this;
		}

		public virtual ImpressoAtestadoFactory SetarDataAplicacaoInternoAntiparasitario(DateTime dataAplicacaoInternoAntiparasitario)
		{
			this.dataAplicacaoInternoAntiparasitario = dataAplicacaoInternoAntiparasitario;

			return this;
		}

		public virtual ImpressoAtestadoFactory SetarLaboratorioExternoAntiparasitario(string laboratorioExternoAntiparasitario)
		{
			this.laboratorioExternoAntiparasitario = laboratorioExternoAntiparasitario;

			return this;
		}

		public virtual ImpressoAtestadoFactory SetarNomeComercialExternoAntiparasitario(string nomeComercialExternoAntiparasitario)
		{
			this.nomeComercialExternoAntiparasitario = nomeComercialExternoAntiparasitario;

			return this;
		}

		public virtual ImpressoAtestadoFactory SetarPrincipioAtivoExternoAntiparasitario(string principioAtivoExternoAntiparasitario)
		{
			this.principioAtivoExternoAntiparasitario = principioAtivoExternoAntiparasitario;

			return this;
		}

		public virtual ImpressoAtestadoFactory SetarDataAplicacaoExternoAntiparasitario(DateTime dataAplicacaoExternoAntiparasitario)
		{
			this.dataAplicacaoExternoAntiparasitario = dataAplicacaoExternoAntiparasitario;

			return this;
		}

		public virtual ImpressoAtestadoFactory SetarInformacoesAdicionais(string informacoesAdicionais)
		{
			this.informacoesAdicionais = informacoesAdicionais;

			return this;
		}

		public virtual ImpressoAtestadoFactory SetarAtestoAnimalVacinado(string atestoAnimalVacinado)
		{
			this.atestoAnimalVacinado = atestoAnimalVacinado;

			return this;
		}

		public virtual ImpressoAtestadoFactory SetarRevacinar(string revacinar)
		{
			this.revacinar = revacinar;

			return this;
		}

		public virtual ImpressoAtestadoFactory SetarTituloImpressoGenerico(string tituloImpressoGenerico)
		{
			this.tituloImpressoGenerico = tituloImpressoGenerico;

			return this;
		}

		public virtual ImpressoAtestadoFactory SetarConteudoImpressoGenerico(string conteudoImpressoGenerico)
		{
			this.conteudoImpressoGenerico = conteudoImpressoGenerico;

			return this;
		}

        /// <summary>
        /// Arguments bind by position, so their order must match the Impresso constructor's
        /// parameters exactly. Swapping two neighbouring strings, such as the commercial name and
        /// the batch, would still compile but put each value in the other's slot.
        /// </summary>
        public virtual Impresso Criar()
        {
            // A new Impresso is made on every call. For example, calling SetarLoteAntirabica
            // between two Criar calls gives two objects that differ only in the batch.
            return new Impresso(
                dataInclusao, 
                atestadoTransito, 
                veterinarioReferencia, 
                laboratorioAntirabica, 
                nomeComercialAntirabica, 
                loteAntirabica, 
                dataAplicacaoAntirabica, 
                dataValidadeAntirabica, 
                laboratorioInternoAntiparasitario, 
                nomeComercialInternoAntiparasitario, 
                principioAtivoInternoAntiparasitario, 
                dataAplicacaoInternoAntiparasitario, 
                laboratorioExternoAntiparasitario, 
                nomeComercialExternoAntiparasitario, 
                principioAtivoExternoAntiparasitario, 
                dataAplicacaoExternoAntiparasitario, 
                informacoesAdicionais, 
                atestoAnimalVacinado, 
                revacinar, 
                tituloImpressoGenerico, 
                conteudoImpressoGenerico
            );
        }
	}
}
