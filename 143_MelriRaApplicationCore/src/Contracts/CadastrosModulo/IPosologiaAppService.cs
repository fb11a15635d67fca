using MelriRa.Application.Main.Dto.Cadastros.Posologia;


namespace MelriRa.Application.Core.Contracts.CadastrosModulo
{
    /// <summary>
    /// Dosage instructions with the standard CRUD, search and reference operations.
    /// </summary>
    public interface IPosologiaAppService : ICrudAppService<PosologiaDto>, IAdicionarAppService<PosologiaDto>, IAtualizarAppService<PosologiaDto>,
        IPesquisaAtivosAppService, IPesquisaInativosAppService, IReferenciaAtualizarAppService<PosologiaDto>, IReferenciaAppService<PosologiaDto>

    {
        PosologiaDto ObterPosologia(string  referencia);
       
    }

}
