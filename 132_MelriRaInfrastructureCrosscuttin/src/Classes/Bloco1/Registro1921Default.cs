/*
 * Represents the 1921 adjustment record, holding a code, a description and a value. It owns a list
 * of 1923 document children attached through AdicionarRegistro1923. Its 1920 parent keeps it only
 * when VL_AJ_APUR is above zero.
 */
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco1;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.Bloco1
{
    public class Registro1921Default : Registro, IRegistro1921
    {
        public Registro1921Default()
        {
            Registro1923 = new List<IRegistro1923>();
        }

        public override string REG { get { return "1921"; } }

        #region Campos do Registro

        public string COD_AJ_APUR { get; set; }

        public string DESCR_COMPL_AJ { get; set; }

        public decimal VL_AJ_APUR { get; set; }

        public List<IRegistro1923> Registro1923 { get; set; }

        #endregion

        #region Implementações para o objeto

        public IRegistro1923 CriarRegistro1923()
        {
            return new Registro1923Default();
        }

        public void AdicionarRegistro1923(IRegistro1923 registro1923)
        {
            // There is no filtering here, unlike in the 1920 parent: every child passed in is
            // appended and later counted.
            Registro1923.Add(registro1923);
        }

        public override string Layout()
        {
            // COD_AJ_APUR is given size 8 and DESCR_COMPL_AJ size 255, while the value goes
            // through the numeric formatter.
            return (string.Empty +
                REG.FormatarAlfanumericoSpedFiscal(4) +
                COD_AJ_APUR.FormatarAlfanumericoSpedFiscal(8) +
                DESCR_COMPL_AJ.FormatarAlfanumericoSpedFiscal(255) +
                VL_AJ_APUR.FormatarNumericoSpedFiscal() +
                 Types.Formatos.Delimitador).Trim();
        }

        public override int Contador
        {
            // A null list counts as 0; otherwise each attached 1923 record adds its own Contador.
            get { return base.Contador + (Registro1923?.Sum(r => r.Contador) ?? 0); }
        }

        #endregion
    }
}
