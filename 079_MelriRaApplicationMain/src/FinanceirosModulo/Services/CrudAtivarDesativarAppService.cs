/*
 * Adds activate and deactivate operations to the generic CRUD application service. Both follow the
 * same path: validate the DTO, build an entity from it with Morfar, switch its state, pass it to
 * the write repository's Update, and return Projetar's DTO of the changed entity.
 */
using System;
using System.Threading.Tasks;
using MelriRa.Application.Core;
using MelriRa.Domain.Core;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Application.Main.FinanceirosModulo.Services
{
    public abstract class CrudAtivarDesativarAppService<T, TDto> : CrudAppService<T, TDto>
        where T : Entity
        where TDto : EntityDto
    {
        
        protected CrudAtivarDesativarAppService(IRepositoryRead<T> repositoryRead, IRepositoryWrite<T> repositoryWrite)
            : base(repositoryRead, repositoryWrite)
        {
        }

        public async Task<TDto> Ativar(TDto dto)
        {
            // A null DTO fails here, with the DTO type name as the argument name.
            AssertionConcern.AssertArgumentNotNull(dto, typeof(TDto).Name);

            // Rejects DTOs that IsTransient reports as transient, so only already identified
            // records get their state changed.
            AssertionConcern.AssertArgumentFalse(dto.IsTransient(),
            string.Format(Messages.exception_Invalido, typeof(TDto).Name));


            var objeto = Morfar(dto);

            objeto.Ativar();

            // Update gets the entity after the state switch, so the projection below reflects the
            // new state.
            _repositoryWrite.Update(objeto);

            // Projetar runs on a task started by Task.Factory.StartNew and is awaited before
            // returning.
            return await Task.Factory.StartNew(() =>
            {
                return Projetar(objeto);
            });
        }

        /// <summary>
        /// Mirrors Ativar step for step; the only difference is calling Desativar on the entity.
        /// </summary>
        public async Task<TDto> Desativar(TDto dto)
        {
            AssertionConcern.AssertArgumentNotNull(dto, typeof(TDto).Name);

            AssertionConcern.AssertArgumentFalse(dto.IsTransient(),
            string.Format(Messages.exception_Invalido, typeof(TDto).Name));

            var objeto = Morfar(dto);

            objeto.Desativar();

            _repositoryWrite.Update(objeto);

            return await Task.Factory.StartNew(() =>
            {
               return Projetar(objeto);
            });
        }
    }
    
}
