/*
 * Builds a CNAB 240 remittance for a list of slips and writes it to the caller's stream. Every
 * record is first built in memory through the local Escrever, which checks its length, keeps it
 * and raises LinhaDeArquivoGerada. The stream is written only after the file trailer is built.
 * Both headers use the first slip's assignor, and the trailers' counts come from the detail
 * numbering and the list of built lines.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using MelriRa.Infrastructure.Crosscutting.Boleto.Banco;
using MelriRa.Infrastructure.Crosscutting.Boleto.Enums;
using MelriRa.Infrastructure.Crosscutting.Boleto.Util;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Arquivo
{
    /// <summary>
    /// A remittance file in the FEBRABAN CNAB 240 layout: the file header, one batch with a
    /// header, segments P (the slip) and Q (the payer) for each slip, the batch trailer with the
    /// batch's record count and its slips' count and total, and the file trailer. Every record is
    /// 240 characters; lines end with CR LF.
    /// </summary>
    public class ArquivoRemessaCNAB240
    {
        public const int TamanhoRegistro = 240;

        /// <summary>
        /// Raised for each accepted record as it is built, before the stream is written. The slip
        /// is null for headers and trailers, and a handler that throws stops the file.
        /// </summary>
        public event EventHandler<LinhaDeArquivoGeradaArgs> LinhaDeArquivoGerada;

        public void GerarArquivoRemessa(IBanco banco, IList<Boleto.Boleto> boletos, Stream arquivo, int numeroArquivoRemessa, DateTime dataGeracao)
        {
            // An empty list is refused before any record is built, which also keeps boletos[0]
            // below from failing.
            if (boletos.Count == 0)
                throw new Exception("Nenhum boleto para gerar o arquivo de remessa.");

            var cedente = boletos[0].Cedente;
            var linhas = new List<string>();

            void Escrever(string linha, Boleto.Boleto boleto, EnumTipodeLinha tipo)
            {
                // A record of any other width stops the file before anything reaches the stream,
                // instead of shifting the later columns.
                if (linha.Length != TamanhoRegistro)
                    throw new Exception($"Registro {tipo} com {linha.Length} posições; o leiaute CNAB 240 pede {TamanhoRegistro}.");

                linhas.Add(linha);
                LinhaDeArquivoGerada?.Invoke(this, new LinhaDeArquivoGeradaArgs(boleto, linha, tipo));
            }

            Escrever(HeaderArquivo(banco, cedente, numeroArquivoRemessa, dataGeracao), null, EnumTipodeLinha.HeaderDeArquivo);
            Escrever(HeaderLote(banco, cedente, numeroArquivoRemessa, dataGeracao), null, EnumTipodeLinha.HeaderDeLote);

            // Detail numbering runs across both segments: the first slip's P is 1 and its Q is 2,
            // and the second slip's P is 3.
            var registro = 0;
            foreach (var boleto in boletos)
            {
                boleto.Valida();
                Escrever(SegmentoP(banco, boleto, ++registro), boleto, EnumTipodeLinha.DetalheSegmentoP);
                Escrever(SegmentoQ(banco, boleto, ++registro), boleto, EnumTipodeLinha.DetalheSegmentoQ);
            }

            // Adds the batch header and trailer to the details: with 3 slips registro ends at 6,
            // so the trailer states 8.
            Escrever(TrailerLote(banco, registro + 2, boletos.Count, boletos.Sum(x => x.ValorBoleto)), null, EnumTipodeLinha.TraillerDeLote);
            // linhas holds both headers, the details and the batch trailer; the + 1 counts the
            // file trailer itself, so 3 slips give 10.
            Escrever(TrailerArquivo(banco, linhas.Count + 1), null, EnumTipodeLinha.TraillerDeArquivo);

            // Flushed but not disposed, so the caller's stream stays open; characters outside
            // ASCII are written as '?'.
            var escritor = new StreamWriter(arquivo, Encoding.ASCII);
            foreach (var linha in linhas)
                escritor.Write(linha + "\r\n");
            escritor.Flush();
        }

        private static string ContaCorrente(Boleto.Cedente cedente)
        {
            var conta = cedente.ContaBancaria;
            return Utils.Numerico(conta.Agencia, 5) + Utils.Alfanumerico(conta.DigitoAgencia, 1)
                   + Utils.Numerico(conta.Conta, 12) + Utils.Alfanumerico(conta.DigitoConta, 1) + " ";
        }

        /// <summary>
        /// Only a null Convenio falls back to the assignor's code; an empty one is kept.
        /// </summary>
        private static string Convenio(Boleto.Cedente cedente) => Utils.Alfanumerico(cedente.Convenio ?? cedente.Codigo, 20);

        /// <summary>
        /// The file number takes 6 digits here and 8 in the batch header; only the purpose Teste
        /// gives REMESSA-TESTE.
        /// </summary>
        public static string HeaderArquivo(IBanco banco, Boleto.Cedente cedente, int numeroArquivoRemessa, DateTime dataGeracao)
        {
            return Utils.Numerico(banco.Codigo, 3) + "0000" + "0" + new string(' ', 9)
                   + cedente.TipoInscricao + Utils.Numerico(cedente.CpfCnpj, 14) + Convenio(cedente) + ContaCorrente(cedente)
                   + Utils.Alfanumerico(cedente.Nome, 30) + Utils.Alfanumerico(banco.Nome, 30) + new string(' ', 10)
                   + "1" + dataGeracao.ToString("ddMMyyyy") + dataGeracao.ToString("HHmmss")
                   + Utils.Numerico(numeroArquivoRemessa, 6) + "084" + "00000" + new string(' ', 20)
                   + Utils.Alfanumerico(cedente.FinalidadeArquivoRemessaRetorno == FinalidadeArquivoRemessaRetorno.Teste ? "REMESSA-TESTE" : "REMESSA-PRODUCAO", 20)
                   + new string(' ', 29);
        }

        public static string HeaderLote(IBanco banco, Boleto.Cedente cedente, int numeroArquivoRemessa, DateTime dataGeracao)
        {
            return Utils.Numerico(banco.Codigo, 3) + "0001" + "1" + "R" + "01" + "  " + "042" + " "
                   + cedente.TipoInscricao + Utils.Numerico(cedente.CpfCnpj, 15) + Convenio(cedente) + ContaCorrente(cedente)
                   + Utils.Alfanumerico(cedente.Nome, 30) + new string(' ', 80)
                   + Utils.Numerico(numeroArquivoRemessa, 8) + dataGeracao.ToString("ddMMyyyy") + "00000000" + new string(' ', 33);
        }

        public static string SegmentoP(IBanco banco, Boleto.Boleto boleto, int registro)
        {
            // A write-off request wins over a due-date change. SegmentoQ repeats this choice, so
            // both segments of a slip carry the same code.
            var movimento = boleto.SolicitacaoDeBaixa ? "02" : boleto.AlteracaoVencimento ? "06" : "01";
            // A fixed interest value wins over a percentage. With neither, code 3 zeroes the date;
            // otherwise the date is the due date plus at least one day, so a slip due on the 10th
            // with 0 days gives the 11th.
            var juros = boleto.ValorJurosMora > 0 ? "1" : boleto.PercentualJurosMora > 0 ? "2" : "3";
            var valorJuros = boleto.ValorJurosMora > 0 ? boleto.ValorJurosMora : boleto.PercentualJurosMora;
            // The percentage and DataDesconto are written only when the percentage is positive;
            // otherwise the date and the value are zero.
            var desconto = boleto.PercentualDesconto > 0 ? "1" : "0";
            // Code 1 needs a protest instruction and a payer not marked NaoProtestar, and takes
            // its days from the first such instruction; code 3 writes 0 days.
            var protesto = boleto.Sacado.NaoProtestar ? "3" : boleto.Instrucoes.Any(x => x.IsInstrucaoProtesto) ? "1" : "3";
            var diasProtesto = protesto == "1" ? boleto.Instrucoes.First(x => x.IsInstrucaoProtesto).QuantidadeDias : 0;

            // Null codes fall back to 1, 1, 2, 2 and 2 for collection type, registration form,
            // issue type, distribution and document kind. '/' and '-' are taken out of the nosso
            // número, and acceptance S or A is written as A.
            return Utils.Numerico(banco.Codigo, 3) + "0001" + "3" + Utils.Numerico(registro, 5) + "P" + " " + movimento
                   + ContaCorrente(boleto.Cedente)
                   + Utils.Alfanumerico(banco.FormataNossoNumero(boleto).Replace("/", string.Empty).Replace("-", string.Empty), 20)
                   + Utils.Numerico(boleto.TipoCobranca ?? 1, 1) + Utils.Numerico(boleto.FormaCadastramento ?? 1, 1) + "1"
                   + Utils.Numerico(boleto.TipoEmissao ?? 2, 1) + Utils.Numerico(boleto.TipoDistribuicao ?? 2, 1)
                   + Utils.Alfanumerico(boleto.NumeroDocumento, 15) + Utils.Data(boleto.DataVencimento) + Utils.Valor(boleto.ValorBoleto, 15)
                   + "00000" + " " + Utils.Numerico(boleto.EspecieDocumento ?? 2, 2) + (boleto.Aceite == "S" || boleto.Aceite == "A" ? "A" : "N")
                   + Utils.Data(boleto.DataDocumento)
                   + juros + (juros == "3" ? "00000000" : Utils.Data(boleto.DataVencimento.AddDays(Math.Max(boleto.DiasIniciarCobrancaDeJuros, 1)))) + Utils.Valor(valorJuros, 15)
                   + desconto + (desconto == "0" ? "00000000" : Utils.Data(boleto.DataDesconto)) + Utils.Valor(desconto == "0" ? 0m : boleto.PercentualDesconto, 15)
                   + Utils.Valor(0m, 15) + Utils.Valor(0m, 15) + Utils.Alfanumerico(boleto.IdentificacaoTituloEmpresa, 25)
                   + protesto + Utils.Numerico(diasProtesto, 2) + "2" + "000" + "09" + Utils.Numerico(boleto.Cedente.Contrato, 10) + " ";
        }

        public static string SegmentoQ(IBanco banco, Boleto.Boleto boleto, int registro)
        {
            var sacado = boleto.Sacado;
            var endereco = sacado.Endereco;
            var cep = Utils.Numerico(endereco.Cep, 8);
            return Utils.Numerico(banco.Codigo, 3) + "0001" + "3" + Utils.Numerico(registro, 5) + "Q" + " "
                   + (boleto.SolicitacaoDeBaixa ? "02" : boleto.AlteracaoVencimento ? "06" : "01")
                   + sacado.TipoInscricao + Utils.Numerico(sacado.CpfCnpj, 15) + Utils.Alfanumerico(sacado.Nome, 40)
                   + Utils.Alfanumerico(endereco.EnderecoCompleto, 40) + Utils.Alfanumerico(endereco.Bairro, 15)
                   + cep + Utils.Alfanumerico(endereco.Cidade, 15) + Utils.Alfanumerico(endereco.Uf, 2)
                   + "0" + new string('0', 15) + new string(' ', 40) + "000" + new string(' ', 20) + new string(' ', 8);
        }

        /// <summary>
        /// valorTotal is the sum of ValorBoleto over all slips, the same values each segment P
        /// writes.
        /// </summary>
        public static string TrailerLote(IBanco banco, int quantidadeRegistros, int quantidadeBoletos, decimal valorTotal)
        {
            return Utils.Numerico(banco.Codigo, 3) + "0001" + "5" + new string(' ', 9) + Utils.Numerico(quantidadeRegistros, 6)
                   + Utils.Numerico(quantidadeBoletos, 6) + Utils.Valor(valorTotal, 17)
                   + new string('0', 23 * 3) + new string(' ', 8) + new string(' ', 117);
        }

        /// <summary>
        /// The fixed batch count matches the single batch that GerarArquivoRemessa writes.
        /// </summary>
        public static string TrailerArquivo(IBanco banco, int quantidadeRegistros)
        {
            return Utils.Numerico(banco.Codigo, 3) + "9999" + "9" + new string(' ', 9) + "000001"
                   + Utils.Numerico(quantidadeRegistros, 6) + "000000" + new string(' ', 205);
        }
    }
}
