/*
 * A MovimentacaoReferenciada subtype also typed as IMovimentacaoSaidaReferenciada. Its value
 * constructor hands all eight arguments unchanged to the base constructor, and it fixes
 * PodeGerarDfr at true.
 */
using System;
using System.Runtime.CompilerServices;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.MovimentacoesReferenciadas
{
    public class CupomFiscalEletronicoReferenciado : MovimentacaoReferenciada, IMovimentacaoSaidaReferenciada
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CupomFiscalEletronicoReferenciado(long numero, DateTime dataHoraEmissao, string nomePessoa, string municipioPessoa, string bairroPessoa, ObjectId movimentacaoReferencia, decimal total, string tipoMovimentacao) 
            : base(numero, dataHoraEmissao, nomePessoa, municipioPessoa, bairroPessoa, movimentacaoReferencia, total, tipoMovimentacao)
        {
        }
        
        /// <summary>
        /// Among the types shown alongside it, only this one and NotaFiscalConsumidorEletronica
        /// answer true here. Every other type returns false.
        /// </summary>
        public override bool PodeGerarDfr
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return true; }
        }

        /// <summary>
        /// Adds no state of its own. Any values come from the base parameterless constructor or
        /// from later assignment.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CupomFiscalEletronicoReferenciado()
        {
            
        }
    }
}
