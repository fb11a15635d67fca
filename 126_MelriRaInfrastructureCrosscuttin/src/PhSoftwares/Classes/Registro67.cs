using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes
{
    /// <summary>
    /// Registro Complementar Opcional para informações fiscais do item, em tabela separada
    /// para itens do tipo Arma
    /// </summary>
    public class Registro67 : IRegistro
    {
        /// <summary>
        /// Reached only through Criar. All three strings start as null.
        /// </summary>
        private Registro67()
        {

        }
        /// <summary>
        /// Used only by Build to copy the current values into a new instance.
        /// </summary>
        private Registro67(string tipoarma, string numeroserie, string descricaocomplementar)
        {
            TipoArma = tipoarma;
            NumeroSerie = numeroserie;
            DescricaoComplementar = descricaocomplementar;
        }
        /// <summary>
        /// Caracter 01 : Tipo
        ///     Caractere “67”.
        /// </summary>
        public string Tipo
        {
            get
            {
                return "67";
            }
        }

        /// <summary>
        /// Caracter 02 : Tipo de arma de fogo : 0-Uso permitido ; 1-Uso restrito
        /// </summary>
        public string TipoArma { get; protected set; }

        /// <summary>
        /// Caracter 03-027 : Nro serie da arma de fogo
        /// </summary>
        public string NumeroSerie { get; protected set; }

        /// <summary>
        /// Caracter 28-177 : Descrição complementar da arma de fogo
        /// </summary>
        public string DescricaoComplementar { get; protected set; }

        public static Registro67 Criar()
        {
            return new Registro67();
        }

        /// <summary>
        /// The Com* methods change this instance and also return this copy.
        /// </summary>
        protected Registro67 Build()
        {
            return new Registro67(TipoArma, NumeroSerie, DescricaoComplementar);
        }

        public Registro67 ComTipoArma(string tipoarma)
        {
            TipoArma = tipoarma;
            return Build();
        }
        public Registro67 ComNumeroSerie(string numeroserie)
        {
            NumeroSerie = numeroserie;
            return Build();
        }
        public Registro67 ComDescricaoComplementar(string descricaocomplementar)
        {
            DescricaoComplementar = descricaocomplementar;
            return Build();
        }

        /// <summary>
        /// Firearm type in 1 position, serial in 25 and description in 150, all padded with spaces.
        /// With the type and 78 blanks the line is 256 long.
        /// </summary>
        public string ObterLinha()
        {
            // Because the widths are fixed, a longer text must be fitted to its width by
            // FormatarAlfanumerico.
            return (string.Empty
                 + Tipo
                 + Formatos.FormatarAlfanumerico(TipoArma, 1, true, ' ')
                 + Formatos.FormatarAlfanumerico(NumeroSerie, 25, true, ' ')
                 + Formatos.FormatarAlfanumerico(DescricaoComplementar, 150, true, ' ')
                 + Formatos.FormatarAlfanumerico("", 78)
                 );
        }
    }
}
