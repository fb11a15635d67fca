/*
 * Represents the 1990 closing record of block 1, whose Ocorrencia is Obrigatorio. Its only field,
 * QTD_LIN_1, is written by Layout after REG.
 */
using MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco1;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.Bloco1
{
    public class Registro1990Default : Registro, IRegistro1990
    {
        private int _qtdLin1;

        #region Implementação IRegistro

        public override string REG { get { return "1990"; } }
        public override TipoDeOcorrencia Ocorrencia { get { return TipoDeOcorrencia.Obrigatorio; } }

        #endregion

        #region Campos do Registro

        public virtual int QTD_LIN_1
        {
            // The value read is the stored value plus this record's Contador: set to 10 with a
            // Contador of 1, it returns and writes 11. Reading it never changes the stored value.
            get { return _qtdLin1 + Contador; }
            set { _qtdLin1 = value; }
        }

        #endregion

        #region Implementações para o objeto

        public override string Layout()
        {
            return (string.Empty +
              REG.FormatarAlfanumericoSpedFiscal(4) +
              QTD_LIN_1.FormatarAlfanumericoSpedFiscal() +
               Types.Formatos.Delimitador).Trim();
        }
        #endregion
    }
}
