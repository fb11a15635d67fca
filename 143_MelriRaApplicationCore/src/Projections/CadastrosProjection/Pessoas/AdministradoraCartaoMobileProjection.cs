using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas
{
    public static class AdministradoraCartaoMobileProjection
    {
        public static AdministradoraCartaoMobileDto ProjectedAsAdministradoraCartaoMobileDto(this Pessoa pessoa)
        {
            var administradoraCartaoMobileDto = new AdministradoraCartaoMobileDto
            {
                Id = pessoa.Id.ToStringEmptyWhenDefault(),
                Nome = pessoa.Nome.ToStringEmptyWhenNull()
            };

            // Redes is assigned only inside this callback. For any Pessoa the callback never
            // receives, or a Juridica whose AdministradoraCartao is null, Redes keeps the default
            // that AdministradoraCartaoMobileDto gives it.
            pessoa.ToDo<Juridica>(juridica =>
            {
                if (juridica.AdministradoraCartao != null)
                {
                    // Select is deferred, so Redes re-reads RedesTaxas and re-projects each rede's
                    // Taxas every time it is enumerated.
                    administradoraCartaoMobileDto.Redes = juridica.AdministradoraCartao.RedesTaxas.Select(rede => new RedeDto()
                    {
                        Descricao = rede.Descricao.ToStringEmptyWhenNull(),
                        Taxas = rede.Taxas.ProjectedAsCollectionDto(),
                        CarteiraDigital = rede.CarteiraDigital,
                        IsCredito = rede.IsCredito,
                        IsDebito = rede.IsDebito
                    });
                }
            });

            return (administradoraCartaoMobileDto);
        }

        public static IEnumerable<AdministradoraCartaoMobileDto> ProjectedAsAdministradoraCartaoMobileCollectionDto(this IEnumerable<Pessoa> pessoas)
        {
            var pessoasList = pessoas.ToListEmptyWhenNull();
            // A null or empty input gives Enumerable.Empty; otherwise the result is a lazy Select
            // over the materialised list rather than a List.
            return (!pessoasList.Any())
                ? Enumerable.Empty<AdministradoraCartaoMobileDto>()
                : pessoasList.Select(ProjectedAsAdministradoraCartaoMobileDto);
        }
    }
}
