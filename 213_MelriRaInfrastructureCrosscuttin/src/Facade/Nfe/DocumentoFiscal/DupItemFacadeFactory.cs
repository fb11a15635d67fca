/*
 * Fluent builder for DupItemFacade. The three setters store the number, due date and amount and
 * return the same factory, and Criar passes the current values to a new DupItemFacade on each
 * call.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class DupItemFacadeFactory
    {
        private decimal _valor;
        private DateTime _dataVencimento;
        private string _numero;

        public DupItemFacadeFactory SetarNumero(string numero)
        {
            // LimparEspacos runs here, before the DupItemFacade constructor pads the number.
            _numero = HelperString.LimparEspacos(numero);
            return this;
        }

        public DupItemFacadeFactory SetarDataVencimento(DateTime dataVencimento)
        {
            _dataVencimento = dataVencimento;
            return this;
        }

        public DupItemFacadeFactory SetarValor(decimal valor)
        {
            _valor = valor;
            return this;
        }

        /// <summary>
        /// Values that were never set reach the constructor as a null number, a DateTime.MinValue
        /// date and a zero amount.
        /// </summary>
        public IDupItemFacade Criar()
        {
            return new DupItemFacade(_numero, _dataVencimento, _valor);
        }
    }
}
