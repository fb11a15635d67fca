namespace MelriRa.Infrastructure.Crosscutting.NetFramework.File
{
    using System;
    using System.Globalization;
    using Crosscutting.Helper;

    /// <summary>
    /// Registro para armazenamento das informações de ajuste do estoque de um produto.
    /// </summary>
    public class RegistroRetornoProdutoServico
    {
        /// <summary>
        /// Every field is readonly and set only in the constructor, so a record cannot change after
        /// it is parsed.
        /// </summary>
        private readonly string id;
        private readonly string codigoInterno;
        private readonly string codigoBarras;
        private readonly string descricao;
        private readonly string ncm;
        private readonly string cest;
        private readonly string cst;
        private readonly decimal percentualIcms;
        private readonly string cstIpi;
        private readonly decimal percentualIpi;
        private readonly string cstPis;
        private readonly decimal percentualPis;
        private readonly string cstCofins;
        private readonly decimal percentualCofins;
        private readonly decimal estoqueQuantidade;
        private readonly decimal precoCusto;
        private readonly decimal precoVenda;
        private readonly bool ajustarEstoque;
        private readonly bool atualizarPrecoCusto;
        private readonly bool atualizarPrecoVenda;
        private readonly string cfop;
        private readonly string cstIbsCbs;
        private readonly decimal baseCalculoIbsCbs;
        private readonly decimal percentualIbs;
        private readonly decimal percentualCbs;
        private readonly string classificacaoFiscal;
        private readonly string codigoBeneficioFiscal;
        private readonly string codigoBeneficioFiscalPresumido;
        private readonly decimal percentualPresumido;

        /// <summary>
        /// Construtor privado do registro de retorno de produto/serviço.
        /// </summary>
        /// <param name="linha">Linha do arquivo de retorno.</param>
        private RegistroRetornoProdutoServico(string linha)
        {
            // The line is split on every ';', and quoted text gets no special handling. A ';'
            // inside the description shifts all later fields. The line must have at least 30
            // fields, or indexing up to campos[29] throws IndexOutOfRangeException. Index 1 is
            // never read.
            string[] campos = linha.Split(';');

            // Text fields are kept exactly as they appear in the line, with no trimming. An empty
            // field stays an empty string.
            this.id = campos[0];
            this.codigoInterno = campos[2];
            this.codigoBarras = campos[3];
            this.descricao = campos[4];
            this.ncm = campos[5];
            this.cest = campos[6];
            this.cst = campos[7];
            // The percentage and IBS/CBS fields go through HelperString.ToDecimal. Stock and
            // prices, below, go through Convert.ToDecimal, so the two groups may accept different
            // text formats.
            this.percentualIcms = HelperString.ToDecimal(campos[8], 2, 0);
            this.cstIpi = campos[9];
            this.percentualIpi = HelperString.ToDecimal(campos[10], 2, 0);
            this.cstPis = campos[11];
            this.percentualPis = HelperString.ToDecimal(campos[12], 2, 0);
            this.cstCofins = campos[13];
            this.percentualCofins = HelperString.ToDecimal(campos[14], 2, 0);
            // Invariant culture means '.' is always the decimal separator, whatever the machine's
            // culture. For example, "12.50" becomes 12.50. An empty field throws FormatException,
            // and that exception ends construction of the whole record.
            this.estoqueQuantidade = Convert.ToDecimal(campos[15], CultureInfo.InvariantCulture);
            this.precoCusto = Convert.ToDecimal(campos[16], CultureInfo.InvariantCulture);
            this.precoVenda = Convert.ToDecimal(campos[17], CultureInfo.InvariantCulture);
            // Only "s" or "S" yields true. "N", an empty field or any other text yields false. The
            // comparison uses the current culture's ToLower.
            this.ajustarEstoque = campos[18].ToLower().Equals("s"); // "S" ou "N"
            this.atualizarPrecoCusto = campos[19].ToLower().Equals("s"); // "S" ou "N"
            this.atualizarPrecoVenda = campos[20].ToLower().Equals("s"); // "S" ou "N"
            this.cfop = campos[21];
            this.cstIbsCbs = campos[22];
            this.baseCalculoIbsCbs = HelperString.ToDecimal(campos[23], 2, 0);
            this.percentualIbs = HelperString.ToDecimal(campos[24], 2, 0);
            this.percentualCbs = HelperString.ToDecimal(campos[25], 2, 0);
            this.classificacaoFiscal = campos[26];
            this.codigoBeneficioFiscal = campos[27];
            this.codigoBeneficioFiscalPresumido = campos[28];
            this.percentualPresumido = HelperString.ToDecimal(campos[29], 2, 0);
        }

        /// <summary>
        /// Cria um novo registro de retorno de produto/serviço a partir de uma linha.
        /// </summary>
        /// <param name="linha">Linha do arquivo de retorno.</param>
        /// <returns>Uma instância de RegistroRetornoProdutoServico.</returns>
        public static RegistroRetornoProdutoServico Criar(string linha)
        {
            // The factory adds no validation. Any exception from splitting or parsing the line
            // reaches the caller, and no partial record is returned.
            return new RegistroRetornoProdutoServico(linha);
        }

        /// <summary>
        /// Obtém o Id do produto/serviço no sistema.
        /// </summary>
        public string Id => this.id;

        /// <summary>
        /// Obtém o código interno do produto/serviço.
        /// </summary>
        public string CodigoInterno => this.codigoInterno;

        /// <summary>
        /// Obtém o código de barras do produto.
        /// </summary>
        public string CodigoBarras => this.codigoBarras;

        /// <summary>
        /// Obtém a descrição do produto/serviço.
        /// </summary>
        public string Descricao => this.descricao;

        /// <summary>
        /// Obtém o NCM do produto.
        /// </summary>
        public string Ncm => this.ncm;

        /// <summary>
        /// Obtém o CEST do produto.
        /// </summary>
        public string Cest => this.cest;

        /// <summary>
        /// Obtém o CST do produto.
        /// </summary>
        public string Cst => this.cst;

        /// <summary>
        /// Obtém o Percentual de ICMS do produto.
        /// </summary>
        public decimal PercentualIcms => this.percentualIcms;

        /// <summary>
        /// Obtém o CST do IPI do produto.
        /// </summary>
        public string CstIpi => this.cstIpi;

        /// <summary>
        /// Obtém o Percentual de IPI do produto.
        /// </summary>
        public decimal PercentualIpi => this.percentualIpi;

        /// <summary>
        /// Obtém o CST do PIS do produto.
        /// </summary>
        public string CstPis => this.cstPis;

        /// <summary>
        /// Obtém o Percentual de PIS do produto.
        /// </summary>
        public decimal PercentualPis => this.percentualPis;

        /// <summary>
        /// Obtém o CST do COFINS do produto.
        /// </summary>
        public string CstCofins => this.cstCofins;

        /// <summary>
        /// Obtém o Percentual de COFINS do produto.
        /// </summary>
        public decimal PercentualCofins => this.percentualCofins;

        /// <summary>
        /// Obtém o estoque atual do produto.
        /// </summary>
        public decimal EstoqueQuantidade => this.estoqueQuantidade;

        /// <summary>
        /// Obtém o preço de custo do produto.
        /// </summary>
        public decimal PrecoCusto => this.precoCusto;

        /// <summary>
        /// Obtém o preço de venda do produto.
        /// </summary>
        public decimal PrecoVenda => this.precoVenda;

        /// <summary>
        /// Indica se o estoque do produto deve ser ajustado.
        /// </summary>
        public bool AjustarEstoque => this.ajustarEstoque;

        /// <summary>
        /// Indica se o preço de custo do produto deve ser atualizado.
        /// </summary>
        public bool AtualizarPrecoCusto => this.atualizarPrecoCusto;

        /// <summary>
        /// Indica se o preço de venda do produto deve ser atualizado.
        /// </summary>
        public bool AtualizarPrecoVenda => this.atualizarPrecoVenda;

        /// <summary>
        /// Obtém o CFOP do produto.
        /// </summary>
        public string Cfop => this.cfop;

        /// <summary>
        /// Obtém o CST do IBS/CBS do produto.
        /// </summary>
        public string CstIbsCbs => this.cstIbsCbs;

        /// <summary>
        /// Obtém a Base de Cálculo do IBS/CBS do produto.
        /// </summary>
        public decimal BaseCalculoIbsCbs => this.baseCalculoIbsCbs;

        /// <summary>
        /// Obtém o Percentual de IBS do produto.
        /// </summary>
        public decimal PercentualIbs => this.percentualIbs;

        /// <summary>
        /// Obtém o Percentual de CBS do produto.
        /// </summary>
        public decimal PercentualCbs => this.percentualCbs;

        /// <summary>
        /// Obtém a Classificação Fiscal do produto.
        /// </summary>
        public string ClassificacaoFiscal => this.classificacaoFiscal;

        /// <summary>
        /// Obtém o código do benefício fiscal do produto.
        /// </summary>
        public string CodigoBeneficioFiscal => this.codigoBeneficioFiscal;

        /// <summary>
        /// Obtém o código do benefício fiscal presumido do produto.
        /// </summary>
        public string CodigoBeneficioFiscalPresumido => this.codigoBeneficioFiscalPresumido;

        /// <summary>
        /// Obtém o Percentual Presumido do produto.
        /// </summary>
        public decimal PercentualPresumido => this.percentualPresumido;
    }
}
