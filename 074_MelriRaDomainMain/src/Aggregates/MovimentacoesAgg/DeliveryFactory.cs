/*
 * Collects the values of a delivery entry one at a time and then builds an EntregaDelivery from
 * them. Each Setar method stores its argument in a private field and returns the same factory, so
 * calls can be chained in any order. Criar then passes every field, plus the Versao and Id taken
 * from the FactoryEntityBase base, to the EntregaDelivery constructor. Fields that were never set
 * reach that constructor with their type's default value. The factory keeps its state after Criar,
 * so a second call builds another delivery from the same values.
 */
using Dfe.Utils;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Enderecos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.Model.Prioridades;
using MongoDB.Bson;
using System;
using System.Collections.Generic;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg
{
    /// <summary>
    /// Derives from FactoryEntityBase closed over its own type; the base supplies the Versao and Id
    /// that Criar passes along.
    /// </summary>
    public class DeliveryFactory : FactoryEntityBase<DeliveryFactory>
    {
        private DateTime DataHoraEmissao;
        private DateTime DataHoraEntrega;
        private DateTime DataHoraSaida;
        private Endereco Endereco;
        private Pessoa Entregador;
        private string EmpresaReferencia;
        /// <summary>
        /// The reference is kept exactly as passed, so later changes to the caller's collection are
        /// seen by the delivery built from it.
        /// </summary>
        private IEnumerable<ItemEntregaDelivery> ItensEntregaDelivery;
        private long MesaContaReferencia;
        private string Nome;
        private Int64 Numero;
        private String Observacao;
        private Prioridade Prioridade;
        private Int32 SituacaoEntrega;
        private string Telefone;
        private decimal Total;
        private decimal TotalDesconto;
        private decimal TotalOutrasDespesas;
        private decimal TotalFrete;
        private Pessoa Vendedor;
        private decimal ValorParaCalculoTroco;
        private String DescricaoTipoPagamentoDelivery;
        private decimal TotalAdicionais;
        /// <summary>
        /// Held as an ObjectId even though its setter takes a string; the conversion happens in
        /// SetarMovimentacaoReferencia.
        /// </summary>
        private ObjectId MovimentacaoReferencia;
        private DateTime DataHoraEntregaRetirada;

        /// <summary>
        /// Each Setar call overwrites its field, so the last value set before Criar wins, and
        /// returns this for chaining.
        /// </summary>
        public virtual DeliveryFactory SetarNumero(Int64 numero)
        {
            this.Numero = numero;
            return this;
        }

        public virtual DeliveryFactory SetarDataHoraEmissao(DateTime dataHoraEmissao)
        {
            this.DataHoraEmissao = dataHoraEmissao;
            return this;
        }

        public virtual DeliveryFactory SetarDataHoraEntrega(DateTime dataHoraEntrega)
        {
            this.DataHoraEntrega = dataHoraEntrega;
            return this;
        }

        public virtual DeliveryFactory SetarDataHoraSaida(DateTime dataHoraSaida)
        {
            this.DataHoraSaida = dataHoraSaida;
            return this;
        }

        public virtual DeliveryFactory SetarPrioridade(Prioridade prioridade)
        {
            this.Prioridade = prioridade;
            return this;
        }

        public virtual DeliveryFactory SetarSituacaoEntrega(Int32 situacao)
        {
            this.SituacaoEntrega = situacao;
            return this;
        }

        public virtual DeliveryFactory SetarObservacao(String observacao)
        {
            this.Observacao = observacao;
            return this;
        }

        public virtual DeliveryFactory SetarEntregador(Pessoa entregador)
        {
            this.Entregador = entregador;
            return this;
        }

        /// <summary>
        /// A null argument is stored as null, since the factory does no checks on any input.
        /// </summary>
        public virtual DeliveryFactory SetarItens(IEnumerable<ItemEntregaDelivery> itens)
        {
            this.ItensEntregaDelivery = itens;
            return this;
        }

        public virtual DeliveryFactory SetarEmpresaReferencia(string id)
        {
            this.EmpresaReferencia = id;
            return this;
        }

        /// <summary>
        /// The factory computes nothing from the monetary fields, so freight, totals, discounts and
        /// additions must be supplied already worked out.
        /// </summary>
        public virtual DeliveryFactory SetarTotalFrete(decimal totalFrete)
        {
            this.TotalFrete = totalFrete;
            return this;
        }

        public virtual DeliveryFactory SetarValorParaCalculoTroco(decimal valorParaCalculoTroco)
        {
            this.ValorParaCalculoTroco = valorParaCalculoTroco;
            return this;
        }

        public virtual DeliveryFactory SetarDescricaoTipoPagamentoDelivery(String descricaoTipoPagamentoDelivery)
        {
            this.DescricaoTipoPagamentoDelivery = descricaoTipoPagamentoDelivery;
            return this;
        }

        public virtual DeliveryFactory SetarTotal(decimal total)
        {
            this.Total = total;
            return this;
        }

        public virtual DeliveryFactory SetarTotalDesconto(decimal desconto)
        {
            this.TotalDesconto = desconto;
            return this;
        }

        public virtual DeliveryFactory SetarTotalOutrasDespesas(decimal outrasDespesas)
        {
            this.TotalOutrasDespesas = outrasDespesas;
            return this;
        }

        public virtual DeliveryFactory SetarTotalAdicionais(decimal totalAdicionais)
        {
            this.TotalAdicionais = totalAdicionais;
            return this;
        }

        public virtual DeliveryFactory SetarVendedor(Pessoa vendedor)
        {
            this.Vendedor = vendedor;
            return this;
        }

        public virtual DeliveryFactory SetarMesaContaReferencia(long mesaContaReferencia)
        {
            this.MesaContaReferencia = mesaContaReferencia;
            return this;
        }

        public virtual DeliveryFactory SetarNome(string nome)
        {
            this.Nome = nome;
            return this;
        }

        public virtual DeliveryFactory SetarEndereco(Endereco endereco)
        {
            this.Endereco = endereco;
            return this;
        }

        public virtual DeliveryFactory SetarTelefone(string telefone)
        {
            this.Telefone = telefone;
            return this;
        }

        /// <summary>
        /// Unlike the other setters, it does not store its argument as given but converts the
        /// string through HelperObjectId.TryParseReferencia.
        /// </summary>
        public virtual DeliveryFactory SetarMovimentacaoReferencia(string movimentacaoReferencia)
        {
            this.MovimentacaoReferencia = HelperObjectId.TryParseReferencia(movimentacaoReferencia);
            return this;
        }

        public virtual DeliveryFactory SetarDataHoraEntregaRetirada(DateTime dataHoraEntregaRetirada)
        {
            this.DataHoraEntregaRetirada = dataHoraEntregaRetirada;
            return this;
        }

        /// <summary>
        /// Argument order must match the EntregaDelivery constructor exactly, and neighbours share
        /// types (three DateTimes, several decimals, two Pessoa values), so a swap would still
        /// compile; note Total, TotalOutrasDespesas, TotalDesconto are passed in that order.
        /// Example: SetarNumero(10).SetarTotal(25.5m).Criar() yields Numero 10, Total 25.5 and
        /// every other value at its default.
        /// </summary>
        public virtual EntregaDelivery Criar()
        {
            return new EntregaDelivery(this.Numero, this.DataHoraEmissao, this.DataHoraEntrega, this.DataHoraSaida, this.Prioridade, this.SituacaoEntrega
                , this.Observacao, this.Nome, this.Endereco, this.Telefone, this.Entregador, this.ItensEntregaDelivery, this.EmpresaReferencia
                , this.TotalFrete, this.Total, this.TotalOutrasDespesas, this.TotalDesconto, this.TotalAdicionais, this.Vendedor
                , this.MesaContaReferencia, this.ValorParaCalculoTroco, this.DescricaoTipoPagamentoDelivery, this.MovimentacaoReferencia, this.DataHoraEntregaRetirada
                , base.Versao, base.Id);
        }
    }
}
