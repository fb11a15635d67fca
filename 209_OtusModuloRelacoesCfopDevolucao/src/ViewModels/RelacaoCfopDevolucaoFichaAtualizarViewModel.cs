/*
 * Update-form view model for a CFOP/return relation. It only closes the generic FichaBaseAtualizar
 * over the DTO, the item view model and the module service contract, and forwards the injected
 * IWService.
 */
using MelriRa.Application.Main.Dto.Cadastros.RelacoesCfopDevolucao;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.RelacoesCfopDevolucao.ViewModels
{
    public class
        RelacaoCfopDevolucaoFichaAtualizarViewModel : FichaBaseAtualizar
            <RelacaoCfopDevolucaoDto, RelacaoCfopDevolucaoViewModel, IRelacaoCfopDevolucaoModuleService>
    {
        public RelacaoCfopDevolucaoFichaAtualizarViewModel(IWService service) : base(service)
        {
        }
    }
}
