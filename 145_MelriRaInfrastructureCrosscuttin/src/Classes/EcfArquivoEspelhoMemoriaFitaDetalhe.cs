/*
 * Base for mirror-file exports that fixes one name stem when the object is created. The text and
 * binary names share that stem.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes
{
    public abstract class EcfArquivoEspelhoMemoriaFitaDetalhe : IEcfArquivoMemoria
    {
        /// <summary>
        /// The stem is set once in the constructor and never changes, so both names stay paired.
        /// </summary>
        private readonly string _nomeArquivo;

        public string CaractereSubstituir { get { return "#"; } }

        public string NomeArquivo
        {
            get { return string.Concat(_nomeArquivo, ".txt"); }
        }

        public string NomeArquivoBinario
        {
            get { return string.Concat(_nomeArquivo, ".bin"); }
        }

        public virtual bool Valido
        {
            // CaractereSubstituir always returns "#", so validity here depends on the stem.
            get { return !string.IsNullOrWhiteSpace(_nomeArquivo) && !string.IsNullOrWhiteSpace(CaractereSubstituir); }
        }

        protected EcfArquivoEspelhoMemoriaFitaDetalhe()
            : base()
        {
            // The stem is "EMFD#_", then the creation date and time. Objects created in the same
            // second get identical names.
            _nomeArquivo = string.Concat("EMFD", CaractereSubstituir, "_", HelperDate.FormatarData(DateTime.Now, Enum.FormatoData.DdMmAaaa), "_", HelperTime.FormatarHora(DateTime.Now, Enum.FormatoHora.HHmmss));
        }
    }
}
