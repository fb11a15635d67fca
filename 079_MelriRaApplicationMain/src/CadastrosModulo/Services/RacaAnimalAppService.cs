/*
 * Supplies the mapping hooks that a generic base service needs for animal breeds. Conversions in
 * both directions between RacaAnimalDto and RacaAnimal, and the list projection, are passed to
 * RacaAnimalProjection. The read and write repositories from the constructor go straight to the
 * base.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Projections.CadastrosProjection.Animais;
using MelriRa.Application.Main.Dto.Cadastros.Animais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.RacasAnimais;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Application.Main.CadastrosModulo.Services
{
    public class RacaAnimalAppService : CrudAtivarDesativarAppService<RacaAnimal, RacaAnimalDto>, IRacaAnimalAppService
    {
        public RacaAnimalAppService(IRepositoryRead<RacaAnimal> racaAnimalRepositoryRead, IRepositoryWrite<RacaAnimal> racaAnimalRepositoryWrite)
            : base(racaAnimalRepositoryRead, racaAnimalRepositoryWrite)
        {
        }

        /// <summary>
        /// Builds the domain entity from the DTO; this class performs no checks of its own before
        /// the conversion.
        /// </summary>
        protected override RacaAnimal Morfar(RacaAnimalDto dto)
        {
            return RacaAnimalProjection.Morfar(dto);
        }

        protected override RacaAnimalDto Projetar(RacaAnimal objeto)
        {
            return RacaAnimalProjection.ProjectedAsDto(objeto);
        }

        protected override System.Collections.Generic.IEnumerable<RacaAnimalDto> Projetar(System.Collections.Generic.IEnumerable<RacaAnimal> lista)
        {
            return RacaAnimalProjection.ProjectedAsCollectionDto(lista);
        }
    }
}
