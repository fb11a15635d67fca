/*
 * Holds the settings for generating an EFD Contribuições file: a date period, purpose, receipt
 * number, a set of indicator enums, gross revenue figures and SCP identification. Every property
 * is virtual, and [KnownType] registers the GeradorArquivoEfdContribuicaoDtoNull subtype with data
 * contract serialization so that instances of it can stand where this type is declared.
 */
using System;
using System.Runtime.Serialization;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Types;

namespace MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais
{
    [KnownType(typeof(GeradorArquivoEfdContribuicaoDtoNull))]
    public class GeradorArquivoEfdContribuicaoDto
    {
        public virtual string Id { get; set; } = string.Empty;
        /// <summary>
        /// Each date default reads DateTime.Now on its own at construction, so DataInicial and
        /// DataFinal can differ by a few ticks until they are set.
        /// </summary>
        public virtual DateTime DataInicial { get; set; } = DateTime.Now;
        public virtual DateTime DataFinal { get; set; } = DateTime.Now;
        /// <summary>
        /// Finalidade and IndicadorNaturezaPessoaJuridica have no initializer, so they start at
        /// their enum's zero value.
        /// </summary>
        public virtual Finalidade Finalidade { get; set; }
        public virtual string NumeroRecibo { get; set; } = string.Empty;
        /// <summary>
        /// Starts at the raw value -1 cast to the enum rather than at a named member, unlike the
        /// other indicators.
        /// </summary>
        public virtual IndicadorDeSituacaoEspecial IndicadorDeSituacaoEspecial { get; set; } = (IndicadorDeSituacaoEspecial)(-1);
        public virtual IndicadorDeIncidenciaTributaria IndicadorDeIncidenciaTributaria { get; set; } = IndicadorDeIncidenciaTributaria.ExclusivamenteNoRegimeCumulativo;
        public virtual IndicadorDeMetodoDeApropriacaoDeCreditos IndicadorDeMetodoDeApropriacaoDeCreditos { get; set; } = IndicadorDeMetodoDeApropriacaoDeCreditos.RateioProporcional;
        public virtual IndicadorDoTipoDeContribuicao IndicadorDoTipoDeContribuicao { get; set; } = IndicadorDoTipoDeContribuicao.ExclusivamenteAliquotaBasica;
        public virtual AtividadePreponderante AtividadePreponderante { get; set; } = AtividadePreponderante.Outros;
        public virtual IndicadorNaturezaPessoaJuridica IndicadorNaturezaPessoaJuridica { get; set; }
        public virtual bool ContribuinteDoIpi { get; set; }
        public virtual decimal ReceitaBrutaNaoCumulativaTributadaNoMercadoInterno { get; set; }
        public virtual decimal ReceitaBrutaNaoCumulativaNaoTributadaNoMercadoInterno { get; set; }
        public virtual decimal ReceitaBrutaNaoCumulativaExportacao { get; set; }
        public virtual decimal ReceitaBrutaCumulativa { get; set; }
        /// <summary>
        /// ReceitaBrutaTotal is stored on its own; nothing here computes it from the four revenue
        /// parts above.
        /// </summary>
        public virtual decimal ReceitaBrutaTotal { get; set; }
        public virtual string IdentificacaoScp { get; set; } = string.Empty;
        public virtual string DescricaoScp { get; set; } = string.Empty;
    }
}
