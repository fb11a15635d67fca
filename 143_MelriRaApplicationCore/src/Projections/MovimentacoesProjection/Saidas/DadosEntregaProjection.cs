/*
 * Converts the delivery data of an outgoing movement between DTO and domain form. The DTO carries
 * one CnpjCpfIdEstrangeiro field plus TipoPessoa, while the domain side is split into physical,
 * legal and foreign person subtypes, so the projection to DTO picks the document field by subtype.
 */
using MelriRa.Application.Core.Projections.MovimentacoesProjection.PessoasHistorico;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.Saidas
{
    public static class DadosEntregaProjection
    {
        /// <summary>
        /// A DadosEntregaDtoNull gives null. Otherwise the address is routed through
        /// ObterEnderecoDto, so the address projection is never handed a null reference.
        /// </summary>
        public static DadosEntrega Morfar(this DadosEntregaDto dadosEntregaDto)
        {
            if (dadosEntregaDto.Is<DadosEntregaDtoNull>())
                return null;

            return DadosEntrega.Criar()
                                .ComTipoPessoa(dadosEntregaDto.TipoPessoa)
                                .ComNome(dadosEntregaDto.Nome)
                               .ComCnpjCpfIdEstrangeiro(dadosEntregaDto.CnpjCpfIdEstrangeiro)
                               .ComEmail(dadosEntregaDto.Email)
                               .ComIe(dadosEntregaDto.Ie)
                               .ComTelefone(dadosEntregaDto.Telefone)
                               .ComEndereco(ObterEnderecoDto(dadosEntregaDto).MorfarEnderecoHistorico())
                               .Build();
        }

        public static DadosEntregaDto ProjectedAsDto(this DadosEntrega dadosEntrega)
        {
            if (dadosEntrega.IsNull())
                return new DadosEntregaDtoNull();

            var dto = new DadosEntregaDto
            {
                Nome = dadosEntrega.Nome.ToStringEmptyWhenNull(),
                Email = dadosEntrega.Email.ToStringEmptyWhenNull(),
                Telefone = dadosEntrega.Telefone.ToStringEmptyWhenNull(),
                Ie = dadosEntrega.Ie.ToStringEmptyWhenNull(),
                Endereco = dadosEntrega.Endereco.ProjectedEnderecoHistoricoAsDto()
            };

            dadosEntrega.ToDo<DadosEntregaPessoaFisica>(x =>
            {
                dto.TipoPessoa = TipoPessoa.PessoaFisica;
                dto.CnpjCpfIdEstrangeiro = x.Cpf.ToStringEmptyWhenNull();
            });
            dadosEntrega.ToDo<DadosEntregaPessoaJuridica>(x =>
            {
                dto.TipoPessoa = TipoPessoa.PessoaJuridica;
                dto.CnpjCpfIdEstrangeiro = x.Cnpj.ToStringEmptyWhenNull();
            });
            dadosEntrega.ToDo<DadosEntregaPessoaEstrangeira>(x =>
            {
                dto.TipoPessoa = TipoPessoa.PessoaEstrangeira;
                dto.CnpjCpfIdEstrangeiro = x.IdEstrangeiro.ToStringEmptyWhenNull();
            });


            return dto;
        }

        /// <summary>
        /// Replaces a null address with EnderecoDtoNull, so MorfarEnderecoHistorico is always
        /// called on an EnderecoDto instance.
        /// </summary>
        private static EnderecoDto ObterEnderecoDto(DadosEntregaDto dadosEntregaDto)
        {
            if (!dadosEntregaDto.Endereco.IsNull())
                return dadosEntregaDto.Endereco;

            return new EnderecoDtoNull();
        }
    }
}
