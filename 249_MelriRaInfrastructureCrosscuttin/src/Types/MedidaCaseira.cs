/*
 * Household-measure units for nutrition records. There are 29 members with explicit values running
 * from 0 to 28 without gaps, and each Descricao holds the singular/plural display text. Because
 * the stored number identifies the unit, existing values must stay as they are and new members
 * need numbers from 29 up.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Types
{
    public enum MedidaCaseira
    {
        [Descricao("Colher(es) de sopa")]
        ColheresDeSopa = 0,
        [Descricao("Colher(es) de café")]
        ColheresDeCafe = 1,
        [Descricao("Colher(es) de chá")]
        ColheresDeCha = 2,
        [Descricao("Xícara(s)")]
        Xicaras = 3,
        [Descricao("De xícara(s)")]
        DeXicaras = 4,
        [Descricao("Unidade(s)")]
        Unidades = 5,
        [Descricao("Pacote(s)")]
        Pacotes = 6,
        [Descricao("Fatia(s)")]
        Fatias = 7,
        [Descricao("Fatia(s) fina(s)")]
        FatiasFinas = 8,
        [Descricao("Pedaço(s)")]
        Pedacos = 9,
        [Descricao("Folha(s)")]
        Folhas = 10,
        [Descricao("Pão(es)")]
        Paes = 11,
        [Descricao("Biscoito(s)")]
        Biscoitos = 12,
        [Descricao("Bisnaguinha(s)")]
        Bisnaguinhas = 13,
        [Descricao("Disco(s)")]
        Discos = 14,
        [Descricao("Copo(s)")]
        Copos = 15,
        [Descricao("Porção(ões)")]
        Porcoes = 16,
        [Descricao("Tablete(s)")]
        Tabletes = 17,
        [Descricao("Sache(s)")]
        Saches = 18,
        /// <summary>
        /// This member name keeps the accented ô, unlike the other members, so references to it
        /// must spell it exactly that way.
        /// </summary>
        [Descricao("Almôndega(s)")]
        Almôndegas = 19,
        [Descricao("Bife(s)")]
        Bifes = 20,
        [Descricao("Filé(s)")]
        Files = 21,
        [Descricao("Concha(s)")]
        Conchas = 22,
        [Descricao("Bala(s)")]
        Balas = 23,
        [Descricao("Prato(s) fundo(s)")]
        PratosFundos = 24,
        [Descricao("Pitada(s)")]
        Pitadas = 25,
        [Descricao("Lata(s)")]
        Latas = 26,
        /// <summary>
        /// XicaraCha (27) is a distinct member from both Xicaras (3) and ColheresDeCha (2).
        /// </summary>
        [Descricao("Xícara de Chá")]
        XicaraCha = 27,
        [Descricao("Prato raso")]
        PratoRaso = 28
    }
}
