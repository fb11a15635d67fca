/*
 * Common header for trial-balance results: company id, reference account, two flags and a date
 * range. Strings default to empty and the dates to DateTime.MinValue, which marks a date that was
 * never assigned.
 */
using System;
using System.Linq;
using NullGuard;
namespace MelriRa.Application.Main.Dto.Financeiros.Balancetes
{
    [NullGuard(ValidationFlags.All)]
    public class BalanceteBaseDto
    {
        private string _idEmpresa = string.Empty;
        private string _contaReferecia = string.Empty;

        public bool Consolidado { get; set; }
        public bool ValorVisivelDre { get; set; }

        public string IdEmpresa
        {
            get => _idEmpresa;
            set => _idEmpresa = value;
        }
        public string ContaReferencia
        {
            get => _contaReferecia;
            set => _contaReferecia = value;
        }
        public DateTime DataInicial { get; set; } = DateTime.MinValue;
        public DateTime DataFinal { get; set; } = DateTime.MinValue;
    }
}
