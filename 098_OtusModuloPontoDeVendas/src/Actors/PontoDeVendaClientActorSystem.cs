/*
 * Builds the point-of-sale client actor system and starts it again after it terminates. Iniciar
 * creates the Posto client actor, sends it a connect request, then creates the Conexao client
 * actor. Reiniciar, hooked to system termination, finalizes both actors, reloads, and calls
 * Iniciar again.
 */
using System;
using Akka.Actor;
using Akka.DI.Unity;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Akka;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Actor;
using Microsoft.Practices.Unity;

namespace Otus.Modulo.PontoDeVendas.Actors
{
    public class PontoDeVendaClientActorSystem : DClientActorSystemBase<IUnityContainer, UnityDependencyResolver>
    {
        private readonly string _guid;
        private readonly string _ipPontoDeVenda;

        public PontoDeVendaClientActorSystem(IUnityContainer container) : base(container)
        {
            // A new id is made for each instance and sent together with the local IP in both the
            // connect and disconnect requests, so both requests carry the same pair.
            _guid = Guid.NewGuid().ToString();
            _ipPontoDeVenda = HelperIp.GetLocalIpAddress();
        }

        public IActorRef PostoClientActor { get; private set; }
        public IActorRef ConexaoClientActor { get; private set; }

        public override IActorSystem Criar(String sistema)
        {
            System = ActorSystem.Create(sistema, base.ObterConfiguracao());
            System.WhenTerminated.ContinueWith(Reiniciar);

            // Returning this lets the caller chain Iniciar onto the created system.
            return this;
        }

        private void Reiniciar(System.Threading.Tasks.Task task)
        {
            Finalizar(PostoClientActor);
            Finalizar(ConexaoClientActor);
            Reload();
            Iniciar();
        }

        public void Iniciar()
        {
            PostoClientActor = Criar<PostoClientActor>();

            // The connect request is sent right after PostoClientActor exists and before
            // ConexaoClientActor is created.
            Conectar();

            ConexaoClientActor = Criar<ConexaoClientActor>();
        }

        public void Desconectar()
        {
            // Both Conectar and Desconectar do nothing until Iniciar has assigned
            // PostoClientActor.
            if (PostoClientActor == null)
                return;

            PostoClientActor.Tell(new DisconnectPontoDeVendaPostoServiceRequest(_ipPontoDeVenda, _guid));
        }

        public void Conectar()
        {
            if (PostoClientActor == null)
                return;

            PostoClientActor.Tell(new ConnectPontoDeVendaPostoServiceRequest(_ipPontoDeVenda, _guid));
        }
    }
}
