/*
 * Builds the Z4 line from CNPJ, the monthly total and the sales period dates. It ends with a
 * generation timestamp, taken when the object is constructed and rendered as a date followed by a
 * time.
 */
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using System;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Types;

namespace MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Classes
{
    public class RegistroZ4 : Registro
    {
        public RegistroZ4(string cnpj, decimal totalizacaoMensal, DateTime dataInicialVendas, DateTime dataFinalVendas)
        {
            CNPJ = cnpj;
            TotalizacaoMensal = totalizacaoMensal;
            DataInicialVendas = dataInicialVendas;
            DataFinalVendas = dataFinalVendas;
            // The timestamp is captured once, in local time, so Layout reports when the record was
            // built, not when it was written. Callers can still overwrite the settable property.
            DataHoraGeracaoRelatorio = DateTime.Now;
        }

        public override string REG => "Z4";
        public string CNPJ { get; set; }
        public decimal TotalizacaoMensal { get; set; }
        public DateTime DataInicialVendas { get; set; }
        public DateTime DataFinalVendas { get; set; }
        public DateTime DataHoraGeracaoRelatorio { get; set; }

        /// <summary>
        /// The same DataHoraGeracaoRelatorio value feeds both the date part and the time part, so
        /// the two always agree.
        /// </summary>
        public override string Layout()
        {
            return
                Formatos.FormatarAlfanumericoPafEcf(REG, 2, false) +
                Formatos.FormatarNumericoPafEcf(CNPJ, 14) +
                Formatos.FormatarNumericoPafEcf(TotalizacaoMensal, 14, 2, false) +
                HelperDate.FormatarData(DataInicialVendas, FormatoData.DdMmAaaa) +
                HelperDate.FormatarData(DataFinalVendas, FormatoData.DdMmAaaa) +
                HelperDate.FormatarData(DataHoraGeracaoRelatorio, FormatoData.DdMmAaaa) +
                HelperTime.FormatarHora(DataHoraGeracaoRelatorio, FormatoHora.HHmmss);
        }
    }
}
