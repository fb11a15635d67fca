/*
 * Holds a Codigo and a Descricao that starts empty and rejects null; KnownType registers
 * TipoDocumentoPrescritorDtoNull for data contract serialization.
 */
using System;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.Pessoas;

[KnownType(typeof(TipoDocumentoPrescritorDtoNull))]
public class TipoDocumentoPrescritorDto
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
