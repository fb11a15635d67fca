/*
 * Produces a block 9 line that carries two placeholder fields instead of data. Ocorrencia is left
 * as inherited from Registro.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Attributes;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco9;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.Bloco9
{
    public class Registro9900Default : Registro, IRegistro9900
    {
        public override string REG { get; } = "9900";

        /// <summary>
        /// The literal "{0}" and "{1}" go into the returned text, so the result is a composite
        /// format string with two slots for string.Format-style substitution, not a finished line.
        /// </summary>
        public override string Layout()
        {
            return (string.Empty +
                    Formatos.FormatarAlfanumericoSpedFiscal(REG, 4, true) +
                    Formatos.FormatarAlfanumericoSpedFiscal("{0}", inserirDelimitador: true) +
                    Formatos.FormatarAlfanumericoSpedFiscal("{1}", inserirDelimitador: true) + 
                    Formatos.Delimitador).Trim();
        }
    }
}
