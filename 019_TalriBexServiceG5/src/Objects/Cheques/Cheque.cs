/*
 * Data record for a Cheque: CodigoBanco, NumeroAgencia, NumeroConta and NumeroCheque as integers,
 * a decimal Valor, a Situacao enum and several dates.
 */
using System;
using TalriBex.ServiceG5.Types;

namespace TalriBex.ServiceG5.Objects.Cheques
{
    public class Cheque
    {
        public int Id { get; set; }
        public int CodigoBanco { get; set; }
        public int NumeroAgencia { get; set; }
        public int NumeroConta { get; set; }
        public int NumeroCheque { get; set; }
        public DateTime DataHora { get; set; }
        public decimal Valor { get; set; }
        /// <summary>
        /// DataPreDatado is non-nullable, unlike the three dates after it, so it always carries
        /// some value.
        /// </summary>
        public DateTime DataPreDatado { get; set; }
        public DateTime? DataCompensacao { get; set; }
        public DateTime? DataDevolucao { get; set; }
        public DateTime? DataReapresentacao { get; set; }
        public SituacaoCheque Situacao { get; set; }
        /// <summary>
        /// Three integer links, IdPessoa, IdEmitente and MovimentacaoEspeciePagamentoId; unset ones
        /// read 0.
        /// </summary>
        public int IdPessoa { get; set; }
        public int IdEmitente { get; set; }
        public int MovimentacaoEspeciePagamentoId { get; set; }
    }
}
