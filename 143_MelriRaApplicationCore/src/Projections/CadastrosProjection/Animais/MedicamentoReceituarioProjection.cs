/*
 * Maps prescription medication lines between MedicamentoReceituario and MedicamentoReceituarioDto.
 * Dose and TipoAdministracao are handed to their own ProjectedAsDto and Morfar extensions, while
 * Posologia is flattened to its description text. It follows the null-object pattern: null
 * entities become MedicamentoReceituarioDtoNull, and that subtype morphs back to null.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.Animais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Animais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Posologias;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Animais
{
    public static class MedicamentoReceituarioProjection
    {
        public static MedicamentoReceituarioDto ProjectedAsDto(this MedicamentoReceituario medicamentoReceituario)
        {
            if (medicamentoReceituario.IsNull()) return new MedicamentoReceituarioDtoNull();

            // With a null Posologia, the ?. short-circuits the whole chain, so the DTO's Posologia
            // is null rather than empty. With a Posologia whose Descricao is null, the helper
            // produces an empty string instead.
            if (!medicamentoReceituario.IsNull())
                return new MedicamentoReceituarioDto
                {
                    Medicamento = medicamentoReceituario.Medicamento.ToStringEmptyWhenNull(),
                    Dose = medicamentoReceituario.Dose.ProjectedAsDto(),
                    TipoAdministracao = medicamentoReceituario.TipoAdministracao.ProjectedAsDto(),
                    Posologia = medicamentoReceituario.Posologia?.Descricao.ToStringEmptyWhenNull(), 
                    Observacao = medicamentoReceituario.Observacao.ToStringEmptyWhenNull()
                };

            return new MedicamentoReceituarioDtoNull();
        }

        public static MedicamentoReceituario Morfar(this MedicamentoReceituarioDto medicamentoReceituarioDto)
        {
            if (!medicamentoReceituarioDto.Is<MedicamentoReceituarioDtoNull>())
            {
                // Posologia comes back as a new object built only from the description text. A
                // null or empty string passes null to SetarPosologia, so a Posologia with an empty
                // description comes back as null after a round trip.
                return FluentFactory<MedicamentoReceituarioFactory>.Init()
                    .SetarMedicamento(medicamentoReceituarioDto.Medicamento)
                    .SetarDose(medicamentoReceituarioDto.Dose.Morfar())
                    .SetarTipoAdministracao(medicamentoReceituarioDto.TipoAdministracao.Morfar())
                    .SetarPosologia(medicamentoReceituarioDto.Posologia.IsNullOrEmpty() ? null : Posologia.Criar().ComDescricao(medicamentoReceituarioDto.Posologia).Build())
                    .SetarObservacao(medicamentoReceituarioDto.Observacao)
                    .Criar();
            }
            return null;

        }
        public static IEnumerable<MedicamentoReceituario> MorfarCollection(this IEnumerable<MedicamentoReceituarioDto> medicamentosReceituarioDto)
        {
            // The input is enumerated here for the check and again lazily by Select on every
            // enumeration of the result. Any MedicamentoReceituarioDtoNull element yields a null
            // entry.
            if (medicamentosReceituarioDto.ToListEmptyWhenNull().Any())
            {
                return medicamentosReceituarioDto.Select(Morfar);
            }
            return Enumerable.Empty<MedicamentoReceituario>();
        }
        public static IEnumerable<MedicamentoReceituarioDto> ProjectedAsCollectionDto(this IEnumerable<MedicamentoReceituario> medicamentosReceituario)
        {
            var medicamentosReceituarioEmLista = medicamentosReceituario.ToListEmptyWhenNull();
            if (medicamentosReceituarioEmLista.Any())
            {
                // This Select is not materialized, so each enumeration of the result projects the
                // list's elements again.
                return medicamentosReceituarioEmLista.Select(p => p.ProjectedAsDto());
            }
            // The empty case is an empty List of the null-object subtype, which is usable as
            // IEnumerable<MedicamentoReceituarioDto> through covariance.
            IEnumerable<MedicamentoReceituarioDto> medicamentosReceituarioDtoEmpty = new List<MedicamentoReceituarioDtoNull>();
            return medicamentosReceituarioDtoEmpty;
        }
    }
}
