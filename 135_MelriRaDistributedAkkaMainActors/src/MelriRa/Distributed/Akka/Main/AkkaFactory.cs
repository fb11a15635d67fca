/*
 * Lists the server's actor types for the actor system base class and passes that base the
 * container from Bootstrapper, with a SimpleInjector dependency resolver.
 */
using System;
using System.Collections.Generic;
using Akka.DI.SimpleInjector;
using MelriRa.Distributed.Akka.Main.Actors;
using MelriRa.Distributed.Boot;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Actor;


namespace MelriRa.Distributed.Akka.Main
{
    public class AkkaFactory : DServerActorSystemBase<IServiceProvider,
       SimpleInjectorDependencyResolver>
    {
        public AkkaFactory()
            : base(Bootstrapper.Container)
        {
        }

        /// <summary>
        /// The getter builds a new list of twelve actor types on each access. An actor type that is
        /// left out of this list is not among the types the base class receives.
        /// </summary>
        protected override IEnumerable<Type> ActorTypes
        {
            get
            {
                return new List<Type>()
                {
                    typeof (WcfServerActor),
                    typeof (HabilitacaoServerActor),
                    typeof (SincronizacaoServerActor),
                    typeof (PostoServerActorTestConnection),
                    typeof (PostoServerActorWcf),
	                typeof (MicroTerminalServerActor),
                                    typeof (ConsultaPrecoServerActor),
                    typeof (ConsultaProdutoPbmServerActor),
                    typeof (SatServerActorWcf),
                    typeof(RestauranteServerActor),
                    typeof (MensagemServerActor),
                    typeof (PedidoIfoodServerActor)
                };
            }
        }

    }
}
