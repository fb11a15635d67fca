/*
 * A generic base for create, update and search services, where subclasses supply Morfar to turn a
 * DTO into an entity and Projetar to turn entities back into DTOs. Adicionar and Atualizar check
 * the DTO, convert it, pass the entity to the write repository and return a projection of that
 * same entity. The two public searches choose an active or inactive specification and hand it to
 * the overridable Pesquisar, which pages through the read repository.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Resources;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Application.Core.Projections;

namespace MelriRa.Application.Main.FinanceirosModulo.Services
{
    public abstract class CrudAppService<T, TDto> : ICrudAppService<TDto>
        where T : class, IEntity
        where TDto : EntityBaseDto
    {

        /// <summary>
        /// Protected so that subclasses can run their own queries and writes.
        /// </summary>
        protected readonly IRepositoryRead<T> _repositoryRead;
        protected readonly IRepositoryWrite<T> _repositoryWrite;

        protected abstract T Morfar(TDto dto);
        protected abstract TDto Projetar(T objeto);
        protected abstract IEnumerable<TDto> Projetar(IEnumerable<T> lista);

        protected CrudAppService(IRepositoryRead<T> repositoryRead, IRepositoryWrite<T> repositoryWrite){
						_repositoryRead = repositoryRead;
						_repositoryWrite = repositoryWrite;
        }

        public virtual async Task<TDto> Adicionar(TDto dto)
        {
            AssertionConcern.AssertArgumentNotNull(dto, typeof(TDto).Name);
            // Adding requires a transient DTO and updating requires a non-transient one; a failed
            // check uses the exception_Invalido message with the DTO type name.
            AssertionConcern.AssertArgumentTrue(dto.IsTransient(), string.Format(Messages.exception_Invalido, typeof(TDto).Name));
						var objeto = Morfar(dto);
						_repositoryWrite.Add(objeto);
						// The result is projected from the entity that was passed to Add, not read
						// back from the repository, and the projection runs inside a
						// Task.Factory.StartNew task.
						return await Task.Factory.StartNew(() => Projetar(objeto));
        }

        public virtual async Task<TDto> Atualizar(TDto dto)
        {
            AssertionConcern.AssertArgumentNotNull(dto, typeof(TDto).Name);
            AssertionConcern.AssertArgumentFalse(dto.IsTransient(), string.Format(Messages.exception_Invalido, typeof(TDto).Name));
						var objeto = Morfar(dto);
						_repositoryWrite.Update(objeto);
						return await Task.Factory.StartNew(() => Projetar(objeto));
        }

        /// <summary>
        /// Page and size default to 1 and 30; informacao is passed unchanged to the repository
        /// search.
        /// </summary>
        public async Task<PaginaEntityDto> PesquisarAtivos(string informacao, short pagina = 1, short tamanho = 30)
        {
						return await Pesquisar(EntitySpecification<T>.Ativo(), informacao, pagina, tamanho);
        }

        public async Task<PaginaEntityDto> PesquisarInativos(string informacao, short pagina = 1, short tamanho = 30)
        {
						return await Pesquisar(EntitySpecification<T>.Inativo(), informacao, pagina, tamanho);
        }

				protected virtual async Task<PaginaEntityDto> Pesquisar(ISpecification<T> specification, string informacao, short pagina, short tamanho){
						var entidades = await _repositoryRead.Find(specification, informacao, pagina, tamanho);
						// The repository's page result is projected in two steps: its Lista goes
						// through the list overload of Projetar, and the result is combined with
						// the page by PaginaProjection.
						return PaginaProjection.ProjectedAsDto(entidades, Projetar(entidades.Lista));
				}
    }
}
