/*
 * Maps Senha entities to SenhaDto and back. The DTO's Valor carries the entity's ValorDescifrado,
 * and Morfar hands that Valor to the builder's SetarValor, so the DTO side holds the readable
 * value.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Domain.Main.Aggregates;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Ecommerces;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.AuxiliaresProjection
{
    public static class SenhaProjection
    {
        public static SenhaDto ProjectedAsDto(this Senha senha)
        {
            if (senha.IsNull()) return new SenhaDtoNull();

            return new SenhaDto
            {
                Titulo = senha.Titulo.ToStringEmptyWhenNull(),
                Valor = senha.ValorDescifrado.ToStringEmptyWhenNull()
            };
        }

        /// <summary>
        /// Any SenhaDto goes through the TipoFactory builder, a SenhaDtoNull included; the as cast
        /// yields null if Criar returns another type.
        /// </summary>
        public static Senha Morfar(this SenhaDto senha)
        {
            return FluentFactory<TipoFactory>.Init()
                .SetarTitulo(senha.Titulo)
                .SetarValor(senha.Valor)
                .Criar<Senha>() as Senha;
        }
    }
}
