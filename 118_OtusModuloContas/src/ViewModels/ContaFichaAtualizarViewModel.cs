/*
 * Update form for accounts that refreshes the boleto's current nosso número sequence from the
 * service before the base class handles incoming navigation parameters.
 */
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Prism.Regions;

namespace Otus.Modulo.Contas.ViewModels
{
    public class ContaFichaAtualizarViewModel : FichaBaseAtualizar<ContaDto, ContaViewModel, IContaModuleService>
    {
        public ContaFichaAtualizarViewModel(IWService service) : base(service)
        {
        }

        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            // Runs only when the parameters carry a ContaViewModel whose agency is set and is not
            // a null object, and whose boleto is not a null object.
            if (navigationParameters[typeof(ContaViewModel).Name] is ContaViewModel viewModel &&
                HelperObject.IsNotNull(viewModel.Dto.Agencia) &&
                HelperObject.IsNot<AgenciaDtoNull>(viewModel.Dto.Agencia) && 
                HelperObject.IsNot<BoletoDtoNull>(viewModel.Dto.Agencia.Boleto))
            {
                // The stored counter is added to the boleto's initial sequence, so a counter of 5
                // with an initial value of 1000 shows 1005.
                long sequenciaAtualNossoNumero = Service.Canal(service => service.ObterContadorAtualNossoNumero(viewModel.Dto.Id));
                viewModel.Dto.Agencia.Boleto.SequenciaAtualNossoNumero =
                    sequenciaAtualNossoNumero + viewModel.Dto.Agencia.Boleto.SequenciaInicialNossoNumero;
            }
            
            base.OnParametroInformado(sender, navigationParameters);
        }
    }
}
