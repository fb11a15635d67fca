/*
 * Adds a start and end date to the memory-file base class, and tightens the base validity check so
 * that a range ending before it starts is rejected.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Criptografia;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes
{
    public class EcfArquivoMemoriaTotalData : EcfArquivoMemoriaTotal
    {
       
        public DateTime DataInicial { get; set; }

        
        public DateTime DataFinal { get; set; }

        

        /// <summary>
        /// Retorna se o arquivo esta valido
        /// </summary>
        public override bool Valido
        {
            // The base check runs first and short-circuits. Equal dates pass, so a single-day
            // range is valid.
            get { return base.Valido && DataFinal >= DataInicial; }
        }
    }
}
