/*
 * Null object for the EFD-Contribuições generator settings. Every property shown is overridden
 * with a getter that returns a fixed value: strings are empty, dates are DateTime.MinValue,
 * amounts are zero, the IPI flag is false and each indicator is one fixed enum member. Reading any
 * of these members never yields null.
 */
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Types;
using System;

namespace MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais
{
    public class GeradorArquivoEfdContribuicaoDtoNull : GeradorArquivoEfdContribuicaoDto
    {
        public override string Id => string.Empty;

        /// <summary>
        /// Both period bounds are MinValue, so the period collapses to a single instant (MinValue
        /// to MinValue) instead of holding a real date range.
        /// </summary>
        public override DateTime DataInicial => DateTime.MinValue;

        public override DateTime DataFinal => DateTime.MinValue;

        public override IndicadorDeSituacaoEspecial IndicadorDeSituacaoEspecial => IndicadorDeSituacaoEspecial.Nenhum;

        public override Finalidade Finalidade => Finalidade.ArquivoOriginal;

        public override string NumeroRecibo => string.Empty;

        /// <summary>
        /// These indicators return ordinary regime members rather than a "none" member, so the
        /// values alone cannot mark an instance as the null object.
        /// </summary>
        public override IndicadorDeIncidenciaTributaria IndicadorDeIncidenciaTributaria => IndicadorDeIncidenciaTributaria.ExclusivamenteNoRegimeNaoCumulativo;

        public override IndicadorDeMetodoDeApropriacaoDeCreditos IndicadorDeMetodoDeApropriacaoDeCreditos => IndicadorDeMetodoDeApropriacaoDeCreditos.Direta;

        public override IndicadorDoTipoDeContribuicao IndicadorDoTipoDeContribuicao => IndicadorDoTipoDeContribuicao.AliquotasEspecificas;

        public override AtividadePreponderante AtividadePreponderante => AtividadePreponderante.AtividadeImobiliaria;

        public override IndicadorNaturezaPessoaJuridica IndicadorNaturezaPessoaJuridica => IndicadorNaturezaPessoaJuridica.PessoaJuridicaEmGeralNaoParticipanteDeSCPComoSociaOstensiva;

        public override bool ContribuinteDoIpi => false;

        public override decimal ReceitaBrutaNaoCumulativaTributadaNoMercadoInterno => decimal.Zero;

        public override decimal ReceitaBrutaNaoCumulativaNaoTributadaNoMercadoInterno => decimal.Zero;

        public override decimal ReceitaBrutaNaoCumulativaExportacao => decimal.Zero;

        public override decimal ReceitaBrutaCumulativa => decimal.Zero;

        /// <summary>
        /// The total agrees with its parts: the four revenue components above are all zero, and 0 +
        /// 0 + 0 + 0 = 0.
        /// </summary>
        public override decimal ReceitaBrutaTotal => decimal.Zero;

        public override string IdentificacaoScp => string.Empty;

        public override string DescricaoScp => string.Empty;
    }
}
