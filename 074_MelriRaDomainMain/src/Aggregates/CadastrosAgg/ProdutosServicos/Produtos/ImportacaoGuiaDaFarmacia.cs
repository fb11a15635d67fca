/*
 * Carries import options as values fixed at construction: three string references, the
 * AlterarPrecoVenda and AlterarTributacao flags, and a TipoPrecoGuiaDaFarmacia. The fields are
 * readonly and the properties only read them, so nothing changes after the constructor. The
 * parameterless constructor leaves the strings null, the flags false and the enum at its zero
 * value.
 */
using System.Runtime.CompilerServices;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos
{
    public class ImportacaoGuiaDaFarmacia
    {
        private readonly string _tributacaoEstadualReferencia;
        private readonly string _tributacaoIbsCbsReferencia;
        private readonly string _tributacaoIsReferencia;
        private readonly bool _alterarPrecoVenda;
        private readonly bool _alterarTributacao;
        private readonly TipoPrecoGuiaDaFarmacia _tipoPrecoGuiaDaFarmacia;

        /// <summary>
        /// The parameter order differs from the field order. tipoPrecoGuiaDaFarmacia comes fifth
        /// and alterarTributacao sixth, so positional callers must not swap the enum and the last
        /// flag.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ImportacaoGuiaDaFarmacia(
            string tributacaoEstadualReferencia,
            string tributacaoIbsCbsReferencia,
            string tributacaoIsReferencia,
            bool alterarPrecoVenda,
            TipoPrecoGuiaDaFarmacia tipoPrecoGuiaDaFarmacia,
            bool alterarTributacao)
        {
            _tributacaoEstadualReferencia = tributacaoEstadualReferencia;
            _tributacaoIbsCbsReferencia = tributacaoIbsCbsReferencia;
            _tributacaoIsReferencia = tributacaoIsReferencia;
            _alterarPrecoVenda = alterarPrecoVenda;
            _tipoPrecoGuiaDaFarmacia = tipoPrecoGuiaDaFarmacia;
            _alterarTributacao = alterarTributacao;
        }

        /// <summary>
        /// Each getter is virtual and reads only its readonly field, so only an override in a
        /// subclass can make it return something other than the constructor argument.
        /// </summary>
        public virtual string TributacaoEstadualReferencia
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _tributacaoEstadualReferencia;
        }

        public virtual string TributacaoIbsCbsReferencia
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _tributacaoIbsCbsReferencia;
        }

        public virtual string TributacaoIsReferencia
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _tributacaoIsReferencia;
        }

        public virtual bool AlterarPrecoVenda
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _alterarPrecoVenda;
        }

        public virtual bool AlterarTributacao
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _alterarTributacao;
        }

        public virtual TipoPrecoGuiaDaFarmacia TipoPrecoGuiaDaFarmacia
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _tipoPrecoGuiaDaFarmacia;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ImportacaoGuiaDaFarmacia()
        {
        }
    }
}
