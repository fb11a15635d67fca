/*
 * Update form for an IPI taxation record. All behaviour comes from FichaBaseAtualizar, bound to
 * the IPI DTO, view model and module service types.
 */
using MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal.IsPI;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.TributacoesFederais.ViewModels.Ipi
{
    public class TributacaoIpiFichaAtualizarViewModel : FichaBaseAtualizar<TributacaoIpiDto, TributacaoIpiViewModel, ITributacaoIPIModuleService>
    {
        public TributacaoIpiFichaAtualizarViewModel(IWService service) : base(service)
        {
        }
    }
}
