/*
 * Carries the input for an action on one cheque: its id, a date and an observation, each
 * defaulting to an empty or minimum value.
 */
using System;
using NullGuard;

namespace MelriRa.Application.Main.Dto.Financeiros.Cheques
{
    [NullGuard(ValidationFlags.All)]
    public class AcaoChequeDto
    {
        public string IdCheque { get; set; } = string.Empty;
        public DateTime Data { get; set; } = DateTime.MinValue;
        public string Observacao { get; set; } = string.Empty;
    }
}
