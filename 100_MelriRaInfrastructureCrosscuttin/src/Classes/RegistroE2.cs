namespace MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Classes
{
    using MelriRa.Infrastructure.Crosscutting.File;
    using Attribute;
    using Enum;
    using Helper;
    using Interfaces;
    using NetFramework.File;
    using System;
    using Types;

    /// <summary>
    /// Inventário
    /// </summary>
    public class RegistroE2 : Registro, IRegistroE2
    {
        /// <summary>
        /// Construtor do Inventário
        /// </summary>
        /// <param name="cnpj">CNPJ do Usuário</param>
        /// <param name="codigoDaMercadoriaOuProduto">Código da Mercadoria ou Produto</param>
        /// <param name="codigoEspecificadorSubstituicaoTributaria">Código Especificador de Substituição Tributária</param>
        /// <param name="ncmNbs">NCM - Nomenclatura Comum do Mercosul NBS - Nomenclatura Brasileira de Serviços, Intangíveis ou Outros Que Venham a Ser Adotados</param>
        /// <param name="descricaoDaMercadoriaOuProduto">Descrição da Mercadoria ou Produto</param>
        /// <param name="unidade">Unidade</param>
        /// <param name="quantidadeEmEstoque">Quantidade em Estoque</param>
        /// <param name="produtoServicoReferencia">Produto ou Serviço de Referência</param>
        public RegistroE2(string cnpj, string codigoDaMercadoriaOuProduto, string codigoEspecificadorSubstituicaoTributaria, string ncmNbs, string descricaoDaMercadoriaOuProduto, string unidade, decimal quantidadeEmEstoque, string produtoServicoReferencia)
        {
            this.CNPJ = cnpj;
            this.CodigoDaMercadoriaOuProduto = codigoDaMercadoriaOuProduto;
            this.CodigoEspecificadorSubstituicaoTributaria = codigoEspecificadorSubstituicaoTributaria;
            this.NcmNbs = ncmNbs;
            this.DescricaoDaMercadoriaOuProduto = descricaoDaMercadoriaOuProduto;
            this.ProdutoServicoReferencia = produtoServicoReferencia;
            this.Unidade = unidade;
            this.QuantidadeEmEstoque = quantidadeEmEstoque;
            // The measure is derived once from the quantity here. If QuantidadeEmEstoque is set
            // later, the measure is not recalculated. Zero counts as positive.
            this.MensuracaoDoEstoque = quantidadeEmEstoque < decimal.Zero ? MensuracaoDoEstoque.Negativo : MensuracaoDoEstoque.Positivo;
        }

        /// <summary>
        /// Tipo
        /// </summary>
        public override String REG
        {
            get { return "E2"; }
        }

        /// <summary>
        /// Tipo de Ocorrência
        /// </summary>
        public override ArquivoTipo.TipoDeOcorrencia Ocorrencia
        {
            get { return ArquivoTipo.TipoDeOcorrencia.Opcional; }
        }

        /// <summary>
        /// CNPJ do Usuário
        /// </summary>
        public String CNPJ { get; set; }

        /// <summary>
        /// Código da Mercadoria ou Produto
        /// </summary>
        public String CodigoDaMercadoriaOuProduto { get; set; }

        /// <summary>
        /// Código Especificador de Substituição Tributária
        /// </summary>
        public String CodigoEspecificadorSubstituicaoTributaria { get; set; }

        /// <summary>
        /// NCM - Nomenclatura Comum do Mercosul NBS - Nomenclatura Brasileira de Serviços, Intangíveis ou Outros Que Venham a Ser Adotados
        /// </summary>
        public String NcmNbs { get; set; }

        /// <summary>
        /// Descrição da Mercadoria ou Produto
        /// </summary>
        public String DescricaoDaMercadoriaOuProduto { get; set; }

        /// <summary>
        /// Unidade
        /// </summary>
        public String Unidade { get; set; }

        /// <summary>
        /// Produto ou Serviço de Referência
        /// </summary>
        public String ProdutoServicoReferencia { get; set; }

        /// <summary>
        /// Mensuração do Estoque
        /// </summary>
        public MensuracaoDoEstoque MensuracaoDoEstoque { get; set; }

        /// <summary>
        /// Quantidade em Estoque
        /// </summary>
        public decimal QuantidadeEmEstoque { get; set; }

        /// <summary>
        /// Layout REG
        /// </summary>
        /// <returns>String REG</returns>
        public override String Layout()
        {
            // CNPJ is written as a numeric field of 14 digits, unlike the product code, which is
            // alphanumeric.
            return Types.Formatos.FormatarAlfanumericoPafEcf(REG, 2, false)
                 + Types.Formatos.FormatarNumericoPafEcf(CNPJ, 14)
                 + Types.Formatos.FormatarAlfanumericoPafEcf(CodigoDaMercadoriaOuProduto, 14, false)
                 + Types.Formatos.FormatarAlfanumericoPafEcf(Types.Formatos.RemoverFormatacao(CodigoEspecificadorSubstituicaoTributaria, false), 7, false)
                 + Types.Formatos.FormatarAlfanumericoPafEcf(NcmNbs, 8, false)
                 + Types.Formatos.FormatarAlfanumericoPafEcf(DescricaoDaMercadoriaOuProduto, 50, false)
                 + Types.Formatos.Evidenciar(Types.Formatos.FormatarAlfanumericoPafEcf(Unidade, 6, false), ChaveValida)
                 + Types.Formatos.FormatarAlfanumericoPafEcf(MensuracaoDoEstoque.RetornarDescricaoPeloValor<DescricaoAttribute>(), 1, false)
                 + Types.Formatos.FormatarNumericoPafEcf(QuantidadeEmEstoque, 9, 3, false);
        }

        /// <summary>
        /// Obtem Registro
        /// </summary>
        /// <returns>Inventário</returns>
        public IRegistro ObterRegistroPafNfce()
        {
            return this;
        }
    }
}
