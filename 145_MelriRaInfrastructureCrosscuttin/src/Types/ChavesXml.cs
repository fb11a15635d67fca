/*
 * Enumerates configuration keys, each tagged with a DescricaoAttribute string. Once C# unescapes
 * the doubled backslashes, that string is a backslash-separated path such as START\LocalArquivos.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Types
{
    /// <summary>
    /// Values are explicit, 0 through 6, so reordering members does not change their numbers.
    /// </summary>
    public enum ChavesXml : int
    {
        [DescricaoAttribute("START\\LocalArquivos")]
        CaminhoArquivos = 0,
        [DescricaoAttribute("START\\LocalArquivosRelatorios")]
        CaminhoArquivosRelatorios = 1,
        [DescricaoAttribute("ECF\\LMFCompleta")]
        LeituraMemoriaFiscalCompleta = 2,
        [DescricaoAttribute("ECF\\MensagemApl1")]
        MensagemAplicacao1 = 3,
        [DescricaoAttribute("ECF\\MensagemApl2")]
        MensagemAplicacao2 = 4,
        [DescricaoAttribute("ECF\\SCU\\Habilitar")]
        HabilitarScu = 5,
        [DescricaoAttribute("ECF\\CF\\TamanhoMinimoDescricao")]
        TamanhoMinimoDescricao = 6
    }
}
