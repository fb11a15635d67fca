/*
 * Represents the 1923 record, a leaf that describes one document linked to an adjustment. Layout
 * writes its participant, model, series, subseries, number, date, item, value and key in that
 * order. It has no children and overrides neither Contador nor Ocorrencia, so both come from the
 * base class.
 */
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco1;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;
using System;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.Bloco1
{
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
            // NUM_DOC is an Int64 but goes through the alphanumeric formatter with size 9 like the
            // text fields; VL_AJ_ITEM is the only field that uses the numeric formatter.
            return (string.Empty +
                REG.FormatarAlfanumericoSpedFiscal(4) +
                COD_PART.FormatarAlfanumericoSpedFiscal(60) +
                COD_MOD.FormatarAlfanumericoSpedFiscal(2) +
                SER.FormatarAlfanumericoSpedFiscal(4) +
                SUB.FormatarAlfanumericoSpedFiscal(3) +
                NUM_DOC.FormatarAlfanumericoSpedFiscal(9) +
                DT_DOC.FormatarDataSpedFiscal() +
                COD_ITEM.FormatarAlfanumericoSpedFiscal(60) +
                VL_AJ_ITEM.FormatarNumericoSpedFiscal() +
                CHV_DOCe.FormatarAlfanumericoSpedFiscal(44) +
                 Types.Formatos.Delimitador).Trim();
        }
        #endregion
    }
}
