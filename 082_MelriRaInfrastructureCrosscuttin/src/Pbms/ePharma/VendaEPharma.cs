/*
 * Builds the e-Pharma sale request. The fluent Com methods store the fiscal document,
 * authorization, payment type, access key and products, and ObterArquivo writes a header line
 * followed by one line per sold product. The access key is passed through unchanged unless it
 * contains a specific CNPJ; in that case the CNPJ is replaced and the check digit recomputed.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;

namespace MelriRa.Infrastructure.Crosscutting.Farmacia.Pbms.ePharma
{
    public class VendaEPharma : ArquivoPbm<VendaEPharma, RetornoVendaEPharma>
    {
        private const string CnpjSatBematech = "82373077000171";
        public int NumeroEcf { get; protected set; }
        public long NumeroDocumentoFiscal { get; protected set; }
        public string NumeroAutorizacao { get; protected set; }
        public TipoConvenioPbm TipoConvenioPbm { get; protected set; }
        public string ChaveAcessoNFCeSat { get; protected set; }
        public TipoDocumentoFiscal TipoDocumentoFiscal { get; protected set; }
        public override string Funcao => "03";

        protected override IEnumerable<string> ObterArquivo()
        {
            var retorno = new List<string>();
            // Header fields are joined with no separators. ECF 7 becomes "0007" and document 123
            // becomes "000123", but a value wider than its format is written in full and shifts
            // later fields. An authorization that was never set is written as nothing.
            retorno.Add($"{NumeroSequencial}{Funcao}{NumeroEcf:0000}{NumeroDocumentoFiscal:000000}{NumeroAutorizacao}{(int)TipoConvenioPbm}{(int)TipoDocumentoFiscal}{ObterChaveAcesso()}");
            // Each product's Obter result is read through its dynamic Conteudo member.
            retorno.AddRange(ProdutosVendidos.Select(x => (string)((dynamic)x.Obter()).Conteudo));
            return retorno;
        }

        private string ObterChaveAcesso()
        {
            // A missing key becomes 44 zeros, which passes the next check unchanged.
            var chave = string.IsNullOrEmpty(ChaveAcessoNFCeSat) ? "".PadLeft(44, '0') : ChaveAcessoNFCeSat;
            if (string.IsNullOrWhiteSpace(chave) || !chave.Contains(CnpjSatBematech))
                return chave;
            // Replacing one 14-digit CNPJ with another keeps the length. Taking the first 43
            // characters drops the old check digit so a new one can be appended.
            var chaveVerificacaoSemDv = chave.Replace(CnpjSatBematech, "81783912000189").Substring(0, 43);
            chave = $"{chaveVerificacaoSemDv}{FormatarNumericoDigitoVerificador(chaveVerificacaoSemDv)}";
            return chave;
        }

        private int FormatarNumericoDigitoVerificador(string chave)
        {
            int retorno = -1;
            if (chave.Length == 43)
            {
                int peso = 0;
                try
                {
                    for (int i = 0; i < 43; i++)
                    {
                        // Each digit is multiplied by the digit at the same position in the weight
                        // string, and the products are summed for a modulo-11 check.
                        peso += Convert.ToInt32(chave.Substring(i, 1)) * Convert.ToInt32("4329876543298765432987654329876543298765432".Substring(i, 1));
                    }
                    int resto = peso % 11;
                    retorno = 11 - resto;
                    // Remainders 0 and 1 give digit 0; otherwise the digit is 11 minus the
                    // remainder. For example, a sum of 105 leaves 6 and gives 5.
                    if (peso % 11 < 2)
                        retorno = 0;
                }
                catch (System.Exception)
                {
                    // Any non-digit character makes Convert throw, and the result is -1, the same
                    // as for a length other than 43.
                    retorno = -1;
                }
            }
            return retorno;
        }

        public VendaEPharma ComNumeroEcf(int numeroEcf)
        {
            /*
               006-009 Número do ECF 
               */
            NumeroEcf = numeroEcf;
            return this;
        }

        public VendaEPharma ComNumeroCupomFiscal(long numeroCupomFiscal)
        {
            /*
                010-015 Número do Cupom - preencher à direita com '0'
               */
            NumeroDocumentoFiscal = numeroCupomFiscal;
            return this;
        }

        public VendaEPharma ComNumeroAutorizacao(string numeroAutorizacao)
        {
            /*
                016-027 Número de autorizacao obtido na consulta do paciente
               */
            NumeroAutorizacao = numeroAutorizacao.PadLeft(12, '0');
            return this;
        }

         public VendaEPharma ComTipoConvenio(TipoConvenioPbm tipoConvenioPbm)
        {
            /*
                028-029 Tipo de Pagamento 10 – PBM <br />
                                         20 – Copagamento
               */
            TipoConvenioPbm = tipoConvenioPbm;
            return this;
        }

        public VendaEPharma ComChaveAcessoNFCeSat(string chaveAcessoNFCeSat)
        {
            ChaveAcessoNFCeSat = chaveAcessoNFCeSat;
            return this;
        }

        public VendaEPharma ComTipoDocumentoFiscal(TipoDocumentoFiscal tipoDocumentoFiscal)
        {
            TipoDocumentoFiscal = tipoDocumentoFiscal;
            return this;
        }

        public VendaEPharma ComProdutosVendidos(IEnumerable<IProdutoVendido> produtosVendidos)
        {
            ProdutosVendidos = produtosVendidos;
            return this;
        }

        #region Props
        /// <summary>
        /// It defaults to empty, so without ComProdutosVendidos only the header line is written.
        /// </summary>
        public IEnumerable<IProdutoVendido> ProdutosVendidos { get; protected set; } = Enumerable.Empty<IProdutoVendido>();

        #endregion
    }
}
