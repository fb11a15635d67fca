/*
 * Models a K200 record holding a date, an item code, a quantity, an integer indicator and a
 * participant code, and renders them as one delimited line; it has no child lists, so it keeps the
 * Contador inherited from Registro.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoK;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoK
{
    public class RegistroK200Default : Registro, IRegistroK200
    {
        public override string REG
        {
            get { return "K200"; }
        }

        public override TipoDeOcorrencia Ocorrencia
        {
            get { return TipoDeOcorrencia.Opcional; }
        }


        public DateTime DT_EST { get; set; }

        public string COD_ITEM { get; set; }

        public decimal QTD { get; set; }

        public int IND_EST { get; set; }

        public string COD_PART { get; set; }

        /// <summary>
        /// Field order is fixed: REG, DT_EST, COD_ITEM, QTD, IND_EST, COD_PART, then the delimiter.
        /// IND_EST is an int but goes through the alphanumeric formatter with width 1, and the
        /// trimmed string is returned.
        /// </summary>
        public override string Layout()
        {
            var layout = Formatos.FormatarAlfanumericoSpedFiscal(REG, 4, true, true);
            layout += Formatos.FormatarDataSpedFiscal(DT_EST);
            layout += Formatos.FormatarAlfanumericoSpedFiscal(COD_ITEM, 60, true, true);
            layout += Formatos.FormatarNumericoSpedFiscal(QTD, 0, 3, true);
            layout += Formatos.FormatarAlfanumericoSpedFiscal(IND_EST, 1);
            layout += Formatos.FormatarAlfanumericoSpedFiscal(COD_PART, 60, true, true);
            layout += Formatos.Delimitador;
            return layout.Trim();
        }
    }
}
