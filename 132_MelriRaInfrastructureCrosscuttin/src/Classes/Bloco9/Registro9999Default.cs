/*
 * Produces the final record as a template with one "{0}" placeholder after REG. Unlike 9990, it
 * does not override Ocorrencia.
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
    public class Registro9999Default : Registro, IRegistro9999
    {
        public override String REG { get; } = "9999";

        /// <summary>
        /// The placeholder stays literal in the returned string; the line holds no real value until
        /// "{0}" is substituted.
        /// </summary>
        public override string Layout()
        {
            return (string.Empty +
                   Formatos.FormatarAlfanumericoSpedFiscal(REG, 4, true) +
                   Formatos.FormatarAlfanumericoSpedFiscal("{0}", inserirDelimitador: true) +
                   Formatos.Delimitador).Trim();
        }
    }
}
