/*
 * Holds one history entry for a contract: when it happened, which contract it belongs to and a
 * free-text note.
 */
using System;

namespace MelriRa.Application.Main.Dto.Financeiros.GestaoContratos
{
    public class GestaoContratoHistoricoDto
    {
        public DateTime Data { get; set; } = DateTime.MinValue;

        public string IdContrato { get; set; } = string.Empty;

        public string Observacao { get; set; } = string.Empty;
    }
}
