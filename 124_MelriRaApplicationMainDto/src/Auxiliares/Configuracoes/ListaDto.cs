/*
 * Wraps an untyped sequence as a TipoDto value, with a null-object subclass that always reads as
 * empty. The setter rejects null, so Valor is never null.
 */
namespace MelriRa.Application.Main.Dto.Auxiliares.Configuracoes
{
    using MelriRa.Infrastructure.Crosscutting.Extensions;
    using System.Collections;
    using System.Linq;
    using System.Runtime.Serialization;
    using MelriRa.Infrastructure.Crosscutting.Model.Autoatendimentos;
    using MelriRa.Infrastructure.Crosscutting.Model.Rejeicoes;
    /// <summary>
    /// Valor is a non-generic IEnumerable, so a data contract serializer learns the concrete item
    /// and subclass types from these attributes.
    /// </summary>
    [KnownType(typeof(Rejeicao))]
    [KnownType(typeof(EspeciePagamentoVisivel))]
    [KnownType(typeof(ProdutoAutoatendimento))]
    [KnownType(typeof(ListaDtoNull))]
    public class ListaDto : TipoDto
    {
public virtual       IEnumerable       Valor
{
    [return: NotNull]
    get
    {
        return _valor;
    }
    set
    {
        if (value == null)
        {
            throw new System.ArgumentNullException(nameof(value), "Cannot set the value of property '" + nameof(Valor) + "' to null.");
        }

        _valor = value;
    }
}
private IEnumerable        _valor = Enumerable.Empty<object>();
    }

    public class ListaDtoNull : ListaDto
    {
        public override string Titulo
        {
            [return: NotNull]
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Only the getter is overridden; the inherited setter still stores into the base field,
        /// but reads here always return a new empty sequence.
        /// </summary>
        public override IEnumerable Valor
        {
            [return: NotNull]
            get
            {
                return Enumerable.Empty<object>();
            }
        }
    }
}
