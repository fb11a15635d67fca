/*
 * Holds one report row about a cancelled item of a table account. It joins the item's code,
 * description, unit, unit price, quantity, additions, commission and total with the account,
 * table, waiter and cancellation details. No logic runs here. Dates default to DateTime.MinValue
 * and strings to empty, so an unfilled field reads as that default rather than null.
 */
using System;

namespace MelriRa.Application.Main.Dto.Auxiliares.Restaurantes
{
    public class ItensMesaContaCanceladosRelatorioDto
    {
        public long NumeroMesaConta { get; set; }

        public long NumeroMesaContaPedirMenu { get; set; }

        public string TituloAutoAtendimento { get; set; } = string.Empty;

        public DateTime DataHora { get; set; } = DateTime.MinValue;

        public string Descricao { get; set; } = string.Empty;

        public string Codigo { get; set; } = string.Empty;

        public string Unidade { get; set; } = string.Empty;

        public decimal ValorUnitario { get; set; }

        public decimal Quantidade { get; set; }

        public bool Cancelado { get; set; }

        public DateTime DataHoraFechamento { get; set; } = DateTime.MinValue;

        public string Situacao { get; set; } = string.Empty;

        public string Garcom { get; set; } = string.Empty;

        public int NumeroMesa { get; set; }

        /// <summary>
        /// This flag and the user name and time stamp below record a fiscal document cancellation
        /// before finalization. They are set independently, so nothing here keeps them consistent.
        /// </summary>
        public bool CanceladoDocumentoFiscalAntesFinalizacaoSemRetornoItensMesaConta { get; set; }

        public string UsuarioCancelouDocumentoFiscalAntesFinalizacaoSemRetornoItensMesaConta { get; set; } = string.Empty;

        public DateTime DataHoraCanceladoDocumentoFiscalAntesFinalizacaoSemRetornoItensMesaConta { get; set; } = DateTime.MinValue;

        public decimal ValorComissao { get; set; }

        public decimal TotalAdicionais { get; set; }

        public decimal Total { get; set; }

        public string NomeUsuarioAutorizouCancelamento { get; set; } = string.Empty;
    }
}
