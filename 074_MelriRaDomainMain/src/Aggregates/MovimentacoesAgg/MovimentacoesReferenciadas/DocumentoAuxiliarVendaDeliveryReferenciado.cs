/*
 * A MovimentacaoReferenciada subtype that implements both IDocumentoAuxiliarReferenciadoFaturado
 * and IMovimentacaoSaidaReferenciada, so a check against either interface matches it. The value
 * constructor forwards its eight arguments to the base unchanged, and PodeGerarDfr is always
 * false.
 */
using System;
using System.Runtime.CompilerServices;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.MovimentacoesReferenciadas
{
    public class DocumentoAuxiliarVendaDeliveryReferenciado : MovimentacaoReferenciada, IDocumentoAuxiliarReferenciadoFaturado, IMovimentacaoSaidaReferenciada
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DocumentoAuxiliarVendaDeliveryReferenciado(long numero, DateTime dataHoraEmissao, string nomePessoa, string municipioPessoa, string bairroPessoa, ObjectId movimentacaoReferencia, decimal total, string tipoMovimentacao) 
            : base(numero, dataHoraEmissao, nomePessoa, municipioPessoa, bairroPessoa, movimentacaoReferencia, total, tipoMovimentacao)
        {
        }

        public override bool PodeGerarDfr
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return false; }
        }

        /// <summary>
        /// Sets nothing itself and leaves every value to the base parameterless constructor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DocumentoAuxiliarVendaDeliveryReferenciado()
        {
            
        }
    }
}
