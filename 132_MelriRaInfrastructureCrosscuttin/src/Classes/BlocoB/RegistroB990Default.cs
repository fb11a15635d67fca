/*
 * Writes block B's closing line, whose line count combines a caller-set value with this record's
 * own Contador.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Attributes;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoB;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoB
{
    public class RegistroB990Default : Registro, IRegistroB990
    {
        /// <summary>
        /// Backing value for QTD_LIN_B. The getter adds Contador on top of it.
        /// </summary>
        int _qtdLinB;

        public override TipoDeOcorrencia Ocorrencia => TipoDeOcorrencia.Obrigatorio;

        public override String REG { get; } = "B990";
        public virtual Int32 QTD_LIN_B
        {
            // A read does not return the value that was set. For example, after setting QTD_LIN_B
            // to 10, with Contador at 1, it reads back as 11.
            get { return _qtdLinB + Contador; }
            set { _qtdLinB = value; }
        }

        public override string Layout()
        {
            // QTD_LIN_B passes through the getter here, so the written count includes Contador.
            // The field uses FormatarAlfanumericoSpedFiscal's remaining parameter defaults.
            return (string.Empty +
                    Formatos.FormatarAlfanumericoSpedFiscal(REG, 4, true) +
                    Formatos.FormatarAlfanumericoSpedFiscal(QTD_LIN_B) + 
                    Formatos.Delimitador).Trim();
        }
    }
}
