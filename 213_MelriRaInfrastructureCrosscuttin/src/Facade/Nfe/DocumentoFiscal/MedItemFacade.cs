/*
 * Wraps one medicine batch as a med object built once in the constructor, mapping number,
 * quantity, manufacture and expiry dates and price onto its fields.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.K01;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using System;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class MedItemFacade : IMedItemFacade
    {
        private readonly med _med;

        public MedItemFacade(string numero, decimal quantidade, DateTime dataFabricacao, DateTime dataValidade, decimal precoTabeladoOuMaximo)
        {
            _med = new med
            {
                nLote = numero,
                qLote = quantidade,
                dFab = dataFabricacao,
                dVal = dataValidade,
                vPMC = precoTabeladoOuMaximo
            };
        }

        public TMed Obter<TMed>() where TMed : class
        {
            // Returns the stored med when TMed is med or a type it converts to by reference; for
            // any other type the as cast yields null rather than throwing.
            return _med as TMed;
        }
    }
}
