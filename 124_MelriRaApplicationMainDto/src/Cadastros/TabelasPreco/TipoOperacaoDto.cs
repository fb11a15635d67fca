/*
 * Operation settings for price tables: a percentage, a BaseCalculoTabelaPreco choice and a
 * Desconto flag that starts true rather than at the bool default of false.
 */
using System.Runtime.Serialization;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Application.Main.Dto.Cadastros.TabelasPreco
{
    [KnownType(typeof (TipoOperacaoDtoNull))]
    public class TipoOperacaoDto
    {
        #region Properties

        public virtual decimal Percentual { get; set; }

        public virtual BaseCalculoTabelaPreco BaseCalculoTabelaPreco { get; set; }

        public virtual bool Desconto { get; set; } = true;

        #endregion
    }
}
