/*
 * Report row for a referenced movement with its number, person, issue date and time, total and
 * volume count; every member is virtual.
 */
using System;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    public class MovimentacaoReferenciadaRelatorioDto
    {
        public virtual long Numero { get; set; }
        public virtual string NomePessoa { get; set; } = string.Empty;
        public virtual DateTime DataHoraEmissao { get; set; } = DateTime.MinValue;
        public virtual decimal Total { get; set; }
        public virtual int QuantidadeVolumes { get; set; }
    }
}
