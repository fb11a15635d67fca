/*
 * Adds fuel data to the product history snapshot: an integer CodigoAnp, a biodiesel percentage,
 * the OrigemUfCombustivel value and a fuel card code. All of these can only be changed through
 * protected setters.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Localizacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Marcas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos.OrigensUfCombustivel;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresArredondamentoTruncamento;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresProducaoPropriaTerceiro;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico
{
    public class DerivadoPetroleoHistorico : ProdutoHistorico
    {
        #region Propriedades

        public virtual int CodigoAnp { get; protected set; }

        public virtual decimal PercentualBioDiesel { get; protected set; }

        public virtual OrigemUfCombustivel OrigemUfCombustivel { get; protected set; }

        public virtual string CodigoCartaoCombustivel { get; protected set; }

        #endregion

        /// <summary>
        /// This is the only constructor and it sets nothing, so the four properties start at zero
        /// or null.
        /// </summary>
        public DerivadoPetroleoHistorico() { }
    }
}
