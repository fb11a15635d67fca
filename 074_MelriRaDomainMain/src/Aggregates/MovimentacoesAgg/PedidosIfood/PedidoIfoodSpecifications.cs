/*
 * Builds query specifications over stored iFood orders. Each extension method wraps the incoming
 * specification in an AndSpecification with one DirectSpecification predicate, so chained calls
 * each add one more condition. The filters cover the order id, the company, a non-null order,
 * creation date ranges and the order situation. Situation is filtered either by an exact
 * SituacaoPedidoIfood value or by FiltroSituacaoPedidoIfood groups that join several situations.
 * Time cutoffs are read from the clock when the specification is built, not when it is evaluated.
 */
using System;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using MongoDB.Bson;


namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PedidosIfood
{
    public static class PedidoIfoodSpecifications
    {
        /// <summary>
        /// Compares the iFood order id to the reference with string Equals, which is ordinal and
        /// case-sensitive.
        /// </summary>
        public static ISpecification<PedidoIfood> PorReference(this ISpecification<PedidoIfood> specification, string reference)
        {
            return new AndSpecification<PedidoIfood>(specification,
                new DirectSpecification<PedidoIfood>(x => x.Pedido.id.Equals(reference)));
        }

        /// <summary>
        /// Maps a filter group to a set of situations. The groups overlap: Aceito, for example,
        /// falls in the accepted, ready and finalized groups.
        /// </summary>
        public static ISpecification<PedidoIfood> PorSituacao(this ISpecification<PedidoIfood> specification, FiltroSituacaoPedidoIfood filtroSituacaoPedidoIfood)
        {
            switch (filtroSituacaoPedidoIfood)
            {
                //Pedidos Aceitos - Todos
                case FiltroSituacaoPedidoIfood.SituacaoPedidoIfoodAceito:
                    // The accepted group also takes orders still in AguardaConfirmacao, not only
                    // Aceito.
                    return new AndSpecification<PedidoIfood>(specification, 
                        new DirectSpecification<PedidoIfood>(x => x.Situacao == SituacaoPedidoIfood.AguardaConfirmacao || x.Situacao == SituacaoPedidoIfood.Aceito));

                //Pedidos Prontos
                case FiltroSituacaoPedidoIfood.SituacaoPedidoIfoodPronto:
                    // The ready group takes six in-progress situations but drops any order whose
                    // Historicos hold a DespachadoPara483 entry, even when its current situation
                    // is one of the six.
                    return new AndSpecification<PedidoIfood>(specification,
                                new DirectSpecification<PedidoIfood>(x => (x.Situacao == SituacaoPedidoIfood.Aceito || x.Situacao == SituacaoPedidoIfood.EmProcessamento || x.Situacao == SituacaoPedidoIfood.Pronto || x.Situacao == SituacaoPedidoIfood.EmTransporte || x.Situacao == SituacaoPedidoIfood.SaiuParaEntrega || x.Situacao == SituacaoPedidoIfood.RepadacaoPedido) && !x.Historicos.Any(h=> h.Situacao == SituacaoPedidoIfood.DespachadoPara483)));

                //Pedidos Em Rota de Entrega
                case FiltroSituacaoPedidoIfood.SituacaoPedidoIfoodEmEntrega:
                    // The delivery route group matches only Expedicao; EmTransporte and
                    // SaiuParaEntrega belong to the ready and produced groups instead.
                    return new AndSpecification<PedidoIfood>(specification,
                        new DirectSpecification<PedidoIfood>(x => x.Situacao == SituacaoPedidoIfood.Expedicao));

                // Pedidos Finalizados Últimas 12 horas ou Aguardando confirmação do Ifood
                case FiltroSituacaoPedidoIfood.SituacaoPedidoIfoodFinalizado:
                    // The cutoff is fixed here, so built at 20:00 it is 08:00 the same day and
                    // stays there while this specification is reused.
                    var limite = DateTime.Now.AddHours(-12);
                    // The createdAt test is ORed with the situation list. An order created within
                    // the last 12 hours passes whatever its situation, and one in a listed
                    // situation passes at any age.
                    return new AndSpecification<PedidoIfood>(specification,
                        new DirectSpecification<PedidoIfood>(x => x.Situacao == SituacaoPedidoIfood.AguardaConfirmacao || x.Situacao == SituacaoPedidoIfood.Aceito || x.Situacao == SituacaoPedidoIfood.Entregue || x.Situacao == SituacaoPedidoIfood.Recebimento || x.Situacao == SituacaoPedidoIfood.AcaoFacilitada || x.Situacao == SituacaoPedidoIfood.RepadacaoPedido
                        || x.Pedido.createdAt >= limite));

                //Pedidos Aguardando Confirmação
                case FiltroSituacaoPedidoIfood.SituacaoPedidoIfoodAguardaConfirmacao:
                    return new AndSpecification<PedidoIfood>(specification,
                        new DirectSpecification<PedidoIfood>(x => x.Situacao == SituacaoPedidoIfood.AguardaConfirmacao));

                // Matches Aceito alone, unlike the accepted group above, which also takes
                // AguardaConfirmacao.
                case FiltroSituacaoPedidoIfood.SituacaoPedidoIfoodAceitarPedido:
                    return new AndSpecification<PedidoIfood>(specification,
                        new DirectSpecification<PedidoIfood>(x => x.Situacao == SituacaoPedidoIfood.Aceito));

                // Groups the situations EmProcessamento, RepadacaoPedido and Pronto under one
                // filter.
                case FiltroSituacaoPedidoIfood.SituacaoPedidoIfoodImpresso:
                    return new AndSpecification<PedidoIfood>(specification,
                        new DirectSpecification<PedidoIfood>(x => x.Situacao == SituacaoPedidoIfood.EmProcessamento || x.Situacao == SituacaoPedidoIfood.RepadacaoPedido || x.Situacao == SituacaoPedidoIfood.Pronto));

                // This is the only group that includes DespachadoPara483, which the ready group
                // excludes through the history check.
                case FiltroSituacaoPedidoIfood.SituacaoPedidoIfoodProduzido:
                    return new AndSpecification<PedidoIfood>(specification,
                        new DirectSpecification<PedidoIfood>(x => x.Situacao == SituacaoPedidoIfood.EmTransporte || x.Situacao == SituacaoPedidoIfood.SaiuParaEntrega || x.Situacao == SituacaoPedidoIfood.DespachadoPara483));

                // This group mixes finished situations with NovoPedido and Enviado.
                case FiltroSituacaoPedidoIfood.SituacaoPedidoIfoodComprovanteImpresso:
                    return new AndSpecification<PedidoIfood>(specification,
                        new DirectSpecification<PedidoIfood>(x => x.Situacao == SituacaoPedidoIfood.Entregue || x.Situacao == SituacaoPedidoIfood.AcaoFacilitada || x.Situacao == SituacaoPedidoIfood.Recebimento || x.Situacao == SituacaoPedidoIfood.NovoPedido || x.Situacao == SituacaoPedidoIfood.Enviado));

                // Any filter value without a case adds no condition and returns the caller's
                // specification as is.
                default:
                    return specification;
            }
        }

        /// <summary>
        /// Same shape as the finalized group, with EmProcessamento and Pronto added and a day-based
        /// cutoff in place of 12 hours.
        /// </summary>
        public static ISpecification<PedidoIfood> PorFinalizadoDesdeOntem(this ISpecification<PedidoIfood> specification)
        {
            // Today is midnight, so built at 15:30 the cutoff is midnight of the previous day,
            // about 39.5 hours back.
            var limite = DateTime.Today.AddDays(-1);
            // As in the finalized group, the date test is ORed with the situations, so recent
            // orders pass in any situation.
            return new AndSpecification<PedidoIfood>(specification,
                                new DirectSpecification<PedidoIfood>(x =>
                                    x.Situacao == SituacaoPedidoIfood.AguardaConfirmacao
                                    || x.Situacao == SituacaoPedidoIfood.Aceito
                                    || x.Situacao == SituacaoPedidoIfood.Entregue
                                    || x.Situacao == SituacaoPedidoIfood.Recebimento
                                    || x.Situacao == SituacaoPedidoIfood.AcaoFacilitada
                                    || x.Situacao == SituacaoPedidoIfood.EmProcessamento
                                    || x.Situacao == SituacaoPedidoIfood.Pronto
                                    || x.Situacao == SituacaoPedidoIfood.RepadacaoPedido || x.Pedido.createdAt >= limite));
        }

        /// <summary>
        /// Excludes records whose Pedido is null.
        /// </summary>
        public static ISpecification<PedidoIfood> PorPedidoValido(this ISpecification<PedidoIfood> specification)
        {
            return new AndSpecification<PedidoIfood>(specification,
                new DirectSpecification<PedidoIfood>(x => x.Pedido != null));
        }

        /// <summary>
        /// A null or empty reference adds no filter.
        /// </summary>
        public static ISpecification<PedidoIfood> PorEmpresa(this ISpecification<PedidoIfood> specification, string empresaReferencia)
        {
            if (!String.IsNullOrEmpty(empresaReferencia))
            {
                // The string is parsed inside the predicate, so a value that is not a valid
                // ObjectId fails only once the predicate is used, not when this method returns.
                var spec = new AndSpecification<PedidoIfood>(specification,
                    new DirectSpecification<PedidoIfood>(x => x.EmpresaReferencia.Equals(ObjectId.Parse(empresaReferencia))));
                return spec;
            }
            return specification;
        }

        /// <summary>
        /// Not an extension method: it starts a fresh specification that the caller must combine
        /// with others.
        /// </summary>
        public static ISpecification<PedidoIfood> PorDataCriacaoPedido(DateTime dataInicial, DateTime dataFinal)
        {
            var dtInicio = new DirectSpecification<PedidoIfood>(s => s.Pedido.createdAt >= dataInicial);
            var dtFinal = new DirectSpecification<PedidoIfood>(s => s.Pedido.createdAt <= dataFinal);

            // Both bounds are inclusive, so a createdAt equal to dataFinal passes. A dataFinal at
            // midnight leaves out the rest of that day.
            return new AndSpecification<PedidoIfood>(dtInicio, dtFinal);
        }

        /// <summary>
        /// Overload on the exact situation: each listed value yields one equality test on that same
        /// value, with no grouping.
        /// </summary>
        public static ISpecification<PedidoIfood> PorSituacao(this ISpecification<PedidoIfood> specification, SituacaoPedidoIfood situacaoPedidoIfood)
        {
            switch (situacaoPedidoIfood)
            {
                // AguardaConfirmacao matches only itself here, while the grouped overload also
                // puts it in the accepted and finalized groups.
                case SituacaoPedidoIfood.AguardaConfirmacao:
                    return new AndSpecification<PedidoIfood>(specification, 
                        new DirectSpecification<PedidoIfood>(x => x.Situacao == SituacaoPedidoIfood.AguardaConfirmacao));

                //Pedidos Aceitos
                case SituacaoPedidoIfood.Aceito:
                    return new AndSpecification<PedidoIfood>(specification, 
                        new DirectSpecification<PedidoIfood>(x => x.Situacao == SituacaoPedidoIfood.Aceito));

                // Pedidos Em Preparo
                case SituacaoPedidoIfood.EmProcessamento:
                    return new AndSpecification<PedidoIfood>(specification, 
                        new DirectSpecification<PedidoIfood>(x => x.Situacao == SituacaoPedidoIfood.EmProcessamento));

                // Pedidos Prontos
                case SituacaoPedidoIfood.Pronto:
                    return new AndSpecification<PedidoIfood>(specification, 
                        new DirectSpecification<PedidoIfood>(x => x.Situacao == SituacaoPedidoIfood.Pronto));

                //Pedidos Em Rota de Entrega
                case SituacaoPedidoIfood.EmTransporte:
                    return new AndSpecification<PedidoIfood>(specification,
                                new DirectSpecification<PedidoIfood>(x => x.Situacao == SituacaoPedidoIfood.EmTransporte));

                //Pedidos Saiu Para Entrega
                case SituacaoPedidoIfood.SaiuParaEntrega:
                    return new AndSpecification<PedidoIfood>(specification,
                        new DirectSpecification<PedidoIfood>(x => x.Situacao == SituacaoPedidoIfood.SaiuParaEntrega));

                // Pedidos Entregue
                case SituacaoPedidoIfood.Entregue:
                    return new AndSpecification<PedidoIfood>(specification,
                        new DirectSpecification<PedidoIfood>(x => x.Situacao == SituacaoPedidoIfood.Entregue));

                // Pedidos Aguardando confirmação do Ifood
                case SituacaoPedidoIfood.Recebimento:
                    return new AndSpecification<PedidoIfood>(specification,
                        new DirectSpecification<PedidoIfood>(x => x.Situacao == SituacaoPedidoIfood.Recebimento));

                // Pedidos Reenviado
                case SituacaoPedidoIfood.Enviado:
                    return new AndSpecification<PedidoIfood>(specification,
                        new DirectSpecification<PedidoIfood>(x => x.Situacao == SituacaoPedidoIfood.Enviado));

                // Pedidos Enviado para Expedição 
                case SituacaoPedidoIfood.Expedicao:
                    return new AndSpecification<PedidoIfood>(specification,
                        new DirectSpecification<PedidoIfood>(x => x.Situacao == SituacaoPedidoIfood.Expedicao));

                // Pedidos Entrega Facilitada
                case SituacaoPedidoIfood.AcaoFacilitada:
                    return new AndSpecification<PedidoIfood>(specification,
                        new DirectSpecification<PedidoIfood>(x => x.Situacao == SituacaoPedidoIfood.AcaoFacilitada));

                // Pedidos Novo Pedido
                case SituacaoPedidoIfood.NovoPedido:
                    return new AndSpecification<PedidoIfood>(specification,
                        new DirectSpecification<PedidoIfood>(x => x.Situacao == SituacaoPedidoIfood.NovoPedido));

                // Pedidos Despachado para 483
                case SituacaoPedidoIfood.DespachadoPara483:
                    // Selects DespachadoPara483 directly, the same situation that the ready group
                    // rules out when it appears anywhere in the history.
                    return new AndSpecification<PedidoIfood>(specification,
                        new DirectSpecification<PedidoIfood>(x => x.Situacao == SituacaoPedidoIfood.DespachadoPara483));

                // Situations without a case, such as RepadacaoPedido, return the incoming
                // specification unfiltered.
                default:
                    return specification;
            }
        }
    }
}
