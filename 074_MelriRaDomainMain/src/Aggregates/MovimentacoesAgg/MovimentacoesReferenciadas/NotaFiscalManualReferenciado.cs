/*
 * A MovimentacaoReferenciada subtype that implements none of the marker interfaces its siblings
 * carry. A check for IMovimentacaoSaidaReferenciada or IMovimentacaoEntradaReferenciada therefore
 * skips it. The constructor forwards its eight arguments to the base, and PodeGerarDfr is always
 * false.
 */
using System;
using System.Runtime.CompilerServices;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.MovimentacoesReferenciadas
{
    public class NotaFiscalManualReferenciado : MovimentacaoReferenciada
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public NotaFiscalManualReferenciado(long numero, DateTime dataHoraEmissao, string nomePessoa, string municipioPessoa, string bairroPessoa, ObjectId movimentacaoReferencia, decimal total, string tipoMovimentacao) 
            : base(numero, dataHoraEmissao, nomePessoa, municipioPessoa, bairroPessoa, movimentacaoReferencia, total, tipoMovimentacao)
        {
        }

        public override bool PodeGerarDfr
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return false; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public NotaFiscalManualReferenciado()
        {
            
        }
    }
}
