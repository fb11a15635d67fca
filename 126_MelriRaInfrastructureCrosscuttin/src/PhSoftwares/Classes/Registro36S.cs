/*
 * Builds the credit-reversal line of the accounting export, which also uses record code 36. It
 * holds EstornoCreditos, a presumed total and four rate-specific values. The flow matches the
 * other record classes: Criar gives a blank instance, each Com method sets one value and returns a
 * copy through Build, and ObterLinha writes the code, six numeric fields and a blank filler.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes
{
    /// <summary>
    /// REGISTRO TIPO 36S - TOTAIS DO ESTORNO DE CRÉDITOS DE PIS E COFINS - SERVIÇOS / TOTAIS DOS CRÉDITOS DE PIS E COFINS - OBRIGAÇÕES ACESSÓRIAS PARA SERVIÇOS (CAMPOS SP_CONF_01,SP_CONF_02,SP_CONF_03,SP_CONF_04,SP_CONF_05,SP_CONF_06,SP_CONF_07,SP_CONF_08,IP_08x9,IP_08x12,SP_SERV_02, I070)
    /// </summary>
    public class Registro36S : IRegistro
    {
        /// <summary>
        /// Private; Criar is the only outside way to obtain an instance, and it starts with all six
        /// values at 0.
        /// </summary>
        private Registro36S() { }
        /// <summary>
        /// Parameter order must match Build's argument order; all six are decimal, so a swap would
        /// go unnoticed by the compiler.
        /// </summary>
        private Registro36S(
            decimal estornocreditos,
            decimal estornocreditospresumidototal,
            decimal estornocreditos35porcento,
            decimal estornocreditos40porcento,
            decimal estornocreditos50porcento,
            decimal estornocreditos12porcento
        )
        {
            EstornoCreditos = estornocreditos;
            EstornoCreditosPresumidoTotal = estornocreditospresumidototal;
            EstornoCreditos35Porcento = estornocreditos35porcento;
            EstornoCreditos40Porcento = estornocreditos40porcento;
            EstornoCreditos50Porcento = estornocreditos50porcento;
            EstornoCreditos12Porcento = estornocreditos12porcento;
        }

        #region PROPRIEDADES
        /// <summary>
        /// Same "36" as Registro36E, so the code alone does not tell the two lines apart.
        /// </summary>
        public string Tipo { get { return "36"; } }
        /// <summary>
        /// Protected setters mean these values change only through the Com methods below.
        /// </summary>
        public decimal EstornoCreditos { get; protected set; }
        public decimal EstornoCreditosPresumidoTotal { get; protected set; }
        public decimal EstornoCreditos35Porcento { get; protected set; }
        public decimal EstornoCreditos40Porcento { get; protected set; }
        public decimal EstornoCreditos50Porcento { get; protected set; }
        public decimal EstornoCreditos12Porcento { get; protected set; }
        #endregion

        #region CONSTRUTORES ESTÁTICOS
        public static Registro36S Criar() { return new Registro36S(); }
        /// <summary>
        /// Copies the six properties into a new instance; the receiver keeps whatever the preceding
        /// assignment gave it.
        /// </summary>
        protected Registro36S Build()
        {
            return new Registro36S(
                EstornoCreditos,
                EstornoCreditosPresumidoTotal,
                EstornoCreditos35Porcento,
                EstornoCreditos40Porcento,
                EstornoCreditos50Porcento,
                EstornoCreditos12Porcento
            );
        }

        /// <summary>
        /// Like every Com method here, it changes the receiver and returns a copy, so both hold the
        /// value afterwards.
        /// </summary>
        public Registro36S ComEstornoCreditos(decimal estornocreditos)
        {
            this.EstornoCreditos = estornocreditos;
            return Build();
        }
        public Registro36S ComEstornoCreditosPresumidoTotal(decimal estornocreditospresumidototal)
        {
            this.EstornoCreditosPresumidoTotal = estornocreditospresumidototal;
            return Build();
        }
        public Registro36S ComEstornoCreditos35Porcento(decimal estornocreditos35porcento)
        {
            this.EstornoCreditos35Porcento = estornocreditos35porcento;
            return Build();
        }
        public Registro36S ComEstornoCreditos40Porcento(decimal estornocreditos40porcento)
        {
            this.EstornoCreditos40Porcento = estornocreditos40porcento;
            return Build();
        }
        public Registro36S ComEstornoCreditos50Porcento(decimal estornocreditos50porcento)
        {
            this.EstornoCreditos50Porcento = estornocreditos50porcento;
            return Build();
        }
        public Registro36S ComEstornoCreditos12Porcento(decimal estornocreditos12porcento)
        {
            this.EstornoCreditos12Porcento = estornocreditos12porcento;
            return Build();
        }


        #endregion

        /// <summary>
        /// Writes the code and six numeric fields without separators, each formatted through
        /// Formatos.FormatarNumerico with the arguments 2 and 10. Order determines position, so it
        /// must stay in step with the layout comments.
        /// </summary>
        public string ObterLinha()
        {
            // After the six values, a blank filler requested with width 204 and space padding ends
            // the line.
            return string.Empty
                + Tipo //02 TIPO DE REGISTRO
                + Formatos.FormatarNumerico(EstornoCreditos, 2, 10) //11 ESTORNO DE CRÉDITOS
                + Formatos.FormatarNumerico(EstornoCreditosPresumidoTotal, 2, 10) //11 ESTORNO DE CRÉDITOS PRESUMIDO TOTAL
                + Formatos.FormatarNumerico(EstornoCreditos35Porcento, 2, 10) //11 ESTORNO DE CRÉDITOS 3,5%
                + Formatos.FormatarNumerico(EstornoCreditos40Porcento, 2, 10) //11 ESTORNO DE CRÉDITOS 4,0%
                + Formatos.FormatarNumerico(EstornoCreditos50Porcento, 2, 10) //11 ESTORNO DE CRÉDITOS 5,0% 
                + Formatos.FormatarNumerico(EstornoCreditos12Porcento, 2, 10) //11 ESTORNO DE CRÉDITOS 1,2%
                + Formatos.FormatarAlfanumerico("", 204, true, ' '); //FILLER  
        }
    }
}
