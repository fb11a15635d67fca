/*
 * Print view of one production order inside a schedule. It copies the order's description, product
 * and quantity, and keeps the start and end times the caller computed. It then lays out the
 * order's stages one after another. Starting at this order's start time, each stage begins where
 * the previous one ended, with ends computed by CalculoProducao.CalcularDataFinal from the stage's
 * Duracao.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.OrdensProducao;
using MelriRa.Infrastructure.Crosscutting.Model.Industrias;
using MongoDB.Bson;
using System;
using System.Collections.Generic;

namespace MelriRa.Domain.Main.Aggregates.IndustriasAgg.Programacoes
{
    public class ImpressoProgramacaoOrdemProducao
    {
        private readonly string descricao;
        private readonly string produtoProduzido;
        private readonly decimal quantidade;
        private readonly DateTime datahoraInicial;
        private readonly DateTime datahoraFinal;
        /// <summary>
        /// End of the order's own work, before the gap to the next sequential order; it equals
        /// datahoraFinal for the last order and for parallel orders.
        /// </summary>
        private readonly DateTime dataHoraFinalSemIntervalo;

        /// <summary>
        /// Id of the owning schedule, supplied by ImpressoProgramacao.
        /// </summary>
        private readonly ObjectId idProgramacao;

        /// <summary>
        /// Preformatted duration text taken from the schedule item, not recomputed from the stage
        /// times.
        /// </summary>
        private readonly string duracao;

        private readonly IEnumerable<ImpressoProgramacaoEtapaProducao> itens;

        private readonly ObjectId id;

        public ImpressoProgramacaoOrdemProducao(
            OrdemProducao ordemProducao,
            ItemProgramacaoIndustria itemProgramacaoIndustria,
            DateTime dataHoraInicial,
            DateTime dataHoraFinal,
            DateTime dataHoraFinalSemIntervalo,
            CalculoProducao calculo,
            ObjectId idProgramacao
            )
        {
            // The id is taken from the schedule item's order reference rather than read from
            // ordemProducao.
            id = itemProgramacaoIndustria.OrdemProducaoReferencia;

            this.descricao = ordemProducao.Descricao;
            this.produtoProduzido = ordemProducao.ProdutoProduzidoDescricao;
            this.quantidade = ordemProducao.Quantidade;
            this.datahoraInicial = dataHoraInicial;
            this.datahoraFinal = dataHoraFinal;
            this.dataHoraFinalSemIntervalo = dataHoraFinalSemIntervalo;
            this.idProgramacao = idProgramacao;

            this.duracao = itemProgramacaoIndustria.TempoString;

            
            var lista = new List<ImpressoProgramacaoEtapaProducao>();
            // The stage chain starts at this order's start, read through the property after the
            // field is set above; the gap between orders plays no part here.
            DateTime datahoraInicialAuxiliar = this.DataHoraInicial;
            foreach (var etapa in ordemProducao.Etapas)
            {

                DateTime datahoraInicialEtapa = datahoraInicialAuxiliar;
                // Advances the running time so this stage's end becomes the next stage's start;
                // e.g. stages of 30m and 45m from 08:00 give 08:00–08:30 and 08:30–09:15 when the
                // calculator adds the time directly.
                datahoraInicialAuxiliar = calculo.CalcularDataFinal(datahoraInicialAuxiliar, etapa.Duracao, false);

                ImpressoProgramacaoEtapaProducao item = new ImpressoProgramacaoEtapaProducao(
                    etapa,
                    datahoraInicialEtapa,
                    datahoraInicialAuxiliar
                    );

                lista.Add(item);
            }

            // Stages keep the order of ordemProducao.Etapas; an order with no stages gets an empty
            // list.
            this.itens = lista;
        }

        public virtual string Descricao { get { return descricao; } }
        public virtual string ProdutoProduzido { get { return produtoProduzido; } }
        public virtual decimal Quantidade { get { return quantidade; } }
        public virtual DateTime DataHoraInicial { get { return datahoraInicial; } }
        public virtual DateTime DataHoraFinal { get { return datahoraFinal; } }
        public virtual DateTime DataHoraFinalSemIntervalo { get { return dataHoraFinalSemIntervalo; } }

        public virtual ObjectId IdProgramacao { get { return idProgramacao;  } }

        public virtual string Duracao { get { return duracao; } }

        public virtual IEnumerable<ImpressoProgramacaoEtapaProducao> Itens { get { return itens; } }

        public virtual ObjectId Id { get { return id; } }

        //DTO
        public ImpressoProgramacaoOrdemProducao()
        {

        }
    }
}
