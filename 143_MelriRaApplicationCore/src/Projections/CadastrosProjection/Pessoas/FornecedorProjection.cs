/*
 * Projects suppliers to FornecedorDto and back. The forward path copies DataUltimaCompra and
 * projects the payment method returned by ObterFormaPagamento through FormaPagamentoProjection.
 */
using MelriRa.Application.Core.Projections.FinanceirosProjection;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas
{
    public static class FornecedorProjection
    {
        /// <summary>
        /// Projeta uma entidade Fornecedor como Dto
        /// </summary>
        /// <param name="fornecedor">Entidade Fornecedor</param>
        public static FornecedorDto ProjectedAsDto(this Fornecedor fornecedor)
        {
            // A null supplier gives the FornecedorDtoNull marker that Morfar recognises.
            if (HelperObject.IsNull(fornecedor))
                return new FornecedorDtoNull();

            return new FornecedorDto()
            {
                DataUltimaCompra = fornecedor.DataUltimaCompra,
                FormaPagamento = FormaPagamentoProjection.ProjectedAsDto(fornecedor.ObterFormaPagamento())
            };
        }

        public static Fornecedor Morfar(this FornecedorDto fornecedorDto)
        {
            if (HelperObject.Is<FornecedorDtoNull>(fornecedorDto))
                return null;

            // Only the payment method's Id is passed back, as a reference for FornecedorFactory.
            // DataUltimaCompra and the other FormaPagamento fields are not read on this path.
            // FormaPagamento must be non-null here, or reading Id throws.
            return FluentFactory<FornecedorFactory>
                .Init()
                .SetarFormaPagamentoReferencia(fornecedorDto.FormaPagamento.Id)
                .Criar();
        }
    }
}
