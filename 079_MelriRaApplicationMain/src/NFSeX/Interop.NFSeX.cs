/*
 * Declares the COM types of the NFSeX library in the same pattern as NFSeNacionalX. IspdListRet,
 * Ambiente and IspdConverterX reuse the same GUIDs, but the enum's TypeIdentifier scope differs
 * and Items returns spdNFSeRetConverterX. The converter exposes SerieRps, NumeroRps,
 * CodVerificacao, Tipo and Protocolo where the other declares DPS and access-key fields. Calls
 * have no managed body: the runtime forwards them to the COM object through its vtable, in
 * declaration order, or by DispId through IDispatch.
 */
namespace NFSeX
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
    /// Count and Items must keep this order, because declaration order, not DispId, decides the
    /// vtable slot each one calls.
    /// </summary>
    [
    ComImport(),
    Guid("7B72D059-409B-4D67-A780-0CA6FA734347"),
    TypeIdentifier]
    public interface IspdListRet
    {

        [MethodImpl(MethodImplOptions.InternalCall), DispId(202)]
        int Count();

        /// <summary>
        /// aIndex travels by value as a 32-bit integer; the returned COM interface pointer is
        /// wrapped as spdNFSeRetConverterX.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(201)]
        [return: MarshalAs(UnmanagedType.Interface)]
        spdNFSeRetConverterX Items([In] int aIndex);
    }
    /// <summary>
    /// This enum has the same GUID as NFSeNacionalX.Ambiente but a different TypeIdentifier scope,
    /// so the two remain distinct managed types and converting one to the other takes an explicit
    /// cast.
    /// </summary>
    [
    Guid("71FA06CC-31D5-4348-8B4A-859A0CC93107"),
    TypeIdentifier("f29a90ad-4ab6-4315-afaa-b87fff661fbf", "NFSeX.Ambiente")]
    public enum Ambiente : int
    {
        /// <summary>
        /// Values are sent as 32-bit integers, so 2 and 1 must stay as they are; default(Ambiente)
        /// is 0 and names neither environment.
        /// </summary>
        akHomologacao = 2,
        akProducao = 1,
    }

    /// <summary>
    /// Every property is a read/write BSTR: the getter returns a .NET string, and the setter copies
    /// its argument in only ([In]), so nothing flows back through a set.
    /// </summary>
    [
    ComImport(),
    Guid("714A79BC-33CE-4075-950B-223089A580B0"),
    TypeIdentifier]
    public interface IspdConverterX
    {

        /// <summary>
        /// Each accessor repeats the property's DispId, so late-bound get and set reach the same
        /// dispatch member.
        /// </summary>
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
        string SerieRps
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
        string NumeroRps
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
        string CodVerificacao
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
        /// Dates arrive as plain strings; nothing here converts them to DateTime, so callers handle
        /// parsing and format.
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
        /// <summary>
        /// Tipo (213) and Protocolo (215) use DispIds that the NFSeNacionalX interface leaves
        /// unused, and 207 is declared after 215. Keep both the numbers and the order, since the
        /// numbers drive dispatch calls and the order drives vtable slots.
        /// </summary>
        [DispId(213)]
        string Tipo
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(213)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(213)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        /// <summary>
        /// The whole XML text crosses in a single BSTR on each get or set.
        /// </summary>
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
        [DispId(215)]
        string Protocolo
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(215)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(215)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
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
        /// NumeroNFSe is text, so leading zeros or other characters pass through exactly as the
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
