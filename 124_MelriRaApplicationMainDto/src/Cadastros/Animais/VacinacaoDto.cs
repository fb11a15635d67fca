/*
 * Vaccination entry DTO holding the items used, batch, laboratory, veterinarian, dose number,
 * application date and the Agendado and Aplicada flags. Every member starts with a non-null
 * default.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Movimentacoes;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.Animais
{
    /// <summary>
    /// KnownType lets a serialized VacinacaoDto member carry a VacinacaoDtoNull instance.
    /// </summary>
    [KnownType(typeof(VacinacaoDtoNull))]
    public class VacinacaoDto
    {
        public virtual IEnumerable<ItemDto> Itens { get; set; } = new List<ItemDto>();
        public virtual string Lote { get; set; } = string.Empty;
        public virtual string LaboratorioNome { get; set; } = string.Empty;
        /// <summary>
        /// Defaults to a PessoaDtoNull, so Veterinario is never null on a new instance unless null
        /// is assigned.
        /// </summary>
        public virtual PessoaDto Veterinario { get; set; } = new PessoaDtoNull();
        public virtual string VeterinarioReferencia { get; set; } = string.Empty;
        public virtual int NumeroDose { get; set; } = 0;
        public virtual string Observacao { get; set; } = string.Empty;
        /// <summary>
        /// MinValue marks an unset application date.
        /// </summary>
        public virtual DateTime DataAplicacao { get; set; } = DateTime.MinValue;
        public virtual long DavOsGerado { get; set; } = 0;
        /// <summary>
        /// Agendado and Aplicada are independent flags, and nothing here keeps them consistent.
        /// </summary>
        public virtual bool Agendado { get; set; } = false;
        public virtual bool Aplicada { get; set; } = false;
    }
}
