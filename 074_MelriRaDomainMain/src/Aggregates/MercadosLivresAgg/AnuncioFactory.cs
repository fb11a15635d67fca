/*
 * Collects the values for an Anuncio through chained setter calls and then builds it with one
 * constructor call. Each Setar method writes a single private field and returns the same factory
 * instance, so calls can be chained in any order, and a repeated call overwrites the earlier
 * value. Four setters take reference strings and convert them to ObjectId through
 * HelperObjectId.TryParseReferencia; the rest store their argument as given. Criar reads every
 * field at the moment it runs, adds Ativo, Versao and Id from the base class, and passes them all
 * to the Anuncio constructor.
 */
using System.Collections.Generic;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.MercadosLivresAgg
{
    /// <summary>
    /// Fields start at their type defaults (null for strings and collections, false, zero, default
    /// ObjectId) and keep them unless a setter runs. Criar therefore works without every setter
    /// having been called, and the constructor decides what to do with those defaults.
    /// </summary>
    public class AnuncioFactory : FactoryEntityBase<AnuncioFactory>
    {
        /// <summary>
        /// Builder state holds one field per Anuncio constructor argument. Nothing is validated
        /// here, so Criar receives exactly the value the last setter got.
        /// </summary>
        private string _categoriaDescricao;
        private string _categoriaId;
        private bool _deletado;
        private string _descricao;
        /// <summary>
        /// The four ObjectId fields are written only by the string-taking reference setters, which
        /// parse their input first.
        /// </summary>
        private ObjectId _empresaReferencia;
        private string _idMercadoLivre;
        /// <summary>
        /// Collection fields keep the reference the caller passed; the factory neither copies nor
        /// enumerates it. Changes the caller makes to that collection before Criar runs are part of
        /// what Criar passes on.
        /// </summary>
        private IEnumerable<ImagemAnuncio> _imagens;
        private bool _novo;
        private string _permalink;
        private decimal _preco;
        private string _produtoServicoEmpresaDescricao;
        private ObjectId _produtoServicoEmpresaPrecoReferencia;
        private ObjectId _produtoServicoEmpresaReferencia;
        private ObjectId _kitReferencia;
        private decimal _quantidadeDisponivel;
        private StatusAnuncioMercadoLivre _status;
        private string _tipoAnuncioDescricao;
        private string _tipoAnuncioId;
        private string _titulo;
        private IEnumerable<Atributo> _atributos;
        private string _codigoInterno;
        private string _tipoGarantia;
        private int _tempoGarantia;
        private string _tipoTempoGarantia;
        private bool _utilizarInformacaoCadastroSincronismo;
        private string _nomeFamilia;
        private bool _classificado;
        private bool _possuiGrade;
        private IEnumerable<Variacao> _variacoes;
        private string _atributoVariacaoLinhaId;
        private string _atributoVariacaoColunaId;
        private string _tabelaMedidasId;
        private bool _exigeTabelaMedidas;

        /// <summary>
        /// Like every setter below, this stores the argument and returns this, which allows chains
        /// such as factory.SetarTitulo(t).SetarPreco(p).Criar().
        /// </summary>
        public virtual AnuncioFactory SetarIdMercadoLivre(string idMercadoLivre)
        {
            _idMercadoLivre = idMercadoLivre;

            return this;
        }

        public virtual AnuncioFactory SetarTitulo(string titulo)
        {
            _titulo = titulo;

            return this;
        }

        public virtual AnuncioFactory SetarClassificado(bool classificado)
        {

            _classificado = classificado;

            return this;
        }

        public virtual AnuncioFactory SetarNomeFamilia(string nomeFamilia)
        {
            _nomeFamilia = nomeFamilia;

            return this;
        }

        public virtual AnuncioFactory SetarCategoriaDescricao(string categoriaDescricao)
        {
            _categoriaDescricao = categoriaDescricao;

            return this;
        }

        public virtual AnuncioFactory SetarCategoriaId(string categoriaId)
        {
            _categoriaId = categoriaId;

            return this;
        }

        public virtual AnuncioFactory SetarPreco(decimal preco)
        {
            _preco = preco;

            return this;
        }

        /// <summary>
        /// The quantity is decimal, so fractional values pass through unchanged.
        /// </summary>
        public virtual AnuncioFactory SetarQuantidadeDisponivel(decimal quantidadeDisponivel)
        {
            _quantidadeDisponivel = quantidadeDisponivel;

            return this;
        }

        public virtual AnuncioFactory SetarTipoAnuncioDescricao(string tipoAnuncioDescricao)
        {
            _tipoAnuncioDescricao = tipoAnuncioDescricao;

            return this;
        }

        public virtual AnuncioFactory SetarTipoAnuncioId(string tipoAnuncioId)
        {
            _tipoAnuncioId = tipoAnuncioId;

            return this;
        }

        public virtual AnuncioFactory SetarNovo(bool novo)
        {
            _novo = novo;

            return this;
        }

        public virtual AnuncioFactory SetarDescricao(string descricao)
        {
            _descricao = descricao;

            return this;
        }

        public virtual AnuncioFactory SetarImagens(IEnumerable<ImagemAnuncio> imagens)
        {
            _imagens = imagens;

            return this;
        }

        public virtual AnuncioFactory SetarStatus(StatusAnuncioMercadoLivre status)
        {
            _status = status;

            return this;
        }

        /// <summary>
        /// Stores the result of HelperObjectId.TryParseReferencia rather than the string itself.
        /// SetarKitReferencia, SetarProdutoServicoEmpresaPrecoReferencia and SetarEmpresaReferencia
        /// use the same conversion.
        /// </summary>
        public virtual AnuncioFactory SetarProdutoServicoEmpresaReferencia(string produtoServicoEmpresaReferencia)
        {
            _produtoServicoEmpresaReferencia = HelperObjectId.TryParseReferencia(produtoServicoEmpresaReferencia);

            return this;
        }

        public virtual AnuncioFactory SetarKitReferencia(string kitReferencia)
        {
            _kitReferencia = HelperObjectId.TryParseReferencia(kitReferencia);

            return this;
        }

        public virtual AnuncioFactory SetarProdutoServicoEmpresaPrecoReferencia(string produtoServicoEmpresaPrecoReferencia)
        {
            _produtoServicoEmpresaPrecoReferencia = HelperObjectId.TryParseReferencia(produtoServicoEmpresaPrecoReferencia);

            return this;
        }

        public virtual AnuncioFactory SetarProdutoServicoEmpresaDescricao(string produtoServicoEmpresaDescricao)
        {
            _produtoServicoEmpresaDescricao = produtoServicoEmpresaDescricao;

            return this;
        }

        public virtual AnuncioFactory SetarDeletado(bool deletado)
        {
            _deletado = deletado;

            return this;
        }

        public virtual AnuncioFactory SetarPermalink(string permalink)
        {
            _permalink = permalink;

            return this;
        }

        public virtual AnuncioFactory SetarEmpresaReferencia(string empresaReferencia)
        {
            _empresaReferencia = HelperObjectId.TryParseReferencia(empresaReferencia);

            return this;
        }

        public virtual AnuncioFactory SetarAtributos(IEnumerable<Atributo> atributos)
        {
            _atributos = atributos;

            return this;
        }

        public virtual AnuncioFactory SetarCodigoInterno(string codigoInterno)
        {
            _codigoInterno = codigoInterno;

            return this;
        }

        /// <summary>
        /// The warranty is held in three fields set by three separate setters, and none of them is
        /// checked against the others here.
        /// </summary>
        public virtual AnuncioFactory SetarTipoGarantia(string tipoGarantia)
        {
            _tipoGarantia = tipoGarantia;

            return this;
        }

        public virtual AnuncioFactory SetarTempoGarantia(int tempoGarantia)
        {
            _tempoGarantia = tempoGarantia;

            return this;
        }

        public virtual AnuncioFactory SetarTipoTempoGarantia(string tipoTempoGarantia)
        {
            _tipoTempoGarantia = tipoTempoGarantia;

            return this;
        }

        public virtual AnuncioFactory SetarUtilizarInformacaoCadastroSincronismo(bool utilizarInformacaoCadastroSincronismo)
        {
            _utilizarInformacaoCadastroSincronismo = utilizarInformacaoCadastroSincronismo;

            return this;
        }

        public virtual AnuncioFactory SetarPossuiGrade(bool possuiGrade)
        {
            _possuiGrade = possuiGrade;

            return this;
        }

        /// <summary>
        /// _possuiGrade, _variacoes and the row and column attribute ids are set independently. The
        /// factory does not check that they agree, for example variations supplied while
        /// _possuiGrade is false.
        /// </summary>
        public virtual AnuncioFactory SetarVariacoes(IEnumerable<Variacao> variacoes)
        {
            _variacoes = variacoes;

            return this;
        }

        public virtual AnuncioFactory SetarAtributoVariacaoLinhaId(string atributoVariacaoLinhaId)
        {
            _atributoVariacaoLinhaId = atributoVariacaoLinhaId;

            return this;
        }

        public virtual AnuncioFactory SetarAtributoVariacaoColunaId(string atributoVariacaoColunaId)
        {
            _atributoVariacaoColunaId = atributoVariacaoColunaId;

            return this;
        }

        public virtual AnuncioFactory SetarTabelaMedidasId(string tabelaMedidasId)
        {
            _tabelaMedidasId = tabelaMedidasId;

            return this;
        }

        public virtual AnuncioFactory SetarExigeTabelaMedidas(bool exigeTabelaMedidas)
        {
            _exigeTabelaMedidas = exigeTabelaMedidas;

            return this;
        }

        /// <summary>
        /// Each call builds a new Anuncio from the current fields. The factory keeps its state
        /// afterwards, so reusing the instance for a second Anuncio carries over every field not
        /// set again.
        /// </summary>
        public virtual Anuncio Criar()
        {
            // Arguments are positional and must follow the Anuncio constructor's parameter order,
            // which differs from the field order here (_codigoInterno comes first, _kitReferencia
            // comes before _produtoServicoEmpresaReferencia). Many neighbouring arguments share a
            // type, so swapping, say, _categoriaDescricao and _categoriaId would still compile and
            // store the values in the wrong properties.
            return new Anuncio(
               _codigoInterno,
                _idMercadoLivre,
                _titulo,
                _classificado,
                _nomeFamilia,
                _categoriaDescricao,
                _categoriaId,
                _preco,
                _quantidadeDisponivel,
                _tipoAnuncioDescricao,
                _tipoAnuncioId,
                _novo,
                _descricao,
                _imagens,
                _status,
                _kitReferencia,
                _produtoServicoEmpresaReferencia,
                _produtoServicoEmpresaPrecoReferencia,
                _produtoServicoEmpresaDescricao,
                _deletado,
                _permalink,
                _empresaReferencia,
                _atributos,
                _tipoGarantia,
                _tempoGarantia,
                _tipoTempoGarantia,
                _utilizarInformacaoCadastroSincronismo,
                _possuiGrade,
                _variacoes,
                _atributoVariacaoLinhaId,
                _atributoVariacaoColunaId,
                _tabelaMedidasId,
                _exigeTabelaMedidas,
                Ativo,
                Versao,
                Id
               );
        }
    }
}
