/*
 * Flat report row for an internal stock movement from an origin to a destination physical stock.
 * It records who moved it, which product, how much and when. Strings default to empty and the date
 * to DateTime.MinValue.
 */
using System;

namespace MelriRa.Application.Main.Dto.Industrias.EstoquesFisico
{
    public class EstoqueFisicoMovimentacaoInternaRelatorioDto
    {
        public string EstoqueFisicoDestino { get; set; } = string.Empty;
        public string EstoqueFisicoOrigem { get; set; } = string.Empty;
        /// <summary>
        /// An unfilled row shows the minimum date rather than the current time.
        /// </summary>
        public DateTime Data { get; set; } = DateTime.MinValue;
        public string NomeUsuario { get; set; } = string.Empty;
        public string ProdutoDescricao { get; set; } = string.Empty;
        public string ProdutoCodigoInterno { get; set; } = string.Empty;
        public decimal Quantidade { get; set; }
        public string InformacaoEstoque { get; set; } = string.Empty;
        public string Colaborador { get; set; } = string.Empty;
        public string Observacao { get; set; } = string.Empty;
    }
}
