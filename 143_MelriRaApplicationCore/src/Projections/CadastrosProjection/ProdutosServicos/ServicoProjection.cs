/*
 * Projects a service domain object into a ServicoDto, or into ServicoDtoNull when the service is
 * null.
 */
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Servicos;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos
{
    public static class ServicoProjection
    {
        public static ServicoDto ProjectedAsServicoDto(this Servico servico)
        {
            // The image and the Cbo, CodigoMunicipalServico and DesdobroNacionalCodigoAtividade
            // strings get empty values in place of null. Setor, CodigoAtividade, Cnae, Cfps and
            // IndicadorOperacaoIbsCbs go through their own ProjectedAsDto extensions.
            // AnexoSimplesNacional and ServicoPrestadoEmViaPublica are copied unchanged.
            return !HelperObject.IsNull(servico) ? new ServicoDto()
            {
                Imagem = HelperByte.ToArrayByteEmptyWhenNull(servico.Imagem),
                Setor = servico.Setor.ProjectedAsDto(),
                CodigoAtividade = servico.CodigoAtividade.ProjectedAsDto(),
                Cnae = servico.Cnae.ProjectedAsDto(),
                AnexoSimplesNacional = servico.AnexoSimplesNacional,
                Cfps = servico.Cfps.ProjectedAsDto(),
                Cbo = HelperString.ToStringEmptyWhenNull(servico.Cbo),
                CodigoMunicipalServico = HelperString.ToStringEmptyWhenNull(servico.CodigoMunicipalServico),
                IndicadorOperacaoIbsCbs = servico.IndicadorOperacaoIbsCbs.ProjectedAsDto(),
                ServicoPrestadoEmViaPublica = servico.ServicoPrestadoEmViaPublica,
                DesdobroNacionalCodigoAtividade = HelperString.ToStringEmptyWhenNull(servico.DesdobroNacionalCodigoAtividade),
            } : new ServicoDtoNull();
        }
    }
}
