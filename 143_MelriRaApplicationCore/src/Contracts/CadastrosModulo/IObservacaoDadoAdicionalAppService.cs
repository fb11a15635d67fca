/*
 * Declares the additional-observation contract. It combines the CRUD, reference and paged active
 * and inactive search interfaces, and adds one synchronous lookup returning a single
 * ObservacaoDadoAdicionalDto by reference string.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;

namespace MelriRa.Application.Core.Contracts.CadastrosModulo
{
    public interface IObservacaoDadoAdicionalAppService : ICrudAppService<ObservacaoDadoAdicionalDto>, IAdicionarAppService<ObservacaoDadoAdicionalDto>, IAtualizarAppService<ObservacaoDadoAdicionalDto>,
        IPesquisaAtivosAppService, IPesquisaInativosAppService, IReferenciaAtualizarAppService<ObservacaoDadoAdicionalDto>, IReferenciaAppService<ObservacaoDadoAdicionalDto>
    {
        ObservacaoDadoAdicionalDto ObterObservacao(string referencia);
    }
}
