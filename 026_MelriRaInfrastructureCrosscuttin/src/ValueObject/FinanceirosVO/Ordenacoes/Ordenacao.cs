using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Model;

namespace MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Ordenacoes
{
    /// <summary>
    /// An order a payables or receivables search can ask for: the field its code names (due date,
    /// document, settlement date, issue date) and the direction.
    /// </summary>
    public class Ordenacao : CodigoDescricao
    {
        public Ordenacao(int codigo, string descricao, SortType sortType) : base(codigo, descricao)
        {
            SortType = sortType;
        }

        public SortType SortType { get; protected set; }
    }
}
