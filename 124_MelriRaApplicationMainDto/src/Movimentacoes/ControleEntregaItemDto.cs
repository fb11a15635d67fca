/*
 * Holds one entry of ControleEntregaDto.Itens: product reference, description, internal code,
 * unit, location, brand, unit price and four quantities. ControleEntregaItemDtoNull overrides each
 * of the twelve getters to return string.Empty or zero.
 */
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    [KnownType(typeof (ControleEntregaItemDtoNull))]
    public class ControleEntregaItemDto
    {
        public virtual decimal QuantidadeDevolvida { get; set; }
        public virtual string MovimentacaoReferencia { get; set; } = string.Empty;
        public virtual string ProdutoEmpresaReferencia { get; set; } = string.Empty;
        /// <summary>
        /// QuantidadeEntregue, QuantidadePendente and QuantidadeDevolvida are stored independently
        /// of Quantidade; nothing here derives one from another, so whatever values are assigned
        /// are carried as given.
        /// </summary>
        public virtual decimal QuantidadeEntregue { get; set; }
        public virtual decimal QuantidadePendente { get; set; }
        public virtual decimal Quantidade { get; set; }
        public virtual string ProdutoDescricao { get; set; } = string.Empty;
        public virtual string CodigoInterno { get; set; } = string.Empty;
        public virtual string UnidadeMedida { get; set; } = string.Empty;
        public virtual string Localizacao { get; set; } = string.Empty;
        public virtual string Marca { get; set; } = string.Empty;
        public virtual decimal PrecoUnitario { get; set; }
    }

    /// <summary>
    /// Because only getters are overridden, assigning a property still reaches the base
    /// auto-property's setter but never shows through reads: setting PrecoUnitario to 10 leaves it
    /// reading 0.
    /// </summary>
    public class ControleEntregaItemDtoNull : ControleEntregaItemDto
    {
        public override string Localizacao
        {
            get { return string.Empty; }
        }

        public override string Marca
        {
            get { return string.Empty; }
        }

        public override decimal PrecoUnitario
        {
            get { return decimal.Zero; }
        }

        public override string CodigoInterno
        {
            get { return string.Empty; }
        }

        public override string UnidadeMedida
        {
            get { return string.Empty; }
        }

        public override decimal QuantidadeDevolvida
        {
            get { return decimal.Zero; }
        }

        public override string MovimentacaoReferencia
        {
            get { return string.Empty; }
        }

        public override string ProdutoEmpresaReferencia
        {
            get { return string.Empty; }
        }

        public override decimal QuantidadeEntregue
        {
            get { return decimal.Zero; }
        }

        public override decimal QuantidadePendente
        {
            get { return decimal.Zero; }
        }

        public override decimal Quantidade
        {
            get { return decimal.Zero; }
        }

        public override string ProdutoDescricao
        {
            get { return string.Empty; }
        }
    }
}
