namespace TalriBex.ServiceNordetra.Objects.Estoques
{
    /// <summary>
    /// Product-specific tax and stock data for one stock identifier, read from the older system.
    /// </summary>
    public class Tb_Est_Produto
    {
        /// <summary>
        /// Key shared with the stock identifier this product row belongs to.
        /// </summary>
        public int Id_Identificador { get; set; }

        /// <summary>
        /// Complementary description of the product.
        /// </summary>
        public string Desc_Cmpl { get; set; }
        /// <summary>
        /// Código de Barras 
        /// </summary>
        public string Cod_Barra { get; set; }
        /// <summary>
        /// Referência
        /// </summary>
        public string Referencia { get; set; }
        /// <summary>
        /// Quantidade Atual 
        /// </summary>
        public double Qtd_Atual { get; set; }
        /// <summary>
        /// Quantidade Mínima 
        /// </summary>
        public double Qtd_Minim { get; set; }
        /// <summary>
        /// Peso 
        /// </summary>
        public double Peso { get; set; }
        /// <summary>
        /// Valor do IPI 
        /// </summary>
        public double Ipi { get; set; }
        /// <summary>
        /// Sigla da alíquota do IAT
        /// </summary>
        public string Iat { get; set; }
        /// <summary>
        /// Sigla da alíquota IPPT – industrial
        /// </summary>
        public string Ippt { get; set; }
        /// <summary>
        /// Código ncm para identificar a classificação do produto. 
        /// </summary>
        public string Cod_Ncm { get; set; }
        /// <summary>
        /// Campo MVA para cálculo do ICMS ST 
        /// </summary>
        public double Mva { get; set; }
        /// <summary>
        /// Cst referente ao IPI 
        /// </summary>
        public string Cst_Ipi { get; set; }

        /// <summary>
        /// CSOSN - Código de Situação da Operação no Simples Nacional
        /// </summary>
        public string Csosn { get; set; }
        /// <summary>
        /// Codigo de Situação Tributária
        /// </summary>
        public string Cst { get; set; }
        /// <summary>
        /// Ficha de Conteúdo de Importação 
        /// </summary>
        public string Fci { get; set; }
        /// <summary>
        /// Código Especificador da Substituição Tributária 
        /// </summary>
        public string Cod_Cest { get; set; }
        /// <summary>
        /// Código de Enquadramento do item de acordo com a tabela TIPI
        /// </summary>
        public string CEnq { get; set; }

        /// <summary>
        /// Valor Ipi Por Unidade  ( Exclusivo para NF-e 3.10)
        /// </summary>
        public double Vlr_Ipi { get; set; }

    }
}
