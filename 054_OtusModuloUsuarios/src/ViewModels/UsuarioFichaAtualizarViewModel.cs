/*
 * Is the update screen for a user record and mirrors the add screen. After the base class builds
 * the form, it passes the service channel and the fingerprint service into it.
 */
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.Usuarios;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.ViewModels;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.Usuarios.ViewModels
{
    public class UsuarioFichaAtualizarViewModel : FichaBaseAtualizar<UsuarioDto, UsuarioViewModel, IUsuarioModuleService>
    {
        private readonly IImpressaoDigitalService _impressaoDigitalService;
        public UsuarioFichaAtualizarViewModel(IWService service, IImpressaoDigitalService impressaoDigitalService)
            : base(service)
        {
            _impressaoDigitalService = impressaoDigitalService;
        }

        protected override void CriarFormulario()
        {
            base.CriarFormulario();

            // The form's delegates read these services only when called, so setting them after the
            // form is built still takes effect.
            var formulario = Formulario as UsuarioFormulario;
            if (HelperObject.IsNotNull(formulario))
            {
                formulario.SetarService(Service);
                formulario.SetarImpressaoDigitalService(_impressaoDigitalService);
            }
        }
    }
}
