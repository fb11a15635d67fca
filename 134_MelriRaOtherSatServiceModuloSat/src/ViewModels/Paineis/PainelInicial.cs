/*
 * Start panel that runs the SAT server and client actor systems. The panel starts them on Load and
 * stops them on Unload, and it also has commands to start and stop them by hand. Status, warnings
 * and errors, including SatNaoConfigurado and SatErro events, go to ListaInformacoes. Each
 * point-of-sale connection event adds an entry to ListaDePdvs.
 */
using System;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Other.SatService.Infraestrutura.Events;
using MelriRa.Other.SatService.Main;
using MelriRa.Other.SatService.Modulo.Sat.Interfaces;

namespace MelriRa.Other.SatService.Modulo.Sat.ViewModels.Paineis
{

    public class PainelInicial : UpdateViewBindableBase, IPainelSat
    {
        private readonly IServerActorSystem _serverActorSystem;
        private readonly SatClientActorSystem _clientActorSystem;
        public Lista<string> ListaDePdvs { get; set; }= new Lista<string>();
       
        public PainelInicial(IServerActorSystem serverActorSystem, IClientActorSystem clientActorSystem, IEventPublisher eventPublisher)
        {
            _serverActorSystem = serverActorSystem;
            // The cast with as yields null for any other implementation. Iniciar and Desconectar
            // would then throw, and the catch blocks below would show that error.
            _clientActorSystem = clientActorSystem as SatClientActorSystem;
            ListaInformacoes = new InformacoesService();

            // The enabled state of both commands follows ServicoIniciado. Only one of the two is
            // usable at a time.
            PararServicoCommand = new DelegateCommand(PararServicos, () => _serverActorSystem.ServicoIniciado);
            IniciarServicoCommand = new DelegateCommand(IniciarServicos, () => !_serverActorSystem.ServicoIniciado);
            LimparListaCommand = new DelegateCommand(LimparLista); 

            eventPublisher.GetEvent<ConnectPontoDeVendaResponse>(x => ListaDePdvs.Adicionar(x.Informacao));
            eventPublisher.GetEvent<SatNaoConfigurado>(x => ListaInformacoes.MostrarAviso(x.Mensagem));
            eventPublisher.GetEvent<SatErro>(x => ListaInformacoes.MostrarErro(x.Mensagem));
        }

        private void LimparLista()
        {
            // Clears only the message list. ListaDePdvs keeps its entries.
            ListaInformacoes.Limpar();
        }

        public void IniciarServicos()
        {
            try
            {
                ListaInformacoes.MostrarInformacao("Iniciando...");
                // Server actors are created before the client starts. If CriarAtores throws, the
                // client is not started and the success message is skipped.
                _serverActorSystem.CriarAtores();
                _clientActorSystem.Iniciar();
                ListaInformacoes.MostrarAviso($"Serviço iniciado em: {_serverActorSystem.Host} porta: {_serverActorSystem.Porta}");
            }
            catch (Exception e)
            {
                // Failures are only reported in the list and are never rethrown, so Load still
                // continues to RecuperarFocoAsync.
                ListaInformacoes.MostrarAviso("Erro ao iniciar serviço:");
                ListaInformacoes.MostrarErro(e.Message);
            }
        }

        public void PararServicos()
        {
            try
            {
                // The server stops first. If Finalizar throws, Desconectar is skipped and the
                // client stays connected.
                _serverActorSystem.Finalizar();
                _clientActorSystem.Desconectar();
                ListaInformacoes.MostrarInformacao("Serviço parado");
            }
            catch (Exception e)
            {
                ListaInformacoes.MostrarAviso("Erro ao parar serviço:");
                ListaInformacoes.MostrarErro(e.Message);
            }
        }

        public ICommand PararServicoCommand { get; set; }

        public ICommand IniciarServicoCommand { get; set; }

        public ICommand LimparListaCommand { get; set; }

        public InformacoesService ListaInformacoes { get; set; }

        /// <summary>
        /// Switching to this panel through SeletorSat starts the services each time. Switching away
        /// stops them.
        /// </summary>
        public void Load()
        {
            IniciarServicos();
            RecuperarFocoAsync();
        }

        public void Unload()
        {
            PararServicos();
        }
    }

}
