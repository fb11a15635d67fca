/*
 * Describes a consumption statement for a table: the issuing establishment, the customer, the
 * table number and the consumed items, with a grand total derived from the items.
 */
using System.Collections.Generic;
using System.Linq;

namespace Otus.Modulo.Restaurantes.Reports
{
    public class DemonstrativoConsumo
    {
        public long Numero { get; set; }
        public int NumeroMesa { get; set; }
        public string NomeEmitente { get; set; } = string.Empty;
        public string CnpjEmitente { get; set; } = string.Empty;
        public string TelefoneEmitente { get; set; } = string.Empty;
        public string EnderecoEmitente { get; set; } = string.Empty;
        public string Nome { get; set; } = string.Empty;
        public string Cpf { get; set; } = string.Empty;
        public string Celular { get; set; } = string.Empty;
        public IEnumerable<ItemDemonstrativoConsumo> Itens { get; set; } = new List<ItemDemonstrativoConsumo>();
        /// <summary>
        /// Recomputed on every read by summing each item's Total, so it follows changes to Itens;
        /// Quantidade plays no part, and an empty list gives 0.
        /// </summary>
        public decimal TotalGeral => Itens.Sum(x => x.Total);
    }

    public class ItemDemonstrativoConsumo
    {
        public string Descricao { get; set; } = string.Empty;
        public decimal Quantidade { get; set; }
        public decimal Total { get; set; }
        public string AdicionaisToString { get; set; } = string.Empty;
        public string ObservacaoToString { get; set; } = string.Empty;
    }
}
