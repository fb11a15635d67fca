/*
 * Checks SPED Fiscal field formatting and the checks records run as their properties are set or
 * laid out. These cover the taxpayer numbers and period in 0000, the fields hidden for a cancelled
 * model-65 C100, and the situation and model lists of C460 and 1105.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.Bloco0;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.Bloco1;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoC;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;
using Xunit;

namespace Suite.Tests.SpedFiscal
{
    public class SpedFiscalRegrasTests
    {
        [Fact]
        public void Fields_are_delimited_cleaned_and_cut_to_their_size()
        {
            // Each formatted field begins with the delimiter. The pipe and the line break inside
            // the text each become one space, the trailing period is dropped, and size 0 cuts
            // nothing.
            Assert.Equal("|Rua A B C", "Rua A|B\r\nC.".FormatarAlfanumericoSpedFiscal(0));
            Assert.Equal("|SUPE", "SUPER".FormatarAlfanumericoSpedFiscal(4));
            // Numeric text keeps only its digits.
            Assert.Equal("|11222333000181", "11.222.333/0001-81".FormatarNumericoSpedFiscal(14));
            // Decimals use a comma and two places; null and DateTime.MinValue both give an empty
            // field.
            Assert.Equal("|1234,50", 1234.5m.FormatarNumericoSpedFiscal());
            Assert.Equal("|", ((decimal?)null).FormatarNumericoSpedFiscal());
            Assert.Equal("|", DateTime.MinValue.FormatarDataSpedFiscal());
            Assert.Equal("|032024", new DateTime(2024, 3, 9).FormatarDataSpedFiscal(MelriRa.Infrastructure.Crosscutting.Enum.FormatoData.MmAaaa));
            // With formatting kept, the sign stays and one decimal place is written.
            Assert.Equal("|-5,5", (-5.5m).FormatarNumericoSpedFiscal(0, 1, removerFormatacao: false));
        }

        [Fact]
        public void The_opening_record_checks_the_taxpayer_number_and_the_period()
        {
            var valido = new Registro0000Default { CNPJ = "11222333000181", CPF = "52998224725", DT_INI = new DateTime(2024, 3, 1), DT_FIN = new DateTime(2024, 3, 31), NOME = "X", UF = "SP", IE = "1" };
            valido.Layout();
            Assert.Empty(valido.Erros);
            // Given both numbers, the record keeps the CNPJ and clears the CPF.
            Assert.Equal(string.Empty, valido.CPF);

            var invalido = new Registro0000Default { CNPJ = "11222333000182", DT_INI = new DateTime(2024, 3, 1), DT_FIN = new DateTime(2024, 4, 30), NOME = "X", UF = "SP", IE = "1" };
            invalido.Layout();
            Assert.Contains("Campo CNPJ inválido.", invalido.Erros);
            // Both problems are listed together: the check digits, and a period running from March
            // into April.
            Assert.Contains("Data Inicial e Final devem pertencer ao mesmo ano/mês.", invalido.Erros);

            var porCpf = new Registro0000Default { CPF = "529.982.247-24", DT_INI = new DateTime(2024, 3, 1), DT_FIN = new DateTime(2024, 3, 31), NOME = "X", UF = "SP", IE = "1" };
            porCpf.Layout();
            // With only a CPF, its bad check digit is the sole error; no CNPJ error is added.
            Assert.Equal(new[] { "Campo CPF inválido." }, porCpf.Erros);
        }

        [Fact]
        public void A_cancelled_consumer_invoice_leaves_its_dates_amounts_and_indicators_blank()
        {
            var nfce = new RegistroC100Default
            {
                COD_MOD = "65", COD_SIT = SituacaoDoDocumentoFiscal.DocumentoCancelado, DT_E_S = new DateTime(2024, 3, 1),
                VL_DOC = 10m, IND_PGTO = MelriRa.Infrastructure.Crosscutting.Enum.IndicadorFormaPagamento.AVista
            };
            // The values are kept but read back as null while the record is a cancelled model 65;
            // switching to model 55 returns the stored 10.
            Assert.Null(nfce.DT_E_S);
            Assert.Null(nfce.VL_DOC);
            Assert.Null(nfce.IND_PGTO);

            nfce.COD_MOD = "55";
            Assert.Equal(10m, nfce.VL_DOC);
        }

        [Fact]
        public void Record_situations_and_models_outside_a_record_s_list_are_reported()
        {
            foreach (var (situacao, invalida) in new[] { (SituacaoDoDocumentoFiscal.Denegado, true), (SituacaoDoDocumentoFiscal.NumeracaoInutilizada, true), (SituacaoDoDocumentoFiscal.DocumentoCancelado, false) })
            {
                var cupom = new RegistroC460Default { COD_SIT = situacao };
                // The situation is stored even when refused, and the error is there right after
                // the set, with no Layout call.
                Assert.Equal(situacao, cupom.COD_SIT);
                Assert.Equal(invalida, cupom.Erros.Contains("Campo Código da situação inválido para o registro."));
            }

            foreach (var (modelo, invalido) in new[] { ("01", false), ("55", false), ("5", true), ("65", true) })
            {
                var exportacao = new Registro1105Default { COD_MOD = modelo };
                Assert.Equal(modelo, exportacao.COD_MOD);
                // Likewise for the model: 01 and 55 pass, 5 and 65 are reported, and the value is
                // kept either way.
                Assert.Equal(invalido, exportacao.Erros.Contains("Campo Código do modelo inválido para o registro."));
            }
        }
    }
}
