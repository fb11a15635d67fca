/*
 * Stores the credentials and behaviour flags for an Ifood integration: merchant and user
 * identifiers, an authorization code verifier, an access token with its refresh token and expiry,
 * and three yes/no switches. Text values use TextoDto, the expiry uses DataHoraDto and the
 * switches use BoleanoDto. Each field starts as the matching Null subclass, and each setter throws
 * ArgumentNullException on null. The class holds data only: nothing here checks the expiry,
 * refreshes the token or ties one property to another.
 */
namespace MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
public class IfoodDto
{
    /// <summary>
    /// Each new IfoodDto gets its own TextoDtoNull here, as does every field below. An unconfigured
    /// merchant is therefore told apart by type rather than by null.
    /// </summary>
    private TextoDto _merchantId = new TextoDtoNull();
    public TextoDto MerchantId
    {
        get
        {
            // The getters throw InvalidOperationException on a null field. With the initializer
            // and the guarded setter in place, this class's own members never take that path.
            return _merchantId ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.TextoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.IfoodDto::MerchantId()' is null.");
        }
        set
        {
            if (value == null)
            {
                throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.TextoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.IfoodDto::MerchantId()' to null.");
            }
            _merchantId = value;
        }
    }

    /// <summary>
    /// The setter checks only for a null reference; the content of the TextoDto is not inspected.
    /// </summary>
    private TextoDto _userCode = new TextoDtoNull();
    public TextoDto UserCode
    {
        get
        {
            return _userCode ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.TextoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.IfoodDto::UserCode()' is null.");
        }
        set
        {
            if (value == null)
            {
                throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.TextoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.IfoodDto::UserCode()' to null.");
            }
            _userCode = value;
        }
    }

    /// <summary>
    /// Kept beside UserCode and the tokens but not tied to them by any code here; setting one
    /// leaves the others unchanged.
    /// </summary>
    private TextoDto _authorizationCodeVerifier = new TextoDtoNull();
    public TextoDto AuthorizationCodeVerifier
    {
        get
        {
            return _authorizationCodeVerifier ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.TextoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.IfoodDto::AuthorizationCodeVerifier()' is null.");
        }
        set
        {
            if (value == null)
            {
                throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.TextoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.IfoodDto::AuthorizationCodeVerifier()' to null.");
            }
            _authorizationCodeVerifier = value;
        }
    }

    /// <summary>
    /// Setting a new access token leaves AccessTokenExpirationTime and RefreshToken as they were;
    /// the three change only through separate assignments.
    /// </summary>
    private TextoDto _accessToken = new TextoDtoNull();
    public TextoDto AccessToken
    {
        get
        {
            return _accessToken ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.TextoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.IfoodDto::AccessToken()' is null.");
        }
        set
        {
            if (value == null)
            {
                throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.TextoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.IfoodDto::AccessToken()' to null.");
            }
            _accessToken = value;
        }
    }

    /// <summary>
    /// Held separately from AccessToken, so assigning a TextoDtoNull to the access token leaves the
    /// refresh token in place.
    /// </summary>
    private TextoDto _refreshToken = new TextoDtoNull();
    public TextoDto RefreshToken
    {
        get
        {
            return _refreshToken ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.TextoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.IfoodDto::RefreshToken()' is null.");
        }
        set
        {
            if (value == null)
            {
                throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.TextoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.IfoodDto::RefreshToken()' to null.");
            }
            _refreshToken = value;
        }
    }

    /// <summary>
    /// Defaults to a DataHoraDtoNull, whose Valor reads DateTime.MinValue even after being written.
    /// For example, writing Valor on the default and reading it back still gives MinValue, so a
    /// comparison such as Valor &gt; now stays false until a real DataHoraDto is assigned.
    /// </summary>
    private DataHoraDto _accessTokenExpirationTime = new DataHoraDtoNull();
    public DataHoraDto AccessTokenExpirationTime
    {
        get
        {
            // The initializer and the setter keep the field set, so the throw is reachable only if
            // the field becomes null without going through this setter.
            return _accessTokenExpirationTime ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.DataHoraDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.IfoodDto::AccessTokenExpirationTime()' is null.");
        }
        set
        {
            if (value == null)
            {
                throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.DataHoraDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.IfoodDto::AccessTokenExpirationTime()' to null.");
            }
            _accessTokenExpirationTime = value;
        }
    }

    /// <summary>
    /// The three switches start as BoleanoDtoNull instances, so an unset switch differs by type
    /// from one that was assigned a plain BoleanoDto.
    /// </summary>
    private BoleanoDto _confirmarAutomaticamente = new BoleanoDtoNull();
    public BoleanoDto ConfirmarAutomaticamente
    {
        get
        {
            return _confirmarAutomaticamente ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.IfoodDto::ConfirmarAutomaticamente()' is null.");
        }
        set
        {
            if (value == null)
            {
                throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.IfoodDto::ConfirmarAutomaticamente()' to null.");
            }
            _confirmarAutomaticamente = value;
        }
    }

    /// <summary>
    /// Independent of ConfirmarAutomaticamente in this class; nothing here requires one to be set
    /// for the other to hold a value.
    /// </summary>
    private BoleanoDto _imprimirAoConfirmar = new BoleanoDtoNull();
    public BoleanoDto ImprimirAoConfirmar
    {
        get
        {
            return _imprimirAoConfirmar ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.IfoodDto::ImprimirAoConfirmar()' is null.");
        }
        set
        {
            if (value == null)
            {
                throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.IfoodDto::ImprimirAoConfirmar()' to null.");
            }
            _imprimirAoConfirmar = value;
        }
    }

    /// <summary>
    /// Assigning null throws ArgumentNullException before the store, so the previous value stays in
    /// place.
    /// </summary>
    private BoleanoDto _isRestaurante = new BoleanoDtoNull();
    public BoleanoDto IsRestaurante
    {
        get
        {
            return _isRestaurante ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.IfoodDto::IsRestaurante()' is null.");
        }
        set
        {
            if (value == null)
            {
                throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.IfoodDto::IsRestaurante()' to null.");
            }
            _isRestaurante = value;
        }
    }
}
