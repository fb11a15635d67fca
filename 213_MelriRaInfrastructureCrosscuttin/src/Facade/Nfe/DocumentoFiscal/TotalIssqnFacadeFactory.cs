/*
 * Gathers the six service-tax totals through chained setters and builds a TotalIssqnFacade only
 * when the services value is something other than zero; otherwise Criar returns null, so callers
 * must allow for a missing group.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class TotalIssqnFacadeFactory
    {
        private decimal _valorPis;
        private decimal _valorCofins;
        private decimal _valorBaseCalculo;
        /// <summary>
        /// If SetarDataCompetencia is never called, this stays at DateTime's default, which Criar
        /// passes on unchanged.
        /// </summary>
        private DateTime _dataCompetencia;
        private decimal _valorServicos;
        private decimal _valorIss;

        public TotalIssqnFacadeFactory SetarValorPis(decimal valorPis)
        {
            _valorPis = valorPis;
            return this;
        }

        public TotalIssqnFacadeFactory SetarValorCofins(decimal valorCofins)
        {
            _valorCofins = valorCofins;
            return this;
        }

        public TotalIssqnFacadeFactory SetarValorBaseCalculo(decimal valorBaseCalculo)
        {
            _valorBaseCalculo = valorBaseCalculo;
            return this;
        }

        public TotalIssqnFacadeFactory SetarDataCompetencia(DateTime dataCompetencia)
        {
            _dataCompetencia = dataCompetencia;
            return this;
        }

        public TotalIssqnFacadeFactory SetarValorServicos(decimal valorServicos)
        {
            _valorServicos = valorServicos;
            return this;
        }

        public TotalIssqnFacadeFactory SetarValorIss(decimal valorIss)
        {
            _valorIss = valorIss;
            return this;
        }

        public ITotalISSQNFacade Criar()
        {
            // Only _valorServicos decides: with _valorServicos 0 and _valorIss 12.50 the result is
            // still null, while _valorServicos 100 with every other value zero builds a facade.
            if (_valorServicos == decimal.Zero) return null;
            return new TotalIssqnFacade(_valorPis, _valorCofins, _valorBaseCalculo, _dataCompetencia, _valorServicos, _valorIss);
        }
    }
}
