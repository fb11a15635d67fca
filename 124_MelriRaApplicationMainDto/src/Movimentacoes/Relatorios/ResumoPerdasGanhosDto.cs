/*
 * Report summary over ResumoPerdasGanhosItemDto rows that splits their PerdasGanhos values into a
 * negative sum and a non-negative sum. Both sums are recomputed from Itens on every read.
 */
using NullGuard;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Movimentacoes.Relatorios
{
    [DataContract]
    public class ResumoPerdasGanhosDto
    {
        private IEnumerable<ResumoPerdasGanhosItemDto> itens;

        /// <summary>
        /// Itens must be assigned before either total is read, because the backing field has no
        /// initial value. With values -3, 0 and 2, TotalPerdas is -3 and stays negative,
        /// TotalGanhos is 2, and zero always counts as a gain.
        /// </summary>
        [DataMember]
        public decimal TotalPerdas => Itens.Where(x => x.PerdasGanhos < decimal.Zero).Sum(y => y.PerdasGanhos);

        [DataMember]
        public decimal TotalGanhos => Itens.Where(x => x.PerdasGanhos >= decimal.Zero).Sum(y => y.PerdasGanhos);

        [DataMember]
        public IEnumerable<ResumoPerdasGanhosItemDto> Itens { get => itens; set => itens = value; }
    }
}
