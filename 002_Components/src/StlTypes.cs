/*
 * Declares field-less value types whose only content is a fixed byte size. sizeof and pointer
 * arithmetic over them therefore give the byte counts of the native objects they stand for. Each
 * size must equal its native counterpart, because any offset computed from a wrong size shifts
 * every access after it.
 */
using System.Runtime.InteropServices;

// Layouts of the native STL types that StlWrapper.cs reaches through pointers (32-bit layouts, as its offsets use).
namespace std
{
	/// <summary>
	/// With no fields, Size alone sets what sizeof reports. 4 bytes is one 32-bit pointer or int.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct _Lockit { }
	/// <summary>
	/// Size 1 is the smallest a struct can have, matching the one byte a native empty tag or
	/// allocator type occupies.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 1)] internal struct _Nonscalar_ptr_iterator_tag { }
	[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct _Timevec { }
	[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct vector_uint_iterator { }
	[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct vector_uint { }
	[StructLayout(LayoutKind.Sequential, Size = 1)] internal struct ax { }

	/// <summary>
	/// The nested iterator types only scope their names and add nothing to the outer 12 bytes.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 12)]
	internal struct list_AddRemoveEvent
	{
		[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct iterator { }
		[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct const_iterator { }
	}

	[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct list_wrapper { }
	[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct vector_uint_const_iterator { }
	[StructLayout(LayoutKind.Sequential, Size = 1)] internal struct _Vector_alloc { }
	[StructLayout(LayoutKind.Sequential, Size = 1)] internal struct allocator_AddRemoveEvent { }

	[StructLayout(LayoutKind.Sequential, Size = 1)]
	internal struct _List_nod
	{
		/// <summary>
		/// _Node's 20 bytes belong to the nested type alone and do not enlarge _List_nod.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Size = 20)] internal struct _Node { }
	}

	[StructLayout(LayoutKind.Sequential, Size = 1)] internal struct bd { }
	[StructLayout(LayoutKind.Sequential, Size = 1)] internal struct be { }
	[StructLayout(LayoutKind.Sequential, Size = 1)] internal struct allocator_list_node { }
	[StructLayout(LayoutKind.Sequential, Size = 1)] internal struct allocator_list_node_ptr { }
	[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct bi { }
	[StructLayout(LayoutKind.Sequential, Size = 28)] internal struct _String_val { }
	[StructLayout(LayoutKind.Sequential, Size = 1)] internal struct allocator_char { }
	[StructLayout(LayoutKind.Sequential, Size = 1)] internal struct allocator_uint { }
	[StructLayout(LayoutKind.Sequential, Size = 28)] internal struct basic_string { }
	[StructLayout(LayoutKind.Sequential, Size = 1)] internal struct forward_iterator_tag { }
	[StructLayout(LayoutKind.Sequential, Size = 12)] internal struct logic_error { }
	[StructLayout(LayoutKind.Sequential, Size = 12)] internal struct length_error { }
	[StructLayout(LayoutKind.Sequential, Size = 12)] internal struct out_of_range { }
	[StructLayout(LayoutKind.Sequential, Size = 12)] internal struct runtime_error { }
	[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct locale { }
}

/// <summary>
/// These two are declared outside namespace std, so they are referred to by their bare names.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct _s__ThrowInfo { }
[StructLayout(LayoutKind.Sequential, Size = 12)] internal struct AddRemoveEvent { }
