using System.Runtime.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.Classificacoes
{
    /// <summary>
    /// A classification a person's record carries, by its code and name.
    /// </summary>
    [KnownType(typeof(ClassificacaoDtoNull))]
    public class ClassificacaoDto : BaseDto
    {
        public virtual int Codigo { get; set; }
        public virtual string Descricao { get; set; } = string.Empty;
    }
}
