/*
 * Builds the ITipoOperacao for a price table from a discount flag, a percentage and a calculation
 * base. The Setar methods store values and return the factory for chaining, and Criar reads them
 * to pick the concrete class.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using System;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco
{
    public class TipoOperacaoFactory
    {
        #region Métodos

        public virtual TipoOperacaoFactory SetarPercentual(Decimal percentual)
        {
            _percentual = percentual;
            return this;
        }

        public virtual TipoOperacaoFactory SetarBaseCalculoTabelaPreco(BaseCalculoTabelaPreco baseCalculoTabelaPreco)
        {
            _baseCalculoTabelaPreco = baseCalculoTabelaPreco;
            return this;
        }

        public virtual TipoOperacaoFactory SetarDesconto(Boolean tabelaPrecoDesconto)
        {
            _tabelaPrecoDesconto = tabelaPrecoDesconto;
            return this;
        }

        public virtual ITipoOperacao Criar()
        {
            ITipoOperacao operacao;

            // Both branches receive the same percentage and base, so the flag alone decides the
            // kind: percentual 10 with the flag unset gives an Acrescimo of 10.
            if (_tabelaPrecoDesconto)
            {
                operacao = new Desconto(_percentual, _baseCalculoTabelaPreco);
            }
            else
            {
                operacao = new Acrescimo(_percentual, _baseCalculoTabelaPreco);
            }

            return operacao;
        }

        #endregion

        #region Atributos

        private Boolean _tabelaPrecoDesconto;
        private Decimal _percentual;
        private BaseCalculoTabelaPreco _baseCalculoTabelaPreco;

        #endregion


    }
}
