/*
 * Carries a postal address as a data-transfer object and formats it into display strings. Every
 * string starts empty, and the municipality and country start as null objects whose setters refuse
 * null. The text properties can therefore interpolate members and read Municipio.Nome without null
 * checks. SelecaoToText builds on EncurtadoToText, which is ToText without the country name and
 * CEP.
 */
using System;
using System.Runtime.Serialization;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.Municipios;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.Paises;

namespace MelriRa.Application.Main.Dto.Cadastros.Pessoas
{
    /// <summary>
    /// Lets DataContractSerializer accept an EnderecoDtoNull wherever an EnderecoDto is declared.
    /// </summary>
    [KnownType(typeof(EnderecoDtoNull))]
    public class EnderecoDto
    {
        /// <summary>
        /// The empty-string default and the throwing setter keep Cep non-null; each string property
        /// in this class works the same way.
        /// </summary>
        string cep = string.Empty;

        public virtual string Cep
        {
            get => cep;
            set => cep = value ?? throw new ArgumentNullException(nameof(value));
        }

        string logradouro = string.Empty;

        public virtual string Logradouro
        {
            get => logradouro;
            set => logradouro = value ?? throw new ArgumentNullException(nameof(value));
        }

        string complemento = string.Empty;

        public virtual string Complemento
        {
            get => complemento;
            set => complemento = value ?? throw new ArgumentNullException(nameof(value));
        }

        string numero = string.Empty;

        public virtual string Numero
        {
            get => numero;
            set => numero = value ?? throw new ArgumentNullException(nameof(value));
        }

        string bairro = string.Empty;

        public virtual string Bairro
        {
            get => bairro;
            set => bairro = value ?? throw new ArgumentNullException(nameof(value));
        }

        MunicipioDto municipio = new MunicipioDtoNull();

        public virtual MunicipioDto Municipio
        {
            get => municipio;
            set => municipio = value ?? throw new ArgumentNullException(nameof(value));
        }

        PaisDto pais = new PaisDtoNull();

        public virtual PaisDto Pais
        {
            get => pais;
            set => pais = value ?? throw new ArgumentNullException(nameof(value));
        }

        string codigoPostal = string.Empty;

        public virtual string CodigoPostal
        {
            get => codigoPostal;
            set => codigoPostal = value ?? throw new ArgumentNullException(nameof(value));
        }

        public virtual bool IsExterior { get; set; }

        string cnpjRecebedor = string.Empty;

        public virtual string CnpjRecebedor
        {
            get => cnpjRecebedor;
            set => cnpjRecebedor = value ?? throw new ArgumentNullException(nameof(value));
        }

        string ieRecebedor = string.Empty;

        public virtual string IeRecebedor
        {
            get => ieRecebedor;
            set => ieRecebedor = value ?? throw new ArgumentNullException(nameof(value));
        }

        string descricao = string.Empty;

        public virtual string Descricao
        {
            get => descricao;
            set => descricao = value ?? throw new ArgumentNullException(nameof(value));
        }

        /// <summary>
        /// Joins the fields with fixed separators and skips nothing, so an empty part leaves a
        /// doubled space. For example, Logradouro "Rua A", Numero "10", empty Complemento and
        /// Bairro "Centro" begin as "Rua A, 10  Centro". The municipality name and state
        /// abbreviation follow, joined by a hyphen, then the country name and Cep.
        /// </summary>
        public virtual string ToText
            => $"{Logradouro}, {Numero} {Complemento} {Bairro} " +
            $"{Municipio.Nome}-{Municipio.UF.Sigla} {Pais.Nome} " +
            $"{Cep}";

        /// <summary>
        /// Matches ToText up to the municipality and state abbreviation, leaving out Pais.Nome and
        /// Cep.
        /// </summary>
        public virtual string EncurtadoToText
            => $"{Logradouro}, {Numero} {Complemento} {Bairro} " +
            $"{Municipio.Nome}-{Municipio.UF.Sigla}";

        /// <summary>
        /// A whitespace-only Descricao counts as missing, so "  " yields just EncurtadoToText,
        /// while "Casa" yields "Casa — " followed by EncurtadoToText.
        /// </summary>
        public virtual string SelecaoToText
            => string.IsNullOrWhiteSpace(Descricao) ?
            EncurtadoToText :
            $"{Descricao} — {EncurtadoToText}";
    }
}
