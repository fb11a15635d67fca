namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.Base
{
    /// <summary>
    /// A text shown to customers, with its default form.
    /// </summary>
    public class Description
    {
        public string Default { get; set; }

        public string details { get; set; }
    }
}
