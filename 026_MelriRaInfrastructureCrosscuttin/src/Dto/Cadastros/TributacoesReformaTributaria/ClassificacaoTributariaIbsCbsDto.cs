using System.Runtime.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesReformaTributaria
{
    /// <summary>
    /// A tax classification of the IBS/CBS (cClassTrib) by its code, with what the screens show for
    /// it.
    /// </summary>
    [KnownType(typeof(ClassificacaoTributariaIbsCbsDtoNull))]
    public class ClassificacaoTributariaIbsCbsDto : BaseDto
    {
        public virtual int Codigo { get; set; }
        public virtual string Descricao { get; set; } = string.Empty;
        public virtual bool ExibirPercentualRegular { get; set; }
        public virtual bool ExibirValoresDeEstornoDeCredito { get; set; }
    }
}
