/*
 * Annual total entry: an amount labelled by month and by type. Both labels are free-form strings
 * that are empty until set, and nothing here checks their contents.
 */
using NullGuard;
namespace MelriRa.Application.Main.Dto.Financeiros.Balancetes
{
    [NullGuard(ValidationFlags.All)]
    public class TotalizacaoItemAnualDto
    {
        private string _mes = string.Empty;
        private string _tipo = string.Empty;

        public string Mes
        {
            get => _mes;
            set => _mes = value;
        }

        public string Tipo
        {
            get => _tipo;
            set => _tipo = value;
        }

        public decimal Valor { get; set; }
    }
}
