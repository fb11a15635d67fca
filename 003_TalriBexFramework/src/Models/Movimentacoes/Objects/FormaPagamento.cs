using System.Linq;
using TalriBex.Framework.Services.Dados;

namespace TalriBex.Framework.Models.Movimentacoes.Objects
{
    /// <summary>
    /// The payment terms of a purchase order, by the id of the converted terms; null when the
    /// source's terms were not converted.
    /// </summary>
    public class FormaPagamento
    {
        public FormaPagamento(int idFormaPagamento)
        {
            FormaPagamentoReferencia = InformacaoPropriedade.FormasPagamento[idFormaPagamento].SingleOrDefault()?.ObjectId;
        }

        public string FormaPagamentoReferencia { get; }
    }

    /// <summary>
    /// No payment terms given.
    /// </summary>
    public class FormaPagamentoNull : FormaPagamento
    {
        public FormaPagamentoNull() : base(0)
        {
        }
    }
}
