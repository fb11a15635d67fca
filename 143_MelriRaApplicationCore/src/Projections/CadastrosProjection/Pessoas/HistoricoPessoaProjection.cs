/*
 * Flattens a Pessoa into a HistoricoPessoaDto for display, replacing missing contact data with
 * empty strings or null-object DTOs.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas
{
    public static class HistoricoPessoaProjection
    {
        public static HistoricoPessoaDto ProjectedAsHistoricoPessoa(this Pessoa pessoa)
        {
            // pessoa is dereferenced without a check, so callers must pass one. Each optional
            // contact path uses ?., so a missing Carteira or principal entry falls through to an
            // empty string or a Null DTO. The mobile number is the first entry in Celulares.
            var dto = new HistoricoPessoaDto
            {
                Nome = pessoa.Nome.ToStringEmptyWhenNull(),
                Email = pessoa.Carteira?.EmailPrincipal?.Endereco.ToStringEmptyWhenNull() ?? string.Empty,
                Ie = pessoa.ObterIe().ToStringEmptyWhenNull(),
                TituloCpfCnpj = pessoa.IsFisica ? "CPF:" : "CNPJ:",
                CpfCnpj = pessoa.CpfCnpjFormatado.ToStringEmptyWhenNull(),
                Endereco = pessoa.Carteira?.EnderecoPrincipal?.ProjectedAsDto() ?? new EnderecoDtoNull(),
                Celular = pessoa.Carteira?.Celulares?.FirstOrDefault()?.ProjectedAsDto() ?? new TelefoneDtoNull(),
                Telefone = pessoa.Carteira?.TelefonePrincipal?.ProjectedAsDto() ?? new TelefoneDtoNull()
            };

            // Birth date and RG are set only in the Fisica callback. A missing birth date becomes
            // default(DateTime), which is DateTime.MinValue, and a missing Rg becomes an empty
            // string.
            pessoa.ToDo<Fisica>(fisica =>
            {
                dto.DataNascimento = fisica.DataNascimento ?? default(System.DateTime);
                dto.Rg = fisica.Rg?.Numero.ToStringEmptyWhenNull() ?? string.Empty;
            });

            return dto;
        }
    }
}
