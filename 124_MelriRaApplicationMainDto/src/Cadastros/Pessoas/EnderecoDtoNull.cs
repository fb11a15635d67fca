/*
 * Null-object form of EnderecoDto. Its text members read as empty strings and IsExterior as false.
 * Municipio and Pais read as their own null objects, so callers can read an absent address without
 * null checks.
 */
namespace MelriRa.Application.Main.Dto.Cadastros.Pessoas
{
    public class EnderecoDtoNull : EnderecoDto
    {
        public override string Cep => string.Empty;

        public override string Logradouro => string.Empty;

        public override string Complemento => string.Empty;

        public override string Numero => string.Empty;

        public override string Bairro => string.Empty;

        /// <summary>
        /// Each read builds a new MunicipioDtoNull, so two reads never return the same instance;
        /// Pais below behaves the same way.
        /// </summary>
        public override Infrastructure.Crosscutting.Dto.Cadastros.Municipios.MunicipioDto Municipio => new Infrastructure.Crosscutting.Dto.Cadastros.Municipios.MunicipioDtoNull();

        public override Infrastructure.Crosscutting.Dto.Cadastros.Paises.PaisDto Pais => new Infrastructure.Crosscutting.Dto.Cadastros.Paises.PaisDtoNull();

        public override string CodigoPostal => string.Empty;

        public override bool IsExterior => false;

        public override string CnpjRecebedor => string.Empty;

        public override string IeRecebedor => string.Empty;

        public override string Descricao => string.Empty;

        public override string ToText => string.Empty;

        public override string SelecaoToText => string.Empty;
    }
}
