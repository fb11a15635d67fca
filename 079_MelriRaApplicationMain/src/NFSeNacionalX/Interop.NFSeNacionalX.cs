/*
 * Declares managed views of a COM component's enums and interfaces, so the application can call
 * the component without a separate interop assembly. The enums carry the exact integers the
 * component expects. IspdListRet exposes a counted collection whose Items call hands back
 * converter objects, and IspdConverterX describes a set of read/write text properties. No
 * interface member has a managed body: the runtime forwards each call to the COM object, through
 * its vtable in declaration order or by DispId through IDispatch.
 */
namespace NFSeNacionalX
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Diagnostics.Tracing;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using System.Security;
    using System.Security.Permissions;


    /// <summary>
    /// The TypeIdentifier scope and name mark this enum for type equivalence, so the runtime
    /// matches it by that pair rather than by the assembly that declares it.
    /// </summary>
    [
    Guid("EF700087-4B60-4701-838B-7F63DB93265D"),
    TypeIdentifier("94b9e0d4-c288-470e-bc08-112c397103a5", "NFSeNacionalX.VersaoManual")]
    public enum VersaoManual : int
    {
        /// <summary>
        /// Values reach the component as 32-bit integers, so renumbering changes what it receives;
        /// default(VersaoManual) is 0, which is v100.
        /// </summary>
        v100 = 0,
        v101 = 1,
    }

    /// <summary>
    /// Numbering starts at 1, so default(Ambiente), for example an unassigned field, is 0 and names
    /// neither member; set a value explicitly before passing it on.
    /// </summary>
    [
    Guid("71FA06CC-31D5-4348-8B4A-859A0CC93107"),
    TypeIdentifier("94b9e0d4-c288-470e-bc08-112c397103a5", "NFSeNacionalX.Ambiente")]
    public enum Ambiente : int
    {
        akHomologacao = 2,
        akProducao = 1,
    }

    /// <summary>
    /// Declaration order, not the DispIds, fixes which vtable slot each member binds to, so the two
    /// members must stay in this order.
    /// </summary>
    [
    ComImport(),
    Guid("7B72D059-409B-4D67-A780-0CA6FA734347"),
    TypeIdentifier]
    public interface IspdListRet
    {

        /// <summary>
        /// Count is a method rather than a property, and its DispId 202 is higher than that of
        /// Items even though it is declared first.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(202)]
        int Count();

        /// <summary>
        /// aIndex is passed by value as a 32-bit integer; the COM interface pointer that comes back
        /// is wrapped in the converter type.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(201)]
        [return: MarshalAs(UnmanagedType.Interface)]
        spdNFSeNacionalRetConverterX Items([In] int aIndex);
    }

    /// <summary>
    /// Each property is a read/write BSTR: getters return a .NET string, and setters copy their
    /// argument in only ([In]), so nothing flows back through a set.
    /// </summary>
    [
    ComImport(),
    Guid("714A79BC-33CE-4075-950B-223089A580B0"),
    TypeIdentifier]
    public interface IspdConverterX
    {

        [DispId(201)]
        string Status
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(201)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(201)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        [DispId(202)]
        string Motivo
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(202)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(202)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        [DispId(203)]
        string CNPJ
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(203)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(203)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        [DispId(204)]
        string InscricaoMunicipal
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(204)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(204)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        [DispId(205)]
        string SerieDps
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(205)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(205)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        [DispId(206)]
        string NumeroDps
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(206)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(206)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        [DispId(208)]
        string ChaveAcessoNFSe
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(208)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(208)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        [DispId(209)]
        string Situacao
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(209)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(209)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        /// <summary>
        /// Dates arrive as plain strings with no DateTime conversion here, so parsing and format
        /// handling are left to callers.
        /// </summary>
        [DispId(210)]
        string DataAutorizacao
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(210)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(210)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        [DispId(211)]
        string DataCancelamento
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(211)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(211)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        [DispId(212)]
        string ChaveCancelamento
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(212)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(212)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        [DispId(214)]
        string XmlImpressao
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(214)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(214)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        /// <summary>
        /// DispIds are not in declaration order: 207 comes after 214, and 213, 215 and 216 are
        /// absent; each number must match the component's dispatch table.
        /// </summary>
        [DispId(207)]
        string DataEmissaoNFSe
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(207)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(207)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        /// <summary>
        /// NumeroNFSe is text, so leading zeros or non-digit characters pass through as the
        /// component supplies them.
        /// </summary>
        [DispId(217)]
        string NumeroNFSe
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(217)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(217)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
    }
}
