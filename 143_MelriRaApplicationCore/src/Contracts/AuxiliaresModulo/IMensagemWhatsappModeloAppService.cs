/*
 * Combines the generic CRUD, add, update, and active and inactive search contracts for
 * MensagemWhatsappModeloDto, and adds an asynchronous lookup of one template by its reference
 * string.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto.Auxiliares.MensagensWhatsappModelo;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.AuxiliaresModulo
{
    public interface IMensagemWhatsappModeloAppService :
        ICrudAppService<MensagemWhatsappModeloDto>,
        IAdicionarAppService<MensagemWhatsappModeloDto>,
        IAtualizarAppService<MensagemWhatsappModeloDto>,
        IPesquisaAtivosAppService,
        IPesquisaInativosAppService
    {
        Task<MensagemWhatsappModeloDto> ObterPorReferencia(string referencia);
    }
}
