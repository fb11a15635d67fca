/*
 * Collects nine decimal values for an ICMSUFDest group through fluent setters and passes them to a
 * new ICMSUFDestBaseFacade in Criar. Each setter stores one value and returns the same factory, so
 * the order of calls does not matter and unset values arrive as zero.
 */
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class ICMSUFDestFacadeFactory
    {
        /// <summary>
        /// No field is derived from another; for example, a base of 100 with an internal rate of 18
        /// leaves the destination ICMS value at 0 until SetarValorIcmsDestinatario is called.
        /// </summary>
        private decimal _valorBaseCalculo;
        private decimal _valorBaseCalculoFCPUfDest;
        private decimal _percentualCombatePobrezaUFDest;
        private decimal _percentualInterno;
        private decimal _percentualInterestadual;
        private decimal _percentualPartilha;
        private decimal _valorCombatePobrezaUFDest;
        private decimal _valorIcmsDestinatario;
        private decimal _valorIcmsRemetente;

        public ICMSUFDestFacadeFactory SetarValorBaseCalculo(decimal valorBaseCalculo)
        {
            _valorBaseCalculo = valorBaseCalculo;
            return this;
        }

        public ICMSUFDestFacadeFactory SetarValorBaseCalculoFCPUfDest(decimal valorBaseCalculoFCPUfDest)
        {
            _valorBaseCalculoFCPUfDest = valorBaseCalculoFCPUfDest;
            return this;
        }

        public ICMSUFDestFacadeFactory SetarPercentualCombatePobrezaUfDest(decimal percentualCombatePobrezaUfDest)
        {
            _percentualCombatePobrezaUFDest = percentualCombatePobrezaUfDest;
            return this;
        }

        public ICMSUFDestFacadeFactory SetarPercentualInterno(decimal percentualInterno)
        {
            _percentualInterno = percentualInterno;
            return this;
        }

        public ICMSUFDestFacadeFactory SetarPercentualInterestadual(decimal percentualInterestadual)
        {
            _percentualInterestadual = percentualInterestadual;
            return this;
        }

        /// <summary>
        /// The sharing percentage is stored as given, with no range check.
        /// </summary>
        public ICMSUFDestFacadeFactory SetarPercentualPartilha(decimal percentualPartilha)
        {
            _percentualPartilha = percentualPartilha;
            return this;
        }

        public ICMSUFDestFacadeFactory SetarValorCombatePobrezaUfDest(decimal valorCombatePobrezaUfDest)
        {
            _valorCombatePobrezaUFDest = valorCombatePobrezaUfDest;
            return this;
        }

        public ICMSUFDestFacadeFactory SetarValorIcmsDestinatario(decimal valorIcmsDestinatario)
        {
            _valorIcmsDestinatario = valorIcmsDestinatario;
            return this;
        }

        public ICMSUFDestFacadeFactory SetarValorIcmsRemetente(decimal valorIcmsRemetente)
        {
            _valorIcmsRemetente = valorIcmsRemetente;
            return this;
        }

        /// <summary>
        /// All nine arguments are decimals bound by position, so any reordering here would compile
        /// and silently swap tag values; the list follows the ICMSUFDestBaseFacade constructor.
        /// Every call builds a separate facade from copies of the current values.
        /// </summary>
        public IICMSUFDestFacade Criar()
        {
            return new ICMSUFDestBaseFacade(_valorBaseCalculo, _valorBaseCalculoFCPUfDest, _percentualCombatePobrezaUFDest,
                _percentualInterno, _percentualInterestadual, _percentualPartilha, _valorCombatePobrezaUFDest, _valorIcmsDestinatario, _valorIcmsRemetente);
        }
    }
}
