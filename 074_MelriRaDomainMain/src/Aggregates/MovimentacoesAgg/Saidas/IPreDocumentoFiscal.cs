/*
 * Data that a pre fiscal document carries: the Pessoa and Empresa, the user name, the PlanoConta,
 * CentroCusto and Conta, interest and fine rules, its document number and emission start date, and
 * a lookup of the species-to-account relation.
 */
using System;
using MongoDB.Bson;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Juros;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Multas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.RelacoesEspecieConta;


namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas
{
    public interface IPreDocumentoFiscal
    {
        Pessoa Pessoa { get; }
        String NomeUsuario { get; }
        Pessoa Empresa { get; }
        PlanoConta PlanoConta { get; }
        CentroCusto CentroCusto { get; }
        Conta Conta { get; }
        IJuro Juro { get; }
        Multa Multa { get; }

        Int64 RetornarNumeroDocumento();
        DateTime RetornarDataInicioEmissao();
        /// <summary>
        /// The relation is found by a numeric payment-species code together with a card
        /// administrator string.
        /// </summary>
        RelacaoEspecieConta ObterRelacaoEspecieConta(Int32 codigoEspeciePagamento, String administradoraCartao);
    }
}
