/*
 * Projects Telefone entities, including the TelefoneFixo and TelefoneMovel variants, onto one flat
 * TelefoneDto and rebuilds them through TelefoneFactory. The DTO has room for both Ramal and
 * Operadora, and the runtime type of the phone decides which one is filled. On the way back, the
 * caller picks the concrete type through the generic parameter.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Telefones;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas
{
    public static class TelefoneProjection
    {
        public static TelefoneDto ProjectedAsDto(this Telefone telefone)
        {
            if (HelperObject.IsNull(telefone))
                return new TelefoneDtoNull();

            var telefoneDto = new TelefoneDto
            {
                Numero = telefone.Numero.ToStringEmptyWhenNull(),
                Contato = telefone.Contato.ToStringEmptyWhenNull()
            };

            // Ramal is set only in the TelefoneFixo-typed callback and Operadora only in the
            // TelefoneMovel one, so a field the phone's type lacks keeps the DTO's default.
            HelperObject.ToDo<TelefoneFixo>(telefone, fixo =>
            {
                telefoneDto.Ramal = fixo.Ramal.ToStringEmptyWhenNull();
            });

            HelperObject.ToDo<TelefoneMovel>(telefone, movel =>
            {
                telefoneDto.Operadora = movel.Operadora.ToStringEmptyWhenNull();
            });

            return telefoneDto;
        }

        public static IEnumerable<TelefoneDto> ProjectedAsCollectionDto(this IEnumerable<Telefone> telefones)
        {
            var telefonesList = telefones.ToListEmptyWhenNull();

            if (telefonesList.Any())
            {
                var telefonesDto = telefonesList.Select(ProjectedAsDto).ToList();
                return telefonesDto;
            }

            return Enumerable.Empty<TelefoneDto>();
        }

        public static T Morfar<T>(this TelefoneDto telefoneDto) where T : Telefone
        {
            if (!HelperObject.Is<TelefoneDtoNull>(telefoneDto))
            {
                // All four fields are set whatever T is, and Criar<T> picks the concrete type. A
                // DTO carrying a Ramal that is rebuilt as a TelefoneMovel still passes that Ramal
                // to the factory.
                return FluentFactory<TelefoneFactory>.Init()
                    .SetarNumero(telefoneDto.Numero)
                    .SetarRamal(telefoneDto.Ramal)
                    .SetarOperadora(telefoneDto.Operadora)
                    .SetarContato(telefoneDto.Contato)
                    .Criar<T>();
            }

            return null;
        }

        public static IEnumerable<T> MorfarCollection<T>(this IEnumerable<TelefoneDto> telefonesDto) where T : Telefone
        {
            var telefonesList = telefonesDto.ToListEmptyWhenNull();

            // The result is a lazy Select over the argument, so each enumeration calls Morfar<T>
            // again.
            if (telefonesList.Any())
                return telefonesDto.Select(Morfar<T>);

            return Enumerable.Empty<T>();
        }
    }
}
