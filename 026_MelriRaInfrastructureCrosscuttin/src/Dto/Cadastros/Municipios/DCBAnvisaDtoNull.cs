namespace MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.Municipios
{
    /// <summary>
    /// No common name.
    /// </summary>
    public class DCBAnvisaDtoNull : DCBAnvisaDto
    {
    }
}
