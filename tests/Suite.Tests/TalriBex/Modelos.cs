/*
 * Plain classes for the tables that the TalriBex tests create. Pedido also carries the joined
 * Cliente and the ItemPedido list that a mapper fills in.
 */
using System.Collections.Generic;

namespace Suite.Tests.TalriBex
{
    // Tables of the source databases that the TalriBex tests make.
    public enum Situacao
    {
        /// <summary>
        /// These numbers are what the Situacao column stores, and SqlSelect sends the number in its
        /// place, for example Bloqueado as 2.
        /// </summary>
        Ativo = 1,
        Bloqueado = 2
    }

    public class Cliente
    {
        public int Id { get; set; }
        public string Nome { get; set; }
        public Situacao Situacao { get; set; }
    }

    public class Pedido
    {
        public int Id { get; set; }
        public int ClienteId { get; set; }
        public decimal Valor { get; set; }
        public Cliente Cliente { get; set; }
        public List<ItemPedido> Itens { get; set; }
    }

    public class ItemPedido
    {
        public int Id { get; set; }
        public int PedidoId { get; set; }
        public string Descricao { get; set; }
    }
}
