using MelriRa.Infrastructure.Crosscutting.Attributes;
using System;
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoE
{
    /// <summary>
    /// ICMS assessment period. DT_FIN should not be earlier than DT_INI.
    /// </summary>
    public interface IRegistroE100 : IRegistro
    {
        /// <summary>
        /// Data inicial a que a apuração se refere ddmmaaaa
        /// </summary>
        [Ordem(2)]
        DateTime DT_INI { get; set; }

        /// <summary>
        /// Data final a que a apuração se refere ddmmaaaa
        /// </summary>
        [Ordem(3)]
        DateTime DT_FIN { get; set; }

        /// <summary>
        /// Single E110 child. CriarRegistroE110 builds it in place.
        /// </summary>
        [Ordem(4)]
        IRegistroE110 RegistroE110 { get; set; }
        void CriarRegistroE110();
    }
}
