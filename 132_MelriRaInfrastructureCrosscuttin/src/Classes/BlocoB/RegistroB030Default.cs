/*
 * Represents one B030 record summarising a run of documents from NUM_DOC_INI to NUM_DOC_FIN, with
 * B035 breakdown records beneath it. B035 lines are made by CriarRegistroB035 and counted only
 * after AdicionarRegistroB035, and Contador rolls them up for the B001 total.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoB;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoB
{
    public class RegistroB030Default : NetFramework.File.Registro, IRegistroB030
    {
        public override string REG => "B030";

        public override TipoDeOcorrencia Ocorrencia => TipoDeOcorrencia.Opcional;

        public string COD_MOD { get; set; }
        public string SER { get; set; }
        public long NUM_DOC_INI { get; set; }
        public long NUM_DOC_FIN { get; set; }
        /// <summary>
        /// Non-nullable here, so a date is always passed to the formatter, unlike the nullable
        /// DT_DOC in B020.
        /// </summary>
        public DateTime DT_DOC { get; set; }
        public int QTD_CANC { get; set; }
        public decimal VL_CONT { get; set; }
        public decimal VL_ISNT_ISS { get; set; }
        public decimal VL_BC_ISS { get; set; }
        public decimal VL_ISS { get; set; }
        public string COD_INF_OBS { get; set; }

        public List<IRegistroB035> RegistroB035 { get; set; }

        public RegistroB030Default()
        {
            // Starts empty so AdicionarRegistroB035 works without a null check.
            RegistroB035 = new List<IRegistroB035>();   
        }

        public IRegistroB035 CriarRegistroB035()
        {
            return new RegistroB035Default();
        }

        public void AdicionarRegistroB035(IRegistroB035 registroB035)
        {
            RegistroB035.Add(registroB035);
        }

        public override string Layout()
        {
            var line = "";
            line += Formatos.FormatarAlfanumericoSpedFiscal(REG, 4);
            line += Formatos.FormatarAlfanumericoSpedFiscal(COD_MOD, 2);
            line += Formatos.FormatarAlfanumericoSpedFiscal(SER, 3);
            // Start and end numbers share the same nine-character width and are written in this
            // order.
            line += Formatos.FormatarAlfanumericoSpedFiscal(NUM_DOC_INI, 9);
            line += Formatos.FormatarAlfanumericoSpedFiscal(NUM_DOC_FIN, 9);
            line += Formatos.FormatarDataSpedFiscal(DT_DOC);
            // Only a width of 0 is given here, unlike the value fields below, which also pass 2
            // and true.
            line += Formatos.FormatarNumericoSpedFiscal(QTD_CANC,0);
            line += Formatos.FormatarNumericoSpedFiscal(VL_CONT,0,2,true);
            line += Formatos.FormatarNumericoSpedFiscal(VL_ISNT_ISS,0,2,true);
            line += Formatos.FormatarNumericoSpedFiscal(VL_BC_ISS,0,2,true);
            line += Formatos.FormatarNumericoSpedFiscal(VL_ISS,0,2,true);
            line += Formatos.FormatarAlfanumericoSpedFiscal(COD_INF_OBS, 6) + Formatos.Delimitador;

            return line.Trim();
        }

        /// <summary>
        /// Own count plus each B035 child's count; a null list adds 0.
        /// </summary>
        public override int Contador => base.Contador + (RegistroB035?.Sum(r => r.Contador) ?? 0);
    }
}
