/*
 * Builds one PIS and COFINS credit line of the accounting export under record code 36, holding a
 * Total and a Proporcional value for the integral credit and for each presumed-credit group. Criar
 * gives a blank instance with all fourteen decimals at zero. Each Com method writes one value into
 * the current instance and returns a fresh copy through Build. ObterLinha concatenates the code
 * and the fourteen values in a fixed order, followed by a blank filler.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes
{
    /// <summary>
    /// REGISTRO TIPO 36E - CREDITOS DE PIS E COFINS (CAMPOS PIS_01,PIS_02,PIS_03,CONF_01,CONF_02,CONF_03 DA TABELA I040)
    /// </summary>
    public class Registro36E : IRegistro
    {
        /// <summary>
        /// Private, so instances come only from Criar, with all values at zero, or from Build
        /// inside the Com methods.
        /// </summary>
        private Registro36E() { }
        /// <summary>
        /// Takes the fourteen values as Total/Proporcional pairs, in the same order Build passes
        /// them. All are decimal, so a mismatch between the two lists would compile and swap values
        /// silently.
        /// </summary>
        private Registro36E(
            decimal creditointegraltotal,
            decimal creditointegralproporcional,
            decimal creditopresumido708060porcentototal,
            decimal creditopresumido708060porcentoproporcional,
            decimal creditopresumido35porcentototal,
            decimal creditopresumido35porcentoproporcional,
            decimal creditopresumido40porcentototal,
            decimal creditopresumido40porcentoproporcional,
            decimal creditopresumido50porcentototal,
            decimal creditopresumido50porcentoproporcional,
            decimal creditopresumido12porcentototal,
            decimal creditopresumido12porcentoproporcional,
            decimal creditopresumido20porcentototal,
            decimal creditopresumido20porcentoproporcional
        )
        {
            // Copies each argument into its property; nothing is validated, so negative or
            // oversized amounts reach ObterLinha unchanged.
            CreditoIntegralTotal = creditointegraltotal;
            CreditoIntegralProporcional = creditointegralproporcional;
            CreditoPresumido708060PorcentoTotal = creditopresumido708060porcentototal;
            CreditoPresumido708060PorcentoProporcional = creditopresumido708060porcentoproporcional;
            CreditoPresumido35PorcentoTotal = creditopresumido35porcentototal;
            CreditoPresumido35PorcentoProporcional = creditopresumido35porcentoproporcional;
            CreditoPresumido40PorcentoTotal = creditopresumido40porcentototal;
            CreditoPresumido40PorcentoProporcional = creditopresumido40porcentoproporcional;
            CreditoPresumido50PorcentoTotal = creditopresumido50porcentototal;
            CreditoPresumido50PorcentoProporcional = creditopresumido50porcentoproporcional;
            CreditoPresumido12PorcentoTotal = creditopresumido12porcentototal;
            CreditoPresumido12PorcentoProporcional = creditopresumido12porcentoproporcional;
            CreditoPresumido20PorcentoTotal = creditopresumido20porcentototal;
            CreditoPresumido20PorcentoProporcional = creditopresumido20porcentoproporcional;
        }

        #region PROPRIEDADES
        /// <summary>
        /// Returns the same code as Registro36S; the two record classes differ only in the fields
        /// written after it and in the width of their filler.
        /// </summary>
        public string Tipo { get { return "36"; } }
        /// <summary>
        /// Every setter in this class is protected, so outside code changes values only through the
        /// Com methods, each of which yields a new copy.
        /// </summary>
        public decimal CreditoIntegralTotal { get; protected set; }
        public decimal CreditoIntegralProporcional { get; protected set; }
        /// <summary>
        /// Each rate group has a Total and a Proporcional property, and ObterLinha writes each
        /// Total directly before its Proporcional.
        /// </summary>
        public decimal CreditoPresumido708060PorcentoTotal { get; protected set; }
        public decimal CreditoPresumido708060PorcentoProporcional { get; protected set; }
        public decimal CreditoPresumido35PorcentoTotal { get; protected set; }
        public decimal CreditoPresumido35PorcentoProporcional { get; protected set; }
        public decimal CreditoPresumido40PorcentoTotal { get; protected set; }
        public decimal CreditoPresumido40PorcentoProporcional { get; protected set; }
        public decimal CreditoPresumido50PorcentoTotal { get; protected set; }
        public decimal CreditoPresumido50PorcentoProporcional { get; protected set; }
        public decimal CreditoPresumido12PorcentoTotal { get; protected set; }
        public decimal CreditoPresumido12PorcentoProporcional { get; protected set; }
        public decimal CreditoPresumido20PorcentoTotal { get; protected set; }
        public decimal CreditoPresumido20PorcentoProporcional { get; protected set; }
        #endregion

        #region CONSTRUTORES ESTÁTICOS
        /// <summary>
        /// Starts a chain; for example, Criar().ComCreditoIntegralTotal(250m) yields an instance
        /// with CreditoIntegralTotal 250 and the other thirteen values 0.
        /// </summary>
        public static Registro36E Criar() { return new Registro36E(); }
        /// <summary>
        /// Copies all fourteen properties into a new instance; a property added to the class but
        /// not passed here is lost at the next Com call.
        /// </summary>
        protected Registro36E Build()
        {
            return new Registro36E(
                CreditoIntegralTotal,
                CreditoIntegralProporcional,
                CreditoPresumido708060PorcentoTotal,
                CreditoPresumido708060PorcentoProporcional,
                CreditoPresumido35PorcentoTotal,
                CreditoPresumido35PorcentoProporcional,
                CreditoPresumido40PorcentoTotal,
                CreditoPresumido40PorcentoProporcional,
                CreditoPresumido50PorcentoTotal,
                CreditoPresumido50PorcentoProporcional,
                CreditoPresumido12PorcentoTotal,
                CreditoPresumido12PorcentoProporcional,
                CreditoPresumido20PorcentoTotal,
                CreditoPresumido20PorcentoProporcional
           );
        }
        /// <summary>
        /// Writes into the receiver before copying, so the instance the call was made on also keeps
        /// the value. With x = Criar() and y = x.ComCreditoIntegralTotal(250m), both x and y hold
        /// 250 but are separate objects, and a later y.ComCreditoIntegralProporcional(10m) leaves x
        /// untouched.
        /// </summary>
        public Registro36E ComCreditoIntegralTotal(decimal creditointegraltotal)
        {
            this.CreditoIntegralTotal = creditointegraltotal;
            return Build();
        }
        public Registro36E ComCreditoIntegralProporcional(decimal creditointegralproporcional)
        {
            this.CreditoIntegralProporcional = creditointegralproporcional;
            return Build();
        }
        /// <summary>
        /// The presumed-credit methods from here on follow the same pattern, one Total and one
        /// Proporcional per group named in the property.
        /// </summary>
        public Registro36E ComCreditoPresumido708060PorcentoTotal(decimal creditopresumido708060porcentototal)
        {
            this.CreditoPresumido708060PorcentoTotal = creditopresumido708060porcentototal;
            return Build();
        }
        public Registro36E ComCreditoPresumido708060PorcentoProporcional(decimal creditopresumido708060porcentoproporcional)
        {
            this.CreditoPresumido708060PorcentoProporcional = creditopresumido708060porcentoproporcional;
            return Build();
        }
        public Registro36E ComCreditoPresumido35PorcentoTotal(decimal creditopresumido35porcentototal)
        {
            this.CreditoPresumido35PorcentoTotal = creditopresumido35porcentototal;
            return Build();
        }
        public Registro36E ComCreditoPresumido35PorcentoProporcional(decimal creditopresumido35porcentoproporcional)
        {
            this.CreditoPresumido35PorcentoProporcional = creditopresumido35porcentoproporcional;
            return Build();
        }
        public Registro36E ComCreditoPresumido40PorcentoTotal(decimal creditopresumido40porcentototal)
        {
            this.CreditoPresumido40PorcentoTotal = creditopresumido40porcentototal;
            return Build();
        }
        public Registro36E ComCreditoPresumido40PorcentoProporcional(decimal creditopresumido40porcentoproporcional)
        {
            this.CreditoPresumido40PorcentoProporcional = creditopresumido40porcentoproporcional;
            return Build();
        }
        public Registro36E ComCreditoPresumido50PorcentoTotal(decimal creditopresumido50porcentototal)
        {
            this.CreditoPresumido50PorcentoTotal = creditopresumido50porcentototal;
            return Build();
        }
        public Registro36E ComCreditoPresumido50PorcentoProporcional(decimal creditopresumido50porcentoproporcional)
        {
            this.CreditoPresumido50PorcentoProporcional = creditopresumido50porcentoproporcional;
            return Build();
        }
        public Registro36E ComCreditoPresumido12PorcentoTotal(decimal creditopresumido12porcentototal)
        {
            this.CreditoPresumido12PorcentoTotal = creditopresumido12porcentototal;
            return Build();
        }
        public Registro36E ComCreditoPresumido12PorcentoProporcional(decimal creditopresumido12porcentoproporcional)
        {
            this.CreditoPresumido12PorcentoProporcional = creditopresumido12porcentoproporcional;
            return Build();
        }
        public Registro36E ComCreditoPresumido20PorcentoTotal(decimal creditopresumido20porcentototal)
        {
            this.CreditoPresumido20PorcentoTotal = creditopresumido20porcentototal;
            return Build();
        }
        /// <summary>
        /// Sets the last value in Build's order, which is also the final numeric field before the
        /// filler in ObterLinha.
        /// </summary>
        public Registro36E ComCreditoPresumido20PorcentoProporcional(decimal creditopresumido20porcentoproporcional)
        {
            this.CreditoPresumido20PorcentoProporcional = creditopresumido20porcentoproporcional;
            return Build();
        }
        #endregion

        /// <summary>
        /// Emits the code and fourteen numeric fields back to back with no separators, all
        /// formatted with Formatos.FormatarNumerico and the arguments 2 and 10. Each field's
        /// position depends on all earlier ones, so the order here must follow the layout.
        /// </summary>
        public string ObterLinha()
        {
            // The integral pair comes first, then the presumed groups in the order 708060, 35, 40,
            // 50, 12 and 20 from the property names, each Total before its Proporcional. A blank
            // filler requested with width 114 and space padding closes the line.
            return string.Empty
                + Tipo //02 TIPO DE REGISTRO
                + Formatos.FormatarNumerico(CreditoIntegralTotal, 2, 10) //11 CREDITO INTEGRAL TOTAL
                + Formatos.FormatarNumerico(CreditoIntegralProporcional, 2, 10) //11 CREDITO INTEGRAL PROPORCIONAL
                + Formatos.FormatarNumerico(CreditoPresumido708060PorcentoTotal, 2, 10) //11 CREDITO PRESUMIDO 70.8.6.0% TOTAL
                + Formatos.FormatarNumerico(CreditoPresumido708060PorcentoProporcional, 2, 10) //11 CREDITO PRESUMIDO 70.8.6.0% PROPORCIONAL
                + Formatos.FormatarNumerico(CreditoPresumido35PorcentoTotal, 2, 10) //11 CREDITO PRESUMIDO 3.5% TOTAL
                + Formatos.FormatarNumerico(CreditoPresumido35PorcentoProporcional, 2, 10) //11 CREDITO PRESUMIDO 3.5% PROPORCIONAL
                + Formatos.FormatarNumerico(CreditoPresumido40PorcentoTotal, 2, 10) //11 CREDITO PRESUMIDO 4.0% TOTAL
                + Formatos.FormatarNumerico(CreditoPresumido40PorcentoProporcional, 2, 10) //11 CREDITO PRESUMIDO 4.0% PROPORCIONAL
                + Formatos.FormatarNumerico(CreditoPresumido50PorcentoTotal, 2, 10) //11 CREDITO PRESUMIDO 5.0% TOTAL
                + Formatos.FormatarNumerico(CreditoPresumido50PorcentoProporcional, 2, 10) //11 CREDITO PRESUMIDO 5.0% PROPORCIONAL
                + Formatos.FormatarNumerico(CreditoPresumido12PorcentoTotal, 2, 10) //11 CREDITO PRESUMIDO 1.2% TOTAL
                + Formatos.FormatarNumerico(CreditoPresumido12PorcentoProporcional, 2, 10) //11 CREDITO PRESUMIDO 1.2% PROPORCIONAL
                + Formatos.FormatarNumerico(CreditoPresumido20PorcentoTotal, 2, 10) //11 CREDITO PRESUMIDO 2.0% TOTAL
                + Formatos.FormatarNumerico(CreditoPresumido20PorcentoProporcional, 2, 10) //11 CREDITO PRESUMIDO 2.0% PROPORCIONAL
                + Formatos.FormatarAlfanumerico("", 114, true, ' '); //FILLER
        }
    }
}
