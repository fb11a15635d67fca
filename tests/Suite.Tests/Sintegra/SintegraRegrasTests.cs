/*
 * Checks Sintegra layout rules record by record: how the type-90 totals are split over lines and
 * counted, how type-54 item numbers 990 to 999 blank their fields, and how type 70 reports a bad
 * taxpayer number while still writing its line.
 */
using System;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Sintegra.Classes;
using MelriRa.Infrastructure.Crosscutting.Sintegra.Types;
using Xunit;

namespace Suite.Tests.Sintegra
{
    public class SintegraRegrasTests
    {
        [Fact]
        public void Type_90_takes_nine_totals_a_line_and_every_line_carries_the_number_of_type_90_lines()
        {
            var arquivo = new SintegraArquivoNacional();
            arquivo.Registro10.Cgcmf = "11222333000181";
            arquivo.Registro90.Cgcmf = "11222333000181";
            var r10 = arquivo.Registro10;
            r10.CriarRegistro11();
            r10.AdicionarRegistro50(r10.CriarRegistro50());
            r10.AdicionarRegistro50(r10.CriarRegistro50());
            r10.AdicionarRegistro51(r10.CriarRegistro51());
            r10.AdicionarRegistro53(r10.CriarRegistro53());
            r10.AdicionarRegistro54(r10.CriarRegistro54());
            r10.AdicionarRegistro55(r10.CriarRegistro55());
            r10.AdicionarRegistro56(r10.CriarRegistro56());
            r10.AdicionarRegistro57(r10.CriarRegistro57());
            r10.AdicionarRegistro70(r10.CriarRegistro70());
            var inventario = r10.CriarRegistro74();
            inventario.CodigoDoProduto = "7";
            r10.AdicionarRegistro74(inventario);

            arquivo.Salvar();
            var totais = arquivo.ConteudoDoArquivo.Where(l => l.StartsWith("90")).ToList();

            // Fourteen lines: types 10 and 11, two 50s, one each of 51, 53, 54, 55, 56, 57, 70 and
            // 74, and the two type-90 lines.
            Assert.Equal(14, arquivo.ConteudoDoArquivo.Count);
            Assert.Equal(2, totais.Count);
            Assert.All(totais, l => Assert.Equal("2", l.Substring(125)));
            // Each total is the two-digit type plus an eight-digit count, ten characters, and nine
            // of them fill positions 30 to 119. That pushes the grand total 99 onto a second line.
            // Types 10 and 11 get no total of their own.
            Assert.Equal("5000000002" + "5100000001" + "5300000001" + "5400000001" + "5500000001" + "5600000001" + "5700000001" + "7000000001" + "7400000001", totais[0].Substring(30, 90));
            // The second line's 99 counts all 14 lines, both type-90 lines included, and the 80
            // unused characters are spaces.
            Assert.Equal("9900000014", totais[1].Substring(30, 10));
            Assert.Equal(new string(' ', 80), totais[1].Substring(40, 80));
        }

        [Fact]
        public void Item_lines_990_to_999_carry_no_tax_code_nor_product()
        {
            var item = new Registro54Default { Cnpj = "11222333000181", Modelo = "55", Serie = "1", Numero = 5, Cfop = 5102, Cst = 60, CodigoDoProdutoOuServico = "A1", ValorDoProduto = 3m };
            item.NumeroDoItem = 1;
            // Item 1 writes CST 60 as 060, the item number in three digits and the product code
            // padded to 14.
            Assert.Equal("060" + "001" + "A1            ", item.Layout().Substring(31, 20));
            item.NumeroDoItem = 991;
            Assert.Equal("   " + "991" + new string(' ', 14), item.Layout().Substring(31, 20));
            // The value is still written: 3m as twelve digits with two implied decimals.
            Assert.Equal("000000000300", item.Layout().Substring(62, 12));
        }

        [Fact]
        public void Records_report_a_taxpayer_number_whose_check_digits_fail_and_write_the_situation_letter()
        {
            var transporte = new Registro70Default { Cnpj = "11222333000180", DataDeEmissaoUtilizacao = new DateTime(2024, 3, 2), Situacao = SituacaoCtrc.Cancelado };
            var linha = transporte.Layout();
            Assert.Contains("Campo CNPJ inválido.", transporte.Erros);
            // The line is built despite the error; Cancelado puts S in the last position, and the
            // date goes as yyyymmdd.
            Assert.Equal("S", linha.Substring(125));
            Assert.Equal("20240302", linha.Substring(30, 8));

            transporte = new Registro70Default { Cnpj = "52998224725", DataDeEmissaoUtilizacao = new DateTime(2024, 3, 2), Situacao = SituacaoCtrc.Normal };
            linha = transporte.Layout();
            Assert.Empty(transporte.Erros);
            // The eleven-digit number passes the check, and with no state registration set, the 14
            // characters after it read ISENTO.
            Assert.Equal("ISENTO", linha.Substring(16, 14).TrimEnd());
            Assert.Equal("N", linha.Substring(125));
        }
    }
}
