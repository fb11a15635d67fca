/*
 * Models one restaurant order item that ties the shared order-item data handled by the base class
 * to a waiter, a table account item, a table number, a person's name, a number held in Senha and a
 * self-service title. The constructor forwards the shared fields to the base and then sets the
 * restaurant-specific ones. Afterwards, only SetarNumeroMesa can change a value from outside the
 * class hierarchy.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Restaurantes
{
    using Infrastructure.Crosscutting.Attribute;
    using MongoDB.Bson;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// The index names list the property names as strings, EmpresaReferencia from the base and
    /// ItemMesaContaReferencia from here, so renaming either property requires updating this
    /// attribute.
    /// </summary>
    [CompoundIndex("EmpresaReferencia_1_ItemMesaContaReferencia_1", 
        new[] { "EmpresaReferencia", "ItemMesaContaReferencia" })]
    [ObjectTypeName("ItemPedidoRestaurante")]
    public class ItemPedidoRestaurante : ItemPedidoRestauranteBase
    {
        // The id parameter is optional and falls back to default(ObjectId) when a caller omits it.
        public ItemPedidoRestaurante(
            ObjectId empresaReferencia,
            ObjectId impressoraReferencia,
            ObjectId impressoraProdutoReferencia,
            ObjectId garcomReferencia,
            ObjectId itemMesaContaReferencia,
            long numeroMesaConta,
            int numeroMesa,
            string pessoaNome,
            string descricao,
            string codigo,
            string unidade,
            decimal quantidade,
            decimal valorUnitario,
            IEnumerable<string> observacoes,
            string nomeUsuario,
            IEnumerable<string> adicionais,
            IEnumerable<string> componentesRemovidos,
            bool delivery,
            DateTime dataHoraEntregaRetirada,
            int senha,
            string tituloAutoAtendimento,
            ObjectId id = default(ObjectId))
            : base(empresaReferencia, impressoraReferencia, impressoraProdutoReferencia,
                  descricao, codigo, unidade, quantidade, valorUnitario, observacoes, nomeUsuario,
                  adicionais, componentesRemovidos, delivery, dataHoraEntregaRetirada, id)
        {
            // These assignments run after the base constructor has finished.
            GarcomReferencia = garcomReferencia;
            ItemMesaContaReferencia = itemMesaContaReferencia;
            NumeroMesaConta = numeroMesaConta;
            NumeroMesa = numeroMesa;
            PessoaNome = pessoaNome;
            Senha = senha;
            TituloAutoAtendimento = tituloAutoAtendimento;
        }

        // The protected setters keep these values fixed for outside code once the object is built.
        public virtual ObjectId GarcomReferencia { get; protected set; }

        public virtual ObjectId ItemMesaContaReferencia { get; protected set; }

        public virtual long NumeroMesaConta { get; protected set; }

        public virtual int NumeroMesa { get; protected set; }

        /// <summary>
        /// Utilizado para alterar número de mesa em funcionalidades especiais.
        /// </summary>
        public virtual void SetarNumeroMesa(int numeroMesa)
        {
            // The value is not checked, so zero or negative numbers are stored as given.
            NumeroMesa = numeroMesa;
        }

        public virtual string PessoaNome { get; protected set; }

        public virtual int Senha { get; protected set; }

        public virtual string TituloAutoAtendimento { get; protected set; }

        // Sets no property, so every value stays at its type default.
        public ItemPedidoRestaurante()
        {
        }
    }
}
