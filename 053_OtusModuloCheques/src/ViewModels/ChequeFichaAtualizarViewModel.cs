/*
 * Binds the generic base FichaBaseAtualizar to ChequeDto, ChequeViewModel and
 * IChequeModuleService. The class declares no members of its own, so all its behavior comes from
 * that base, and its constructor only forwards the injected service.
 */
using MelriRa.Application.Main.Dto.Financeiros.Cheques;
using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Cheques.ViewModels
{
    public class ChequeFichaAtualizarViewModel : FichaBaseAtualizar<ChequeDto,
                                                                    ChequeViewModel, 
                                                                    IChequeModuleService>
    {
        public ChequeFichaAtualizarViewModel(IWService service)
            : base(service) { }
    }
}
