/*
 * Turns a TipoGenero enum value into a domain Genero by handing the enum's code from
 * ObterCodigoEnum() to GeneroFactory.Criar.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Enums.Pessoa;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas.Generos;
using MelriRa.Infrastructure.Crosscutting;


namespace TalriBex.Framework.Projections.Pessoas
{
    public static class GeneroProjection
    {
        public static Genero Morfar(this TipoGenero genero)
        {
            return FluentFactory<GeneroFactory>.Init()
               .Criar(genero.ObterCodigoEnum());
        }
    }
}
