using System.Runtime.CompilerServices;
using MelriRa.Domain.Core;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.AgrupamentoQuartos
{
    /// <summary>
    /// Classe de dominio para criar instancias de <see cref="PrecoPorQuantidadeHospede"/>.
    /// </summary>
    public class PrecoPorQuantidadeHospedeFactory : FactoryEntityBase<PrecoPorQuantidadeHospedeFactory>
    {
        #region Variaveis locais

        /// <summary>
        /// Quantidade de Hospedes.
        /// </summary>
        private  int _quantidadeHospede;

        /// <summary>
        /// Preco por Hospede.
        /// </summary>
        private  decimal _preco;
        #endregion

        #region Métodos

        /// <summary>
        /// Permite definir <see cref="PrecoPorQuantidadeHospede.QuantidadeHospede"/>.
        /// </summary>
        /// <param name="quantidadeHospede">Valor que será atribuído a propriedade QuantidadeHospede.</param>
        /// <returns>Uma instancia de <see cref="PrecoPorQuantidadeHospedeFactory"/>.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual PrecoPorQuantidadeHospedeFactory SetarQuantidadeHospede(int quantidadeHospede)
        {
            // The builder keeps the last value set. If the setter is never called, Criar passes 0.
            _quantidadeHospede = quantidadeHospede;
            return this;
        }

        /// <summary>
        /// Permite definir <see cref="PrecoPorQuantidadeHospede.Preco"/>.
        /// </summary>
        /// <param name="preco">Valor que será atribuído a propriedade Preco.</param>
        /// <returns>Uma instancia de <see cref="PrecoPorQuantidadeHospedeFactory"/>.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual PrecoPorQuantidadeHospedeFactory SetarPrecoPorHospede(decimal preco)
        {
            // Calling this again overwrites the previous price; the factory holds only one value
            // at a time.
            _preco = preco;
            return this;
        }

        /// <summary>
        /// Cria uma nova instancia de <see cref="PrecoPorQuantidadeHospede"/>.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual PrecoPorQuantidadeHospede Criar()
        {
            // Ativo, Versao and Id come from FactoryEntityBase. The same factory can call Criar
            // repeatedly, and each call builds a new instance from the current state.
            return new PrecoPorQuantidadeHospede(_quantidadeHospede, _preco, Ativo, Versao, Id);
        }
        #endregion
    }
}
