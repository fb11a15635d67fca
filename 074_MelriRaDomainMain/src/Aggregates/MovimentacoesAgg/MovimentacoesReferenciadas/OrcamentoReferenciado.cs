/*
 * A MovimentacaoReferenciada subtype marked with both IDocumentoAuxiliarReferenciadoFaturado and
 * IMovimentacaoSaidaReferenciada. Its value constructor passes all eight arguments straight
 * through to the base, and PodeGerarDfr is constant false.
 */
using System;
using System.Runtime.CompilerServices;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.MovimentacoesReferenciadas
{
    public class OrcamentoReferenciado : MovimentacaoReferenciada, IDocumentoAuxiliarReferenciadoFaturado, IMovimentacaoSaidaReferenciada
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public OrcamentoReferenciado(long numero, DateTime dataHoraEmissao, string nomePessoa, string municipioPessoa, string bairroPessoa, ObjectId movimentacaoReferencia, decimal total, string tipoMovimentacao) 
            : base(numero, dataHoraEmissao, nomePessoa, municipioPessoa, bairroPessoa, movimentacaoReferencia, total, tipoMovimentacao)
        {
        }

        public override bool PodeGerarDfr
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return false; }
        }

        /// <summary>
        /// Leaves all state to the base parameterless constructor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public OrcamentoReferenciado()
        {
            
        }
    }
}
