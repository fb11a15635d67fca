/*
 * Creates the named actor system from ObterConfiguracao and runs a caller-supplied action once
 * that system terminates.
 */
using Akka.DI.SimpleInjector;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Actor;
using SimpleInjector;
using System;
using System.Threading.Tasks;

namespace ConsultaProdutoPbm
{
    public class ConsultaProdutoPbmClientActorSystem : DClientActorSystemBase<IServiceProvider, SimpleInjectorDependencyResolver>
    {
        /// <summary>
        /// Set through SetarAcaoTerminar; Program uses it to end the process.
        /// </summary>
        private Action _funcaoTerminar;

        public ConsultaProdutoPbmClientActorSystem(Container container)
            : base(container)
        {
        }

        public override IActorSystem Criar(string sistema)
        {
            System = Akka.Actor.ActorSystem.Create(sistema, ObterConfiguracao());

            System
                .WhenTerminated
                .ContinueWith(Terminou);

            return this;
        }

        /// <summary>
        /// Runs as a continuation of WhenTerminated. SetarAcaoTerminar must have been called before
        /// termination, because a null action throws here.
        /// </summary>
        private void Terminou(Task obj)
        {
            _funcaoTerminar();
        }

        public void SetarAcaoTerminar(Action action)
        {
            _funcaoTerminar = action;
        }
    }
}
