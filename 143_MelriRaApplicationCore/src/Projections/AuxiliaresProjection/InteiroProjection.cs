/*
 * Maps a single integer configuration value, a title with a number, between Inteiro and
 * InteiroDto.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.AuxiliaresProjection
{
    public static class InteiroProjection
    {
        public static InteiroDto ProjectedAsDto(this Inteiro inteiro)
        {
            // A null Inteiro becomes an InteiroDtoNull instance, so callers get an object instead
            // of null. The cast gives both branches of the conditional the same type.
            return inteiro.IsNull() ? (InteiroDto)new InteiroDtoNull() : new InteiroDto
            {
                Titulo = inteiro.Titulo.ToStringEmptyWhenNull(),
                Valor = inteiro.Valor
            };
        }

        public static Inteiro Morfar(this InteiroDto inteiroDto)
        {
            // No null-object check is made here, so an InteiroDtoNull is rebuilt into an Inteiro
            // from whatever Titulo and Valor it holds.
            var configuracao = FluentFactory<TipoFactory>.Init()
                .SetarTitulo(inteiroDto.Titulo)
                .SetarValor(inteiroDto.Valor)
                .Criar<Inteiro>();

            return configuracao as Inteiro;
        }
    }
}
