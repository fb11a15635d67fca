/*
 * Describes one production step: its phase reference and description, a duration split into hours,
 * minutes and seconds, the raw materials used and the assigned workers. Two computed properties
 * summarise the materials on each read.
 */
namespace MelriRa.Application.Main.Dto.Industrias.FichasTecnicas
{
    using System.Collections.Generic;
    using System.Linq;
    using MelriRa.Application.Main.Dto.Industrias.OrdensProducao;
    using MelriRa.Infrastructure.Crosscutting.Enum;

    public class EtapaProducaoDto
    {
        public string FaseProducaoReferencia { get; set; } = string.Empty;

        public string Descricao { get; set; } = string.Empty;

        public int Hora { get; set; }

        public int Minuto { get; set; }

        public int Segundo { get; set; }

        public IEnumerable<MateriaPrimaDto> MateriasPrimas { get; set; } = Enumerable.Empty<MateriaPrimaDto>();

        public IEnumerable<ColaboradorEtapaOrdemProducaoDto> Colaboradores { get; set; } = Enumerable.Empty<ColaboradorEtapaOrdemProducaoDto>();

        /// <summary>
        /// Sums every material's Total and gives 0 for an empty list. For example, totals of 2.5
        /// and 4 give 6.5.
        /// </summary>
        public decimal TotalMateriasPrimas => this.MateriasPrimas.Sum(x => x.Total);

        /// <summary>
        /// True when any material has type Produzido. False when the list is empty.
        /// </summary>
        public bool PossuiMateriaPrimaProduzida => this.MateriasPrimas.Any(x => x.Tipo == TipoProdutoServico.Produzido);
    }
}
