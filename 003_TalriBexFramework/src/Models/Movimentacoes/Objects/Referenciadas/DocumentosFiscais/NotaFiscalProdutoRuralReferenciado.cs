using System;

namespace TalriBex.Framework.Models.Movimentacoes.Objects.Referenciadas.DocumentosFiscais
{
    /// <summary>
    /// A rural producer's invoice referred to by state, issue month, series, number, producer
    /// documents, model and the transport bill key.
    /// </summary>
    public class NotaFiscalProdutoRuralReferenciado : DocumentoFiscalReferenciado
    {
        public NotaFiscalProdutoRuralReferenciado(int ufCodigoIbge, DateTime dataEmissao, string serie, string numero,
            string cnpj, string cpf, string ie, string modelo, string chaveDeAcessoCte)
        {
            UfCodigoIbge = ufCodigoIbge;
            DataEmissao = dataEmissao;
            Serie = serie;
            Numero = numero;
            Cnpj = cnpj;
            Cpf = cpf;
            Ie = ie;
            Modelo = modelo;
            ChaveDeAcessoCte = chaveDeAcessoCte;
        }

        public int UfCodigoIbge { get; }
        public DateTime DataEmissao { get; }
        public string Serie { get; }
        public string Numero { get; }
        public string Cnpj { get; }
        public string Cpf { get; }
        public string Ie { get; }
        public string Modelo { get; }
        public string ChaveDeAcessoCte { get; }
    }
}
