/*
 * Holds a serializable sales-price change record whose percentages depend on the pricing type.
 * SetarAlteracaoPrecoVenda stores the id and description and then chooses one of two paths:
 * SetarMarkup sets all four percentages, and SetarMargemBruta sets only the profit percentage.
 */
using System.Runtime.Serialization;

namespace TalriBex.Framework.Models.Cadastros.AlteracaoPreco
{
    [DataContract(Name = "alteracaoprecovenda")]
    public class AlteracaoPrecoVendaConversao
    {
        [DataMember(Name = "cod", Order = 1)]
        public int Id { get; set; }

        [DataMember(Name = "descricao", Order = 2)]
        public string Descricao { get; private set; }

        [DataMember(Name = "pctimpostos", Order = 3)]
        public decimal PercentualImpostos { get; private set; }

        [DataMember(Name = "pctcomissao", Order = 4)]
        public decimal PecentualComissao { get; private set; }

        [DataMember(Name = "pctcustofixo", Order = 5)]
        public decimal PercentualCustosFixos { get; private set; }

        [DataMember(Name = "pctlucro", Order = 6)]
        public decimal PercentualLucro { get; private set; }

        public void SetarAlteracaoPrecoVenda(int id, string descricao, string tipo, decimal percentualImpostos, 
            decimal pecentualComissao, decimal percentualCustosFixos, decimal percentualLucro)
        {
            Id = id;
            Descricao = descricao;

            // This is an exact, case-sensitive comparison: "Markup" takes the four-percentage
            // path, while any other value, including null or "markup", takes the gross-margin
            // path.
            if (tipo == "Markup")
            {
                SetarMarkup(percentualImpostos, pecentualComissao, percentualCustosFixos, percentualLucro);
            }
            else
            {
                SetarMargemBruta(percentualLucro);
            }
        }

        /// <summary>
        /// Leaves PercentualImpostos, PecentualComissao and PercentualCustosFixos untouched, so on
        /// a new object they serialize as 0, or they keep values from an earlier SetarMarkup call.
        /// </summary>
        public void SetarMargemBruta(decimal percentualLucro)
        {
            PercentualLucro = percentualLucro;
        }

        public void SetarMarkup(decimal percentualImpostos, decimal pecentualComissao, decimal percentualCustosFixos, decimal percentualLucro)
        {
            PercentualImpostos = percentualImpostos;
            PecentualComissao = pecentualComissao;
            PercentualCustosFixos = percentualCustosFixos;
            PercentualLucro = percentualLucro;
        }
    }
}
