/*
 * Holds a Codigo and a Descricao that defaults to empty and throws ArgumentNullException on null;
 * KnownType registers GeneroDtoNull for data contract serialization.
 */
using System;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.Pessoas;

[KnownType(typeof(GeneroDtoNull))]
public class GeneroDto
{
    public virtual int Codigo { get; set; } = 0;

    private string descricao = string.Empty;

    public virtual string Descricao
    {
        get => descricao;
        set
        {
            if (value == null) throw new ArgumentNullException(nameof(value));
            descricao = value;
        }
    }
}
