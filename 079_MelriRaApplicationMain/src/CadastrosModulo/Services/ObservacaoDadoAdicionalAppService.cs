/*
 * Maps the ObservacaoDadoAdicional entity to and from ObservacaoDadoAdicionalDto for the generic
 * CRUD base, using the read and write repositories given to the constructor. Every conversion
 * forwards to ObservacaoDadoAdicionalProjection. The extra public members hand out a DTO that is
 * either unchanged, empty, or loaded by a reference string.
 */
namespace MelriRa.Application.Main.CadastrosModulo.Services
{
    using Core.Contracts.CadastrosModulo;
    using Core.Projections.CadastrosProjection;
    using Domain.Core;
    using Domain.Main.Aggregates.CadastrosAgg.ObservacoesDadosAdicionais;
    using Dto.Movimentacoes;
    using Infrastructure.Data.Core.Interfaces;
    using MoreLinq;
    using System.Collections.Generic;
    using System.Threading.Tasks;

    public class ObservacaoDadoAdicionalAppService
        : CrudAppService<ObservacaoDadoAdicional, ObservacaoDadoAdicionalDto>,
          IObservacaoDadoAdicionalAppService
    {
        /// <summary>
        /// Both repositories go straight to the base constructor, and this class holds no state of
        /// its own.
        /// </summary>
        public ObservacaoDadoAdicionalAppService(IRepositoryRead<ObservacaoDadoAdicional> observacaoDadoAdicionalRepositoryRead,
                                                 IRepositoryWrite<ObservacaoDadoAdicional> observacaoDadoAdicionalRepositoryWrite)
            : base(observacaoDadoAdicionalRepositoryRead, observacaoDadoAdicionalRepositoryWrite)
        {
        }

        protected override ObservacaoDadoAdicional Morfar(ObservacaoDadoAdicionalDto dto)
        {
            return ObservacaoDadoAdicionalProjection.Morfar(dto);
        }

        protected override ObservacaoDadoAdicionalDto Projetar(ObservacaoDadoAdicional objeto)
        {
            return ObservacaoDadoAdicionalProjection.ProjectedAsDto(objeto);
        }

        protected override IEnumerable<ObservacaoDadoAdicionalDto> Projetar(IEnumerable<ObservacaoDadoAdicional> lista)
        {
            return ObservacaoDadoAdicionalProjection.ProjectedAsCollectionDto(lista);
        }

        /// <summary>
        /// The task's result is the same dto instance that was passed in, with no fields filled.
        /// </summary>
        public Task<ObservacaoDadoAdicionalDto> PreencherDto(ObservacaoDadoAdicionalDto dto)
        {
            return Task.Factory.StartNew(() => dto);
        }

        public Task<ObservacaoDadoAdicionalDto> ObterDto()
        {
            // Each call yields a new default DTO, run through the default task scheduler.
            return Task.Factory.StartNew(() => new ObservacaoDadoAdicionalDto());
        }

        public ObservacaoDadoAdicionalDto ObterObservacao(string referencia)
        {
            // TryParseReferencia turns the string into the key passed to GetById. Whatever GetById
            // returns goes straight to the projection.
            return ObservacaoDadoAdicionalProjection.ProjectedAsDto(_repositoryRead.GetById(referencia.TryParseReferencia()));
        }
    }
}
