/*
 * Accumulates the sixteen ICMS10 values through chained setters and turns them into an
 * ICMS10BaseFacade when Criar is called. Every setter overwrites a single field and returns this,
 * so calls may come in any order and the last call for a field wins. Criar may be called more than
 * once; each call builds a separate facade from the current field values. Any field never set is
 * passed as 0.
 */
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class ICMS10FacadeFactory
    {
        /// <summary>
        /// _origem, _modalidadeBaseCalculo and _modalidadeBaseCalculoST are the only int fields;
        /// the other thirteen are decimals, and all of them default to 0.
        /// </summary>
        private int _origem;
        private int _modalidadeBaseCalculo;
        private decimal _valorBaseCalculo;
        private decimal _percentual;
        private decimal _valor;
        /// <summary>
        /// The ST modality is kept apart from _modalidadeBaseCalculo, so setting one does not fill
        /// the other.
        /// </summary>
        private int _modalidadeBaseCalculoST;
        private decimal _valorBaseCalculoST;
        private decimal _percentualMVA;
        /// <summary>
        /// Set by SetarPercentualInterno; the facade writes it to pICMSST of ICMS10.
        /// </summary>
        private decimal _percentualInterno;
        private decimal _ValorST;
        private decimal _valorBaseCalculoFCP;
        private decimal _percentualFCP;
        private decimal _valorFCP;
        private decimal _valorBaseCalculoFCPST;
        private decimal _percentualFCPST;
        private decimal _valorFCPST;

        public ICMS10FacadeFactory SetarOrigem(int origem)
        {
            _origem = origem;
            return this;
        }
        public ICMS10FacadeFactory SetarModalidadeBaseCalculo(int modalidadeBaseCalculo)
        {
            _modalidadeBaseCalculo = modalidadeBaseCalculo;
            return this;
        }
        public ICMS10FacadeFactory SetarValorBaseCalculo(decimal valorBaseCalculo)
        {
            _valorBaseCalculo = valorBaseCalculo;
            return this;
        }
        public ICMS10FacadeFactory SetarPercentual(decimal percentual)
        {
            _percentual = percentual;
            return this;
        }
        public ICMS10FacadeFactory SetarValor(decimal valor)
        {
            _valor = valor;
            return this;
        }
        /// <summary>
        /// The setter name uses St while the field uses ST; both refer to _modalidadeBaseCalculoST.
        /// </summary>
        public ICMS10FacadeFactory SetarModalidadeBaseCalculoSt(int modalidadeBaseCalculoSt)
        {
            _modalidadeBaseCalculoST = modalidadeBaseCalculoSt;
            return this;
        }
        public ICMS10FacadeFactory SetarValorBaseCalculoSt(decimal valorBaseCalculoSt)
        {
            _valorBaseCalculoST = valorBaseCalculoSt;
            return this;
        }
        public ICMS10FacadeFactory SetarPercentualMVA(decimal percentualMVA)
        {
            _percentualMVA = percentualMVA;
            return this;
        }
        public ICMS10FacadeFactory SetarPercentualInterno(decimal percentualInterno)
        {
            _percentualInterno = percentualInterno;
            return this;
        }
        /// <summary>
        /// Fills _ValorST, which the facade writes to vICMSST.
        /// </summary>
        public ICMS10FacadeFactory SetarValorSt(decimal valorSt)
        {
            _ValorST = valorSt;
            return this;
        }
        /// <summary>
        /// The FCP base, percent and value are stored independently. For example, a base of 100
        /// with a percent of 2 does not fill the value, which stays 0 unless SetarValorFCP is
        /// called.
        /// </summary>
        public ICMS10FacadeFactory SetarValorBaseCalculoFCP(decimal valorBaseCalculoFCP)
        {
            _valorBaseCalculoFCP = valorBaseCalculoFCP;
            return this;
        }
        public ICMS10FacadeFactory SetarPercentualFCP(decimal percentualFCP)
        {
            _percentualFCP = percentualFCP;
            return this;
        }
        public ICMS10FacadeFactory SetarValorFCP(decimal valorFCP)
        {
            _valorFCP = valorFCP;
            return this;
        }
        public ICMS10FacadeFactory SetarValorBaseCalculoFCPST(decimal valorBaseCalculoFCPST)
        {
            _valorBaseCalculoFCPST = valorBaseCalculoFCPST;
            return this;
        }
        public ICMS10FacadeFactory SetarPercentualFCPST(decimal percentualFCPST)
        {
            _percentualFCPST = percentualFCPST;
            return this;
        }
        public ICMS10FacadeFactory SetarValorFCPST(decimal valorFCPST)
        {
            _valorFCPST = valorFCPST;
            return this;
        }

        public IICMS10Facade Criar()
        {
            // There are sixteen positional arguments, thirteen of them decimals. The order must
            // track the ICMS10BaseFacade constructor exactly, because swapping two decimals
            // compiles and silently moves a value to another ICMS10 property.
            return new ICMS10BaseFacade(
                _origem,
                _modalidadeBaseCalculo,
                _valorBaseCalculo,
                _percentual,
                _valor,
                _modalidadeBaseCalculoST,
                _valorBaseCalculoST,
                _percentualMVA,
                _percentualInterno,
                _ValorST,
                _valorBaseCalculoFCP,
                _percentualFCP,
                _valorFCP,
                _valorBaseCalculoFCPST,
                _percentualFCPST,
                _valorFCPST
                );
        }
    }
}
