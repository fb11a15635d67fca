/*
 * Kinds of a menu group with explicit values from 0 to 23, plus one alias.
 */
namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// The kind of a menu group.
    /// </summary>
    public enum TipoGrupoMenu
    {
        Bonificacao = 0,
        Predefinicao = 1,
        Adicionais = 2,
        Adicional = 3,
        Grupo = 4,
        GrupoRapido = 5,
        Menu = 6,
        CardapioDigital = 7,
        Relatorios = 8,
        MenuRapido = 9,
        Predefinicoes = 10,
        ItensOpcionais = 11,
        Pixa = 12,
        Opcional = 13,
        /// <summary>
        /// PreDefinicoes shares 10 with Predefinicoes. Without its explicit 14, Complementos would
        /// take 11 and clash with ItensOpcionais.
        /// </summary>
        PreDefinicoes = Predefinicoes,
        /// <summary>
        /// Complementos (14) and Complemento (15) are different values.
        /// </summary>
        Complementos = 14,
        Complemento = 15,
        Especialidade = 16,
        Preferencia = 17,
        Disponibilidade = 18,
        Normal = 19,
        Personalizar = 20,
        IntevaloPrecos = 21,
        PrePreenchido = 22,
        Pizza = 23
    }
}
