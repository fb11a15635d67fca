/*
 * Holds one product or service as registered for a company: the shared ProdutoServicoDto together
 * with company-level pricing, tax classifications, units, sectors, tanks, printer and flags. Every
 * property backed by a private field starts with a usable value, either an empty collection, a new
 * ProdutoServicoDto or a matching ...DtoNull instance, and its accessors refuse null in both
 * directions. Because of that, code such as the profit properties and LimparId can reach into
 * Preco and ProdutoServico without null checks. PercentualLucro and ValorLucro are not stored;
 * they are recomputed from Preco on every read. LimparId and LimparEstoque reset identity and
 * stock by calling into the nested DTOs, so their effect also depends on those types.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.Serialization;
using MelriRa.Application.Main.Dto.Cadastros.AlteracoesPreco;
using MelriRa.Application.Main.Dto.Cadastros.CalculosPrecoCusto;
using MelriRa.Application.Main.Dto.Cadastros.Grupos;
using MelriRa.Application.Main.Dto.Cadastros.NsCMNsBS;
using MelriRa.Application.Main.Dto.Cadastros.Setor;
using MelriRa.Application.Main.Dto.Cadastros.UnidadesMedida;

namespace MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos
{
#nullable disable
    /// <summary>
    /// Registers the null-object subtype with data-contract serialization, so an instance of
    /// ProdutoServicoEmpresaDtoNull can travel where this type is declared without the serializer
    /// rejecting it as unknown.
    /// </summary>
    [KnownType(typeof(ProdutoServicoEmpresaDtoNull))]
    public class ProdutoServicoEmpresaDto : EntityVersaoDto
    {
        /// <summary>
        /// Unlike the other object-valued fields, this one starts as a plain ProdutoServicoDto
        /// rather than a ...Null subtype. LimparId and ToText both read through it.
        /// </summary>
        private ProdutoServicoDto _produtoServico = new();

        /// <summary>
        /// Defaults to DateTime.MinValue rather than the current time, so an instance that never
        /// had this assigned carries the smallest DateTime value; the IBS/CBS date below follows
        /// the same rule.
        /// </summary>
        public virtual DateTime DataUltimaAlteracao { get; set; } = DateTime.MinValue;

        public virtual DateTime DataUltimaAlteracaoTributacaoIbsCbs { get; set; } = DateTime.MinValue;

        public virtual ProdutoServicoDto ProdutoServico
        {
            // Guard pattern used by every field-backed property in this class: the getter throws
            // InvalidOperationException if the field is null, and the setter throws
            // ArgumentNullException on null. Assigning null therefore fails at the assignment,
            // while anything that writes the field without going through the setter only fails on
            // the next read.
            get => _produtoServico ?? throw new InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.ProdutoServicoDto MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.ProdutoServicoEmpresaDto::ProdutoServico()' is null.");
            set => _produtoServico = value ?? throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.ProdutoServicoDto MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.ProdutoServicoEmpresaDto::ProdutoServico()' to null.");
        }

        /// <summary>
        /// Starts as a ProdutoEmpresaDtoNull, so LimparEstoque always has an object to call into,
        /// even when no company product data was ever assigned.
        /// </summary>
        private ProdutoEmpresaDto _produtoEmpresa = new ProdutoEmpresaDtoNull();

        public virtual ProdutoEmpresaDto ProdutoEmpresa
        {
            get => _produtoEmpresa ?? throw new InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.ProdutoEmpresaDto MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.ProdutoServicoEmpresaDto::ProdutoEmpresa()' is null.");
            set => _produtoEmpresa = value ?? throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.ProdutoEmpresaDto MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.ProdutoServicoEmpresaDto::ProdutoEmpresa()' to null.");
        }

        private ServicoEmpresaDto _servicoEmpresa = new ServicoEmpresaDtoNull();

        public virtual ServicoEmpresaDto ServicoEmpresa
        {
            get => _servicoEmpresa ?? throw new InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.ServicoEmpresaDto MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.ProdutoServicoEmpresaDto::ServicoEmpresa()' is null.");
            set => _servicoEmpresa = value ?? throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.ServicoEmpresaDto MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.ProdutoServicoEmpresaDto::ServicoEmpresa()' to null.");
        }

        private NCMNBSDto _ncmNbs = new NCMNBSDtoNull();

        public virtual NCMNBSDto NcmNbs
        {
            get => _ncmNbs ?? throw new InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Cadastros.NsCMNsBS.NCMNBSDto MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.ProdutoServicoEmpresaDto::NcmNbs()' is null.");
            set => _ncmNbs = value ?? throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Cadastros.NsCMNsBS.NCMNBSDto MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.ProdutoServicoEmpresaDto::NcmNbs()' to null.");
        }

        /// <summary>
        /// Read by PercentualLucro, ValorLucro and LimparId. A replacement object can be assigned,
        /// but null cannot.
        /// </summary>
        private PrecoDto _preco = new PrecoDtoNull();

        public virtual PrecoDto Preco
        {
            get => _preco ?? throw new InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.PrecoDto MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.ProdutoServicoEmpresaDto::Preco()' is null.");
            set => _preco = value ?? throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.PrecoDto MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.ProdutoServicoEmpresaDto::Preco()' to null.");
        }

        public virtual decimal LimiteDesconto { get; set; }

        public virtual decimal PercentualComissao { get; set; }

        public virtual decimal ValorCusto { get; set; }

        /// <summary>
        /// Defaults to true, unlike the bool defaults of false that plain auto-properties would
        /// get.
        /// </summary>
        public virtual bool DisponivelApp { get; set; } = true;

        private EntityDescricaoDto _tributacaoFederal = new EntityDescricaoDtoNull();

        public virtual EntityDescricaoDto TributacaoFederal
        {
            get => _tributacaoFederal ?? throw new InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.EntityDescricaoDto MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.ProdutoServicoEmpresaDto::TributacaoFederal()' is null.");
            set => _tributacaoFederal = value ?? throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.EntityDescricaoDto MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.ProdutoServicoEmpresaDto::TributacaoFederal()' to null.");
        }

        private EntityDescricaoDto _tributacaoIbsCbs = new EntityDescricaoDtoNull();

        public virtual EntityDescricaoDto TributacaoIbsCbs
        {
            get => _tributacaoIbsCbs ?? throw new InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.EntityDescricaoDto MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.ProdutoServicoEmpresaDto::TributacaoIbsCbs()' is null.");
            set => _tributacaoIbsCbs = value ?? throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.EntityDescricaoDto MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.ProdutoServicoEmpresaDto::TributacaoIbsCbs()' to null.");
        }

        /// <summary>
        /// The default is an empty List of the UnidadeMedidaDtoNull subtype. It can be exposed as
        /// IEnumerable&lt;UnidadeMedidaDto&gt; because IEnumerable&lt;T&gt; is covariant.
        /// </summary>
        private IEnumerable<UnidadeMedidaDto> _unidadesMedida = new List<UnidadeMedidaDtoNull>();

        public virtual IEnumerable<UnidadeMedidaDto> UnidadesMedida
        {
            get => _unidadesMedida ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.Collections.Generic.IEnumerable`1<MelriRa.Application.Main.Dto.Cadastros.UnidadesMedida.UnidadeMedidaDto> MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.ProdutoServicoEmpresaDto::UnidadesMedida()' is null.");
            set => _unidadesMedida = value ?? throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.Collections.Generic.IEnumerable`1<MelriRa.Application.Main.Dto.Cadastros.UnidadesMedida.UnidadeMedidaDto> MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.ProdutoServicoEmpresaDto::UnidadesMedida()' to null.");
        }

        /// <summary>
        /// Starts as the shared empty sequence from Enumerable.Empty. Reading it yields no items,
        /// and populating it means assigning a new sequence through the setter. The other
        /// tax-classification lists below use the same default.
        /// </summary>
        private IEnumerable<EntityDescricaoDto> _tributacoesFederais = Enumerable.Empty<EntityDescricaoDto>();

        public virtual IEnumerable<EntityDescricaoDto> TributacoesFederais
        {
            get => _tributacoesFederais ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.Collections.Generic.IEnumerable`1<MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.EntityDescricaoDto> MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.ProdutoServicoEmpresaDto::TributacoesFederais()' is null.");
            set => _tributacoesFederais = value ?? throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.Collections.Generic.IEnumerable`1<MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.EntityDescricaoDto> MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.ProdutoServicoEmpresaDto::TributacoesFederais()' to null.");
        }

        private IEnumerable<EntityDescricaoDto> _tributacoesEstaduais = Enumerable.Empty<EntityDescricaoDto>();

        public virtual IEnumerable<EntityDescricaoDto> TributacoesEstaduais
        {
            get => _tributacoesEstaduais ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.Collections.Generic.IEnumerable`1<MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.EntityDescricaoDto> MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.ProdutoServicoEmpresaDto::TributacoesEstaduais()' is null.");
            set => _tributacoesEstaduais = value ?? throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.Collections.Generic.IEnumerable`1<MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.EntityDescricaoDto> MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.ProdutoServicoEmpresaDto::TributacoesEstaduais()' to null.");
        }

        private IEnumerable<EntityDescricaoDto> _tributacoesIbsCbs = Enumerable.Empty<EntityDescricaoDto>();

        public virtual IEnumerable<EntityDescricaoDto> TributacoesIbsCbs
        {
            get => _tributacoesIbsCbs ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.Collections.Generic.IEnumerable`1<MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.EntityDescricaoDto> MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.ProdutoServicoEmpresaDto::TributacoesIbsCbs()' is null.");
            set => _tributacoesIbsCbs = value ?? throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.Collections.Generic.IEnumerable`1<MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.EntityDescricaoDto> MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.ProdutoServicoEmpresaDto::TributacoesIbsCbs()' to null.");
        }

        private IEnumerable<EntityDescricaoDto> _tributacoesIs = Enumerable.Empty<EntityDescricaoDto>();

        public virtual IEnumerable<EntityDescricaoDto> TributacoesIs
        {
            get => _tributacoesIs ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.Collections.Generic.IEnumerable`1<MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.EntityDescricaoDto> MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.ProdutoServicoEmpresaDto::TributacoesIs()' is null.");
            set => _tributacoesIs = value ?? throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.Collections.Generic.IEnumerable`1<MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.EntityDescricaoDto> MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.ProdutoServicoEmpresaDto::TributacoesIs()' to null.");
        }

        /// <summary>
        /// Like UnidadesMedida, this defaults to an empty List of the null-object subtype, read
        /// through the covariant IEnumerable&lt;SetorDto&gt;.
        /// </summary>
        private IEnumerable<SetorDto> _setores = new List<SetorDtoNull>();

        public virtual IEnumerable<SetorDto> Setores
        {
            get => _setores ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.Collections.Generic.IEnumerable`1<MelriRa.Application.Main.Dto.Cadastros.Setor.SetorDto> MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.ProdutoServicoEmpresaDto::Setores()' is null.");
            set => _setores = value ?? throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.Collections.Generic.IEnumerable`1<MelriRa.Application.Main.Dto.Cadastros.Setor.SetorDto> MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.ProdutoServicoEmpresaDto::Setores()' to null.");
        }

        private IEnumerable<EntityDescricaoDto> _tributacoesMunicipais = Enumerable.Empty<EntityDescricaoDto>();

        public virtual IEnumerable<EntityDescricaoDto> TributacoesMunicipais
        {
            get => _tributacoesMunicipais ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.Collections.Generic.IEnumerable`1<MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.EntityDescricaoDto> MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.ProdutoServicoEmpresaDto::TributacoesMunicipais()' is null.");
            set => _tributacoesMunicipais = value ?? throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.Collections.Generic.IEnumerable`1<MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.EntityDescricaoDto> MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.ProdutoServicoEmpresaDto::TributacoesMunicipais()' to null.");
        }

        /// <summary>
        /// Unlike the tax lists, each instance gets its own empty List&lt;TanqueCombustivelDto&gt;
        /// of the declared element type.
        /// </summary>
        private IEnumerable<TanqueCombustivelDto> _tanques = new List<TanqueCombustivelDto>();

        public virtual IEnumerable<TanqueCombustivelDto> Tanques
        {
            get => _tanques ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.Collections.Generic.IEnumerable`1<MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.TanqueCombustivelDto> MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.ProdutoServicoEmpresaDto::Tanques()' is null.");
            set => _tanques = value ?? throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.Collections.Generic.IEnumerable`1<MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.TanqueCombustivelDto> MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.ProdutoServicoEmpresaDto::Tanques()' to null.");
        }

        private CalculoPrecoCustoDto _calculoPrecoCusto = new CalculoPrecoCustoDtoNull();

        public virtual CalculoPrecoCustoDto CalculoPrecoCusto
        {
            get => _calculoPrecoCusto ?? throw new InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Cadastros.CalculosPrecoCusto.CalculoPrecoCustoDto MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.ProdutoServicoEmpresaDto::CalculoPrecoCusto()' is null.");
            set => _calculoPrecoCusto = value ?? throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Cadastros.CalculosPrecoCusto.CalculoPrecoCustoDto MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.ProdutoServicoEmpresaDto::CalculoPrecoCusto()' to null.");
        }

        /// <summary>
        /// Despite the field name, the stored type is AlteracaoPrecoDto, and it defaults to its
        /// null-object subtype.
        /// </summary>
        private AlteracaoPrecoDto _calculoPrecoVenda = new AlteracaoPrecoDtoNull();

        public virtual AlteracaoPrecoDto CalculoPrecoVenda
        {
            get => _calculoPrecoVenda ?? throw new InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Cadastros.AlteracoesPreco.AlteracaoPrecoDto MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.ProdutoServicoEmpresaDto::CalculoPrecoVenda()' is null.");
            set => _calculoPrecoVenda = value ?? throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Cadastros.AlteracoesPreco.AlteracaoPrecoDto MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.ProdutoServicoEmpresaDto::CalculoPrecoVenda()' to null.");
        }

        public virtual decimal MargemLucroAplicada { get; set; }

        /// <summary>
        /// Markup over cost as a percentage of cost, computed from the current Preco on each read.
        /// For example, a cost of 80 and PrecoVendaVigente of 100 give (100 - 80) * 100 / 80 = 25.
        /// A sale price of 60 against the same cost gives -25.
        /// </summary>
        public virtual decimal PercentualLucro
        {
            get
            {
                // A zero cost would make the division throw DivideByZeroException, so that case
                // returns 0 instead.
                if (!(Preco.Custo.Valor == decimal.Zero))
                {
                    // Multiplying by 100 before dividing keeps the result in decimal arithmetic,
                    // with no intermediate rounding to a fraction first.
                    return (Preco.PrecoVendaVigente - Preco.Custo.Valor) * new decimal(100) / Preco.Custo.Valor;
                }
                return decimal.Zero;
            }
        }

        /// <summary>
        /// Absolute difference between current sale price and cost; with cost 80 and price 100 it
        /// returns 20.
        /// </summary>
        public virtual decimal ValorLucro
        {
            get
            {
                // The same zero-cost guard applies here even though subtraction cannot fail. A
                // price of 50 with cost 0 therefore returns 0, not 50.
                if (!(Preco.Custo.Valor == decimal.Zero))
                {
                    return Preco.PrecoVendaVigente - Preco.Custo.Valor;
                }
                return decimal.Zero;
            }
        }

        private CondicaoEspecialDto _condicaoEspecial = new CondicaoEspecialDtoNull();

        public virtual CondicaoEspecialDto CondicaoEspecial
        {
            get => _condicaoEspecial ?? throw new InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.CondicaoEspecialDto MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.ProdutoServicoEmpresaDto::CondicaoEspecial()' is null.");
            set => _condicaoEspecial = value ?? throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.CondicaoEspecialDto MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.ProdutoServicoEmpresaDto::CondicaoEspecial()' to null.");
        }

        private ImpressoraDto _impressora = new ImpressoraDtoNull();

        public virtual ImpressoraDto Impressora
        {
            get => _impressora ?? throw new InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Cadastros.Grupos.ImpressoraDto MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.ProdutoServicoEmpresaDto::Impressora()' is null.");
            set => _impressora = value ?? throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Cadastros.Grupos.ImpressoraDto MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.ProdutoServicoEmpresaDto::Impressora()' to null.");
        }

        /// <summary>
        /// Defaults to true, like DisponivelApp.
        /// </summary>
        public virtual bool Vendavel { get; set; } = true;

        /// <summary>
        /// Strips the identity of this object and its nested DTOs, leaving the data in place, so
        /// the instance no longer carries the identifiers it held before.
        /// </summary>
        public void LimparId()
        {
            // Id and Versao are inherited members, since neither is declared in this class.
            Id = string.Empty;
            // The new Versao is a TimeSpan whose tick count equals the current local time's ticks,
            // so later resets produce larger values as the clock advances.
            Versao = TimeSpan.FromTicks(DateTime.Now.Ticks);
            // Identifiers held inside ProdutoServico and Preco are cleared too, so the reset is
            // not limited to this object's own Id. Both calls rely on the guarded getters never
            // returning null.
            ProdutoServico.LimparIdentificadores();
            Preco.LimparIdentificadoes();
        }

        /// <summary>
        /// Delegates entirely to ProdutoEmpresa. When that is still the default
        /// ProdutoEmpresaDtoNull, the call goes to that object's implementation.
        /// </summary>
        public void LimparEstoque()
        {
            ProdutoEmpresa.LimparEstoque();
        }

        /// <summary>
        /// The display text is the shared product's Descricao. If that value is null, reading
        /// ToText throws InvalidOperationException instead of returning null.
        /// </summary>
        public override string ToText => ProdutoServico.Descricao ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.ProdutoServicoEmpresaDto::ToText()' is null.");
    }
#nullable restore
}
