namespace MelriRa.Application.Core.Projections.CadastrosProjection.Promocoes
{
    using System.Collections.Generic;
    using System.Linq;
    using MelriRa.Application.Main.Dto.Cadastros.Promocoes;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Promocoes;
    using MelriRa.Infrastructure.Crosscutting;
    using MelriRa.Infrastructure.Crosscutting.Helper;

    public static class PromocaoProjection
    {
        public static PromocaoDto ProjectedAsDto(this Promocao promocao)
        {
            // A null promocao yields a PromocaoDtoNull. Otherwise the DTO goes with the entity to
            // another ProjectedAsDto overload and is cast back. Id, Ativo and Versao, which Morfar
            // reads, are not set in this initializer.
            var promocaoDto = promocao.IsNull() ? new PromocaoDtoNull() : (PromocaoDto)((PromocaoDto)new PromocaoDto
            {
                Descricao = promocao.Descricao.ToStringEmptyWhenNull(),
                Itens = promocao.Itens.ProjectedAsCollectionDto()
            }).ProjectedAsDto(promocao);

            promocao.ToDo<PromocaoPeriodo>(x =>
            {
                promocaoDto.DataVigenciaFinal = x.DataVigenciaFinal;
                promocaoDto.DataVigenciaInicial = x.DataVigenciaInicial;
                promocaoDto.RespeitarHorario = x.RespeitarHorario;

                // The text copies use day/month/year and 24-hour time with the current culture's
                // separators, the same pattern as the weekday entries.
                promocaoDto.DataVigenciaInicialToText = x.DataVigenciaInicial.ToString("dd/MM/yyyy HH:mm");
                promocaoDto.DataVigenciaFinalToText = x.DataVigenciaFinal.ToString("dd/MM/yyyy HH:mm");
            });

            promocao.ToDo<PromocaoDiaSemana>(x =>
            {
                promocaoDto.DiasSemana = x.DiasPromocao.ProjectedAsCollectionDto();
            });

            return promocaoDto;
        }

        public static IEnumerable<PromocaoDto> ProjectedAsCollectionDto(this IEnumerable<Promocao> promocoes)
        {
            var promocoesIterator = promocoes.ToListEmptyWhenNull();

            if (promocoesIterator.Any())
            {
                return promocoesIterator.Select(ProjectedAsDto);
            }

            var grupos = new List<PromocaoDtoNull>();
            return grupos;
        }

        public static Promocao Morfar(this PromocaoDto promocaoDto, string empresaReferencia)
        {
            if (!promocaoDto.Is<PromocaoDtoNull>())
            {
                // Every item converts with the same empresaReferencia. AdicionarItens receives
                // null when MorfarCollection's check for an ItemPromocaoDtoNull collection
                // matches. DiasSemana converts to an empty sequence when it has no entries.
                return FluentFactory<PromocaoFactory>.Init()
                    .SetarDataVigenciaFinal(promocaoDto.DataVigenciaFinal)
                    .SetarDataVigenciaInicial(promocaoDto.DataVigenciaInicial)
                    .SetarDescricao(promocaoDto.Descricao)
                    .AdicionarItens(promocaoDto.Itens.MorfarCollection(empresaReferencia))
                    .SetarDiasSemana(promocaoDto.DiasSemana.MorfarCollection())
                    .SetarRespeitarHorario(promocaoDto.RespeitarHorario)
                    .SetarId(promocaoDto.Id)
                    .SetarAtivo(promocaoDto.Ativo)
                    .SetarVersao(promocaoDto.Versao)
                    .Criar();
            }

            return null;
        }
    }
}
