/*
 * Holds ten configuration values, each exposed as a property over its own backing field, hcm
 * through hcv, and each guarded against null in both directions. Setters reject null with
 * ArgumentNullException before touching the field. Getters throw InvalidOperationException when
 * the field is still null. So callers always get an object back, never null. The catch is that
 * every property must be assigned a non-null value before it is first read, unless its field
 * already holds one.
 */
namespace MelriRa.Application.Main.Dto.Auxiliares.Configuracoes
{
public partial class SaidaDto
{
/// <summary>
/// The first of ten properties built the same way. Its BoleanoDto value is stored in hcm.
/// </summary>
public BoleanoDto ImprimirParcelamentoDavDavOs
{
    get
    {
        // The `?? throw` returns hcm when it is set. It fails on read only while hcm is null, so a
        // half-filled instance shows up at the first read of this property, not later at a use of
        // a null value.
        return hcm ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::ImprimirParcelamentoDavDavOs()' is null.");
    }
    set
    {
        // The check runs before the assignment, so a rejected null leaves hcm as it was. The
        // exception names "value", the setter's implicit parameter.
        if (value == null)
        {
            throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::ImprimirParcelamentoDavDavOs()' to null.");
        }
        hcm = value;
    }
}
/// <summary>
/// Same guard pattern, backed by hcn. Reading ImprimirMarca on an instance where hcn was never
/// assigned throws, even if the neighbouring properties are set.
/// </summary>
public BoleanoDto ImprimirMarca
{
    get
    {
        return hcn ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::ImprimirMarca()' is null.");
    }
    set
    {
        if (value == null)
        {
            throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::ImprimirMarca()' to null.");
        }
        hcn = value;
    }
}
/// <summary>
/// Unlike its BoleanoDto neighbours, this property holds a ComboBoxDto in hco. The null rules are
/// the same.
/// </summary>
public ComboBoxDto ModalidadeFretePadraoMobile
{
    get
    {
        return hco ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.ComboBoxDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::ModalidadeFretePadraoMobile()' is null.");
    }
    set
    {
        if (value == null)
        {
            throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.ComboBoxDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::ModalidadeFretePadraoMobile()' to null.");
        }
        hco = value;
    }
}
/// <summary>
/// Holds a SelecaoDto in hcp. The guard only checks for null, so whatever is inside the SelecaoDto
/// is accepted as it stands.
/// </summary>
public SelecaoDto TransportadoraPadraoMobile
{
    get
    {
        return hcp ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SelecaoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::TransportadoraPadraoMobile()' is null.");
    }
    set
    {
        if (value == null)
        {
            throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SelecaoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::TransportadoraPadraoMobile()' to null.");
        }
        hcp = value;
    }
}
/// <summary>
/// Backed by hcq. As with the other properties, only the reference is checked, never the state of
/// the BoleanoDto it points to.
/// </summary>
public BoleanoDto MostrarSomenteItensComQuantidadeSaldoPositiva
{
    get
    {
        return hcq ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::MostrarSomenteItensComQuantidadeSaldoPositiva()' is null.");
    }
    set
    {
        if (value == null)
        {
            throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::MostrarSomenteItensComQuantidadeSaldoPositiva()' to null.");
        }
        hcq = value;
    }
}
/// <summary>
/// Backed by hcr. Each property guards only its own field, so a failed set here leaves the other
/// nine untouched.
/// </summary>
public BoleanoDto ImprimirPreferencialmenteNomeFantasia
{
    get
    {
        return hcr ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::ImprimirPreferencialmenteNomeFantasia()' is null.");
    }
    set
    {
        if (value == null)
        {
            throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::ImprimirPreferencialmenteNomeFantasia()' to null.");
        }
        hcr = value;
    }
}
/// <summary>
/// The second SelecaoDto property, stored in hcs.
/// </summary>
public SelecaoDto ModeloEmailNotaFiscalEletronicaTransportadora
{
    get
    {
        // For example, if hcs has never been assigned, reading
        // ModeloEmailNotaFiscalEletronicaTransportadora throws InvalidOperationException instead
        // of returning null.
        return hcs ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SelecaoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::ModeloEmailNotaFiscalEletronicaTransportadora()' is null.");
    }
    set
    {
        if (value == null)
        {
            throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SelecaoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::ModeloEmailNotaFiscalEletronicaTransportadora()' to null.");
        }
        hcs = value;
    }
}
/// <summary>
/// Backed by hct. Both error messages carry the full property signature, so the property that
/// failed can be named from the exception text alone.
/// </summary>
public BoleanoDto ExibirTotalBrutoNosImpressos
{
    get
    {
        return hct ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::ExibirTotalBrutoNosImpressos()' is null.");
    }
    set
    {
        if (value == null)
        {
            throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::ExibirTotalBrutoNosImpressos()' to null.");
        }
        hct = value;
    }
}
/// <summary>
/// Backed by hcu. Setting the same instance twice is allowed; the second assignment simply stores
/// the reference again.
/// </summary>
public BoleanoDto SolicitarCompartilhamentoWhatsApp
{
    get
    {
        return hcu ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::SolicitarCompartilhamentoWhatsApp()' is null.");
    }
    set
    {
        if (value == null)
        {
            throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::SolicitarCompartilhamentoWhatsApp()' to null.");
        }
        hcu = value;
    }
}
/// <summary>
/// The last guarded property, backed by hcv.
/// </summary>
public BoleanoDto UtilizarFuncionalidadeSegmentacaoItensOrcamento
{
    get
    {
        return hcv ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::UtilizarFuncionalidadeSegmentacaoItensOrcamento()' is null.");
    }
    set
    {
        if (value == null)
        {
            throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::UtilizarFuncionalidadeSegmentacaoItensOrcamento()' to null.");
        }
        // hcv is only reached when value is non-null, which keeps the rule that none of the ten
        // fields is ever set to null through these setters.
        hcv = value;
    }
}
}
}
