using System;
using MelriRa.Infrastructure.Crosscutting.Boleto.Util;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Arquivo
{
    /// <summary>
    /// Segment T of a CNAB 240 return: the slip the bank reports on (its movement code, nosso
    /// número, document, due date, amount, the payee's own reference and the payer).
    /// </summary>
    public class SegmentoT
    {
        public SegmentoT(string linha)
        {
            CodigoMovimento = int.Parse(linha.Substring(15, 2));
            NossoNumero = linha.Substring(37, 20);
            NumeroDocumento = linha.Substring(58, 15);
            DataVencimento = Utils.LerData(linha.Substring(73, 8));
            ValorTitulo = Utils.LerValor(linha.Substring(81, 15));
            UsoEmpresa = linha.Substring(105, 25);
            NomeSacado = linha.Substring(148, 40);
            ValorTarifas = Utils.LerValor(linha.Substring(198, 15));
        }

        public int CodigoMovimento { get; }
        public string NossoNumero { get; }
        public string NumeroDocumento { get; }
        public DateTime DataVencimento { get; }
        public decimal ValorTitulo { get; }
        public string UsoEmpresa { get; }
        public string NomeSacado { get; }
        public decimal ValorTarifas { get; }

        /// <summary>
        /// The slip's situation by the FEBRABAN movement code: 06 and 17 paid, 02 registered,
        /// 03 refused, 09 written off, 25 written off after protest; any other still in process.
        /// </summary>
        public SituacaoBoleto StatusProcessamentoDoBoleto
        {
            get
            {
                switch (CodigoMovimento)
                {
                    case 6:
                    case 17: return SituacaoBoleto.Pago;
                    case 2: return SituacaoBoleto.Registrado;
                    case 3: return SituacaoBoleto.PagamentoRecusado;
                    case 9: return SituacaoBoleto.Baixado;
                    case 25: return SituacaoBoleto.BaixadoCartorio;
                    default: return SituacaoBoleto.Processando;
                }
            }
        }
    }
}
