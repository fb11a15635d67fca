/*
 * Builds a special condition through chained setters, then picks the concrete type in Criar. Each
 * setter stores one value and returns the same factory, so the calls can come in any order. Criar
 * checks the four type flags in a fixed order and passes the stored quantity, price and dates to
 * the chosen constructor. The factory checks nothing itself, and its fields persist across
 * repeated Criar calls on one instance.
 */
using System;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.CondicoesEspeciais
{
    public class CondicaoEspecialFactory
    {
        /// <summary>
        /// Fields that are never set keep their defaults: zero for preco and quantidade, and
        /// DateTime.MinValue for both dates.
        /// </summary>
        private decimal preco;
        private decimal quantidade;
        /// <summary>
        /// The flags are not exclusive; Criar tests them in declaration order, so when several are
        /// true the first one wins.
        /// </summary>
        private bool precoDiferenciadoUltimoItem;
        private bool precoDiferenciadoTodosOsItens;
        private bool precoDiferenciadoTodosOsItensAPartirDeterminadaQuantidade;
        private bool percentualDescontoTodosOsItensAPartirDeterminadaQuantidade;
        private DateTime dataVigenciaInicial;
        private DateTime dataVigenciaFinal;

        /// <summary>
        /// Setters do no validation and overwrite any earlier value; errors only surface when Criar
        /// builds the object.
        /// </summary>
        public virtual CondicaoEspecialFactory SetarQuantidade(decimal quantidade)
        {
            this.quantidade = quantidade;
            return this;
        }

        public virtual CondicaoEspecialFactory SetarPreco(decimal preco)
        {
            this.preco = preco;
            return this;
        }
        
        public virtual CondicaoEspecialFactory SetarDataVigenciaInicial(DateTime dataVigenciaInicial)
        {
            this.dataVigenciaInicial = dataVigenciaInicial;
            return this;
        }

        public virtual CondicaoEspecialFactory SetarDataVigenciaFinal(DateTime dataVigenciaFinal)
        {
            this.dataVigenciaFinal = dataVigenciaFinal;
            return this;
        }

        public virtual CondicaoEspecialFactory SetarPrecoDiferenciadoUltimoItem(bool precoDiferenciadoUltimoItem)
        {
            this.precoDiferenciadoUltimoItem = precoDiferenciadoUltimoItem;
            return this;
        }

        public virtual CondicaoEspecialFactory SetarPrecoDiferenciadoTodosOsItens(bool precoDiferenciadoTodosOsItens)
        {
            this.precoDiferenciadoTodosOsItens = precoDiferenciadoTodosOsItens;
            return this;
        }

        public virtual CondicaoEspecialFactory SetarPrecoDiferenciadoTodosOsItensAPartirDeterminadaQuantidade(bool precoDiferenciadoTodosOsItensAPartirDeterminadaQuantidade)
        {
            this.precoDiferenciadoTodosOsItensAPartirDeterminadaQuantidade = precoDiferenciadoTodosOsItensAPartirDeterminadaQuantidade;
            return this;
        }

        public virtual CondicaoEspecialFactory SetarPercentualDescontoTodosOsItensAPartirDeterminadaQuantidade(bool percentualDescontoTodosOsItensAPartirDeterminadaQuantidade)
        {
            this.percentualDescontoTodosOsItensAPartirDeterminadaQuantidade = percentualDescontoTodosOsItensAPartirDeterminadaQuantidade;
            return this;
        }

        public virtual CondicaoEspecialBase Criar()
        {
            if (precoDiferenciadoUltimoItem)
                return new CondicaoEspecialPrecoDiferenciadoUltimoItem(quantidade, preco, dataVigenciaInicial, dataVigenciaFinal);
            else if (precoDiferenciadoTodosOsItens)
                return new CondicaoEspecialPrecoDiferenciadoTodosOsItens(quantidade, preco, dataVigenciaInicial, dataVigenciaFinal);
            else if (precoDiferenciadoTodosOsItensAPartirDeterminadaQuantidade)
                return new CondicaoEspecialPrecoDiferenciadoTodosOsItensAPartirDeterminadaQuantidade(quantidade, preco, dataVigenciaInicial, dataVigenciaFinal);
            else if (percentualDescontoTodosOsItensAPartirDeterminadaQuantidade)
                return new CondicaoEspecialPercentualDescontoTodosOsItensAPartirDeterminadaQuantidade(quantidade, preco, dataVigenciaInicial, dataVigenciaFinal);
            else
                return new CondicaoEspecialPrecoDiferenciadoUltimoItem(quantidade, preco, dataVigenciaInicial, dataVigenciaFinal);
        }
    }
}
