/*
 * Collects the values of a Shopee listing one at a time and then builds an Anuncio from them in a
 * single constructor call. Each Setar method stores its argument in a private field and returns
 * the same factory, so calls can be chained in any order. A repeated call overwrites the earlier
 * value, and a field never set reaches Criar with its type's default. The four reference setters
 * convert their string argument to an ObjectId right away through TryParseReferencia. Criar reads
 * the current state without clearing it, so one factory can produce several listings, each
 * carrying every value set so far.
 */
using System.Collections.Generic;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.ShopeesAgg
{
    public class AnuncioFactory : FactoryEntityBase<AnuncioFactory>
    {
        /// <summary>
        /// Listing data held until Criar; none of these fields is checked or read anywhere else in
        /// the factory.
        /// </summary>
        private long _idShopee;
        private string _titulo;
        private int _idMarca;
        private string _descricaoMarca;
        private int _quantidadeDisponivel;
        private decimal _preco;
        private string _categoriaId;
        private string _categoriaDescricao;
        private string _tipoAnuncioId;
        private string _tipoAnuncioDescricao;
        private string _descricao;
        /// <summary>
        /// Holds the enum's zero value unless SetarStatus is called.
        /// </summary>
        private StatusAnuncioShopee _status;
        private string _codigoInterno;
        private string _nomeFamilia;
        private string _permalink;
        private string _alertasShopee;
        private bool _possuiGrade;
        private bool _deletado;
        private bool _sobEncomenda;
        private bool _utilizarInformacaoCadastroSincronismo;
        /// <summary>
        /// These four hold values already converted to ObjectId; only the string form passes
        /// through the setters, and the conversion happens at set time, not in Criar.
        /// </summary>
        private ObjectId _empresaReferencia;
        private ObjectId _produtoServicoEmpresaReferencia;
        private ObjectId _kitReferencia;
        private ObjectId _produtoServicoEmpresaPrecoReferencia;
        private string _produtoServicoEmpresaDescricao;
        private string _produtoServicoEmpresaCodigoBarras;
        /// <summary>
        /// Collection fields keep the caller's sequence reference as given; the factory neither
        /// copies nor enumerates it, so a lazily evaluated sequence reaches Anuncio unevaluated by
        /// this class.
        /// </summary>
        private IEnumerable<Atributo> _atributos;
        private Dimencoes _dimensoes;
        private int _diasParaEnvio;
        private IEnumerable<Logistica> _logistica;
        private IEnumerable<ImagemAnuncio> _imagens;
        private IEnumerable<Wholesale> _wholesale;
        /// <summary>
        /// The three TabelaMedidas fields are set independently; nothing here ties the id to the
        /// image values.
        /// </summary>
        private long _idModeloTabelaMedidas;
        private string _idImagemTabelaMedidas;
        private string _urlImagemTabelaMedidas;
        private IEnumerable<Model> _variacoes;
        private string _condicao;
        private string _videoUrl;
        private string _thumbnailUrl;
        private string _videoUploadId;

        /// <summary>
        /// Every setter has this shape: assign the field, then return this so the next Setar call
        /// or Criar can be chained on the result.
        /// </summary>
        public virtual AnuncioFactory SetarIdShopee(long idShopee)
        {
            _idShopee = idShopee;

            return this;
        }

        public virtual AnuncioFactory SetarAlertasShopee(string alertasShopee)
        {
            _alertasShopee = alertasShopee;

            return this;
        }

        public virtual AnuncioFactory SetarPossuiGrade(bool possuigrade)
        {
            _possuiGrade = possuigrade;

            return this;
        }

        public virtual AnuncioFactory SetarTitulo(string titulo)
        {
            _titulo = titulo;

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

        public virtual AnuncioFactory SetarQuantidadeDisponivel(int quantidadeDisponivel)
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

        public virtual AnuncioFactory SetarCondicao(string condicao)
        {
            _condicao = condicao;

            return this;
        }

        public virtual AnuncioFactory SetarVideoUrl(string videoUrl)
        {
            _videoUrl = videoUrl;

            return this;
        }


        public virtual AnuncioFactory SetarThumbnailUrl(string thumbnailUrl)
        {
            _thumbnailUrl = thumbnailUrl;

            return this;
        }


        public virtual AnuncioFactory SetarVideoUploadId(string videoUploadId)
        {
            _videoUploadId = videoUploadId;

            return this;
        }

        /// <summary>
        /// Passing null leaves _wholesale null, the same result as never calling the setter.
        /// </summary>
        public virtual AnuncioFactory SetarWholesale(IEnumerable<Wholesale> wholesale)
        {
            _wholesale = wholesale;

            return this;
        }

        public virtual AnuncioFactory SetarVariacoes(IEnumerable<Model> variacoes)
        {
            _variacoes = variacoes;

            return this;
        }

        public virtual AnuncioFactory SetarDimencoes(Dimencoes dimencoes)
        {
            _dimensoes = dimencoes;

            return this;
        }

        public virtual AnuncioFactory SetarSobEncomenda(bool sobEncomenda)
        {
            _sobEncomenda = sobEncomenda;

            return this;
        }

        public virtual AnuncioFactory SetarDiasParaEnvio(int diasParaEnvio)
        {
            _diasParaEnvio = diasParaEnvio;

            return this;
        }

        public virtual AnuncioFactory SetarLogistica(IEnumerable<Logistica> logistica)
        {
            _logistica = logistica;

            return this;
        }

        public virtual AnuncioFactory SetarImagens(IEnumerable<ImagemAnuncio> imagens)
        {
            _imagens = imagens;

            return this;
        }

        public virtual AnuncioFactory SetarStatus(StatusAnuncioShopee status)
        {
            _status = status;

            return this;
        }

        /// <summary>
        /// Conversion happens here rather than in Criar, so whatever TryParseReferencia returns for
        /// this input, including for text it cannot parse, is what Criar passes on.
        /// </summary>
        public virtual AnuncioFactory SetarProdutoServicoEmpresaReferencia(string produtoServicoEmpresaReferencia)
        {
            _produtoServicoEmpresaReferencia = produtoServicoEmpresaReferencia.TryParseReferencia();

            return this;
        }

        public virtual AnuncioFactory SetarKitReferencia(string kitReferencia)
        {
            _kitReferencia = kitReferencia.TryParseReferencia();

            return this;
        }

        public virtual AnuncioFactory SetarProdutoServicoEmpresaPrecoReferencia(string produtoServicoEmpresaPrecoReferencia)
        {
            _produtoServicoEmpresaPrecoReferencia = produtoServicoEmpresaPrecoReferencia.TryParseReferencia();

            return this;
        }

        public virtual AnuncioFactory SetarProdutoServicoEmpresaDescricao(string produtoServicoEmpresaDescricao)
        {
            _produtoServicoEmpresaDescricao = produtoServicoEmpresaDescricao;

            return this;
        }

        public virtual AnuncioFactory SetarProdutoServicoEmpresaCodigoBarras(string produtoServicoEmpresaCodigoBarras)
        {
            _produtoServicoEmpresaCodigoBarras = produtoServicoEmpresaCodigoBarras;

            return this;
        }

        public virtual AnuncioFactory SetarDescricao(string descricao)
        {
            _descricao = descricao;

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
            _empresaReferencia = empresaReferencia.TryParseReferencia();

            return this;
        }

        public virtual AnuncioFactory SetarAtributos(IEnumerable<Atributo> atributos)
        {
            _atributos = atributos;

            return this;
        }

        public virtual AnuncioFactory SetarIdMarca(int idMarca)
        {
            _idMarca = idMarca;

            return this;
        }

        public virtual AnuncioFactory SetarDescricaoMarca(string descricaoMarca)
        {
            _descricaoMarca = descricaoMarca;

            return this;
        }

        public virtual AnuncioFactory SetarCodigoInterno(string codigoInterno)
        {
            _codigoInterno = codigoInterno;

            return this;
        }

        public virtual AnuncioFactory SetarUtilizarInformacaoCadastroSincronismo(bool utilizarInformacaoCadastroSincronismo)
        {
            _utilizarInformacaoCadastroSincronismo = utilizarInformacaoCadastroSincronismo;

            return this;
        }

        public virtual AnuncioFactory SetarIdModeloTabelaMedidas(long idModeloTabelaMedidas)
        {
            _idModeloTabelaMedidas = idModeloTabelaMedidas;

            return this;
        }

        public virtual AnuncioFactory SetarIdImagemTabelaMedidas(string idImagemTabelaMedidas)
        {
            _idImagemTabelaMedidas = idImagemTabelaMedidas;

            return this;
        }

        public virtual AnuncioFactory SetarUrlImagemTabelaMedidas(string urlImagemTabelaMedidas)
        {
            _urlImagemTabelaMedidas = urlImagemTabelaMedidas;

            return this;
        }

        /// <summary>
        /// Builds a new Anuncio from the current field values plus Ativo, Versao and Id, which this
        /// class does not declare and so come from FactoryEntityBase. The factory state is left
        /// untouched, so two calls yield two separate objects with the same data.
        /// </summary>
        public virtual Anuncio Criar()
        {
            // Arguments are positional and follow the Anuncio constructor's parameter order, not
            // the field declaration order: _codigoInterno comes first, and _kitReferencia comes
            // before _produtoServicoEmpresaReferencia. Many neighbouring arguments are strings, so
            // a swapped pair still compiles. A new field must go in at the matching position both
            // here and in the constructor.
            return new Anuncio(_codigoInterno, _idShopee, _alertasShopee, _possuiGrade, _titulo, _nomeFamilia, _categoriaDescricao, _categoriaId,
                _preco, _quantidadeDisponivel, _tipoAnuncioDescricao, _tipoAnuncioId, _dimensoes, _sobEncomenda, _diasParaEnvio, _logistica, _condicao, _videoUrl, _thumbnailUrl, _videoUploadId,
                _wholesale, _variacoes, _descricao, _imagens, _status, _kitReferencia, _produtoServicoEmpresaReferencia, 
                _produtoServicoEmpresaPrecoReferencia, _produtoServicoEmpresaDescricao, _produtoServicoEmpresaCodigoBarras, _deletado, 
                _permalink, _empresaReferencia, _atributos, _idMarca, _descricaoMarca, _utilizarInformacaoCadastroSincronismo, _idModeloTabelaMedidas, 
                _idImagemTabelaMedidas, _urlImagemTabelaMedidas, Ativo, Versao, Id);
        }

    }
}
