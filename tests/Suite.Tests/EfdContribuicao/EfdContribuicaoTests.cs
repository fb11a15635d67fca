/*
 * Builds one month's EFD-Contribuições file through the factory and checks the lines written.
 * GerarArquivo creates each block's opening and closing records and nests child records into their
 * parents before adding the parents. It leaves block 9 and the line totals to Salvar. The test
 * compares record order and selected fields, and checks the closing counts through
 * SpedFiscalTests.ConferirTotais.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes.BlocoC;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes.BlocoM;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Types;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using Suite.Tests.SpedFiscal;
using Xunit;

namespace Suite.Tests.EfdContribuicao
{
    public class EfdContribuicaoTests
    {
        /// <summary>
        /// A month of one company under the non-cumulative regime with one purchase invoice that
        /// gives PIS/COFINS credit, written through the factory as the domain's builder drives it.
        /// </summary>
        internal static IList<string> GerarArquivo()
        {
            // Versao is the builder through which every block and Salvar are reached.
            var efd = new ArquivoFactory<EfdContribuicaoFactory<EfdContribuicaoArquivoDefault>>().Arquivo.Versao;

            efd.Bloco0.CriarRegistro0000();
            var r0000 = efd.Bloco0.Registro0000;
            // Versao006 as text is Versao006, and cutting its first six characters leaves 006, the
            // version written right after 0000.
            r0000.COD_VER = Versao.Versao006.ToString().Substring(6);
            r0000.TIPO_ESCRIT = Finalidade.ArquivoOriginal;
            r0000.DT_INI = new DateTime(2024, 3, 1);
            r0000.DT_FIN = new DateTime(2024, 3, 31);
            r0000.NOME = "Mercado Boa Vista Ltda";
            r0000.CNPJ = "11222333000181";
            r0000.UF = "SP";
            r0000.COD_MUN = 3550308;
            r0000.IND_NAT_PJ = IndicadorNaturezaPessoaJuridica.PessoaJuridicaEmGeralNaoParticipanteDeSCPComoSociaOstensiva;
            r0000.IND_ATIV = AtividadePreponderante.AtividadeDeComercio;
            r0000.CriarRegistro0001();
            var r0001 = r0000.Registro0001;
            // 0100 and 0140 are created, filled, then added with their Adicionar calls. 0110 is
            // created into a property and filled in place.
            var r0100 = r0001.CriarRegistro0100();
            r0100.NOME = "Contador Silva";
            r0100.CPF = "52998224725";
            r0100.CRC = "SP123456";
            r0100.COD_MUN = 3550308;
            r0001.AdicionarRegistro0100(r0100);
            r0001.CriarRegistro0110();
            // All three indicators are written as 1, as the expected 0110 line shows.
            r0001.Registro0110.COD_INC_TRIB = IndicadorDeIncidenciaTributaria.ExclusivamenteNoRegimeNaoCumulativo;
            r0001.Registro0110.IND_APRO_CRED = IndicadorDeMetodoDeApropriacaoDeCreditos.Direta;
            r0001.Registro0110.COD_TIPO_CONT = IndicadorDoTipoDeContribuicao.ExclusivamenteAliquotaBasica;
            var r0140 = r0001.CriarRegistro0140();
            r0140.NOME = "Mercado Boa Vista Ltda";
            r0140.CNPJ = "11222333000181";
            r0140.UF = "SP";
            r0140.IE = "123456789110";
            r0140.COD_MUN = 3550308;
            r0001.AdicionarRegistro0140(r0140);

            // Block A gets only its opening and closing, and its opening line carries 1. Block C,
            // which holds data, carries 0.
            efd.BlocoA.CriarRegistroA001();
            efd.BlocoA.CriarRegistroA990();

            efd.BlocoC.CriarRegistroC001();
            // C170 goes into C100, C100 into C010 and C010 into C001, and the file lists them from
            // C010 down.
            var c010 = new RegistroC010Default { CNPJ = "11222333000181", IND_ESCRI = IndicadorDaApuracaoDasContribuicoesECreditos.Individualizado };
            var c100 = new RegistroC100Default
            {
                IND_OPER = TipoDeOperacao.Entrada,
                IND_EMIT = EmitenteDoDocumentoFiscal.EmissaoDeTerceiros,
                COD_PART = "F1",
                COD_MOD = "55",
                COD_SIT = SituacaoDoDocumentoFiscal.DocumentoRegular,
                SER = "1",
                NUM_DOC = 987,
                CHV_NFE = "35240311222333000181550010000009871000009870",
                DT_DOC = new DateTime(2024, 3, 5),
                DT_E_S = new DateTime(2024, 3, 6),
                VL_DOC = 1000m,
                IND_PGTO = IndicadorFormaPagamento.APrazo,
                VL_MERC = 1000m,
                IND_FRT = ModalidadeFrete.ContratacaoPorContaEDestinatario,
                VL_PIS = 16.5m,
                VL_COFINS = 76m
            };
            // The credits follow from base and rate: 1000 × 1.65% = 16.50 for PIS and 1000 × 7.6%
            // = 76.00 for COFINS, matching the invoice totals.
            c100.AdicionarRegistroC170(new RegistroC170Default
            {
                NUM_ITEM = 1,
                COD_ITEM = "10",
                QTD = 100m,
                UNID = "UN",
                VL_ITEM = 1000m,
                IND_MOV = MovimentoEstoque.Sim,
                CST_ICMS = 0,
                CFOP = 1102,
                CST_PIS = 50,
                VL_BC_PIS = 1000m,
                ALIQ_PIS = 1.65m,
                VL_PIS = 16.5m,
                CST_COFINS = 50,
                VL_BC_COFINS = 1000m,
                ALIQ_COFINS = 7.6m,
                VL_COFINS = 76m
            });
            c010.AdicionarRegistroC100(c100);
            efd.BlocoC.RegistroC001.AdicionarRegistroC010(c010);
            efd.BlocoC.CriarRegistroC990();

            efd.BlocoD.CriarRegistroD001();
            efd.BlocoD.CriarRegistroD990();
            efd.BlocoF.CriarRegistroF001();
            efd.BlocoF.CriarRegistroF990();
            efd.BlocoI.CriarRegistroI001();
            efd.BlocoI.CriarRegistroI990();
            efd.BlocoM.CriarRegistroM001();
            // M200 and M600 are added with no values set, and each still writes a line.
            efd.BlocoM.RegistroM001.AdicionarRegistroM200(new RegistroM200Default());
            efd.BlocoM.RegistroM001.AdicionarRegistroM600(new RegistroM600Default());
            efd.BlocoM.CriarRegistroM990();
            efd.BlocoP.CriarRegistroP001();
            efd.BlocoP.CriarRegistroP990();
            efd.Bloco1.CriarRegistro1001();
            efd.Bloco1.CriarRegistro1990();
            // Block 0's closing is created after every other block, yet the file still places it
            // right after 0140.
            efd.Bloco0.CriarRegistro0990();

            // Salvar writes the lines, including block 9, which GerarArquivo never builds, and
            // ConteudoDoArquivo hands them back.
            efd.Salvar();
            return efd.ConteudoDoArquivo;
        }

        [Fact]
        public void An_EFD_Contribuicoes_file_is_written_block_by_block_with_its_closing_counts()
        {
            var linhas = GerarArquivo();
            // Dropping the 9900 lines leaves the records built here plus 9001, 9990 and 9999 to
            // compare in order.
            var registros = linhas.Select(l => SpedFiscalTests.Campos(l)[0]).Where(r => r != "9900").ToList();

            Assert.Equal(
                new[] { "0000", "0001", "0100", "0110", "0140", "0990", "A001", "A990", "C001", "C010", "C100", "C170", "C990",
                        "D001", "D990", "F001", "F990", "I001", "I990", "M001", "M200", "M600", "M990", "P001", "P990",
                        "1001", "1990", "9001", "9990", "9999" },
                registros);
            // The 0000 line carries version 006 and purpose 0, then both dates as day-month-year,
            // the name, CNPJ, state and city code, nature 00 and activity 2, with empty fields
            // left between pipes.
            Assert.Equal("|0000|006|0|||01032024|31032024|Mercado Boa Vista Ltda|11222333000181|SP|3550308||00|2|", linhas[0]);
            Assert.Equal("|0110|1|1|1||", linhas[3]);
            Assert.Equal("|A001|1|", linhas[6]);
            Assert.Equal("|C001|0|", linhas[8]);
            var c100 = SpedFiscalTests.Campos(linhas[10]);
            // C100 splits into 29 fields counting the record code. After it come 0 for incoming, 1
            // for third-party issue and, after the model, 00 for regular, and payment on term is
            // written as 1.
            Assert.Equal(29, c100.Length);
            Assert.Equal(new[] { "C100", "0", "1", "F1", "55", "00", "1", "987" }, c100.Take(8));
            Assert.Equal(new[] { "05032024", "06032024", "1000,00", "1" }, c100.Skip(9).Take(4));
            Assert.Equal(new[] { "16,50", "76,00" }, c100.Skip(25).Take(2));
            var c170 = SpedFiscalTests.Campos(linhas[11]);
            Assert.Equal(37, c170.Length);
            // Quantity is written with five decimals and amounts with two, and the item
            // description is empty since none was set.
            Assert.Equal(new[] { "1", "10", "", "100,00000", "UN", "1000,00" }, c170.Skip(1).Take(6));
            Assert.Equal(new[] { "50", "1000,00" }, c170.Skip(24).Take(2));
            // Of the 37 fields of C170, PIS sits at field 29 and COFINS at 35.
            Assert.Equal("16,50", c170[29]);
            Assert.Equal("76,00", c170[35]);
            // ConferirTotais is given the block letters in the order the file writes them.
            SpedFiscalTests.ConferirTotais(linhas, "0ACDFIMP1");
        }
    }
}
