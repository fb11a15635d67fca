/*
 * Update-mode ficha that binds RomaneioCargaDto, RomaneioCargaViewModel and
 * IRomaneioCargaModuleService through FichaBaseAtualizar and passes its service to the form.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.RomaneiosCarga.ViewModels
{
    public class RomaneioCargaFichaAtualizarViewModel : FichaBaseAtualizar<RomaneioCargaDto, RomaneioCargaViewModel, IRomaneioCargaModuleService>
    {
        public RomaneioCargaFichaAtualizarViewModel(IWService service) : base(service)
        {
        }

        protected override void CriarFormulario()
        {
            // Formulario exists only after the base call. The form is cast to
            // RomaneioCargaFormulario and given the service used when it checks movement
            // references.
            base.CriarFormulario();
            ((RomaneioCargaFormulario)Formulario).SetarService(Service);
        }
    }
}
