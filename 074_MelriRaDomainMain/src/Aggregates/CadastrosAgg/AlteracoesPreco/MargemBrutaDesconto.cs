using System;
using System.Runtime.CompilerServices;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.AlteracoesPreco
{
    /// <summary>
    /// Esta alteração de preco é utilizada para calcular os descontos aplicados
    /// em um produto. A alteração de preco utilizará o valor de venda da tabela
    /// do produto como valor base.
    /// </summary>
    public class MargemBrutaDesconto : MargemBruta
    {
        #region Construtores

        /// <summary>
        /// Construtor customizado.
        /// </summary>
        /// <param name="descricao">Descrição do percentual adicional.</param>
        /// <param name="percentual">Percentual adicional em cima do valor base.</param>
        /// <param name="valorBase">Valor base para o cálculo da alteração de preço.</param>
        /// <param name="ativo">Informe <c>true</c> se a alteração de preço estiver ativa; caso contrário, <c>false</c>.</param>
        /// <param name="versao">Versão da entidade.</param>
        /// <param name="id">Id da entidade.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MargemBrutaDesconto(string descricao, decimal percentual, decimal valorBase, bool ativo = true, TimeSpan versao = default(TimeSpan), MongoDB.Bson.ObjectId id = default(MongoDB.Bson.ObjectId)) : 
        base(descricao, percentual, valorBase, ativo, versao, id)
        {
            
        }
        
        #endregion

        #region Métodos de acesso

        /// <summary>
        /// Método utilizado para realizar o cálculo do preço de venda.
        /// Antes de utilizar este método adicione o valor base com o método <see cref="MelriRa.Domain.Main.Aggregates.CadastrosAgg.AlteracoesPreco.AlteracaoPreco.DefinirValorBase(decimal)"/>.
        /// </summary>
        /// <returns>Retorna o valor de desconto em cima do valor base.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override decimal Calcular()
        {
            // CalcularBase is not shown here, so the result is whatever ValorBase minus
            // CalcularBase(ValorBase) yields, rounded to two decimal places. The rounding is
            // applied once, to the difference, not to each term separately. If CalcularBase
            // returns more than ValorBase, the result is negative.
            return (ValorBase - CalcularBase(ValorBase)).ArredondarParaDuasCasasDecimais();
        }

        #endregion

        #region Métodos para o NHibernate

        /// <summary>
        /// Utilizado apenas pelo NHibernate.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MargemBrutaDesconto()
        {
            
        }

        #endregion
    }
}
