/*
 * Runs the add form for an account movement. It reads the view model, selected account and save
 * callback from the navigation parameters, then builds a MovimentoContaFormulario from them when
 * the form is created.
 */
using MelriRa.Application.Main.Dto.Financeiros.MovimentosConta;
using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Prism.Regions;
using System;

namespace Otus.Modulo.MovimentosConta.ViewModels
{
    public class MovimentoContaFichaAdicionarViewModel : FichaBaseAdicionar<MovimentoContaDto, MovimentoContaViewModel, IMovimentoContaModuleService>
    {
        private string _idContaSelecionada;
        private MovimentoContaViewModel _viewModel;
        private Action<bool> _onSalvar;

        public MovimentoContaFichaAdicionarViewModel(IWService service)
            : base(service)
        {
        }

        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            // The view model is taken from the parameter keyed by the MovimentoContaViewModel type
            // name. If the "PessoasModulo" value is present, a new view model built from that
            // value replaces it, and only in that case is the "OnSalvar" callback read.
            _viewModel = navigationParameters[typeof(MovimentoContaViewModel).Name] as MovimentoContaViewModel;
            if (navigationParameters["PessoasModulo"].IsNotNull())
            {
                _viewModel = Activator.CreateInstance(typeof(MovimentoContaViewModel), new object[1]
                {
                    navigationParameters["PessoasModulo"]
                }) as MovimentoContaViewModel;
                _onSalvar = navigationParameters["OnSalvar"] as Action<bool>;
            }
            _idContaSelecionada = navigationParameters["ContaSelecionada"].ToStringOrEmpty();
            // The fields are set before the base handler runs, so they are already in place for
            // the base class.
            base.OnParametroInformado(sender, navigationParameters);
        }

        protected override void CriarFormulario()
        {
            // Relies on _viewModel having been set during parameter handling, because its Dto
            // seeds the form.
            base.Formulario = new MovimentoContaFormulario(_viewModel.Dto, _idContaSelecionada, _onSalvar);
        }
    }
}
