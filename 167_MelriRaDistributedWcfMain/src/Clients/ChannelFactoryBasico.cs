using System;
using System.ServiceModel;
using MelriRa.Infrastructure.Crosscutting.Function;
using MelriRa.Infrastructure.Crosscutting.Model;

namespace MelriRa.Distributed.Wcf.Main.Clients
{
    public class ChannelFactoryBasico
    {
        private readonly EndPointWcf _endPoint;

        private readonly object _sync = new object();


        public ChannelFactoryBasico(EndPointWcf endPoint)
        {
            _endPoint = endPoint;
        }

        public TContract CriarCanal<TContract>()
        {
            // Channel creation is serialized per instance, but each call still builds its own
            // binding and ChannelFactory, so nothing is reused between calls.
            lock (_sync)
            {

                GerarLog log = new GerarLog();

                string nomeContrato = typeof(TContract).Name;

                BasicHttpBinding binding;

                // The match runs on the lowercased type name, so letter case in the contract name
                // does not matter; an interface named IPdvOfflineServico matches through
                // "ipdvofflineservico".
                if(!nomeContrato.ToLower().Contains("informacao") && !nomeContrato.ToLower().Contains("pdvoffline"))
                {
                    binding = new BasicHttpBinding()
                    {
                        UseDefaultWebProxy = false,
                        MaxReceivedMessageSize = int.MaxValue
                    };
                }
                else
                {
                    binding = new BasicHttpBinding()
                    {
                        UseDefaultWebProxy = false,
                        MaxReceivedMessageSize = int.MaxValue,
                        OpenTimeout = TimeSpan.FromSeconds(5),
                        ReceiveTimeout = TimeSpan.FromSeconds(5),
                        CloseTimeout = TimeSpan.FromSeconds(5),
                        SendTimeout = TimeSpan.FromSeconds(5),
                    };
                }

                log.GravarLog($"Contract: {nomeContrato} CloseTimeout: {binding.CloseTimeout} OpenTimeout: {binding.OpenTimeout} SendTimeout: {binding.SendTimeout} ReceiveTimeout: {binding.ReceiveTimeout}");

                var channelFactory = new ChannelFactory<TContract>(binding);
                return channelFactory.CreateChannel(new EndpointAddress(new Uri(String.Format("http://{0}/{1}", (object)_endPoint, (object)typeof(TContract).Name))));
            }
        }
    }
}
