/*
 * Collects the data for one restaurant order item through chained setter calls and then builds the
 * item in Criar. Each Setar method stores its argument in a private field and returns the same
 * factory, so the setters can be called in any order, but all of them must come before Criar.
 * Criar picks the variant to build. A non-empty order number yields an
 * ItemPedidoRestaurantePedido; otherwise it builds an ItemPedidoRestaurante carrying the table,
 * waiter, delivery and self-service data. The fields stay set after Criar, so reusing one factory
 * carries earlier values into the next item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using MelriRa.Infrastructure.Crosscutting.Exception;
using MongoDB.Bson;
using MelriRa.Infrastructure.Crosscutting.Extension;
using System.Linq.Expressions;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Restaurantes
{
    /// <summary>
    /// No setter is required before Criar, so any field never set reaches the built item as its
    /// type's default value.
    /// </summary>
    public class ItemPedidoRestauranteFactory : FactoryEntityBase<ItemPedidoRestauranteFactory>
    {
        private string _codigo;
        private string _descricao;
        private ObjectId _empresaReferencia;
        private ObjectId _garcomReferencia;
        /// <summary>
        /// Both printer references are stored and passed to either variant; PorAmbienteProducao in
        /// the specifications matches an item by either of them.
        /// </summary>
        private ObjectId _impressoraProdutoReferencia;
        private ObjectId _impressoraReferencia;
        private ObjectId _itemMesaContaReferencia;
        private int _numeroMesa;
        private long _numeroMesaConta;
        /// <summary>
        /// Holds a deferred filter over the caller's sequence rather than a copy; see
        /// SetarObservacoes.
        /// </summary>
        private IEnumerable<String> _observacoes;
        private string _pessoaNome;
        private string _unidade;
        private decimal _quantidade;
        private decimal _valorUnitario;
        private string _nomeUsuario;
        /// <summary>
        /// Stored as given, unlike _observacoes, so null or empty entries reach the item unchanged;
        /// the same holds for _componentesRemovidos.
        /// </summary>
        private IEnumerable<String> _adicionais;
        /// <summary>
        /// Decides which type Criar builds: null or empty selects ItemPedidoRestaurante, any other
        /// value selects ItemPedidoRestaurantePedido.
        /// </summary>
        private string _numeroPedido;
        private bool _delivery;
        /// <summary>
        /// Stays DateTime.MinValue if never set; it is used only on the ItemPedidoRestaurante path,
        /// like _delivery, _senha and _tituloAutoAtendimento.
        /// </summary>
        private DateTime _dataHoraEntregaRetirada;
        private IEnumerable<String> _componentesRemovidos;
        private int _senha;
        private string _tituloAutoAtendimento;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ItemPedidoRestauranteFactory SetarEmpresaReferencia(ObjectId empresaReferencia)
        {
            _empresaReferencia = empresaReferencia;
			
            // Returning the same instance is what allows chaining, e.g.
            // factory.SetarCodigo(codigo).SetarQuantidade(2).Criar<ItemPedidoRestaurante>().
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ItemPedidoRestauranteFactory SetarImpressoraReferencia(ObjectId impressoraReferencia)
        {
            _impressoraReferencia = impressoraReferencia;
			
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ItemPedidoRestauranteFactory SetarImpressoraProdutoReferencia(ObjectId impressoraProdutoReferencia)
        {
            _impressoraProdutoReferencia = impressoraProdutoReferencia;
			
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ItemPedidoRestauranteFactory SetarGarcomReferencia(ObjectId garcomReferencia)
        {
            _garcomReferencia = garcomReferencia;
			
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ItemPedidoRestauranteFactory SetarItemMesaContaReferencia(ObjectId itemMesaContaReferencia)
        {
            _itemMesaContaReferencia = itemMesaContaReferencia;
			
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ItemPedidoRestauranteFactory SetarNumeroMesaConta(long numeroMesaConta)
        {
            _numeroMesaConta = numeroMesaConta;
			
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ItemPedidoRestauranteFactory SetarNumeroMesa(int numeroMesa)
        {
            _numeroMesa = numeroMesa;
			
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ItemPedidoRestauranteFactory SetarPessoaNome(string pessoaNome)
        {
            _pessoaNome = pessoaNome;
			
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ItemPedidoRestauranteFactory SetarDescricao(string descricao)
        {
            _descricao = descricao;
			
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ItemPedidoRestauranteFactory SetarCodigo(string codigo)
        {
            _codigo = codigo;
			
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ItemPedidoRestauranteFactory SetarUnidade(string unidade)
        {
            _unidade = unidade;
			
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ItemPedidoRestauranteFactory SetarQuantidade(decimal quantidade)
        {
            _quantidade = quantidade;
			
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ItemPedidoRestauranteFactory SetarValorUnitario(decimal valorUnitario)
        {
            _valorUnitario = valorUnitario;
			
            return this;
        }

        /// <summary>
        /// Lista de observações do item
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ItemPedidoRestauranteFactory SetarObservacoes(IEnumerable<String> observacoes)
        {
            // Where is lazy, so null or empty entries are dropped only when the item enumerates
            // the list, and later changes to the caller's collection show through. A null argument
            // throws ArgumentNullException at this call.
            _observacoes = observacoes.Where(observacao => !string.IsNullOrEmpty(observacao));
			
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ItemPedidoRestauranteFactory SetarNomeUsuario(string nomeUsuario)
        {
            _nomeUsuario = nomeUsuario;
			
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ItemPedidoRestauranteFactory SetarAdicionais(IEnumerable<string> adicionais)
        {
            _adicionais = adicionais;

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ItemPedidoRestauranteFactory SetarNumeroPedido(string numeroPedido)
        {
            _numeroPedido = numeroPedido;

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ItemPedidoRestauranteFactory SetarDelivery(bool delivery)
        {
            _delivery = delivery;

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ItemPedidoRestauranteFactory SetarDataHoraEntregaRetirada(DateTime dataHoraEntregaRetirada)
        {
            _dataHoraEntregaRetirada = dataHoraEntregaRetirada;

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ItemPedidoRestauranteFactory SetarComponentesRemovidos(IEnumerable<string> componentesRemovidos)
        {
            _componentesRemovidos = componentesRemovidos;

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ItemPedidoRestauranteFactory SetarSenha(int senha)
        {
            _senha = senha;

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ItemPedidoRestauranteFactory SetarTituloAutoAtendimento(string tituloAutoAtendimento)
        {
            _tituloAutoAtendimento = tituloAutoAtendimento;

            return this;
        }


        /// <summary>
        /// The as T cast yields null instead of throwing when the built object is not a T. For
        /// example, Criar&lt;ItemPedidoRestaurante&gt;() after SetarNumeroPedido("12") builds an
        /// ItemPedidoRestaurantePedido, and the call returns null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual T Criar<T>() where T : ItemPedidoRestauranteBase
        {
            // On the order-number path, the waiter, item-table-account, table-account number,
            // table number, person name, delivery, delivery date, _senha and
            // _tituloAutoAtendimento values are ignored even if they were set.
            if (!string.IsNullOrEmpty(_numeroPedido))
                return new ItemPedidoRestaurantePedido(_empresaReferencia,
                                                       _impressoraReferencia,
                                                       _impressoraProdutoReferencia,
                                                       _numeroPedido,
                                                       _descricao,
                                                       _codigo,
                                                       _unidade,
                                                       _quantidade,
                                                       _valorUnitario,
                                                       _observacoes,
                                                       _nomeUsuario,
                                                       _adicionais,
                                                       _componentesRemovidos,
                                                       Id) as T;


            // On the table path, the item receives every stored field except _numeroPedido, plus
            // the factory's Id, in the constructor's positional order.
            return new ItemPedidoRestaurante(_empresaReferencia,
                                             _impressoraReferencia,
                                             _impressoraProdutoReferencia,
                                             _garcomReferencia,
                                             _itemMesaContaReferencia,
                                             _numeroMesaConta,
                                             _numeroMesa,
                                             _pessoaNome,
                                             _descricao,
                                             _codigo,
                                             _unidade,
                                             _quantidade,
                                             _valorUnitario,
                                             _observacoes,
                                             _nomeUsuario,
                                             _adicionais,
                                             _componentesRemovidos,
                                             _delivery,
                                             _dataHoraEntregaRetirada,
                                             _senha, _tituloAutoAtendimento,
                                             Id) as T;
        }


    }
}
