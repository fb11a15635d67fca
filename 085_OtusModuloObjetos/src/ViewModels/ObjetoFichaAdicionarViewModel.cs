/*
 * Add-form view model for objects that can be prefilled with the owning person.
 * OnParametroInformado keeps any PessoaDto passed on navigation and makes sure an ObjetoViewModel
 * parameter exists before the base runs. CriarFormulario then builds the form from that person or
 * falls back to the base form.
 */
using Otus.Infraestrutura.ViewModels;
using MelriRa.Application.Main.Dto.Cadastros.Objetos;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Prism.Regions;

namespace Otus.Modulo.Objetos.ViewModels
{
    public class ObjetoFichaAdicionarViewModel : FichaBaseAdicionar<ObjetoDto, ObjetoViewModel, IObjetoModuleService>
    {
        #region Local Variables

        private PessoaDto _pessoaDto;

        #endregion Local Variables

        public ObjetoFichaAdicionarViewModel(IWService service)
            : base(service)
        { }

        #region Commands Bind

        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            // The as cast yields null when no PessoaDto was passed, and that null sends
            // CriarFormulario to the base form.
            _pessoaDto = navigationParameters["PessoaDto"] as PessoaDto;

            // An empty ObjetoViewModel is added only when none was passed, so the base finds one
            // under that key.
            if (navigationParameters["ObjetoViewModel"] == null)
                navigationParameters.Add("ObjetoViewModel", new ObjetoViewModel());

            base.OnParametroInformado(sender, navigationParameters);
        }

        #endregion Commands Bind

        protected override void CriarFormulario()
        {
		    // With a person, the new DTO starts with PessoaNome and PessoaReferencia set from that
		    // person's Nome and Id.
		    if (HelperObject.IsNotNull(_pessoaDto))
	            Formulario = new ObjetoFormulario(new ObjetoDto { PessoaNome = _pessoaDto.Nome, PessoaReferencia = _pessoaDto.Id });
            else
                base.CriarFormulario();
        }
    }
}
