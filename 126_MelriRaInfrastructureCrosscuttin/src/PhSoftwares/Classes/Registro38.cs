/*
 * Builds a type 38 record for a credit title of type "00", described as "Duplicata", holding an
 * identifier, due date and amount. Criar and the chained Com methods fill it, each returning a
 * Build copy. ObterLinha then formats the fields and pads with a blank segment.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes;

/// <summary>
///     Registro 38
/// </summary>
public class Registro38 : IRegistro
{
    public string Tipo                 => "38";
    /// <summary>
    /// Constant title type and description. Every type 38 line therefore declares the same kind of
    /// title, and only the identifier, due date and amount vary.
    /// </summary>
    public string TipoTituloCredito    => "00";
    public string DescricaoTipoTitulo  => "Duplicata";
    public string Identificador        { get; protected set; }
    public DateTime Vencimento         { get; protected set; }
    public decimal Valor               { get; protected set; }

    /// <summary>
    /// The only public entry point. Identificador starts as null, Vencimento as DateTime.MinValue
    /// and Valor as 0.
    /// </summary>
    public static Registro38 Criar() => new();

    private Registro38()
    {
    }

    private Registro38(string identificador,
                       DateTime vencimento,
                       decimal valor)
    {
        Identificador     = identificador;
        Vencimento        = vencimento;
        Valor             = valor;
    }

    protected Registro38 Build() => new(Identificador,
                                        Vencimento,
                                        Valor);

    /// <summary>
    /// Like the other Com methods, it writes the value on this instance and returns a new copy from
    /// Build.
    /// </summary>
    public Registro38 ComIdentificador(string identificador)
    {
        Identificador = identificador;
        return Build();
    }

    public Registro38 ComVencimento(DateTime vencimento)
    {
        Vencimento = vencimento;
        return Build();
    }

    public Registro38 ComValor(decimal valor)
    {
        Valor = valor;
        return Build();
    }

    /// <summary>
    /// Field order is fixed: code, title type (2), description (10), identifier (10), due date,
    /// amount (2, 10), then a blank segment of 214. The numbers are the arguments passed to
    /// Formatos.
    /// </summary>
    public string ObterLinha()
    {
        return string.Empty +
               Tipo +
               Formatos.FormatarAlfanumerico(TipoTituloCredito,   2) +
               Formatos.FormatarAlfanumerico(DescricaoTipoTitulo, 10) +
               Formatos.FormatarAlfanumerico(Identificador,       10) +
               Formatos.FormatarDataDDMMAAAA(Vencimento) +
               Formatos.FormatarNumerico(Valor, 2, 10) +
               Formatos.FormatarAlfanumerico(string.Empty, 214);
    }
}
