/*
 * View model for the pre-authentication screen, built on the shared authentication base class. It
 * adds a command that reopens the server configuration after a warning, and it sends fingerprint
 * authentication to the base Autenticar with "PrimeiroAcessoView".
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Microsoft.Practices.Unity;
using Otus.Infraestrutura.Interfaces;

namespace Otus.Modulo.Autenticacoes.ViewModels
{
    public class PreAutenticacaoViewModel : AutenticacaoBaseViewModel
    {
        private readonly IUnityContainer _container;
        public PreAutenticacaoViewModel(IUnityContainer container, IEventPublisher eventPublisher, IImpressaoDigitalService impressaoDigitalService) :
            base(eventPublisher, impressaoDigitalService)
        {
            _container = container;
            AlterarIpServidorCommand = new DelegateCommand<string>(AlterarIpServidor, PodeAlterarIpServidor);
        }

        private bool PodeAlterarIpServidor(string arg)
        {
            // The command is disabled when any command-line argument equals "guacamole" exactly;
            // this comparison is case-sensitive. Otherwise it is enabled, and its string argument
            // is never used.
            return !Environment.GetCommandLineArgs().Any(x => x.Equals("guacamole"));
        }

        private void AlterarIpServidor(string obj)
        {
            // Any answer other than Yes cancels. Only after confirmation is IAutenticacaoService
            // resolved from the container and its Configurar called.
            if (DialogoFactory.MostrarDialogoSimNao("Atenção! Essa alteração poderá acarretar no mau funcionamento do sistema caso o endereço informado seja incorreto.\nProsseguir com a alteração do endereço do servidor?") !=
                MessageBoxResult.Yes)
                return;

            _container.Resolve<IAutenticacaoService>().Configurar();
        }

        public ICommand AlterarIpServidorCommand { get; set; }

        public override void AutenticarImpressaoDigital()
        {
            Autenticar("PrimeiroAcessoView");
        }
    }
}
