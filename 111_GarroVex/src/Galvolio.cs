namespace GarroVex
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Interop declaration of the control's coclass interface: the control's methods (IGalvolio) and
    /// its events (IGalvolioEvents_Event), created as GalvolioClass.
    /// </summary>
    [ComImport]
    [Guid("158A65BF-12F0-4053-B26D-2BCCE31D3AAD")]
    [CoClass(typeof(GalvolioClass))]
    public interface Galvolio : IGalvolio, IGalvolioEvents_Event
    {
    }
}
