/*
 * Holds one SNGPC summary line. Its strings default to empty and its date to DateTime.MinValue, so
 * a new instance carries no nulls.
 */
using NullGuard;
using System;

namespace MelriRa.Application.Main.Dto.Auxiliares.Sngpcs
{
    public class ItemResumoSngpcDto 
	{
        public string TipoItemResumoSngpc { get; set; } = string.Empty;
        public string DescricaoMovimentacao { get; set; } = string.Empty;
        public DateTime DataMovimentacao { get; set; } = DateTime.MinValue;
        public string PessoaMovimentacao { get; set; } = string.Empty;
    }
}
