/*
 * Tests DClientActorSystemBase with a Unity container. After Criar starts the system, actors made
 * through IClientActorSystem.Criar<T> are named after their type and answer messages. The system
 * must be started before any actor is created. It is terminated in finally, so a failing assert
 * still shuts Akka down.
 */
using System;
using System.Threading.Tasks;
using Akka.Actor;
using Akka.DI.Unity;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Actor;
using Microsoft.Practices.Unity;
using Xunit;

namespace Suite.Tests.NetFramework
{
    public class ActorSystemTests
    {
        private class Eco : ReceiveActor
        {
            /// <summary>
            /// Replies to the sender with the text prefixed, which is the answer Ask awaits.
            /// </summary>
            public Eco() => Receive<string>(texto => Sender.Tell("eco: " + texto));
        }

        private class SistemaCliente : DClientActorSystemBase<IUnityContainer, UnityDependencyResolver>
        {
            public SistemaCliente(IUnityContainer container) : base(container)
            {
            }

            /// <summary>
            /// Exposes termination of the base class's actor system so the test can await shutdown.
            /// </summary>
            public Task Encerrar() => System.Terminate();
        }

        [Fact]
        public async Task A_client_actor_system_creates_actors_through_the_container_and_they_answer()
        {
            var sistema = new SistemaCliente(new UnityContainer());
            sistema.Criar("Teste", "127.0.0.1", 0);

            try
            {
                // Created through the interface, so the actor gets its path name, Eco, from the
                // type.
                var ator = ((IClientActorSystem)sistema).Criar<Eco>();

                Assert.Equal("Eco", ator.Path.Name);
                // Host differs from the address passed to Criar, so the system stores a value of
                // its own rather than the argument.
                Assert.NotEqual("127.0.0.1", sistema.Host);
                Assert.Equal("eco: oi", await ator.Ask<string>("oi", TimeSpan.FromSeconds(10)));
            }
            finally
            {
                await sistema.Encerrar();
            }
        }
    }
}
