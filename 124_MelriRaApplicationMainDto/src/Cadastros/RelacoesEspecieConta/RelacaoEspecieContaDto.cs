/*
 * Relates a CodigoEspeciePagamento and its description to a ContaDto, a CentroCustoDto, a
 * PlanoContaDto and a PessoaDto held as AdministradoraCartao. It also carries lists of ContaDto,
 * PlanoContaDto and CentroCustoDto values. Every reference starts as a null object or an empty
 * sequence, so a new instance returns no nulls until a caller assigns one. The null-object subtype
 * overrides every getter, including the EntityDto members, to return fresh empty or default
 * values.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Financeiros.CentrosCusto;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Application.Main.Dto.Financeiros.PlanosConta;

namespace MelriRa.Application.Main.Dto.Cadastros.RelacoesEspecieConta
{
    /// <summary>
    /// KnownType lets data-contract serialization recognise RelacaoEspecieContaDtoNull wherever
    /// RelacaoEspecieContaDto is declared.
    /// </summary>
    [KnownType(typeof (RelacaoEspecieContaDtoNull))]
    public class RelacaoEspecieContaDto : EntityDto
    {
        #region Private properties

        private string _descricaoEspecie = string.Empty;

        private ContaDto _conta = new ContaDtoNull();
        private CentroCustoDto _centroCusto = new CentroCustoDtoNull();
        private PlanoContaDto _planoContaDto = new PlanoContaDtoNull();
        private PessoaDto _administradoraCartao = new PessoaDtoNull();

        /// <summary>
        /// Left at 0 when unset, which matches what the null subtype returns.
        /// </summary>
        private int _codigoEspeciePagamento;
        /// <summary>
        /// An empty ContaDtoNull sequence fits this IEnumerable&lt;ContaDto&gt; field because
        /// IEnumerable&lt;T&gt; is covariant. The other two lists use their base element types, and
        /// since all three are empty, enumerating any of them yields nothing.
        /// </summary>
        private IEnumerable<ContaDto> _contas = Enumerable.Empty<ContaDtoNull>();
        private IEnumerable<PlanoContaDto> _planosConta = Enumerable.Empty<PlanoContaDto>();
        private IEnumerable<CentroCustoDto> _centrosCusto = Enumerable.Empty<CentroCustoDto>();

        #endregion

        #region Public Properties

        public virtual int CodigoEspeciePagamento
        {
            get { return _codigoEspeciePagamento; }
            set { _codigoEspeciePagamento = value; }
        }

        public virtual string DescricaoEspeciePagamento
        {
            get { return _descricaoEspecie; }

            set { _descricaoEspecie = value; }
        }

        public virtual ContaDto Conta
        {
            get { return _conta; }
            set { _conta = value; }
        }

        public virtual CentroCustoDto CentroCusto
        {
            get { return _centroCusto; }
            set { _centroCusto = value; }
        }

        public virtual PlanoContaDto PlanoConta
        {
            get { return _planoContaDto; }
            set { _planoContaDto = value; }
        }

        public virtual PessoaDto AdministradoraCartao
        {
            get { return _administradoraCartao; }
            set { _administradoraCartao = value; }
        }

        /// <summary>
        /// The setter keeps whatever sequence it receives, including null or a deferred LINQ query,
        /// and a deferred query is evaluated again on each enumeration.
        /// </summary>
        public virtual IEnumerable<ContaDto> Contas
        {
            get { return _contas; }
            set { _contas = value; }
        }

        public virtual IEnumerable<PlanoContaDto> PlanosConta
        {
            get { return _planosConta; }
            set { _planosConta = value; }
        }

        public virtual IEnumerable<CentroCustoDto> CentrosCusto
        {
            get { return _centrosCusto; }
            set { _centrosCusto = value; }
        }

        #endregion
    }

    public class RelacaoEspecieContaDtoNull : RelacaoEspecieContaDto
    {
        /// <summary>
        /// Only getters are overridden here, so assignments through the inherited setters still
        /// fill the base fields, but reads on this type never return those values.
        /// </summary>
        public override int CodigoEspeciePagamento
        {
            get { return default(int); }
        }

        public override string DescricaoEspeciePagamento
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Each read builds a new null object, so comparing the references from two reads gives
        /// false, and changes made to a returned object are gone on the next read.
        /// </summary>
        public override PessoaDto AdministradoraCartao
        {
            get { return new PessoaDtoNull(); }
        }

        public override ContaDto Conta
        {
            get { return new ContaDtoNull(); }
        }

        public override PlanoContaDto PlanoConta
        {
            get { return new PlanoContaDtoNull(); }
        }

        public override CentroCustoDto CentroCusto
        {
            get { return new CentroCustoDtoNull(); }
        }

        public override IEnumerable<ContaDto> Contas
        {
            // Returns an empty ContaDtoNull sequence through covariance; callers see an
            // IEnumerable<ContaDto> with no items.
            get { return Enumerable.Empty<ContaDtoNull>(); }
        }

        public override IEnumerable<PlanoContaDto> PlanosConta
        {
            get { return Enumerable.Empty<PlanoContaDtoNull>(); }
        }

        public override IEnumerable<CentroCustoDto> CentrosCusto
        {
            get { return Enumerable.Empty<CentroCustoDtoNull>(); }
        }


        #region EntityDto

        /// <summary>
        /// Together these overrides make a null record report an empty Id, a MinValue inclusion
        /// date, a zero version, an inactive state and an empty ToText.
        /// </summary>
        public override string Id
        {
            get { return string.Empty; }
        }

        public override System.DateTime DataInclusao
        {
            get { return default(System.DateTime); }
        }

        public override System.TimeSpan Versao
        {
            get { return default(System.TimeSpan); }
        }

        public override bool Ativo
        {
            get { return default(bool); }
        }

        public override string ToText
        {
            get { return string.Empty; }
        }

        #endregion
    }
}
