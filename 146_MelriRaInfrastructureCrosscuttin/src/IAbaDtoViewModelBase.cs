namespace MelriRa.Infrastructure.Crosscutting.Mvvm
{
    /// <summary>
    /// A tab that writes its values into a DTO passed by reference.
    /// </summary>
    public interface IAbaDtoViewModelBase
    {
        /// <summary>
        /// Recebe a referência do Dto, percorre as diversas viewsModels e preenche os valores do Dto.
        /// </summary>
        T ToDto<T>(ref T dto);
    }
}
