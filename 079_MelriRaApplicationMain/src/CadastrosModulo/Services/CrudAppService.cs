/*
 * Generic CRUD base. Adicionar and Atualizar validate the DTO, map it to an entity with Morfar,
 * pass it to the write repository and project it back. PesquisarAtivos and PesquisarInativos pick
 * an active or inactive specification and run a paged, descending search through the read
 * repository. CrudAtivarDesativarAppService adds Ativar and Desativar, which map an existing DTO,
 * change the entity's state and save it through Update. Subclasses supply the three mapping
 * methods: the search needs the list overload of Projetar, and the other methods need the
 * single-object one.
 */
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Projections;
using MelriRa.Domain.Core;
using MelriRa.Application.Main.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Application.Main.Resources;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Application.Main.CadastrosModulo.Services
{
    /// <summary>
    /// Contracts of crud application service, this class should be heritance.
    /// </summary>
    /// <typeparam name="T"> Type of entity object </typeparam>
    /// <typeparam name="TDto"> Type of dto object </typeparam>
    public abstract class CrudAppService<T, TDto> : ICrudAppService<TDto>, IAdicionarAppService<TDto>, IAtualizarAppService<TDto>, IPesquisaAtivosAppService, IPesquisaInativosAppService
        where T: class, IEntity
        where TDto: EntityBaseDto
    {
        /// <summary>
        /// Used only by Pesquisar; every write goes through _repositoryWrite.
        /// </summary>
        protected readonly IRepositoryRead<T> _repositoryRead;
        protected readonly IRepositoryWrite<T> _repositoryWrite;

        protected CrudAppService(IRepositoryRead<T> repositoryRead, IRepositoryWrite<T> repositoryWrite)
        {
            _repositoryRead = repositoryRead;
            _repositoryWrite = repositoryWrite;
        }

        public virtual async Task<TDto> Adicionar(TDto dto)
        {
            AssertionConcern.AssertArgumentNotNull(dto, typeof(TDto).Name);
            // New records must be transient, while Atualizar, Ativar and Desativar demand the
            // opposite.
            AssertionConcern.AssertArgumentTrue(dto.IsTransient(), string.Format(Messages.exception_Invalido, typeof(TDto).Name));

            var objeto = Morfar(dto);
            _repositoryWrite.Add(objeto);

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
        /// Example: PesquisarAtivos("ana") takes the defaults and becomes Pesquisar(Ativo
        /// specification, "ana", 1, 30).
        /// </summary>
        public async Task<PaginaEntityDto> PesquisarAtivos(string informacao, short pagina = 1, short tamanho = 30)
        {
            return await Pesquisar(EntitySpecification<T>.Ativo(), informacao, pagina, tamanho);
        }
        public async Task<PaginaEntityDto> PesquisarInativos(string informacao, short pagina = 1, short tamanho = 30)
        {
            return await Pesquisar(EntitySpecification<T>.Inativo(), informacao, pagina, tamanho);
        }
        protected virtual async Task<PaginaEntityDto> Pesquisar(ISpecification<T> specification, string informacao, short pagina, short tamanho)
        {
            // The sort direction is always descending here; the page's list is projected with the
            // list overload and combined with the page data by PaginaProjection.
            var pag = await _repositoryRead.Find(specification, informacao, pagina, tamanho, SortType.Descending);
            
            return PaginaProjection.ProjectedAsDto(pag, Projetar(pag.Lista));
        }

        protected abstract T Morfar(TDto dto);
        protected abstract TDto Projetar(T objeto);
        protected abstract System.Collections.Generic.IEnumerable<TDto> Projetar(System.Collections.Generic.IEnumerable<T> lista);
    }

    /// <summary>
    /// Narrows T to Entity and TDto to EntityDto so that Ativar and Desativar can be called on the
    /// mapped entity; unlike Adicionar and Atualizar, these two methods are not virtual.
    /// </summary>
    public abstract class CrudAtivarDesativarAppService<T, TDto> : CrudAppService<T, TDto>
        where T : Entity
        where TDto : EntityDto
    {
        protected CrudAtivarDesativarAppService(IRepositoryRead<T> repositoryRead, IRepositoryWrite<T> repositoryWrite) 
            : base(repositoryRead, repositoryWrite)
        { }
        
        public async Task<TDto> Ativar(TDto dto)
        {
            AssertionConcern.AssertArgumentNotNull(dto, typeof(TDto).Name);
            AssertionConcern.AssertArgumentFalse(dto.IsTransient(), string.Format(Messages.exception_Invalido, typeof(TDto).Name));

            // The state comes from Morfar's mapping of the DTO, and the activation change is
            // applied to that object before Update.
            var objeto = Morfar(dto);
            objeto.Ativar();

            _repositoryWrite.Update(objeto);

            return await Task.Factory.StartNew(() => Projetar(objeto));
        }
        public async Task<TDto> Desativar(TDto dto)
        {
            AssertionConcern.AssertArgumentNotNull(dto, typeof(TDto).Name);
            AssertionConcern.AssertArgumentFalse(dto.IsTransient(), string.Format(Messages.exception_Invalido, typeof(TDto).Name));

            var objeto = Morfar(dto);
            // Same sequence as Ativar, with the opposite state change.
            objeto.Desativar();

            _repositoryWrite.Update(objeto);

            return await Task.Factory.StartNew(() => Projetar(objeto));
        }
    }
}
