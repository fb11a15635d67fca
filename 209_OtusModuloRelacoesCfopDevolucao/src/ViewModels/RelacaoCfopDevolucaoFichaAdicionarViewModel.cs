/*
 * Add-form view model for a CFOP/return relation. It only closes the generic FichaBaseAdicionar
 * over the DTO, the item view model and the module service contract, and passes the injected
 * IWService on.
 */
using MelriRa.Application.Main.Dto.Cadastros.RelacoesCfopDevolucao;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.RelacoesCfopDevolucao.ViewModels
{
    public class
        RelacaoCfopDevolucaoFichaAdicionarViewModel : FichaBaseAdicionar
            <RelacaoCfopDevolucaoDto, RelacaoCfopDevolucaoViewModel, IRelacaoCfopDevolucaoModuleService>
    {
        public RelacaoCfopDevolucaoFichaAdicionarViewModel(IWService service) : base(service)
        {
        }
    }
}
