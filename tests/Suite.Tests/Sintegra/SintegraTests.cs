/*
 * Writes a whole Sintegra file through the same factory path the domain uses and checks the
 * fixed-width lines. NovoArquivo fills records 10 and 11 and the taxpayer fields of type 90.
 * AdicionarNota adds a type-50 note at 18 percent. The test then adds one type-54 item before
 * Salvar fills ConteudoDoArquivo, which is read back line by line.
 */
using System;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.Sintegra.Classes;
using MelriRa.Infrastructure.Crosscutting.Sintegra.Types;
using Xunit;

namespace Suite.Tests.Sintegra
{
    public class SintegraTests
    {
        private const string Cnpj = "11.222.333/0001-81";

        private static SintegraArquivoNacional NovoArquivo()
        {
            // As the Sintegra builder of the domain creates it.
            var arquivo = new ArquivoFactory<SintegraFactory<SintegraArquivoNacional>>().Arquivo.Versao;
            var registro10 = arquivo.Registro10;
            registro10.Cgcmf = Cnpj;
            registro10.InscricaoEstadual = "123.456.789.110";
            registro10.NomeDoContribuinte = "Mercado São João Ltda";
            registro10.Municipio = "São Paulo";
            registro10.UnidadeDaFederacao = "SP";
            registro10.DataInicial = new DateTime(2024, 3, 1);
            registro10.DataFinal = new DateTime(2024, 3, 31);
            registro10.CodigoDaIdentificacaoDaEstruturaDoArquivoMagneticoEntregue = IdentificacaoDaEstruturaDoArquivoMagneticoEntregue.EstruturaConformeConvenioIcms5795NaVersaoDoConvenioIcms7603;
            registro10.CodigoDaIdentificacaoDaNaturezaDasOperacoesInformadas = DescricaoDoCodigoDaNaturezaDasOperacoes.TotalidadeDasOperacoesDoInformante;
            registro10.CodigoDaFinalidadeDoArquivoMagnetico = Finalidade.Normal;
            registro10.CriarRegistro11();
            registro10.Registro11.Logradouro = "Rua das Flores";
            registro10.Registro11.Numero = "120";
            registro10.Registro11.Bairro = "Centro";
            registro10.Registro11.Cep = "01001-000";
            registro10.Registro11.NomeDoContato = "Ana";
            registro10.Registro11.Telefone = "(11) 3333-4444";
            // Type 90 takes its own taxpayer number and registration, so they are set here as well
            // as on type 10.
            arquivo.Registro90.Cgcmf = Cnpj;
            arquivo.Registro90.InscricaoEstadual = "123.456.789.110";
            return arquivo;
        }

        private static void AdicionarNota(SintegraArquivoNacional arquivo, long numero, int dia, decimal valor)
        {
            var nota = arquivo.Registro10.CriarRegistro50();
            nota.Cnpj = Cnpj;
            nota.InscricaoEstadual = "123456789110";
            nota.DataDeEmissaoOuRecebimento = new DateTime(2024, 3, dia);
            nota.UnidadeDaFederacao = "SP";
            nota.Modelo = "55";
            nota.Serie = "1";
            nota.Numero = numero;
            nota.Cfop = 5102;
            nota.Emitente = EmitenteDoDocumentoFiscal.EmissaoPropria;
            nota.ValorTotal = valor;
            nota.BaseDeCalculoDoIcms = valor;
            nota.ValorDoIcms = valor * 0.18m;
            nota.Aliquota = 18m;
            nota.Situacao = SituacaoDaNotaFiscal.DocumentoFiscalNormal;
            arquivo.Registro10.AdicionarRegistro50(nota);
        }

        [Fact]
        public void A_Sintegra_file_is_written_with_its_records_in_order_and_the_type_90_totals()
        {
            var arquivo = NovoArquivo();
            AdicionarNota(arquivo, 1234567, 20, 1500.25m);
            AdicionarNota(arquivo, 88, 5, 10m);
            var item = arquivo.Registro10.CriarRegistro54();
            item.Cnpj = Cnpj;
            item.Modelo = "55";
            item.Serie = "1";
            item.Numero = 88;
            item.Cfop = 5102;
            item.Cst = 0;
            item.NumeroDoItem = 1;
            item.CodigoDoProdutoOuServico = "abc-1";
            item.Quantidade = 2.5m;
            item.ValorDoProduto = 10m;
            item.AliquotaIcms = 18m;
            arquivo.Registro10.AdicionarRegistro54(item);

            arquivo.Salvar();
            var linhas = arquivo.ConteudoDoArquivo.ToList();

            Assert.Equal(new[] { "10", "11", "50", "50", "54", "90" }, linhas.Select(l => l.Substring(0, 2)));
            // Every line is padded to 126 characters, whatever it holds.
            Assert.All(linhas, l => Assert.Equal(126, l.Length));
            // Text is upper-cased and stripped of accents, the taxpayer number loses its
            // punctuation, and the registration is left-justified in 14 characters.
            Assert.Equal("10" + "11222333000181" + "123456789110  " + "MERCADO SAO JOAO LTDA", linhas[0].Substring(0, 51));
            Assert.Equal("SAO PAULO", linhas[0].Substring(65, 30).TrimEnd());
            // From position 95: the state, ten zeros, both dates as yyyymmdd, then three one-digit
            // codes chosen by the enum settings.
            Assert.Equal("SP" + "0000000000" + "20240301" + "20240331" + "331", linhas[0].Substring(95));
            Assert.Equal("11RUA DAS FLORES", linhas[1].Substring(0, 36).TrimEnd());
            // The postal code keeps only its digits.
            Assert.Equal("01001000", linhas[1].Substring(78, 8));
            // Notes come out by date; the long number keeps its last six digits.
            Assert.Equal("20240305", linhas[2].Substring(30, 8));
            Assert.Equal("000088", linhas[2].Substring(45, 6));
            Assert.Equal("234567", linhas[3].Substring(45, 6));
            // The total 1500.25 is written with two implied decimals, 150025, padded with zeros to
            // 13 digits.
            Assert.Equal("0000000150025", linhas[3].Substring(56, 13));
            // EmissaoPropria is written as P.
            Assert.Equal("P", linhas[3].Substring(55, 1));
            // The last five characters are the 18 percent rate as 1800, with two implied decimals,
            // and N for a normal note.
            Assert.Equal("1800N", linhas[3].Substring(121, 5));
            // Item: quantity with three decimals, code in capitals.
            Assert.Equal("ABC-1", linhas[4].Substring(37, 14).TrimEnd());
            // 2.5 becomes 2500 with three implied decimals, padded to eleven digits.
            Assert.Equal("00000002500", linhas[4].Substring(51, 11));
            // Type 90: per-type counts, the grand total of the file's lines, and one type-90 line.
            Assert.Equal("90" + "11222333000181" + "123456789110  ", linhas[5].Substring(0, 30));
            // Only the types present get a total; 99 counts all six lines, the type-90 line itself
            // included.
            Assert.Equal("5000000002" + "5400000001" + "9900000006", linhas[5].Substring(30, 30));
            Assert.Equal("1", linhas[5].Substring(125));
        }
    }
}
