/*
 * Item types 0 to 10 plus Outras at 99, each with a Portuguese label; 11 to 98 are unnamed.
 * MercadoriaRevenda, at 0, is the default, so an unset item counts as merchandise for resale;
 * Enum.IsDefined rejects values such as 11 before a cast.
 */
using System.ComponentModel;

namespace TalriBex.Framework.Models.Enums.ProdutoEServicoEmpresa
{
    public enum TipoItem
    {
        [Description("Mercadoria para Revenda")]
        MercadoriaRevenda = 0,
        [Description("Matéria-Prima")]
        MateriaPrima = 1,
        [Description("Embalagem")]
        Embalagem = 2,
        [Description("Produto em Processo")]
        ProdutoEmProcesso = 3,
        [Description("Produto Acabado")]
        ProdutoAcabado = 4,
        [Description("Subproduto")]
        SubProduto = 5,
        [Description("Produto Intermediário")]
        ProdutoIntermediario = 6,
        [Description("Material de Uso e Consumo")]
        MaterialDeUsoEConsumo = 7,
        [Description("Ativo Imobilizado")]
        AtivoImobilizado = 8,
        [Description("Serviços")]
        Servicos = 9,
        [Description("Outros insumos")]
        OutrosInsumos = 10,
        [Description("Outras")]
        Outras = 99,
    }
}
