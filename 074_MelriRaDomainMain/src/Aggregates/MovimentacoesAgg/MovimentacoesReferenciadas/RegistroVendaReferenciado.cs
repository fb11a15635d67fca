/*
 * A MovimentacaoReferenciada subtype with no marker interface, so it matches neither the saida nor
 * the entrada interface checks. Its value constructor relays all eight arguments to the base, and
 * PodeGerarDfr is always false.
 */
using System;
using System.Runtime.CompilerServices;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.MovimentacoesReferenciadas
{
    public class RegistroVendaReferenciado : MovimentacaoReferenciada
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public RegistroVendaReferenciado(long numero, DateTime dataHoraEmissao, string nomePessoa, string municipioPessoa, string bairroPessoa, ObjectId movimentacaoReferencia, decimal total, string tipoMovimentacao) 
            : base(numero, dataHoraEmissao, nomePessoa, municipioPessoa, bairroPessoa, movimentacaoReferencia, total, tipoMovimentacao)
        {
        }

        public override bool PodeGerarDfr
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return false; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public RegistroVendaReferenciado()
        {
            
        }
    }
}
