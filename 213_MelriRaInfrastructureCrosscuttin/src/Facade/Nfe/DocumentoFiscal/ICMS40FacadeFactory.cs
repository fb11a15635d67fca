/*
 * Collects the five ICMS40 values through chained setters and passes them to a new
 * ICMS40BaseFacade on each Criar call. Each setter returns this and the last value set for a field
 * wins; fields never set are passed as 0.
 */
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class ICMS40FacadeFactory
    {
        private int _origem;
        private int _codigoCSOCNCST;
        private decimal _impostoDesonerado;
        private int _codigoMotivoImpostoDesonerado;
        private int _indicadorDesoneracao;

        public ICMS40FacadeFactory SetarOrigem(int origem)
        {
            _origem = origem;
            return this;
        }
        /// <summary>
        /// Stores into _codigoCSOCNCST, which the facade writes to the CST property. If this setter
        /// is never called, CST is sent as 0.
        /// </summary>
        public ICMS40FacadeFactory SetarCodigoCSOSNCST(int codigoCSOSNCST)
        {
            _codigoCSOCNCST = codigoCSOSNCST;
            return this;
        }
        public ICMS40FacadeFactory SetarImpostoDesonerado(decimal impostoDesonerado)
        {
            _impostoDesonerado = impostoDesonerado;
            return this;
        }
        public ICMS40FacadeFactory SetarCodigoMotivoImpostoDesonerado(int codigoMotivoImpostoDesonerado)
        {
            _codigoMotivoImpostoDesonerado = codigoMotivoImpostoDesonerado;
            return this;
        }
        public ICMS40FacadeFactory SetarIndicadorDesoneracao(int indicadorDesoneracao)
        {
            _indicadorDesoneracao = indicadorDesoneracao;
            return this;
        }

        public IICMS40Facade Criar()
        {
            // Four of the five arguments are ints, so their order must match the constructor
            // exactly; a swap would compile unnoticed.
            return new ICMS40BaseFacade(
                _origem,
                _codigoCSOCNCST,
                _impostoDesonerado,
                _codigoMotivoImpostoDesonerado,
                _indicadorDesoneracao
                );
        }
    }
}
