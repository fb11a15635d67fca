namespace MelriRa.Infrastructure.Crosscutting.Service
{
    /// <summary>
    /// A fingerprint enrolled under an id: the reader's template and the captured image.
    /// </summary>
    public class TemplateImpressaoDigital
    {
        public TemplateImpressaoDigital(string template, long id, ImpressaoDigital impressaoDigital)
        {
            Template = template;
            Id = id;
            ImpressaoDigital = impressaoDigital;
        }

        public string Template { get; }

        public long Id { get; }

        public ImpressaoDigital ImpressaoDigital { get; }
    }
}
