/*
 * Collects the values of a price table step by step and turns them into a TabelaPreco. Each Setar
 * method stores one value in a private field and returns the same factory, so calls can be chained
 * in any order before Criar. Criar first builds the operation from the discount flag, percentage
 * and calculation base through TipoOperacaoFactory. It then passes that operation, the
 * description, item type, items and commission, and the Ativo, Versao and Id from the base factory
 * to the TabelaPreco constructor. Values never set keep their field defaults.
 */
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using System;
using System.Collections.Generic;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco
{
    public class TabelaPrecoFactory : FactoryEntityBase<TabelaPrecoFactory>
    {
        #region Métodos

        public virtual TabelaPrecoFactory SetarDescricao(String descricao)
        {
            _descricao = descricao;
            return this;
        }

        public virtual TabelaPrecoFactory SetarTipoItensTabelaPreco(TipoItensTabelaPreco tipoItensTabelaPreco)
        {
            _tipoItensTabelaPreco = tipoItensTabelaPreco;
            return this;
        }

        public virtual TabelaPrecoFactory SetarPercentual(Decimal percentual)
        {
            _percentual = percentual;
            return this;
        }

        /// <summary>
        /// The flag only chooses the operation class in Criar: true gives Desconto, while false,
        /// the default, gives Acrescimo.
        /// </summary>
        public virtual TabelaPrecoFactory SetarTabelaPrecoDesconto(Boolean tabelaPrecoDesconto)
        {
            _tabelaPrecoDesconto = tabelaPrecoDesconto;
            return this;
        }

        public virtual TabelaPrecoFactory SetarItens(IEnumerable<ItemTabelaPreco> itens)
        {
            _itens = itens;
            return this;
        }

        public virtual TabelaPrecoFactory SetarBaseCalculo(BaseCalculoTabelaPreco baseCalculo)
        {
            _baseCalculo = baseCalculo;
            return this;
        }

        public virtual TabelaPrecoFactory SetarPercentualComissao(Decimal percentualComissao)
        {
            _percentualComissao = percentualComissao;
            return this;
        }

        /// <summary>
        /// The TabelaPreco constructor checks that the description has a length of at least one, so
        /// the description must be set before calling this.
        /// </summary>
        public virtual TabelaPreco Criar()
        {
            var tipoOperacao = FluentFactory<TipoOperacaoFactory>
                                .Init()
                                .SetarDesconto(_tabelaPrecoDesconto)
                                .SetarPercentual(_percentual)
                                .SetarBaseCalculoTabelaPreco(_baseCalculo)
                                .Criar();

            return new TabelaPreco(_descricao, _tipoItensTabelaPreco, tipoOperacao, _itens, _percentualComissao, Ativo, Versao, Id);
        } 
        #endregion

        #region Atributos

        private String _descricao;
        private IEnumerable<ItemTabelaPreco> _itens;
        private TipoItensTabelaPreco _tipoItensTabelaPreco;
        private Boolean _tabelaPrecoDesconto;
        private Decimal _percentual;
        private BaseCalculoTabelaPreco _baseCalculo;
        private Decimal _percentualComissao;

        #endregion
    }
}
