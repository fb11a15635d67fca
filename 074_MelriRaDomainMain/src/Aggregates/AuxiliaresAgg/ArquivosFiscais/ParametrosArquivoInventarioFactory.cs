/*
 * Builds a ParametrosArquivoInventario through chained setters. Each Setar method writes one
 * private field and returns the same factory, and Criar hands all ten fields plus the inherited Id
 * to the entity constructor in one call. Values never set arrive as defaults, so the three int
 * fields are 0, the bools are false and the enums hold their zero value. Because Criar leaves the
 * fields untouched, one configured factory can produce several instances with the same values.
 */
using MongoDB.Bson;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Inventario.Types;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ArquivosFiscais
{
    public class ParametrosArquivoInventarioFactory : EntityBaseFactory<ParametrosArquivoInventarioFactory>
    {
        /// <summary>
        /// Set only through SetarEmpresaReferencia, which converts the incoming string with
        /// HelperObjectId.TryParseReferencia at call time rather than in Criar.
        /// </summary>
        private ObjectId _EmpresaReferencia;
        /// <summary>
        /// False until the setter is called, so leaving it out of the chain is the same as passing
        /// false.
        /// </summary>
        private bool _GerarEstoqueZeradoOuNegativo;
        private TiposTributacaoInventario _TiposTributacaoInventario;
        private ValorEscriturarInventario _ValorEscriturarInventario;
        private bool _MostrarSomenteProdutosAtivos;
        private Modelo _Modelo;
        /// <summary>
        /// The three int fields accept any value, negatives and zero included, because no range is
        /// checked here.
        /// </summary>
        private int _CodigoEmpresaSistemaContabilidade;
        private int _NumeroLivro;
        private int _NumeroFolha;
        private bool _ImprimirTipoItem;

        public virtual ParametrosArquivoInventarioFactory SetarEmpresaReferencia(string empresaReferencia)
        {
            _EmpresaReferencia = HelperObjectId.TryParseReferencia(empresaReferencia);
            return this;
        }

        public virtual ParametrosArquivoInventarioFactory SetarGerarEstoqueZeradoOuNegativo(bool gerarEstoqueZeradoOuNegativo)
        {
            _GerarEstoqueZeradoOuNegativo = gerarEstoqueZeradoOuNegativo;
            return this;
        }

        public virtual ParametrosArquivoInventarioFactory SetarTiposTributacaoInventario(TiposTributacaoInventario tiposTributacaoInventario)
        {
            _TiposTributacaoInventario = tiposTributacaoInventario;
            return this;
        }

        public virtual ParametrosArquivoInventarioFactory SetarValorEscriturarInventario(ValorEscriturarInventario valorEscriturarInventario)
        {
            _ValorEscriturarInventario = valorEscriturarInventario;
            return this;
        }

        public virtual ParametrosArquivoInventarioFactory SetarMostrarSomenteProdutosAtivos(bool mostrarSomenteProdutosAtivos)
        {
            _MostrarSomenteProdutosAtivos = mostrarSomenteProdutosAtivos;
            return this;
        }

        public virtual ParametrosArquivoInventarioFactory SetarModelo(Modelo modelo)
        {
            _Modelo = modelo;
            return this;
        }

        public virtual ParametrosArquivoInventarioFactory SetarCodigoEmpresaSistemaContabilidade(int codigoEmpresaSistemaContabilidade)
        {
            _CodigoEmpresaSistemaContabilidade = codigoEmpresaSistemaContabilidade;
            return this;
        }

        /// <summary>
        /// Each setter overwrites the previous value, so if it is called more than once before
        /// Criar, the last call wins.
        /// </summary>
        public virtual ParametrosArquivoInventarioFactory SetarNumeroLivro(int numeroLivro)
        {
            _NumeroLivro = numeroLivro;
            return this;
        }

        public virtual ParametrosArquivoInventarioFactory SetarNumeroFolha(int numeroFolha)
        {
            _NumeroFolha = numeroFolha;
            return this;
        }

        public virtual ParametrosArquivoInventarioFactory SetarImprimirTipoItem(bool imprimirTipoItem)
        {
            _ImprimirTipoItem = imprimirTipoItem;
            return this;
        }

        public virtual ParametrosArquivoInventario Criar()
        {
            // The order of arguments must match the ParametrosArquivoInventario constructor. The
            // three consecutive ints share a type, so a swap among them would compile and go
            // unnoticed.
            return new ParametrosArquivoInventario(_EmpresaReferencia,
                                                   _GerarEstoqueZeradoOuNegativo,
                                                   _TiposTributacaoInventario,
                                                   _ValorEscriturarInventario,
                                                   _MostrarSomenteProdutosAtivos,
                                                   _Modelo,
                                                   _CodigoEmpresaSistemaContabilidade,
                                                   _NumeroLivro,
                                                   _NumeroFolha,
                                                   _ImprimirTipoItem,
                                                   Id);
        }
    }
}
