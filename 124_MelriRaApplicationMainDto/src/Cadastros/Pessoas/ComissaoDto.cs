/*
 * Holds a Codigo and a Descricao that starts empty and throws ArgumentNullException when set to
 * null.
 */
using System;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.Pessoas;

/// <summary>
/// KnownType lets data contract serialization accept a ComissaoDtoNull wherever a ComissaoDto is
/// declared.
/// </summary>
[KnownType(typeof(ComissaoDtoNull))]
public class ComissaoDto
{
    public virtual int Codigo { get; set; }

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
