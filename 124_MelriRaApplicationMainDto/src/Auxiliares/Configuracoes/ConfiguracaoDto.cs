/*
 * Gathers every configuration section into one serializable object, each section starting as its
 * own new instance rather than null. It also carries option lists of operation natures, accounts
 * and payment species for choosing values. ConfiguracaoClient stays out of the serialized
 * contract.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.EspeciesPagamento;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Application.Main.Dto.Cadastros.NaturezasOperacao;

using NullGuard;


namespace MelriRa.Application.Main.Dto.Auxiliares.Configuracoes
{
    /// <summary>
    /// Lets DataContractSerializer accept a ConfiguracaoDtoNull wherever a ConfiguracaoDto is
    /// declared.
    /// </summary>
    [KnownType(typeof(ConfiguracaoDtoNull))]
    public class ConfiguracaoDto : EntityDto
    {
        public virtual GeralDto Geral { get; set; } = new GeralDto();
        public virtual FinanceiroDto Financeiro { get; set; } = new FinanceiroDto();
        public virtual EntradaDto Entrada { get; set; } = new EntradaDto();
        public virtual SaidaDto Saida { get; set; } = new SaidaDto();
        public virtual AuxiliarDto Auxiliar { get; set; } = new AuxiliarDto();
        public virtual IndustriaDto Industria { get; set; } = new IndustriaDto();
        public virtual AutoatendimentoRestauranteDto AutoatendimentoRestaurante { get; set; } = new AutoatendimentoRestauranteDto();
        public virtual EcommerceDto Ecommerce { get; set; } = new EcommerceDto();
        public virtual AutomacaoDto Automacao { get; set; } = new AutomacaoDto();

        /// <summary>
        /// Each list is built with the Null element type, which compiles because
        /// IEnumerable&lt;T&gt; is covariant; each starts empty until filled.
        /// </summary>
        public IEnumerable<NaturezaOperacaoDto> OpcoesNaturezaOperacao { get; set; } = new List<NaturezaOperacaoDtoNull>();
        public IEnumerable<ContaDto> OpcoesContas { get; set; } = new List<ContaDtoNull>();
        public IEnumerable<EspeciePagamentoDto> OpcoesEspecies { get; set; } = new List<EspeciePagamentoDtoNull>();

        /// <summary>
        /// Skipped by the data-contract serializer, so it is not sent and stays null on a
        /// deserialized copy.
        /// </summary>
        [IgnoreDataMember]
        public ConfiguracaoClient ConfiguracaoClient { get; set; }
    }
}
