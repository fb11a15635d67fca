/*
 * Holds one rastro built from the constructor arguments, with no further cleaning. Obter returns
 * that same instance on every call, or null when TRastroItem is not compatible with rastro, so a
 * change made through one result is seen through the others.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.I01;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using System;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class RastroItemFacade : IRastroItemFacade
    {
        private readonly rastro _rastro;

        public RastroItemFacade(string numero, decimal quantidade, DateTime dataFabricacao, DateTime dataValidade, string codigoAgregacao)
        {
            _rastro = new rastro
            {
                nLote = numero,
                qLote = quantidade,
                dFab = dataFabricacao,
                dVal = dataValidade,
                cAgreg = codigoAgregacao
            };
        }

        public TRastroItem Obter<TRastroItem>() where TRastroItem : class
        {
            return _rastro as TRastroItem;
        }
    }
}
