using MelriRa.Application.Main.Dto.Cadastros.Grupos;
using MelriRa.Application.Main.Dto.Cadastros.CalculosPrecoCusto;
using MelriRa.Application.Main.Dto.Cadastros.AlteracoesPreco;
using MelriRa.Application.Main.Dto.Cadastros.Setor;
using MelriRa.Application.Main.Dto.Cadastros.UnidadesMedida;
using System;
using System.Linq;
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Cadastros.NsCMNsBS;

namespace MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos
{
    public class ProdutoServicoEmpresaDtoNull : ProdutoServicoEmpresaDto
    {
        public override string ToText
        {
            get
            {
                return string.Empty;
            }
        }

        public override string Id
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// DateTime.MinValue stands in for "no inclusion date", so date comparisons put this object
        /// before any real record.
        /// </summary>
        public override DateTime DataInclusao
        {
            get
            {
                return DateTime.MinValue;
            }
        }

        public override TimeSpan Versao
        {
            get
            {
                return TimeSpan.Zero;
            }
        }

        /// <summary>
        /// A new ProdutoServicoDtoNull is created on each access, so reference equality between two
        /// reads of this property is false.
        /// </summary>
        public override ProdutoServicoDto ProdutoServico
        {
            get
            {
                return new ProdutoServicoDtoNull();
            }
        }

        public override ProdutoEmpresaDto ProdutoEmpresa
        {
            get
            {
                return new ProdutoEmpresaDtoNull();
            }
        }

        public override ServicoEmpresaDto ServicoEmpresa
        {
            get
            {
                return new ServicoEmpresaDtoNull();
            }
        }
        public override NCMNBSDto NcmNbs
        {
            get
            {
                return new NCMNBSDtoNull();
            }
        }

        public override decimal LimiteDesconto
        {
            get
            {
                return 0;
            }
        }

        public override decimal PercentualComissao
        {
            get
            {
                return 0;
            }
        }

        public override decimal ValorCusto
        {
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// Unlike TributacaoIbsCbs below, this returns a plain new EntityDescricaoDto rather than
        /// EntityDescricaoDtoNull, so a type check against EntityDescricaoDtoNull does not match
        /// this value.
        /// </summary>
        public override EntityDescricaoDto TributacaoFederal
        {
            get
            {
                return new EntityDescricaoDto();
            }
        }

        public override EntityDescricaoDto TributacaoIbsCbs
        {
            get
            {
                return new EntityDescricaoDtoNull();
            }
        }

        /// <summary>
        /// The empty List&lt;UnidadeMedidaDtoNull&gt; is accepted as
        /// IEnumerable&lt;UnidadeMedidaDto&gt; through IEnumerable covariance; it has no elements.
        /// </summary>
        public override IEnumerable<UnidadeMedidaDto> UnidadesMedida
        {
            get
            {
                return new List<UnidadeMedidaDtoNull>();
            }
        }

        public override IEnumerable<EntityDescricaoDto> TributacoesFederais
        {
            get
            {
                return Enumerable.Empty<EntityDescricaoDto>();
            }
        }

        public override IEnumerable<EntityDescricaoDto> TributacoesEstaduais
        {
            get
            {
                return Enumerable.Empty<EntityDescricaoDto>();
            }
        }

        public override IEnumerable<EntityDescricaoDto> TributacoesIbsCbs
        {
            get
            {
                return Enumerable.Empty<EntityDescricaoDto>();
            }
        }

        public override IEnumerable<EntityDescricaoDto> TributacoesIs
        {
            get
            {
                return Enumerable.Empty<EntityDescricaoDto>();
            }
        }

        /// <summary>
        /// As with UnidadesMedida, covariance lets the empty list of SetorDtoNull be returned as
        /// IEnumerable&lt;SetorDto&gt;.
        /// </summary>
        public override IEnumerable<SetorDto> Setores
        {
            get
            {
                return new List<SetorDtoNull>();
            }
        }

        public override IEnumerable<EntityDescricaoDto> TributacoesMunicipais
        {
            get
            {
                return Enumerable.Empty<EntityDescricaoDto>();
            }
        }

        /// <summary>
        /// The returned list is mutable, but a new one is built per read, so anything added to it
        /// is lost on the next access.
        /// </summary>
        public override IEnumerable<TanqueCombustivelDto> Tanques
        {
            get
            {
                return new List<TanqueCombustivelDto>();
            }
        }

        public override CalculoPrecoCustoDto CalculoPrecoCusto
        {
            get
            {
                return new CalculoPrecoCustoDtoNull();
            }
        }

        public override AlteracaoPrecoDto CalculoPrecoVenda
        {
            get
            {
                return new AlteracaoPrecoDtoNull();
            }
        }

        /// <summary>
        /// Zero margin, like LimiteDesconto, PercentualComissao and ValorCusto, keeps arithmetic
        /// over this object from adding anything to totals.
        /// </summary>
        public override decimal MargemLucroAplicada
        {
            get
            {
                return 0;
            }
        }

        public override CondicaoEspecialDto CondicaoEspecial
        {
            get
            {
                return new CondicaoEspecialDtoNull();
            }
        }

        public override ImpressoraDto Impressora
        {
            get
            {
                return new ImpressoraDtoNull();
            }
        }

        public override PrecoDto Preco
        {
            get
            {
                return new PrecoDtoNull();
            }
        }

        public override DateTime DataUltimaAlteracao
        {
            get
            {
                return DateTime.MinValue;
            }
        }

        /// <summary>
        /// The empty product reports true here while Vendavel below reports false, so it counts as
        /// available in the app but not as sellable.
        /// </summary>
        public override Boolean DisponivelApp
        {
            get
            {
                return true;
            }
        }

        public override Boolean Vendavel
        {
            get
            {
                return false;
            }
        }
    }
}
