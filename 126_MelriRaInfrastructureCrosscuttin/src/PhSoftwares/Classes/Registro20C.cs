/*
 * Builds the type 20C line, which holds a standardized description and a complementary
 * description. It follows the same Criar, Com and ObterLinha flow as the other record classes, and
 * each Com call returns a fresh copy.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes;

/// <summary>
/// Classe de construção do Registro20C do arquivo para transferência de lançamentos contábeis.
/// </summary>
public class Registro20C : IRegistro
{
    #region Construtores

    private Registro20C()
    {
    }

    private Registro20C
    (
        string descricaopadronizada,
        string descricaocomplementar
    )
    {
        DescricaoPadronizada = descricaopadronizada;
        DescricaoComplementar = descricaocomplementar;
    }

    #endregion

    #region Propriedades

    public string Tipo => "20C";

    public string DescricaoPadronizada { get; protected set; }

    public string DescricaoComplementar { get; protected set; }

    #endregion

    #region Métodos

    public static Registro20C Criar() => new Registro20C();

    /// <summary>
    /// Copies both descriptions into a new instance. It is protected, so outside code reaches it
    /// only through the Com methods.
    /// </summary>
    protected Registro20C Build() => new Registro20C(
        DescricaoPadronizada,
        DescricaoComplementar
    );

    public Registro20C ComDescricaoPadronizada(string descricaopadronizada)
    {
        DescricaoPadronizada = descricaopadronizada;
        return Build();
    }

    public Registro20C ComDescricaoComplementar(string descricaocomplementar)
    {
        DescricaoComplementar = descricaocomplementar;
        return Build();
    }

    /// <summary>
    /// The widths 3+70+120+63 add up to 256 characters, and the tag "20C" takes three of them.
    /// </summary>
    public string ObterLinha() =>
        $"{Tipo}" +
        $"{DescricaoPadronizada.FormatarAlfanumerico(70, true, ' ')}" +
        $"{DescricaoComplementar.FormatarAlfanumerico(120, true, ' ')}" +
        $"{string.Empty.FormatarAlfanumerico(63, true, ' ')}";

    #endregion
}
