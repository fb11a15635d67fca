/*
 * Legal-entity nature indicators numbered 0 to 5, each with a Descricao text stating whether the
 * entity takes part in an SCP as ostensive partner.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Types
{
    public enum IndicadorNaturezaPessoaJuridica
    {
        [Descricao("Pessoa jurídica em geral (não participante de SCP como sócia ostensiva)")]
        PessoaJuridicaEmGeralNaoParticipanteDeSCPComoSociaOstensiva = 0,

        [Descricao("Sociedade cooperativa (não participante de SCP como sócia ostensiva)")]
        SociedadeCooperativaNaoParticipanteDeSCPComoSociaOstensiva = 1,

        [Descricao("Entidade sujeita ao PIS/Pasep exclusivamente com base na Folha de Salários")]
        EntidadeSujeitaAoPISPasepExclusivamenteComBaseNaFolhaDeSalarios = 2,

        /// <summary>
        /// Values 3 and 4 mirror 0 and 1 for entities that do take part in an SCP as ostensive
        /// partner.
        /// </summary>
        [Descricao("Pessoa jurídica em geral participante de SCP como sócia ostensiva")]
        PessoaJuridicaEmGeralParticipanteDeSCPComoSociaOstensiva = 3,

        [Descricao("Sociedade cooperativa participante de SCP como sócia ostensiva")]
        SociedadeCooperativaParticipanteDeSCPComoSociaOstensiva = 4,

        /// <summary>
        /// Value 5 is the SCP itself.
        /// </summary>
        [Descricao("Sociedade em Conta de Participação - SCP")]
        SociedadeEmContaDeParticipacaoSCP = 5,
    }
}
