namespace MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.Bancos
{
    /// <summary>
    /// No registration form.
    /// </summary>
    public class FormaCadastramentoDtoNull : FormaCadastramentoDto
    {
    }
}
