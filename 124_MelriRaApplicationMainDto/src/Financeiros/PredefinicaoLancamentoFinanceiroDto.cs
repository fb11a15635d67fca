/*
 * Holds a predefined financial entry as a serializable DTO with its texts, one chosen account plan
 * and cost center, and the candidate lists for each. Every reference property starts as an empty
 * string, a null-object instance or an empty sequence. Each of their setters throws
 * ArgumentNullException on null, so readers never need null checks.
 */
using MelriRa.Application.Main.Dto.Financeiros.CentrosCusto;
using MelriRa.Application.Main.Dto.Financeiros.PlanosConta;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Financeiros {
    /// <summary>
    /// Registers the Null subtype with the data-contract serializer so an instance of it can travel
    /// where this base type is declared.
    /// </summary>
    [KnownType(typeof(PredefinicaoLancamentoFinanceiroDtoNull))]
    public class PredefinicaoLancamentoFinanceiroDto : EntityDto {
        string descricao = string.Empty;
        public virtual string Descricao { get => descricao; set => descricao = value ?? throw new ArgumentNullException(nameof(Descricao)); }

        string observacao = string.Empty;
        public virtual string Observacao { get => observacao; set => observacao = value ?? throw new ArgumentNullException(nameof(Observacao)); }

        PlanoContaDto planoConta = new PlanoContaDtoNull();
        public virtual PlanoContaDto PlanoConta { get => planoConta; set => planoConta = value ?? throw new ArgumentNullException(nameof(PlanoConta)); }

        CentroCustoDto centroCusto = new CentroCustoDtoNull();
        public virtual CentroCustoDto CentroCusto { get => centroCusto; set => centroCusto = value ?? throw new ArgumentNullException(nameof(CentroCusto)); }

        /// <summary>
        /// The empty sequence of the Null subtype fits this property's type through IEnumerable
        /// covariance, and it yields no items either way.
        /// </summary>
        IEnumerable<PlanoContaDto> planosConta = Enumerable.Empty<PlanoContaDtoNull>();
        public virtual IEnumerable<PlanoContaDto> PlanosConta { get => planosConta; set => planosConta = value ?? throw new ArgumentNullException(nameof(PlanosConta)); }

        IEnumerable<CentroCustoDto> centrosCusto = Enumerable.Empty<CentroCustoDtoNull>();
        public virtual IEnumerable<CentroCustoDto> CentrosCusto { get => centrosCusto; set => centrosCusto = value ?? throw new ArgumentNullException(nameof(CentrosCusto)); }

        public virtual int CreditoDebito { get; set; }

        public override string ToText => Descricao;
    }
}
