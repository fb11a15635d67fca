/*
 * Models one restaurant order item stored in MongoDB: its company, printers, product data,
 * quantity, unit price, free-text lists and delivery or pickup time, plus a current status and a
 * history of status changes. The full constructor records an initial Recebido entry.
 * AlterarSituacao routes each requested status to a private step that appends a history entry and
 * usually updates Situacao. Cancellation only appends history, so Cancelado reads the history
 * instead of Situacao. ObterDataHoraRecebido also reads the history and falls back to the
 * inclusion date.
 */
#pragma warning disable 1591

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Restaurantes
{
    using MelriRa.Domain.Core;
    using MelriRa.Infrastructure.Crosscutting.Attribute;
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Validation;
    using MelriRa.Infrastructure.Data.Core.Interfaces;
    using MongoDB.Bson;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Non-unique compound index on company and status, since many items of one company share a
    /// status.
    /// </summary>
    [CompoundIndex("EmpresaReferencia_1_Situacao_1", new[] { "EmpresaReferencia", "Situacao" }, Unique = false)]
    [CollectionName("ItensPedidoRestaurante")]
    public class ItemPedidoRestauranteBase : EntityBase, IEntityEmpresa
    {
        #region Construtor

        public ItemPedidoRestauranteBase(
            ObjectId empresaReferencia,
            ObjectId impressoraReferencia,
            ObjectId impressoraProdutoReferencia,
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
            ObjectId id = default(ObjectId)) : base(id)
        {
            EmpresaReferencia = empresaReferencia;
            ImpressoraReferencia = impressoraReferencia;
            ImpressoraProdutoReferencia = impressoraProdutoReferencia;
            Descricao = descricao;
            Codigo = codigo;
            Unidade = unidade;
            Quantidade = quantidade;
            ValorUnitario = valorUnitario;
            Observacoes = observacoes;
            Adicionais = adicionais;
            ComponentesRemovidos = componentesRemovidos;
            Delivery = delivery;
            DataHoraEntregaRetirada = dataHoraEntregaRetirada;
            // The list must exist before ReceberItem on the next line adds to it.
            Historicos = new List<HistoricoItemPedidoRestaurante>();
            // Every item built through this constructor starts as Recebido, with one history entry
            // carrying nomeUsuario.
            ReceberItem(nomeUsuario);
        }

        // Assigns no property, so Historicos stays null unless something else sets it; Cancelado,
        // AlterarSituacao and ObterDataHoraRecebido all read it.
        public ItemPedidoRestauranteBase()
        {
        }

        #endregion

        #region Propriedades
        
        [MelriRa.Infrastructure.Crosscutting.Attribute.Index("EmpresaReferencia")]
        public virtual ObjectId EmpresaReferencia { get; protected set; }

        public virtual ObjectId ImpressoraReferencia { get; protected set; }

        public virtual ObjectId ImpressoraProdutoReferencia { get; protected set; }

        public virtual string Descricao { get; protected set; }

        public virtual string Codigo { get; protected set; }

        public virtual string Unidade { get; protected set; }

        public virtual decimal Quantidade { get; protected set; }

        public virtual decimal ValorUnitario { get; protected set; }

        public virtual IEnumerable<string> Observacoes { get; protected set; }

        public virtual IEnumerable<string> Adicionais { get; protected set; }

        public virtual IEnumerable<string> ComponentesRemovidos { get; protected set; }

        public virtual IList<HistoricoItemPedidoRestaurante> Historicos { get; protected set; }

        public virtual bool Delivery { get; protected set; }

        public virtual DateTime DataHoraEntregaRetirada { get; protected set; }

        public virtual SituacaoItemPedidoRestaurante Situacao { get; protected set; }

        public virtual bool Cancelado
        {
            // True once any Cancelado entry exists, whatever Situacao says. For example, Recebido,
            // then Cancelado, then EmPreparo leaves Situacao as EmPreparo while Cancelado stays
            // true.
            get { return Historicos.Any(x => x.Situacao == SituacaoItemPedidoRestaurante.Cancelado); }
        }
        #endregion

        #region Metodos

        // Each test compares against a different value, so at most one step runs, and a value
        // matching none of the six changes nothing. Only EmPreparo checks the current status;
        // requesting Recebido again appends a second Recebido entry.
        public virtual void AlterarSituacao(string nomeUsuario, SituacaoItemPedidoRestaurante situacao)
        {
            if (situacao == SituacaoItemPedidoRestaurante.Recebido)
                ReceberItem(nomeUsuario);
            if (situacao == SituacaoItemPedidoRestaurante.EmPreparo)
                IniciarPreparacao(nomeUsuario);
            if (situacao == SituacaoItemPedidoRestaurante.Preparado)
                SinalizarPreparado(nomeUsuario);
            if (situacao == SituacaoItemPedidoRestaurante.Entregue)
                SinalizarEntregue(nomeUsuario);
            if (situacao == SituacaoItemPedidoRestaurante.Impresso)
                RegistrarImpressao(nomeUsuario);
            if (situacao == SituacaoItemPedidoRestaurante.Cancelado)
                CancelarItem(nomeUsuario);
        }

        private void ReceberItem(string nomeUsuario)
        {
            Historicos.Add(HistoricoItemPedidoRestaurante.Criar().ComNomeUsuario(nomeUsuario).ComSituacao(SituacaoItemPedidoRestaurante.Recebido));
            Situacao = SituacaoItemPedidoRestaurante.Recebido;
        }

        private void IniciarPreparacao(string nomeUsuario)
        {
            // Only Recebido or Impresso may move to EmPreparo. Otherwise the assertion fails with
            // the item description and current status text, before Situacao or Historicos change.
            AssertionConcern.AssertArgumentTrue(Situacao == SituacaoItemPedidoRestaurante.Recebido || Situacao == SituacaoItemPedidoRestaurante.Impresso, $"{Descricao} com status {Situacao.RetornarDescricao()} não pode ser iniciado.");

            Situacao = SituacaoItemPedidoRestaurante.EmPreparo;
            Historicos.Add(HistoricoItemPedidoRestaurante.Criar().ComNomeUsuario(nomeUsuario).ComSituacao(SituacaoItemPedidoRestaurante.EmPreparo));
        }

        private void CancelarItem(string nomeUsuario)
        {
            // Situacao is left as it was, so the item keeps its last status while Cancelado
            // becomes true.
            Historicos.Add(HistoricoItemPedidoRestaurante.Criar().ComNomeUsuario(nomeUsuario).ComSituacao(SituacaoItemPedidoRestaurante.Cancelado));
        }

        private void SinalizarPreparado(string nomeUsuario)
        {
            // No check on the current status, so any status, including Entregue or a cancelled
            // item, can be marked Preparado.
            Historicos.Add(HistoricoItemPedidoRestaurante.Criar().ComNomeUsuario(nomeUsuario).ComSituacao(SituacaoItemPedidoRestaurante.Preparado));
            Situacao = SituacaoItemPedidoRestaurante.Preparado;
        }

        private void SinalizarEntregue(string nomeUsuario)
        {
            // No check on the current status either, so an item can be marked Entregue without
            // having been Preparado.
            Historicos.Add(HistoricoItemPedidoRestaurante.Criar().ComNomeUsuario(nomeUsuario).ComSituacao(SituacaoItemPedidoRestaurante.Entregue));
            Situacao = SituacaoItemPedidoRestaurante.Entregue;
        }

        private void RegistrarImpressao(string nomeUsuario)
        {
            // Impresso also has no precondition, and it is one of the two statuses from which
            // IniciarPreparacao accepts a start.
            Historicos.Add(HistoricoItemPedidoRestaurante.Criar().ComNomeUsuario(nomeUsuario).ComSituacao(SituacaoItemPedidoRestaurante.Impresso));
            Situacao = SituacaoItemPedidoRestaurante.Impresso;
        }

        public virtual DateTime ObterDataHoraRecebido()
        {
            // FirstOrDefault returns the earliest Recebido entry added, normally the
            // constructor's, even if the item was received again later.
            var item = Historicos.FirstOrDefault(x => x.Situacao == SituacaoItemPedidoRestaurante.Recebido);

            if (item == null)
            {
                // No Recebido entry is found when history was loaded without one, so the entity's
                // inclusion date from the base class stands in.
                return DataInclusao;
            }
            else
            {
                return item.DataHora;
            }
        }
        #endregion
    }

}

#pragma warning restore 1591
