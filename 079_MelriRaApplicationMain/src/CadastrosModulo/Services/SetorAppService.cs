/*
 * Provides CRUD with activate and deactivate operations for Setor, using behavior inherited from
 * CrudAtivarDesativarAppService. This class only supplies the conversions between Setor and
 * SetorDto, each delegated to SetorProjection.
 */
using System.Collections.Generic;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Projections.CadastrosProjection;
using MelriRa.Application.Main.Dto.Cadastros.Setor;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Setores;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Application.Main.CadastrosModulo.Services
{
    public class SetorAppService : CrudAtivarDesativarAppService<Setor, SetorDto>, ISetorAppService
    {
        public SetorAppService(IRepositoryRead<Setor> setorRepositoryRead, IRepositoryWrite<Setor> setorRepositoryWrite) 
            : base(setorRepositoryRead, setorRepositoryWrite)
        {

        }

        /// <summary>
        /// Base-class hook that turns an incoming DTO into a Setor entity.
        /// </summary>
        protected override Setor Morfar(SetorDto dto)
        {
            return SetorProjection.Morfar(dto);
        }

        protected override SetorDto Projetar(Setor objeto)
        {
            return SetorProjection.ProjectedAsDto(objeto);
        }

        /// <summary>
        /// Collection overload, kept separate from the single-object Projetar above.
        /// </summary>
        protected override IEnumerable<SetorDto> Projetar(IEnumerable<Setor> lista)
        {
            return SetorProjection.ProjectedAsCollectionDto(lista);
        }
    }
}
