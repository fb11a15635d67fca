/*
 * Builds the digital rural cash book in memory through its record tree. Record 0000 holds the
 * producer and has the child 0010, a Q100 entry is added to it, and record 9999 closes the file.
 * Salvar on the version then fills ConteudoDoArquivo with one pipe-delimited line per record. The
 * expected lines fix how documents, dates, codes and amounts are normalized.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.LivroCaixaDigitalProdutorRural.Classes;
using MelriRa.Infrastructure.Crosscutting.LivroCaixaDigitalProdutorRural.Types;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using Xunit;

namespace Suite.Tests.LivroCaixaDigitalProdutorRural
{
    public class LivroCaixaDigitalProdutorRuralTests
    {
        [Fact]
        public void The_rural_cash_book_holds_the_producer_the_entries_and_the_line_count_at_its_end()
        {
            var arquivo = new ArquivoFactory<LivroCaixaDigitalProdutorRuralFactory<LivroCaixaDigitalProdutorRuralArquivoDefault>>();
            var bloco = arquivo.Arquivo.Versao.BlocoDefault;
            bloco.CriarRegistro0000();
            bloco.Registro0000.CPF = "123.456.789-09";
            bloco.Registro0000.NOME = "Joao da Silva";
            bloco.Registro0000.DT_INI = new DateTime(2024, 1, 1);
            bloco.Registro0000.DT_FIN = new DateTime(2024, 12, 31);
            bloco.Registro0000.CriarRegistro0010();
            bloco.Registro0000.Registro0010.FORMA_APUR = FormaApuracao.LivroCaixa;
            var lancamento = bloco.Registro0000.CriarRegistroQ100();
            lancamento.DATA = new DateTime(2024, 3, 5);
            lancamento.COD_IMOVEL = "1";
            lancamento.COD_CONTA = "2";
            lancamento.NUM_DOC = "NF 123";
            lancamento.TIPO_DOC = TipoDocumento.NotaFiscal;
            // A pipe inside the text would break the field layout, so the output writes it as a
            // space.
            lancamento.HIST = "Venda de milho | safra";
            lancamento.ID_PARTIC = "12345678000190";
            lancamento.TIPO_LANC = TipoLancamento.ReceitaAtividadeRural;
            // 1234.5 is written as whole cents, 123450, and the exit value that is never set
            // appears as 000.
            lancamento.VL_ENTRADA = 1234.5m;
            lancamento.SLD_FIN = 1234.5m;
            lancamento.NAT_SLD_FIN = "P";
            bloco.Registro0000.AdicionarRegistroQ100(lancamento);
            bloco.CriarRegistro9999();
            bloco.Registro9999.IDENT_NOM = "Contador";
            bloco.Registro9999.IDENT_CPF_CNPJ = "987.654.321-00";
            bloco.Registro9999.IND_CRC = "SP123456";
            bloco.Registro9999.FONE = "(11) 3333 4444";

            ((ArquivoDefault)arquivo.Arquivo.Versao).Salvar();

            // CPF and phone lose their punctuation, dates become ddMMyyyy, and codes 1 and 2 are
            // padded to 001 and 002. The last field of 9999 is the line count of the file, 4.
            Assert.Equal(new[]
            {
                "|0000|LCDPR|0013|12345678909|Joao da Silva|0|0||01012024|31122024",
                "|0010|1",
                "|Q100|05032024|001|002|NF 123|1|Venda de milho   safra|12345678000190|1|123450|000|123450|P",
                "|9999|Contador|98765432100|SP123456||1133334444|4"
            }, arquivo.Arquivo.Versao.ConteudoDoArquivo);
        }
    }
}
