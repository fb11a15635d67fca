/*
 * View model for the update form of a FarmaciaPopularDto, built on the generic update base class.
 * It mirrors the add form: a medication search command and a verResumo flag added to returned
 * navigation parameters.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Prism.Regions;
using System.Windows.Input;

namespace Otus.Modulo.FarmaciasPopulares.ViewModels
{
    public class FarmaciaPopularFichaAtualizarViewModel :
        FichaBaseAtualizar<FarmaciaPopularDto,
            FarmaciaPopularViewModel, IFarmaciaPopularModuleService>
    {
        public FarmaciaPopularFichaAtualizarViewModel(IWService service) : base(service)
        {
            // The searcher is built once from the injected service and captured by the command
            // lambda, so each search reuses this instance.
            var pesquisarMedicamentoFarmaciaPopular = new PesquisarMedicamentoFarmaciaPopular(service);

            PesquisarCommand = new DelegateCommand<ISelecaoCommandParameter>(selecaoCommandParameter =>
            {
                pesquisarMedicamentoFarmaciaPopular.Pesquisar(selecaoCommandParameter);
            }, PodePesquisar);
        }

        private bool PodePesquisar(ISelecaoCommandParameter selecaoCommandParameter)
        {
            // Unconditionally true, so the search command is always executable and ignores its
            // parameter.
            return true;
        }

        public override void OnParametroRetornado(object sender, NavigationContext navigationContext)
        {
            base.OnParametroRetornado(sender, navigationContext);
            // Runs after the base handler, adding verResumo set to true to the parameters passed
            // on by this navigation context.
            navigationContext.Parameters.Add("verResumo", true);
        }

        public ICommand PesquisarCommand { get; set; }
    }
}
