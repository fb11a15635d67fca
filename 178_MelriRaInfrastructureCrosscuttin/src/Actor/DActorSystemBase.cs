/*
 * Holds the host and port shared by the actor-system builders and turns them into an Akka.NET
 * remoting configuration. A caller uses the three-argument Criar, which stores the port, resolves
 * the host and then hands off to the subclass's single-argument Criar. That override builds the
 * ActorSystem from ObterConfiguracao. ObterConfiguracao reads Porta and Host when it is called, so
 * both must be set before the configuration is built.
 */
using System.Runtime.CompilerServices;
using Akka.Actor;
using Akka.Configuration;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.NetFramework.Actor
{
    public abstract class DActorSystemBase<TContainer> : IActorSystem
    {
        private int _porta;
        /// <summary>
        /// This default stays in place only when the configuration is built without going through
        /// the three-argument Criar, because the setter is private.
        /// </summary>
        private string _host = "0.0.0.0";
        protected readonly TContainer Container;

        protected ActorSystem System;

        public abstract IActorSystem Criar(string sistema);

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected DActorSystemBase(TContainer container) => Container = container;

        public int Porta { [MethodImpl(MethodImplOptions.NoInlining)] get
        {
            return _porta;
        } [MethodImpl(MethodImplOptions.NoInlining)] private set
        {
            _porta = value;
        } }

        public string Host { [MethodImpl(MethodImplOptions.NoInlining)] get
        {
            return _host;
        } [MethodImpl(MethodImplOptions.NoInlining)] private set
        {
            _host = value;
        } }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IActorSystem Criar(string sistema, string host, int porta)
        {
            Porta = porta;

            if (string.IsNullOrWhiteSpace(host))
                host = HelperIp.GetLocalIpAddress();
            else if (host == "127.0.0.1")
                host = HelperIp.GetLocalIpAddress();

            Host = host;

            return Criar(sistema);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected Akka.Configuration.Config ObterConfiguracao() => ConfigurationFactory.ParseString($@"
   akka {{
       log-dead-letters-during-shutdown = off
       actor {{
           provider = ""Akka.Remote.RemoteActorRefProvider, Akka.Remote""
           serializers {{
               hyperion = ""Akka.Serialization.HyperionSerializer, Akka.Serialization.Hyperion""
           }}
           serialization-bindings {{
               ""System.Object"" = hyperion
           }}
       }}
       remote {{
           helios.tcp {{
               maximum-frame-size = 2000000000b
               port = {Porta}
               hostname = 0.0.0.0
               public-hostname = {Host}
           }}
       }}
   }}
   ");
    }
}
