/*
 * A Registro47S variant that adds an operator registration, a freight-nature code and three
 * amounts (risk management, toll and other values) to the fields its base holds. Each ComX call
 * sets one field on the current instance and returns a new Registro47SMultimodal that Build makes
 * from all current values. ObterLinha writes them after base.ObterLinha() in fixed widths.
 */
using System.Collections.Generic;

using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes
{
    public class Registro47SMultimodal : Registro47S<Registro47SMultimodal>
    {
        public Registro47SMultimodal()
        {
        }

        /// <summary>
        /// Registros48 and Registros49 come before the own fields, as in Registro47SAereo. Build
        /// passes its arguments in exactly this positional order.
        /// </summary>
        public Registro47SMultimodal(
            TipoCte tipoCte,
            string chaveCteReferenciado,
            int codigoIbgeMunicipio, string placa, string ufPlaca,
            string cnpjCpfConsignatario, string cnpjCpfRedespachante, int indicadorRedespacho,
            IEnumerable<Registro48> registros48, IEnumerable<Registro49> registros49,
            string registroOperadorMultimodal, string naturezaFrete, decimal gerenciamentoRisco, decimal pedagio, decimal outrosValoresMultimodal)
            : base(tipoCte, chaveCteReferenciado, codigoIbgeMunicipio, placa, ufPlaca, cnpjCpfConsignatario, cnpjCpfRedespachante, indicadorRedespacho, registros48, registros49)
        {
            RegistroOperadorMultimodal = registroOperadorMultimodal;
            NaturezaFrete = naturezaFrete;
            GerenciamentoRisco = gerenciamentoRisco;
            Pedagio = pedagio;
            OutrosValoresMultimodal = outrosValoresMultimodal;
        }

        public string RegistroOperadorMultimodal { get; protected set; }

        public string NaturezaFrete { get; protected set; }

        public decimal GerenciamentoRisco { get; protected set; }

        public decimal Pedagio { get; protected set; }

        public decimal OutrosValoresMultimodal { get; protected set; }

        /// <summary>
        /// Copies the base fields and the five own fields into a new object. A field left out here
        /// would silently reset to its default on every ComX call.
        /// </summary>
        protected override Registro47SMultimodal Build()
        {
            return new Registro47SMultimodal(
                TipoCte,
                ChaveCteReferenciado,
                CodigoIbgeMunicipio, Placa, UfPlaca,
                CnpjCpfConsignatario, CnpjCpfRedespachante, IndicadorRedespacho,
                Registros48, Registros49,
                RegistroOperadorMultimodal, NaturezaFrete, GerenciamentoRisco, Pedagio, OutrosValoresMultimodal);
        }

        /// <summary>
        /// Mutates this instance, then returns the copy, so callers may use either object
        /// afterwards.
        /// </summary>
        public Registro47SMultimodal ComRegistroOperadorMultimodal(string registrooperadormultimodal)
        {
            RegistroOperadorMultimodal = registrooperadormultimodal;
            return Build();
        }

        public Registro47SMultimodal ComNaturezaFrete(string naturezafrete)
        {
            NaturezaFrete = naturezafrete;
            return Build();
        }

        public Registro47SMultimodal ComGerenciamentoRisco(decimal gerenciamentorisco)
        {
            GerenciamentoRisco = gerenciamentorisco;
            return Build();
        }

        public Registro47SMultimodal ComPedagio(decimal pedagio)
        {
            Pedagio = pedagio;
            return Build();
        }

        public Registro47SMultimodal ComOutrosValoresMultimodal(decimal outrosvaloresmultimodal)
        {
            OutrosValoresMultimodal = outrosvaloresmultimodal;
            return Build();
        }

        /// <summary>
        /// Appends an alphanumeric of width 20 and one of width 1, both filled with ' '. Then come
        /// three FormatarNumerico calls with 2 and 12, and 64 blank characters. If 12 is the
        /// numeric width, the tail is 20+1+3×12+64 = 121 characters, the same total the other
        /// Registro47S variants append.
        /// </summary>
        public override string ObterLinha()
        {
            return
                base.ObterLinha() +
                Formatos.FormatarAlfanumerico(RegistroOperadorMultimodal, 20, true, ' ') +
                Formatos.FormatarAlfanumerico(NaturezaFrete, 1, true, ' ') +
                Formatos.FormatarNumerico(GerenciamentoRisco, 2, 12) +
                Formatos.FormatarNumerico(Pedagio, 2, 12) +
                Formatos.FormatarNumerico(OutrosValoresMultimodal, 2, 12) +
                Formatos.FormatarAlfanumerico("", 64, true, ' ');
        }
    }
}
