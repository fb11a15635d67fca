/*
 * Packs six service-tax totals into one ISSQNtot, built once in the constructor by copying each
 * argument to its field without checks or rounding, and exposes it through Obter.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.W01;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class TotalIssqnFacade : ITotalISSQNFacade
    {
        private readonly ISSQNtot _issqNtot;

        public TotalIssqnFacade(decimal valorPis, decimal valorCofins, decimal valorBaseCalculo, DateTime dataCompetencia, decimal valorServicos, decimal valorIss)
        {
            _issqNtot = new ISSQNtot
            {
                vPIS = valorPis,
                vCOFINS = valorCofins,
                vBC = valorBaseCalculo,
                dCompet = dataCompetencia,
                vServ = valorServicos,
                vISS = valorIss
            };
        }

        public TISSQNtot Obter<TISSQNtot>() where TISSQNtot : class
        {
            // Returns the same held instance on every call; the as cast yields null for any type
            // ISSQNtot cannot convert to.
            return _issqNtot as TISSQNtot;
        }
    }
}
