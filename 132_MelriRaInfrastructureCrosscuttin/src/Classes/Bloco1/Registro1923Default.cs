using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco1;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;
using System;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.Bloco1
{
    /// <summary>
    /// Document line behind a 1921 adjustment. It has no children, so its count is the base count.
    /// </summary>
    public class Registro1923Default : Registro, IRegistro1923
    {
        public override string REG { get { return "1923"; } }

        #region Campos do Registro

        public string COD_PART { get; set; }

        public string COD_MOD { get; set; }

        public string SER { get; set; }

        public string SUB { get; set; }

        public Int64 NUM_DOC { get; set; }

        public DateTime DT_DOC { get; set; }

        public string COD_ITEM { get; set; }

        public decimal VL_AJ_ITEM { get; set; }

        public string CHV_DOCe { get; set; }
        #endregion

        #region Implementações para o objeto

        public override string Layout()
        {
            return (string.Empty +
                REG.FormatarAlfanumericoSpedFiscal(4, requerido: true, uppercase: true) +
                COD_PART.FormatarAlfanumericoSpedFiscal(60, requerido: true, uppercase: true) +
                COD_MOD.FormatarAlfanumericoSpedFiscal(2, requerido: true, uppercase: true) +
                SER.FormatarAlfanumericoSpedFiscal(4, requerido: true, uppercase: true) +
                SUB.FormatarAlfanumericoSpedFiscal(3, requerido: true, uppercase: true) +
                NUM_DOC.FormatarAlfanumericoSpedFiscal(9) +
                DT_DOC.FormatarDataSpedFiscal() +
                COD_ITEM.FormatarAlfanumericoSpedFiscal(60, requerido: true, uppercase: true) +
                VL_AJ_ITEM.FormatarNumericoSpedFiscal(requerido: true) +
                CHV_DOCe.FormatarAlfanumericoSpedFiscal(44, requerido: true, uppercase: true) +
                 Types.Formatos.Delimitador).Trim();
        }
        #endregion
    }
}
