/*
 * Picks, for every item of a quotation, the responding supplier with the lowest comparable cost.
 * Apurar first computes each responding participant's total offered value once. For each item it
 * then keeps the eligible proposals and runs the enabled cost components over a context per
 * candidate. The comparable cost is the sum of the parcels those components return. Selection
 * starts from the cheapest candidate and, when tie-breaking is configured, gathers those within
 * the tolerance and narrows them by each configured criterion in order, returning a text that
 * explains the outcome. The component list is sorted once per instance and reused for every item.
 */
using MelriRa.Domain.Main.Aggregates.ComprasAgg.Cotacoes;
using MelriRa.Domain.Main.Services.CotacoesSer.Componentes;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Domain.Main.Services.CotacoesSer
{
    #region Read Me (apuração de cotação)
    /* 
	 * Apura os itens de uma cotação escolhendo o fornecedor de menor custo comparável.
	 * 
	 * Modelo orientado a componentes: o custo comparável do item é a soma das parcelas dos
	 * IComponenteCustoAquisicao habilitados (por padrão: preço base, rateio de frete, rateio de outros custos
	 * e custo financeiro do prazo). Novos componentes são inseridos na lista do serviço
	 * sem tocar na apuração em si.
	 * 
	 * Desempate: dentro da tolerância de custo comparável (percentual configurável; sem tolerância,
	 * apenas custos iguais são considerados empatados), a seleção segue a lista ordenada de critérios
	 * configurada na cotação (prazo, frete, prazo de pagamento ou recência da última compra do fornecedor).
	 * 
	 */
    #endregion
    public class ApuracaoCotacaoService
    {
        /// <summary>
        /// Sorted component list shared by every evaluation of this instance; the Componentes
        /// getter rebuilds the default list if it is ever null.
        /// </summary>
        private IEnumerable<IComponenteCustoAquisicao> _componentes;

        /// <summary>
        /// Passing null makes the constructor fall back to the default components.
        /// </summary>
        public ApuracaoCotacaoService() : this(null) { }

        /// <summary>
        /// A custom sequence replaces the defaults entirely rather than adding to them; it is
        /// sorted and materialized here, so a lazy sequence is enumerated only once.
        /// </summary>
        public ApuracaoCotacaoService(IEnumerable<IComponenteCustoAquisicao> componentes)
        {
            _componentes = ObterComponentesOrdenados(componentes);
        }

        /// <summary>
        /// Componentes utilizados na apuração, ordenados pela ordem de aplicação.
        /// </summary>
        private IEnumerable<IComponenteCustoAquisicao> Componentes
        {
            get { return _componentes ?? (_componentes = ObterComponentesOrdenados(null)); }
        }

        /// <summary>
        /// OrderBy is stable, so components sharing the same Ordem keep the order in which they
        /// were supplied.
        /// </summary>
        private static IEnumerable<IComponenteCustoAquisicao> ObterComponentesOrdenados(IEnumerable<IComponenteCustoAquisicao> componentes)
        {
            return (componentes ?? ComponentesPadrao()).OrderBy(x => x.Ordem).ToList();
        }

        /// <summary>
        /// Componentes padrão de custo comparável utilizados pela apuração.
        /// </summary>
        public static IEnumerable<IComponenteCustoAquisicao> ComponentesPadrao()
        {
            // Returns fresh instances on each call; the order they are applied in comes from each
            // component's Ordem, not from their position in this list.
            return new List<IComponenteCustoAquisicao>
            {
                new PrecoBase(),
                new RateioFrete(),
                new RateioOutrosCustos(),
                new CustoFinanceiroPrazo()
            };
        }

        /// <summary>
        /// Apura todos os itens de uma cotação, indicando o participante vencedor de cada item,
        /// o custo comparável de aquisição por item e a origem de cada parcela do custo.
        /// </summary>
        public virtual IEnumerable<ApuracaoItem> Apurar(Cotacao cotacao, ConfiguracaoApuracaoCotacao configuracao)
        {
            // Both arguments are checked before any totals are computed.
            AssertionConcern.AssertArgumentNotNull(cotacao, "A cotação não foi informada.");
            AssertionConcern.AssertArgumentNotNull(configuracao, "A configuração de apuração não foi informada.");

            // Participant totals are computed once and shared by every item of this call instead
            // of being recomputed per item.
            var totaisPorParticipante = ObterTotaisPorParticipante(cotacao);

            // ToList forces the evaluation now, so enumerating the result twice does not repeat
            // the whole apuração.
            return cotacao.Itens.Select(item => ApurarItem(cotacao, item, configuracao, totaisPorParticipante)).ToList();
        }

        /// <summary>
        /// Candidatos aptos de um item, com o custo comparável e as parcelas de cada um.
        /// </summary>
        public virtual IEnumerable<CandidatoApuracao> ObterCandidatos(Cotacao cotacao, ItemCotacao item, ConfiguracaoApuracaoCotacao configuracao)
        {
            // Recomputes the totals for the whole quotation on each call, since no cached
            // dictionary is kept between calls.
            var totaisPorParticipante = ObterTotaisPorParticipante(cotacao);

            return AvaliarCandidatos(cotacao, item, configuracao, totaisPorParticipante);
        }

        private ApuracaoItem ApurarItem(Cotacao cotacao, ItemCotacao item, ConfiguracaoApuracaoCotacao configuracao, IDictionary<ObjectId, decimal> totaisPorParticipante)
        {
            // Materialized because the candidates are checked for emptiness, counted, sorted and
            // filtered several times afterwards.
            var candidatos = AvaliarCandidatos(cotacao, item, configuracao, totaisPorParticipante).ToList();

            // With no candidate, the item gets an empty participant id, zero cost and price, no
            // parcels and an explanatory message.
            if (!candidatos.Any())
                return new ApuracaoItem(item.Id, ObjectId.Empty, decimal.Zero, decimal.Zero, null, false, null, "Nenhum fornecedor ofertou este item.");

            string descricaoDesempate;
            // The out parameter receives the text describing how the winner was chosen.
            var vencedor = SelecionarVencedor(candidatos, configuracao, out descricaoDesempate);

            return new ApuracaoItem(item.Id, vencedor.Participante.Id, vencedor.CustoComparavel, vencedor.Proposta.PrecoUnitario, vencedor.Parcelas, false, null, descricaoDesempate);
        }

        private IEnumerable<CandidatoApuracao> AvaliarCandidatos(Cotacao cotacao, ItemCotacao item, ConfiguracaoApuracaoCotacao configuracao, IDictionary<ObjectId, decimal> totaisPorParticipante)
        {
            var candidatos = new List<CandidatoApuracao>();

            // Only participants that responded are considered, and only their current response is
            // read.
            foreach (var participante in cotacao.Participantes.Where(x => x.Respondeu))
            {
                var resposta = participante.RespostaCorrente;
                var proposta = resposta.ObterProposta(item.Id);

                // A proposal is skipped when it is missing, marked unavailable, or cannot supply
                // the item's quantity.
                if (HelperObject.IsNull(proposta) || !proposta.Disponivel || !proposta.AtendeQuantidade(item.Quantidade))
                    continue;

                // A participant absent from the dictionary contributes a total of zero instead of
                // throwing.
                var totalParticipante = totaisPorParticipante.ContainsKey(participante.Id) ? totaisPorParticipante[participante.Id] : decimal.Zero;
                var contexto = new ContextoCustoAquisicao(item, participante, resposta, proposta, totalParticipante, configuracao);
                // The comparable cost is the sum of these parcels, e.g. a base of 100 plus 4 of
                // freight share and 1 of other costs gives 105.
                var parcelas = AplicarComponentes(contexto);

                candidatos.Add(new CandidatoApuracao(participante, resposta, proposta, parcelas.Sum(p => p.Valor), parcelas));
            }

            return candidatos;
        }

        private IList<ParcelaCustoApuracao> AplicarComponentes(ContextoCustoAquisicao contexto)
        {
            // Only components enabled by the configuration run, in Ordem order; a component can
            // contribute nothing by returning null, which is filtered out.
            return Componentes.Where(c => c.Habilitado(contexto.Configuracao)).Select(c => c.Aplicar(contexto)).Where(p => HelperObject.IsNotNull(p)).ToList();
        }

        private static CandidatoApuracao SelecionarVencedor(IList<CandidatoApuracao> candidatos, ConfiguracaoApuracaoCotacao configuracao, out string descricaoDesempate)
        {
            // OrderBy is stable, so among equal costs the candidate from the earlier participant
            // comes first.
            var melhor = candidatos.OrderBy(c => c.CustoComparavel).First();

            if (candidatos.Count == 1)
            {
                descricaoDesempate = string.Format("Único fornecedor que ofertou este item. Custo comparável de {0:N4}.", melhor.CustoComparavel);
                return melhor;
            }

            // Without tie-breaking, the cheapest wins even when others have the same cost; only
            // the explanation differs.
            if (!configuracao.PossuiDesempate)
            {
                descricaoDesempate = ExplicarSemDesempate(candidatos, melhor, configuracao.PercentualToleranciaEmpate);
                return melhor;
            }

            // The best candidate always meets its own limit, so this set always includes it.
            var empatados = DentroDaTolerancia(candidatos, melhor, configuracao.PercentualToleranciaEmpate);

            // Only the best candidate is within range, so no criterion is needed.
            if (empatados.Count <= 1)
            {
                descricaoDesempate = ExplicarSemDesempate(candidatos, melhor, configuracao.PercentualToleranciaEmpate);
                return melhor;
            }

            // Criteria run in the configured order, each one narrowing the set left by the
            // previous one.
            foreach (var criterio in configuracao.CriteriosDesempate)
            {
                var desempatados = AplicarCriterio(empatados, criterio);

                if (desempatados.Count == 1)
                {
                    var vencedor = desempatados.First();
                    descricaoDesempate = string.Format("Empate técnico entre {0} fornecedores dentro da tolerância de {1:P2}. Venceu por '{2}' ({3}).",
                        empatados.Count, configuracao.PercentualToleranciaEmpate, HelperEnum.RetornarDescricao(criterio), DescreverValor(vencedor, criterio));
                    return vencedor;
                }

                // A narrowed set of two or more carries forward; an empty result leaves the
                // current set unchanged.
                if (desempatados.Count > 1)
                    empatados = desempatados;
            }

            // Every criterion has been tried without isolating one candidate.
            descricaoDesempate = string.Format("Empate técnico entre {0} fornecedores. Nenhum critério de desempate os separou, escolhido o de menor custo comparável ({1:N4}).",
                empatados.Count, melhor.CustoComparavel);

            // Falls back to cost among the survivors, keeping participant order for equal costs.
            return empatados.OrderBy(c => c.CustoComparavel).First();
        }

        private static string ExplicarSemDesempate(IEnumerable<CandidatoApuracao> candidatos, CandidatoApuracao melhor, decimal toleranciaPercentual)
        {
            // Compares by reference so a different candidate with an equal cost still counts as
            // the runner-up.
            var segundoMenor = candidatos.Where(c => !ReferenceEquals(c, melhor)).OrderBy(c => c.CustoComparavel).FirstOrDefault();

            if (HelperObject.IsNull(segundoMenor))
                return string.Format("Menor custo comparável ({0:N4}).", melhor.CustoComparavel);

            // Gap relative to the best cost: 100 against 103 gives 0.03, shown as 3.00% by P2; a
            // non-positive best cost yields zero to avoid dividing by it.
            var diferencaPercentual = melhor.CustoComparavel > decimal.Zero
                ? (segundoMenor.CustoComparavel - melhor.CustoComparavel) / melhor.CustoComparavel
                : decimal.Zero;

            var toleranciaDescricao = toleranciaPercentual <= decimal.Zero
                ? "Não há tolerância de empate configurada"
                : string.Format("A tolerância de empate configurada é de {0:P2}", toleranciaPercentual);

            return string.Format("Custo comparável de {0:N4}, contra {1:N4} de {2}. ", melhor.CustoComparavel, segundoMenor.CustoComparavel, segundoMenor.Participante.Fornecedor.Nome) +
                   string.Format("{0} e seria necessária de {1:P2} para tratá-los como empatados, então o desempate não foi aplicado.", toleranciaDescricao, diferencaPercentual);
        }

        /// <summary>
        /// With cost 200 and tolerance 0.05 the limit is 210, and candidates up to 210 inclusive
        /// count as tied.
        /// </summary>
        private static IList<CandidatoApuracao> DentroDaTolerancia(IEnumerable<CandidatoApuracao> candidatos, CandidatoApuracao melhor, decimal toleranciaPercentual)
        {
            // Zero or negative tolerance, or a non-positive best cost, falls back to exact
            // equality with the best cost.
            if (toleranciaPercentual <= decimal.Zero || melhor.CustoComparavel <= decimal.Zero)
                return candidatos.Where(c => c.CustoComparavel == melhor.CustoComparavel).ToList();

            var limite = melhor.CustoComparavel * (decimal.One + toleranciaPercentual);

            return candidatos.Where(c => c.CustoComparavel <= limite).ToList();
        }

        private static IList<CandidatoApuracao> AplicarCriterio(IList<CandidatoApuracao> empatados, CriterioDesempateCotacao criterio)
        {
            // Keeps every candidate sharing the best value: shortest delivery, lowest freight,
            // longest payment term or most recent last purchase; an unknown criterion returns the
            // set unchanged.
            switch (criterio)
            {
                case CriterioDesempateCotacao.Prazo:
                    var menorPrazo = empatados.Min(c => c.PrazoEntregaDias);
                    return empatados.Where(c => c.PrazoEntregaDias == menorPrazo).ToList();

                case CriterioDesempateCotacao.Frete:
                    var menorFrete = empatados.Min(c => c.Resposta.ValorFrete);
                    return empatados.Where(c => c.Resposta.ValorFrete == menorFrete).ToList();

                case CriterioDesempateCotacao.CondicaoPagamento:
                    var maiorPrazo = empatados.Max(c => c.Resposta.CondicaoPagamentoDias);
                    return empatados.Where(c => c.Resposta.CondicaoPagamentoDias == maiorPrazo).ToList();

                case CriterioDesempateCotacao.UltimaCompraFornecedor:
                    var maisRecente = empatados.Max(c => c.Participante.Fornecedor.DataUltimaCompra);
                    return empatados.Where(c => c.Participante.Fornecedor.DataUltimaCompra == maisRecente).ToList();

                default:
                    return empatados;
            }
        }

        private static string DescreverValor(CandidatoApuracao candidato, CriterioDesempateCotacao criterio)
        {
            // Produces the winning value shown in the tie-break explanation; currency and date
            // formats follow the current culture.
            switch (criterio)
            {
                case CriterioDesempateCotacao.Prazo:
                    return string.Format("{0} dia(s) de entrega", candidato.PrazoEntregaDias);
                case CriterioDesempateCotacao.Frete:
                    return string.Format("frete de {0:C}", candidato.Resposta.ValorFrete);
                case CriterioDesempateCotacao.CondicaoPagamento:
                    return string.Format("{0} dia(s) de pagamento", candidato.Resposta.CondicaoPagamentoDias);
                case CriterioDesempateCotacao.UltimaCompraFornecedor:
                    return string.Format("última compra em {0:dd/MM/yyyy}", candidato.Participante.Fornecedor.DataUltimaCompra);
                default:
                    return string.Empty;
            }
        }

        private static IDictionary<ObjectId, decimal> ObterTotaisPorParticipante(Cotacao cotacao)
        {
            // Totals are built with the quotation's item quantities via ObterQuantidadeDoItem;
            // ToDictionary throws if two responding participants share an Id.
            return cotacao.Participantes.Where(p => p.Respondeu).ToDictionary(p => p.Id, p => p.RespostaCorrente.ObterValorTotalOfertado(cotacao.ObterQuantidadeDoItem));
        }
    }
}
