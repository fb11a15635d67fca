namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// Page layout of the transport document printout (tpImp): 1 portrait, 2 landscape.
    /// </summary>
    public enum OrientacaoFolha
    {
        Retrato = 1,
        Paisagem = 2,
        DocumentoAuxiliarCte = 0
    }
}
