/*
 * Models a "5400" record with NumeroSerieEcf, two int counters, a long NumeroCupomFiscal, a due
 * date and a payment date, six decimal amounts, CodigoAcumulador and a collection of Registro5410
 * children. Criar starts an empty instance. Each Com method sets one field on the receiver and
 * returns a fresh copy from Build, so a chain ends on an object carrying every value given.
 * ObterLinha renders the record's own fields as one delimited line and leaves the Registro5410
 * children out.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
    public class Registro5400 : Dominio.Interfaces.IRegistro
    {
        private Registro5400() { }

        /// <summary>
        /// Argument order must mirror Build. DescontoConcebido, Juros, Multa and ValorDesconto are
        /// adjacent decimals, so a swap compiles silently.
        /// </summary>
        private Registro5400(string numeroserieecf, int contadorreinicio, int contadorreducaoz, long numerocupomfiscal, DateTime datavencimentoparcela, DateTime datapagamento, decimal valorrecebido, decimal descontoconcebido, decimal juros, decimal multa, decimal valordesconto, string codigoacumulador, decimal valoroutras, IEnumerable<Registro5410> registro5410)
        {
            NumeroSerieEcf = numeroserieecf;
			ContadorReinicio = contadorreinicio;
			ContadorReducaoZ = contadorreducaoz;
			NumeroCupomFiscal = numerocupomfiscal;
			DataVencimentoParcela = datavencimentoparcela;
			DataPagamento = datapagamento;
			ValorRecebido = valorrecebido;
			DescontoConcebido = descontoconcebido;
			Juros = juros;
			Multa = multa;
			ValorDesconto = valordesconto;
			CodigoAcumulador = codigoacumulador;
			ValorOutras = valoroutras;
			Registro5410 = registro5410;
        }

        public string Tipo
        {
            get { return "5400"; }
        }

        public string NumeroSerieEcf
        {
            get;
            protected set;
        }

        /// <summary>
        /// The counters and NumeroCupomFiscal stay 0 when never set, and that zero is still
        /// written.
        /// </summary>
        public int ContadorReinicio
        {
            get;
            protected set;
        }

        public int ContadorReducaoZ
        {
            get;
            protected set;
        }

        public long NumeroCupomFiscal
        {
            get;
            protected set;
        }

        /// <summary>
        /// Dates left unset stay DateTime.MinValue and are still passed to FormatarData.
        /// </summary>
        public DateTime DataVencimentoParcela
        {
            get;
            protected set;
        }

        public DateTime DataPagamento
        {
            get;
            protected set;
        }

        public decimal ValorRecebido
        {
            get;
            protected set;
        }

        public decimal DescontoConcebido
        {
            get;
            protected set;
        }

        public decimal Juros
        {
            get;
            protected set;
        }

        public decimal Multa
        {
            get;
            protected set;
        }

        public decimal ValorDesconto
        {
            get;
            protected set;
        }

        public string CodigoAcumulador
        {
            get;
            protected set;
        }

        public decimal ValorOutras
        {
            get;
            protected set;
        }

        /// <summary>
        /// Null until a ComRegistro5410 overload sets it; not part of ObterLinha's output.
        /// </summary>
        public IEnumerable<Registro5410> Registro5410
        {
            get;
            protected set;
        }

        public static Registro5400 Criar()
        {
            return new Registro5400();
        }

        /// <summary>
        /// Copies all fourteen values into a new instance. The Registro5410 collection reference is
        /// shared, not duplicated.
        /// </summary>
        protected Registro5400 Build()
        {
            return new Registro5400(NumeroSerieEcf, ContadorReinicio, ContadorReducaoZ, NumeroCupomFiscal, DataVencimentoParcela, DataPagamento, ValorRecebido, DescontoConcebido, Juros, Multa, ValorDesconto, CodigoAcumulador, ValorOutras, Registro5410);
        }      

        /// <summary>
        /// Sets the field on this object and returns Build's copy, the same pattern every Com
        /// method here follows.
        /// </summary>
        public Registro5400 ComNumeroSerieEcf(string numeroserieecf)
        {
            NumeroSerieEcf = numeroserieecf;

            return Build();
        }

        public Registro5400 ComContadorReinicio(int contadorreinicio)
        {
            ContadorReinicio = contadorreinicio;

            return Build();
        }

        public Registro5400 ComContadorReducaoZ(int contadorreducaoz)
        {
            ContadorReducaoZ = contadorreducaoz;

            return Build();
        }

        public Registro5400 ComNumeroCupomFiscal(long numerocupomfiscal)
        {
            NumeroCupomFiscal = numerocupomfiscal;

            return Build();
        }

        public Registro5400 ComDataVencimentoParcela(DateTime datavencimentoparcela)
        {
            DataVencimentoParcela = datavencimentoparcela;

            return Build();
        }

        public Registro5400 ComDataPagamento(DateTime datapagamento)
        {
            DataPagamento = datapagamento;

            return Build();
        }

        public Registro5400 ComValorRecebido(decimal valorrecebido)
        {
            ValorRecebido = valorrecebido;

            return Build();
        }

        public Registro5400 ComDescontoConcebido(decimal descontoconcebido)
        {
            DescontoConcebido = descontoconcebido;

            return Build();
        }

        public Registro5400 ComJuros(decimal juros)
        {
            Juros = juros;

            return Build();
        }

        public Registro5400 ComMulta(decimal multa)
        {
            Multa = multa;

            return Build();
        }

        public Registro5400 ComValorDesconto(decimal valordesconto)
        {
            ValorDesconto = valordesconto;

            return Build();
        }

        public Registro5400 ComCodigoAcumulador(string codigoacumulador)
        {
            CodigoAcumulador = codigoacumulador;

            return Build();
        }

        public Registro5400 ComValorOutras(decimal valoroutras)
        {
            ValorOutras = valoroutras;

            return Build();
        }

        /// <summary>
        /// Adds one child. A null item just returns an unchanged copy. Otherwise the existing
        /// children become a list, the item is appended and the list replaces the property, so
        /// adding P then Q yields P followed by Q.
        /// </summary>
        public Registro5400 ComRegistro5410(Registro5410 registro5410)
        {
            if (HelperObject.IsNull(registro5410)) return Build();

            var listRegistro5410 = Registro5410.ToListEmptyWhenNull();
            listRegistro5410.Add(registro5410);
            Registro5410 = listRegistro5410;

            return Build();
        }

        /// <summary>
        /// Replaces the collection outright with the given reference, null included. A later
        /// single-item call starts from whatever is stored here.
        /// </summary>
        public Registro5400 ComRegistro5410(IEnumerable<Registro5410> registro5410)
        {
            Registro5410 = registro5410;

            return Build();
        }

        public string ObterLinha()
        {
            // Column order: type code, NumeroSerieEcf, then ContadorReinicio, ContadorReducaoZ and
            // NumeroCupomFiscal through FormatarNumerico with 0, both dates as dd/MM/yyyy, five
            // amounts with 2, and CodigoAcumulador. ValorOutras with 2 comes after it rather than
            // beside the other amounts, and the delimiter ends the line.
            return Formatos.FormatarAlfanumerico(Tipo, 0) + 
            Formatos.FormatarAlfanumerico(NumeroSerieEcf, 0) + 
            Formatos.FormatarNumerico(ContadorReinicio, 0) + 
            Formatos.FormatarNumerico(ContadorReducaoZ, 0) + 
            Formatos.FormatarNumerico(NumeroCupomFiscal, 0) + 
            Formatos.FormatarData(DataVencimentoParcela, "dd/MM/yyyy") + 
            Formatos.FormatarData(DataPagamento, "dd/MM/yyyy") + 
            Formatos.FormatarNumerico(ValorRecebido, 2) + 
            Formatos.FormatarNumerico(DescontoConcebido, 2) + 
            Formatos.FormatarNumerico(Juros, 2) + 
            Formatos.FormatarNumerico(Multa, 2) + 
            Formatos.FormatarNumerico(ValorDesconto, 2) + 
            Formatos.FormatarAlfanumerico(CodigoAcumulador, 0) + 
            Formatos.FormatarNumerico(ValorOutras, 2) + 
            Formatos.Delimitador;
        }        
    }
}
