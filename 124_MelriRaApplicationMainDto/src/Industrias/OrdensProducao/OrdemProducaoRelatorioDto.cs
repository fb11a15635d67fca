/*
 * Carries a production order flattened for a report: its number, texts, ordered and produced
 * quantities, and stage rows. String and sequence setters throw ArgumentNullException on null, so
 * each starts empty and stays non-null.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Main.Dto.Industrias.OrdensProducao {
    public class OrdemProducaoRelatorioDto {
        public long Numero { get; set; }

        string descricao = string.Empty;
        public string Descricao { get => descricao; set => descricao = value ?? throw new ArgumentNullException(nameof(Descricao)); }

        public decimal Quantidade { get; set; }

        public decimal QuantidadeProduzida { get; set; }

        string produtoProduzidoDescricao = string.Empty;
        public string ProdutoProduzidoDescricao { get => produtoProduzidoDescricao; set => produtoProduzidoDescricao = value ?? throw new ArgumentNullException(nameof(ProdutoProduzidoDescricao)); }

        string situacao = string.Empty;
        public string Situacao { get => situacao; set => situacao = value ?? throw new ArgumentNullException(nameof(Situacao)); }

        IEnumerable<OrdemProducaoEtapaRelatorioDto> etapas = Enumerable.Empty<OrdemProducaoEtapaRelatorioDto>();
        public IEnumerable<OrdemProducaoEtapaRelatorioDto> Etapas { get => etapas; set => etapas = value ?? throw new ArgumentNullException(nameof(Etapas)); }

        /// <summary>
        /// Holds the local time when the object was created, not when the report is rendered,
        /// unless a caller overwrites it.
        /// </summary>
        public DateTime DataHoraEmissao { get; set; } = DateTime.Now;
    }
}
