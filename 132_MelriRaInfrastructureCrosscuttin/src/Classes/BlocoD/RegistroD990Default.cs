/*
 * Writes the D block's closing record, whose line count is whatever was set plus this record's own
 * Contador, added on every read.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoD;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoD
{
    public class RegistroD990Default : Registro, IRegistroD990
    {
        private int _qtdLinD;

        public override ArquivoTipo.TipoDeOcorrencia Ocorrencia
        {
            get { return ArquivoTipo.TipoDeOcorrencia.Obrigatorio; }
        }

        public override string REG
        {
            get { return "D990"; }
        }

        /// <summary>
        /// The setter stores only the base value. With 10 set and a Contador of 1, the getter and
        /// Layout report 11, and writing that read value back through the setter would add Contador
        /// a second time.
        /// </summary>
        public virtual int QTD_LIN_D
        {
            get { return _qtdLinD + Contador; }
            set { _qtdLinD = value; }
        }

        public override string Layout()
        {
            var registroD990 = string.Empty + Formatos.FormatarAlfanumericoSpedFiscal(REG, 4) + Formatos.FormatarAlfanumericoSpedFiscal(QTD_LIN_D) + Formatos.Delimitador;
            return registroD990.Trim();
        }
    }
}
