/*
 * Builds one month's SPED Fiscal file through the domain's factory and blocks, then checks its
 * lines against fixed expectations and the counting rules every file keeps. GerarArquivo opens
 * each block with its x001 record, fills it and closes it with x990. It creates 0990 after all
 * other blocks, before Salvar writes the lines. ConferirTotais then parses each line with Campos
 * and compares every closing and block-9 count with the records actually present.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces;
using Xunit;

namespace Suite.Tests.SpedFiscal
{
    public class SpedFiscalTests
    {
        /// <summary>
        /// A month of one company with one sale (C100 with an item and its summary), written through
        /// the factory and the blocks as the domain's SPED Fiscal builder drives them.
        /// </summary>
        internal static IList<string> GerarArquivo()
        {
            // The generic factory picks the version-017 class, which is reached through
            // Arquivo.Versao.
            var fabrica = new ArquivoFactory<SpedFiscalFactory<SpedFiscalArquivoVersao017>>();
            ISpedFiscalArquivoDefault sped = fabrica.Arquivo.Versao;

            sped.Bloco0.CriarRegistro0000();
            var r0000 = sped.Bloco0.Registro0000;
            r0000.COD_VER = "017";
            r0000.COD_FIN = "0";
            r0000.DT_INI = new DateTime(2024, 3, 1);
            r0000.DT_FIN = new DateTime(2024, 3, 31);
            r0000.NOME = "Mercado Boa Vista Ltda.";
            r0000.CNPJ = "11.222.333/0001-81";
            r0000.UF = "sp";
            r0000.IE = "123456789110";
            r0000.COD_MUN = 3550308;
            r0000.IND_PERFIL = "A";
            r0000.IND_ATIV = AtividadePreponderanteSpedFiscal.Outros;
            r0000.CriarRegistro0001();
            var r0001 = r0000.Registro0001;
            var r0005 = r0001.CriarRegistro0005();
            r0005.FANTASIA = "Boa Vista";
            r0005.CEP = "01001-000";
            r0005.END = "Rua das Flores";
            r0005.NUM = "120";
            r0005.BAIRRO = "Centro";
            var r0100 = r0001.CriarRegistro0100();
            r0100.NOME = "Contador Silva";
            r0100.CPF = "529.982.247-25";
            r0100.CRC = "SP123456";
            r0100.COD_MUN = 3550308;
            var r0190 = r0001.CriarRegistro0190();
            r0190.UNID = "UN";
            r0190.DESCR = "Unidade";
            r0001.AdicionarRegistro0190(r0190);
            var r0200 = r0001.CriarRegistro0200();
            r0200.COD_ITEM = "10";
            r0200.DESCR_ITEM = "Arroz 5kg";
            r0200.UNID_INV = "UN";
            r0200.TIPO_ITEM = 0;
            r0200.COD_NCM = "10063021";
            r0001.AdicionarRegistro0200(r0200);

            // Block B gets only its opening and closing, which makes B001 carry the no-data
            // indicator.
            sped.BlocoB.CriarRegistroB001();
            sped.BlocoB.CriarRegistroB990();

            sped.BlocoC.CriarRegistroC001();
            var c100 = sped.BlocoC.RegistroC001.CriarRegistroC100();
            c100.IND_OPER = TipoDeOperacao.Saida;
            c100.IND_EMIT = EmitenteDoDocumentoFiscal.EmissaoPropria;
            c100.COD_MOD = "55";
            c100.COD_SIT = SituacaoDoDocumentoFiscal.DocumentoRegular;
            c100.SER = "1";
            c100.NUM_DOC = 1234;
            c100.CHV_NFE = "35240311222333000181550010000012341000012345";
            c100.DT_DOC = new DateTime(2024, 3, 10);
            c100.DT_E_S = new DateTime(2024, 3, 10);
            c100.VL_DOC = 1500.5m;
            c100.IND_PGTO = IndicadorFormaPagamento.AVista;
            c100.VL_MERC = 1500.5m;
            c100.IND_FRT = ModalidadeFrete.SemOcorrenciaTransporte;
            c100.VL_BC_ICMS = 1500.5m;
            c100.VL_ICMS = 270.09m;
            var c190 = c100.CriarRegistroC190();
            c190.CST_ICMS = "000";
            c190.CFOP = 5102;
            c190.ALIQ_ICMS = 18m;
            c190.VL_OPR = 1500.5m;
            c190.VL_BC_ICMS = 1500.5m;
            c190.VL_ICMS = 270.09m;
            c100.AdicionarRegistroC190(c190);
            sped.BlocoC.RegistroC001.AdicionarRegistroC100(c100);
            sped.BlocoC.CriarRegistroC990();

            sped.BlocoD.CriarRegistroD001();
            sped.BlocoD.CriarRegistroD990();
            sped.BlocoE.CriarRegistroE001();
            var e100 = sped.BlocoE.RegistroE001.CriarRegistroE100();
            e100.DT_INI = r0000.DT_INI;
            e100.DT_FIN = r0000.DT_FIN;
            e100.CriarRegistroE110();
            sped.BlocoE.RegistroE001.AdicionarRegistroE100(e100);
            sped.BlocoE.CriarRegistroE990();
            sped.BlocoG.CriarRegistroG001();
            sped.BlocoG.CriarRegistroG990();
            sped.BlocoH.CriarRegistroH001();
            sped.BlocoH.CriarRegistroH990();
            sped.BlocoK.CriarRegistroK001();
            sped.BlocoK.CriarRegistroK990();
            sped.Bloco1.CriarRegistro1001();
            sped.Bloco1.Registro1001.CriarRegistro1010();
            sped.Bloco1.CriarRegistro1990();
            sped.Bloco0.CriarRegistro0990();

            ((IArquivoDefault)sped).Salvar();
            return ((IArquivoDefault)sped).ConteudoDoArquivo;
        }

        /// <summary>
        /// Splits on the pipe and drops the empty pieces before the first and after the last
        /// delimiter: |0001|0| gives 0001 and 0. A line without both end pipes would lose a real
        /// field.
        /// </summary>
        internal static string[] Campos(string linha) => linha.Split('|').Skip(1).Take(linha.Split('|').Length - 2).ToArray();

        /// <summary>
        /// The rules every SPED file keeps: each line is a pipe-delimited record; each block's
        /// closing counts the block's lines, itself included; 9900 gives each record code's line
        /// count (its own line too), 9990 the lines of block 9 and 9999 the lines of the file.
        /// </summary>
        internal static void ConferirTotais(IList<string> linhas, string encerramentos)
        {
            // The record code is the first field of each line.
            var registros = linhas.Select(l => Campos(l)[0]).ToList();
            Assert.All(linhas, l => Assert.True(l.StartsWith("|") && l.EndsWith("|"), l));
            foreach (var bloco in encerramentos)
            {
                // Single demands exactly one closing line per block. Its count includes the x001
                // and x990 lines, since every code starting with the block character is counted.
                var fechamento = linhas.Single(l => l.StartsWith("|" + bloco + "990|"));
                Assert.Equal(registros.Count(r => r[0] == bloco).ToString(), Campos(fechamento)[1]);
            }

            var contagens = linhas.Where(l => l.StartsWith("|9900|")).Select(Campos).ToList();
            // Every distinct code, 9900 itself and the block-9 codes included, needs a 9900 line,
            // and no 9900 line may name an absent code.
            Assert.Equal(registros.Distinct().OrderBy(r => r), contagens.Select(c => c[1]).OrderBy(r => r));
            Assert.All(contagens, c => Assert.Equal(registros.Count(r => r == c[1]).ToString(), c[2]));
            // 9990 counts the lines whose code starts with 9, so 9990 and 9999 count themselves.
            Assert.Equal(registros.Count(r => r[0] == '9').ToString(), Campos(linhas.Single(l => l.StartsWith("|9990|")))[1]);
            Assert.Equal("|9999|" + linhas.Count + "|", linhas.Last());
        }

        [Fact]
        public void A_SPED_Fiscal_file_is_written_block_by_block_with_its_closing_counts()
        {
            var linhas = GerarArquivo();

            // The 9900 lines are filtered out and the list stops at 9001. This checks the order of
            // every block and leaves 9900, 9990 and 9999 to ConferirTotais.
            Assert.Equal(
                new[] { "0000", "0001", "0005", "0100", "0190", "0200", "0990", "B001", "B990", "C001", "C100", "C190", "C990",
                        "D001", "D990", "E001", "E100", "E110", "E990", "G001", "G990", "H001", "H990", "K001", "K990",
                        "1001", "1010", "1990", "9001" },
                linhas.Select(l => Campos(l)[0]).Where(r => r != "9900").Take(29));
            // The name loses its trailing period, the CNPJ its punctuation, and the state is
            // upper-cased. Dates are ddmmyyyy, the unset CPF is an empty field, and Outros is
            // written as 1.
            Assert.Equal("|0000|017|0|01032024|31032024|Mercado Boa Vista Ltda|11222333000181||SP|123456789110|3550308|||A|1|", linhas[0]);
            Assert.Equal("|0001|0|", linhas[1]);
            // Blocks 0 and C hold records and open with 0; block B has only its opening and
            // closing and opens with 1.
            Assert.Equal("|B001|1|", linhas[7]);
            Assert.Equal("|C001|0|", linhas[9]);
            var c100 = Campos(linhas[10]);
            // 29 fields, the record code included; index 8 is not checked.
            Assert.Equal(29, c100.Length);
            // Saida writes 1 and EmissaoPropria 0; the field after them is empty and the regular
            // situation is 00.
            Assert.Equal(new[] { "C100", "1", "0", "", "55", "00", "1", "1234" }, c100.Take(8));
            // Both dates as ddmmyyyy, the value with two decimals after a comma, and AVista as 0.
            Assert.Equal(new[] { "10032024", "10032024", "1500,50", "0" }, c100.Skip(9).Take(4));
            Assert.Equal("9", c100[16]);
            // The rate comes out as 018,00, the unset amounts as 0,00, and the last field is
            // empty.
            Assert.Equal("|C190|000|5102|018,00|1500,50|1500,50|270,09|0,00|0,00|0,00|0,00||", linhas[11]);
            // Block 9 is left out of the letters because its 9990 closing is checked separately.
            ConferirTotais(linhas, "0BCDEGHK1");
        }
    }
}
