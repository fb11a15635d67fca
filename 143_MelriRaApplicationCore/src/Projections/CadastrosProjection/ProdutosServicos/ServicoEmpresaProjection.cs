/*
 * Projects a company-specific service record into a DTO that holds only its municipal taxation
 * code. A null record becomes ServicoEmpresaDtoNull, and a null code becomes an empty string, so
 * the result and its single field are never null.
 */
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Servicos;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos
{
    public static class ServicoEmpresaProjection
    {
        public static ServicoEmpresaDto ProjectedServicoEmpresaAsDto(
            this ServicoEmpresa servicoEmpresa)
        {
            return !HelperObject.IsNull(servicoEmpresa)
                ? new ServicoEmpresaDto
                {
                    CodigoTributacaoMunicipio =
                        HelperString.ToStringEmptyWhenNull(servicoEmpresa.CodigoTributacaoMunicipio),
                }
                : new ServicoEmpresaDtoNull();
        }
    }
}
