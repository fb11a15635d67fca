/*
 * Holds one grid cell's stock figures and computed purchase suggestion; string members default to
 * empty rather than null.
 */
using System;

namespace MelriRa.Application.Main.Dto.Entradas.SugestaoCompra
{
    public class SugestaoCompraGradeDto
    {
        private string _estoqueReferencia = string.Empty;
        public string EstoqueReferencia { get => _estoqueReferencia; set => _estoqueReferencia = value; }
        private string _linha = string.Empty;
        public string Linha { get => _linha; set => _linha = value; }
        private string _coluna = string.Empty;
        public string Coluna { get => _coluna; set => _coluna = value; }
        private string _codigoBarras = string.Empty;
        public string CodigoBarras { get => _codigoBarras; set => _codigoBarras = value; }
        public decimal QuantidadeEstoqueAtual { get; set; }
        public decimal Saldo { get; set; }
        public decimal QuantidadeVendidaPeriodo { get; set; }
        public decimal VendaDiaria { get; set; }
        public decimal Sugestao { get; set; }
        public decimal QuantidadePedir { get; set; }
        /// <summary>
        /// Joins row and column and trims the result. For example, Linha "P" and Coluna "" give
        /// "P", and two empty values give "".
        /// </summary>
        public string Descricao => $"{Linha} {Coluna}".Trim();
    }
}
