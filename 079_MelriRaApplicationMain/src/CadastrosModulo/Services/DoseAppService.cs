/*
 * Converts dose DTOs to Dose entities and back through DoseProjection, adding entities through the
 * write repository and reading them through the read repository. The DTO returned by Adicionar is
 * projected from the same entity passed to Add.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.Doses;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Doses;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Application.Main.CadastrosModulo.Services
{
    public class DoseAppService : IDoseAppService, IAdicionarAppService<DoseDto>
    {
        private readonly IRepositoryBaseWrite<Dose> _doseRepositoryWrite;
        private readonly IRepositoryRead<Dose> _doseRepositoryRead;

        public DoseAppService(
                IRepositoryBaseWrite<Dose> doseRepositoryWrite,
                IRepositoryRead<Dose> doseRepositoryRead)
        {
            _doseRepositoryWrite = doseRepositoryWrite;
            _doseRepositoryRead = doseRepositoryRead;
        }

        public async Task<DoseDto> Adicionar(DoseDto doseDto)
        {
            // The null check comes before mapping, ahead of any call to DoseProjection.
            AssertionConcern.AssertArgumentNotNull(doseDto, nameof(DoseDto));

            var dose = DoseProjection.Morfar(doseDto);

            _doseRepositoryWrite.Add(dose);

            // The projection runs in a task from Task.Factory.StartNew, which is awaited before
            // returning.
            return await Task.Factory.StartNew(() => DoseProjection.ProjectedAsDto(dose));
        }
        
        public IEnumerable<DoseDto> ObterDoses()
        {
            // Entities found with the EntityBaseSpecification<Dose>.All() specification are
            // projected into a DTO collection.
            return DoseProjection.ProjectedAsCollectionDto(_doseRepositoryRead.Find(EntityBaseSpecification<Dose>.All()));
        }
    }
}
