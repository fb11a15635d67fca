/*
 * Anuncio holds one Shopee listing stored in the "AnunciosShopee" collection: its listing data,
 * the company, product, price and kit it is linked to by ObjectId, and a set of search terms kept
 * by the base Entity. The full constructor assigns every property, forwards the active flag,
 * version and id to the base, and then seeds the search terms from the title words, the category
 * description words and the Shopee id. Properties have protected setters, so only this class and
 * subclasses can change them. After such changes, RecriarInformacoesPesquisa clears the search
 * terms and rebuilds them through AdicionarInformacoesPesquisa from the current property values.
 */
using System;
using System.Collections.Generic;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.ShopeesAgg
{
    /// <summary>
    /// Entidade de domínio que representa um Anuncio
    /// Obs: usado somente na integração shope
    /// </summary>
    [CollectionName("AnunciosShopee")]
    public class Anuncio : Entity, IEntityEmpresa
    {
        /// <summary>
        /// The last three parameters are optional and go straight to the base Entity constructor.
        /// Every other argument is stored unchanged, with no validation of ranges, nulls or empty
        /// collections. Search terms are added only after all properties are set.
        /// </summary>
        public Anuncio(string produtoServicoCodigoInterno, long idShopee, string alertasShopee, bool possuiGrade, string titulo, string nomeFamilia, string categoriaDescricao, string categoriaId, decimal preco, int quantidadeDisponivel, string tipoAnuncioDescricao, string tipoAnuncioId, Dimencoes dimencoes, bool sobEncomenda, int diasParaEnvio, IEnumerable<Logistica> logistica, string condicao, string videoUrl, string thumbnailUrl, string videoUploadId, IEnumerable<Wholesale> wholesale, IEnumerable<Model> variacoes, string descricao, IEnumerable<ImagemAnuncio> imagens, StatusAnuncioShopee status, ObjectId kitReferencia, ObjectId produtoServicoEmpresaReferencia, ObjectId produtoServicoEmpresaPrecoReferencia, string produtoServicoEmpresaDescricao, string produtoServicoEmpresaCodigoBarras, bool deletado, string permalink, ObjectId empresaReferencia, IEnumerable<Atributo> atributos, int idMarca, string descricaoMarca, bool utilizarInformacaoCadastroSincronismo, long idModeloTabelaMedidas, string idImagemTabelaMedidas, string urlImagemTabelaMedidas, bool ativo = true, TimeSpan versao = new TimeSpan(), ObjectId id = new ObjectId()) : base(ativo, versao, id)
        {

            this.ProdutoServicoCodigoInterno = produtoServicoCodigoInterno;
            this.IdShopee = idShopee;
            this.AlertasShopee = alertasShopee;
            this.PossuiGrade = possuiGrade;

            this.Titulo = titulo;
            this.NomeFamilia = nomeFamilia;
            this.CategoriaDescricao = categoriaDescricao;
            this.CategoriaId = categoriaId;
            this.Preco = preco;

            this.QuantidadeDisponivel = quantidadeDisponivel;

            this.TipoAnuncioDescricao = tipoAnuncioDescricao;
            this.Dimencoes = dimencoes;

            this.SobEncomenda = sobEncomenda;
            this.DiasParaEnvio = diasParaEnvio;

            this.Logistica = logistica;

            this.TipoAnuncioId = tipoAnuncioId;

            this.Condicao = condicao;
            this.VideoUrl = videoUrl;
            this.ThumbnailUrl = thumbnailUrl;
            this.VideoUploadId = videoUploadId;
            this.Wholesale = wholesale;

            this.Variacoes = variacoes;
            this.Descricao = descricao;
            this.Imagens = imagens;
            this.Status = status;

            this.KitReferencia = kitReferencia;
            this.ProdutoServicoEmpresaReferencia = produtoServicoEmpresaReferencia;

            this.ProdutoServicoEmpresaPrecoReferencia = produtoServicoEmpresaPrecoReferencia;
            this.ProdutoServicoEmpresaDescricao = produtoServicoEmpresaDescricao;
            this.ProdutoServicoEmpresaCodigoBarras = produtoServicoEmpresaCodigoBarras;
            this.Deletado = deletado;

            this.Permalink = permalink;

            this.EmpresaReferencia = empresaReferencia;

            this.Atributos = atributos;

            this.IdMarca = idMarca;
            this.DescricaoMarca = descricaoMarca;

            this.UtilizarInformacaoCadastroSincronismo = utilizarInformacaoCadastroSincronismo;

            this.IdModeloTabelaMedidas = idModeloTabelaMedidas;
            this.IdImagemTabelaMedidas = idImagemTabelaMedidas;
            this.UrlImagemTabelaMedidas = urlImagemTabelaMedidas;

            //Informações Pesquisa
            this.AdicionarInformacaoPesquisa(HelperString.ToStringEmptyWhenNull(titulo).Split());
            // Split() with no arguments splits on whitespace, so a title such as "Camiseta Azul P"
            // adds the three terms "Camiseta", "Azul" and "P". These three calls repeat the steps
            // of AdicionarInformacoesPesquisa, so any change to the search terms has to be made in
            // both places.
            this.AdicionarInformacaoPesquisa(HelperString.ToStringEmptyWhenNull(categoriaDescricao).Split());
            // The Shopee id is added as its decimal text, so an IdShopee of 123456 adds the single
            // term "123456".
            this.AdicionarInformacaoPesquisa(this.IdShopee.ToString());
        }

        /// <summary>
        /// Builds an instance with every property at its default and adds no search terms. Nothing
        /// is indexed until RecriarInformacoesPesquisa runs.
        /// </summary>
        public Anuncio()
        {
        }

        /// <summary>
        /// Propriedade usada principalmente para servir de indice para pesquisa rapida no mongo.
        /// </summary>
        [Index("EmpresaReferencia")]
        public virtual ObjectId EmpresaReferencia { get; protected set; }

        public virtual string Condicao { get; protected set; }
        public virtual string VideoUrl { get; protected set; }
        public virtual string ThumbnailUrl { get; protected set; }
        public virtual string VideoUploadId { get; protected set; }
        /// <summary>
        /// This and the other IEnumerable properties hold the reference passed to the constructor.
        /// The constructor does not copy or materialize them.
        /// </summary>
        public virtual IEnumerable<Wholesale> Wholesale { get; protected set; }

        public virtual IEnumerable<Model> Variacoes { get; protected set; }
        public virtual bool Deletado { get; protected set; }
        /// <summary>
        /// IdShopee is one of the three inputs to the search terms. After it changes,
        /// RecriarInformacoesPesquisa must run so that the stored term matches the new value.
        /// </summary>
        public virtual long IdShopee { get; protected set; }

        public virtual string AlertasShopee { get; protected set; }

        public virtual bool PossuiGrade { get; protected set; }

        /// <summary>
        /// The words of the title feed the search terms, so a change to Titulo leaves the old words
        /// in place until the search terms are rebuilt.
        /// </summary>
        public virtual string Titulo { get; protected set; }

        public virtual string NomeFamilia { get; protected set; }

        public virtual string Descricao { get; protected set; }

        /// <summary>
        /// Like Titulo, each whitespace-separated word of this description becomes a search term.
        /// </summary>
        public virtual string CategoriaDescricao { get; protected set; }

        public virtual string CategoriaId { get; protected set; }

        public virtual string TipoAnuncioDescricao { get; protected set; }

        public virtual string TipoAnuncioId { get; protected set; }

        public virtual Dimencoes Dimencoes { get; protected set; }

        public virtual bool SobEncomenda { get; protected set; }

        public virtual int DiasParaEnvio { get; protected set; }

        public virtual IEnumerable<Logistica> Logistica { get; protected set; }

        public virtual string Permalink { get; protected set; }

        public virtual decimal Preco { get; protected set; }

        public virtual int QuantidadeDisponivel { get; protected set; }

        public virtual StatusAnuncioShopee Status { get; protected set; }

        public virtual string ProdutoServicoCodigoInterno { get; protected set; }

        public virtual string ProdutoServicoEmpresaDescricao { get; protected set; }

        public virtual string ProdutoServicoEmpresaCodigoBarras { get; protected set; }

        public virtual ObjectId KitReferencia { get; protected set; }

        public virtual ObjectId ProdutoServicoEmpresaReferencia { get; protected set; }

        public virtual ObjectId ProdutoServicoEmpresaPrecoReferencia { get; protected set; }

        public virtual IEnumerable<ImagemAnuncio> Imagens { get; protected set; }

        public virtual IEnumerable<Atributo> Atributos { get; protected set; }

        public virtual int IdMarca { get; protected set; }

        public virtual string DescricaoMarca { get; protected set; }

        public virtual bool UtilizarInformacaoCadastroSincronismo { get; protected set; }

        public virtual long IdModeloTabelaMedidas { get; protected set; }

        public virtual string IdImagemTabelaMedidas { get; protected set; }

        public virtual string UrlImagemTabelaMedidas { get; protected set; }

        /// <summary>
        /// Builds the search terms from the current Titulo, CategoriaDescricao and IdShopee. The
        /// method is virtual, so an override changes what RecriarInformacoesPesquisa produces but
        /// not what the full constructor adds, because the constructor makes its own calls.
        /// </summary>
        protected virtual void AdicionarInformacoesPesquisa()
        {
            //Titulo
            this.AdicionarInformacaoPesquisa(HelperString.ToStringEmptyWhenNull(this.Titulo).Split());

            //Categoria Descricao:
            this.AdicionarInformacaoPesquisa(HelperString.ToStringEmptyWhenNull(this.CategoriaDescricao).Split());

            //Id Shopee
            this.AdicionarInformacaoPesquisa(this.IdShopee.ToString());

        }

        /// <summary>
        /// Usado para sempre gerar novamente as informações de pesquisa depois de update. 
        /// Obs: as informações de pesquisa devem ser recriadas sempre depois de inseridas, para evitar duplicidade.
        /// </summary>
        /// <returns></returns>
        public virtual Anuncio RecriarInformacoesPesquisa()
        {
            //Limpar Informações Pesquisa
            this.LimparInformacoesPesquisa();

            //Reiniciar Informações Pesquisa
            this.AdicionarInformacoesPesquisa();

            // Returns the same instance so that callers can chain the rebuild with other calls.
            // Clearing has to come before adding here, or a second rebuild would add every term
            // again.
            return this;
        }

    }
}
