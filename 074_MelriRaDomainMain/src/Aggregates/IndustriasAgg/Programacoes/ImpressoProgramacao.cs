/*
 * Builds a read-only print view of an industrial schedule: it copies the schedule's header data
 * and turns each schedule item into an ImpressoProgramacaoOrdemProducao with computed start and
 * end times. Times come from CalculoProducao.CalcularDataFinal. In sequential mode each order
 * starts where the previous one ended, with the configured gap added between orders. In parallel
 * mode every order starts at the schedule start. Interruptions are passed through unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MongoDB.Bson;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.OrdensProducao;
using MelriRa.Infrastructure.Crosscutting.Model.Industrias;

namespace MelriRa.Domain.Main.Aggregates.IndustriasAgg.Programacoes
{
    public class ImpressoProgramacao
    {
        private readonly string descricao;
        private readonly DateTime datahoraInicial;
        private readonly DateTime datahoraFinal;
        
        /// <summary>
        /// Human-readable summary of how orders are laid out, built once in the constructor from
        /// the Sequencial flag.
        /// </summary>
        private readonly string intervaloOrdensTexto;

        /// <summary>
        /// One entry per schedule item, in the same order as programacaoIndustria.Itens.
        /// </summary>
        private readonly IEnumerable<ImpressoProgramacaoOrdemProducao> itens;
        private readonly IEnumerable<Interrupcao> interrupcoes;

        /// <summary>
        /// Schedule id, also handed to every order entry so each can point back to its schedule.
        /// </summary>
        private readonly ObjectId id;

        public ImpressoProgramacao(
            ProgramacaoIndustria programacaoIndustria,
            IEnumerable<OrdemProducao> ordensProducao,
            CalculoProducao calculo)
        {
            this.id = programacaoIndustria.Id;

            this.descricao = programacaoIndustria.Descricao;
            this.datahoraInicial = programacaoIndustria.DataHoraInicial;
            this.datahoraFinal = programacaoIndustria.DataHoraFinal;

            // IntervaloOrdens is a DateTime whose time-of-day part is the gap, hence the HH:mm:ss
            // format here and the TimeOfDay reads below.
            this.intervaloOrdensTexto = 
                programacaoIndustria.Sequencial ? $"Ordens de produção programadas em sequência com intervalo de {programacaoIndustria.IntervaloOrdens:HH:mm:ss}" :
                $"Ordens de produção programadas paralelamente";
            
            var listaOrdemDeProducao = new List<ImpressoProgramacaoOrdemProducao>();
            // Running end time carried between iterations, seeded with the schedule start so the
            // first sequential order starts there; it reads the property, so the field must
            // already be assigned above.
            DateTime dataFinalAuxiliar = this.DataHoraInicial;
            
            // Materialised into an array so the loop can index it and recognise the last item by
            // position.
            var arrayItens = programacaoIndustria.Itens.ToArray();
            for (int i = 0; i < arrayItens.Length; i++)
            {
                var item = arrayItens[i];

                // Finds the order whose Id equals the item's reference; orders not referenced by
                // any item are ignored.
                OrdemProducao ordemProducao = ordensProducao.FirstOrDefault(x => x.Id.Equals(item.OrdemProducaoReferencia));

                // Default start for parallel mode, where every order begins at the schedule start.
                DateTime datahoraInicial = this.DataHoraInicial;

                TimeSpan temposItem = item.OrdemProducaoTempo;

                DateTime dataHoraFinalSemIntervalo;
                if (programacaoIndustria.Sequencial)
                {

                    datahoraInicial = dataFinalAuxiliar;

                    // The gap is added to every order except the last, so the schedule does not
                    // end with idle time; e.g. with a 00:15 gap a 1h item is passed to the
                    // calculator as 1h15m.
                    if (arrayItens.Length - 1 != i)
                    {
                        temposItem += programacaoIndustria.IntervaloOrdens.TimeOfDay;
                    }

                    // This result is both this order's end and, through dataFinalAuxiliar, the
                    // next order's start.
                    dataFinalAuxiliar = calculo.CalcularDataFinal(datahoraInicial, temposItem, false);

                    if (arrayItens.Length - 1 != i)
                    {
                        // Removes the gap again by plain subtraction to get the end of actual
                        // production; e.g. a computed end of 09:15 with a 00:15 gap gives 09:00.
                        dataHoraFinalSemIntervalo = dataFinalAuxiliar - programacaoIndustria.IntervaloOrdens.TimeOfDay;
                    }
                    else
                    {
                        dataHoraFinalSemIntervalo = dataFinalAuxiliar;
                    }
                }
                else
                {
                    // Parallel orders do not chain, so the ends with and without interval are the
                    // same value.
                    dataFinalAuxiliar = calculo.CalcularDataFinal(datahoraInicial, temposItem, false);
                    dataHoraFinalSemIntervalo = dataFinalAuxiliar;
                }

                ImpressoProgramacaoOrdemProducao impressoProgramacaoOrdemProducao = new ImpressoProgramacaoOrdemProducao(
                    ordemProducao,
                    item,
                    datahoraInicial,
                    dataFinalAuxiliar,
                    dataHoraFinalSemIntervalo,
                    calculo,
                    this.Id);
                    
                listaOrdemDeProducao.Add(impressoProgramacaoOrdemProducao);
                    
            }

            this.itens = listaOrdemDeProducao;
            this.interrupcoes = programacaoIndustria.Interrupcoes;
        }

        public virtual string Descricao { get { return descricao; } }
        public virtual DateTime DataHoraInicial { get { return datahoraInicial; } }
        public virtual DateTime DataHoraFinal { get { return datahoraFinal; } }

        public virtual string IntervaloOrdensTexto { get { return intervaloOrdensTexto; } }

        public virtual IEnumerable<ImpressoProgramacaoOrdemProducao> Itens { get { return itens; } }
        public virtual IEnumerable<Interrupcao> Interrupcoes { get { return interrupcoes; } }
        
        public virtual ObjectId Id { get { return id; } }
        
        //DTO
        public ImpressoProgramacao()
        {
        }
    }
}
