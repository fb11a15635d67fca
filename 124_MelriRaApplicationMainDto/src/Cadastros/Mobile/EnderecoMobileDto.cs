/*
 * Holds a postal address as virtual properties over fields that start as string.Empty. Besides
 * Cep, Uf and CodigoIbgeMunicipio it carries Estado and CodigoPostal, plus an IsExterior flag. The
 * class does not link the flag to which of these fields are filled.
 */
namespace MelriRa.Application.Main.Dto.Cadastros.Mobile
{
    public class EnderecoMobileDto
    {
        /// <summary>
        /// Every field starts empty, so any unset part of the address reads as an empty string
        /// rather than null.
        /// </summary>
        private string cep = string.Empty;
        private string logradouro = string.Empty;
        private string complemento = string.Empty;
        private string numero = string.Empty;
        private string bairro = string.Empty;
        private string municipio = string.Empty;
        private string uf = string.Empty;
        private string estado = string.Empty;
        private string codigoPostal = string.Empty;

        public virtual string Cep
        {
            get => cep;
            set => cep = value;
        }

        public virtual string Logradouro
        {
            get => logradouro;
            set => logradouro = value;
        }

        public virtual string Complemento
        {
            get => complemento;
            set => complemento = value;
        }

        public virtual string Numero
        {
            get => numero;
            set => numero = value;
        }

        public virtual string Bairro
        {
            get => bairro;
            set => bairro = value;
        }

        public virtual string Municipio
        {
            get => municipio;
            set => municipio = value;
        }

        /// <summary>
        /// An int that defaults to 0 and is independent of the Municipio name.
        /// </summary>
        public virtual int CodigoIbgeMunicipio { get; set; }

        public virtual string Uf
        {
            get => uf;
            set => uf = value;
        }

        public virtual string Estado
        {
            get => estado;
            set => estado = value;
        }

        public virtual string CodigoPostal
        {
            get => codigoPostal;
            set => codigoPostal = value;
        }

        /// <summary>
        /// Defaults to false; setting it clears or validates none of the other fields.
        /// </summary>
        public virtual bool IsExterior { get; set; }
    }
}
