/*
 * Assembles the transport group in one pass: the constructor asks each sub-facade for its built
 * object and stores the results in a Transp that Obter hands out.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.X01;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class TranspBaseFacade : ITranspFacade
    {
        private readonly Transp _transp;

        public TranspBaseFacade(int modalidadeFrete, ITransportaFacade transportaFacade,
            IVeicTranspFacade veicTranspFacade, IVolFacade volFacade)
        {
            // The ?. calls turn a missing sub-facade into a null sub-group instead of an
            // exception, and each sub-facade's Obter runs only here, at construction.
            _transp = new Transp
            {
                modFrete = modalidadeFrete,
                transporta = transportaFacade?.Obter<Transporta>(),
                veicTransp = veicTranspFacade?.Obter<VeicTransp>(),
                Vol = volFacade?.Obter<List<Vol>>()
            };
        }

        public TTransp Obter<TTransp>() where TTransp : class
        {
            return _transp as TTransp;
        }
    }
}
