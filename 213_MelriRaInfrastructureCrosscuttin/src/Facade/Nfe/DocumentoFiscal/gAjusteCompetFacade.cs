/*
 * Wraps one gAjusteCompet object holding a competence date and two decimal amounts, set once in
 * the constructor.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class gAjusteCompetFacade : IgAjusteCompetFacade
    {
        private readonly NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.UB.gAjusteCompet _gAjusteCompet;

        public gAjusteCompetFacade(DateTime anoMesCompetencia, decimal valorIbsCompetencia, decimal valorCbsCompetencia)
        {
            _gAjusteCompet = new NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.UB.gAjusteCompet
            {
                competApur = anoMesCompetencia,
                vIBS = valorIbsCompetencia,
                vCBS = valorCbsCompetencia
            };
        }

        public TgAjusteCompet Obter<TgAjusteCompet>() where TgAjusteCompet : class
        {
            // Returns the same instance when the requested type is compatible, and null otherwise.
            return _gAjusteCompet as TgAjusteCompet;
        }
    }
}
