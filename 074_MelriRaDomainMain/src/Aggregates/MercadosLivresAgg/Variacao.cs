/*
 * Holds one product variation's catalogue, stock, image and external-listing fields, which are
 * filled in fluently. Criar starts from an empty instance. Each Com method writes one field on the
 * instance it is called on, then calls Build, which copies every field into a new Variacao through
 * the private full constructor. So a chain like Criar().ComSku("A").ComPreco(10m) yields a fresh
 * object at each step, and every earlier object in the chain also keeps the value set on it. The
 * combination sequence is passed by reference, so the copies share one sequence and do not
 * duplicate it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Domain.Main.Aggregates.MercadosLivresAgg
{
    public class Variacao
    {
        public virtual String Id { get; protected set; }
        public virtual String Nome { get; protected set; }
        public virtual String Linha { get; protected set; }
        public virtual String Coluna { get; protected set; }
        public virtual String Sku { get; protected set; }
        public virtual String CodigoBarras { get; protected set; }
        public virtual decimal Preco { get; protected set; }
        public virtual decimal QuantidadeDisponivel { get; protected set; }
        public virtual String UrlImagem  { get; protected set; }
        public virtual String IdImagem { get; protected set; }
        public virtual Int64 IdVariacaoMercadoLivre { get; protected set; }
        public virtual String IdItemMercadoLivre { get; protected set; }
        public virtual String Permalink { get; protected set; }
        public virtual String LinhaTabelaMedidasId { get; protected set; }
        /// <summary>
        /// After Criar or ComCombinacoes this is never null, because both use an empty sequence in
        /// place of null; every copy made by Build refers to the same sequence object.
        /// </summary>
        public virtual IEnumerable<CombinacaoAtributo> Combinacoes { get; protected set; }

        /// <summary>
        /// Used only by Criar, so every chain starts with null strings, zero Preco,
        /// QuantidadeDisponivel and IdVariacaoMercadoLivre, and no combinations.
        /// </summary>
        Variacao() 
        {
            Combinacoes = Enumerable.Empty<CombinacaoAtributo>();

        }

        /// <summary>
        /// Reached only through Build. It assigns each argument as given with no checks, so a null
        /// Combinacoes argument would be stored as null.
        /// </summary>
        Variacao(string Id, string Nome, string Linha, string Coluna, string Sku, 
            string CodigoBarras, decimal Preco, decimal QuantidadeDisponivel, string UrlImagem, 
            string IdImagem, Int64 IdVariacaoMercadoLivre, string IdItemMercadoLivre, 
            string Permalink, string LinhaTabelaMedidasId, IEnumerable<CombinacaoAtributo> Combinacoes)
        {

            this.Combinacoes = Enumerable.Empty<CombinacaoAtributo>(); 
            this.Id = Id ;
            this.Nome = Nome;
            this.Linha = Linha;
            this.Coluna = Coluna;
            this.Sku = Sku;
            this.CodigoBarras = CodigoBarras;
            this.Preco = Preco;
            this.QuantidadeDisponivel = QuantidadeDisponivel;
            this.UrlImagem = UrlImagem;
            this.IdImagem = IdImagem;
            this.IdVariacaoMercadoLivre = IdVariacaoMercadoLivre;
            this.IdItemMercadoLivre = IdItemMercadoLivre;
            this.Permalink = Permalink;
            this.LinhaTabelaMedidasId = LinhaTabelaMedidasId;
            this.Combinacoes = Combinacoes;
        }

        /// <summary>
        /// Entry point for building a variation, since both constructors are private.
        /// </summary>
        public static Variacao Criar() => new Variacao();

        /// <summary>
        /// Copies all fifteen properties into a new instance; the new Combinacoes points to the
        /// same sequence and is not a duplicate.
        /// </summary>
        public virtual Variacao Build() => new Variacao(Id, Nome, Linha, Coluna, Sku, CodigoBarras, Preco, QuantidadeDisponivel, UrlImagem, IdImagem, IdVariacaoMercadoLivre, IdItemMercadoLivre, Permalink ,LinhaTabelaMedidasId, this.Combinacoes);

        /// <summary>
        /// Sets Id on this instance and then returns a copy. Every Com method below follows this
        /// pattern, so the receiver is changed as well as the returned object.
        /// </summary>
        public virtual Variacao ComId(string Id) { this.Id = Id; return Build(); }

        public virtual Variacao ComNome(string Nome) { this.Nome = Nome; return Build(); }

        public virtual Variacao ComLinha(string Linha) { this.Linha = Linha; return Build(); }

        public virtual Variacao ComColuna(string Coluna) { this.Coluna = Coluna; return Build(); }

        public virtual Variacao ComSku(string Sku) { this.Sku = Sku; return Build(); }

        public virtual Variacao ComCodigoBarras(string CodigoBarras) { this.CodigoBarras = CodigoBarras; return Build(); }

        public virtual Variacao ComPreco(decimal Preco) { this.Preco = Preco; return Build(); }

        public virtual Variacao ComQuantidadeDisponivel(decimal QuantidadeDisponivel) { this.QuantidadeDisponivel = QuantidadeDisponivel; return Build(); }

        public virtual Variacao ComUrlImagem(string UrlImagem) { this.UrlImagem = UrlImagem; return Build(); }

        public virtual Variacao ComIdImagem(string IdImagem) { this.IdImagem = IdImagem; return Build(); }

        public virtual Variacao ComIdVariacaoMercadoLivre(Int64 IdVariacaoMercadoLivre) { this.IdVariacaoMercadoLivre = IdVariacaoMercadoLivre; return Build(); }

        public virtual Variacao ComIdItemMercadoLivre(string IdItemMercadoLivre) { this.IdItemMercadoLivre = IdItemMercadoLivre; return Build(); }

        public virtual Variacao ComPermalink(string Permalink) { this.Permalink = Permalink; return Build(); }

        public virtual Variacao ComLinhaTabelaMedidasId(string LinhaTabelaMedidasId) { this.LinhaTabelaMedidasId = LinhaTabelaMedidasId; return Build(); }

        /// <summary>
        /// A null argument becomes an empty sequence. For example,
        /// Criar().ComCombinacoes(null).Combinacoes.Count() is 0, so callers can enumerate the
        /// result without a null check.
        /// </summary>
        public virtual Variacao ComCombinacoes(IEnumerable<CombinacaoAtributo> Combinacoes) { this.Combinacoes = Combinacoes == null ? Enumerable.Empty<CombinacaoAtributo>() : Combinacoes; return Build(); }


    }
}
