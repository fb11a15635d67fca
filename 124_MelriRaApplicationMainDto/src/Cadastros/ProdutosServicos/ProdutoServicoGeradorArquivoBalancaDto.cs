/*
 * Holds the product fields used when generating a scale file: code, description, unit, validity
 * interval, current price, nutrition and extra information references, subgroup, and tare. String
 * members start empty, and IntervaloValidade and SubGrupo start as Null variants so they are never
 * null at creation. Only SubGrupo and Tara are virtual.
 */
namespace MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos
{
    using MelriRa.Application.Main.Dto.Cadastros.Grupos;
    using System;

    public class ProdutoServicoGeradorArquivoBalancaDto
    {
        #region Produto

        public String CodigoInterno { get; set; } = string.Empty;

        public String Descricao { get; set; } = string.Empty;

        public String SiglaUnidadeMedida { get; set; } = string.Empty;
        
        public IntervaloValidadeDto IntervaloValidade { get; set; } = new IntervaloValidadeDtoNull();

        #endregion Produto

        #region ProdutoEmpresa

        public Decimal PrecoVendaVigente { get; set; }
        
        public String InformacaoNutricionalReferencia { get; set; } = string.Empty;
        
        public String InformacaoExtraReferencia { get; set; } = string.Empty;

        #endregion ProdutoEmpresa

        #region Relacionamento

        public virtual SubGrupoDto SubGrupo { get; set; } = new SubGrupoDtoNull();

        /// <summary>
        /// Tare defaults to zero until set.
        /// </summary>
        public virtual Decimal Tara { get; set; }

        #endregion Relacionamento

    }
}
