/*
 * Flat report row for one vaccination, with owner, animal, vaccine, service and veterinarian names
 * already held as strings. It also carries batch, laboratory, application and next-application
 * dates, vaccine and service prices, the DoseAplicada and PossuiRetorno flags, and the item list.
 * Unlike VacinacaoDto it has no null-object subtype or KnownType attribute.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;
using System;
using System.Collections.Generic;

namespace MelriRa.Application.Main.Dto.Cadastros.Animais
{
    public class VacinacaoRelatorioDto
    {
        public virtual string ProprietarioNome { get; set; } = string.Empty;
        public virtual string AnimalNome { get; set; } = string.Empty;
        public virtual string AnimalReferencia { get; set; } = string.Empty;
        public virtual string VacinaNome { get; set; } = string.Empty;
        public virtual string ServicoNome { get; set; } = string.Empty;
        public virtual string VeterinarioNome { get; set; } = string.Empty;
        public virtual string Lote { get; set; } = string.Empty;
        public virtual DateTime DataAplicacao { get; set; } = DateTime.MinValue;
        /// <summary>
        /// DataProximaAplicacao defaults to MinValue when no next date is set, like DataAplicacao.
        /// </summary>
        public virtual DateTime DataProximaAplicacao { get; set; } = DateTime.MinValue;
        public virtual string LaboratorioNome { get; set; } = string.Empty;
        public virtual string Observacao { get; set; } = string.Empty;
        /// <summary>
        /// The two price fields have no initializer and start at decimal zero.
        /// </summary>
        public virtual decimal ValorVacina { get; set; }
        public virtual decimal ValorServico { get; set; }
        /// <summary>
        /// Both flags start false when not set.
        /// </summary>
        public virtual bool DoseAplicada { get; set; }
        public virtual bool PossuiRetorno { get; set; }
        /// <summary>
        /// Each instance gets its own empty list, so adding to one row's items never touches
        /// another row's.
        /// </summary>
        public virtual IEnumerable<ItemDto> Itens { get; set; } = new List<ItemDto>();
    }
}
