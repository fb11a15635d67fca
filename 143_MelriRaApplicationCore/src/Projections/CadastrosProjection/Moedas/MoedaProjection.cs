/*
 * Maps currency entities to DTOs and back, using the same null-object pattern: a null Moeda
 * becomes MoedaDtoNull, and Morfar maps MoedaDtoNull back to null.
 */
using MelriRa.Application.Main.Dto.Cadastros.Moedas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Moedas;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Moedas
{
    public static class MoedaProjection
    {
        public static MoedaDto ProjectedAsDto(this Moeda moeda)
        {
            return HelperObject.IsNull(moeda)
                ? new MoedaDtoNull() as MoedaDto
                : new MoedaDto
                {
                    Descricao = moeda.Descricao.ToStringEmptyWhenNull(),
                    Cotacao = moeda.Cotacao,
                }.ProjectedAsDto(moeda);
        }

        public static IEnumerable<MoedaDto> ProjectedAsCollectionDto(this IEnumerable<Moeda> moedas)
        {
            var moedasLista = moedas.ToListEmptyWhenNull();
            // The list snapshot avoids enumerating the source twice. An empty input gives an empty
            // List of MoedaDtoNull.
            return moedasLista.Any() ? moedasLista.Select(ProjectedAsDto) : new List<MoedaDtoNull>();
        }

        public static Moeda Morfar(this MoedaDto moedaDto)
        {
            if (!HelperObject.Is<MoedaDtoNull>(moedaDto))
            {
                // Any DTO other than MoedaDtoNull is rebuilt through MoedaFactory; the setters
                // collect Descricao, Cotacao, Id, Ativo and Versao, and Criar is called last to
                // produce the entity.
                return MoedaFactory.Init().SetarDescricao(moedaDto.Descricao).SetarCotacao(moedaDto.Cotacao)
                .SetarId(moedaDto.Id).SetarAtivo(moedaDto.Ativo).SetarVersao(moedaDto.Versao).Criar();
            }
            return null;
        }
    }
}
