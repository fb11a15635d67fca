using MelriRa.Infrastructure.Crosscutting.Attributes;
using System;
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoE
{
    /// <summary>
    /// ICMS ST assessment per state. One E200 is expected per UF and period. UF holds the state
    /// abbreviation.
    /// </summary>
    public interface IRegistroE200 : IRegistro
    {
        /// <summary>
        /// Sigla da unidade da federação a que se refere a apuração.
        /// </summary>
        [Ordem(2)]
        string UF { get; set; }

        /// <summary>
        /// Data inicial a que a apuração se refere ddmmaaaa
        /// </summary>
        [Ordem(3)]
        DateTime DT_INI { get; set; }

        /// <summary>
        /// Data final a que a apuração se refere ddmmaaaa
        /// </summary>
        [Ordem(4)]
        DateTime DT_FIN { get; set; }

        /// <summary>
        /// E210 holds the ST totals, and E250 holds the obligations. Each is a single child built
        /// in place.
        /// </summary>
        [Ordem(5)]
        IRegistroE210 RegistroE210 { get; set; }
        void CriarRegistroE210();

        [Ordem(6)]
        IRegistroE250 RegistroE250 { get; set; }
        void CriarRegistroE250();
    }
}
