/*
 * Fluent builder that collects an access key and an item number through chained setters, each
 * returning the same instance, and passes both to a new DfeReferenciadoFacade when Criar is
 * called. Fields left unset reach the facade as null and 0.
 */
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class DfeReferenciadoFacadeFactory
    {

        private string _chaveAcessoDfeReferenciado;

        private int _numeroItemDfeReferenciado;

        public DfeReferenciadoFacadeFactory SetarChaveAcessoDfeReferenciado(string chaveAcessoDfeReferenciado)
        {

            _chaveAcessoDfeReferenciado = chaveAcessoDfeReferenciado;

            return this;

        }

        public DfeReferenciadoFacadeFactory SetarNumeroItemDfeReferenciado(int numeroItemDfeReferenciado)
        {

            _numeroItemDfeReferenciado = numeroItemDfeReferenciado;

            return this;

        }

        public IDfeReferenciadoFacade Criar()
        {

            return new DfeReferenciadoFacade(_chaveAcessoDfeReferenciado, _numeroItemDfeReferenciado);

        }
    }
}
