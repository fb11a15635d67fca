/*
 * Stock tracked by lot: each LoteDto carries a number, manufacturing and expiry dates and its own
 * Estoque. The total quantity is the sum of the lot quantities. All three outputs (the report
 * string, the report list and the printed string) skip lots whose quantity is zero or less. Dates
 * are formatted with FormatarData in year-month-day order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos
{
    public class EstoqueLoteDto : EstoqueDto
    {
        [NClone.MetadataProviders.CustomReplicationBehavior(NClone.MetadataProviders.ReplicationBehavior.IgnoreIfNull)]
        public virtual IEnumerable<LoteDto> Lotes
        {
            get { return _lotes; }
            set { _lotes = value ?? throw new ArgumentNullException(paramName: nameof(value)); }
        }

        /// <summary>
        /// The default is an empty sequence, so Quantidade is 0 and every report output is empty
        /// until Lotes is assigned.
        /// </summary>
        private IEnumerable<LoteDto> _lotes = Enumerable.Empty<LoteDtoNull>();

        public override decimal Quantidade => Lotes.Sum(x => x.Estoque.Quantidade);

        public override bool IsNormal => false;

        public override string ToText => "Lote";

        /// <summary>
        /// The text for each lot comes from its own ToText, not from fields read here.
        /// </summary>
        public override string InformacoesEstoqueRelatorio =>
            string.Join("; ", Lotes.Where(x => x.Estoque.Quantidade > 0).Select(x => x.ToText));

        /// <summary>
        /// The lot list filters on quantity greater than 0, whereas the grid version lists every
        /// cell.
        /// </summary>
        public override List<Dictionary<string, object>> InformacoesEstoqueRelatorioLista
        {
            get
            {
                var retorno = new List<Dictionary<string, object>>();

                foreach (var lote in Lotes.Where(x => x.Estoque.Quantidade > 0))
                {
                    retorno.Add(new Dictionary<string, object>
                    {
                        { "Número", lote.Numero},
                        { "Validade", lote.DataValidade.FormatarData(FormatoData.AnoMesDia)},
                        { "Qtd", lote.Estoque.Quantidade}
                    });
                }

                return retorno;
            }
        }
        /// <summary>
        /// The :n2 format gives two decimal places using the current culture's separators.
        /// </summary>
        public override string InformacoesEstoqueImpresso =>
           string.Join("; ", Lotes.Where(x => x.Estoque.Quantidade > 0).Select(x => $"Lote:{x.Numero} Fab.:{x.DataFabricacao.FormatarData(FormatoData.AnoMesDia)} Val.: {x.DataValidade.FormatarData(FormatoData.AnoMesDia)}: {x.Estoque.Quantidade:n2}"));
    }
}
