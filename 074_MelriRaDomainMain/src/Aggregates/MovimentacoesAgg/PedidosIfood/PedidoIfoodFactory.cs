/*
 * Chained setters, each returning the same factory, collect the company ObjectId, the iFood Order
 * and the user name in any order. Criar then hands them, with the inherited Versao and Id, to a
 * new PedidoIfood. Any setter left uncalled reaches the constructor as its field default.
 */
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Orders;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PedidosIfood
{
    public class PedidoIfoodFactory : EntityVersaoFactory<PedidoIfoodFactory>
    {
        private ObjectId _empresaReferencia;
        private Order _order;
        private string _nomeUsuario;

        public virtual PedidoIfoodFactory SetarEmpresaReferencia(ObjectId empresaReferencia)
        {
            _empresaReferencia = empresaReferencia;
            return this;
        }

        public virtual PedidoIfoodFactory SetarIfoodOrder(Order order)
        {
            _order = order;
            return this;
        }

        public virtual PedidoIfoodFactory SetarNomeUsuario(string nomeUsuario)
        {
            _nomeUsuario = nomeUsuario;
            return this;
        }

        /// <summary>
        /// Each call builds a new PedidoIfood from the fields as they stand, so the factory can be
        /// reused after changing one setter.
        /// </summary>
        public virtual PedidoIfood Criar()
        {
            return new PedidoIfood(_nomeUsuario, _empresaReferencia, _order, Versao, Id);
        }
    }
}
