/*
 * Pairs a tax type with a percentage through a fluent builder: Criar returns an empty instance,
 * ComTributacao and ComPercentual set values on that same object and return it, and Build copies
 * them into a new one.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual
{
    public class TributacaoEcf
    {

        public virtual Tributacao Tributacao { get; protected set; }

        public virtual decimal Percentual { get; protected set; }

        private TributacaoEcf()
        {
        }

        private TributacaoEcf(Tributacao tributacao, decimal percentual)
        {
            Tributacao = tributacao;

            Percentual = percentual;
        }

        public virtual TributacaoEcf ComTributacao(Tributacao tributacao)
        {
            Tributacao = tributacao;

            return this;
        }

        public virtual TributacaoEcf ComPercentual(decimal percentual)
        {
            Percentual = percentual;

            return this;
        }

        public static TributacaoEcf Criar()
        {
            return new TributacaoEcf();
        }

        /// <summary>
        /// Later setter calls on the builder leave the returned copy unchanged.
        /// </summary>
        public virtual TributacaoEcf Build()
        {
            return new TributacaoEcf(Tributacao, Percentual);
        }

        /// <summary>
        /// Gera uma chave a partir da descrição da tributação e do percentual
        /// </summary>
        public virtual string ChaveEcf
        {
            get
            {
                // No separator is added, and the decimal keeps its scale and is formatted with the
                // current culture, so 18.00 follows the description as 18.00 or 18,00.
                return string.Format("{0}{1}", HelperEnum.RetornarDescricao(Tributacao), Percentual);
            }
        }

    }
}
