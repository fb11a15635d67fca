/*
 * Holds a read-only set of values passed to handlers after a fiscal document is opened, including
 * an optional IEcfConsumidor and a GnfVinculado number. Clear resets every property before either
 * constructor sets anything. The parameterized constructor uses different defaults than Clear for
 * two numbers. As a result, the object's state depends on which constructor was used, even when no
 * arguments are given.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Events
{
    public partial class EcfDepoisAbrirCupomFiscalEventArgs : EventArgs
    {
        public int Ccf { get; private set; }
        public bool ConsumidorIdentificado { get; private set; }
        public IEcfConsumidor Consumidor { get; private set; }
        public int Coo { get; private set; }
        public DateTime DataHora { get; private set; }        
        public string NumeroFabricacao { get; private set; }
        public string LetraMf { get; private set; }
        public string Modelo { get; private set; }
        public int NumeroUsuario { get; private set; }
        public int NumeroEcf { get; private set; }
        /// <summary>
        /// The default for this value is zero in both construction paths.
        /// </summary>
        public int GnfVinculado { get; private set; }

        public EcfDepoisAbrirCupomFiscalEventArgs()
        {
            Clear();
        }

        /// <summary>
        /// numeroUsuario and numeroEcf default to 1 here, but Clear and the parameterless
        /// constructor leave them at 0. So new EcfDepoisAbrirCupomFiscalEventArgs() gives
        /// NumeroUsuario 0, while passing only ccf: 3 gives NumeroUsuario 1 and NumeroEcf 1.
        /// </summary>
        public EcfDepoisAbrirCupomFiscalEventArgs(int ccf=0, bool consumidorIdentificado=false, IEcfConsumidor consumidor=null, int coo=0, 
            DateTime dataHora=new DateTime(), string numeroFabricacao = "",
            string letraMf = "", string modelo = "", int numeroUsuario = 1, int numeroEcf = 1, int gnfVinculado = 0)
        {
            Clear();

            Ccf = ccf;
            ConsumidorIdentificado = consumidorIdentificado;
            // Consumidor and ConsumidorIdentificado come from separate arguments. Neither is
            // checked against the other.
            Consumidor = consumidor;
            Coo = coo;
            DataHora = dataHora;            
            NumeroFabricacao = numeroFabricacao;
            // Only LetraMf maps null to an empty string. The other text arguments are kept as
            // passed.
            LetraMf = letraMf ?? string.Empty;
            Modelo = modelo;
            NumeroUsuario = numeroUsuario;
            NumeroEcf = numeroEcf;
            GnfVinculado = gnfVinculado;            
        }

        /// <summary>
        /// Every value back to its empty state: texts empty, the rest zero or none.
        /// </summary>
        private void Clear()
        {
            Ccf = default(int);
            ConsumidorIdentificado = default(bool);
            Consumidor = default(IEcfConsumidor);
            Coo = default(int);
            DataHora = default(DateTime);
            NumeroFabricacao = string.Empty;
            LetraMf = string.Empty;
            Modelo = string.Empty;
            NumeroUsuario = default(int);
            NumeroEcf = default(int);
            GnfVinculado = default(int);
        }
    }
}
