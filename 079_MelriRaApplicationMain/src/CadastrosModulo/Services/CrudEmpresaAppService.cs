/*
 * Provides company-scoped paged search for CRUD application services. The active and inactive
 * searches each build a specification from the caller's company id and pass it, with the free-text
 * term and paging values, to the read repository. The page that comes back is turned into a
 * PaginaEntityDto. Subclasses supply the entity-to-DTO mapping through Projetar, and adding and
 * updating come from the base class, which is built on the write repository.
 */
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Projections;
using MelriRa.Application.Main.Dto;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Application.Main.CadastrosModulo.Services
{
    public abstract class CrudEmpresaAppService<T, TDto>: AdicionarAtualizarEmpresaAppService<T, TDto>, ICrudEmpresaAppService<TDto>
                                                          where T : class, IEntity, IEntityEmpresa
                                                          where TDto : EntityBaseDto
    {
        protected readonly IRepositoryRead<T> RepositoryRead;

        protected CrudEmpresaAppService(IRepositoryRead<T> repositoryRead, IRepositoryWrite<T> repositoryWrite)
            : base(repositoryWrite)
        {
            RepositoryRead = repositoryRead;
        }

        /// <summary>
        /// The company comes from usuarioIdentity.IdEmpresa and not from a parameter, so a caller
        /// only searches its own company's records; the defaults ask for page 1 with 30 records.
        /// </summary>
        public async Task<PaginaEntityDto> PesquisarAtivos(IUsuarioIdentity usuarioIdentity, string informacao, short pagina = 1, short tamanho = 30)
        {
            return await Pesquisar(EntityEmpresaSpecification<T>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa),
                      informacao, pagina, tamanho);
        }

        public async Task<PaginaEntityDto> PesquisarInativos(IUsuarioIdentity usuarioIdentity, string informacao, short pagina = 1, short tamanho = 30)
        {
            return await Pesquisar(EntityEmpresaSpecification<T>.InativoPorEmpresa(usuarioIdentity.IdEmpresa),
                      informacao, pagina, tamanho);
        }

        /// <summary>
        /// Virtual, so a subclass can change how the query runs while both public searches still
        /// route through here.
        /// </summary>
        protected virtual async Task<PaginaEntityDto> Pesquisar(ISpecification<T> specification ,string informacao, short pagina, short tamanho)
        {
            var paginaQuery = await RepositoryRead.Find(specification, informacao, pagina, tamanho);

            // The page result from the repository is combined with the list mapped by the
            // subclass's Projetar, so Projetar must handle the whole page list.
            return PaginaProjection.ProjectedAsDto(paginaQuery, Projetar(paginaQuery.Lista));
        }

        protected abstract System.Collections.Generic.IEnumerable<TDto> Projetar(System.Collections.Generic.IEnumerable<T> lista);
        
    }
}
