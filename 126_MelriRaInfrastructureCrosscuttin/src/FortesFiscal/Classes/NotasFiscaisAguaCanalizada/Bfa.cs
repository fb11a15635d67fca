/*
 * Models a BFA record held in the Bfa collection of a Tfa. It carries DataBaixa and nine decimal
 * values, among them ValorTotal, ValorDesconto and the withheld COFINS, PIS, CSL and IRPJ amounts.
 * Six ReceitaTributavel fields always return empty strings and have no setter, yet every line
 * still passes them to FormatarAlfanumerico with width 15. The object is assembled through Criar,
 * then ComX calls that assign on the current instance and return a copy from Build. ObterLinha
 * emits one line starting with the BFA code.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;
using System;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisAguaCanalizada
{
    public class Bfa: IRegistro
    {
        #region Construtores
        private Bfa()
        { }

        /// <summary>
        /// Parameter order differs from the property order: ValorTotal comes before ValorDesconto,
        /// and ValorIrpjRetido is last. Build must pass arguments in exactly this sequence, since
        /// all nine values are decimals and a swap would still compile.
        /// </summary>
        private Bfa(DateTime databaixa, decimal valorbaixa, decimal valormulta, decimal valorjuros, decimal valorcofinsretido,
            decimal valorpisretido, decimal valorcslretido, decimal valortotal, decimal valordesconto, decimal valorirpjretido)
        {
            DataBaixa = databaixa;
            ValorBaixa = valorbaixa;
            ValorMulta = valormulta;
            ValorJuros = valorjuros;
            ValorCofinsRetido = valorcofinsretido;
            ValorPisRetido = valorpisretido;
            ValorCslRetido = valorcslretido;
            ValorTotal = valortotal;
            ValorDesconto = valordesconto;
            ValorIrpjRetido = valorirpjretido;
        }

        #endregion

        #region Propriedades

        public string Tipo { get { return "BFA"; } }
        public DateTime DataBaixa { get; protected set; }
        public decimal ValorBaixa { get; protected set; }
        public decimal ValorMulta { get; protected set; }
        public decimal ValorJuros { get; protected set; }
        public decimal ValorCofinsRetido { get; protected set; }
        public decimal ValorPisRetido { get; protected set; }
        public decimal ValorCslRetido { get; protected set; }
        /// <summary>
        /// ValorTotal is stored as given and is not computed from ValorBaixa, ValorMulta,
        /// ValorJuros or ValorDesconto. Keeping these amounts consistent is up to the caller.
        /// </summary>
        public decimal ValorTotal { get; protected set; }
        public decimal ValorDesconto { get; protected set; }
        public decimal ValorIrpjRetido { get; protected set; }
        /// <summary>
        /// These six are computed getters that always return an empty string, so Build and the
        /// constructor need not carry them, and no ComX method can change them.
        /// </summary>
        public string ReceitaTributavelCs1 { get { return string.Empty; } }
        public string ReceitaTributavelCs2 { get { return string.Empty; } }
        public string ReceitaTributavelIrpj1 { get { return string.Empty; } }
        public string ReceitaTributavelIrpj2 { get { return string.Empty; } }
        public string ReceitaTributavelIrpj3 { get { return string.Empty; } }
        public string ReceitaTributavelIrpj4 { get { return string.Empty; } }
        #endregion                
        
        #region Métodos

        /// <summary>
        /// The nine decimals come first, each passed to FormatarNumerico with 2, followed by the
        /// six always-empty ReceitaTributavel fields at width 15. The order of the terms is the
        /// line layout.
        /// </summary>
        public string ObterLinha()
        {
            return Tipo +
                Formatos.FormatarData(DataBaixa) +
                Formatos.FormatarNumerico(ValorBaixa, 2) +
                Formatos.FormatarNumerico(ValorMulta, 2) +
                Formatos.FormatarNumerico(ValorJuros, 2) +
                Formatos.FormatarNumerico(ValorCofinsRetido, 2) +
                Formatos.FormatarNumerico(ValorPisRetido, 2) +
                Formatos.FormatarNumerico(ValorCslRetido, 2) +
                Formatos.FormatarNumerico(ValorTotal, 2) +
                Formatos.FormatarNumerico(ValorDesconto, 2) +
                Formatos.FormatarNumerico(ValorIrpjRetido, 2) +
                Formatos.FormatarAlfanumerico(ReceitaTributavelCs1, 15) +
                Formatos.FormatarAlfanumerico(ReceitaTributavelCs2, 15) +
                Formatos.FormatarAlfanumerico(ReceitaTributavelIrpj1, 15) +
                Formatos.FormatarAlfanumerico(ReceitaTributavelIrpj2, 15) +
                Formatos.FormatarAlfanumerico(ReceitaTributavelIrpj3, 15) +
                Formatos.FormatarAlfanumerico(ReceitaTributavelIrpj4, 15);
        }

        #endregion

        #region ImplementacaoBuilder

        public static Bfa Criar()
        {
            return new Bfa();
        }

        /// <summary>
        /// Copies the ten settable values into a new instance. The empty ReceitaTributavel getters
        /// need no copying because they hold no state.
        /// </summary>
        protected Bfa Build()
        {
            return new Bfa(DataBaixa, ValorBaixa, ValorMulta, ValorJuros, ValorCofinsRetido, ValorPisRetido, ValorCslRetido, ValorTotal, ValorDesconto, ValorIrpjRetido);
        }

        /// <summary>
        /// Assigns the date on the current object and returns a copy. The receiver keeps the new
        /// value as well, and later calls on the copy no longer reach it.
        /// </summary>
        public Bfa ComDataBaixa(DateTime databaixa)
        {
            DataBaixa = databaixa;

            return Build();
        }

        public Bfa ComValorBaixa(decimal valorbaixa)
        {
            ValorBaixa = valorbaixa;

            return Build();
        }

        public Bfa ComValorMulta(decimal valormulta)
        {
            ValorMulta = valormulta;

            return Build();
        }

        public Bfa ComValorJuros(decimal valorjuros)
        {
            ValorJuros = valorjuros;

            return Build();
        }

        public Bfa ComValorCofinsRetido(decimal valorcofinsretido)
        {
            ValorCofinsRetido = valorcofinsretido;

            return Build();
        }

        public Bfa ComValorPisRetido(decimal valorpisretido)
        {
            ValorPisRetido = valorpisretido;

            return Build();
        }

        public Bfa ComValorCslRetido(decimal valorcslretido)
        {
            ValorCslRetido = valorcslretido;

            return Build();
        }

        public Bfa ComValorTotal(decimal valortotal)
        {
            ValorTotal = valortotal;

            return Build();
        }

        public Bfa ComValorDesconto(decimal valordesconto)
        {
            ValorDesconto = valordesconto;

            return Build();
        }

        /// <summary>
        /// Last setter of the chain; any Bfa property added later also needs its own ComX method
        /// and a slot in Build and the constructor.
        /// </summary>
        public Bfa ComValorIrpjRetido(decimal valorirpjretido)
        {
            ValorIrpjRetido = valorirpjretido;

            return Build();
        }
        #endregion
    }
}
