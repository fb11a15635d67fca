namespace MelriRa.Infrastructure.Crosscutting.File
{
    /// <summary>
    /// Hands out the IBPT table of the factory set last with SetCurrent.
    /// </summary>
    public static class IBPTFileFactory
    {
        private static IIBPTFileFactory _current;

        public static void SetCurrent(IIBPTFileFactory factory)
        {
            _current = factory;
        }

        public static IIBPTFile Create()
        {
            return _current.Create();
        }
    }
}
