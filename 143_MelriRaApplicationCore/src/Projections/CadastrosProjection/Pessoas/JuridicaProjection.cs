/*
 * Copies a Juridica legal-entity record into the Juridica section of an existing PessoaDto,
 * projecting its convenio, seguradora and card administrator through their own ProjectedAsDto
 * methods.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas
{
    public static class JuridicaProjection
    {
        public static void ProjectedAsJuridica(this Juridica juridica, PessoaDto pessoaDto)
        {
            // A null juridica returns without touching pessoaDto, so any Juridica value already on
            // it is kept.
            if (HelperObject.IsNull(juridica)) return;

            pessoaDto.Juridica = new JuridicaDto
            {
                NomeFantasia = juridica.NomeFantasia.ToStringEmptyWhenNull().RemoverCaracteresNaoImprimiveis(),
                NomeDoResponsavel = juridica.NomeDoResponsavel.ToStringEmptyWhenNull(),
                Cnpj = juridica.Cnpj.ToStringEmptyWhenNull(),
                Suframa = juridica.Suframa.ToStringEmptyWhenNull(),
                Convenio = juridica.Convenio.ProjectedAsDto(),
                Seguradora = juridica.Seguradora.ProjectedAsDto(),
                AdministradoraCartao = juridica.AdministradoraCartao.ProjectedAsDto(),
                RegistroMunicipal = juridica.RegistroMunicipal.ToStringEmptyWhenNull()               
            };
        }
    }
}
