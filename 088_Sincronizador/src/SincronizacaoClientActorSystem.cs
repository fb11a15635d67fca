/*
 * Creates and owns the Akka actor system that hosts a single SincronizacaoClientActor, and
 * rebuilds that actor each time the system terminates. Criar builds the system and hooks its
 * termination to Reiniciar. Iniciar picks the actor name and sends the first connect request.
 * Reiniciar finalizes the old actor, calls Reload, and creates a new actor under the same name.
 */
using Akka.Actor;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Actor;
using System;
using System.Threading.Tasks;

namespace Sincronizador
{
    public class SincronizacaoClientActorSystem : DClientActorSystemBase<IServiceProvider, Akka.DI.SimpleInjector.SimpleInjectorDependencyResolver>
    {
        private IActorRef _actorRef;
        private string _nome;

        public SincronizacaoClientActorSystem(SimpleInjector.Container container) : base(container)
        {
        }

        public override IActorSystem Criar(string sistema)
        {
            System = ActorSystem.Create(sistema, ObterConfiguracao());
            // This continuation is attached once per created system, and the actor uses
            // termination as its way to request a restart.
            System.WhenTerminated.ContinueWith(Reiniciar);
            return this;
        }

        private void Reiniciar(Task task)
        {
            Finalizar();
            Reload();

            // A faulted termination starts again with a full connect, which asks the server for
            // data. A normal termination sends a reconnect, which does not.
            if (task.IsFaulted)
            {
                CriarAtor().Tell(new SincronizacaoConnectRequest());

                return;
            }

            CriarAtor().Tell(new SincronizacaoReConnectRequest());
        }

        public void Iniciar()
        {
            // The name is computed once here and reused by every later CriarAtor, so recreated
            // actors keep the same name.
            _nome = HelperString.RemoverPontoBarraHifen(Guid.NewGuid().ToString());

            CriarAtor().Tell(new SincronizacaoConnectRequest());
        }

        private IActorRef CriarAtor()
        {           
            _actorRef = Criar<SincronizacaoClientActor>(_nome);

            return _actorRef;
        }

        public void Finalizar()
        {
            // Finalizes the most recently created actor, and is also called from Reiniciar before
            // a replacement is made.
            Finalizar(_actorRef);
        }
    }
}
