/*
 * Models record "4700": a coupon with identifying numbers, a customer registration, monetary
 * totals, a cancelled flag and four child collections of types 4710, 4720, 4750 and 4760. Values
 * are set by chaining Com methods from Criar. Each Com method changes the receiver and returns a
 * copy made by Build, which passes along every field, including the private flag and the
 * collection references. ObterLinha writes only the coupon's own fields in a fixed order; none of
 * the four child collections appear in its output.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes {
    public class Registro4700 : IRegistro {
        /// <summary>
        /// Private and exposed only through Situacao, so the output code is derived from it rather
        /// than stored. Build must pass this flag along, or a cancelled coupon would become not
        /// cancelled in the copy.
        /// </summary>
        private bool _cancelado;

        private Registro4700() { }

        /// <summary>
        /// Takes the flag as a bool rather than as the Situacao code. Among the twelve parameters,
        /// several decimals and two longs sit next to each other, so Build's argument order must
        /// match exactly.
        /// </summary>
        private Registro4700(long numerocupomccf, string inscricaocliente, decimal valorprodutosservicos, decimal descontosobrecupom, decimal valorliquido, bool cancelado, long ordemoperacaocoo, decimal valoracrescimo, IEnumerable<Registro4710> registro4710, IEnumerable<Registro4720> registro4720, IEnumerable<Registro4750> registro4750, IEnumerable<Registro4760> registro4760) {
            NumeroCupomCCF = numerocupomccf;
            InscricaoCliente = inscricaocliente;
            ValorProdutosServicos = valorprodutosservicos;
            DescontoSobreCupom = descontosobrecupom;
            ValorLiquido = valorliquido;
            _cancelado = cancelado;
            OrdemOperacaoCOO = ordemoperacaocoo;
            ValorAcrescimo = valoracrescimo;
            Registro4710 = registro4710;
            Registro4720 = registro4720;
            Registro4750 = registro4750;
            Registro4760 = registro4760;
        }

        public string Tipo { get { return "4700"; } }

        public long NumeroCupomCCF { get; protected set; }
        public string InscricaoCliente { get; protected set; }
        public decimal ValorProdutosServicos { get; protected set; }
        public decimal DescontoSobreCupom { get; protected set; }
        public decimal ValorLiquido { get; protected set; }
        /// <summary>
        /// Maps the flag to a status code: true gives 2, and false gives 0. False is also the
        /// default from Criar, and no other value is produced.
        /// </summary>
        public int Situacao { get { return (_cancelado ? 2 : 0); } }
        public long OrdemOperacaoCOO { get; protected set; }
        public decimal ValorAcrescimo { get; protected set; }
        public IEnumerable<Registro4710> Registro4710 { get; protected set; }
        public IEnumerable<Registro4720> Registro4720 { get; protected set; }
        public IEnumerable<Registro4750> Registro4750 { get; protected set; }
        public IEnumerable<Registro4760> Registro4760 { get; protected set; }

        /// <summary>
        /// Starts every chain with numbers and amounts at zero, InscricaoCliente and all four
        /// collections null, and the flag false.
        /// </summary>
        public static Registro4700 Criar() {
            return new Registro4700();
        }

        protected Registro4700 Build() {
            return new Registro4700(NumeroCupomCCF, InscricaoCliente, ValorProdutosServicos, DescontoSobreCupom, ValorLiquido, _cancelado, OrdemOperacaoCOO, ValorAcrescimo, Registro4710, Registro4720, Registro4750, Registro4760);
        }

        public Registro4700 ComNumeroCupomCCF(long numerocupomccf) {
            NumeroCupomCCF = numerocupomccf;
            return Build();
        }

        public Registro4700 ComInscricaoCliente(string inscricaocliente) {
            InscricaoCliente = inscricaocliente;
            return Build();
        }

        public Registro4700 ComValorProdutosServicos(decimal valorprodutosservicos) {
            ValorProdutosServicos = valorprodutosservicos;
            return Build();
        }

        public Registro4700 ComDescontoSobreCupom(decimal descontosobrecupom) {
            DescontoSobreCupom = descontosobrecupom;
            return Build();
        }

        public Registro4700 ComValorLiquido(decimal valorliquido) {
            ValorLiquido = valorliquido;
            return Build();
        }

        /// <summary>
        /// Sets the flag that Situacao reads. Passing false after true brings the code back to 0 in
        /// the returned copy.
        /// </summary>
        public Registro4700 ComSituacaoCancelada(bool cancelado) {
            _cancelado = cancelado;
            return Build();
        }

        public Registro4700 ComOrdemOperacaoCOO(long ordemoperacaocoo) {
            OrdemOperacaoCOO = ordemoperacaocoo;
            return Build();
        }

        public Registro4700 ComValorAcrescimo(decimal valoracrescimo) {
            ValorAcrescimo = valoracrescimo;
            return Build();
        }

        public Registro4700 ComRegistro4710(IEnumerable<Registro4710> registro4710) {
            Registro4710 = registro4710;
            return Build();
        }

        public Registro4700 ComRegistro4720(IEnumerable<Registro4720> registro4720) {
            Registro4720 = registro4720;
            return Build();
        }

        public Registro4700 ComRegistro4750(IEnumerable<Registro4750> registro4750) {
            Registro4750 = registro4750;
            return Build();
        }

        public Registro4700 ComRegistro4760(IEnumerable<Registro4760> registro4760) {
            Registro4760 = registro4760;
            return Build();
        }

        /// <summary>
        /// The order is type, NumeroCupomCCF with 0, InscricaoCliente, then ValorProdutosServicos,
        /// DescontoSobreCupom and ValorLiquido each with 2, Situacao with 0, OrdemOperacaoCOO with
        /// 0, ValorAcrescimo with 2, then the delimiter. Amounts are written as set. For example, a
        /// total of 100 with a discount of 10 still prints whatever ValorLiquido holds, because
        /// nothing here recomputes it.
        /// </summary>
        public string ObterLinha() {
            return Formatos.FormatarAlfanumerico(Tipo, 0) + Formatos.FormatarNumerico(NumeroCupomCCF, 0) +
                Formatos.FormatarAlfanumerico(InscricaoCliente, 0) + Formatos.FormatarNumerico(ValorProdutosServicos, 2) + 
                Formatos.FormatarNumerico(DescontoSobreCupom, 2) + Formatos.FormatarNumerico(ValorLiquido, 2) + 
                Formatos.FormatarNumerico(Situacao, 0) + Formatos.FormatarNumerico(OrdemOperacaoCOO, 0) + 
                Formatos.FormatarNumerico(ValorAcrescimo, 2) + Formatos.Delimitador;
        }
    }
}
