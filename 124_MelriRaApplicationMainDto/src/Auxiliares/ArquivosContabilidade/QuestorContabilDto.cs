/*
 * An empty DTO and an empty Null subclass, registered as its serializer known type.
 */
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Auxiliares.ArquivosContabilidade
{
	[KnownType(typeof(QuestorContabilDtoNull))]
	public class QuestorContabilDto
    {
    }

    public class QuestorContabilDtoNull : QuestorContabilDto
    {
    }
}
