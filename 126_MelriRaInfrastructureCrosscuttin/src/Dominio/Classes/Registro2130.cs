/*
 * Represents a type 2130 record of two decimal amounts, PrecoMercadoriaSemAbatimento and
 * ValorIcmsAbastimento, rendered by ObterLinha as one line. Its members are declared in a
 * different order than in the sibling classes, but the flow is the same. Criar comes first, then
 * Com methods that each set a value and return a new copy.
 */
namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
    public class Registro2130 : Interfaces.IRegistro
    {
        private Registro2130()
        { }

        private Registro2130(decimal precomercadoriasemabatimento, decimal valoricmsabastimento)
        {
            PrecoMercadoriaSemAbatimento = precomercadoriasemabatimento;
            ValorIcmsAbastimento = valoricmsabastimento;
        }
        public string Tipo { get { return "2130"; } }
        public decimal PrecoMercadoriaSemAbatimento { get; protected set; }
        public decimal ValorIcmsAbastimento { get; protected set; }

        public string ObterLinha()
        {
            string Linha = string.Empty;

            Linha += Formatos.FormatarAlfanumerico(Tipo);
            Linha += Formatos.FormatarNumerico(PrecoMercadoriaSemAbatimento, 2);
            Linha += Formatos.FormatarNumerico(ValorIcmsAbastimento, 2);
            Linha += Formatos.Delimitador;

            return Linha;
        }

        /// <summary>
        /// Copies both amounts into a new instance. Both are decimals, so a swapped argument here
        /// would still compile.
        /// </summary>
        protected Registro2130 Build()
        {
            return new Registro2130(PrecoMercadoriaSemAbatimento, ValorIcmsAbastimento);
        }

        public static Registro2130 Criar()
        {
            return new Registro2130();
        }

        public Registro2130 ComPrecoMercadoriaSemAbatimento(decimal precomercadoriasemabatimento)
        {
            PrecoMercadoriaSemAbatimento = precomercadoriasemabatimento;
            return Build();
        }

        public Registro2130 ComValorIcmsAbastimento(decimal valoricmsabastimento)
        {
            ValorIcmsAbastimento = valoricmsabastimento;
            return Build();
        }
    }
}
