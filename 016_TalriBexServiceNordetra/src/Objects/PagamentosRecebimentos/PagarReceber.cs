/*
 * Holds one payable or receivable instalment in the output shape, built from either a
 * Tb_Conta_Pagar or a Tb_Conta_Receber row. The id comes from a counter owned by the caller. The
 * two Setar methods map the source fields, translating source person ids and settlement data
 * through lookups. Only receivables resolve a chart-of-accounts code; for payables it stays 0.
 */
using System;
using System.Linq;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceNordetra.Objects.Pessoas;
using TalriBex.ServiceNordetra.Types;

namespace TalriBex.ServiceNordetra.Objects.PagamentosRecebimentos
{
    public class PagarReceber
    {
        /// <summary>
        /// Increments the caller's counter and takes the new value, so instances sharing one
        /// counter get ids 1, 2, 3… in creation order.
        /// </summary>
        public PagarReceber(ref int id)
        {
            id++;
            Id = id;
        }

        /// <summary>
        /// Fills the entry as a receivable. Person and chart-of-accounts ids are resolved through
        /// lookups, and a missing key falls back to 0.
        /// </summary>
        public void SetarRecebimento(Tb_Conta_Receber receber, ILookup<int, Pessoa> pessoas, ILookup<int, PlanoConta> planosContas)
        {
            Numero = receber.Documento;
            Tipo = TipoPagarReceber.Receber;
            // A null Baixa makes the lifted comparison false, so the entry is Pago only when a
            // settlement exists with an amount above zero.
            Situacao = receber.Baixa?.Vlr_Receb > 0 ? SituacaoPagarReceber.Pago : SituacaoPagarReceber.AVencerOuVencido;
            Ordem = receber.Ordem;
            IdPessoa = pessoas[receber.Id_Cliente].FirstOrDefault()?.Id ?? 0;
            // When the history is empty, a generated description is built from the already
            // normalized document number.
            Descricao = receber.Historico.IsNotNullOrEmpty() ? receber.Historico : $"Parcela gerado pelo sistema N°-{Numero}";
            Emissao = receber.Dt_Emissao;
            Valor = receber.Vlr_CtaRec.ToDecimal();
            Vencimento = receber.Dt_Vencto;
            // Without a settlement, the payment date is DateTime.MinValue and the paid amount is
            // 0.
            PagamentoRecebimento = receber.Baixa?.Data_Hora_Baixa ?? DateTime.MinValue;
            ValorPagamentoRecebimento = receber.Baixa?.Vlr_Receb.ToDecimal() ?? 0;
            // A missing settlement uses key 0, which resolves to plan id 0 unless a plan was built
            // with IdOriginal 0, like the default plans PlanoContaLista adds.
            CodigoPlanoConta = planosContas[receber.Baixa?.Id_CtaPla ?? 0].FirstOrDefault()?.Id ?? 0;
        }

        public void SetarPagamento(Tb_Conta_Pagar pagar, ILookup<int, Pessoa> pessoas)
        {
            Numero = pagar.Documento;
            Tipo = TipoPagarReceber.Pagar;
            Situacao = pagar.Baixa?.Vlr_Pago > 0 ? SituacaoPagarReceber.Pago : SituacaoPagarReceber.AVencerOuVencido;
            Ordem = pagar.Ordem;
            IdPessoa = pessoas[pagar.Id_Fornec].FirstOrDefault()?.Id ?? 0;
            Descricao = pagar.Historico.IsNotNullOrEmpty() ? pagar.Historico : $"Parcela gerado pelo sistema N°-{Numero}";
            Emissao = pagar.Dt_Emissao;
            Valor = pagar.Vlr_CtaPag.ToDecimal();
            Vencimento = pagar.Dt_Vencto;
            PagamentoRecebimento = pagar.Baixa?.Data_Hora_Baixa ?? DateTime.MinValue;
            ValorPagamentoRecebimento = pagar.Baixa?.Vlr_Pago.ToDecimal() ?? 0;
        }

        public int Id { get; }
        public string Numero { get; private set; }
        public TipoPagarReceber Tipo { get; private set; }
        public SituacaoPagarReceber Situacao { get; set; }
        public int Ordem { get; private set; }
        public int IdPessoa { get; private set; }
        public string Descricao { get; private set; }
        public DateTime Emissao { get; private set; }
        public decimal Valor { get; private set; }
        public DateTime Vencimento { get; private set; }
        public DateTime PagamentoRecebimento { get; private set; }
        public decimal ValorPagamentoRecebimento { get; private set; }
        public int CodigoPlanoConta { get; private set; }
    }
}
