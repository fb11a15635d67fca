/*
 * Maps prescriptions between Receituario and ReceituarioDto, nesting the medication-line
 * projections for the MedicamentosReceituario collection in both directions. A null entity
 * projects to ReceituarioDtoNull, which Morfar turns back into null. The collection methods return
 * an empty sequence for null or empty input.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.Animais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Animais;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Animais
{
    public static class ReceituarioProjection
    {
        public static ReceituarioDto ProjectedAsDto(this Receituario receituario)
        {
            if (receituario.IsNull()) return new ReceituarioDtoNull();

            // The nested medication DTOs are a lazy sequence over a list copy of
            // MedicamentosReceituario. They are recomputed each time this property is enumerated,
            // even after the outer ToList in ProjectedAsCollectionDto.
            if (!receituario.IsNull())
                return new ReceituarioDto
                {
                    Observacao = receituario.Observacao.ToStringEmptyWhenNull(),
                    DataEmissao = receituario.DataEmissao,
                    VeterinarioReferencia = receituario.VeterinarioReferencia.ToStringEmptyWhenNull(),
                    MedicamentoReceituario = receituario.MedicamentosReceituario.ProjectedAsCollectionDto(),
                    ControleEspecial = receituario.ControleEspecial
                };

            return new ReceituarioDtoNull();
        }

        public static Receituario Morfar(this ReceituarioDto receituarioDto)
        {
            if (!receituarioDto.Is<ReceituarioDtoNull>())
            {
                // MorfarCollection gives an empty sequence for a null or empty medication list, so
                // SetarMedicamento receives an empty sequence rather than null. A non-empty list
                // is passed as a lazy sequence in which any DtoNull entry becomes a null
                // medication.
                return FluentFactory<ReceituarioFactory>.Init()
                    .SetarObservacao(receituarioDto.Observacao)
                    .SetarDataEmissao(receituarioDto.DataEmissao)
                    .SetarVeterinarioReferencia(receituarioDto.VeterinarioReferencia)
                    .SetarMedicamento(receituarioDto.MedicamentoReceituario.MorfarCollection())
                    .SetarControleEspecial(receituarioDto.ControleEspecial)
                    .Criar();
            }
            return null;
        }
        public static IEnumerable<Receituario> MorfarCollection(this IEnumerable<ReceituarioDto> receituariosDto)
        {
            if (receituariosDto.ToListEmptyWhenNull().Any())
            {
                // The result is lazy: each enumeration re-reads receituariosDto and reruns Morfar,
                // and a ReceituarioDtoNull element yields null.
                return receituariosDto.Select(Morfar);
            }
            return Enumerable.Empty<Receituario>();
        }
        public static IEnumerable<ReceituarioDto> ProjectedAsCollectionDto(this IEnumerable<Receituario> receituarios)
        {
            var receituariosEmLista = receituarios.ToListEmptyWhenNull();
            if (receituariosEmLista.Any())
            {
                // ToList fixes the outer DTOs once, and null receituarios become
                // ReceituarioDtoNull entries.
                IEnumerable<ReceituarioDto> receituariosDto = receituariosEmLista.Select(p => p.ProjectedAsDto()).ToList();
                return receituariosDto;
            }
            return Enumerable.Empty<ReceituarioDto>();
        }
    }
}
