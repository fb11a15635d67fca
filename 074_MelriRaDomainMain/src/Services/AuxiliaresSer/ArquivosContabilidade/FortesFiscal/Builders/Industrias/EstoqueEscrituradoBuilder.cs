using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ArquivosContabilidade;
using MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosInventario;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.Industrias
{
    /// <summary>
    /// Builds the stock-entry records for the export, one per inventory item. A single shared
    /// instance is reused, so its parameters and delegate stay set from the previous call until
    /// they are replaced.
    /// </summary>
    public class EstoqueEscrituradoBuilder
    {
        private static EstoqueEscrituradoBuilder _instancia;
        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static EstoqueEscrituradoBuilder GetInstance()
        {
            // Created lazily on first use. Every caller gets the same object, so settings made by
            // one caller are seen by the next.
            return _instancia ?? (_instancia = new EstoqueEscrituradoBuilder());
        }
        /// <summary>
        /// Gets or sets the action obter estoque escriturado.
        /// </summary>
        /// <value>
        /// The action obter estoque escriturado.
        /// </value>
        public virtual Func<Inventario> ActionObterEstoqueEscriturado
        {
            [CompilerGenerated]
            [MethodImpl(MethodImplOptions.NoInlining)] get;
            [CompilerGenerated]
            [MethodImpl(MethodImplOptions.NoInlining)] protected set;
        }

        /// <summary>
        /// Gets the parametros.
        /// </summary>
        /// <value>
        /// The parametros.
        /// </value>
        public virtual ParametrosArquivoContabilidade Parametros
        {
            [CompilerGenerated]
            [MethodImpl(MethodImplOptions.NoInlining)] get;
            [CompilerGenerated]
            [MethodImpl(MethodImplOptions.NoInlining)] protected set;
        }

        /// <summary>
        /// COMs the parametros.
        /// </summary>
        /// <param name="parametros">The parametros.</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual EstoqueEscrituradoBuilder ComParametros(ParametrosArquivoContabilidade parametros)
        {
            Parametros = parametros;
            return this;
        }

        /// <summary>
        /// COMs the action obter estoque escriturado.
        /// </summary>
        /// <param name="actionObterEstoqueEscriturado">The action obter estoque escriturado.</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual EstoqueEscrituradoBuilder ComActionObterEstoqueEscriturado(Func<Inventario> actionObterEstoqueEscriturado)
        {
            ActionObterEstoqueEscriturado = actionObterEstoqueEscriturado;
            return this;
        }
        /// <summary>
        /// Builds this instance.
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual IEnumerable<Ecp> Build()
        {
            // The delegate must be set before calling Build and is invoked once per call. Every
            // record takes the same date from this inventory.
            var inventario = ActionObterEstoqueEscriturado();

            // ToList runs the query right away, so the records use the Parametros value current at
            // this call, not a later one. The product code is the Increment part of the item's
            // ObjectId, not the whole id.
            return inventario.Itens.Select(item => Ecp.Criar()
                .ComEstabelecimento(Parametros.FortesFiscal.CodigoEstabelecimento).ComData(inventario.Data).ComProduto(item.ProdutoEmpresa.Id.Increment).ComQuantidade(item.Quantidade).ComUnidadeMedida(item.UnidadeMedida)).ToListEmptyWhenNull();
        }
    }
}
