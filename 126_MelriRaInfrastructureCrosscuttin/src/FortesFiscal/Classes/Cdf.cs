/*
 * Builds the CDF line from the type code, an integer code and a description. An object comes from
 * Criar, ComCodigo and ComDescricao each set one value and return a new copy from Build, and
 * ObterLinha joins the formatted values.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes
{
    public class Cdf : IRegistro
    {
        private Cdf()
        {
            
        }

        private Cdf(
            int codigo,
            string descricao)
        {
            Codigo = codigo;
            Descricao = descricao;
        }

        public string Tipo
        {
            get { return "CDF"; }
        }

        public int Codigo { get; protected set; }

        public string Descricao { get; protected set; }

        /// <summary>
        /// Codigo is 0 after Criar, so a line built without ComCodigo carries 0. Descricao goes
        /// through FormatarAlfanumerico with 255.
        /// </summary>
        public string ObterLinha()
        {
            return Tipo
                +Formatos.FormatarInteiro(Codigo)
                +Formatos.FormatarAlfanumerico(Descricao, 255);
        }

        protected Cdf Build()
        {
            return new Cdf(Codigo, Descricao);
        }

        public static Cdf Criar()
        {
            return new Cdf();
        }


        public Cdf ComCodigo(int codigo)
        {
            Codigo = codigo;
            return Build();
        }

        public Cdf ComDescricao(string descricao)
        {
            Descricao = descricao;
            return Build();
        }

    }
}
