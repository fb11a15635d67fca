/*
 * Carries one veterinary consultation's data. Each string defaults to empty, the date to
 * DateTime.MinValue, the veterinarian to a PessoaDtoNull and Itens to an empty list, so a new
 * instance holds no nulls.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Movimentacoes;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.Animais
{
    /// <summary>
    /// Lets a DataContract serializer accept a ConsultaDtoNull where a ConsultaDto is declared.
    /// </summary>
    [KnownType(typeof(ConsultaDtoNull))]
    public class ConsultaDto
    {
        public virtual PessoaDto Veterinario { get; set; } = new PessoaDtoNull();
        public virtual string VeterinarioReferencia { get; set; } = string.Empty;
        public virtual DateTime DataConsulta { get; set; } = DateTime.MinValue;
        public virtual string Anamnese { get; set; } = string.Empty;
        public virtual string SuspeitaClinica { get; set; } = string.Empty;
        public virtual string SinaisClinicos { get; set; } = string.Empty;
        public virtual string Diagnostico { get; set; } = string.Empty;
        public virtual string Tratamento { get; set; } = string.Empty;
        public virtual string Observacao { get; set; } = string.Empty;
        public virtual string ExamesSolicitados { get; set; } = string.Empty;
        /// <summary>
        /// Has no initializer, so DavOsGerado starts at 0, like Agendado at false.
        /// </summary>
        public virtual long DavOsGerado { get; set; } 
        public virtual bool Agendado { get; set; }
        public virtual IEnumerable<ItemDto> Itens { get; set; } = new List<ItemDto>();
    }
}
