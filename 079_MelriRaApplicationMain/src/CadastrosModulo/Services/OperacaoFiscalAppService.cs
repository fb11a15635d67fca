/*
 * Adapts the OperacaoFiscal entity to the generic CRUD base, with OperacaoFiscalDto as its DTO
 * type, and takes its read and write repositories through the constructor. Each of the three
 * overrides forwards to OperacaoFiscalProjection. One converts a DTO into an entity, and the other
 * two project a single entity or a sequence into DTOs.
 */
namespace MelriRa.Application.Main.CadastrosModulo.Services
{
    using Core.Contracts.CadastrosModulo;
    using Core.Projections.CadastrosProjection;
    using Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
    using Dto.Cadastros.TributacoesEstadual;
    using Infrastructure.Data.Core.Interfaces;
    using MoreLinq;
    using System.Collections.Generic;

    public class OperacaoFiscalAppService
        : CrudAppService<OperacaoFiscal, OperacaoFiscalDto>,
          IOperacaoFiscalAppService
    {
        /// <summary>
        /// The repositories pass straight to the base, and no other state is kept here.
        /// </summary>
        public OperacaoFiscalAppService(IRepositoryRead<OperacaoFiscal> operacaoFiscalRepositoryRead,
                                        IRepositoryWrite<OperacaoFiscal> operacaoFiscalRepositoryWrite)
            : base(operacaoFiscalRepositoryRead, operacaoFiscalRepositoryWrite)
        {
        }

        protected override OperacaoFiscal Morfar(OperacaoFiscalDto dto)
        {
            return OperacaoFiscalProjection.Morfar(dto);
        }

        protected override OperacaoFiscalDto Projetar(OperacaoFiscal objeto)
        {
            return OperacaoFiscalProjection.ProjectedAsDto(objeto);
        }

        protected override IEnumerable<OperacaoFiscalDto> Projetar(IEnumerable<OperacaoFiscal> lista)
        {
            return OperacaoFiscalProjection.ProjectedAsCollectionDto(lista);
        }
    }
}
