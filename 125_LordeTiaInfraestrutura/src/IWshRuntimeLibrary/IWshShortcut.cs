/*
 * Declares a COM interop interface for a shortcut object, so managed code can read its full path,
 * get or set its description, target path and working folder, and write it back with Save. Each
 * member is bound by the dispatch id in its DispId attribute, and strings are marshalled as BSTRs.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace IWshRuntimeLibrary
{
	[Guid("F935DC23-1CF0-11D0-ADB9-00C04FD58A0B"), TypeIdentifier]
    [ComImport]
    [DefaultMember("FullName")]
	public interface IWshShortcut
	{
		/// <summary>
		/// FullName, dispatch id 0, is also the default member named by DefaultMember.
		/// </summary>
		[DispId(0)]
		string FullName
		{
            [return: MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(0)]
			get;
		}

		[DispId(1001)]
		string Description
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			[DispId(1001)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1001)]
			[param: MarshalAs(UnmanagedType.BStr), In]
			set;
		}

		[DispId(1005)]
		string TargetPath
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			[DispId(1005)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1005)]
			[param: MarshalAs(UnmanagedType.BStr), In]
			set;
		}

		[DispId(1007)]
		string WorkingDirectory
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			[DispId(1007)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1007)]
			[param: MarshalAs(UnmanagedType.BStr), In]
			set;
		}

		[MethodImpl(MethodImplOptions.InternalCall),DispId(2001)]
		void Save();
	}

}
