/*
 * Models one record of type 4000 in a line-based accounting file. It holds a set of counters, a
 * date, two grand totals and observation text, plus seven child collections of records 4010, 4030,
 * 4060, 4120, 4150, 4300 and 4700. Criar returns an empty instance, which is filled through the
 * chained Com methods. Each Com method sets one property on the receiver and then calls Build,
 * which copies every current value into a new instance that the caller continues with. ObterLinha
 * turns the scalar fields into one text line through the Formatos helpers and ends it with
 * Formatos.Delimitador; the child collections are not written into that line.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Interfaces;
using System;
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
    public class Registro4000 : IRegistro
    {
        #region Construtores

        /// <summary>
        /// Private, so Criar is the only way to get an instance from outside. Every property keeps
        /// its type default until a Com method sets it: an untouched DataReducaoZ stays
        /// DateTime.MinValue, the ints and decimals stay 0, and the string and collection
        /// properties stay null.
        /// </summary>
        private Registro4000() { }

        /// <summary>
        /// Called only by Build, whose argument list must stay in exactly this order. Many
        /// neighbouring parameters share the type int or decimal, so swapping two of them would
        /// still compile and would silently move values between fields.
        /// </summary>
        private Registro4000(string numeroserieecf, int contadorreinicio, DateTime datareducaoz, int contadorreducaoz, int contadorordemoperacaoinicial, int contadorordemoperacaofinal, int quantidadecuponscancelados, int numerocaixa, int numeromaparesumo, decimal grandetotalanterior, decimal grandetotalatual, string codigoobservacao, string observacao, IEnumerable<Registro4010> registro4010, IEnumerable<Registro4030> registro4030, IEnumerable<Registro4060> registro4060, IEnumerable<Registro4120> registro4120, IEnumerable<Registro4150> registro4150, IEnumerable<Registro4300> registro4300, IEnumerable<Registro4700> registro4700)
        {
            NumeroSerieEcf = numeroserieecf;
            ContadorReinicio = contadorreinicio;
            DataReducaoZ = datareducaoz;
            ContadorReducaoZ = contadorreducaoz;
            ContadorOrdemOperacaoInicial = contadorordemoperacaoinicial;
            ContadorOrdemOperacaoFinal = contadorordemoperacaofinal;
            QuantidadeCuponsCancelados = quantidadecuponscancelados;
            NumeroCaixa = numerocaixa;
            NumeroMapaResumo = numeromaparesumo;
            GrandeTotalAnterior = grandetotalanterior;
            GrandeTotalAtual = grandetotalatual;
            CodigoObservacao = codigoobservacao;
            Observacao = observacao;

            // The collections are assigned by reference, so a built copy and the instance it came
            // from point at the same sequences. If a caller later changes a list it passed in,
            // both objects see the change.
            Registro4010 = registro4010;
            Registro4030 = registro4030;
            Registro4060 = registro4060;
            Registro4120 = registro4120;
            Registro4150 = registro4150;
            Registro4300 = registro4300;
            Registro4700 = registro4700;
        }

        #endregion

        #region Propriedades

        /// <summary>
        /// Fixed record code, not stored and not passed through Build; ObterLinha writes it first.
        /// </summary>
        public string Tipo { get { return "4000"; } }
        public string NumeroSerieEcf { get; protected set; }
        public int ContadorReinicio { get; protected set; }
        public DateTime DataReducaoZ { get; protected set; }
        public int ContadorReducaoZ { get; protected set; }
        public int ContadorOrdemOperacaoInicial { get; protected set; }
        public int ContadorOrdemOperacaoFinal { get; protected set; }
        public int QuantidadeCuponsCancelados { get; protected set; }
        public int NumeroCaixa { get; protected set; }
        public int NumeroMapaResumo { get; protected set; }
        public decimal GrandeTotalAnterior { get; protected set; }
        public decimal GrandeTotalAtual { get; protected set; }
        public string CodigoObservacao { get; protected set; }
        public string Observacao { get; protected set; }
        public IEnumerable<Registro4010> Registro4010 { get; protected set; }
        public IEnumerable<Registro4030> Registro4030 { get; protected set; }
        public IEnumerable<Registro4060> Registro4060 { get; protected set; }
        public IEnumerable<Registro4120> Registro4120 { get; protected set; }
        public IEnumerable<Registro4150> Registro4150 { get; protected set; }
        public IEnumerable<Registro4300> Registro4300 { get; protected set; }
        public IEnumerable<Registro4700> Registro4700 { get; protected set; }

        #endregion

        #region Métodos

        /// <summary>
        /// Start of a chain such as Criar().ComNumeroSerieEcf(...).ComDataReducaoZ(...), where each
        /// step returns a fresh object.
        /// </summary>
        public static Registro4000 Criar()
        {
            return new Registro4000();
        }

        /// <summary>
        /// Snapshots the current property values into a new instance. Each Com method writes to the
        /// receiver before calling this, so the receiver changes too. With a = Criar(), b =
        /// a.ComNumeroCaixa(1) leaves both a and b at 1. A later a.ComNumeroCaixa(2) changes only
        /// a, because b is a separate object.
        /// </summary>
        protected Registro4000 Build()
        {
            return new Registro4000(NumeroSerieEcf, ContadorReinicio, DataReducaoZ, ContadorReducaoZ, ContadorOrdemOperacaoInicial, ContadorOrdemOperacaoFinal, QuantidadeCuponsCancelados, NumeroCaixa, NumeroMapaResumo, GrandeTotalAnterior, GrandeTotalAtual, CodigoObservacao, Observacao, Registro4010, Registro4030, Registro4060, Registro4120, Registro4150, Registro4300, Registro4700);
        }

        /// <summary>
        /// Every Com method follows the same two steps, set then Build. The returned copy therefore
        /// carries the value just set along with every value set earlier on the same receiver, and
        /// the last value set wins.
        /// </summary>
        public Registro4000 ComNumeroSerieEcf(string numeroserieecf)
        {
            NumeroSerieEcf = numeroserieecf;

            return Build();
        }

        public Registro4000 ComContadorReinicio(int contadorreinicio)
        {
            ContadorReinicio = contadorreinicio;

            return Build();
        }

        public Registro4000 ComDataReducaoZ(DateTime datareducaoz)
        {
            DataReducaoZ = datareducaoz;

            return Build();
        }

        public Registro4000 ComContadorReducaoZ(int contadorreducaoz)
        {
            ContadorReducaoZ = contadorreducaoz;

            return Build();
        }

        public Registro4000 ComContadorOrdemOperacaoInicial(int contadorordemoperacaoinicial)
        {
            ContadorOrdemOperacaoInicial = contadorordemoperacaoinicial;

            return Build();
        }

        public Registro4000 ComContadorOrdemOperacaoFinal(int contadorordemoperacaofinal)
        {
            ContadorOrdemOperacaoFinal = contadorordemoperacaofinal;

            return Build();
        }

        public Registro4000 ComQuantidadeCuponsCancelados(int quantidadecuponscancelados)
        {
            QuantidadeCuponsCancelados = quantidadecuponscancelados;

            return Build();
        }

        public Registro4000 ComNumeroCaixa(int numerocaixa)
        {
            NumeroCaixa = numerocaixa;

            return Build();
        }

        public Registro4000 ComNumeroMapaResumo(int numeromaparesumo)
        {
            NumeroMapaResumo = numeromaparesumo;

            return Build();
        }

        public Registro4000 ComGrandeTotalAnterior(decimal grandetotalanterior)
        {
            GrandeTotalAnterior = grandetotalanterior;

            return Build();
        }

        public Registro4000 ComGrandeTotalAtual(decimal grandetotalatual)
        {
            GrandeTotalAtual = grandetotalatual;

            return Build();
        }

        public Registro4000 ComCodigoObservacao(string codigoobservacao)
        {
            CodigoObservacao = codigoobservacao;

            return Build();
        }

        public Registro4000 ComObservacao(string observacao)
        {
            Observacao = observacao;

            return Build();
        }

        /// <summary>
        /// Child collections are stored as given, null included; ObterLinha never reads them.
        /// </summary>
        public Registro4000 ComRegistro4010(IEnumerable<Registro4010> registro4010)
        {
            Registro4010 = registro4010;

            return Build();
        }

        public Registro4000 ComRegistro4030(IEnumerable<Registro4030> registro4030)
        {
            Registro4030 = registro4030;

            return Build();
        }

        public Registro4000 ComRegistro4060(IEnumerable<Registro4060> registro4060)
        {
            Registro4060 = registro4060;

            return Build();
        }

        public Registro4000 ComRegistro4120(IEnumerable<Registro4120> registro4120)
        {
            Registro4120 = registro4120;

            return Build();
        }

        public Registro4000 ComRegistro4150(IEnumerable<Registro4150> registro4150)
        {
            Registro4150 = registro4150;

            return Build();
        }

        public Registro4000 ComRegistro4300(IEnumerable<Registro4300> registro4300)
        {
            Registro4300 = registro4300;

            return Build();
        }

        public Registro4000 ComRegistro4700(IEnumerable<Registro4700> registro4700)
        {
            Registro4700 = registro4700;

            return Build();
        }

        /// <summary>
        /// The fields are concatenated in a fixed order, and that order is the layout of the 4000
        /// line, so reordering these terms changes the output. The second argument is 0 for text
        /// and whole-number fields and 2 for the two grand totals. The date goes through
        /// FormatarData with the pattern dd/MM/yyyy, so a date that was never set is passed as
        /// DateTime.MinValue.
        /// </summary>
        public string ObterLinha()
        {
            return Formatos.FormatarAlfanumerico(Tipo, 0)
                + Formatos.FormatarAlfanumerico(NumeroSerieEcf, 0) 
                + Formatos.FormatarNumerico(ContadorReinicio, 0) 
                + Formatos.FormatarData(DataReducaoZ, "dd/MM/yyyy") 
                + Formatos.FormatarNumerico(ContadorReducaoZ, 0) 
                + Formatos.FormatarNumerico(ContadorOrdemOperacaoInicial, 0) 
                + Formatos.FormatarNumerico(ContadorOrdemOperacaoFinal, 0) 
                + Formatos.FormatarNumerico(QuantidadeCuponsCancelados, 0) 
                + Formatos.FormatarNumerico(NumeroCaixa, 0) 
                + Formatos.FormatarNumerico(NumeroMapaResumo, 0) 
                + Formatos.FormatarNumerico(GrandeTotalAnterior, 2) 
                + Formatos.FormatarNumerico(GrandeTotalAtual, 2) 
                + Formatos.FormatarAlfanumerico(CodigoObservacao, 0) 
                + Formatos.FormatarAlfanumerico(Observacao, 0) 
                + Formatos.Delimitador;
        }
        #endregion
    }
}
