/*
 * A Registro47S variant that adds four decimal amounts (SecCat, dispatch values, toll and other
 * values) to the fields its base holds. Each ComX call sets one amount on this instance and
 * returns a new Registro47SRodoviario that Build copies from all current values. ObterLinha
 * appends the amounts to base.ObterLinha() in fixed widths.
 */
using System.Collections.Generic;

using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes
{
    public class Registro47SRodoviario : Registro47S<Registro47SRodoviario>
    {
        public Registro47SRodoviario()
        {
        }

        /// <summary>
        /// The four amounts come before Registros48 and Registros49, as in Registro47SAquaviario.
        /// Build must keep this positional order.
        /// </summary>
        public Registro47SRodoviario(
            TipoCte tipoCte,
            string chaveCteReferenciado,
            int codigoIbgeMunicipio, string placa, string ufPlaca,
            string cnpjCpfConsignatario, string cnpjCpfRedespachante, int indicadorRedespacho,
            decimal secCat, decimal valoresDespacho, decimal valorPedagio, decimal outrosValoresRodoviario,
            IEnumerable<Registro48> registros48, IEnumerable<Registro49> registros49) 
            : base(tipoCte, chaveCteReferenciado, codigoIbgeMunicipio, placa, ufPlaca, cnpjCpfConsignatario, cnpjCpfRedespachante, indicadorRedespacho, registros48, registros49)
        {
            SecCat = secCat;
            ValoresDespacho = valoresDespacho;
            ValorPedagio = valorPedagio;
            OutrosValoresRodoviario = outrosValoresRodoviario;
        }

        public decimal SecCat { get; protected set; }

        public decimal ValoresDespacho { get; protected set; }

        public decimal ValorPedagio { get; protected set; }

        public decimal OutrosValoresRodoviario { get; protected set; }

        /// <summary>
        /// Carries every current value, base and own, into a new object. Fields must be added here
        /// and to the constructor together.
        /// </summary>
        protected override Registro47SRodoviario Build()
        {
            return new Registro47SRodoviario(
                TipoCte,
                ChaveCteReferenciado,
                CodigoIbgeMunicipio, Placa, UfPlaca,
                CnpjCpfConsignatario, CnpjCpfRedespachante, IndicadorRedespacho,
                SecCat, ValoresDespacho, ValorPedagio, OutrosValoresRodoviario,
                Registros48, Registros49);
        }

        public Registro47SRodoviario ComSecCat(decimal secCat)
        {
            SecCat = secCat;
            return Build();
        }

        public Registro47SRodoviario ComValoresDespacho(decimal valoresDespacho)
        {
            ValoresDespacho = valoresDespacho;
            return Build();
        }

        public Registro47SRodoviario ComValorPedagio(decimal valorPedagio)
        {
            ValorPedagio = valorPedagio;
            return Build();
        }

        public Registro47SRodoviario ComOutrosValoresRodoviario(decimal outrosValoresRodoviario)
        {
            OutrosValoresRodoviario = outrosValoresRodoviario;
            return Build();
        }

        /// <summary>
        /// Appends four FormatarNumerico calls with 2 and 12, then 73 blank characters. If 12 is
        /// the width, the tail is 4×12+73 = 121 characters, so every Registro47S variant adds a
        /// tail of the same length after the base line.
        /// </summary>
        public override string ObterLinha()
        {
            return
                base.ObterLinha() +
                Formatos.FormatarNumerico(SecCat, 2, 12) +
                Formatos.FormatarNumerico(ValoresDespacho, 2, 12) +
                Formatos.FormatarNumerico(ValorPedagio, 2, 12) +
                Formatos.FormatarNumerico(OutrosValoresRodoviario, 2, 12) +
                Formatos.FormatarAlfanumerico("", 73, true, ' ');
        }
    }
}
