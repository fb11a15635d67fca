/*
 * Converts weighings between the Pesagem entity and PesagemDto, either one at a time or as
 * sequences. Going from entity to DTO copies weight, date, note and user. Going from DTO to entity
 * uses the PesagemFactory fluent builder. PesagemDtoNull stands for a missing weighing in both
 * directions.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.Animais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Animais;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Animais
{
    public static class PesagemProjection
    {
        public static PesagemDto ProjectedAsDto(this Pesagem pesagem)
        {
            if (pesagem.IsNull()) return new PesagemDtoNull();

            // Unlike the other projections here, this DTO is not passed through
            // EntityProjection.ProjectedAsDto, so only these four fields are set.
            return !pesagem.IsNull() ?
                new PesagemDto
                {
                    Peso = pesagem.Peso,
                    DataPesagem = pesagem.DataPesagem,
                    Observacao = pesagem.Observacao.ToStringOrEmpty(),
                    Usuario = pesagem.Usuario.ToStringEmptyWhenNull()
                }
               : (PesagemDto)new PesagemDtoNull();
        }

        public static Pesagem Morfar(this PesagemDto pesagemDto)
        {
            // Only a plain PesagemDto is rebuilt. A PesagemDtoNull input returns null.
            if (!pesagemDto.Is<PesagemDtoNull>())
                return FluentFactory<PesagemFactory>.Init().SetarPeso(pesagemDto.Peso).SetarDataPesagem(pesagemDto.DataPesagem)
                    .SetarObservacao(pesagemDto.Observacao).SetarUsuario(pesagemDto.Usuario).Criar();

            return null;
        }

        public static IEnumerable<Pesagem> MorfarCollection(this IEnumerable<PesagemDto> pesagensDto)
        {
            List<PesagemDto> listaPesagemDto = pesagensDto.ToListEmptyWhenNull();

            // Select(Morfar) is deferred. Any PesagemDtoNull element becomes a null entry in the
            // sequence instead of being dropped.
            return listaPesagemDto.Any() ?
                listaPesagemDto.Select(Morfar) :
				Enumerable.Empty<Pesagem>();
        }

        public static IEnumerable<PesagemDto> ProjectedAsCollectionDto(this IEnumerable<Pesagem> pesagens)
        {
            List<Pesagem> listaPesagens = pesagens.ToListEmptyWhenNull();

            // The DTO list is materialized with ToList. An empty copy gives Enumerable.Empty
            // instead.
            return listaPesagens.Any() ? 
                listaPesagens.Select(pesagem => pesagem.ProjectedAsDto()).ToList() : 
				Enumerable.Empty<PesagemDto>();
        }
    }
}
