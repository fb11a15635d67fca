/*
 * Supplies the mapping hooks that a generic base service needs for Linha. The three overrides hand
 * each conversion to LinhaProjection: DTO to entity, one entity to a DTO, or a whole list. The
 * constructor passes the read and write repositories straight to the base.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Projections.CadastrosProjection;
using MelriRa.Application.Main.Dto.Cadastros.Linhas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Linhas;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Application.Main.CadastrosModulo.Services
{
    public class LinhaAppService : CrudAtivarDesativarAppService<Linha, LinhaDto>, ILinhaAppService
    {
        public LinhaAppService(IRepositoryRead<Linha> linhaRepositoryRead, IRepositoryWrite<Linha> linhaRepositoryWrite)
            : base(linhaRepositoryRead, linhaRepositoryWrite)
        {
        }

        protected override Linha Morfar(LinhaDto dto)
        {
            return LinhaProjection.Morfar(dto);
        }

        protected override LinhaDto Projetar(Linha objeto)
        {
            return LinhaProjection.ProjectedAsDto(objeto);
        }

        /// <summary>
        /// List conversion is handled in the projection class, not by looping over the single-item
        /// Projetar here.
        /// </summary>
        protected override System.Collections.Generic.IEnumerable<LinhaDto> Projetar(System.Collections.Generic.IEnumerable<Linha> lista)
        {
            return LinhaProjection.ProjectedAsCollectionDto(lista);
        }
    }
}
