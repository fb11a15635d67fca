using System;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Events
{
    /// <summary>
    /// Classe de evento base para os eventos de geração dos documentos de emissão do ECF
    /// </summary>
    public abstract class EcfDepoisEmitirDocumentoBaseEventArgs : EventArgs
    {
        /// <summary>
        /// Construtor da classe
        /// </summary>
        public EcfDepoisEmitirDocumentoBaseEventArgs(string numeroFabricacao, string letraMf, string modelo, DateTime dataHora, int coo, int numeroUsuario)
            : base()
        {
            // The device identity, date and time, COO and operator are fixed for all derived
            // document events. Strings are stored as given, with no null or format check.
            NumeroFabricacao = numeroFabricacao;
            LetraMf = letraMf;
            Modelo = modelo;            
            DataHora = dataHora;
            Coo = coo;
            NumeroUsuario = numeroUsuario;
        }

        /// <summary>
        /// Número de fabricação do ECF
        /// </summary>
        public string NumeroFabricacao { get; private set; }

        /// <summary>
        /// Letra MF do ECF
        /// </summary>
        public string LetraMf { get; private set; }

        /// <summary>
        /// Modelo do ECF
        /// </summary>
        public string Modelo { get; private set; }

        /// <summary>
        /// Data e hora de emissão do documento
        /// </summary>
        public DateTime DataHora { get; private set; }

        /// <summary>
        /// Coo do último documento emitido
        /// </summary>
        public int Coo { get; private set; }

        /// <summary>
        /// Código do operador atual
        /// </summary>
        public int NumeroUsuario { get; private set; }
    }
}
