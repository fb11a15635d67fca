/*
 * Plain record of a FarmaciaPopularReferencia, NumeroAutorizacao, DataInclusao and Valor, with
 * strings defaulting to empty and DataInclusao to DateTime.MinValue.
 */
using System;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    public class MinisterioSaudeDto
    {
        public string FarmaciaPopularReferencia { get; set; } = string.Empty;
        public string NumeroAutorizacao { get; set; } = string.Empty;
        public DateTime DataInclusao { get; set; } = DateTime.MinValue;
        public decimal Valor { get; set; }
    }
}
