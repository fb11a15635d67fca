/*
 * Search option that fetches marketplace orders for the current seller from a configured endpoint.
 * Callers must inject the API service with SetarMercadoLivreApiService before a search runs, and
 * may also give an action to run when the token is invalid. Each search sends the seller id, a
 * newest-first sort and the user's search text, then returns the result list.
 */
using MelriRa.Infrastructure.Crosscutting.Service.MercadoLivre.Classes.Pedidos;
using MelriRa.Infrastructure.Crosscutting.Service.MercadoLivre.Classes.Pedidos.Pesquisa;
using Otus.Infraestrutura.Interfaces;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Otus.Infraestrutura.ViewModels
{
    public class OpcaoPedidoMercadoLivre : Options.OpcaoDados<IEnumerable<Order>>
    {
        /// <summary>
        /// Null until SetarMercadoLivreApiService is called; ExecutarPesquisa dereferences it
        /// without a check.
        /// </summary>
        private IMercadoLivreApiService _mercadoLivreApiService;
        /// <summary>
        /// Handed to the API call as is and may be null if never set.
        /// </summary>
        private Action _tokenInvalidoAction;

        public OpcaoPedidoMercadoLivre(string endpoint, string descricao)
        {
            Endpoint = endpoint;
            Descricao = descricao;
        }

        public override string Descricao { get; }

        private string Endpoint { get; }

        public void SetarMercadoLivreApiService(IMercadoLivreApiService mercadoLivreApiService)
        {
            _mercadoLivreApiService = mercadoLivreApiService;
        }

        public void SetarTokenInvalidoAction(Action action)
        {
            _tokenInvalidoAction = action;
        }

        protected override async Task<object> ExecutarPesquisa()
        {
            string sellerId = _mercadoLivreApiService.GetSellerId();

            var queryValues = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("seller", sellerId),
                new KeyValuePair<string, string>("sort", "date_desc"),
                new KeyValuePair<string, string>("q", Informacao)
            };

            Search search = await _mercadoLivreApiService.GetProtectedAsync<Search>(Endpoint, queryValues, _tokenInvalidoAction);
            // Returns only the results list of the response, boxed as object as the base signature
            // requires.
            return search.results;
        }
    }
}
