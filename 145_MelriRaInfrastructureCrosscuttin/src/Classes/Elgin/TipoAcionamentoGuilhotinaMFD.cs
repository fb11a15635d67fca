namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes.Elgin
{
    /// <summary>
    /// The kinds of cut Elgin_AcionaGuilhotinaMFD takes, as the int it is passed.
    /// </summary>
    public static class TipoAcionamentoGuilhotinaMFD
    {
        public const int CorteParcialFimDocumento = 1;
    }
}
