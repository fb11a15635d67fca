/*
 * Carries flat product data for printing labels: basic product fields, company-level pricing and
 * location, related stock and price objects, and a link. String members start as empty strings,
 * DataUltimaCompra as DateTime.MinValue, and Estoque and Preco as their Null variants, so a new
 * instance has no null members until a caller assigns one. Every member is virtual, which lets
 * subclasses override any field.
 */
using System;

namespace MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos
{
    public class ProdutoServicoEtiquetaDto
    {
        #region Produto

        public virtual string CodigoInterno { get; set; } = string.Empty;

        public virtual string Descricao { get; set; } = string.Empty;

        public virtual string SiglaUnidadeMedida { get; set; } = string.Empty;

        public virtual string Caracteristica { get; set; } = string.Empty;

        public virtual string Marca { get; set; } = string.Empty;

        public virtual string Observacao { get; set; } = string.Empty;

        public virtual decimal PesoLiquido { get; set; }

        public virtual decimal PesoBruto { get; set; }

        public virtual string CodigoBarras { get; set; } = string.Empty;

        public virtual string CodigoBarrasTributavel { get; set; } = string.Empty;

        #endregion Produto

        #region Produto Empresa

        /// <summary>
        /// The numeric base and its text form are stored as separate properties, and nothing in
        /// this class keeps them consistent, so whoever fills one must fill the other.
        /// </summary>
        public virtual decimal ReferenciaPrecoEtiquetaBaseCalculo { get; set; }

        public virtual string ReferenciaPrecoEtiquetaToText { get; set; } = string.Empty; 
            
        public virtual decimal PrecoCusto { get; set; }

        public virtual decimal PrecoVendaVigente { get; set; }

        /// <summary>
        /// Stays DateTime.MinValue until assigned, which callers can test to tell that no purchase
        /// date was set.
        /// </summary>
        public virtual DateTime DataUltimaCompra { get; set; } = DateTime.MinValue;

        public virtual string Localizacao { get; set; } = string.Empty;

        public virtual string CondicaoEspecial { get; set; } = string.Empty;

        #endregion Produto Empresa

        #region Relacionamento

        /// <summary>
        /// Defaults to EstoqueDtoNull so label code can read stock fields before any stock is
        /// loaded.
        /// </summary>
        public virtual EstoqueDto Estoque { get; set; } = new EstoqueDtoNull();

        public virtual PrecoDto Preco { get; set; } = new PrecoDtoNull();

        #endregion Relacionamento


        #region Config Etiqueta

        public virtual string Link { get; set; } = string.Empty; 

        #endregion Config Etiqueta

    }
}
