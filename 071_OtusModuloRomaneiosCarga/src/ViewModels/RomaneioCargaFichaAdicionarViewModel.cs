/*
 * Add-mode ficha that binds RomaneioCargaDto, RomaneioCargaViewModel and
 * IRomaneioCargaModuleService through FichaBaseAdicionar, then hands its service to the form.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.RomaneiosCarga.ViewModels
{
    public class RomaneioCargaFichaAdicionarViewModel : FichaBaseAdicionar<RomaneioCargaDto, RomaneioCargaViewModel, IRomaneioCargaModuleService>
    {
        public RomaneioCargaFichaAdicionarViewModel(IWService service) : base(service)
        {
        }

        protected override void CriarFormulario()
        {
            // The base call must create Formulario first. The cast expects a
            // RomaneioCargaFormulario, which needs the service before its duplicate-reference
            // check can call it.
            base.CriarFormulario();
            ((RomaneioCargaFormulario)Formulario).SetarService(Service);
        }
    }
}
