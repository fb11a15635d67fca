/*
 * Builds the type 10 line of the accounting-entry transfer file from a CNPJ, a state registration
 * and a reference date. Callers start with Criar, chain ComCnpj, ComInscricaoEstadual and
 * ComDataReferencia, then call ObterLinha to get the fixed-width text.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes;

/// <summary>
/// Classe de construção do Registro10 do arquivo para transferência de lançamentos contábeis.
/// </summary>
public class Registro10 : IRegistro
{
    #region Construtores

    private Registro10()
    {
    }

    private Registro10(
        string cnpj,
        string inscricaoEstadual,
        DateTime dataReferencia
    )
    {
        Cnpj = cnpj;
        InscricaoEstadual = inscricaoEstadual;
        DataReferencia = dataReferencia;
    }

    #endregion

    #region Propriedades

    public string Tipo => "10";

    public string Cnpj { get; protected set; }

    public string InscricaoEstadual { get; protected set; }

    public DateTime DataReferencia { get; set; }

    #endregion

    #region Métodos

    public static Registro10 Criar() => new Registro10();

    /// <summary>
    /// Sets the value on this instance and then returns a new copy from Build, so both the receiver
    /// and the result carry it; the other Com methods follow the same pattern.
    /// </summary>
    public Registro10 ComCnpj(string cnpj)
    {
        Cnpj = cnpj;
        return Build();
    }
    
    public Registro10 ComInscricaoEstadual(string inscricaoEstadual)
    {
        InscricaoEstadual = inscricaoEstadual;
        return Build();
    }
    
    public Registro10 ComDataReferencia(DateTime dataReferencia)
    {
        DataReferencia = dataReferencia;
        return Build();
    }

    public Registro10 Build() => new Registro10(
        Cnpj,
        InscricaoEstadual,
        DataReferencia);

    /// <summary>
    /// Fields are joined with no separator. The fixed widths 2+14+15+219 give 250 characters plus
    /// whatever the date formatter emits, so changing one width shifts every later column.
    /// </summary>
    public string ObterLinha() =>
        $"{Tipo}" +
        $"{Cnpj.FormatarAlfanumerico(14, true, ' ')}" +
        $"{InscricaoEstadual.FormatarAlfanumerico(15, true, ' ')}" +
        $"{DataReferencia.FormatarDataMMAAAA()}" +
        $"{string.Empty.FormatarAlfanumerico(219, true, ' ')}";

    #endregion
}
