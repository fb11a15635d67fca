using System;

namespace TalriBex.Framework.Models.Movimentacoes.Objects.Objetos
{
    public class ObjetoMovimentacaoNull : ObjetoMovimentacao
    {
        /// <summary>
        /// Null-object variant with minimum date, empty texts and no linked object.
        /// </summary>
        public ObjetoMovimentacaoNull() : base(DateTime.MinValue, string.Empty, string.Empty, 0)
        {

        }
    }
}
