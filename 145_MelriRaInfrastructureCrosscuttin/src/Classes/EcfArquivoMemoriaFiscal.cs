/*
 * Abstract base for fiscal-memory export requests, exposing a text name and a binary name for the
 * output files. Both names share one timestamp taken at construction. Subclasses change the prefix
 * and extension, and add range checks to Valido.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;
using MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes
{
    public abstract class EcfArquivoMemoriaFiscal : IEcfArquivoMemoria
    {
        /// <summary>
        /// Captured once in the constructor, so repeated reads of NomeArquivo and
        /// NomeArquivoBinario give the same timestamp instead of drifting.
        /// </summary>
        protected readonly DateTime DataHora;
        public string CaractereSubstituir => "#";
        /// <summary>
        /// Yields "MF#_&lt;date&gt;_&lt;time&gt;.txt", with the date in AaaaMmDd and the time in
        /// HHmmss format.
        /// </summary>
        public virtual string NomeArquivo => "MF" + CaractereSubstituir + "_" + HelperDate.FormatarData(DataHora, FormatoData.AaaaMmDd) + "_" + HelperTime.FormatarHora(DataHora, FormatoHora.HHmmss) + ".txt";
        public virtual string NomeArquivoBinario => CaractereSubstituir + "_" + HelperDate.FormatarData(DataHora, FormatoData.AaaaMmDd) + "_" + HelperTime.FormatarHora(DataHora, FormatoHora.HHmmss) + ".mf";
        /// <summary>
        /// Virtual NomeArquivo is used here, so an override's name is what gets checked.
        /// </summary>
        public virtual bool Valido => !string.IsNullOrWhiteSpace(NomeArquivo) && !string.IsNullOrWhiteSpace(CaractereSubstituir);

        protected EcfArquivoMemoriaFiscal()
        {
            DataHora = DateTime.Now;
        }
    }
}
