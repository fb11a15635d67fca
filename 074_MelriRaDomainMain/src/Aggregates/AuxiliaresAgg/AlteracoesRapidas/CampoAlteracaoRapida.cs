namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.AlteracoesRapidas
{
    using MelriRa.Domain.Main.Resources;
    using MelriRa.Infrastructure.Crosscutting.Enum.AlteracoesRapidas.CamposAlteracoesRapidas;
    using MelriRa.Infrastructure.Crosscutting.Validation;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Campo de alteração rápida
    /// </summary>
    public class CampoAlteracaoRapida
    {
        /// <summary>
        /// Campo de alteração rápida
        /// </summary>
        /// <param name="campoAlteracaoRapida"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CampoAlteracaoRapida(OpcaoCampoAlteracaoRapida campoAlteracaoRapida)
        {
            // OpcaoCampoAlteracaoRapida comes from an enum namespace; if it is a value type, this
            // check never fails and any value is accepted.
            AssertionConcern.AssertArgumentNotNull(campoAlteracaoRapida, string.Format(
                Messages.exception_NaoPodeSerNulo, "Campo", GetType().Name));
            // Campo is set only here, so an instance made with the empty constructor keeps the
            // default option until its protected setter is used.
            Campo = campoAlteracaoRapida;
        }

        /// <summary>
        /// Construtor vazio do campo de alteração rápida
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CampoAlteracaoRapida()
        {
        }

        /// <summary>
        /// Opcao de campo de alteração rápida
        /// </summary>
        public virtual OpcaoCampoAlteracaoRapida Campo { get; protected set; }
    }
}
