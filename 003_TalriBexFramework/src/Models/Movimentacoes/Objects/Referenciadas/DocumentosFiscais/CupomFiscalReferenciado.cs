using System;
using TalriBex.Database.Models;

namespace TalriBex.Framework.Models.Movimentacoes.Objects.Referenciadas.DocumentosFiscais
{
    /// <summary>
    /// A fiscal coupon referred to by its ECF number and COO, or by an already converted coupon,
    /// which also gives its manufacture number and date.
    /// </summary>
    public class CupomFiscalReferenciado : DocumentoFiscalReferenciado
    {
        public CupomFiscalReferenciado(int numeroEcf, int numeroCoo)
        {
            NumeroEcf = numeroEcf;
            NumeroCoo = numeroCoo;
        }

        public CupomFiscalReferenciado(MovimentacaoDb movimentacao)
            : this(movimentacao.NumeroSequencialEcf, movimentacao.NumeroCoo)
        {
            NumeroFabricacaoEcf = movimentacao.NumeroFabricacaoEcf;
            DataEmissaoCupomFiscal = movimentacao.DataEmissao;
        }

        public int NumeroEcf { get; }
        public int NumeroCoo { get; }
        public string NumeroFabricacaoEcf { get; }
        public DateTime DataEmissaoCupomFiscal { get; }
    }
}
