namespace MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.Classificacoes
{
    /// <summary>
    /// No classification.
    /// </summary>
    public class ClassificacaoDtoNull : ClassificacaoDto
    {
    }
}
