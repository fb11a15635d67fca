/*
 * Builds a "2060" record holding an integer activity code and five decimal amounts, and renders it
 * as one delimited text line. Creation starts at Criar with every value at zero. Each Com call
 * sets one property on the current object and returns a new copy from Build, so fluent chains
 * always continue on the newest copy while earlier references keep the values they had been given.
 * ObterLinha serialises the properties in declaration order through Formatos helpers and appends
 * Formatos.Delimitador.
 */
namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
    using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Validacoes;
    using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Interfaces;

    public class Registro2060 : IRegistro
    {
        private Registro2060()
        {
        }

        /// <summary>
        /// Used only by Build to copy the current state into a fresh instance. The parameter order
        /// must match the argument order in Build, because several decimals sit next to each other
        /// and a swap would still compile.
        /// </summary>
        private Registro2060(int codigoatividade, decimal receitabruta, decimal receitabrutatotal, decimal desconto, decimal ipi, decimal icmsst)
        {
            this.CodigoAtividade = codigoatividade;
            this.ReceitaBruta = receitabruta;
            this.ReceitaBrutaTotal = receitabrutatotal;
            this.Desconto = desconto;
            this.Ipi = ipi;
            this.IcmsST = icmsst;
        }


        public string Tipo
        {
            get
            {
                return "2060";
            }
        }

        /// <summary>
        /// The only integer field here. ObterLinha formats it with FormatarNumerico and
        /// Constantes.NUM_ZERO, while all the decimals use Constantes.NUM_DOIS.
        /// </summary>
        public int CodigoAtividade
        {
            get;
            protected set;
        }

        public decimal ReceitaBruta
        {
            get;
            protected set;
        }

        public decimal ReceitaBrutaTotal
        {
            get;
            protected set;
        }

        public decimal Desconto
        {
            get;
            protected set;
        }

        public decimal Ipi
        {
            get;
            protected set;
        }

        public decimal IcmsST
        {
            get;
            protected set;
        }


        public static Registro2060 Criar()
        {
            return new Registro2060();
        }

        /// <summary>
        /// Copies all six values into a new object. A property added to the class must be added
        /// here and to the private constructor, or the copy returned by every Com method silently
        /// resets it to zero.
        /// </summary>
        protected Registro2060 Build()
        {
            return new Registro2060(CodigoAtividade,
                                              ReceitaBruta,
                                              ReceitaBrutaTotal,
                                              Desconto,
                                              Ipi,
                                              IcmsST);
        }

        /// <summary>
        /// Like every Com method here, this changes the receiving object as well as the returned
        /// copy. Reusing one base instance for several records therefore carries values over
        /// between them.
        /// </summary>
        public Registro2060 ComCodigoAtividade(int codigoatividade)
        {
            this.CodigoAtividade = codigoatividade;
            return this.Build();
        }

        public Registro2060 ComReceitaBruta(decimal receitabruta)
        {
            this.ReceitaBruta = receitabruta;
            return this.Build();
        }

        public Registro2060 ComReceitaBrutaTotal(decimal receitabrutatotal)
        {
            this.ReceitaBrutaTotal = receitabrutatotal;
            return this.Build();
        }

        public Registro2060 ComDesconto(decimal desconto)
        {
            this.Desconto = desconto;
            return this.Build();
        }

        public Registro2060 ComIpi(decimal ipi)
        {
            this.Ipi = ipi;
            return this.Build();
        }

        public Registro2060 ComIcmsST(decimal icmsst)
        {
            this.IcmsST = icmsst;
            return this.Build();
        }

        public string ObterLinha()
        {
            // Fields appear in the fixed order type, activity code, the two gross revenue amounts,
            // discount, Ipi and IcmsST, each followed by nothing but the next field, with the
            // delimiter only at the end.
            return Formatos.FormatarAlfanumerico(Tipo, Constantes.NUM_ZERO) +
                    Formatos.FormatarNumerico(CodigoAtividade, Constantes.NUM_ZERO) +
                    Formatos.FormatarNumerico(ReceitaBruta, Constantes.NUM_DOIS) +
                    Formatos.FormatarNumerico(ReceitaBrutaTotal, Constantes.NUM_DOIS) +
                    Formatos.FormatarNumerico(Desconto, Constantes.NUM_DOIS) +
                    Formatos.FormatarNumerico(Ipi, Constantes.NUM_DOIS) +
                    Formatos.FormatarNumerico(IcmsST, Constantes.NUM_DOIS) +
                    Formatos.Delimitador;
        }
    }
}
