/*
 * CRUD service for Localizacao. Its operations come from CrudAtivarDesativarAppService, and it
 * only supplies the mapping between entity and dto, handing each direction to
 * LocalizacaoProjection.
 */
using System.Collections.Generic;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Projections.CadastrosProjection;
using MelriRa.Application.Main.Dto.Cadastros.Localizacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Localizacoes;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Application.Main.CadastrosModulo.Services
{
    public class LocalizacaoAppService : CrudAtivarDesativarAppService<Localizacao, LocalizacaoDto>, ILocalizacaoAppService
    {
        /// <summary>
        /// Both repositories go straight to the base class; this service keeps no state of its own.
        /// </summary>
        public LocalizacaoAppService(IRepositoryRead<Localizacao> localizacaoRepositoryRead, IRepositoryWrite<Localizacao> localizacaoRepositoryWrite)
            : base(localizacaoRepositoryRead, localizacaoRepositoryWrite)
        {
        }

        protected override Localizacao Morfar(LocalizacaoDto dto)
        {
            return LocalizacaoProjection.Morfar(dto);
        }

        protected override LocalizacaoDto Projetar(Localizacao objeto)
        {
            return LocalizacaoProjection.ProjectedAsDto(objeto);
        }

        /// <summary>
        /// The collection overload is the one the base uses when it maps a list of entities rather
        /// than a single one.
        /// </summary>
        protected override IEnumerable<LocalizacaoDto> Projetar(IEnumerable<Localizacao> lista)
        {
            return LocalizacaoProjection.ProjectedAsCollectionDto(lista);
        }
    }
}
