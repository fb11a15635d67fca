/*
 * Fuel origin share for one state, made of an import indicator, an origin state code and a
 * percentage. These are set through the constructor or protected setters. The UfCombustivelProxy
 * property converts the three values into an IUfCombustivelProxy through a fluent factory.
 */
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Model.OrigensUfCombustivel;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos.OrigensUfCombustivel
{
    public class UfCombustivel
    {
        public UfCombustivel(
            int indicadorImportacao,
            int codigoUfOrigem,
            decimal percentualOrigemUf
           )
        {
            IndicadorImportacao = indicadorImportacao;
            CodigoUfOrigem      = codigoUfOrigem;
            PercentualOrigemUf  = percentualOrigemUf;
        }

        public UfCombustivel()
        {
        }

        public virtual int IndicadorImportacao { get; protected set; }

        public virtual int CodigoUfOrigem { get; protected set; }

        public virtual decimal PercentualOrigemUf { get; protected set; }

        /// <summary>
        /// A new proxy is built on each read from the current property values, so two reads return
        /// separate instances.
        /// </summary>
        public virtual IUfCombustivelProxy UfCombustivelProxy =>
            FluentFactory<UfCombustivelProxyFactory>.Init()
            .SetarIndicadorImportacao(IndicadorImportacao)
            .SetarCodigoUfOrigem(CodigoUfOrigem)
            .SetarPercentualUfOrigem(PercentualOrigemUf)
            .Criar();
    }
}
