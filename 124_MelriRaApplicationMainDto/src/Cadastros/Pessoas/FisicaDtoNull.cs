/*
 * Null-object form of a natural-person record: every overridden getter returns a fixed empty value
 * instead of null. Text comes back as an empty string, flags as false, the birth date as
 * DateTime.MinValue, the authorized-people list as an empty list, and each nested record as its
 * own DtoNull type. Callers can therefore read into nested members such as Profissao or Rg without
 * null checks. The getters read no stored state, so nothing assigned to the object is ever
 * reflected by these reads.
 */
using System;
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Cadastros.Profissoes;

namespace MelriRa.Application.Main.Dto.Cadastros.Pessoas
{
    public class FisicaDtoNull : FisicaDto
    {
        /// <summary>
        /// A new empty List is built on each read. A caller that adds to the result changes nothing
        /// here, and two reads never return the same instance.
        /// </summary>
        public override IEnumerable<string> PessoasAutorizadas
        {
            get { return new List<string>(); }
        }

        public override string NomePai
        {
            get { return string.Empty; }
        }

        public override string NomeMae
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Nested records come back as their null-object types, built anew on every read. Two reads
        /// of the same property are therefore never reference-equal.
        /// </summary>
        public override GeneroDto Genero
        {
            get { return new GeneroDtoNull(); }
        }

        public override RacaDto Raca
        {
            get { return new RacaDtoNull(); }
        }

        public override DeficienciaDto Deficiencia
        {
            get { return new DeficienciaDtoNull(); }
        }

        public override OpcoesDeficienciaDto OpcaoDeficiencia
        {
            get { return new OpcoesDeficienciaDtoNull(); }
        }

        /// <summary>
        /// DateTime.MinValue serves as the empty birth date. This is the same value FornecedorDto
        /// uses for an unset DataUltimaCompra.
        /// </summary>
        public override DateTime DataNascimento
        {
            get { return DateTime.MinValue; }
        }

        public override string Apelido
        {
            get { return String.Empty; }
        }

        public override string Conjuge
        {
            get { return String.Empty; }
        }

        public override ProfissaoDto Profissao
        {
            get { return new ProfissaoDtoNull(); }
        }

        /// <summary>
        /// The municipality and country DTOs are written fully qualified because their namespaces
        /// are not imported at the top of this file.
        /// </summary>
        public override Infrastructure.Crosscutting.Dto.Cadastros.Municipios.MunicipioDto Naturalidade
        {
            get { return new Infrastructure.Crosscutting.Dto.Cadastros.Municipios.MunicipioDtoNull(); }
        }

        public override Infrastructure.Crosscutting.Dto.Cadastros.Paises.PaisDto Nacionalidade
        {
            get { return new Infrastructure.Crosscutting.Dto.Cadastros.Paises.PaisDtoNull(); }
        }

        public override VendedorDto Vendedor
        {
            get { return new VendedorDtoNull(); }
        }

        public override TecnicoDto Tecnico
        {
            get { return new TecnicoDtoNull(); }
        }

        public override ContabilistaDto Contabilista
        {
            get { return new ContabilistaDtoNull(); }
        }

        public override EntregadorDto Entregador
        {
            get { return new EntregadorDtoNull(); }
        }

        public override FarmaceuticoDto Farmaceutico
        {
            get { return new FarmaceuticoDtoNull(); }
        }

        public override PrescritorDto Prescritor
        {
            get { return new PrescritorDtoNull(); }
        }

        public override PacienteDto Paciente
        {
            get { return new PacienteDtoNull(); }
        }

        public override CNHDto Cnh
        {
            get { return new CNHDtoNull(); }
        }

        public override string NumeroInscricaoTrabalhador
        {
            get { return string.Empty; }
        }

        public override string CarteiraTrabalhoPrevidenciaSocial
        {
            get { return string.Empty; }
        }

        public override string CartaoNacionalSaude
        {
            get { return string.Empty; }
        }

        public override RGDto Rg
        {
            get { return new RGDtoNull(); }
        }

        public override FrentistaDto Frentista
        {
            get { return new FrentistaDtoNull(); }
        }

        /// <summary>
        /// The getter is constant false, so any logic branching on it takes the no-update path.
        /// </summary>
        public override bool AtualizarCpf
        {
            get { return false; }
        }

        public override ColaboradorIndustriaDto ColaboradorIndustria
        {
            get { return new ColaboradorIndustriaDtoNull(); }
        }

        /// <summary>
        /// The getter is constant false, which agrees with the empty PessoasAutorizadas list.
        /// </summary>
        public override bool PossuiPessoasAutorizadas
        {
            get { return false; }
        }

        /// <summary>
        /// Empty text matches the empty list and the false PossuiPessoasAutorizadas flag, so all
        /// three views of authorized people stay consistent.
        /// </summary>
        public override string PessoasAutorizadasToText
        {
            get { return String.Empty; }
        }

        public override string RegistroMunicipal
        {
            get { return String.Empty; }
        }
    }
}
