/*
 * CRUD service for Moeda on the generic base. Entity and dto mapping is delegated to
 * MoedaProjection. It adds one query that lists active currencies.
 */
using System.Collections.Generic;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Projections.CadastrosProjection.Moedas;
using MelriRa.Application.Main.Dto.Cadastros.Moedas;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Moedas;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Application.Main.CadastrosModulo.Services
{
    public class MoedaAppService : CrudAppService<Moeda, MoedaDto>, IMoedaAppService
    {
        /// <summary>
        /// A separate reference to the read repository, used by ObterAtivos to query it directly.
        /// </summary>
        private readonly IRepositoryRead<Moeda> _moedaRepositoryRead;

        public MoedaAppService(IRepositoryRead<Moeda> moedaRepositoryRead, IRepositoryWrite<Moeda> moedaRepositoryWrite)
            : base(moedaRepositoryRead, moedaRepositoryWrite)
        {
            _moedaRepositoryRead = moedaRepositoryRead;
        }

        protected override Moeda Morfar(MoedaDto dto)
        {
            return MoedaProjection.Morfar(dto);
        }

        protected override MoedaDto Projetar(Moeda objeto)
        {
            return MoedaProjection.ProjectedAsDto(objeto);
        }

        protected override IEnumerable<MoedaDto> Projetar(IEnumerable<Moeda> lista)
        {
            return MoedaProjection.ProjectedAsCollectionDto(lista);
        }

        /// <summary>
        /// Returns every currency that matches the Ativo specification. Unlike the kit queries, it
        /// passes no company id and no paging to the repository, so the full active list is
        /// projected in one call.
        /// </summary>
        public IEnumerable<MoedaDto> ObterAtivos()
        {
            return MoedaProjection.ProjectedAsCollectionDto(_moedaRepositoryRead.Find(EntitySpecification<Moeda>.Ativo()));
        }
    }
}
