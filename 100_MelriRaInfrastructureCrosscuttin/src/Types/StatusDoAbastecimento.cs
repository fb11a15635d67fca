/*
 * Tracks the status of a fueling record. Most members carry an uppercase Descricao code and a
 * readable DescricaoCurta label.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Types
{
    public enum StatusDoAbastecimento
    {
        [Descricao("PENDENTE")]
        [DescricaoCurta("Pendente")]
        Pendente = 0,
        [Descricao("EMITIDOCFN")]
        [DescricaoCurta("Emitido Cupom fiscal")]
        EmitidoCupomFiscal = 1,
        [Descricao("EMITIDANF")]
        [DescricaoCurta("Emitido Nota fiscal")]
        EmitidoNotaFiscal = 2,
        /// <summary>
        /// This Descricao code contains accented characters, unlike the other codes.
        /// </summary>
        [Descricao("AFERIÇÃO")]
        [DescricaoCurta("Aferição")]
        Afericao = 3,
        /// <summary>
        /// Numbering jumps from 3 to 7 here, and values 4 to 6 are declared last.
        /// </summary>
        [Descricao("EMITIDOCFC")]
        [DescricaoCurta("Emitido Cupom fiscal cancelado")]
        EmitidoCupomFiscalCancelado = 7,
        [Descricao("EMITIDOCFM")]
        [DescricaoCurta("Emitido Cupom fiscal manualmente")]
        EmitidoCupomFiscalManualmente = 8,
        [Descricao("EMITIDOCFA")]
        [DescricaoCurta("Emitido Cupom fiscal automático")]
        EmitidoCupomFiscalAutomatico = 9,
        /// <summary>
        /// These three members have no Descricao or DescricaoCurta attribute.
        /// </summary>
        AguardandoInicioAbastecimento = 4,
        AbastecimentoCancelado = 5,
        AbastecimentoNaoRealizado = 6
    }
}
