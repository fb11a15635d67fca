/*
 * Describes one line item of a business transaction as a plain data carrier: identity and product
 * data, quantity and money amounts, tax detail objects, import costs, responsible people and
 * authorizations. No totals are computed here; whatever fills the object sets each amount as
 * given. Strings start empty and the tax detail properties start as instances of their
 * Null-suffixed types, so a freshly built item has no null members. Every property is virtual, so
 * a subclass can override it.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Auxiliares.Autorizacoes;
using MelriRa.Application.Main.Dto.Cadastros.ReformasTributarias;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal.IsPI;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal.PsISCOFINS;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesMunicipal;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    public class ItemGestaoEmpresarialDto
    {
        public virtual int Numero { get; set; }
        /// <summary>
        /// A new item counts as a Mercadoria unless the caller sets another product type.
        /// </summary>
        public virtual TipoProdutoServico ProdutoServicoTipo { get; set; } = TipoProdutoServico.Mercadoria;
        public virtual int Cfop { get; set; }
        public virtual bool Cancelado { get; set; }
        public virtual string ProdutoServicoCodigoInterno { get; set; } = string.Empty;
        public virtual string ProdutoServicoCodigoBarras { get; set; } = string.Empty;
        public virtual string ProdutoServicoDescricao { get; set; } = string.Empty;
        public virtual string ProdutoServicoUnidade { get; set; } = string.Empty;
        public virtual string NcmNbs { get; set; } = string.Empty;
        public virtual string CodigoEspecificadorSubstituicaoTributaria { get; set; } = string.Empty;

        public virtual string FatorConversaoDescricao { get; set; } = string.Empty;
        /// <summary>
        /// These amounts are independent settable values; nothing here ties TotalBruto,
        /// TotalLiquido or Total to quantity times price, discounts or expenses.
        /// </summary>
        public virtual decimal Quantidade { get; set; }
        public virtual decimal PrecoUnitario { get; set; }
        public virtual decimal TotalDesconto { get; set; }
        public virtual decimal TotalOutrasDespesas { get; set; }
        public virtual decimal TotalBruto { get; set; }
        public virtual decimal TotalLiquido { get; set; }
        public virtual decimal Total { get; set; }
        /// <summary>
        /// Each new item gets its own IPIDtoNull instance rather than null, and the other tax
        /// detail properties below follow the same pattern.
        /// </summary>
        public virtual IPIDto Ipi { get; set; } = new IPIDtoNull();
        public virtual PercentualDto Percentual { get; set; } = new PercentualDtoNull();
        public virtual PercentualReformaTributariaDto PercentualReformaTributaria { get; set; } =
            new PercentualReformaTributariaDtoNull();
        public virtual decimal AliquotaEcf { get; set; }
        public virtual PISCOFINSDto Pis { get; set; } = new PISCOFINSDtoNull();
        public virtual PISCOFINSDto Cofins { get; set; } = new PISCOFINSDtoNull();
        public virtual ISSDto Iss { get; set; } = new ISSDtoNull();
        public virtual decimal ValorBaseCalculoImportacao { get; set; }
        public virtual decimal ValorDespesaAduaneira { get; set; }
        public virtual decimal ValorIof { get; set; }
        public virtual decimal ValorImportacao { get; set; }
        public virtual decimal Frete { get; set; }
        public virtual decimal Seguro { get; set; }
        public virtual string CodigoBeneficioFiscalUf { get; set; } = string.Empty;
        public virtual string VendedorResponsavel { get; set; } = string.Empty;
        public virtual string TecnicoResponsavel { get; set; } = string.Empty;
        public virtual string NumeroPedidoCompra { get; set; } = string.Empty;
        public virtual string NumeroItemPedidoCompra { get; set; } = string.Empty;
        /// <summary>
        /// An empty sequence typed as AutorizacaoDtoNull can be assigned here through IEnumerable
        /// covariance, which needs AutorizacaoDtoNull to be a reference type deriving from
        /// AutorizacaoDto.
        /// </summary>
        public virtual IEnumerable<AutorizacaoDto> Autorizacoes { get; set; } = Enumerable.Empty<AutorizacaoDtoNull>();

    }
}
