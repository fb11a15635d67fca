using System;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Boleto.Banco;
using MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.Instrucao;
using MelriRa.Infrastructure.Crosscutting.Boleto.Util;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto
{
    /// <summary>
    /// One bank slip: who pays whom, how much and when, the bank's number for it and the
    /// instructions the bank follows. Valida checks it and works out, through its bank, the bar
    /// code and the typeable line.
    /// </summary>
    public class Boleto
    {
        public Boleto()
        {
            Instrucoes = new List<IInstrucao>();
        }

        public IBanco Banco { get; set; }
        public Cedente Cedente { get; set; }
        public Sacado.Sacado Sacado { get; set; }
        public string Carteira { get; set; }
        public string VariacaoCarteira { get; set; }
        public string NossoNumero { get; set; }
        public string NumeroDocumento { get; set; }
        public int NumeroParcela { get; set; }
        public decimal ValorBoleto { get; set; }
        public DateTime DataVencimento { get; set; }
        public DateTime DataDocumento { get; set; }
        public DateTime DataProcessamento { get; set; }
        public string LocalPagamento { get; set; }
        public string Aceite { get; set; }
        public int? EspecieDocumento { get; set; }
        public int? FormaCadastramento { get; set; }
        public int? TipoCobranca { get; set; }
        public int? TipoDistribuicao { get; set; }
        public int? TipoEmissao { get; set; }
        public int? TipoTransmissao { get; set; }
        public decimal PercentualJurosMora { get; set; }
        public decimal ValorJurosMora { get; set; }
        public decimal PercentualMulta { get; set; }
        public decimal ValorMulta { get; set; }
        public int DiasIniciarCobrancaDeJuros { get; set; }
        public int DiasIniciarCobrancaDeMulta { get; set; }
        public int DiasAntesVencimentoParaAplicarDesconto { get; set; }
        public decimal PercentualDesconto { get; set; }
        public string IdentificacaoTituloEmpresa { get; set; }
        public bool SolicitacaoDeBaixa { get; set; }
        public bool AlteracaoVencimento { get; set; }
        public bool MostrarComprovanteEntrega { get; set; }
        public bool FormatoCarne { get; set; }
        public TipoArquivo TipoArquivo { get; set; }
        public string CodigoExclusivoBanese { get; set; }
        public IList<IInstrucao> Instrucoes { get; }
        public IList<string> OutrasInstrucoes { get; } = new List<string>();

        /// <summary>
        /// The 44 digits of the bar code, set by Valida.
        /// </summary>
        public string CodigoBarra { get; private set; }

        /// <summary>
        /// The 47 digits of the typeable line, in its five printed groups, set by Valida.
        /// </summary>
        public string LinhaDigitavel { get; private set; }

        /// <summary>
        /// The bank's number for the slip as printed, with its check digit where the bank has one.
        /// </summary>
        public string NossoNumeroFormatado { get; set; }

        public decimal ValorDesconto => decimal.Round(ValorBoleto * PercentualDesconto / 100m, 2, MidpointRounding.AwayFromZero);

        public DateTime DataDesconto => DataVencimento.AddDays(-DiasAntesVencimentoParaAplicarDesconto);

        /// <summary>
        /// Checks that the slip holds what every bank needs and, through its bank, works out the
        /// printed number, the bar code and the typeable line.
        /// </summary>
        public void Valida()
        {
            if (Banco == null)
                throw new Exception("Banco não informado.");
            if (Cedente == null || Cedente.ContaBancaria == null)
                throw new Exception("Cedente ou conta bancária não informados.");
            if (Sacado == null)
                throw new Exception("Sacado não informado.");
            if (ValorBoleto <= 0)
                throw new Exception("Valor do boleto deve ser maior que zero.");
            if (string.IsNullOrWhiteSpace(NossoNumero))
                throw new Exception("Nosso número não informado.");

            Banco.ValidaBoleto(this);
            NossoNumeroFormatado = Banco.FormataNossoNumero(this);

            var campoLivre = Banco.FormataCampoLivre(this);
            var semDigito = Utils.Numerico(Banco.Codigo, 3) + "9" + Utils.FatorVencimento(DataVencimento).ToString("0000")
                            + Utils.Valor(ValorBoleto, 10) + campoLivre;
            var digito = Utils.Modulo11CodigoBarras(semDigito);
            CodigoBarra = semDigito.Substring(0, 4) + digito + semDigito.Substring(4);
            LinhaDigitavel = MontarLinhaDigitavel(CodigoBarra);
        }

        /// <summary>
        /// The typeable line of a bar code: three groups of the bank, currency and free field with a
        /// módulo 10 digit each, the bar code's own check digit, then the due factor and the amount.
        /// </summary>
        public static string MontarLinhaDigitavel(string codigoBarra)
        {
            var campoLivre = codigoBarra.Substring(19, 25);
            var campo1 = codigoBarra.Substring(0, 4) + campoLivre.Substring(0, 5);
            var campo2 = campoLivre.Substring(5, 10);
            var campo3 = campoLivre.Substring(15, 10);
            campo1 += Utils.Modulo10(campo1);
            campo2 += Utils.Modulo10(campo2);
            campo3 += Utils.Modulo10(campo3);

            return $"{campo1.Substring(0, 5)}.{campo1.Substring(5)} {campo2.Substring(0, 5)}.{campo2.Substring(5)} "
                   + $"{campo3.Substring(0, 5)}.{campo3.Substring(5)} {codigoBarra[4]} {codigoBarra.Substring(5, 14)}";
        }
    }
}
