/*
 * Builds a RastroItemFacade from values set through chained calls in any order. The lot number and
 * aggregation code go through LimparEspacos, while the quantity and both dates are kept as passed.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class RastroItemFacadeFactory
    {
        private string _codigoAgregacao;
        /// <summary>
        /// Unset dates stay at DateTime.MinValue and an unset quantity stays at zero. Criar does
        /// not check for them, so they reach the rastro as they are.
        /// </summary>
        private DateTime _dataValidade;
        private DateTime _dataFabricacao;
        private decimal _quantidade;
        private string _numero;

        public RastroItemFacadeFactory SetarNumero(string numero)
        {
            _numero = HelperString.LimparEspacos(numero);
            return this;
        }

        public RastroItemFacadeFactory SetarQuantidade(decimal quantidade)
        {
            _quantidade = quantidade;
            return this;
        }

        public RastroItemFacadeFactory SetarDataFabricacao(DateTime dataFabricacao)
        {
            _dataFabricacao = dataFabricacao;
            return this;
        }

        public RastroItemFacadeFactory SetarDataValidade(DateTime dataValidade)
        {
            _dataValidade = dataValidade;
            return this;
        }

        public RastroItemFacadeFactory SetarCodigoAgregacao(string codigoAgregacao)
        {
            _codigoAgregacao = HelperString.LimparEspacos(codigoAgregacao);
            return this;
        }

        /// <summary>
        /// Each call builds a new item from the current values, so one builder can produce several
        /// items that share whatever was not changed in between.
        /// </summary>
        public IRastroItemFacade Criar()
        {
            return new RastroItemFacade(_numero, _quantidade, _dataFabricacao, _dataValidade, _codigoAgregacao);
        }
    }
}
