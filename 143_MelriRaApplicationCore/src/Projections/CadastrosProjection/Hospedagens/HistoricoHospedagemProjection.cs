/*
 * Maps HistoricoHospedagem entities to HistoricoHospedagemDto and back. A null entity becomes
 * HistoricoHospedagemDtoNull, that null-object DTO becomes a null entity, and the collection
 * methods convert element by element. Several fields change name across the boundary
 * (DataAlteracao and DataHora, UsuarioFaraLimpeza and UsuarioEfetuouLimpeza, SituacaoNova and
 * NovaSituacaoQuarto), so a field renamed on one side must be updated in both ProjectedAsDto and
 * Morfar.
 */
using MelriRa.Application.Main.Dto.Cadastros.Hospedagens;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Hospedagens;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Hospedagens
{
    public static class HistoricoHospedagemProjection
    {
        public static HistoricoHospedagemDto ProjectedAsDto(this HistoricoHospedagem historicoHospedagem)
        {
            if (HelperObject.IsNull(historicoHospedagem))
                return new HistoricoHospedagemDtoNull();

            // When SituacaoNova is null, or its projection returns null, the DTO gets a
            // default-constructed SituacaoHospedagemDto rather than a null-object DTO, so
            // NovaSituacaoQuarto is never null on a projected DTO.
            var novaSituacao = historicoHospedagem.SituacaoNova?.ProjectedAsDto() ?? new SituacaoHospedagemDto();

            if (!HelperObject.IsNull(historicoHospedagem))
                return new HistoricoHospedagemDto
                {
                    DataHora = historicoHospedagem.DataAlteracao,
                    Usuario = historicoHospedagem.Usuario,
                    NovaSituacaoQuarto = novaSituacao,
                    UsuarioEfetuouLimpeza = historicoHospedagem.UsuarioFaraLimpeza,
                    SituacaoAntiga = historicoHospedagem.SituacaoAntiga,
                    Observacao = historicoHospedagem.Observacao,
                    Titulo = historicoHospedagem.Titulo,
                    IsCheckOut = historicoHospedagem.IsCheckOut
                };

            return new HistoricoHospedagemDtoNull();
        }

        public static IEnumerable<HistoricoHospedagemDto> ProjectedAsCollectionDto(this IEnumerable<HistoricoHospedagem> historicoHospedagem)
        {
            var hh = historicoHospedagem.ToListEmptyWhenNull();
            // Each entry is projected lazily when the caller enumerates; an empty input gives an
            // empty list of the null-object type.
            return hh.Any() ? hh.Select(ProjectedAsDto) : new List<HistoricoHospedagemDtoNull>();
        }

        public static HistoricoHospedagem Morfar(this HistoricoHospedagemDto historicoHospedagem)
        {
            if (!historicoHospedagem.Is<HistoricoHospedagemDtoNull>())
            {
                return HistoricoHospedagemFactory.Init()
                    .SetarId(historicoHospedagem.Id)
                    .SetarDataAlteração(historicoHospedagem.DataHora)
                    .SetarUsuario(historicoHospedagem.Usuario)
                    .SetarUsuarioFaraLimpezaManutencao(historicoHospedagem.UsuarioEfetuouLimpeza)
                    .SetarStatusNovo(historicoHospedagem.NovaSituacaoQuarto.Morfar())
                    .SetarSituacaoAntiga(historicoHospedagem.SituacaoAntiga)
                    .SetarObservacao(historicoHospedagem.Observacao)
                    .SetarTitulo(historicoHospedagem.Titulo)
                    .SetarIsCheckOut(historicoHospedagem.IsCheckOut)
                    .Criar();
            }
            return null;
        }

        public static IEnumerable<HistoricoHospedagem> MorfarCollection(this IEnumerable<HistoricoHospedagemDto> historicoHospedagemDtos)
        {
            if (historicoHospedagemDtos.ToListEmptyWhenNull().Any())
                return historicoHospedagemDtos.Select(Morfar);

            return Enumerable.Empty<HistoricoHospedagem>();
        }
    }
}
