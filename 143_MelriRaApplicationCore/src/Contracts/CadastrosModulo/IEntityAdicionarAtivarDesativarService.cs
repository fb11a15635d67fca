namespace MelriRa.Application.Core.Contracts.CadastrosModulo
{
    /// <summary>
    /// A record that is added, searched, and activated or deactivated instead of deleted.
    /// </summary>
    public interface IEntityAdicionarAtivarDesativarService<TDto> : IAdicionarAppService<TDto>, IPesquisaAtivosAppService, IPesquisaInativosAppService, IAtivarService<TDto>, IDesativarService<TDto>
    {
    }
}
