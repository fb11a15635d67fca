/*
 * Fluent builder for delivery order items: each Setar or Com method stores one value in a private
 * field and returns the same factory, and Criar passes every field to the ItemEntregaDelivery
 * constructor. Nothing is validated or computed here, so fields never set reach the item as null,
 * zero or false, and Total is taken as given rather than derived from quantity and price. Field
 * values survive Criar, so reusing one factory carries earlier settings into the next item.
 */
using MelriRa.Application.Main.DTO.Movimentacoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Restaurantes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.Helpers;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using System.Collections.Generic;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg
{
    public class ItemEntregaDeliveryFactory : FactoryEntityBase<ItemEntregaDeliveryFactory>
    {
        private string _codigoInterno;
        private string _descricao;
        private decimal _quantidade;
        private string _observacao;
        private decimal _preco;
        private decimal _total;
        private decimal _totalOutrasDespesas;
        private decimal _totalDesconto;
        private bool _cancelado;
        /// <summary>
        /// Holds the caller's sequence reference itself; it is neither copied nor enumerated here.
        /// </summary>
        private IEnumerable<ItemMesaContaAdicional> _adicionais;
        private string _impressoraReferencia;

        public virtual ItemEntregaDeliveryFactory SetarCodigoInterno(string codigoInterno)
        {
            _codigoInterno = codigoInterno;
            return this;
        }

        public virtual ItemEntregaDeliveryFactory SetarDescricao(string descricao)
        {
            _descricao = descricao;
            return this;
        }

        public virtual ItemEntregaDeliveryFactory SetarQuantidade(decimal quantidade)
        {
            _quantidade = quantidade;
            return this;
        }

        public virtual ItemEntregaDeliveryFactory SetarPreco(decimal preco)
        {
            _preco = preco;
            return this;
        }

        public virtual ItemEntregaDeliveryFactory SetarTotal(decimal total)
        {
            _total = total;
            return this;
        }

        public virtual ItemEntregaDeliveryFactory SetarTotalDescontoItem(decimal desconto)
        {
            _totalDesconto = desconto;
            return this;
        }

        public virtual ItemEntregaDeliveryFactory SetarTotalOutrasDespesasItem(decimal outrasDespesas)
        {
            _totalOutrasDespesas = outrasDespesas;
            return this;
        }

        public virtual ItemEntregaDeliveryFactory SetarObservacao(string observacao)
        {
            _observacao = observacao;
            return this;
        }

        public virtual ItemEntregaDeliveryFactory SetarCancelado(bool cacelado)
        {
            _cancelado = cacelado;
            return this;
        }

        public virtual ItemEntregaDeliveryFactory ComAdicionais(IEnumerable<ItemMesaContaAdicional> adicionais)
        {
            _adicionais = adicionais;
            return this;
        }

        public virtual ItemEntregaDeliveryFactory ComImpressoraReferencia(string impressoraReferencia)
        {
            _impressoraReferencia = impressoraReferencia;
            return this;
        }

        /// <summary>
        /// Argument order must match the ItemEntregaDelivery constructor: observacao sits between
        /// quantity and price, and outras despesas precedes desconto, unlike the order of the
        /// setters, so swapping either pair of decimals would still compile but misassign amounts.
        /// </summary>
        public virtual ItemEntregaDelivery Criar()
        {
            return new ItemEntregaDelivery(_codigoInterno, _descricao, _quantidade, _observacao, _preco, _total, _totalOutrasDespesas, _totalDesconto, _cancelado, _adicionais, _impressoraReferencia);
        }
    }
}
