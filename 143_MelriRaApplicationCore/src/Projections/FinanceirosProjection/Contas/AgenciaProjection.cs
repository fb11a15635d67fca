/*
 * Fills contaDto.Agencia from a plain Agencia. It sets bank, agency and account numbers with their
 * check digits, CNPJ and bank address, and sets no Boleto. The number and digit values are
 * assigned directly, while CnpjBanco goes through ToStringEmptyWhenNull.
 */
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Diagnostics.CodeAnalysis;

namespace MelriRa.Application.Core.Projections.FinanceirosProjection.Contas
{
    public static class AgenciaProjection
    {
        [ExcludeFromCodeCoverage]
        public static void ProjectedAsAgencia(this Agencia agencia, ContaDto contaDto)
        {
            // A null agency leaves contaDto unchanged, including any Agencia it already holds.
            if (agencia.IsNull())
            {
                return;
            }

            // Replaces contaDto.Agencia entirely, so values set there earlier by another
            // projection are lost.
            contaDto.Agencia = new AgenciaDto
            {
                Banco = agencia.Banco.ProjectedAsDto(),
                DigitoAgencia = agencia.DigitoAgencia,
                NumeroAgencia = agencia.NumeroAgencia,
                DigitoConta = agencia.DigitoConta,
                NumeroConta = agencia.NumeroConta,
                CnpjBanco = agencia.CnpjBanco.ToStringEmptyWhenNull(),
                EnderecoBanco = agencia.EnderecoBanco.ProjectedAsDto()
            };
        }
    }
}
