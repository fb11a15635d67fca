/*
 * Supplies the CalculoPrecoCusto-specific conversions for the generic CrudAppService by overriding
 * its protected Morfar and Projetar hooks. Each override delegates to the static
 * CalculoPrecoCustoProjection helpers, and the class adds no other state or logic of its own.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto.Cadastros.CalculosPrecoCusto;
using CalculoPrecoCusto = MelriRa.Domain.Main.Aggregates.CadastrosAgg.CalculosPrecoCusto.CalculoPrecoCusto;
using CalculoPrecoCustoProjection = MelriRa.Application.Core.Projections.CadastrosProjection.CalculosPrecoCusto.CalculoPrecoCustoProjection;

namespace MelriRa.Application.Main.CadastrosModulo.Services
{
    #region << Calculo Preco Custo >>

    public class CalculoPrecoCustoAppService : CrudAppService<CalculoPrecoCusto, CalculoPrecoCustoDto>, ICalculoPrecoCustoAppService
    {
        /// <summary>
        /// Both repositories go straight to the base constructor, and the class keeps no copy of
        /// either.
        /// </summary>
        public CalculoPrecoCustoAppService(IRepositoryRead<CalculoPrecoCusto> calculoPrecoCustoRepositoryRead, IRepositoryWrite<CalculoPrecoCusto> calculoPrecoCustoRepositoryWrite) : base(calculoPrecoCustoRepositoryRead, calculoPrecoCustoRepositoryWrite)
        {
        }

        /// <summary>
        /// Converts an incoming DTO into the domain entity.
        /// </summary>
        protected override CalculoPrecoCusto Morfar(CalculoPrecoCustoDto dto)
        {
            return CalculoPrecoCustoProjection.Morfar(dto);
        }

        protected override CalculoPrecoCustoDto Projetar(CalculoPrecoCusto objeto)
        {
            return CalculoPrecoCustoProjection.ProjectedAsDto(objeto);
        }

        /// <summary>
        /// The collection overload passes the whole sequence to the projection helper at once
        /// rather than calling the single-item overload per element.
        /// </summary>
        protected override IEnumerable<CalculoPrecoCustoDto> Projetar(IEnumerable<CalculoPrecoCusto> lista)
        {
            return CalculoPrecoCustoProjection.ProjectedAsCollectionDto(lista);
        }
    }

    #endregion
}
