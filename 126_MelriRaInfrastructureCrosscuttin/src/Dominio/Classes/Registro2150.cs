/*
 * Represents a type 2150 record with the single value CodigoNatureza. Criar gives an empty record,
 * and ComCodigoNatureza sets the code on it and returns a copy. ObterLinha writes the type code,
 * CodigoNatureza and Formatos.Delimitador.
 */
namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
    public class Registro2150 : Interfaces.IRegistro
    {
        private Registro2150()
        { }

        private Registro2150(string codigonatureza)
        {
            CodigoNatureza = codigonatureza;
        }

        /// <summary>
        /// Declared ahead of the properties but works as in the other records, copying the one
        /// current value into a new instance.
        /// </summary>
        protected Registro2150 Build()
        {
            return new Registro2150(CodigoNatureza);
        }

        public string Tipo { get { return "2150"; } }
        public string CodigoNatureza { get; protected set; }

        public static Registro2150 Criar()
        {
            return new Registro2150();
        }

        public Registro2150 ComCodigoNatureza(string codigonatureza)
        {
            CodigoNatureza = codigonatureza;
            return Build();
        }

        public string ObterLinha()
        {
            string Linha = string.Empty;

            Linha += Formatos.FormatarAlfanumerico(Tipo);
            Linha += Formatos.FormatarAlfanumerico(CodigoNatureza);
            Linha += Formatos.Delimitador;

            return Linha;
        }
    }
}
