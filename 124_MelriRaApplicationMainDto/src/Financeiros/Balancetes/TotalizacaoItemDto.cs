/*
 * Single-period total: an amount tagged with a free-form type string that defaults to empty and
 * rejects null.
 */
using NullGuard;

namespace MelriRa.Application.Main.Dto.Financeiros.Balancetes
{
    [NullGuard(ValidationFlags.All)]
    public class TotalizacaoItemDto
    {
        private string _tipo = string.Empty;

        public string Tipo
        {
            get => _tipo;
            set => _tipo = value;
        }

        public decimal Valor { get; set; }
    }
}
