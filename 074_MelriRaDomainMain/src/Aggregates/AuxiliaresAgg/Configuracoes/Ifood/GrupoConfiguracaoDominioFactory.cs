/*
 * Builds a Dominio configuration from loosely typed setting values through chained setters. Each
 * Setar method takes a generic Tipo and keeps it only if it is the expected subtype: Texto for the
 * keys and token, DataHora for the expiry. It then wraps that subtype's Valor in the matching
 * setting class and returns the same factory so calls can chain. Criar passes all four fields, set
 * or not, to the Dominio constructor.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Dominio;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Ifood
{
    public class GrupoConfiguracaoDominioFactory
    {
		private ChaveContador chaveContador;
		private ChaveIntegracao chaveIntegracao;
		private TempoExpiracao tempoExpiracao;
		private Token token;

		public virtual GrupoConfiguracaoDominioFactory SetarChaveContador(Tipo chaveContador)
		{
            // A Tipo of another subtype becomes null after the as cast, and the method then
            // returns early, leaving any value from an earlier call in place.
            Texto texto = chaveContador as Texto;
			if (HelperObject.IsNull(texto))
			{
				return this;
			}

			this.chaveContador = new ChaveContador(texto.Valor);
			return this;
		}

		public virtual GrupoConfiguracaoDominioFactory SetarChaveIntegracao(Tipo chaveIntegracao)
		{
            Texto texto = chaveIntegracao as Texto;
			if (HelperObject.IsNull(texto))
			{
				return this;
			}

			this.chaveIntegracao = new ChaveIntegracao(texto.Valor);
			return this;
		}

		/// <summary>
		/// Unlike the other setters, this one expects a DataHora, so passing a Texto here changes
		/// nothing.
		/// </summary>
		public virtual GrupoConfiguracaoDominioFactory SetarTempoExpiracao(Tipo tempoExpiracao)
		{
            DataHora dataHora = tempoExpiracao as DataHora;
			if (HelperObject.IsNull(dataHora))
			{
				return this;
			}

			this.tempoExpiracao = new TempoExpiracao(dataHora.Valor);
			return this;
		}

		public virtual GrupoConfiguracaoDominioFactory SetarToken(Tipo token)
		{
            Texto texto = token as Texto;
			if (HelperObject.IsNull(texto))
			{
				return this;
			}

			this.token = new Token(texto.Valor);
			return this;
		}

		/// <summary>
		/// The factory is not reset, so calling Criar again after more setters builds a new Dominio
		/// from the updated fields.
		/// </summary>
		public virtual Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Dominio.Dominio Criar()
		{
			return new Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Dominio.Dominio(this.chaveContador, this.chaveIntegracao, this.tempoExpiracao, this.token);
		}
		
		public GrupoConfiguracaoDominioFactory()
		{
		}
    }
}
