/*
 * Holds a non-null Codigo, empty by default, and registers FrentistaDtoNull as a known data
 * contract type.
 */
using System;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.Pessoas;

[KnownType(typeof(FrentistaDtoNull))]
public class FrentistaDto
{
    private string codigo = string.Empty;

    public virtual string Codigo
    { 
        get => codigo; 
        set 
        { 
            if (value == null) throw new ArgumentNullException(nameof(value));
            codigo = value; 
        } 
    }

    /// <summary>
    /// True only when the runtime type is exactly FrentistaDto, so FrentistaDtoNull or any other
    /// subclass gives false.
    /// </summary>
    public bool IsFrentista => GetType() == typeof(FrentistaDto);
}
