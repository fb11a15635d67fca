/*
 * Supplies the animal species conversions needed by the generic CRUD base service with activate
 * and deactivate operations. The read and write repositories go straight to the base constructor,
 * and the three overrides convert a DTO into an entity, and a single entity or a list of entities
 * back into DTOs.
 */
using System.Collections.Generic;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Projections.CadastrosProjection.Animais;
using MelriRa.Application.Main.Dto.Cadastros.Animais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.EspeciesAnimais;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Application.Main.CadastrosModulo.Services
{
    public class EspecieAnimalAppService : CrudAtivarDesativarAppService<EspecieAnimal, EspecieAnimalDto>, IEspecieAnimalAppService
    {
        public EspecieAnimalAppService(IRepositoryRead<EspecieAnimal> especieAnimalRepositoryRead,
                                            IRepositoryWrite<EspecieAnimal> especieAnimalRepositoryWrite)
            : base(especieAnimalRepositoryRead, especieAnimalRepositoryWrite)
        {
        }
        protected override EspecieAnimal Morfar(EspecieAnimalDto dto)
        {
            return EspecieAnimalProjection.Morfar(dto);
        }

        protected override EspecieAnimalDto Projetar(EspecieAnimal objeto)
        {
            return objeto.ProjectedAsDto();
        }

        /// <summary>
        /// The list hook is separate from the single-item one so that collections go through the
        /// projection helper's collection conversion.
        /// </summary>
        protected override IEnumerable<EspecieAnimalDto> Projetar(IEnumerable<EspecieAnimal> lista)
        {
            return lista.ProjectedAsCollectionDto();
        }
    }
}
