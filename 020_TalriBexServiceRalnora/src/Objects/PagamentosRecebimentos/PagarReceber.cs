/*
 * Merges a receivable (Receber) or payable (Pagar) row into one record whose references are
 * resolved against previously built people, chart-of-accounts and cost-center lists. The
 * constructor takes its id from a shared counter. SetarRecebimento or SetarPagamento then fills in
 * the rest. Each reference that has no match in its lookup ends up as 0.
 */
using TalriBex.Framework.Helpers;
using System;
using System.Linq;

namespace TalriBex.ServiceRalnora.Objects.PagamentosRecebimentos
{
    public class PagarReceber
    {
        /// <summary>
        /// Increments the caller's counter and keeps the new value, so ids stay unique across one
        /// run.
        /// </summary>
        public PagarReceber(ref int id)
        {
            id++;
            Id = id;
        }

        /// <summary>
        /// Each lookup is keyed the way its target list stores it. People are keyed by integer
        /// client code, and plans and cost centers by their original unnormalized code.
        /// </summary>
        public void SetarRecebimento(Receber receber, ILookup<int, Pessoas.Pessoa> pessoas, ILookup<string, PlanoConta> planosContas, ILookup<string, CentroCusto> centrosCustos)
        {
            Numero = receber.Documento;
            Tipo = Types.TipoPagarReceber.Receber;
            // Any amount received above zero marks the record as paid. Otherwise the enum's
            // default value is used.
            Situacao = receber.Valor_Rec > 0 ? Types.SituacaoPagarReceber.Paga : default(Types.SituacaoPagarReceber);
            Ordem = receber.Num_Parcela;
            // An ILookup returns an empty sequence for a missing key, so an unknown client yields
            // IdPessoa 0 rather than an exception.
            IdPessoa = pessoas[receber.Cod_Cliente.ToInt()].FirstOrDefault()?.Id ?? 0;
            // An empty history is replaced by a generated text built from the document number, so
            // Numero must be set before this line.
            Descricao = receber.Historico.IsNotNullOrEmpty() ? receber.Historico : $"Parcela gerado pelo sistema N°-{Numero}";
            Emissao = receber.Emissao;
            Valor = receber.Valor_Dup.ToDecimal();
            Vencimento = receber.Vencimento;
            PagamentoRecebimento = receber.Recebimento;
            ValorPagamentoRecebimento = receber.Valor_Rec.ToDecimal();
            IdMovimentacao = receber.Vendas_Id;
            CodigoPlanoConta = planosContas[receber.Num_Conta].FirstOrDefault()?.Id ?? 0;
            CodigoCentroCusto = centrosCustos[receber.Cto_Custo].FirstOrDefault()?.Id ?? 0;
        }

        /// <summary>
        /// Mirrors SetarRecebimento. Here the person is resolved through the supplier code and the
        /// movement id comes from Pagar.IdMovimentacao.
        /// </summary>
        public void SetarPagamento(Pagar pagar, ILookup<int, Pessoas.Pessoa> pessoas, ILookup<string, PlanoConta> planosContas, ILookup<string, CentroCusto> centrosCustos)
        {
            Numero = pagar.Documento;
            Tipo = Types.TipoPagarReceber.Pagar;
            Situacao = pagar.Valor_Pag > 0 ? Types.SituacaoPagarReceber.Paga : default(Types.SituacaoPagarReceber);
            Ordem = pagar.Num_Parcela;
            IdPessoa = pessoas[pagar.Cod_Fornecedor.ToInt()].FirstOrDefault()?.Id ?? 0;
            Descricao = pagar.Historico.IsNotNullOrEmpty() ? pagar.Historico : $"Parcela gerado pelo sistema N°-{Numero}";
            Emissao = pagar.Emissao;
            Valor = pagar.Valor_Dup.ToDecimal();
            Vencimento = pagar.Vencimento;
            PagamentoRecebimento = pagar.Pagamento;
            ValorPagamentoRecebimento = pagar.Valor_Pag.ToDecimal();
            IdMovimentacao = pagar.IdMovimentacao;
            CodigoPlanoConta = planosContas[pagar.Num_Conta].FirstOrDefault()?.Id ?? 0;
            CodigoCentroCusto = centrosCustos[pagar.Cto_Custo].FirstOrDefault()?.Id ?? 0;
        }

        public int Id { get; }
        public string Numero { get; private set; }
        public Types.TipoPagarReceber Tipo { get; private set; }
        /// <summary>
        /// Unlike the other properties, this one can be changed after the Setar methods have run.
        /// </summary>
        public Types.SituacaoPagarReceber Situacao { get; set; }
        public int Ordem { get; private set; }
        public int IdPessoa { get; private set; }
        public string Descricao { get; private set; }
        public DateTime Emissao { get; private set; }
        public decimal Valor { get; private set; }
        public DateTime Vencimento { get; private set; }
        public DateTime PagamentoRecebimento { get; private set; }
        public decimal ValorPagamentoRecebimento { get; private set; }
        public int IdMovimentacao { get; private set; }
        public int CodigoPlanoConta { get; private set; }
        public int CodigoCentroCusto { get; private set; }
    }
}
