using System.Runtime.CompilerServices;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.AlteracoesPreco
{
    /// <summary>
    /// Entidade de domínio Markup. 
    /// </summary>
    public class Markup : AlteracaoPreco
    {
        #region Variáveis locais
        
        /// <summary>
        /// Percentual do ICMS
        /// </summary>
        private decimal _percentualImposto;

        /// <summary>
        /// Percentual da comissão
        /// </summary>
        private decimal _percentualComissao;

        /// <summary>
        /// Percentual de Custo Fixo
        /// </summary>
        private decimal _percentualCustoFixo;

        #endregion

        #region Propriedades

        /// <summary>
        /// Percentual do Imposto
        /// </summary>
        public virtual decimal PercentualImposto
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _percentualImposto; }
            // The setter is protected, so only this class, subclasses or a persistence proxy can
            // change the tax percentage. Indice reads it directly.
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set { _percentualImposto = value; }
        }

        /// <summary>
        /// Percentual da Comissão. Não pode ser menor que zero.
        /// </summary>
        /// <value>O percentual da comissão.</value>
        public virtual decimal PercentualComissao
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _percentualComissao; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set { _percentualComissao = value; }
        }

        /// <summary>
        /// Percentual do Custo Fixo. Não pode ser menor que zero.
        /// </summary>
        /// <value>O percentual do Custo Fixo</value>
        public virtual decimal PercentualCustoFixo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _percentualCustoFixo; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set { _percentualCustoFixo = value; }
        }

        /// <summary>
        /// Indice para o calculo do Markup. Esta propriedade é calculada em tempo de execução.
        /// </summary>
        /// <value>O índice.</value>
        public virtual decimal Indice
        {
            // Percentual, PercentualImposto, PercentualComissao and PercentualCustoFixo are summed
            // as whole percentages and turned into a fraction of one. For example, 10 + 18 + 5 + 7
            // = 40 gives (100 - 40) / 100 = 0.60. The value is recomputed on every read and never
            // stored.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return (100M - (Percentual + PercentualImposto + PercentualComissao + PercentualCustoFixo)) / 100; }
        }
        
        #endregion

        #region Métodos de acesso

        /// <summary>
        /// Método utilizado para realizar o calculo do preço de venda.
        /// </summary>
        /// <returns>Retorna o valor de preço calculado.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override decimal Calcular()
        {
            // Dividing by Indice grosses the base value up so that the percentages come out of the
            // sale price. Example: a base of 60 with percentages totalling 40 gives Indice 0.60
            // and a price of 100.00. If the percentages total exactly 100, Indice is zero and the
            // division throws DivideByZeroException. Above 100, Indice is negative and so is the
            // price.
            return (ValorBase / Indice).ArredondarParaDuasCasasDecimais();
        }
        #endregion

        #region Construtores
        /// <summary>
        /// Utilizado apenas pelo NHibernate.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Markup()
        {
        }
        #endregion
    }
}
