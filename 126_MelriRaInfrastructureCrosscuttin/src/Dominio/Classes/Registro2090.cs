/*
 * Builds a "2090" record of PIS and COFINS data. It holds two integer codes, eleven decimal
 * amounts, rates, quantities and values, plus two text collection codes, and renders them as one
 * delimited text line. The object is filled through Com methods. Each one sets a property on the
 * current instance and then returns a new copy from Build, so the value lives on both objects and
 * later calls affect only the copy they are made on. Nothing is computed between fields.
 * ObterLinha formats each stored value in a fixed order and appends Formatos.Delimitador.
 */
namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
    using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Validacoes;
    using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Interfaces;

    public class Registro2090 : IRegistro
    {
        private Registro2090()
        {
        }

        /// <summary>
        /// Used only by Build. With fifteen positional parameters, eleven of them decimals next to
        /// one another, the argument order in Build must match this list exactly; a swapped pair
        /// compiles and silently exchanges two amounts in the output.
        /// </summary>
        private Registro2090(int cstpiscofins, int naturezareceita, decimal valorcontabil, decimal exclusoes, decimal aliquotapis, decimal aliquotacofins, decimal quantidadetributada, decimal valorporunidadepis, decimal valorporunidadecofins, decimal valorpis, decimal valorcofins, decimal exclusaocooperativa, decimal percentualreducaobasecalculo, string codigorecolhimentopis, string codigorecolhimentocofins)
        {
            this.CstPisCofins = cstpiscofins;
            this.NaturezaReceita = naturezareceita;
            this.ValorContabil = valorcontabil;
            this.Exclusoes = exclusoes;
            this.AliquotaPis = aliquotapis;
            this.AliquotaCofins = aliquotacofins;
            this.QuantidadeTributada = quantidadetributada;
            this.ValorPorUnidadePis = valorporunidadepis;
            this.ValorPorUnidadeCofins = valorporunidadecofins;
            this.ValorPis = valorpis;
            this.ValorCofins = valorcofins;
            this.ExclusaoCooperativa = exclusaocooperativa;
            this.PercentualReducaoBaseCalculo = percentualreducaobasecalculo;
            this.CodigoRecolhimentoPis = codigorecolhimentopis;
            this.CodigoRecolhimentoCofins = codigorecolhimentocofins;
        }


        public string Tipo
        {
            get
            {
                return "2090";
            }
        }

        /// <summary>
        /// Formatted as a plain number with Constantes.NUM_ZERO and no check against any list of
        /// codes.
        /// </summary>
        public int CstPisCofins
        {
            get;
            protected set;
        }

        public int NaturezaReceita
        {
            get;
            protected set;
        }

        /// <summary>
        /// Stored exactly as given; nothing here subtracts Exclusoes or ExclusaoCooperativa from
        /// it.
        /// </summary>
        public decimal ValorContabil
        {
            get;
            protected set;
        }

        public decimal Exclusoes
        {
            get;
            protected set;
        }

        /// <summary>
        /// Rates are kept as supplied. ValorPis and ValorCofins are not computed from them, from
        /// ValorContabil or from QuantidadeTributada, so each written value is whatever the
        /// matching Com method received.
        /// </summary>
        public decimal AliquotaPis
        {
            get;
            protected set;
        }

        public decimal AliquotaCofins
        {
            get;
            protected set;
        }

        /// <summary>
        /// Unlike the money amounts, ObterLinha formats this with Constantes.NUM_TRES.
        /// </summary>
        public decimal QuantidadeTributada
        {
            get;
            protected set;
        }

        /// <summary>
        /// Both per-unit values are formatted with Constantes.NUM_QUATRO, a different constant from
        /// the other amounts.
        /// </summary>
        public decimal ValorPorUnidadePis
        {
            get;
            protected set;
        }

        public decimal ValorPorUnidadeCofins
        {
            get;
            protected set;
        }

        public decimal ValorPis
        {
            get;
            protected set;
        }

        public decimal ValorCofins
        {
            get;
            protected set;
        }

        public decimal ExclusaoCooperativa
        {
            get;
            protected set;
        }

        public decimal PercentualReducaoBaseCalculo
        {
            get;
            protected set;
        }

        /// <summary>
        /// The two collection codes are text and go through FormatarAlfanumerico at the end of the
        /// line, after every numeric field.
        /// </summary>
        public string CodigoRecolhimentoPis
        {
            get;
            protected set;
        }

        public string CodigoRecolhimentoCofins
        {
            get;
            protected set;
        }


        public static Registro2090 Criar()
        {
            return new Registro2090();
        }

        /// <summary>
        /// Copies all fifteen values. A new property must be added here, to the private constructor
        /// and to ObterLinha, or it resets to its default on the next Com call or never reaches the
        /// line.
        /// </summary>
        protected Registro2090 Build()
        {
            return new Registro2090(CstPisCofins,
                                              NaturezaReceita,
                                              ValorContabil,
                                              Exclusoes,
                                              AliquotaPis,
                                              AliquotaCofins,
                                              QuantidadeTributada,
                                              ValorPorUnidadePis,
                                              ValorPorUnidadeCofins,
                                              ValorPis,
                                              ValorCofins,
                                              ExclusaoCooperativa,
                                              PercentualReducaoBaseCalculo,
                                              CodigoRecolhimentoPis,
                                              CodigoRecolhimentoCofins);
        }

        /// <summary>
        /// Like every Com method in this class, this mutates the receiver before copying. For
        /// example, after b = a.ComCstPisCofins(1), both a and b report 1, but b.ComValorPis(10m)
        /// changes only b and the copy it returns.
        /// </summary>
        public Registro2090 ComCstPisCofins(int cstpiscofins)
        {
            this.CstPisCofins = cstpiscofins;
            return this.Build();
        }

        public Registro2090 ComNaturezaReceita(int naturezareceita)
        {
            this.NaturezaReceita = naturezareceita;
            return this.Build();
        }

        public Registro2090 ComValorContabil(decimal valorcontabil)
        {
            this.ValorContabil = valorcontabil;
            return this.Build();
        }

        public Registro2090 ComExclusoes(decimal exclusoes)
        {
            this.Exclusoes = exclusoes;
            return this.Build();
        }

        public Registro2090 ComAliquotaPis(decimal aliquotapis)
        {
            this.AliquotaPis = aliquotapis;
            return this.Build();
        }

        public Registro2090 ComAliquotaCofins(decimal aliquotacofins)
        {
            this.AliquotaCofins = aliquotacofins;
            return this.Build();
        }

        public Registro2090 ComQuantidadeTributada(decimal quantidadetributada)
        {
            this.QuantidadeTributada = quantidadetributada;
            return this.Build();
        }

        public Registro2090 ComValorPorUnidadePis(decimal valorporunidadepis)
        {
            this.ValorPorUnidadePis = valorporunidadepis;
            return this.Build();
        }

        public Registro2090 ComValorPorUnidadeCofins(decimal valorporunidadecofins)
        {
            this.ValorPorUnidadeCofins = valorporunidadecofins;
            return this.Build();
        }

        public Registro2090 ComValorPis(decimal valorpis)
        {
            this.ValorPis = valorpis;
            return this.Build();
        }

        public Registro2090 ComValorCofins(decimal valorcofins)
        {
            this.ValorCofins = valorcofins;
            return this.Build();
        }

        public Registro2090 ComExclusaoCooperativa(decimal exclusaocooperativa)
        {
            this.ExclusaoCooperativa = exclusaocooperativa;
            return this.Build();
        }

        public Registro2090 ComPercentualReducaoBaseCalculo(decimal percentualreducaobasecalculo)
        {
            this.PercentualReducaoBaseCalculo = percentualreducaobasecalculo;
            return this.Build();
        }

        public Registro2090 ComCodigoRecolhimentoPis(string codigorecolhimentopis)
        {
            this.CodigoRecolhimentoPis = codigorecolhimentopis;
            return this.Build();
        }

        public Registro2090 ComCodigoRecolhimentoCofins(string codigorecolhimentocofins)
        {
            this.CodigoRecolhimentoCofins = codigorecolhimentocofins;
            return this.Build();
        }

        public string ObterLinha()
        {
            // Each term's position fixes the column of its field, and the constant passed to
            // FormatarNumerico differs by field: NUM_ZERO for the two integer codes, NUM_TRES for
            // quantity, NUM_QUATRO for the per-unit values and NUM_DOIS for the rest.
            return Formatos.FormatarAlfanumerico(Tipo, Constantes.NUM_ZERO) +
                    Formatos.FormatarNumerico(CstPisCofins, Constantes.NUM_ZERO) +
                    Formatos.FormatarNumerico(NaturezaReceita, Constantes.NUM_ZERO) +
                    Formatos.FormatarNumerico(ValorContabil, Constantes.NUM_DOIS) +
                    Formatos.FormatarNumerico(Exclusoes, Constantes.NUM_DOIS) +
                    Formatos.FormatarNumerico(AliquotaPis, Constantes.NUM_DOIS) +
                    Formatos.FormatarNumerico(AliquotaCofins, Constantes.NUM_DOIS) +
                    Formatos.FormatarNumerico(QuantidadeTributada, Constantes.NUM_TRES) +
                    Formatos.FormatarNumerico(ValorPorUnidadePis, Constantes.NUM_QUATRO) +
                    Formatos.FormatarNumerico(ValorPorUnidadeCofins, Constantes.NUM_QUATRO) +
                    Formatos.FormatarNumerico(ValorPis, Constantes.NUM_DOIS) +
                    Formatos.FormatarNumerico(ValorCofins, Constantes.NUM_DOIS) +
                    Formatos.FormatarNumerico(ExclusaoCooperativa, Constantes.NUM_DOIS) +
                    Formatos.FormatarNumerico(PercentualReducaoBaseCalculo, Constantes.NUM_DOIS) +
                    Formatos.FormatarAlfanumerico(CodigoRecolhimentoPis, Constantes.NUM_ZERO) +
                    Formatos.FormatarAlfanumerico(CodigoRecolhimentoCofins, Constantes.NUM_ZERO) +
                    Formatos.Delimitador;
        }
    }
}
