/*
 * Searches e-commerce orders using a status filter derived from the option's Descricao, then ranks
 * them against the typed Informacao. An IApiEcommerce must be supplied through
 * SetarEcommerceService first; without one, the search returns an empty list. Results are stored
 * with SetarDados. The returned sequence is either the single best match or every order grouped by
 * match value.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Service.Ecommerce.Classes;
using MelriRa.Infrastructure.Crosscutting.Service.Ecommerce.Interfaces;
using Otus.Infraestrutura.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Otus.Infraestrutura.ViewModels.Options
{
    /// <summary>
    ///     Opção de pesquisas e seleções de pedidos E-commerce.
    /// </summary>
    public class OpcaoPedidoEcommerce : OpcaoDados<IEnumerable<PedidoEcommerce>>
    {
        #region Construtor
        /// <summary>
        /// Descricao is fixed here and later selects the status filter sent to the API.
        /// </summary>
        public OpcaoPedidoEcommerce(string descricao) : base()
        {
            Descricao = descricao;
        }
        #endregion

        #region Propriedades
        public override string Descricao { get; }
        public IApiEcommerce ApiEcommerce { get; protected set; } = null;

        #endregion

        #region Metodos
        /// <summary>
        /// Can be called again to swap the API used by later searches.
        /// </summary>
        public void SetarEcommerceService(IApiEcommerce apiEcommerce)
        {
            ApiEcommerce = apiEcommerce;
        }
        #endregion

        /// <summary>
        /// Método que executa a pesquisa de pedidos E-commerce.
        /// </summary>
        /// <returns>Retorna a lista de pedidos E-commerce.</returns>
        protected override async Task<object> ExecutarPesquisa()
        {
            if(ApiEcommerce.IsNull()) {
                return new List<object>();
            }
            // The loader is hidden inside the continuation, which runs whether the call succeeds
            // or faults.
            LoaderProcessoService.MostrarLoader("Processando...");
            return await ApiEcommerce.Get<PedidoEcommerce>(PedidoEcommerce.GetFilterStatus(Descricao))
                               .ContinueWith((task) =>
                               {
                                   LoaderProcessoService.EsconderLoader();
                                   // On failure the exception is shown and Dados is not replaced,
                                   // so the checks below use whatever Dados already held.
                                   if (task.IsFaulted)
                                   {
                                       HelperException.ShowLastException(task.Exception);
                                   }
                                   else
                                   {
                                       SetarDados(task.Result);
                                   }

                                   if (Dados.IsNull() || !Dados.Any())
                                   {
                                       return Enumerable.Empty<PedidoEcommerce>();
                                   }

                                   // Orders are grouped by the int that Pesquisar returns for
                                   // Informacao (empty text when null), highest key first.
                                   IEnumerable<IGrouping<int, PedidoEcommerce>> query =
                                       Dados.GroupBy(x => x.Pesquisar(Informacao.ToStringEmptyWhenNull())).OrderByDescending(x => x.Key);
                                   IGrouping<int, PedidoEcommerce> firstInformacoes = query.FirstOrDefault();
                                   // For example, keys 5, 2, 2 give a top group of one order,
                                   // which is returned alone. Keys 3, 3, 1 give a top group of
                                   // two, so every order is returned group by group, newest
                                   // atualizado_em first within each group.
                                   if(firstInformacoes.Count() != 1)
                                   {
                                        return query.SelectMany(x => x.OrderByDescending(i => i.atualizado_em).Select(i => i));    
                                   }
                                   return firstInformacoes.Select(x => x);                                   
                               });
        }

    }
}
