using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes
{
    /// <summary>
    /// The "29" product item record. It declares the item fields but has no constructors or Com*
    /// setters, so every property keeps its default value. Its line comes out empty, and an empty
    /// string is all a caller receives from it.
    /// </summary>
    public class Registro29 : IRegistro
    {
        #region Propriedades

        public string Tipo { get { return "29"; } }

        /// <summary>
        /// Codigo NCM do produto
        /// </summary>
        public int Ncm { get; protected set; }

        /// <summary>
        /// Nome do produto
        /// </summary>
        public string Descricao { get; protected set; }

        /// <summary>
        /// Sigla da unidade
        /// </summary>
        public string SiglaUnidade { get; protected set; }

        /// <summary>
        /// Produto (0) ou Servico (1)
        /// </summary>
        public int ProdutoServico { get; protected set; }

        /// <summary>
        /// Código do produto
        /// </summary>
        public string Codigo { get; protected set; }

        /// <summary>
        /// Quantidade vendida
        /// </summary>
        public decimal Quantidade { get; protected set; }

        /// <summary>
        /// Valor total
        /// </summary>
        public decimal ValorTotal { get; protected set; }

        /// <summary>
        /// Valor do desconto
        /// </summary>
        public decimal ValorDesconto { get; protected set; }

        /// <summary>
        /// Código de situação tributária do produto
        /// </summary>
        public string CodigoSituacaoTributaria { get; protected set; }

        /// <summary>
        /// Valor da base de cálculo do ICMS
        /// </summary>
        public decimal ValorBaseIcms { get; protected set; }

        /// <summary>
        /// Percentual de Redução da Base do ICMS
        /// </summary>
        public decimal PercentualReducaoBaseIcms { get; protected set; }

        /// <summary>
        /// Aliquota de ICMS calculado sobre o valor do ICMS
        /// </summary>
        public decimal AliquotaIcmsCalculado { get; protected set; }

        /// <summary>
        /// Aliquota de ICMS interna
        /// </summary>
        public decimal AliquotaIcmsInterna { get; protected set; }

        /// <summary>
        /// Valor da base de cálculo da ST
        /// </summary>
        public decimal ValorBaseIcmsSubstituicao { get; protected set; }

        /// <summary>
        /// Valor unitário da ST
        /// </summary>
        public decimal ValorUnitarioIcmsSubstituicao { get; protected set; }

        /// <summary>
        /// Aliquota de IPI
        /// </summary>
        public decimal AliquotaIpi { get; protected set; }

        /// <summary>
        /// Valor do IPI
        /// </summary>
        public decimal ValorIpi { get; protected set; }

        /// <summary>
        /// Indicador do IPI
        /// </summary>
        public int IndicadorIpi { get; protected set; }

        /// <summary>
        /// Valor da substituição
        /// </summary>
        public decimal ValorIcmsSubstituicao { get; protected set; }

        /// <summary>
        /// Movimentação física do ICMS
        /// </summary>
        public bool MovimentacaoFisica { get; protected set; }

        /// <summary>
        /// Número de série de fabricação
        /// </summary>
        public string NumeroSerieFabricacao { get; protected set; }

        /// <summary>
        /// Tipo do número de série
        /// </summary>
        public int TipoNumeroSerieFabricao { get; protected set; }

        /// <summary>
        /// Código da situação tributária  preponderant
        /// </summary>
        public string CstPreponderante { get; protected set; }
        
        /// <summary>
        /// Código de situação tributária de PIS / COFINS 
        /// </summary>
        public string CstPisCofins { get; protected set; }

        /// <summary>
        /// Código de enquadramento PIS 
        /// </summary>
        public string EnquadramentoPis { get; protected set; }

        /// <summary>
        /// Modelo da impressora fiscal
        /// </summary>
        public string EcfModelo { get; protected set; }

        #endregion

        #region Métodos

        /// <summary>
        /// Returns an empty string rather than a fixed-width line, so callers that write every
        /// record get an empty line for this type.
        /// </summary>
        public string ObterLinha()
        {
            return string.Empty;
        }

        #endregion
    }
}
