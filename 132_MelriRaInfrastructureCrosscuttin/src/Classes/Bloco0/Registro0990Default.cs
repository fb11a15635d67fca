/*
 * Models the 0990 record, which closes block 0 with its line count. The count it reports combines
 * the stored value with the inherited Contador value. It is marked mandatory.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco0;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;
using MelriRa.Infrastructure.Crosscutting.Enum;
using TipoDeOcorrencia = MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo.TipoDeOcorrencia;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.Bloco0
{
    public class Registro0990Default : Registro, IRegistro0990
    {
        private int _qtdLin0;

        public override string REG
        {
            get { return "0990"; }
        }

        public virtual int QTD_LIN_0
        {
            // Adds Contador on every read instead of storing the sum. For example, setting 10
            // while Contador is 2 reads back as 12, and changing Contador later changes the result
            // without another set.
            get { return _qtdLin0 + Contador; }
            set { _qtdLin0 = value; }
        }

        public override TipoDeOcorrencia Ocorrencia
        {
            get
            {
                return TipoDeOcorrencia.Obrigatorio;
            }
        }

        public override string Layout()
        {
            // The count is passed to the alphanumeric formatter with width 0, then followed by the
            // delimiter and trimmed.
            return (
             string.Empty
             + Formatos.FormatarAlfanumericoSpedFiscal(REG, 4)
             + Formatos.FormatarAlfanumericoSpedFiscal(QTD_LIN_0, 0)
             + Formatos.Delimitador).Trim();
        }
    }
}
