/*
 * Copies eight values unchanged into a new IS group in the constructor and returns that instance
 * through Obter. Nothing is computed here: vIS is taken as given rather than derived from vBCIS
 * and pIS, and both codes stay strings.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.UB;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class ISFacade : IISFacade
    {

        private readonly IS _iS;

        public ISFacade(string codigoSituacaoTributaria, string codigoClassificacaoTributaria, decimal valorBaseCalculoImpostoSeletivo, decimal percentualImpostoSeletivo, decimal percentualEspecificoPorUnidadeMedidaApropriada, string unidadeMedidaTributavel, decimal quantidadeTributavel, decimal valorImpostoSeletivo)
        {

            _iS = new IS
            {

                CSTIS = codigoSituacaoTributaria,

                cClassTribIS = codigoClassificacaoTributaria,

                vBCIS = valorBaseCalculoImpostoSeletivo,

                pIS = percentualImpostoSeletivo,

                pISEspec = percentualEspecificoPorUnidadeMedidaApropriada,

                uTrib = unidadeMedidaTributavel,

                qTrib = quantidadeTributavel,

                vIS = valorImpostoSeletivo

            };

        }

        /// <summary>
        /// Returns the stored IS instance, or null if TIS cannot be reached from IS by an as cast.
        /// </summary>
        public TIS Obter<TIS>() where TIS : class
        {

            return _iS as TIS;

        }
    }
}
