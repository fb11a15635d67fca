/*
 * Maps EnderecoEletronico objects to DTOs and back, one at a time or as collections. A null
 * address becomes an EnderecoEletronicoDtoNull, and that null-object DTO converts back to null.
 * The reverse direction is generic, so the caller chooses which EnderecoEletronico subtype the
 * factory creates.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.EnderecosEletronico;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas
{
    public static class EnderecoEletronicoProjection
    {
        public static EnderecoEletronicoDto ProjectedAsDto(this EnderecoEletronico enderecoEletronico)
        {
            if (!enderecoEletronico.IsNull())
            {
                return new EnderecoEletronicoDto
                {
                    Endereco = enderecoEletronico.Endereco.ToStringEmptyWhenNull(),
                    Contato = enderecoEletronico.Contato.ToStringEmptyWhenNull()
                };
            }

            return new EnderecoEletronicoDtoNull();
        }

        public static IEnumerable<EnderecoEletronicoDto> ProjectedAsCollectionDto(this IEnumerable<EnderecoEletronico> enderecosEletronico)
        {
            var enderecosList = enderecosEletronico.ToListEmptyWhenNull();

            if (enderecosList.Any())
            {
                // The method group is the single-item ProjectedAsDto above, so missing entries
                // become EnderecoEletronicoDtoNull. ToList then returns the result as an eager
                // list.
                var result = enderecosList.Select(ProjectedAsDto).ToList();

                return result;
            }

            return Enumerable.Empty<EnderecoEletronicoDto>();
        }

        public static T Morfar<T>(this EnderecoEletronicoDto enderecoEletronicoDto) where T : EnderecoEletronico
        {
            if (!enderecoEletronicoDto.Is<EnderecoEletronicoDtoNull>())
            {
                // The caller's T is passed to Criar<T>, so the object returned already has the
                // subtype the caller asked for.
                return EnderecoEletronicoFactory.Init()

                    .SetarEndereco(enderecoEletronicoDto.Endereco)
                    .SetarContato(enderecoEletronicoDto.Contato)

                    .Criar<T>();
            }

            return null;
        }

        public static IEnumerable<T> MorfarCollection<T>(this IEnumerable<EnderecoEletronicoDto> enderecosEletronicosDto) where T : EnderecoEletronico
        {
            var enderecosEletronicosDtoList = enderecosEletronicosDto.ToListEmptyWhenNull();

            // The list is used only to test for emptiness. The lazy Select runs over the original
            // argument, which is enumerated again each time the result is. A null argument yields
            // an empty sequence, and EnderecoEletronicoDtoNull items become null.
            if (enderecosEletronicosDtoList.Any())
                return enderecosEletronicosDto.Select(Morfar<T>);

            return Enumerable.Empty<T>();
        }
    }
}
