using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using MelriRa.Application.ServiceAgents.ServiceReferenceHabilitacao;
using Xunit;

namespace Suite.Tests.ServiceAgents
{
    /// <summary>
    /// The licence service is not part of the suite and is not rebuilt: asked on this machine, where
    /// no such service answers, the client gets no counter key.
    /// </summary>
    public class HabilitacaoClientTests
    {
        [Fact]
        public void Without_the_licence_service_no_counter_key_is_given()
        {
            var ouvinte = new TcpListener(IPAddress.Loopback, 0);
            ouvinte.Start();
            var porta = ((IPEndPoint)ouvinte.LocalEndpoint).Port;
            ouvinte.Stop();
            var cliente = new HabilitacaoServiceClient(new BasicHttpBinding(), new EndpointAddress("http://127.0.0.1:" + porta + "/HabilitacaoService.svc"));

            Assert.ThrowsAny<CommunicationException>(() => cliente.GerarContraChave("CHAVE", false));
        }
    }
}
