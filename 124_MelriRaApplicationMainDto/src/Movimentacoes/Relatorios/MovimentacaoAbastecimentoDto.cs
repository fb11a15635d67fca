/*
 * Plain data row for one movement tied to fueling, holding its number, date, type, situation and
 * amount.
 */
using System;

namespace MelriRa.Application.Main.Dto.Movimentacoes.Relatorios
{
    public class MovimentacaoAbastecimentoDto
    {
        public long Numero { get; set; } = 0;
        /// <summary>
        /// Defaults to DateTime.MinValue rather than null, so an unset date reads as the earliest
        /// DateTime value.
        /// </summary>
        public DateTime Data { get; set; } = DateTime.MinValue;
        public string Tipo { get; set; } = string.Empty;
        public string Situacao { get; set; } = string.Empty;
        public decimal Valor { get; set; } = 0;
    }
}
