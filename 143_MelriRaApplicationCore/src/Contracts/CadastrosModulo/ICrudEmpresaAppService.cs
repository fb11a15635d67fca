namespace MelriRa.Application.Core.Contracts.CadastrosModulo
{
    /// <summary>
    /// The register operations of a record that belongs to a company: add, update and the searches
    /// of active and inactive records, each scoped by the user's company.
    /// </summary>
    public interface ICrudEmpresaAppService<TDto> : IAdicionarEmpresaAppService<TDto>, IAtualizarEmpresaAppService<TDto>, IPesquisaAtivosEmpresaAppService, IPesquisaInativosEmpresaAppService
    {
    }
}
