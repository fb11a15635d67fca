/*
 * One report parameter as a title and value pair.
 */
namespace MelriRa.Application.Main.Dto.Auxiliares.Relatorios
{
    public class RelatorioParametroValorDto
    {
        public string Titulo { get; set; }
        public string Valor { get; set; }
    }
}
