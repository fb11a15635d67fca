/*
 * Defines a server actor system based on a Unity container and Unity dependency resolver. The
 * container is handed to the base class, and PostoServerActor is the only actor type listed; the
 * list is rebuilt on each read.
 */
using Akka.Configuration;
using Akka.DI.Unity;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Actor;
using Microsoft.Practices.Unity;
using System;
using System.Collections.Generic;


namespace MelriRa.Other.PostoService.Main
{
    public class PostoServerActorSystem : DServerActorSystemBase<IUnityContainer, UnityDependencyResolver>
    {

        public PostoServerActorSystem(IUnityContainer container) : base(container) { }


        protected override IEnumerable<Type> ActorTypes
        {
            get
            {
                return new List<Type>
                {
                    typeof (PostoServerActor)
                };
            }
        }
    }
}
