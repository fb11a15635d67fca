namespace MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.Municipios
{
    /// <summary>
    /// No city.
    /// </summary>
    public class MunicipioDtoNull : MunicipioDto
    {
    }
}
