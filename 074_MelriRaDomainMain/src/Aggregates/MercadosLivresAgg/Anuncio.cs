namespace MelriRa.Domain.Main.Aggregates.MercadosLivresAgg
{
    using System.Collections.Generic;
    using MongoDB.Bson;
    using MelriRa.Domain.Core;
    using MelriRa.Infrastructure.Crosscutting.Attribute;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Data.Core.Interfaces;
    using MelriRa.Infrastructure.Crosscutting.Enum;

    /// <summary>
    /// Stored in the AnunciosMercadoLivre collection. Each ad belongs to one company through
    /// EmpresaReferencia.
    /// </summary>
    [CollectionName("AnunciosMercadoLivre")]
    public class Anuncio : Entity, IEntityEmpresa
    {
        public Anuncio(string produtoServicoCodigoInterno, string idMercadoLivre, string titulo, bool classificado, string nomeFamilia, string categoriaDescricao, string categoriaId, decimal preco, decimal quantidadeDisponivel, string tipoAnuncioDescricao, string tipoAnuncioId, bool novo, string descricao, IEnumerable<ImagemAnuncio> imagens, StatusAnuncioMercadoLivre status, ObjectId kitReferencia, ObjectId produtoServicoEmpresaReferencia, ObjectId produtoServicoEmpresaPrecoReferencia, string produtoServicoEmpresaDescricao, bool deletado, string permalink,
            ObjectId empresaReferencia, IEnumerable<Atributo> atributos, string tipoGarantia, int tempoGarantia, string tipoTempoGarantia, bool utilizarInformacaoCadastroSincronismo,
            bool possuiGrade, IEnumerable<Variacao> variacoes, string atributoVariacaoLinhaId, string atributoVariacaoColunaId, string tabelaMedidasId, bool exigeTabelaMedidas, bool ativo = true, System.TimeSpan versao = default(System.TimeSpan), ObjectId id = default(ObjectId))
            :base (ativo, versao, id)
        {
            // The variation fields come first. None of them affect the search terms, so their
            // order relative to the rest does not matter.
            this.PossuiGrade = possuiGrade;
            this.Variacoes = variacoes;
            this.AtributoVariacaoLinhaId = atributoVariacaoLinhaId;
            this.AtributoVariacaoColunaId = atributoVariacaoColunaId;
            this.TabelaMedidasId = tabelaMedidasId;
            this.ExigeTabelaMedidas = exigeTabelaMedidas;

            this.ProdutoServicoCodigoInterno = produtoServicoCodigoInterno;
            this.IdMercadoLivre = idMercadoLivre;
            this.Titulo = titulo;
            this.Classificado = classificado;
            this.NomeFamilia = nomeFamilia;
            this.CategoriaDescricao = categoriaDescricao;
            this.CategoriaId = categoriaId;
            this.Preco = preco;
            this.QuantidadeDisponivel = quantidadeDisponivel;
            this.TipoAnuncioDescricao = tipoAnuncioDescricao;
            this.TipoAnuncioId = tipoAnuncioId;
            this.Novo = novo;
            this.Descricao = descricao;
            this.Imagens = imagens;
            this.Status = status;
            this.KitReferencia = kitReferencia;
            this.ProdutoServicoEmpresaReferencia = produtoServicoEmpresaReferencia;
            this.ProdutoServicoEmpresaPrecoReferencia = produtoServicoEmpresaPrecoReferencia;
            this.ProdutoServicoEmpresaDescricao = produtoServicoEmpresaDescricao;
            this.Deletado = deletado;
            this.Permalink = permalink;
            this.EmpresaReferencia = empresaReferencia;
            this.Atributos = atributos;
            this.TipoGarantia = tipoGarantia;
            this.TempoGarantia = tempoGarantia;
            this.TipoTempoGarantia = tipoTempoGarantia;
            this.UtilizarInformacaoCadastroSincronismo = utilizarInformacaoCadastroSincronismo;

            // Each space-separated word of the title and of the category description becomes its
            // own search term. A null title is first turned into an empty string, so Split never
            // runs on null.
            this.AdicionarInformacaoPesquisa(HelperString.ToStringEmptyWhenNull(titulo).Split());
            this.AdicionarInformacaoPesquisa(HelperString.ToStringEmptyWhenNull(categoriaDescricao).Split());
            // The ad id is added whole rather than split, so a search can match the exact id.
            this.AdicionarInformacaoPesquisa(HelperString.ToStringEmptyWhenNull(idMercadoLivre));
        }

        /// <summary>
        /// Parameterless constructor with neutral defaults: no references (ObjectId.Empty), zero
        /// price and stock, status EmAndamento, marked as new, not deleted, and no variations.
        /// Because it chains to the full constructor, the search terms are built here too, from the
        /// null title, category and id.
        /// </summary>
        public Anuncio() : this(null, null, null, false, null, null, null, 0, 0, null, null, true, null, null, StatusAnuncioMercadoLivre.EmAndamento, ObjectId.Empty, ObjectId.Empty, ObjectId.Empty, null, false, null, ObjectId.Empty, null, null, 0, null, false, false, null, null, null, null, false)
        {

        }

        /// <summary>
        /// Indexed because ads are looked up by the company that owns them.
        /// </summary>
        [Index("EmpresaReferencia")]
        public virtual ObjectId EmpresaReferencia { get; protected set; }

        /// <summary>
        /// O anuncio é novo
        /// Ou usado
        /// False usado
        /// True novo
        /// </summary>
        public virtual bool Novo { get; protected set; }

        /// <summary>
        /// Representa que o produto foi excluído do servidor
        /// </summary>
        public virtual bool Deletado { get; protected set; }

        /// <summary>
        /// O ID retornado do Mercado Livre
        /// </summary>
        [UniqueProperty("IdMercadoLivre")]
        public virtual string IdMercadoLivre { get; protected set; }

        /// <summary>
        /// Changing the title through a subclass does not update the search terms until
        /// RecriarInformacoesPesquisa is called.
        /// </summary>
        public virtual string Titulo { get; protected set; }

        /// <summary>
        /// Classificado/Anúncio
        /// </summary>
        public virtual bool Classificado { get; protected set; }

        public virtual string NomeFamilia { get; protected set; }

        public virtual string Descricao { get; protected set; }

        /// <summary>
        /// Kept only so older stored documents still map. New code should fill TipoGarantia,
        /// TempoGarantia and TipoTempoGarantia instead. No constructor sets this property.
        /// </summary>
        [System.Obsolete("Usar campos específicos da garantia")]
        public virtual string InformacaoGarantia { get; protected set; }

        public virtual string CategoriaDescricao { get; protected set; }

        /// <summary>
        /// ID da categoria do Mercado Livre
        /// </summary>
        public virtual string CategoriaId { get; protected set; }

        /// <summary>
        /// Ex: Gold Premium
        /// </summary>
        public virtual string TipoAnuncioDescricao { get; protected set; }

        /// <summary>
        /// Id do tipo do anuncio do mercado livre
        /// --gold--
        /// --gold_premium--
        /// Veja os ids em
        /// http://developers.mercadolivre.com.br/pt_br/anuncios
        /// </summary>
        public virtual string TipoAnuncioId { get; protected set; }

        public virtual string Permalink { get; protected set; }

        /// <summary>
        /// Price of the ad. The parameterless constructor leaves it at zero.
        /// </summary>
        public virtual decimal Preco { get; protected set; }

        /// <summary>
        /// Decimal, not an integer, so fractional amounts can be held.
        /// </summary>
        public virtual decimal QuantidadeDisponivel { get; protected set; }

        public virtual StatusAnuncioMercadoLivre Status { get; protected set; }

        public virtual string ProdutoServicoCodigoInterno { get; protected set; }

        public virtual string ProdutoServicoEmpresaDescricao { get; protected set; }

        /// <summary>
        /// ObjectId.Empty means the ad is not linked to a kit.
        /// </summary>
        public virtual ObjectId KitReferencia { get; protected set; }

        public virtual ObjectId ProdutoServicoEmpresaReferencia { get; protected set; }

        /// <summary>
        /// ObjectId.Empty means no price record is linked.
        /// </summary>
        public virtual ObjectId ProdutoServicoEmpresaPrecoReferencia { get; protected set; }

        /// <summary>
        /// Holds whatever sequence was passed in. The parameterless constructor leaves it null.
        /// </summary>
        public virtual IEnumerable<ImagemAnuncio> Imagens { get; protected set; }

        /// <summary>
        /// Same as Imagens: the sequence passed in is kept, and it may be null.
        /// </summary>
        public virtual IEnumerable<Atributo> Atributos { get; protected set; }

        /// <summary>
        /// Descrição do tipo de garantia
        /// </summary>
        public virtual string TipoGarantia { get; protected set; }

        /// <summary>
        /// Tempo da garantia
        /// </summary>
        public virtual int TempoGarantia { get; protected set; }

        /// <summary>
        /// Tipo do tempo
        /// Dias,horas,meses etc...
        /// </summary>
        public virtual string TipoTempoGarantia { get; protected set; }

        /// <summary>
        /// Informa que foi usado o cadastro do front do sincronismo do mercado livre ao criar/editar esse anuncio
        /// </summary>
        public virtual bool UtilizarInformacaoCadastroSincronismo { get; protected set; }

        /// <summary>
        /// Ativa a variação neste anúncio
        /// </summary>
        public virtual bool PossuiGrade { get; protected set; }

        /// <summary>
        /// Lista das variações deste anúncio.
        /// </summary>
        public virtual IEnumerable<Variacao> Variacoes { get; protected set; }

        /// <summary>
        /// Informa o atributo que irá representar a linha do grid de variações deste anúncio.
        /// </summary>
        public virtual string AtributoVariacaoLinhaId { get; protected set; }

        /// <summary>
        /// Informa o atributo que irá representar a coluna do grid de variações deste anúncio.
        /// </summary>
        public virtual string AtributoVariacaoColunaId { get; protected set; }

        /// <summary>
        /// Informa alguma a tabela de medidas para este anúncio.
        /// </summary>
        public virtual string TabelaMedidasId { get; protected set; }

        /// <summary>
        /// Informa que é necessário preencher a tabela de medidas para cadastrar este anúncio.
        /// </summary>
        public virtual bool ExigeTabelaMedidas { get; protected set; }

        /// <summary>
        /// Uses the same three sources, in the same order, as the constructor. Keep the two in step
        /// so that a rebuilt entity gets the same terms as a newly built one.
        /// </summary>
        protected virtual void AdicionarInformacoesPesquisa()
        {
            this.AdicionarInformacaoPesquisa(HelperString.ToStringEmptyWhenNull(this.Titulo).Split());
            this.AdicionarInformacaoPesquisa(HelperString.ToStringEmptyWhenNull(this.CategoriaDescricao).Split());
            this.AdicionarInformacaoPesquisa(HelperString.ToStringEmptyWhenNull(this.IdMercadoLivre));
        }

        /// <summary>
        /// Clears the stored search terms and rebuilds them from the current title, category
        /// description and ad id. Call it after any of these three change, or the old words stay
        /// searchable. Returns the same instance so calls can be chained.
        /// </summary>
        public virtual Anuncio RecriarInformacoesPesquisa()
        {
            // Clearing must come first. Rebuilding without it would add the new words next to the
            // old ones.
            this.LimparInformacoesPesquisa();

            this.AdicionarInformacoesPesquisa();

            return this;
        }
    }
}
