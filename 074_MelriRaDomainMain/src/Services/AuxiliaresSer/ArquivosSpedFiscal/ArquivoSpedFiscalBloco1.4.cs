/*
 * Supplies the hash half of an equality comparer for LacreBomba values. Any hash-based collection
 * or set operation given this comparer buckets lacres by their Numero alone.
 */
using System.Collections.Generic;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.LivrosMovimentacaoCombustivel;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.PostosCombustiveis;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Transacoes;
using MelriRa.Domain.Main.Services.CadastrosSer;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Functions;
using MelriRa.Infrastructure.Crosscutting.Functions.RegistroSistemaHelpers;
using MelriRa.Infrastructure.Crosscutting.Functions.RegistroSistemaHelpers.CarregarAgg;
using MelriRa.Infrastructure.Crosscutting.LinqPad;
using MelriRa.Infrastructure.Crosscutting.RegistroSistema.Configurations.ProducaoHelpers;
using MelriRa.Infrastructure.Crosscutting.Report;
using MelriRa.Infrastructure.Crosscutting.Report.SpedFiscal.Modelo;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco1;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Models.Bloco1;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Registros.Bloco0;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Registros.Bloco1;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.TabelaIndice.Bloco0;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.TabelaIndice.Bloco1;
using MelriRa.Infrastructure.Crosscutting.Tributacao.EFDContribuicao.Helpers;
using MelriRa.Application.Main.Contracts;
using MongoDB.Bson;
using MoreLinq;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Helpers;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosSpedFiscal
{
    public partial class ArquivoSpedFiscalBloco1
    {
        public partial class LacreComparer : IEqualityComparer<LacreBomba>
        {
            /// <summary>
            /// Builds the hash from Numero only, so two LacreBomba instances that share a Numero
            /// always land in the same bucket, however much their other properties differ. The
            /// comparer's equality test then decides whether they count as duplicates. obj must not
            /// be null, because its Numero is read directly.
            /// </summary>
            public int GetHashCode(LacreBomba obj)
            {
                // Uses the Numero value's own GetHashCode. The result stays stable only while
                // Numero is not changed during the time the object is held in a hash set or used
                // as a dictionary key.
                return (obj.Numero).GetHashCode();
            }
        }
    }
}
