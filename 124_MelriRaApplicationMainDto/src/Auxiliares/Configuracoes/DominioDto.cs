/*
 * Groups four settings for a domain: two text keys, an expiry date-time and a token. Each property
 * is typed with the TextoDto or DataHoraDto wrappers and starts as the matching Null subclass
 * instead of null. Setters throw ArgumentNullException on null, so an unset value shows up as its
 * Null type, never as a null reference.
 */
namespace MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
public class DominioDto
{
    /// <summary>
    /// The initializer runs per instance, so each DominioDto gets its own TextoDtoNull rather than
    /// sharing one default with other instances.
    /// </summary>
    private TextoDto _chaveContador = new TextoDtoNull();
    public TextoDto ChaveContador
    {
        get
        {
            // Both the initializer and the guarded setter keep the field non-null, so this throw
            // can only be hit if the field is set outside this setter.
            return _chaveContador ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.TextoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.DominioDto::ChaveContador()' is null.");
        }
        set
        {
            if (value == null)
            {
                throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.TextoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.DominioDto::ChaveContador()' to null.");
            }
            _chaveContador = value;
        }
    }

    private TextoDto _chaveIntegracao = new TextoDtoNull();
    public TextoDto ChaveIntegracao
    {
        get
        {
            return _chaveIntegracao ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.TextoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.DominioDto::ChaveIntegracao()' is null.");
        }
        set
        {
            if (value == null)
            {
                throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.TextoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.DominioDto::ChaveIntegracao()' to null.");
            }
            _chaveIntegracao = value;
        }
    }

    /// <summary>
    /// The default is a DataHoraDtoNull, whose Valor getter always returns DateTime.MinValue.
    /// Writing Valor on this default still reads MinValue back, so a real expiry appears only after
    /// a new DataHoraDto is assigned to the property.
    /// </summary>
    private DataHoraDto _tempoExpiracao = new DataHoraDtoNull();
    public DataHoraDto TempoExpiracao
    {
        get
        {
            return _tempoExpiracao ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.DataHoraDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.DominioDto::TempoExpiracao()' is null.");
        }
        set
        {
            if (value == null)
            {
                throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.DataHoraDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.DominioDto::TempoExpiracao()' to null.");
            }
            _tempoExpiracao = value;
        }
    }

    /// <summary>
    /// Uses the same guard as the other properties: a null token is refused, so the unset state is
    /// expressed by assigning a TextoDtoNull, not null.
    /// </summary>
    private TextoDto _token = new TextoDtoNull();
    public TextoDto Token
    {
        get
        {
            return _token ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.TextoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.DominioDto::Token()' is null.");
        }
        set
        {
            if (value == null)
            {
                throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.TextoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.DominioDto::Token()' to null.");
            }
            _token = value;
        }
    }
}
