using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.PostosCombustiveis;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco;
using MongoDB.Bson;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.PostosCombustiveis
{
    /// <summary>
    /// A builder for the entity <see cref="Bico"/>
    /// </summary>
    public class BicoBuilder : FactoryEntityBase<BicoBuilder>
    {
        /// <summary>
        /// These fields start at their defaults, so calling Criar without a setter fails the checks
        /// in the Bico constructor: an empty company, number 0, a null code or product.
        /// </summary>
        private ObjectId mEmpresaReferencia;

        private int mNumero;

        private string mBicoConcentrador;

        private int mPosicaoRetorno;

        private ProdutoServicoEmpresa mProdutoEmpresa;

        private TabelaPreco mTabelaPreco;

        /// <summary>
        /// Sets the value of <see cref="Bico.EmpresaReferencia"/> to the <paramref name="empresaReferencia" />
        /// </summary>
        /// <param name="empresaReferencia">The value to be setted</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual BicoBuilder SetarEmpresaReferencia(string empresaReferencia)
        {
            // ObjectId.Parse throws on text that is not a valid ObjectId, so the error surfaces
            // here and not in Criar.
            mEmpresaReferencia = ObjectId.Parse(empresaReferencia);
            return this;
        }
        
        /// <summary>
        /// Sets the value of <see cref="Bico.Numero"/> to the <paramref name="numero" />
        /// </summary>
        /// <param name="numero">The value to be setted</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual BicoBuilder SetarNumero(int numero)
        {
            // Not checked here; the Bico constructor rejects values of zero or less.
            mNumero = numero;
            return this;
        }
        
        /// <summary>
        /// Sets the value of <see cref="Bico.BicoConcentrador"/> to the <paramref name="bicoConcentrador" />
        /// </summary>
        /// <param name="bicoConcentrador">The value to be setted</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual BicoBuilder SetarBicoConcentrador(string bicoConcentrador)
        {
            // Not checked here; the Bico constructor rejects an empty code.
            mBicoConcentrador = bicoConcentrador;
            return this;
        }
        
        /// <summary>
        /// Sets the value of <see cref="Bico.PosicaoRetorno"/> to the <paramref name="posicaoRetorno" />
        /// </summary>
        /// <param name="posicaoRetorno">The value to be setted</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual BicoBuilder SetarPosicaoRetorno(int posicaoRetorno)
        {
            // Not checked here; the Bico constructor rejects values of zero or less.
            mPosicaoRetorno = posicaoRetorno;
            return this;
        }
        
        
        /// <summary>
        /// Sets the value of <see cref="Bico.ProdutoEmpresa"/> to the <paramref name="produtoEmpresa" />
        /// </summary>
        /// <param name="produtoEmpresa">The value to be setted</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual BicoBuilder SetarProdutoEmpresa(ProdutoServicoEmpresa produtoEmpresa)
        {
            // Must be a Combustivel product, or Criar throws.
            mProdutoEmpresa = produtoEmpresa;
            return this;
        }
        
        
        /// <summary>
        /// Sets the value of <see cref="Bico.TabelaPreco"/> to the <paramref name="tabelaPreco" />
        /// </summary>
        /// <param name="tabelaPreco">The value to be setted</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual BicoBuilder SetarTabelaPreco(TabelaPreco tabelaPreco)
        {
            // May be left null; the nozzle then has no price table reference.
            mTabelaPreco = tabelaPreco;
            return this;
        }

        /// <summary>
        /// Create a new instance of <see cref="Bico"/>
        /// </summary>
        /// <returns>An instance of <see cref="Bico"/></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Bico Criar() => new Bico(mEmpresaReferencia, mNumero, mBicoConcentrador, mPosicaoRetorno, mProdutoEmpresa, mTabelaPreco, Ativo, Versao, Id);
    }
}
