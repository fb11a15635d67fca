/*
 * Authenticates a loaded session against one of its company profiles. Assigning Sessao triggers
 * ProcessarEmitentes: with exactly one profile it authenticates at once, otherwise it shows the
 * view so the user can pick a profile and run AutenticarCommand. Before calling the session
 * service, authentication saves the chosen company's Id as the local company in the client
 * configuration.
 */
using System;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models.Sessoes;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.Models;

namespace Otus.Modulo.Autenticacoes.ViewModels
{
    public class AutenticacaoViewModel : AcessoViewModel
    {
        private readonly IAutenticacaoService _autenticacaoService;
        private readonly IConfiguracaoClientService _configuracaoClientService;

        public AutenticacaoViewModel(ISessao sessao, IAutenticacaoService autenticacaoService, IConfiguracaoClientService configuracaoClientService)
        {
            _autenticacaoService = autenticacaoService;
            _configuracaoClientService = configuracaoClientService;
            // The command always passes true, so a choice made from the list also publishes
            // TrocouEmpresaEvent. The automatic single-profile path passes false and publishes
            // nothing.
            AutenticarCommand = new DelegateCommand(() => Autenticar(true), PodeAutenticar, true);
            MostrarView = Visibility.Collapsed;
            // Sessao is assigned last because its setter may authenticate or show the view
            // immediately, and the command and MostrarView must already be set up by then.
            Sessao = sessao;
        }

        private void Autenticar(bool autenticacaoPelaListaDeEmpresas)
        {
            try
            {
                var configuracao = _configuracaoClientService.ObterConfiguracao();
                configuracao.SetarIdEmpresaLocal(Sessao.Perfis.ItemSelecionado.Empresa.Id);
                // The configuration is saved before the session service's Autenticar runs, so the
                // company is recorded even if that call then throws. Any exception is shown in a
                // dialog instead of propagating.
                _configuracaoClientService.Salvar(configuracao);

                _autenticacaoService.Instancia.Autenticar(Sessao.Perfis.ItemSelecionado.Empresa);
                if (autenticacaoPelaListaDeEmpresas)
                    DadosSistema.GetEventPublisher().Publish(new TrocouEmpresaEvent());
            }
            catch (Exception ex) { DialogoFactory.MostrarDialogoConfirma(ex.Message, false, HorizontalAlignment.Center); }
        }

        private bool PodeAutenticar()
        {
            return !HelperObject.IsNull(Sessao) &&
                   !HelperObject.IsNull(Sessao.Perfis) &&
                   Sessao.Perfis.Valido;
        }

        public ISessao Sessao
        {
            get { return GetProperty(() => Sessao); }
            // ProcessarEmitentes is the change callback, so it runs whenever a different session
            // is assigned.
            set { SetProperty(() => Sessao, value, ProcessarEmitentes); }
        }
        public ICommand AutenticarCommand { get; set; }
        public Visibility MostrarView
        {
            get { return GetProperty(() => MostrarView); }
            set { SetProperty(() => MostrarView, value); }
        }

        private void ProcessarEmitentes()
        {
            // A null session, a null profile list or invalid profiles leave the view hidden and do
            // nothing.
            if (!PodeAutenticar())
                return;

            if (Sessao.Perfis.Numero == 1)
                Autenticar(false);
            else
                MostrarView = Visibility.Visible;
        }
    }
}
