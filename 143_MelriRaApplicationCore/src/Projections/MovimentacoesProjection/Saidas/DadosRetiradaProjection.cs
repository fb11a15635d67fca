/*
 * Maps pickup data of an outgoing movement between DadosRetiradaDto and DadosRetirada. Unlike the
 * delivery projection, the address uses the address projection from the person registration
 * projections rather than the history one. The DTO keeps a single CnpjCpf with TipoPessoa instead
 * of subtype-specific fields.
 */
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.Saidas
{
    public static class DadosRetiradaProjection
    {
        public static DadosRetiradaDto ProjectedAsDto(this DadosRetirada dadosRetirada)
        {
            if (dadosRetirada.IsNull())
                return new DadosRetiradaDtoNull();

            // GerarGrupoF is set true whenever a domain object exists, and text fields become
            // empty strings when null.
            return new DadosRetiradaDto()
            {
                Ie = dadosRetirada.Ie.ToStringEmptyWhenNull(),
                Nome = dadosRetirada.Nome.ToStringEmptyWhenNull(),
                GerarGrupoF = true,
                TipoPessoa = dadosRetirada.TipoPessoa,
                Email = dadosRetirada.Email.ToStringEmptyWhenNull(),
                Endereco = dadosRetirada.Endereco.ProjectedAsDto(),
                Telefone = dadosRetirada.Telefone.ToStringEmptyWhenNull(),
                CnpjCpf = dadosRetirada.CnpjCpf.ToStringEmptyWhenNull()
            };
        }

        public static DadosRetirada Morfar(this DadosRetiradaDto dto)
        {
            if (!dto.Is<DadosRetiradaDtoNull>())
            {
                // The address is converted with Morfar(false); all other fields, including
                // TipoPessoa, are copied as given.
                return DadosRetirada.Criar()
                             .ComEndereco(dto.Endereco.Morfar(false))
                             .ComCnpjCpf(dto.CnpjCpf)
                             .ComEmail(dto.Email)
                             .ComIe(dto.Ie)
                             .ComNome(dto.Nome)
                             .ComTelefone(dto.Telefone)
                             .ComTipoPessoa(dto.TipoPessoa);
            }
            else
            {
                return null;
            }
        }
    }
}
