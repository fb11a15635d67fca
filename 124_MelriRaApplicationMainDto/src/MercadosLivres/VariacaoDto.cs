/*
 * Describes one variation of a listing: its id and name, row and column labels, Sku, barcode,
 * price, available quantity, image url and id, Mercado Livre variation and item ids, a permalink,
 * a LinhaTabelaMedidasId and the attribute pairings that define it. Every member is virtual. Every
 * string and the pairing sequence start empty, so a new instance holds no nulls in them.
 */
using System.Linq;
using System.Collections.Generic;

namespace MelriRa.Application.Main.Dto.MercadosLivres
{
    public class VariacaoDto
    {
        public virtual string Id
        {
            get { return _id; }
            set { _id = value; }
        }

        public virtual string Nome
        {
            get { return _nome; }
            set { _nome = value; }
        }

        public virtual string Linha
        {
            get { return _linha; }
            set { _linha = value; }
        }

        public virtual string Coluna
        {
            get { return _coluna; }
            set { _coluna = value; }
        }

        public virtual string Sku
        {
            get { return _sku; }
            set { _sku = value; }
        }
        
        public virtual string CodigoBarras
        {
            get { return _codigoBarras; }
            set { _codigoBarras = value; }
        }

        /// <summary>
        /// Preco is a decimal, like QuantidadeDisponivel, so fractional amounts are kept. Both
        /// default to zero.
        /// </summary>
        public virtual decimal Preco { get; set; }

        public virtual decimal QuantidadeDisponivel { get; set; }
        
        public virtual string UrlImagem
        {
            get { return _urlImagem; }
            set { _urlImagem = value; }
        }

        public virtual string IdImagem
        {
            get { return _idImagem; }
            set { _idImagem = value; }
        }

        /// <summary>
        /// This numeric id defaults to 0, unlike IdItemMercadoLivre, which is a string that
        /// defaults to empty.
        /// </summary>
        public virtual long IdVariacaoMercadoLivre { get; set; }

        public virtual string IdItemMercadoLivre
        {
            get { return _idItemMercadoLivre; }
            set { _idItemMercadoLivre = value; }
        }

        public virtual string Permalink
        {
            get { return _permalink; }
            set { _permalink = value; }
        }

        public virtual string LinhaTabelaMedidasId
        {
            get { return _linhaTabelaMedidasId; }
            set { _linhaTabelaMedidasId = value; }
        }
        
        public virtual IEnumerable<CombinacaoAtributoDto> Combinacoes
        {
            get { return _combinacoes; }
            set { _combinacoes = value; }
        }

        private string _id = string.Empty;
        private string _nome = string.Empty;
        private string _linha = string.Empty;
        private string _coluna = string.Empty;
        private string _sku = string.Empty;
        private string _codigoBarras = string.Empty;
        private string _urlImagem = string.Empty;
        private string _idImagem = string.Empty;
        private string _idItemMercadoLivre = string.Empty;
        private string _permalink = string.Empty;
        private string _linhaTabelaMedidasId = string.Empty;
        /// <summary>
        /// Combinacoes starts as an empty sequence rather than null, so callers can enumerate it on
        /// a new variation without a check.
        /// </summary>
        private IEnumerable<CombinacaoAtributoDto> _combinacoes = Enumerable.Empty<CombinacaoAtributoDto>();
    }
}
