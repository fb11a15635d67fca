/*
 * Chained builder for ICMSSN102BaseFacade with just two values, origin and CSOSN code. Unset
 * values go to the group as 0, and each Criar call returns a new facade.
 */
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class ICMSSN102FacadeFactory
    {
        private int _origem;
        private int _codigoCSOSNCST;

        public ICMSSN102FacadeFactory SetarOrigem(int origem)
        {
            _origem = origem;
            return this;
        }

        public ICMSSN102FacadeFactory SetarCodigoCSOSNCST(int codigoCSOSNCST)
        {
            _codigoCSOSNCST = codigoCSOSNCST;
            return this;
        }

        public IICMSSN102Facade Criar() => 
            new ICMSSN102BaseFacade(
                _origem, 
                _codigoCSOSNCST);
    }
}
