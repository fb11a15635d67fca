/*
 * Produces block 9's closing line as a template with one "{0}" slot in place of a value, and marks
 * the record mandatory.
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
    public class Registro9990Default : Registro, IRegistro9990
    {
        public override TipoDeOcorrencia Ocorrencia => TipoDeOcorrencia.Obrigatorio;

        public override String REG { get; } = "9990";
        /// <summary>
        /// Only the placeholder follows REG, so whatever is substituted for "{0}" becomes the
        /// single data field of the line.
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
