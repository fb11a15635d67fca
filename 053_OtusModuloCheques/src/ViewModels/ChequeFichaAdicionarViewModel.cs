/*
 * Binds the generic base FichaBaseAdicionar to ChequeDto, ChequeViewModel and
 * IChequeModuleService. The class declares no members of its own, so its behavior is the base's,
 * and its constructor only forwards the injected service.
 */
using MelriRa.Application.Main.Dto.Financeiros.Cheques;
using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Cheques.ViewModels
{
    public  class ChequeFichaAdicionarViewModel : FichaBaseAdicionar<ChequeDto,
                                                                    ChequeViewModel,
                                                                    IChequeModuleService>
    {
        public ChequeFichaAdicionarViewModel(IWService service) : base(service) {}
    }
}
