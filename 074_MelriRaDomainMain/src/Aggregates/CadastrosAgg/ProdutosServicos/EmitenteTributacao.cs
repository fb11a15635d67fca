/*
 * Pairs an emitter with a municipal taxation record; both are set through the constructor and
 * cannot be changed from outside, because their setters are protected.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesMunicipal;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos
{
    public class EmitenteTributacao
    {
        public virtual Emitente Emitente { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        public virtual TributacaoMunicipal TributacaoMunicipal { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EmitenteTributacao(Pessoa emitente, TributacaoMunicipal tributacaoMunicipal)
        {
            // The `as` cast gives null instead of throwing when the Pessoa passed in is not an
            // Emitente, so Emitente can be null even for a non-null argument.
            Emitente = emitente as Emitente;
            TributacaoMunicipal = tributacaoMunicipal;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EmitenteTributacao()
        {

        }
    }
}
