/*
 * Null-object lot: every getter returns empty text, MinValue dates, false, a stock null object or
 * an empty history, ignoring any value stored through the inherited setters.
 */
using System;
using System.Linq;
using System.Collections.Generic;

namespace MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos {
   
    public class LoteDtoNull : LoteDto
	{

        public override string Numero
        {
            get
            {
                return string.Empty;
            }
        }

        public override DateTime DataFabricacao
        {
            get
            {
                return DateTime.MinValue;
            }
        }

        public override DateTime DataValidade
        {
            get
            {
                return DateTime.MinValue;
            }
        }

        /// <summary>
        /// A new EstoqueDtoNull is built on each read, so two reads return different instances.
        /// </summary>
        public override EstoqueDto Estoque
        {
            get
            {
                return new EstoqueDtoNull();
            }
        }

        public override string Informacao
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// ToText and Informacao both return empty text here, so no "Lote nº" label appears for an
        /// absent lot.
        /// </summary>
        public override string ToText
        {
            get
            {
                return string.Empty;
            }
        }

        public override bool Bloqueado
        {
            get
            {
                return false;
            }
        }

        public override IEnumerable<HistoricoLoteDto> MotivosBloqueioDesbloqueio
        {
            get
            {
                return Enumerable.Empty<HistoricoLoteDtoNull>();
            }
        }
    }
}
