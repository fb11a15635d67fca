/*
 * Maps vaccination records between Vacinacao and VacinacaoDto. The Itens collection is converted
 * with the item collection projections, and the remaining fields are copied, some of them renamed
 * on the way. A null entity becomes VacinacaoDtoNull, and that subtype morphs back to null. The
 * collection helpers return empty sequences for null or empty input.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Core.Projections.MovimentacoesProjection;
using MelriRa.Application.Main.Dto.Cadastros.Animais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Animais;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Animais
{
    public static class VacinacaoProjection
    {
        public static VacinacaoDto ProjectedAsDto(this Vacinacao vacinacao)
        {
            if (vacinacao.IsNull()) return new VacinacaoDtoNull();

            // Lote, LaboratorioReferencia, VeterinarioReferencia and Observacao go through
            // ToStringOrEmpty, and LaboratorioReferencia lands in LaboratorioNome. NumeroDose,
            // DataAplicacao and the flags are copied as they are.
            if (!vacinacao.IsNull())
                return new VacinacaoDto
                {
                    Itens = vacinacao.Itens.ProjectedAsCollectionDto(),
                    Lote = vacinacao.Lote.ToStringOrEmpty(),
                    LaboratorioNome = vacinacao.LaboratorioReferencia.ToStringOrEmpty(),
                    VeterinarioReferencia = vacinacao.VeterinarioReferencia.ToStringOrEmpty(),
                    NumeroDose = vacinacao.NumeroDose,
                    Observacao = vacinacao.Observacao.ToStringOrEmpty(),
                    DataAplicacao = vacinacao.DataAplicacao,
                    Agendado = vacinacao.Agendado,
                    Aplicada = vacinacao.Aplicada,
                    DavOsGerado = vacinacao.DavOsGerado
                };

            return new VacinacaoDtoNull();
        }

        public static Vacinacao Morfar(this VacinacaoDto vacinacaoDto)
        {
            if (!vacinacaoDto.Is<VacinacaoDtoNull>())
            {
                // ToArray forces the lazily morphed items into an array before AdicionarItens is
                // called. The field pairs differ by name: LaboratorioNome feeds SetarLaboratorio
                // and DavOsGerado feeds SetarFaturado, so renaming either side means updating both
                // this method and ProjectedAsDto.
                return FluentFactory<VacinacaoFactory>.Init()
                    .AdicionarItens(ItemProjection.MorfarCollection(vacinacaoDto.Itens).ToArray())
                    .SetarLote(vacinacaoDto.Lote)
                    .SetarLaboratorio(vacinacaoDto.LaboratorioNome)
                    .SetarVeterinarioReferencia(vacinacaoDto.VeterinarioReferencia)
                    .SetarNumeroDose(vacinacaoDto.NumeroDose)
                    .SetarObservacao(vacinacaoDto.Observacao)
                    .SetarDataAplicacao(vacinacaoDto.DataAplicacao)
                    .SetarAgendado(vacinacaoDto.Agendado)
                    .SetarAplicada(vacinacaoDto.Aplicada)
                    .SetarFaturado(vacinacaoDto.DavOsGerado)
                    .Criar();
            }
            return null;
        }
        public static IEnumerable<Vacinacao> MorfarCollection(this IEnumerable<VacinacaoDto> vacinacoesDto)
        {
            if (vacinacoesDto.ToListEmptyWhenNull().Any())
            {
                // As in the other projections, this result is lazy: it reruns Morfar on each
                // enumeration, and a VacinacaoDtoNull element yields null.
                return vacinacoesDto.Select(Morfar);
            }
            return Enumerable.Empty<Vacinacao>();
        }
        public static IEnumerable<VacinacaoDto> ProjectedAsCollectionDto(this IEnumerable<Vacinacao> vacinacoes)
        {
            var vacinacoesEmLista = vacinacoes.ToListEmptyWhenNull();
            if (vacinacoesEmLista.Any())
            {
                // Materialized once with ToList, and null entities become VacinacaoDtoNull
                // entries.
                IEnumerable<VacinacaoDto> vacinacoesDto = vacinacoesEmLista.Select(p => p.ProjectedAsDto()).ToList();
                return vacinacoesDto;
            }
            return Enumerable.Empty<VacinacaoDto>();
        }
    }
}
