/*
 * Top-level charts view model. It holds the service channel and the process service only to pass
 * them to GraficosFormulario. Formulario stays null until CriarFormulario builds it, and Dispose
 * disposes and clears it before the base disposal.
 */
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Service;
using Otus.Modulo.GestaoEmpresarial.Interfaces;

namespace Otus.Modulo.GestaoEmpresarial.ViewModels.GraficosDetalhesViewModel
{
    public class GraficosViewModel : ViewModelValidationBase, IViewModelGestaoEmpresarial
    {
        #region Atributos

        private readonly IWService _service;
        private readonly IExecutarProcessoService _executarProcessoService;

        #endregion

        #region Constructors

        public GraficosViewModel(IWService service, IExecutarProcessoService executarProcessoService)
        {
            _service = service;
            _executarProcessoService = executarProcessoService;
        }

        #endregion

        #region IViewModelPrincipalGestaoEmpresarial

        public Formulario Formulario { get; set; }

        #endregion

        #region IViewModelGestaoEmpresarial

        /// <summary>
        /// Builds the charts form from the injected services; it has to run before Formulario is
        /// used.
        /// </summary>
        public void CriarFormulario()
        {
            Formulario = new GraficosFormulario(_service, _executarProcessoService);
        }

        #endregion

        #region IDisposable

        public override void Dispose()
        {
            Formulario?.Dispose();

            Formulario = null;

            base.Dispose();
        }

        #endregion
    }
}
