/*
 * Models a record of type 4060 with an activity code, two gross revenue amounts and a discount.
 * Criar gives an empty instance, and each Com method sets one property on the receiver and returns
 * a copy from Build. ObterLinha writes Tipo, the code with 0, and the three amounts with 2, then
 * Formatos.Delimitador.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
    public class Registro4060 : IRegistro
    {
        #region Construtores

        private Registro4060() { }

        /// <summary>
        /// Used only by Build. ReceitaBruta, ReceitaBrutaTotal and Desconto are adjacent decimals,
        /// so Build's arguments must stay in exactly this order.
        /// </summary>
        private Registro4060(int codigoatividade, decimal receitabruta, decimal receitabrutatotal, decimal desconto)
        {
            CodigoAtividade = codigoatividade;
            ReceitaBruta = receitabruta;
            ReceitaBrutaTotal = receitabrutatotal;
            Desconto = desconto;
        }

        #endregion

        #region Propriedades

        public string Tipo { get { return "4060"; } }
        public int CodigoAtividade { get; protected set; }
        public decimal ReceitaBruta { get; protected set; }
        public decimal ReceitaBrutaTotal { get; protected set; }
        public decimal Desconto { get; protected set; }

        #endregion

        #region Métodos

        public static Registro4060 Criar()
        {
            return new Registro4060();
        }

        protected Registro4060 Build()
        {
            return new Registro4060(CodigoAtividade, ReceitaBruta, ReceitaBrutaTotal, Desconto);
        }

        public Registro4060 ComCodigoAtividade(int codigoatividade)
        {
            CodigoAtividade = codigoatividade;

            return Build();
        }

        public Registro4060 ComReceitaBruta(decimal receitabruta)
        {
            ReceitaBruta = receitabruta;

            return Build();
        }

        public Registro4060 ComReceitaBrutaTotal(decimal receitabrutatotal)
        {
            ReceitaBrutaTotal = receitabrutatotal;

            return Build();
        }

        public Registro4060 ComDesconto(decimal desconto)
        {
            Desconto = desconto;

            return Build();
        }

        /// <summary>
        /// Amounts are written as stored, and ReceitaBrutaTotal is not derived here. With
        /// ReceitaBruta 100 and Desconto 10, it is whatever value was set, not 90.
        /// </summary>
        public string ObterLinha()
        {
            return Formatos.FormatarAlfanumerico(Tipo, 0) 
                + Formatos.FormatarNumerico(CodigoAtividade, 0) 
                + Formatos.FormatarNumerico(ReceitaBruta, 2) 
                + Formatos.FormatarNumerico(ReceitaBrutaTotal, 2) 
                + Formatos.FormatarNumerico(Desconto, 2) 
                + Formatos.Delimitador;
        }

        #endregion
    }
}
