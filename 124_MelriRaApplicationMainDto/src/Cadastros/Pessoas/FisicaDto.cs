/*
 * Carries a natural person's registration data as a serializable object. The KnownType attribute
 * lets the data contract serializer accept a FisicaDtoNull wherever a FisicaDto is declared. Every
 * reference-typed property starts as an empty string, an empty list or a matching Null-suffixed
 * DTO, so a new instance holds no null reference until a setter assigns one. The two computed
 * properties derive their values from PessoasAutorizadas on each read.
 */
using MelriRa.Application.Main.Dto.Cadastros.Profissoes;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.Municipios;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.Paises;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.Pessoas
{
    [KnownType(typeof(FisicaDtoNull))]
    public class FisicaDto
    {
        /// <summary>
        /// Both PessoasAutorizadasToText and PossuiPessoasAutorizadas read this list; assigning
        /// null makes both of them throw when read.
        /// </summary>
        public virtual IEnumerable<string> PessoasAutorizadas { get; set; } = new List<string>();
        /// <summary>
        /// Defaults to DateTime.MinValue because DateTime is a value type and cannot be left null.
        /// </summary>
        public virtual DateTime DataNascimento { get; set; } = DateTime.MinValue;
        public virtual string NomePai { get; set; } = string.Empty;
        public virtual string NomeMae { get; set; } = string.Empty;
        /// <summary>
        /// The Null-suffixed defaults here and below are instances of the property's own declared
        /// type, so reading a member of an unset property needs no null check.
        /// </summary>
        public virtual GeneroDto Genero { get; set; } = new GeneroDtoNull();
        public virtual RacaDto Raca { get; set; } = new RacaDtoNull();
        public virtual DeficienciaDto Deficiencia { get; set; } = new DeficienciaDtoNull();
        public virtual OpcoesDeficienciaDto OpcaoDeficiencia { get; set; } = new OpcoesDeficienciaDtoNull();
        public virtual string Apelido { get; set; } = string.Empty;
        public virtual string Conjuge { get; set; } = string.Empty;
        public virtual ProfissaoDto Profissao { get; set; } = new ProfissaoDtoNull();
        public virtual MunicipioDto Naturalidade { get; set; } = new MunicipioDtoNull();
        public virtual PaisDto Nacionalidade { get; set; } = new PaisDtoNull();
        public virtual VendedorDto Vendedor { get; set; } = new VendedorDtoNull();
        public virtual TecnicoDto Tecnico { get; set; } = new TecnicoDtoNull();
        public virtual ContabilistaDto Contabilista { get; set; } = new ContabilistaDtoNull();
        public virtual EntregadorDto Entregador { get; set; } = new EntregadorDtoNull();
        public virtual FarmaceuticoDto Farmaceutico { get; set; } = new FarmaceuticoDtoNull();
        public virtual PrescritorDto Prescritor { get; set; } = new PrescritorDtoNull();
        public virtual PacienteDto Paciente { get; set; } = new PacienteDtoNull();
        public virtual CNHDto Cnh { get; set; } = new CNHDtoNull();
        public virtual string NumeroInscricaoTrabalhador { get; set; } = string.Empty;
        public virtual string CarteiraTrabalhoPrevidenciaSocial { get; set; } = string.Empty;
        public virtual string CartaoNacionalSaude { get; set; } = string.Empty;
        public virtual RGDto Rg { get; set; } = new RGDtoNull();
        public virtual FrentistaDto Frentista { get; set; } = new FrentistaDtoNull();
        public virtual bool AtualizarCpf { get; set; }

        /// <summary>
        /// Joins the entries with a comma and a space, so ["x", "y"] gives "x, y", and an empty
        /// list gives an empty string.
        /// </summary>
        public virtual string PessoasAutorizadasToText => string.Join(", ",
            PessoasAutorizadas.ToArray());

        public virtual ColaboradorIndustriaDto ColaboradorIndustria { get; set; } = new ColaboradorIndustriaDtoNull();

        /// <summary>
        /// Is true as soon as the list has at least one entry, even an empty string.
        /// </summary>
        public virtual bool PossuiPessoasAutorizadas => PessoasAutorizadas.Any();
        public virtual string RegistroMunicipal { get; set; } = string.Empty;
    }
}
