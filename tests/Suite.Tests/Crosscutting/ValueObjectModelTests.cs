/*
 * Tests for the fixed catalogs of value objects, looked up by code: movement situations, ICMS
 * situations under both regimes, relief reasons, payment kinds, states, freight modalities and
 * PIS/COFINS situations. Each test pins the type a code maps to, what that type exposes, and which
 * codes map to nothing. Two of them drive the paged search services and check the total count
 * separately from the page contents.
 */
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.UFs;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresOperacaoConsumidorFinal;
using MelriRa.Infrastructure.Crosscutting.Model.ModalidadesFrete;
using MelriRa.Infrastructure.Crosscutting.Model.MotivosDesoneracaoICMS;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria.CsSOSN;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria.CsSTICMS;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.UFs;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Recebimentos;
using Xunit;
using BoletoRecebido = MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Recebimentos.Boleto;
using EnumModalidadeFrete = MelriRa.Infrastructure.Crosscutting.Enum.ModalidadeFrete;

namespace Suite.Tests.Crosscutting
{
    public class ValueObjectModelTests
    {
        [Fact]
        public void A_movement_situation_is_found_by_its_code_with_what_it_allows()
        {
            Assert.IsType<Aguardando>(SituacoesMovimentacao.ObterPorCodigo(1));
            // The extension on int performs the same lookup as
            // SituacoesMovimentacao.ObterPorCodigo.
            Assert.True(1.ObterPorCodigo() is IPendente);
            Assert.False(SituacoesMovimentacao.ObterPorCodigo(2) is IPendente);
            Assert.IsType<Todos>(SituacoesMovimentacao.ObterPorCodigo(99));
            Assert.Null(SituacoesMovimentacao.ObterPorCodigo(1000));
            Assert.Equal(4, (int)SituacoesMovimentacao.Cancelado);
        }

        [Fact]
        public void An_icms_situation_takes_the_taxation_of_its_code_and_maps_to_the_other_regime()
        {
            // CST 60 is typed by the taxation it stands for, and its counterpart in the other
            // regime is CSOSN 500.
            var cst60 = SituacaoTributariaValueObjectService.ObterPorCodigo(60);
            Assert.True(cst60 is IICMSCobradoAnteriormentePorSubstituicaoTributaria);
            Assert.IsType<CSOSN500>(cst60.ObterSituacaoTributariaInversa());
            // ToCSOSN returns null for this CST even though ObterSituacaoTributariaInversa finds
            // CSOSN500, so the two methods are not interchangeable.
            Assert.Null(cst60.ToCSOSN());

            var csosn102 = SituacaoTributariaValueObjectService.ObterPorCodigoCsosn(102);
            Assert.True(csosn102 is INaoTributado);
            Assert.Null(csosn102.ToCSTICMS());
            Assert.IsType<CST00>(csosn102.ObterSituacaoTributariaInversa());
            // ObterPorCodigoCsosn only knows CSOSN codes: 60 exists as a CST but gives null here.
            Assert.Null(SituacaoTributariaValueObjectService.ObterPorCodigoCsosn(60));
        }

        [Fact]
        public void A_cst_offers_only_the_relief_reasons_the_nfe_accepts_for_it()
        {
            // Every list checked here starts with code 0, and CST 0 offers nothing beyond it.
            Assert.Equal(new[] { 0, 6, 7, 9 }, MotivosDesoneracaoICMS.ObterDadosPorCst(30).Select(x => x.Codigo));
            Assert.Equal(new[] { 0, 3, 9, 12 }, MotivosDesoneracaoICMS.ObterDadosPorCst(20).Select(x => x.Codigo));
            Assert.Equal(new[] { 0 }, MotivosDesoneracaoICMS.ObterDadosPorCst(0).Select(x => x.Codigo));
        }

        [Fact]
        public void A_payment_kind_is_found_by_code_with_how_it_is_received()
        {
            // Code 8 can produce a manual boleto and is received as a boleto; code 7 is received
            // by card.
            var boleto = EspeciePagamentoValueObjectService.ObterEspeciePagamentoPorCodigo(8);
            Assert.True(boleto.PodeGerarBoletoManual);
            Assert.IsType<BoletoRecebido>(boleto.EspecieRecebimento);
            Assert.True(EspeciePagamentoValueObjectService.ObterEspeciePagamentoPorCodigo(7).EspecieRecebimento is Cartao);
            Assert.IsType<EspeciePagamentoECF>(EspeciePagamentoValueObjectService.ObterEspeciePagamentoPorCodigo(1));
            // Code 6 is not in the catalog, so the lookup gives null.
            Assert.Null(EspeciePagamentoValueObjectService.ObterEspeciePagamentoPorCodigo(6));

            // The PDV list is a subset of the payment kinds: it includes 24 and leaves out 23.
            var pdv = new EspeciePagamentoValueObjectRepository().EspeciesPagamentosDiponiveisPdv.Select(x => x.Codigo).ToList();
            Assert.DoesNotContain(23, pdv);
            Assert.Contains(24, pdv);
        }

        [Fact]
        public void A_value_object_search_matches_code_or_text_and_pages_what_it_found()
        {
            // The filter "santa" matches case-insensitively and finds a single state. Tamanho is
            // the number of matches, 1.
            var pagina = new UFValueObjectService().PesquisarAsync("santa", 1, 10).Result;
            Assert.Equal(1, pagina.Tamanho);
            Assert.Equal("SC", pagina.Lista.Cast<UFDto>().Single().Sigla);

            // An empty filter matches all 28 entries. Page 2 of size 10 holds entries 11 to 20, so
            // Tamanho stays 28 while the list has 10 items, the first being RN.
            var segunda = new UFValueObjectService().PesquisarAsync(string.Empty, 2, 10).Result;
            Assert.Equal(28, segunda.Tamanho);
            Assert.Equal(10, segunda.Lista.Count());
            Assert.Equal("RN", segunda.Lista.Cast<UFDto>().First().Sigla);
        }

        [Fact]
        public void A_state_is_found_by_abbreviation_in_any_case()
        {
            // The leading space and the lower case still give 35, so the abbreviation is trimmed
            // and case-folded before matching. An unknown abbreviation gives 0, not null.
            Assert.Equal(35, new UFValueObjectRepository().ObterCodigoIbgePorSigla(" sp"));
            Assert.Equal(0, new UFValueObjectRepository().ObterCodigoIbgePorSigla("XX"));
            // A state looked up by its IBGE code carries its country, with Bacen code 1058.
            Assert.Equal(1058, UFValueObjectService.ObterPorCodigoIbge(43).Pais.CodigoBacen);
        }

        [Fact]
        public void A_freight_modality_carries_its_value_and_the_tax_books_indicator_of_its_code()
        {
            // The value set on the factory survives Criar, and code 9 gives SemFrete with the
            // fiscal-books indicator of the same name.
            var semFrete = ModalidadeFreteFactory.Init().SetarValor(12.5m).Criar(code: 9);
            Assert.IsType<SemFrete>(semFrete);
            Assert.Equal(12.5m, semFrete.Valor);
            Assert.Equal(EnumModalidadeFrete.SemFrete, semFrete.ModalidadeEscrituracaoFiscal);
            // Code 7 has no modality, so Criar returns null.
            Assert.Null(ModalidadeFreteFactory.Init().Criar(code: 7));
            Assert.IsType<ConsumidorFinal>(IndicadoresOperacaoConsumidorFinal.ObterPorCodigo(1));
        }

        [Fact]
        public void The_pis_cofins_searches_split_outgoing_and_incoming_csts()
        {
            // A page size of 100 is larger than either catalog, so Tamanho counts every entry: 10
            // outgoing CSTs and 23 incoming.
            var saidas = new CSTPISCOFINSSaidaValueObjectService().PesquisarAsync(string.Empty, 1, 100).Result;
            var entradas = new CSTPISCOFINSEntradaValueObjectService().PesquisarAsync(string.Empty, 1, 100).Result;
            Assert.Equal(10, saidas.Tamanho);
            Assert.Equal(23, entradas.Tamanho);
            // Code 4 is typed as non-taxed with a revenue nature.
            Assert.True(CSTPISCOFINSValueObjectService.ObterCSTPISCOFINSPorCodigo(4) is ICSTPISCOFINSNaoTributadoComNaturezaReceita);
        }
    }
}
