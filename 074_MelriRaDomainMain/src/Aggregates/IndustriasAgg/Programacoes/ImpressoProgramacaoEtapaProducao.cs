/*
 * Builds a read-only print model of one production-order step: the constructor copies the step's
 * description and planned duration, takes the start and end times from the caller, and wraps each
 * planned raw material in an ImpressoProgramacaoEtapaProducaoMateriaPrima.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.OrdensProducao;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;

namespace MelriRa.Domain.Main.Aggregates.IndustriasAgg.Programacoes
{
    public class ImpressoProgramacaoEtapaProducao
    {
        public virtual string Descricao { [MethodImpl(MethodImplOptions.NoInlining)] get; }
        public virtual DateTime DataHoraInicial { [MethodImpl(MethodImplOptions.NoInlining)] get; }
        public virtual DateTime DataHoraFinal { [MethodImpl(MethodImplOptions.NoInlining)] get; }
        public virtual string Duracao { [MethodImpl(MethodImplOptions.NoInlining)] get; }
        public virtual IEnumerable<ImpressoProgramacaoEtapaProducaoMateriaPrima> MateriasPrimas { [MethodImpl(MethodImplOptions.NoInlining)] get; }

        /// <summary>
        /// Leaves every property at its default: null strings, a null material list and
        /// DateTime.MinValue for both times.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ImpressoProgramacaoEtapaProducao()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ImpressoProgramacaoEtapaProducao(EtapaOrdemProducao etapaOrdemProducao, DateTime dataInicial, DateTime dataFinal)
        {
            Descricao = etapaOrdemProducao.Descricao;
            DataHoraInicial = dataInicial;
            DataHoraFinal = dataFinal;
            // This is the planned duration taken from the step, not the span between the two given
            // times.
            Duracao = etapaOrdemProducao.DuracaoPrevista;
            // The Select is deferred, so materials are wrapped again on each enumeration; when the
            // step returns null, the list stays null.
            MateriasPrimas = etapaOrdemProducao.ObterMateriasPrimasPrevistas()?.Select(x => new ImpressoProgramacaoEtapaProducaoMateriaPrima(x));
        }
    }
}
