/*
 * Import document kinds, a full or a simplified import declaration, coded 0 and 1, each with a
 * Portuguese Descricao.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.Interfaces
{
    public enum DocumentoImportacao
    {
        [Descricao("Declaração de importação")]
        DeclaracaoImportacao = 0,
        [Descricao("Declaração simplificada de importação")]
        DeclaracaoSimplificadaImportacao = 1
    }
}
