/*
 * Checks rules that EFD-Contribuições records apply when fields are set. One is which situation
 * codes each record accepts: a code that does not suit is reported through Erros while the value
 * is still kept. The other is how Layout writes the fields, which SpedFiscalTests.Campos splits so
 * each can be compared.
 */
using System;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes.BlocoA;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes.BlocoC;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes.BlocoD;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Suite.Tests.SpedFiscal;
using Xunit;

namespace Suite.Tests.EfdContribuicao
{
    public class EfdContribuicaoRegrasTests
    {
        /// <summary>
        /// Message a record adds to Erros when COD_SIT does not suit it.
        /// </summary>
        private const string SituacaoInvalida = "Campo Código da situação inválido para o registro.";

        [Fact]
        public void A_service_invoice_takes_only_regular_and_cancelled_situations_and_writes_no_payment_as_9()
        {
            // Every situation value is tried, and each is stored as given. Only regular and
            // cancelled leave no situation message.
            foreach (SituacaoDoDocumentoFiscal situacao in System.Enum.GetValues(typeof(SituacaoDoDocumentoFiscal)))
            {
                var nota = new RegistroA100Default { COD_SIT = situacao, DT_DOC = new DateTime(2024, 3, 1) };
                Assert.Equal(situacao, nota.COD_SIT);
                var aceita = situacao == SituacaoDoDocumentoFiscal.DocumentoRegular || situacao == SituacaoDoDocumentoFiscal.DocumentoCancelado;
                Assert.Equal(!aceita, nota.Erros.Contains(SituacaoInvalida));
            }

            var campos = SpedFiscalTests.Campos(new RegistroA100Default
            {
                IND_OPER = MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Types.IndicadorOperacaoDeServico.ServicoPrestadoPeloEstabelecimento, COD_SIT = SituacaoDoDocumentoFiscal.DocumentoCancelado, COD_PART = "C1",
                DT_DOC = new DateTime(2024, 3, 1), VL_DOC = 50m, IND_PGTO = IndicadorFormaPagamento.SemPagamento
            }.Layout());
            // Field 0 is the record code, followed by 1, 0, the participant C1, and 02 for the
            // cancelled situation.
            Assert.Equal(new[] { "A100", "1", "0", "C1", "02" }, campos.Take(5));
            // Fields 9 to 12 hold the date as day, month and year without separators, an empty
            // field, the value with a comma and two decimals, and 9 for no payment.
            Assert.Equal(new[] { "01032024", "", "50,00", "9" }, campos.Skip(9).Take(4));
        }

        [Fact]
        public void Denied_and_unused_numbers_are_accepted_only_for_electronic_invoices()
        {
            foreach (var (modelo, situacao, invalida) in new[]
            {
                ("55", SituacaoDoDocumentoFiscal.Denegado, false), ("55", SituacaoDoDocumentoFiscal.NumeracaoInutilizada, false),
                ("01", SituacaoDoDocumentoFiscal.Denegado, true), ("01", SituacaoDoDocumentoFiscal.DocumentoRegular, false)
            })
            {
                // Model 55 accepts denied and unused numbers, model 01 gets the situation message
                // when denied, and a regular model 01 passes.
                var nota = new RegistroC100Default { COD_MOD = modelo, COD_SIT = situacao };
                Assert.Equal(situacao, nota.COD_SIT);
                Assert.Equal(invalida, nota.Erros.Contains(SituacaoInvalida));
            }
        }

        [Fact]
        public void The_CT_e_kind_is_written_only_for_model_57()
        {
            var ctrc = new RegistroD100Default { COD_MOD = "08", TP_CTe = TipoCte.Normal, COD_SIT = SituacaoDoDocumentoFiscal.DocumentoRegular };
            // For model 08 the Normal kind is replaced by Outros, while model 57 keeps
            // Complemento.
            Assert.Equal(TipoCte.Outros, ctrc.TP_CTe);
            var cte = new RegistroD100Default { COD_MOD = "57", TP_CTe = TipoCte.Complemento, COD_SIT = SituacaoDoDocumentoFiscal.DocumentoRegular };
            Assert.Equal(TipoCte.Complemento, cte.TP_CTe);

            var camposCtrc = SpedFiscalTests.Campos(ctrc.Layout());
            var camposCte = SpedFiscalTests.Campos(cte.Layout());
            // Both layouts have the same field count, but field 12 holds 1 for model 57 and is
            // empty for 08.
            Assert.Equal(camposCtrc.Length, camposCte.Length);
            Assert.Equal("1", camposCte[12]);
            Assert.Equal("", camposCtrc[12]);
        }
    }
}
