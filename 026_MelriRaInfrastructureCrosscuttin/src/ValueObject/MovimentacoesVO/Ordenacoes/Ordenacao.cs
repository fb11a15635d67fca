using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Model;

namespace MelriRa.Infrastructure.Crosscutting.ValueObject.MovimentacoesVO.Ordenacoes
{
    /// <summary>
    /// An order a movement search can ask for: the field its code names (date of issue, number,
    /// person) and the direction.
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
