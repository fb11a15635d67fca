using System;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Attributes;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoE
{
    /// <summary>
    /// IPI assessment period. IND_APUR gives the period kind.
    /// </summary>
    public interface IRegistroE500 : IRegistro
    {
        /// <summary>
        /// Indicador de período de apuração do IPI:
        /// </summary>
        [Ordem(2)]
        PeriodoDeApuracaoDoIpi IND_APUR { get; set; }

        /// <summary>
        /// Data inicial a que a apuração se refere.
        /// </summary>
        [Ordem(3)]
        DateTime DT_INI { get; set; }

        /// <summary>
        /// Data final a que a apuração se refere.
        /// </summary>
        [Ordem(4)]
        DateTime DT_FIN { get; set; }

        /// <summary>
        /// E510 holds one consolidation line per CFOP and CST pair. E520 is the single balance
        /// record.
        /// </summary>
        [Ordem(5)]
        List<IRegistroE510> RegistroE510 { get; set; }
        IRegistroE510 CriarRegistroE510();
        void AdicionarRegistroE510(IRegistroE510 registroE510);

        [Ordem(6)]
        IRegistroE520 RegistroE520 { get; set; }
        void CriarRegistroE520();
    }
}
