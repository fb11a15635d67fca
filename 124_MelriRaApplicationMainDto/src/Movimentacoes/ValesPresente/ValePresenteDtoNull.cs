/*
 * Supplies a null-object ValePresenteDto whose overridden getters return fixed empty values.
 * Strings become empty, numbers zero, Ativo false and dates the minimum date. Nested objects
 * become their own null-object types and collections become empty sequences. Each nested object is
 * created anew on every read.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Financeiros.CentrosCusto;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Application.Main.Dto.Financeiros.PlanosConta;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Main.Dto.Movimentacoes.ValesPresente
{
    public class ValePresenteDtoNull : ValePresenteDto
    {
        public override string Documento => string.Empty;
        public override string ContraVale => string.Empty;
        public override ValePresenteEfetivacaoDto Efetivacao => new ValePresenteEfetivacaoDtoNull();
        public override IEnumerable<PagamentoRecebimentoDto> Parcelas => Enumerable.Empty<PagamentoRecebimentoDto>();
        /// <summary>
        /// Enumerable.Empty of ContaDtoNull is returned through IEnumerable covariance; enumeration
        /// yields nothing either way.
        /// </summary>
        public override IEnumerable<ContaDto> Contas => Enumerable.Empty<ContaDtoNull>();
        public override CentroCustoDto CentroCusto => new CentroCustoDtoNull();

        public override PlanoContaDto PlanoConta => new PlanoContaDtoNull();

        public override bool Ativo => false;

        /// <summary>
        /// A zero version marks the null object, since its values are fixed.
        /// </summary>
        public override TimeSpan Versao => TimeSpan.Zero;

        public override PessoaDto Adquirente => new PessoaDtoNull();

        public override decimal Valor => 0m;

        public override string NomeUsuario => string.Empty;

        public override ValePresenteCancelamentoDto Cancelamento => new ValePresenteCancelamentoDtoNull();

        public override ValePresenteMovimentacaoDto Movimentacao => new ValePresenteMovimentacaoDtoNull();

        public override ValePresenteQuitacaoDto Quitacao => new ValePresenteQuitacaoDtoNull();

        public override string Id => string.Empty;

        /// <summary>
        /// DateTime.MinValue.Date equals DateTime.MinValue, because the minimum value already falls
        /// at midnight.
        /// </summary>
        public override DateTime DataInclusao => DateTime.MinValue.Date;
    }
}
