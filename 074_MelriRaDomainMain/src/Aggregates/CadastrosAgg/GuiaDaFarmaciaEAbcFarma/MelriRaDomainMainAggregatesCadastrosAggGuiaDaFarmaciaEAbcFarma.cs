/*
 * Records one lookup as a history entity stored in the HistoricosConsulta collection. Each record
 * holds its type, time, the date of the consulted table, the number of results returned and the
 * user name. Criar returns an empty instance, which is filled by chaining the Com methods. Each
 * Com method sets its value and then returns a fresh copy built from all five values.
 * PorTipoHistoricoConsulta narrows an existing specification to records of one type.
 */
using System;
using System.Linq.Expressions;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.GuiaDaFarmaciaEAbcFarma
{
    [CollectionNameAttribute("HistoricosConsulta")]
    public class HistoricoConsulta : EntityVersao
    {
        public virtual TipoHistoricoConsulta TipoHistoricoConsulta
        {
            get; protected set;
        }
        public virtual DateTime DataHora
        {
            get; protected set;
        }
        public virtual DateTime DataTabelaConsultada
        {
            get; protected set;
        }
        public virtual int QuantidadeRetornadosConsulta
        {
            get; protected set;
        }
        public virtual string NomeUsuario
        {
            get; protected set;
        }

        private HistoricoConsulta() { }

        private HistoricoConsulta(TipoHistoricoConsulta tipoHistoricoConsulta, DateTime datahora,
            DateTime dataTabelaConsultada, int quantidadeRetornadosConsulta, string nomeUsuario)
        {
            TipoHistoricoConsulta = tipoHistoricoConsulta;
            DataHora = datahora;
            DataTabelaConsultada = dataTabelaConsultada;
            QuantidadeRetornadosConsulta = quantidadeRetornadosConsulta;
            NomeUsuario = nomeUsuario;
        }

        /// <summary>
        /// Only the five properties listed here are copied. Members inherited from EntityVersao are
        /// not passed to the copy.
        /// </summary>
        protected virtual HistoricoConsulta Build()
            => new HistoricoConsulta(TipoHistoricoConsulta, DataHora,
                DataTabelaConsultada, QuantidadeRetornadosConsulta, NomeUsuario);

        public static HistoricoConsulta Criar() => new HistoricoConsulta();

        /// <summary>
        /// The receiver is changed as well as the returned copy. For example, after a = Criar() and
        /// b = a.ComNomeUsuario("x"), both a and b hold NomeUsuario "x".
        /// </summary>
        public virtual HistoricoConsulta ComTipoHistoricoConsulta(TipoHistoricoConsulta tipoHistoricoConsulta)
        {
            TipoHistoricoConsulta = tipoHistoricoConsulta;

            return Build();
        }

        public virtual HistoricoConsulta ComDataHora(DateTime datahora)
        {
            DataHora = datahora;

            return Build();
        }

        public virtual HistoricoConsulta ComDataTabelaConsultada(DateTime dataTabelaConsultada)
        {
            DataTabelaConsultada = dataTabelaConsultada;

            return Build();
        }

        public virtual HistoricoConsulta ComQuantidadeRetornadosConsulta(int quantidadeRetornadosConsulta)
        {
            QuantidadeRetornadosConsulta = quantidadeRetornadosConsulta;

            return Build();
        }

        public virtual HistoricoConsulta ComNomeUsuario(string nomeUsuario)
        {
            NomeUsuario = nomeUsuario;

            return Build();
        }
    }

    public static class GuiaDaFarmaciaEAbcFarmaSpecifications
    {
        public static Specification<HistoricoConsulta> PorTipoHistoricoConsulta(this ISpecification<HistoricoConsulta> specification, TipoHistoricoConsulta tipoHistoricoConsulta)
        {
            // The result matches only items that satisfy both the incoming specification and an
            // equality test on the type. The lambda captures the value passed in.
            return new AndSpecification<HistoricoConsulta>(specification, new DirectSpecification<HistoricoConsulta>(x => x.TipoHistoricoConsulta.Equals(tipoHistoricoConsulta)));
        }
    }
}
