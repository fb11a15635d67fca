/*
 * A MovimentacaoReferenciada subtype that forwards its eight constructor arguments to the base and
 * fixes PodeGerarDfr at false. Of the types shown here, it alone implements
 * IMovimentacaoEntradaReferenciada instead of IMovimentacaoSaidaReferenciada.
 */
using System;
using System.Runtime.CompilerServices;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.MovimentacoesReferenciadas
{
    public class NotaFiscalCompraReferenciada : MovimentacaoReferenciada, IMovimentacaoEntradaReferenciada
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public NotaFiscalCompraReferenciada(long numero, DateTime dataHoraEmissao, string nomePessoa, string municipioPessoa, string bairroPessoa, ObjectId movimentacaoReferencia, decimal total, string tipoMovimentacao) 
            : base(numero, dataHoraEmissao, nomePessoa, municipioPessoa, bairroPessoa, movimentacaoReferencia, total, tipoMovimentacao)
        {
        }

        public override bool PodeGerarDfr
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return false; }
        }

        /// <summary>
        /// Adds nothing to what the base parameterless constructor provides.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public NotaFiscalCompraReferenciada()
        {
            
        }
    }
}
