/*
 * Carries a bank and the option lists its bank slip screens choose from, as plain settable
 * properties. Every collection starts as an empty List, so a new BancoDto can be enumerated
 * without null checks, though a setter may still store null. KnownType lets a serializer accept
 * the empty BancoDtoNull subclass in place of this type.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.Bancos
{
    /// <summary>
    /// A bank as the screens carry it: its code, check digit and name, whether the system issues
    /// its bank slips and the options its slips offer.
    /// </summary>
    [KnownType(typeof(BancoDtoNull))]
    public class BancoDto : BaseDto
    {
        public virtual int Codigo { get; set; }
        public virtual int Digito { get; set; }
        public virtual string Descricao { get; set; } = string.Empty;
        /// <summary>
        /// PermiteEmitirBoleto and MarcadoEmitirBoleto are separate flags, and nothing here makes
        /// the second depend on the first.
        /// </summary>
        public virtual bool PermiteEmitirBoleto { get; set; }
        public virtual bool MarcadoEmitirBoleto { get; set; }
        public virtual IEnumerable<CarteiraDto> Carteiras { get; set; } = new List<CarteiraDto>();
        public virtual IEnumerable<EspecieTituloDto> EspeciesTitulo { get; set; } = new List<EspecieTituloDto>();
        public virtual IEnumerable<FormaCadastramentoDto> FormasCadastramento { get; set; } = new List<FormaCadastramentoDto>();
        public virtual IEnumerable<InstrucaoDto> Instrucoes { get; set; } = new List<InstrucaoDto>();
        /// <summary>
        /// The property name keeps the Dto suffix, so anything that matches by property name must
        /// use LayoutsArquivoRemessaRetornoDto.
        /// </summary>
        public virtual IEnumerable<LayoutArquivoRemessaRetornoDto> LayoutsArquivoRemessaRetornoDto { get; set; } = new List<LayoutArquivoRemessaRetornoDto>();
        public virtual IEnumerable<SolucaoDto> Solucoes { get; set; } = new List<SolucaoDto>();
        public virtual IEnumerable<TipoCobrancaDto> TiposCobranca { get; set; } = new List<TipoCobrancaDto>();
        public virtual IEnumerable<TipoDistribuicaoDto> TiposDistribuicao { get; set; } = new List<TipoDistribuicaoDto>();
        public virtual IEnumerable<TipoEmissaoDto> TiposEmissao { get; set; } = new List<TipoEmissaoDto>();
        public virtual IEnumerable<TipoTransmissaoDto> TiposTransmissao { get; set; } = new List<TipoTransmissaoDto>();
    }
}
