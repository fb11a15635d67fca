/*
 * Packages the values produced after a document is opened into a read-only EventArgs, including an
 * optional IEcfConsumidor reference. Both constructors start from Clear. The parameterless one
 * then leaves every text empty, every number zero, the flag false and the consumer null. The
 * parameterized one assigns all twelve properties from arguments that all have defaults, so
 * callers can pass just the values they need by name.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Events
{
    public partial class EcfDepoisAbrirComprovanteNaoFiscalEventArgs : EventArgs
    {
        public int Ccf { get; private set; }
        public bool ConsumidorIdentificado { get; private set; }
        /// <summary>
        /// This may be null, either from Clear or from the constructor's default argument.
        /// </summary>
        public IEcfConsumidor Consumidor { get; private set; }
        public int Coo { get; private set; }
        public DateTime DataHora { get; private set; }
        public int Gnf { get; private set; }
        public int Grg { get; private set; }
        public string NumeroFabricacao { get; private set; }
        public string LetraMf { get; private set; }
        public string Modelo { get; private set; }
        public int NumeroUsuario { get; private set; }
        public int NumeroEcf { get; private set; }

        public EcfDepoisAbrirComprovanteNaoFiscalEventArgs()
        {
            Clear();
        }

        /// <summary>
        /// Every argument is optional. For example, passing coo: 12 alone yields Coo 12, with
        /// everything else equal to the parameterless result. The dataHora default new DateTime()
        /// equals default(DateTime), the value Clear sets.
        /// </summary>
        public EcfDepoisAbrirComprovanteNaoFiscalEventArgs(int ccf=0, bool consumidorIdentificado=false, IEcfConsumidor consumidor=null, int coo=0, 
            DateTime dataHora=new DateTime(), int gnf=0, int grg=0, string numeroFabricacao = "",
            string letraMf = "", string modelo = "", int numeroUsuario = 0, int numeroEcf = 0)
        {
            Clear();

            Ccf = ccf;
            // The flag and the consumer object are set independently. ConsumidorIdentificado is
            // not derived from whether consumidor is null.
            ConsumidorIdentificado = consumidorIdentificado;
            Consumidor = consumidor;
            Coo = coo;
            DataHora = dataHora;
            Gnf = gnf;
            Grg = grg;
            NumeroFabricacao = numeroFabricacao;
            // Only LetraMf maps null to an empty string. The other text arguments are stored as
            // given.
            LetraMf = letraMf ?? string.Empty;
            Modelo = modelo;
            NumeroUsuario = numeroUsuario;
            NumeroEcf = numeroEcf;            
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
            Gnf = default(int);
            Grg = default(int);
            NumeroFabricacao = string.Empty;
            LetraMf = string.Empty;
            Modelo = string.Empty;
            NumeroUsuario = default(int);
            NumeroEcf = default(int);
        }
    }
}
