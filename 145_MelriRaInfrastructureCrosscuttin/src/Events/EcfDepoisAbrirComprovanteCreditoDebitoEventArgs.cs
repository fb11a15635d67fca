/*
 * Bundles ten values into an EventArgs object whose setters are private, so event handlers can
 * read them but not change them. Both constructors call Clear first. The parameterless constructor
 * then leaves every text empty and every other value zero. The second constructor overwrites each
 * property with its argument.
 */
using System;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Events
{
    public partial class EcfDepoisAbrirComprovanteCreditoDebitoEventArgs : EventArgs
    {
        /// <summary>
        /// Only the constructors write these values, through Clear and then the direct assignments
        /// below.
        /// </summary>
        public DateTime DataHora { get; private set; }
        public int Ccd { get; private set; }
        public int Gnf { get; private set; }
        public int Coo { get; private set; }
        public string Especie { get; private set; }
        public decimal Valor { get; private set; }
        public string NumeroFabricacao { get; private set; }
        public string LetraMf { get; private set; }
        public string Modelo { get; private set; }
        public int NumeroUsuario { get; private set; }        

        public EcfDepoisAbrirComprovanteCreditoDebitoEventArgs()
        {
            Clear();
        }

        /// <summary>
        /// dataHora is the only required argument. The optional ones default to zero or an empty
        /// string, the same values Clear leaves.
        /// </summary>
        public EcfDepoisAbrirComprovanteCreditoDebitoEventArgs(DateTime dataHora, int ccd=0, int gnf=0, int coo=0, string especie="", decimal valor=0, string numeroFabricacao="",
            string letraMf="", string modelo="", int numeroUsuario=0)
        {
            // Clear sets the baseline first. Every property is then assigned again below, so its
            // effect is to fix the start state before the assignments.
            Clear();

            DataHora = dataHora;
            Ccd = ccd;
            Gnf = gnf;
            Coo = coo;
            Especie = especie;
            Valor = valor;
            NumeroFabricacao = numeroFabricacao;
            // Only LetraMf turns a null argument into an empty string. The other texts are stored
            // exactly as passed.
            LetraMf = letraMf ?? string.Empty;
            Modelo = modelo;
            NumeroUsuario = numeroUsuario;            
        }

        /// <summary>
        /// Every value back to its empty state: texts empty, the rest zero or none.
        /// </summary>
        private void Clear()
        {
            DataHora = default(DateTime);
            Ccd = default(int);
            Gnf = default(int);
            Coo = default(int);
            Especie = string.Empty;
            Valor = default(decimal);
            NumeroFabricacao = string.Empty;
            LetraMf = string.Empty;
            Modelo = string.Empty;
            NumeroUsuario = default(int);
        }
    }
}
