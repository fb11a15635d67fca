/*
 * Classifies the legal-entity nature for EFD-Contribuições with codes 0 to 5, and each code is
 * spelled out in its Description.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum IndicadorNaturezaPessoaJuridicaEfdContribuicao
    {
        [Description("Pessoa jurídica em geral (não participante de SCP como sócia ostensiva)")]
        PessoaJuridicaEmGeralNaoParticipanteDeSCPComoSociaOstensiva = 0,
        [Description("Sociedade cooperativa (não participante de SCP como sócia ostensiva)")]
        SociedadeCooperativaNaoParticipanteDeSCPComoSociaOstensiva = 1,
        [Description("Entidade sujeita ao PIS/Pasep exclusivamente com base na Folha de Salários")]
        EntidadeSujeitaAoPISPasepExclusivamenteComBaseNaFolhaDeSalarios = 2,
        /// <summary>
        /// Codes 3 and 4 repeat the cases at 0 and 1 for an entity that is an ostensible partner in
        /// an SCP. Code 5 is the SCP itself.
        /// </summary>
        [Description("Pessoa jurídica em geral participante de SCP como sócia ostensiva")]
        PessoaJuridicaEmGeralParticipanteDeSCPComoSociaOstensiva = 3,
        [Description("Sociedade cooperativa participante de SCP como sócia ostensiva")]
        SociedadeCooperativaParticipanteDeSCPComoSociaOstensiva = 4,
        [Description("Sociedade em Conta de Participação - SCP")]
        SociedadeEmContaDeParticipacaoSCP = 5
    }
}
