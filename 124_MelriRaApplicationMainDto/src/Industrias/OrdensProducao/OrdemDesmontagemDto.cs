/*
 * Represents a disassembly order header that links a production order to its collaborators, the
 * raw-material lines and the product line, with every collection and object member initialised to
 * a non-null value.
 */
using MelriRa.Infrastructure.Crosscutting.Nullable.Attributes;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Main.Dto.Industrias.OrdensProducao
{
    public class OrdemDesmontagemDto
    {
        [DefaultValue]
        public string OrdemProducaoReferencia { get; set; } = string.Empty;
        public long NumeroOrdemProducao { get; set; }
        /// <summary>
        /// Each timestamp reads local DateTime.Now separately when the object is constructed, so on
        /// a new object the end time can sit a few ticks after the start time.
        /// </summary>
        public DateTime DataHoraInicio { get; set; } = DateTime.Now;
        public DateTime DataHoraFim { get; set; } = DateTime.Now;
        [DefaultValue]
        public IEnumerable<ColaboradorEtapaOrdemProducaoDto> Colaboradores { get; set; } = Enumerable.Empty<ColaboradorEtapaOrdemProducaoDto>();
        [DefaultValue]
        public IEnumerable<ItemOrdemDesmontagemDto> MateriasPrimas { get; set; } = Enumerable.Empty<ItemOrdemDesmontagemDto>();
        /// <summary>
        /// This defaults to a plain ItemOrdemDesmontagemDto rather than a Null variant.
        /// </summary>
        [DefaultValue]
        public ItemOrdemDesmontagemDto ProdutoProduzido { get; set; } = new ItemOrdemDesmontagemDto();
    }
}
