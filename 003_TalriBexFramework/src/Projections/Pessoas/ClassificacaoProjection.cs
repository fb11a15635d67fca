/*
 * Maps a TipoClassificacao value to a new instance of the matching Classificacao subclass,
 * building a fresh object on each call.
 */
using TalriBex.Framework.Models.Enums.Pessoa;
using TalriBex.Framework.Models.Util;
using MelriRa.Infrastructure.Crosscutting.Model.Classificacoes;

namespace TalriBex.Framework.Projections.Pessoas
{
    public static class ClassificacaoProjection
    {
        public static Classificacao Morfar(this TipoClassificacao classificacao)
        {
            switch (classificacao)
            {
                case TipoClassificacao.Contribuinte:
                    return new Contribuinte();

                case TipoClassificacao.Industria:
                    return new Industria();

                case TipoClassificacao.IndustriaSimplesNacional:
                    return new IndustriaSimplesNacional();

                case TipoClassificacao.Publico:
                    return new Publico();

                case TipoClassificacao.ContribuinteSimplesNacional:
                    return new ContribuinteSimplesNacional();

                // Any value not listed above yields NaoContribuinte rather than an exception,
                // including an out-of-range cast such as (TipoClassificacao)99.
                default:
                    return new NaoContribuinte();
            }
        }
    }
}
