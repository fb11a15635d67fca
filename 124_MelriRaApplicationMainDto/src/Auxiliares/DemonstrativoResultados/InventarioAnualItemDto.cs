/*
 * Holds one item's inventory across a year: an internal code, a description and twelve
 * InventarioMesDto slots, one per month from January to December. The two strings start empty and
 * refuse null, and CodigoInterno and Descricao are virtual so subclasses may replace them. The
 * twelve month fields have no initializer, so each starts null and its getter throws
 * InvalidOperationException until the matching setter has run. Every setter refuses null with
 * ArgumentNullException, so once a month is set it can be replaced but not cleared.
 */
namespace MelriRa.Application.Main.Dto.Auxiliares.DemonstrativoResultados;
public class InventarioAnualItemDto
{
    /// <summary>
    /// Declared without an initializer, unlike the two string fields further down, so this field
    /// and the eleven after it are null from construction.
    /// </summary>
    private InventarioMesDto _inventarioJaneiro;
    private InventarioMesDto _inventarioFevereiro;
    private InventarioMesDto _inventarioMarco;
    private InventarioMesDto _inventarioAbril;
    private InventarioMesDto _inventarioMaio;
    private InventarioMesDto _inventarioJunho;
    private InventarioMesDto _inventarioJulho;
    private InventarioMesDto _inventarioAgosto;
    private InventarioMesDto _inventarioSetembro;
    private InventarioMesDto _inventarioOutubro;
    private InventarioMesDto _inventarioNovembro;
    /// <summary>
    /// Last of the twelve; reading InventarioDezembro before it is assigned throws, as it does for
    /// every month field.
    /// </summary>
    private InventarioMesDto _inventarioDezembro;

    /// <summary>
    /// Virtual, so a subclass may override both accessors, and such an override is not bound by the
    /// null guard below.
    /// </summary>
    public virtual string CodigoInterno
    {
        get
        {
            // Returns the backing field declared after this property. Field initializers run
            // before any accessor can be called, so the field is already empty by then regardless
            // of where it is declared.
            return _codigoInterno ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Auxiliares.DemonstrativoResultados.InventarioAnualItemDto::CodigoInterno()' is null.");
        }
        set
        {
            if (value == null)
            {
                // Throwing before the assignment leaves the previous code untouched, so a failed
                // set does not wipe the value.
                throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Auxiliares.DemonstrativoResultados.InventarioAnualItemDto::CodigoInterno()' to null.");
            }
            _codigoInterno = value;
        }
    }

    /// <summary>
    /// This field and _descricao start as empty strings, so these two values, unlike the months,
    /// can be read straight after construction.
    /// </summary>
    private string _codigoInterno = string.Empty;
    /// <summary>
    /// Virtual like CodigoInterno, with the same empty default and the same null refusal.
    /// </summary>
    public virtual string Descricao
    {
        get
        {
            return _descricao ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Auxiliares.DemonstrativoResultados.InventarioAnualItemDto::Descricao()' is null.");
        }
        set
        {
            if (value == null)
            {
                throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Auxiliares.DemonstrativoResultados.InventarioAnualItemDto::Descricao()' to null.");
            }
            _descricao = value;
        }
    }

    /// <summary>
    /// Empty-string default for Descricao; an item built without a description reads back as an
    /// empty string, not null.
    /// </summary>
    private string _descricao = string.Empty;
    /// <summary>
    /// Worked case: for new InventarioAnualItemDto(), reading InventarioJaneiro throws
    /// InvalidOperationException because _inventarioJaneiro is still null. After InventarioJaneiro
    /// = new InventarioMesDto(), the read returns that instance.
    /// </summary>
    public InventarioMesDto InventarioJaneiro
    {
        get
        {
            // This is the path taken for any month not yet assigned, since nothing in the class
            // gives the month fields a default.
            return _inventarioJaneiro ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.DemonstrativoResultados.InventarioMesDto MelriRa.Application.Main.Dto.Auxiliares.DemonstrativoResultados.InventarioAnualItemDto::InventarioJaneiro()' is null.");
        }
        set
        {
            if (value == null)
            {
                // Null is refused, so a month cannot go back to its unassigned state once set;
                // only another InventarioMesDto can replace it.
                throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.DemonstrativoResultados.InventarioMesDto MelriRa.Application.Main.Dto.Auxiliares.DemonstrativoResultados.InventarioAnualItemDto::InventarioJaneiro()' to null.");
            }
            // The instance is stored as given; the property does not check that its Mes matches
            // January.
            _inventarioJaneiro = value;
        }
    }

    /// <summary>
    /// Follows the same pattern as InventarioJaneiro: null until assigned, throws on read before
    /// that, and refuses null on write.
    /// </summary>
    public InventarioMesDto InventarioFevereiro
    {
        get
        {
            // One unassigned month is enough to make code that reads all twelve in turn fail at
            // that month. For example, with January set and February not, reading the months in
            // order throws on the second read.
            return _inventarioFevereiro ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.DemonstrativoResultados.InventarioMesDto MelriRa.Application.Main.Dto.Auxiliares.DemonstrativoResultados.InventarioAnualItemDto::InventarioFevereiro()' is null.");
        }
        set
        {
            if (value == null)
            {
                throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.DemonstrativoResultados.InventarioMesDto MelriRa.Application.Main.Dto.Auxiliares.DemonstrativoResultados.InventarioAnualItemDto::InventarioFevereiro()' to null.");
            }
            _inventarioFevereiro = value;
        }
    }

    /// <summary>
    /// The months are separate members, not an indexed collection, so code that handles months by
    /// number has to map each number to its property.
    /// </summary>
    public InventarioMesDto InventarioMarco
    {
        get
        {
            return _inventarioMarco ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.DemonstrativoResultados.InventarioMesDto MelriRa.Application.Main.Dto.Auxiliares.DemonstrativoResultados.InventarioAnualItemDto::InventarioMarco()' is null.");
        }
        set
        {
            if (value == null)
            {
                throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.DemonstrativoResultados.InventarioMesDto MelriRa.Application.Main.Dto.Auxiliares.DemonstrativoResultados.InventarioAnualItemDto::InventarioMarco()' to null.");
            }
            // InventarioMesDto is a class, so the reference is stored; later changes made through
            // the caller's object are also seen through this property.
            _inventarioMarco = value;
        }
    }

    /// <summary>
    /// Nothing links the months to one another; April's values are not derived from March's or from
    /// any other month's.
    /// </summary>
    public InventarioMesDto InventarioAbril
    {
        get
        {
            return _inventarioAbril ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.DemonstrativoResultados.InventarioMesDto MelriRa.Application.Main.Dto.Auxiliares.DemonstrativoResultados.InventarioAnualItemDto::InventarioAbril()' is null.");
        }
        set
        {
            if (value == null)
            {
                throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.DemonstrativoResultados.InventarioMesDto MelriRa.Application.Main.Dto.Auxiliares.DemonstrativoResultados.InventarioAnualItemDto::InventarioAbril()' to null.");
            }
            _inventarioAbril = value;
        }
    }

    /// <summary>
    /// Any non-null instance is accepted, including one already held by another item, so two items
    /// can share one month object.
    /// </summary>
    public InventarioMesDto InventarioMaio
    {
        get
        {
            return _inventarioMaio ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.DemonstrativoResultados.InventarioMesDto MelriRa.Application.Main.Dto.Auxiliares.DemonstrativoResultados.InventarioAnualItemDto::InventarioMaio()' is null.");
        }
        set
        {
            if (value == null)
            {
                throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.DemonstrativoResultados.InventarioMesDto MelriRa.Application.Main.Dto.Auxiliares.DemonstrativoResultados.InventarioAnualItemDto::InventarioMaio()' to null.");
            }
            _inventarioMaio = value;
        }
    }

    /// <summary>
    /// When an unassigned read throws, the message text names the property, which shows which month
    /// was missing.
    /// </summary>
    public InventarioMesDto InventarioJunho
    {
        get
        {
            return _inventarioJunho ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.DemonstrativoResultados.InventarioMesDto MelriRa.Application.Main.Dto.Auxiliares.DemonstrativoResultados.InventarioAnualItemDto::InventarioJunho()' is null.");
        }
        set
        {
            if (value == null)
            {
                throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.DemonstrativoResultados.InventarioMesDto MelriRa.Application.Main.Dto.Auxiliares.DemonstrativoResultados.InventarioAnualItemDto::InventarioJunho()' to null.");
            }
            _inventarioJunho = value;
        }
    }

    /// <summary>
    /// July follows the same rule: null until set, then any non-null InventarioMesDto.
    /// </summary>
    public InventarioMesDto InventarioJulho
    {
        get
        {
            return _inventarioJulho ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.DemonstrativoResultados.InventarioMesDto MelriRa.Application.Main.Dto.Auxiliares.DemonstrativoResultados.InventarioAnualItemDto::InventarioJulho()' is null.");
        }
        set
        {
            if (value == null)
            {
                throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.DemonstrativoResultados.InventarioMesDto MelriRa.Application.Main.Dto.Auxiliares.DemonstrativoResultados.InventarioAnualItemDto::InventarioJulho()' to null.");
            }
            _inventarioJulho = value;
        }
    }

    /// <summary>
    /// No month here carries its own year, and this class does not store which year the twelve
    /// slots belong to.
    /// </summary>
    public InventarioMesDto InventarioAgosto
    {
        get
        {
            return _inventarioAgosto ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.DemonstrativoResultados.InventarioMesDto MelriRa.Application.Main.Dto.Auxiliares.DemonstrativoResultados.InventarioAnualItemDto::InventarioAgosto()' is null.");
        }
        set
        {
            if (value == null)
            {
                throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.DemonstrativoResultados.InventarioMesDto MelriRa.Application.Main.Dto.Auxiliares.DemonstrativoResultados.InventarioAnualItemDto::InventarioAgosto()' to null.");
            }
            _inventarioAgosto = value;
        }
    }

    /// <summary>
    /// A set with null throws ArgumentNullException and keeps the earlier value.
    /// </summary>
    public InventarioMesDto InventarioSetembro
    {
        get
        {
            return _inventarioSetembro ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.DemonstrativoResultados.InventarioMesDto MelriRa.Application.Main.Dto.Auxiliares.DemonstrativoResultados.InventarioAnualItemDto::InventarioSetembro()' is null.");
        }
        set
        {
            if (value == null)
            {
                throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.DemonstrativoResultados.InventarioMesDto MelriRa.Application.Main.Dto.Auxiliares.DemonstrativoResultados.InventarioAnualItemDto::InventarioSetembro()' to null.");
            }
            _inventarioSetembro = value;
        }
    }

    public InventarioMesDto InventarioOutubro
    {
        get
        {
            return _inventarioOutubro ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.DemonstrativoResultados.InventarioMesDto MelriRa.Application.Main.Dto.Auxiliares.DemonstrativoResultados.InventarioAnualItemDto::InventarioOutubro()' is null.");
        }
        set
        {
            if (value == null)
            {
                throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.DemonstrativoResultados.InventarioMesDto MelriRa.Application.Main.Dto.Auxiliares.DemonstrativoResultados.InventarioAnualItemDto::InventarioOutubro()' to null.");
            }
            _inventarioOutubro = value;
        }
    }

    public InventarioMesDto InventarioNovembro
    {
        get
        {
            return _inventarioNovembro ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.DemonstrativoResultados.InventarioMesDto MelriRa.Application.Main.Dto.Auxiliares.DemonstrativoResultados.InventarioAnualItemDto::InventarioNovembro()' is null.");
        }
        set
        {
            if (value == null)
            {
                throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.DemonstrativoResultados.InventarioMesDto MelriRa.Application.Main.Dto.Auxiliares.DemonstrativoResultados.InventarioAnualItemDto::InventarioNovembro()' to null.");
            }
            _inventarioNovembro = value;
        }
    }

    /// <summary>
    /// December closes the year; once all twelve months are assigned, every getter in the class
    /// returns without throwing.
    /// </summary>
    public InventarioMesDto InventarioDezembro
    {
        get
        {
            return _inventarioDezembro ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.DemonstrativoResultados.InventarioMesDto MelriRa.Application.Main.Dto.Auxiliares.DemonstrativoResultados.InventarioAnualItemDto::InventarioDezembro()' is null.");
        }
        set
        {
            if (value == null)
            {
                throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.DemonstrativoResultados.InventarioMesDto MelriRa.Application.Main.Dto.Auxiliares.DemonstrativoResultados.InventarioAnualItemDto::InventarioDezembro()' to null.");
            }
            _inventarioDezembro = value;
        }
    }
}
