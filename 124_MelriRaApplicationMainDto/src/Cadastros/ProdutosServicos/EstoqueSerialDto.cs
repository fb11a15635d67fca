/*
 * Stock tracked by serial number, where each SerialDto counts as one unit. Two collections are
 * held: Seriais and Itens. Only Seriais feeds the quantity and the report outputs; Itens is only
 * stored and exposed. Both collections start empty and reject null.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos
{
    public class EstoqueSerialDto : EstoqueDto
    {
        [NClone.MetadataProviders.CustomReplicationBehavior(NClone.MetadataProviders.ReplicationBehavior.IgnoreIfNull)]
        public virtual IEnumerable<SerialDto> Seriais
        {
            get { return _seriais; }
            set { _seriais = value ?? throw new ArgumentNullException(paramName: nameof(value)); }
        }

        private IEnumerable<SerialDto> _seriais = Enumerable.Empty<SerialDto>();

        [NClone.MetadataProviders.CustomReplicationBehavior(NClone.MetadataProviders.ReplicationBehavior.IgnoreIfNull)]
        public virtual IEnumerable<SerialDto> Itens
        {
            get { return _itens; }
            set { _itens = value ?? throw new ArgumentNullException(paramName: nameof(value)); }
        }

        private IEnumerable<SerialDto> _itens = Enumerable.Empty<SerialDto>();

        /// <summary>
        /// The quantity is a count of serials, not a sum, so three serials give 3.
        /// </summary>
        public override decimal Quantidade => Seriais.Count();

        public override bool IsNormal => false;

        public override string ToText => "Serial";

        /// <summary>
        /// There is no quantity filter: every serial's ToText is joined with "; ".
        /// </summary>
        public override string InformacoesEstoqueRelatorio =>
           string.Join("; ", Seriais.Select(x => x.ToText));

        /// <summary>
        /// Builds one dictionary per serial, holding only its Codigo under the key Serial.
        /// </summary>
        public override List<Dictionary<string, object>> InformacoesEstoqueRelatorioLista
        {
            get
            {
                var retorno = new List<Dictionary<string, object>>();

                foreach (var serial in Seriais)
                {
                    retorno.Add(new Dictionary<string, object>
                    {
                        { "Serial", serial.Codigo},
                    });
                }

                return retorno;
            }
        }
        /// <summary>
        /// The printed text is the same string as the report text.
        /// </summary>
        public override string InformacoesEstoqueImpresso =>
            InformacoesEstoqueRelatorio;
    }
}
