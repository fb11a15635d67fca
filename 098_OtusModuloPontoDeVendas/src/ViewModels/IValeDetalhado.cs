using System.Collections.Generic;
using Otus.Modulo.PontoDeVendas.Aggregates;

namespace Otus.Modulo.PontoDeVendas.ViewModels
{
    /// <summary>
    /// Interface que refere-se a necessidade do pagamento vale detalhe.
    /// </summary>
    public interface IValeDetalhado : IItemPagamento
    {
        /// <summary>
        /// Método responsável por adicionar tipo de vale.
        /// </summary>
        /// <param name="tipoDeVale">Tipo de vale a ser adicionado.</param>
        void Adicionar(TipoDeVale tipoDeVale);

        /// <summary>
        /// Valor pago.
        /// </summary>
        decimal ValorPago { get; }

        /// <summary>
        /// Método que calcula o valor pago.
        /// </summary>
        /// <param name="valorInformado">Valor informado pelo operador.</param>
        /// <param name="valorRestante">Valor restante.</param>
        void CalcularValorPago(decimal valorInformado, decimal valorRestante);

        /// <summary>
        /// Propriedade responsável por retornas tipos de vale.
        /// </summary>
        IList<TipoDeVale> TiposDeVale { get; }
    }
}
