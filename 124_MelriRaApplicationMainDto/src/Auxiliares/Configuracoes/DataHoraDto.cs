/*
 * Wraps a DateTime as a TipoDto; the KnownType-registered null variant always reads MinValue, even
 * after a set.
 */
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
[KnownType(typeof(DataHoraDtoNull))]
public class DataHoraDto : TipoDto
{
    public virtual System.DateTime Valor { get; set; } = System.DateTime.MinValue;
}

public class DataHoraDtoNull : DataHoraDto
{
    public override System.DateTime Valor => System.DateTime.MinValue;
}
