namespace MelriRa.Application.Main.Dto.Auxiliares.Turnos
{
}
