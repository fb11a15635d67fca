/// <summary>
/// Classe <see cref="EcfMensagemPromocional">EcfMensagemPromocional</see>.
/// </summary>
using MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes;

/// <summary>
/// Classe EcfMensagemPromocional.
/// </summary>
public class EcfMensagemPromocional : IEcfMensagemPromocional
{
    /// <summary>
    /// Texto promocional a ser impresso pela impressora.
    /// </summary>
    private string _texto;

    /// <summary>
    /// Propriedade que indica se o texo será impresso em negrito.
    /// </summary>
    private bool _negrito;

    /// <summary>
    /// Se informado o texto será impresso em itens separados.
    /// </summary>
    private bool _quebrarLinha;

    /// <summary>
    /// Texto promocional a ser impresso pela impressora.
    /// </summary>
    public string Texto
    {
        // The constructor sets this to empty rather than null, but the setter accepts null and
        // stores it as given.
        get { return _texto; }
        set { _texto = value; }
    }

    /// <summary>
    /// Propriedade que indica se o texo será impresso em negrito.
    /// </summary>
    public bool Negrito
    {
        get { return _negrito; }
        set { _negrito = value; }
    }

    /// <summary>
    /// Se informado o texto será impresso em itens separados.
    /// </summary>
    public bool QuebrarLinha
    {
        // Only stored here; the splitting into separate items happens wherever the message is
        // printed.
        get { return _quebrarLinha; }
        set { _quebrarLinha = value; }
    }

    /// <summary>
    /// Costrutor da classe.
    /// </summary>
    public EcfMensagemPromocional()
    {
        // Starts as an empty, plain, single-item message so callers only set what they need.
        Texto = string.Empty;
        Negrito = false;
        QuebrarLinha = false;
    }
}
