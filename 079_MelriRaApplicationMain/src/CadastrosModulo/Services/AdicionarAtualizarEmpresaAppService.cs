/*
 * Validates a DTO, turns it into an entity through the subclass's Morfar, hands that entity to the
 * write repository, and returns it mapped back to a DTO through Projetar. Adding and updating
 * differ only in the transient check and in calling Add rather than Update, and the user identity
 * is passed on only to Morfar.
 */
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Projections;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Resources;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Application.Main.CadastrosModulo.Services
{
    /// <summary>
    /// Contracts of crud application service by empresa, this class should be heritance.
    /// </summary>
    /// <typeparam name="T"> Type of entity object </typeparam>
    /// <typeparam name="TDto"> Type of dto object </typeparam>
    public abstract class AdicionarAtualizarEmpresaAppService<T, TDto> :
        IAdicionarEmpresaAppService<TDto>, IAtualizarEmpresaAppService<TDto>
        where T : class, IEntity
        where TDto : EntityBaseDto
    {
        /// <summary>
        /// Shared with subclasses; Adicionar and Atualizar send their mapped entities here.
        /// </summary>
        protected readonly IRepositoryWrite<T> RepositoryWrite;

        protected AdicionarAtualizarEmpresaAppService(IRepositoryWrite<T> repositoryWrite)
        {
            RepositoryWrite = repositoryWrite;
        }

        public virtual async Task<TDto> Adicionar(TDto dto, IUsuarioIdentity usuarioIdentity)
        {
            AssertionConcern.AssertArgumentNotNull(dto, typeof(TDto).Name);
            // Adding requires a DTO that IsTransient reports as new, so an existing one fails this
            // assertion before any mapping happens.
            AssertionConcern.AssertArgumentTrue(dto.IsTransient(), string.Format(Messages.exception_Invalido, typeof(TDto).Name));

            var objeto = Morfar(dto, usuarioIdentity);
            RepositoryWrite.Add(objeto);

            // The projection runs on a thread-pool task after Add returns; Add itself is a plain
            // call and is not awaited.
            return await Task.Factory.StartNew(() => Projetar(objeto));
        }
        public virtual async Task<TDto> Atualizar(TDto dto, IUsuarioIdentity usuarioIdentity)
        {
            AssertionConcern.AssertArgumentNotNull(dto, typeof(TDto).Name);
            // The reverse of Adicionar: a transient DTO cannot be updated and fails here before
            // Morfar is called.
            AssertionConcern.AssertArgumentFalse(dto.IsTransient(), string.Format(Messages.exception_Invalido, typeof(TDto).Name));

            var objeto = Morfar(dto, usuarioIdentity);
            RepositoryWrite.Update(objeto);

            return await Task.Factory.StartNew(() => Projetar(objeto));
        }

        protected abstract T Morfar(TDto dto, IUsuarioIdentity usuarioIdentity);
        protected abstract TDto Projetar(T internacao);
    }
}
