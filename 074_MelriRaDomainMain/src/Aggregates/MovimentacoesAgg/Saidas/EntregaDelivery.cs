/*
 * Models a delivery order stored in the EntregasDelivery collection. The constructor copies the
 * order's customer, address, items, totals and timestamps, turns the company id string into an
 * ObjectId, and then registers search terms through the base class. After that, status, courier
 * and the dispatch and delivery times change only through small setter methods. Cancelar records
 * the current time and the reason, and switches the status to the cancelled value. Search terms
 * come from customer name, phone and number, so AtualizarInformacaoPesquisa must be called after
 * any of those change for searches to match.
 */
using MelriRa.Infrastructure.Crosscutting;
using System;
using System.Collections.Generic;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Enderecos;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.Prioridades;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesEntrega;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas
{
    /// <summary>
    /// Every property is virtual with a protected setter, so outside code can change an order only
    /// through the Setar methods and Cancelar, while subclasses can override members.
    /// </summary>
    [CollectionName("EntregasDelivery")]
    public class EntregaDelivery : EntityVersao, IEntityEmpresa
    {
        /// <summary>
        /// The totals are stored as given and are not recomputed from itensDelivery, so Total,
        /// TotalDesconto, TotalFrete and the other amounts are only as consistent as the caller
        /// makes them.
        /// </summary>
        public EntregaDelivery(
            long numero,
            DateTime dataHoraEmissao,
            DateTime dataHoraEntrega,
            DateTime dataHoraSaida,
            Prioridade prioridade,
            int situacaoEntrega,
            string observacao,
            string nomeCliente,
            Endereco endereco,
            string telefone,
            Pessoa entregador,
            IEnumerable<ItemEntregaDelivery> itensDelivery,
            string idEmpresa,
            decimal totalFrete,
            decimal total,
            decimal totalOutrasDespesas,
            decimal desconto,
            decimal totalAdicionais,
            Pessoa vendedor,
            long mesaContaReferencia,
            decimal valorParaCalculoTroco,
            string descricaoTipoPagamentoDelivery,
            ObjectId movimentacaoReferencia,
            DateTime dataHoraEntregaRetirada,
            TimeSpan versao = new TimeSpan(),
            ObjectId id = new ObjectId()) : base(versao, id)
        {
            Numero = numero;
            DataHoraEmissao = dataHoraEmissao;
            DataHoraEntrega = dataHoraEntrega;
            DataHoraSaida = dataHoraSaida;
            Prioridade = prioridade;
            SituacaoEntrega = situacaoEntrega;
            Observacao = observacao;
            NomeCliente = nomeCliente;
            Endereco = endereco;
            Telefone = telefone;
            Entregador = entregador;
            ItensDelivery = itensDelivery;
            // ObjectId.Parse throws when idEmpresa is not a valid ObjectId string, so an order
            // cannot be built without a well-formed company id.
            EmpresaReferencia = ObjectId.Parse(idEmpresa);
            VendedorResponsavel = vendedor;
            TotalOutrasDespesas = totalOutrasDespesas;
            Total = total;
            TotalDesconto = desconto;
            TotalAdicionais = totalAdicionais;
            TotalFrete = totalFrete;
            MesaContaReferencia = mesaContaReferencia;
            ValorParaCalculoTroco = valorParaCalculoTroco;
            DescricaoTipoPagamentoDelivery = descricaoTipoPagamentoDelivery;
            MovimentacaoReferencia = movimentacaoReferencia;
            DataHoraEntregaRetirada = dataHoraEntregaRetirada;

            // This runs last because it reads NomeCliente, Telefone and Numero, which must already
            // be assigned; a null NomeCliente makes Split throw here.
            AdicionarInformacoesPesquisa();
        }

        private void AdicionarInformacoesPesquisa()
        {
            // Split with no arguments breaks on whitespace, so "Ana Maria Souza" adds three terms
            // and each part of the name is searchable alone; repeated spaces yield empty entries.
            this.AdicionarInformacaoPesquisa(NomeCliente.Split());
            this.AdicionarInformacaoPesquisa(Telefone);
            this.AdicionarInformacaoPesquisa(Numero.ToStringOrEmpty());
        }

        public virtual long Numero { get; protected set; }
        public virtual DateTime DataHoraEmissao { get; protected set; }
        public virtual DateTime DataHoraEntrega { get; protected set; }
        public virtual DateTime DataHoraSaida { get; protected set; }
        public virtual Prioridade Prioridade { get; protected set; }
        public virtual int SituacaoEntrega { get; protected set; }
        public virtual string Observacao { get; protected set; }
        public virtual string NomeCliente { get; protected set; }
        public virtual string Telefone { get; protected set; }
        public virtual Endereco Endereco { get; protected set; }
        public virtual Pessoa Entregador { get; protected set; }
        public virtual IEnumerable<ItemEntregaDelivery> ItensDelivery { get; protected set; }
        public virtual ObjectId EmpresaReferencia { get; protected set; }
        public virtual decimal TotalFrete { get; protected set; }
        public virtual Pessoa VendedorResponsavel { get; protected set; }
        public virtual long MesaContaReferencia { get; protected set; }
        public virtual decimal Total { get; protected set; }
        public virtual decimal TotalDesconto { get; protected set; }
        public virtual decimal TotalOutrasDespesas { get; protected set; }
        public virtual decimal TotalAdicionais { get; protected set; }
        public virtual decimal ValorParaCalculoTroco { get; protected set; }
        public virtual string DescricaoTipoPagamentoDelivery { get; protected set; }
        public virtual ObjectId MovimentacaoReferencia { get; protected set; }
        /// <summary>
        /// Neither cancellation field is a constructor parameter; both keep their default values
        /// until Cancelar sets them.
        /// </summary>
        public virtual DateTime DataHoraCancelamento { get; protected set; }
        public virtual string MotivoCancelamento { get; protected set; }
        public virtual DateTime DataHoraEntregaRetirada { get; protected set; }

        /// <summary>
        /// Stores any int as given, with no check against the current status.
        /// </summary>
        public virtual void SetarSituacaoEntrega(int situacao)
        {
            SituacaoEntrega = situacao;
        }

        public virtual void SetarEntregador(Pessoa entregador)
        {
            this.Entregador = entregador;
        }

        public virtual void SetarDataHoraEntrega(DateTime dataHoraEntrega)
        {
            this.DataHoraEntrega = dataHoraEntrega;
        }

        public virtual void SetarDataHoraSaida(DateTime dataHoraSaida)
        {
            this.DataHoraSaida = dataHoraSaida;
        }

        /// <summary>
        /// Clearing before re-adding drops terms from an old name or phone and keeps the current
        /// ones from being added twice.
        /// </summary>
        public virtual void AtualizarInformacaoPesquisa()
        {
            LimparInformacoesPesquisa();
            AdicionarInformacoesPesquisa();
        }

        public virtual void Cancelar(string motivo)
        {
            // DateTime.Now gives local time taken here, whereas every other timestamp on the order
            // is supplied by the caller.
            DataHoraCancelamento = DateTime.Now;
            MotivoCancelamento = motivo.IsEmptyUseNull();
            SituacaoEntrega = SituacoesEntrega.Cancelado;
        }

        /// <summary>
        /// Assigns nothing and builds no search terms, so an instance made this way holds default
        /// values until something else fills it.
        /// </summary>
        public EntregaDelivery()
        {
        }
    }
}
