using System;
using MongoDB.Bson;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto
{
    /// <summary>
    /// Fábrica para a entidade CentroCusto
    /// </summary>
    public class CentroCustoFactory : FactoryEntityTreeBase<CentroCustoFactory>
    {
        /// <summary>
        /// Alerta para caso parcela será inserida manualmente
        /// </summary>
        private Boolean _alertarNaoPermitidoParcelaManual;

        /// <summary>
        /// Código contábil
        /// </summary>
        private String _codigoContabil;

        /// <summary>
        /// Seta se desejar alerta caso parcela será inserida manualmente
        /// </summary>
        public virtual CentroCustoFactory SetarAlertarNaoPermitidoParcelaManual(Boolean alertarNaoPermitidoParcelaManual)
        {
            // Returns the same factory so setters can be chained. Left unset, the flag stays
            // false, so the built cost centre gives no warning for manual instalments.
            _alertarNaoPermitidoParcelaManual = alertarNaoPermitidoParcelaManual;
            return this;
        }

        /// <summary>
        /// Seta o código contábil para o CentroCusto a ser criado
        /// </summary>
        public virtual CentroCustoFactory SetarCodigoContabil(String codigoContabil)
        {
            // Left unset, the accounting code stays null in the built entity; nothing here checks
            // for empty or duplicate codes.
            _codigoContabil = codigoContabil;
            return this;
        }

        /// <summary>
        /// Cria uma instância de CentroCusto com todos os valores setados previamente
        /// </summary>
        public virtual CentroCusto Criar()
        {
            // Each call builds a new instance from the values held so far, so one factory
            // configured once can produce several equal cost centres. The tree fields come from
            // the base factory.
            return new CentroCusto(_descricao, _alertarNaoPermitidoParcelaManual, _codigoContabil, 
                _codigoUnico, _codigoUnicoAntecessor, Ativo, Versao, Id);
        }
    }
}
