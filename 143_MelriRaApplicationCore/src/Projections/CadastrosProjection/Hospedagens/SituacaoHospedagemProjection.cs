/*
 * Maps SituacaoQuarto values to SituacaoHospedagemDto by copying Codigo, Descricao and Cor. It
 * maps back by looking the value up by its code rather than rebuilding it from the DTO.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.Hospedagens;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Model.Hospedagens;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Hospedagens
{
    public static class SituacaoHospedagemProjection
    {
        /// <summary>
        /// A null situation is not checked here; reading Codigo would throw NullReferenceException.
        /// </summary>
        public static SituacaoHospedagemDto ProjectedAsDto(this SituacaoQuarto situacaoHospedagem)
        {
            return new SituacaoHospedagemDto
                   {
                       Codigo = situacaoHospedagem.Codigo,
                       Descricao = situacaoHospedagem.Descricao,
                       Cor = situacaoHospedagem.Cor
                   };
        }

        public static IEnumerable<SituacaoHospedagemDto> ProjectedAsCollectionDto(
            this IEnumerable<SituacaoQuarto> situacoesHospedagem)
        {
            var list = situacoesHospedagem.ToListEmptyWhenNull();

            if(!list.Any())
            {
                return Enumerable.Empty<SituacaoHospedagemDto>();
            }

            return list.Select(x => x.ProjectedAsDto());
        }

        public static SituacaoQuarto Morfar(this SituacaoHospedagemDto situacaoHospedagemDto)
        {
            // Only Codigo is used, so any Descricao or Cor changed in the DTO is ignored. The
            // result is whatever SituacoesQuartos.ObterPorCodigo returns for that code.
            return SituacoesQuartos.ObterPorCodigo(situacaoHospedagemDto.Codigo);
        }
    }
}
