namespace MelriRa.Application.Core.Contracts.CadastrosModulo
{
    /// <summary>
    /// The register operations of a record that takes no user context: add, update and the
    /// searches of active and inactive records.
    /// </summary>
    public interface ICrudAppService<TDto> : IAdicionarAppService<TDto>, IAtualizarAppService<TDto>, IPesquisaAtivosAppService, IPesquisaInativosAppService
    {
    }
}
