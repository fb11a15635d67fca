/*
 * Plain data holder grouping a Pessoa, sequences of Especies, Contas, PagamentosRecebimentos and
 * FormasPagamento, a Total, default PlanoConta and CentroCusto entries, ParcelasOriginais strings,
 * and a DavOs number and reference. Every member starts non-null: sequences as empty enumerables,
 * object members as their Null-suffixed instances, and strings as empty. The four collections with
 * backing fields reject null in their setters, so their getters never return null.
 */
using System;
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Application.Main.Dto.Financeiros.CentrosCusto;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Application.Main.Dto.Financeiros.Formas;
using MelriRa.Application.Main.Dto.Financeiros.PlanosConta;
using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.EspeciesPagamento;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    public class MesclarPagamentosDto
    {
        /// <summary>
        /// Defaults to a PessoaDtoNull instance, so an unset person is an object rather than null.
        /// </summary>
        public PessoaDto Pessoa { get; set; } = new PessoaDtoNull();

        IEnumerable<EspeciePagamentoDto> especies = System.Linq.Enumerable.Empty<EspeciePagamentoDto>();
        public IEnumerable<EspeciePagamentoDto> Especies
        {
            get
            {
                return especies;
            }
            set
            {
                // All four collection setters share this guard: assigning null throws
                // ArgumentNullException naming value, and the field keeps its previous sequence.
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(value));
                }

                especies = value;
            }
        }

        IEnumerable<ContaDto> contas = System.Linq.Enumerable.Empty<ContaDto>();
        public IEnumerable<ContaDto> Contas
        {
            get
            {
                return contas;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(value));
                }

                contas = value;
            }
        }

        IEnumerable<PagamentoRecebimentoDto> pagamentosRecebimentos = System.Linq.Enumerable.Empty<PagamentoRecebimentoDto>();
        public IEnumerable<PagamentoRecebimentoDto> PagamentosRecebimentos
        {
            get
            {
                return pagamentosRecebimentos;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(value));
                }

                pagamentosRecebimentos = value;
            }
        }

        /// <summary>
        /// The empty sequence is typed for FormaPagamentoDtoNull. IEnumerable covariance lets it
        /// sit in a FormaPagamentoDto field, and enumerating it yields nothing either way.
        /// </summary>
        IEnumerable<FormaPagamentoDto> formasPagamento = System.Linq.Enumerable.Empty<FormaPagamentoDtoNull>();
        public IEnumerable<FormaPagamentoDto> FormasPagamento
        {
            get
            {
                return formasPagamento;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(value));
                }

                formasPagamento = value;
            }           
        }

        /// <summary>
        /// Set by callers only; nothing here sums it or checks it against PagamentosRecebimentos.
        /// </summary>
        public decimal Total { get; set; }
        public PlanoContaDto PlanoContaPadrao { get; set; } = new PlanoContaDtoNull();
        public CentroCustoDto CentroCustoPadrao { get; set; } = new CentroCustoDtoNull();
        /// <summary>
        /// An auto-property without the null guard used above, so only its initial value is
        /// guaranteed non-null.
        /// </summary>
        public IEnumerable<string> ParcelasOriginais { get; set; } = System.Linq.Enumerable.Empty<string>();
        public long NumeroDavOs { get; set; }
        public string DavOsReferencia { get; set; } = string.Empty;
    }
}
