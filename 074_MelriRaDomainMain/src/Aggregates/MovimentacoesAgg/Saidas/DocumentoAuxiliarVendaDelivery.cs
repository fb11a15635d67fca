/*
 * Models a delivery sale document by extending DocumentoAuxiliarVendaBase with delivery-specific
 * data: a delivery status code, the person delivering, delivery and departure times, an amount for
 * working out change, and a payment type description. The full constructor hands every shared
 * value to the base constructor and then stores the six delivery values itself. The parameterless
 * constructor only calls Init. All six delivery properties are virtual with protected setters, so
 * outside code reads them but only this class or a subclass can assign them. The Tipo override
 * marks every instance as a delivery movement.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using MelriRa.Domain.Core;
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;
using MelriRa.Infrastructure.Crosscutting.Model.Prioridades;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Model.ModalidadesFrete;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.DFe.Comum.DocumentoAuxiliar.Venda;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Autorizacoes;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresOperacaoConsumidorFinal;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.IndicadoresPresencaConsumidor;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas
{
    public class DocumentoAuxiliarVendaDelivery : DocumentoAuxiliarVendaBase
    {
        /// <summary>
        /// Calls Init and assigns none of the six delivery properties itself.
        /// </summary>
        public DocumentoAuxiliarVendaDelivery()
        {
            Init();
        }
        /// <summary>
        /// In this signature the six delivery parameters sit between prioridade and origemMobile,
        /// but the base call skips them and passes the remaining arguments in their original order.
        /// When id is omitted it defaults to default(ObjectId).
        /// </summary>
        public DocumentoAuxiliarVendaDelivery(
            long numero,
            DateTime dataHoraEmissao,
            PessoaHistorico pessoa,
            PessoaHistorico empresa,
            IEnumerable<IItemDocumentoAuxiliar> itens,
            decimal totalDescontoAplicado,
            decimal totalOutrasDespesas,
            string nomeUsuario,
            ModalidadeFrete modalidadeFrete,
            decimal totalSeguro,
            string observacao,
            DateTime dataHoraPrevisao,
            PessoaHistorico transportadora,
            Recebimento recebimento,
            PessoaHistorico vendedor,
            TabelaPreco tabelaPreco,
            Prioridade prioridade,
            int situacaoEntrega,
            PessoaHistorico entregador,
            DateTime dataHoraEntrega,
            DateTime dataHoraSaida,
            decimal valorParaCalculoTroco,
            string descricaoTipoPagamentoDelivery,
            bool origemMobile,
            bool origemPedirMenu,
            IEnumerable<Autorizacao> autorizacoes,
            string observacaoDocumentoImportado,
            IndicadorOperacaoConsumidorFinal indicadorOperacaoConsumidorFinal,
            IndicadorPresencaComprador indicadorPresencaComprador,
            bool ativo,
            TimeSpan versao,
            ObjectId id = default(ObjectId))
            : base(numero,
            dataHoraEmissao,
            pessoa,
            empresa,
            itens,
            totalDescontoAplicado,
            totalOutrasDespesas,
            nomeUsuario,
            modalidadeFrete,
            totalSeguro,
            observacao,
            dataHoraPrevisao,
            transportadora,
            recebimento,
            vendedor,
            tabelaPreco,
            prioridade,
            origemMobile,
            origemPedirMenu,
            autorizacoes,
            observacaoDocumentoImportado,
            indicadorOperacaoConsumidorFinal,
            indicadorPresencaComprador,
            ativo,
            versao,
            id)
        {
            // These assignments run after the base constructor finishes, and the values are stored
            // exactly as given, with no checks.
            SituacaoEntrega = situacaoEntrega;
            Entregador = entregador;
            DataHoraEntrega = dataHoraEntrega;
            DataHoraSaida = dataHoraSaida;
            ValorParaCalculoTroco = valorParaCalculoTroco;
            DescricaoTipoPagamentoDelivery = descricaoTipoPagamentoDelivery;
        }

        /// <summary>
        /// SituacaoEntrega is a plain integer, and nothing in this class limits which values it may
        /// hold.
        /// </summary>
        public virtual Int32 SituacaoEntrega { get; protected set; }        
        public virtual PessoaHistorico Entregador { get; protected set; }        
        public virtual DateTime DataHoraEntrega { get; protected set; }        
        public virtual DateTime DataHoraSaida { get; protected set; }        
        /// <summary>
        /// ValorParaCalculoTroco is kept as passed in, and this class never uses it to compute
        /// change.
        /// </summary>
        public virtual Decimal ValorParaCalculoTroco { get; protected set; }        
        public virtual String DescricaoTipoPagamentoDelivery { get; protected set; }

        /// <summary>
        /// Always returns TipoMovimentacao.MovimentacaoDelivery, whatever the object's state.
        /// </summary>
        public override TipoMovimentacao Tipo
        {
            get { return TipoMovimentacao.MovimentacaoDelivery; }
        }
    }
}
