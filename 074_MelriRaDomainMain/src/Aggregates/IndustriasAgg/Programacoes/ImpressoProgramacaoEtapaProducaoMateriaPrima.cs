/*
 * Flattens one technical-sheet raw material into plain strings and decimals for the printed
 * schedule. ImpressoProgramacaoEtapaProducao creates one of these per planned material of a step.
 * Values are read once at construction, so later changes to the source MateriaPrima do not show
 * here.
 */
using System.Runtime.CompilerServices;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.FichasTecnica;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.IndustriasAgg.Programacoes
{
    public class ImpressoProgramacaoEtapaProducaoMateriaPrima
    {
        public virtual string ProdutoReferencia { [MethodImpl(MethodImplOptions.NoInlining)] get; }
        public virtual string Descricao { [MethodImpl(MethodImplOptions.NoInlining)] get; }
        public virtual string UnidadeMedida { [MethodImpl(MethodImplOptions.NoInlining)] get; }
        public virtual decimal Quantidade { [MethodImpl(MethodImplOptions.NoInlining)] get; }
        public virtual decimal QuantidadeFalta { [MethodImpl(MethodImplOptions.NoInlining)] get; }
        public virtual decimal QuantidadeDisponivel { [MethodImpl(MethodImplOptions.NoInlining)] get; }
        public virtual decimal QuantidadeNecessaria { [MethodImpl(MethodImplOptions.NoInlining)] get; }
        public virtual string Localizacao { [MethodImpl(MethodImplOptions.NoInlining)] get; }

        /// <summary>
        /// All strings stay null and all quantities stay zero.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ImpressoProgramacaoEtapaProducaoMateriaPrima()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ImpressoProgramacaoEtapaProducaoMateriaPrima(MateriaPrima materiaPrima)
        {
            ProdutoReferencia = materiaPrima.ProdutoReferencia.ToString();
            Descricao = materiaPrima.Descricao;
            UnidadeMedida = materiaPrima.UnidadeMedida;
            // The four quantities are copied as given, and none is recomputed from the others
            // here.
            Quantidade = materiaPrima.Quantidade;
            QuantidadeFalta = materiaPrima.QuantidadeFalta;
            QuantidadeDisponivel = materiaPrima.QuantidadeDisponivel;
            QuantidadeNecessaria = materiaPrima.QuantidadeNecessaria;
            // A null anywhere along the chain gives an empty string: no company product, a null
            // conversion result or no location. As a result, Localizacao is never null after this
            // constructor.
            Localizacao = materiaPrima.ProdutoServicoEmpresa?.To<ProdutoEmpresa>()?.Localizacao?.Descricao.ToStringEmptyWhenNull() ?? string.Empty;
        }
    }
}
