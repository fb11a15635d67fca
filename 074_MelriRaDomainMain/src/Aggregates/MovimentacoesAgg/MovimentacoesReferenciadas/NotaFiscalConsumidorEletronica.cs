/*
 * A MovimentacaoReferenciada subtype typed as IMovimentacaoSaidaReferenciada whose value
 * constructor relays all eight arguments to the base unchanged. PodeGerarDfr is fixed at true,
 * which matches only CupomFiscalEletronicoReferenciado among the shown types.
 */
using System;
using System.Runtime.CompilerServices;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.MovimentacoesReferenciadas
{
    public class NotaFiscalConsumidorEletronica : MovimentacaoReferenciada, IMovimentacaoSaidaReferenciada
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public NotaFiscalConsumidorEletronica(long numero, DateTime dataHoraEmissao, string nomePessoa, string municipioPessoa, string bairroPessoa, ObjectId movimentacaoReferencia, decimal total, string tipoMovimentacao) 
            : base(numero, dataHoraEmissao, nomePessoa, municipioPessoa, bairroPessoa, movimentacaoReferencia, total, tipoMovimentacao)
        {
        }
        
        public override bool PodeGerarDfr
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return true; }
        }

        /// <summary>
        /// Performs no setup beyond the base parameterless constructor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public NotaFiscalConsumidorEletronica()
        {
            
        }
    }
}
