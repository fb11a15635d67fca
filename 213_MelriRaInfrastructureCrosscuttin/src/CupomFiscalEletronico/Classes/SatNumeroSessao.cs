/*
 * Supplies the session number sent with SAT requests.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Interfaces;
using System;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes
{
    public class SatNumeroSessao : ISatNumeroSessao
    {
        #region Propriedades

        public int NumeroSessao 
        {
            get 
            {
                Random random = new Random();
                // A new Random is made on every read, so each access can return a different value
                // from 1 to 999998.
                return random.Next(1, 999999);
            }
        }
        
        #endregion
    }
}
