/*
 * Holds the inputs for a quick change as a plain data carrier: a field to search by, a field to
 * change to, selected product or service ids, units of measure, accounts and an origin option.
 * Each reference property is backed by an explicit field that starts non-null, so a fresh instance
 * yields no nulls until a setter stores one.
 */
namespace MelriRa.Application.Main.Dto.Auxiliares.AlteracoesRapidas
{
    using MelriRa.Application.Main.Dto.Cadastros.UnidadesMedida;
    using MelriRa.Application.Main.Dto.Financeiros.Contas;
    using MelriRa.Infrastructure.Crosscutting.Enum.AlteracoesRapidas.OrigensAlteracoesRapidas;
    using System.Collections.Generic;
    using System.Linq;

    public class AlteracaoRapidaDto : EntityBaseDto
    {
        private CampoDto _pesquisarPor = new CampoDto();
        public CampoDto PesquisarPor 
        { 
            get
            { 
                return this._pesquisarPor; 
            }
            set
            {
                this._pesquisarPor = value;
            }
        }

        private CampoDto _alterarPara = new CampoDto();
        public CampoDto AlterarPara
        {
            get
            {
                return this._alterarPara;
            }
            set
            {
                this._alterarPara = value;
            }
        }

        /// <summary>
        /// Starts empty, and the setter stores the given sequence reference as it is.
        /// </summary>
        private IEnumerable<string> _idsProdutosServicosSelecionados = Enumerable.Empty<string>();
        public IEnumerable<string> IdsProdutosServicosSelecionados
        {
            get
            {
                return this._idsProdutosServicosSelecionados;
            }
            set
            {
                this._idsProdutosServicosSelecionados = value;
            }
        }

        /// <summary>
        /// The empty default is typed as the Null subtype and converts to the base element type
        /// through IEnumerable covariance.
        /// </summary>
        private IEnumerable<UnidadeMedidaDto> _unidadesMedida = Enumerable.Empty<UnidadeMedidaDtoNull>();
        public IEnumerable<UnidadeMedidaDto> UnidadesMedida
        {
            get
            {
                return this._unidadesMedida;
            }
            set
            {
                this._unidadesMedida = value;
            }
        }

        /// <summary>
        /// This is the backing field for Contas despite its name, and it starts as an empty
        /// sequence.
        /// </summary>
        private IEnumerable<ContaDto> _contasPagar = Enumerable.Empty<ContaDto>();
        public IEnumerable<ContaDto> Contas
        {
            get
            {
                return this._contasPagar;
            }
            set
            {
                this._contasPagar = value;
            }
        }

        public OpcaoOrigemDadosAlteracaoRapida Origem { get; set; } = OpcaoOrigemDadosAlteracaoRapida.NcmNaoEncontradoValor103;
    }
}
