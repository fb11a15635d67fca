/*
 * Carries one release record: the attending person, a reference string, a timestamp, report text
 * and user name, plus the timestamp as display text; AltaDtoNull stands in when there is no
 * record, and its reads always return the empty defaults.
 */
using System;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Auxiliares.Internacoes
{
    /// <summary>
    /// KnownType lets the DataContract serializer accept an AltaDtoNull where an AltaDto is
    /// declared.
    /// </summary>
    [KnownType(typeof(AltaDtoNull))]
    public class AltaDto
    {
        public virtual Cadastros.Pessoas.PessoaDto Veterinario { get; set; } = new Cadastros.Pessoas.PessoaDtoNull();
        public virtual string VeterinarioReferencia { get; set; } = string.Empty;
        public virtual DateTime DataHora { get; set; } = DateTime.MinValue;
        public virtual string Relatorio { get; set; } = string.Empty;
        public virtual string Usuario { get; set; } = string.Empty;
        /// <summary>
        /// DateTime.MinValue marks an unset timestamp and gives an empty string; any other value is
        /// formatted as a full date-time by HelperDate.
        /// </summary>
        public virtual string DataAltaToText => DataHora != DateTime.MinValue ? HelperDate.FormatarData(DataHora, FormatoData.DataHoraCompleta) : "";
    }

    public class AltaDtoNull : AltaDto
    {
        /// <summary>
        /// Each read builds a new PessoaDtoNull, so callers never get null here.
        /// </summary>
        public override Cadastros.Pessoas.PessoaDto Veterinario => new Cadastros.Pessoas.PessoaDtoNull();
        public override string VeterinarioReferencia => string.Empty;
        public override DateTime DataHora => DateTime.MinValue;
        public override string Relatorio => string.Empty;
        public override string Usuario => string.Empty;
    }
}
