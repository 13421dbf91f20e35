/*
 * Builds native shape, morph-shape, text and fill-style records through an SWFBuilder from
 * System.Drawing geometry and chart settings, and holds the small container routines that support
 * this code. Those routines handle vectors of uint, linked lists of AddRemoveEvent, locale and
 * _Timevec assignment by reading and writing fixed byte offsets of the native layouts. The shape
 * wrappers normalise rectangles, build an SwfPath, create native colour and fill objects and pass
 * them to CreateShape or CreateMorphShape. PlaceObject and SetPlacedObjectAlpha then put the
 * resulting characters on depths in frames. Text is measured in twips by MeasureText, and
 * CreateNativeStr turns strings into zero-terminated byte buffers, which CreateText frees after
 * use.
 */
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;
using Dalrivex.Charting;
using Dalrivex.Charting.Components.Interop;

internal partial class Module
{
	#region Native methods

	/// <summary>
	/// No declaration in this region has a C# body. MethodImplOptions.Unmanaged marks each one as
	/// implemented in native code, and PreserveSig keeps each signature exactly as written.
	/// SuppressUnmanagedCodeSecurity lifts the per-call stack walk for unmanaged-code permission on
	/// runtimes that perform it.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void char_traits_assign(sbyte* left, sbyte* right);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe uint char_traits_length(sbyte* text);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe sbyte* char_traits_copy(sbyte* destination, sbyte* source, uint count);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe sbyte* char_traits_move(sbyte* destination, sbyte* source, uint count);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void* @new(uint size, void* where);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void delete(void* pointer, void* where);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SpecialName]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe std.bi* std_bi_copy_constructor(std.bi* e, std.bi* source);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void std_Lockit_destructor(std._Lockit* e);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SpecialName]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe std._Lockit* std_Lockit_constructor(std._Lockit* e, int _Kind);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void __CxxUnregisterExceptionObject(void* p0, int p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int __CxxRegisterExceptionObject(void* p0, void* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int __CxxQueryExceptionSize();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int __CxxDetectRethrow(void* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe uint std_string_size(std.basic_string* e);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe sbyte* std_string_c_str(std.basic_string* e);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SpecialName]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe std.allocator_char* std_allocator_char_constructor(std.allocator_char* e);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SpecialName]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe std.allocator_char* std_allocator_char_constructor(std.allocator_char* e, std.allocator_char* source);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe sbyte* std_string_Myptr(std.basic_string* e);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void std_allocator_char_deallocate(std.allocator_char* e, sbyte* _Ptr, uint _Count);

	/// <summary>
	/// The native result is one byte wide, so U1 marshalling reads a single byte as the bool
	/// instead of the four-byte default. The same attribute on the other bool-returning
	/// declarations below works the same way.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	public static extern unsafe bool std_string_Inside(std.basic_string* e, sbyte* _Ptr);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe uint std_allocator_char_max_size(std.allocator_char* e);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SpecialName]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe std._String_val* std_String_val_constructor(std._String_val* e, std.allocator_char* _Al);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void std_string_Eos(std.basic_string* e, uint _Newsize);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe uint std_string_max_size(std.basic_string* e);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe sbyte* std_allocator_char_allocate(std.allocator_char* e, uint _Count, void* hint);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void _CxxThrowException(void* p0, _s__ThrowInfo* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void FSWFBuilder_scalar_destructor(SWFBuilder* e, int flags);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void FSWFBuilder_deleteText(SWFBuilder* e, FDTDefineText2* text, int p2, int p3, int p4, int p5, int p6);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int FSWFBuilder_getFontPtr(SWFBuilder* e, int p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	public static extern unsafe bool FSWFBuilder_bounds(SWFBuilder* e, sbyte* p1, int p2, int p3, int p4);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void std_string_Tidy(std.basic_string* e, bool _Built);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void std_string_Copy(std.basic_string* e, uint p1, uint p2);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void std_string_destructor(std.basic_string* e);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	public static extern unsafe bool std_string_Grow(std.basic_string* e, uint _Newsize, bool _Trim);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void std_logic_error_destructor(std.logic_error* e);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe sbyte* std_logic_error_what(std.logic_error* e);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe sbyte* std_string_data(std.basic_string* e);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void* std_logic_error_deleting_destructor(std.logic_error* e, uint flags);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void std_runtime_error_destructor(std.runtime_error* e);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe sbyte* std_runtime_error_what(std.runtime_error* e);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void* std_runtime_error_deleting_destructor(std.runtime_error* e, uint flags);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe std.basic_string* std_string_erase(std.basic_string* e, uint _Off, uint _Count);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe std.basic_string* std_string_assign(std.basic_string* e, std.basic_string* _Right, uint _Roff, uint _Count);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe std.basic_string* std_string_assign(std.basic_string* e, sbyte* _Ptr, uint _Count);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SpecialName]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe std.basic_string* std_string_constructor(std.basic_string* e, std.basic_string* _Right);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe std.basic_string* std_string_assign(std.basic_string* e, sbyte* _Ptr);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SpecialName]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe std.logic_error* std_logic_error_constructor(std.logic_error* e, std.basic_string* _Message);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SpecialName]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe std.length_error* std_length_error_constructor(std.length_error* e, std.basic_string* _Message);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void* std_length_error_deleting_destructor(std.length_error* e, uint flags);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void std_length_error_destructor(std.length_error* e);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SpecialName]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe std.logic_error* std_logic_error_constructor(std.logic_error* e, std.logic_error* source);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SpecialName]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe std.out_of_range* std_out_of_range_constructor(std.out_of_range* e, std.out_of_range* source);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void* std_out_of_range_deleting_destructor(std.out_of_range* e, uint flags);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void std_out_of_range_destructor(std.out_of_range* e);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SpecialName]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe std.runtime_error* std_runtime_error_constructor(std.runtime_error* e, std.runtime_error* source);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SpecialName]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe std.basic_string* std_string_constructor(std.basic_string* e, sbyte* _Ptr);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SpecialName]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe std.length_error* std_length_error_constructor(std.length_error* e, std.length_error* source);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern double ceil(double value);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe FDTDefineShape* FSWFBuilder_createPackWDash(SWFBuilder* e, int p1, int p2, int p3, int p4, int p5, FColor* p6, FFillStyle* p7);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe FDTDefineShape* FSWFBuilder_createRectangle(SWFBuilder* e, int p1, int p2, int p3, int p4, FColor* p5, FFillStyle* p6);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe FDTDefineShape* FSWFBuilder_createPackWDash(SWFBuilder* e, int p1, int p2, int p3, int p4, double p5, double p6, int p7, FColor* p8, FFillStyle* p9);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe FDTDefineMorphShape* FSWFBuilder_startDefineMorphShape(SWFBuilder* e, int p1, int p2, int p3, int p4, int p5, int p6, int p7, int p8, int p9, int p10, FColor* p11, FColor* p12);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe FDTDefineMorphShape* FSWFBuilder_startDefineMorphShape(SWFBuilder* e, int p1, int p2, int p3, int p4, int p5, int p6, int p7, int p8, int p9, int p10, FColor* p11, FColor* p12, FMorphFillStyle* p13);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe FDTDefineMorphShape* FSWFBuilder_defineMorphWLine(SWFBuilder* e, int p1, int p2, int p3, int p4, int p5, int p6, int p7, int p8, int p9, int p10, FColor* p11, FColor* p12, FMorphFillStyle* p13);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe FDTDefineMorphShape* FSWFBuilder_createMorphWDash(SWFBuilder* e, int p1, int p2, int p3, int p4, int p5, int p6, int p7, int p8, FColor* p9, FColor* p10, FMorphFillStyle* p11);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe FDTDefineMorphShape* FSWFBuilder_createMorphWDash(SWFBuilder* e, int p1, int p2, int p3, int p4, int p5, int p6, int p7, int p8, double p9, double p10, int p11, FColor* p12, int p13, FColor* p14, FMorphFillStyle* p15);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	public static extern unsafe bool FSWFBuilder_defineText(SWFBuilder* e, sbyte* text, int* width, int* height, int p4, int p5, int p6);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void FSWFBuilder_deleteText(SWFBuilder* e, int p1, int p2, int p3, int p4, int p5, int p6);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void FSWFBuilder_endEdgeStraight(SWFBuilder* e, FDT* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void FSWFBuilder_endEdges(SWFBuilder* e, int p1, int p2);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SpecialName]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe FShapeRecEnd* FShapeRecEnd_init(FShapeRecEnd* e);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SpecialName]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe FDTDefineMorphShape* FDTDefineMorphShape_init(FDTDefineMorphShape* e, FRect* startBounds, FRect* endBounds);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SpecialName]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe FRect* FRect_init(FRect* e, int xmin, int ymin, int xmax, int ymax);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void FSWFBuilder_endEdgeChange(SWFBuilder* e, int p1, int p2);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe uint FDTDefineMorphShape_getNumPointsChange(FDTDefineMorphShape* e, FMorphFillStyle* fillStyle);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int memcpy(void* p0, uint p1, void* p2);

	#endregion

	#region _Timevec

	/// <summary>
	/// Moves the first 32-bit word of _Right into e and then writes 0 into _Right despite its const
	/// marker, so after the call only e holds that value. Returns e so assignments can be chained.
	/// </summary>
	[SpecialName]
	public static unsafe std._Timevec* std__Timevec__op_assign(std._Timevec* e, /* const*/ std._Timevec* _Right)
	{
		*((int*)e) = *((int*)_Right);
		*((int*)_Right) = 0;
		return e;
	}

	/// <summary>
	/// Same transfer as the operator form above, under a plain name: e takes _Right's first word
	/// and _Right is left holding 0.
	/// </summary>
	public static unsafe std._Timevec* std__Timevec__assign(std._Timevec* e, std._Timevec* _Right)
	{
		*((int*)e) = *((int*)_Right);
		*((int*)_Right) = 0;
		return e;
	}

	#endregion

	#region locale

	/// <summary>
	/// Makes e share _Right's implementation pointer rather than copy what it points to: the
	/// pointer word is copied and the count it points to is raised by one.
	/// </summary>
	[SpecialName]
	public static unsafe std.locale* std__locale__op_assign(std.locale* e, /* const*/ std.locale* _Right)
	{
		int locimp = *((int*)_Right);
		*((int*)e) = locimp;
		// A zero pointer passes through Locimp_Incref without effect, so assigning from a locale
		// whose first word is 0 leaves e at 0 and touches no count.
		Module.std__locale__Locimp_Incref(locimp);
		return e;
	}

	#endregion

	/// <summary>
	/// Runs the builder's destructor, then releases its memory only when bit 0 of flags is set.
	/// Flags 1 destroys and frees; flags 0 destroys in place and leaves the storage to its owner.
	/// The pointer is returned either way.
	/// </summary>
	public static unsafe void* FSWFBuilder_deleting_destructor(SWFBuilder* p, uint flags)
	{
		FSWFBuilder_destructor(p);
		if ((flags & 1) != 0)
			Module.delete(p);
		return p;
	}

	#region _Vector_val

	/// <summary>
	/// The uint vector keeps its begin pointer at byte offset 4, its last pointer (one past the
	/// final element) at 8 and its end of storage at 12. This copies the begin word into result and
	/// returns result.
	/// </summary>
	public static unsafe std.vector_uint_iterator* std__Vector_val__Myfirst_const(std.vector_uint* e, std.vector_uint_iterator* result)
	{
		*((int*)result) = *(int*)((byte*)e + 4);
		return result;
	}

	/// <summary>
	/// Element count of the uint vector, taken from the distance between the last and begin
	/// pointers in 4-byte units.
	/// </summary>
	public static unsafe uint std__Vector_val__Mysize_const(std.vector_uint* e)
	{
		uint __first = *(uint*)((byte*)e + 4);
		int size;
		// A vector with no storage has begin 0, and its count is 0 without the last pointer being
		// read.
		if (__first == 0)
			size = 0;
		else
			size = *(int*)((byte*)e + 8) - (int)__first >> 2;
		return (uint)size;
	}

	/// <summary>
	/// Buy compares requested capacities against this same constant and sends larger ones to Xlen.
	/// </summary>
	public static unsafe uint std__Vector_val__Max_size_const(std.vector_uint* e)
	{
		return 0x3fffffff;
	}

	#endregion

	#region allocator

	[SpecialName]
	public static unsafe std.allocator_uint* std__allocator__op_assign(std.allocator_uint* e, std.allocator_uint* source)
	{
		return e;
	}

	public static unsafe uint* std__allocator__Allocate(std.allocator_uint* e, uint _Count, void* hint)
	{
		return (uint*)Module.@new(_Count << 2);
	}

	/// <summary>
	/// Frees the whole block obtained by Allocate with one delete call.
	/// </summary>
	public static unsafe void std__allocator__Deallocate(std.allocator_uint* e, uint* _Ptr, uint _Count)
	{
		Module.delete((void*)_Ptr);
	}

	public static unsafe uint std__allocator__Max_size_const(std.allocator_uint* e)
	{
		return 0x3fffffff;
	}

	#endregion

	#region vector

	/// <summary>
	/// Gives the vector fresh storage for _Capacity elements and reports whether any was obtained.
	/// All three pointers are zeroed first, so on the false and throwing paths the vector is left
	/// empty. Any earlier storage must be released, for example by Tidy, before calling, because
	/// its pointers are overwritten here.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool std__vector__Buy(std.vector_uint* e, uint _Capacity)
	{
		*(int*)((byte*)e + 4) = 0;
		*(int*)((byte*)e + 8) = 0;
		*(int*)((byte*)e + 12) = 0;
		// Capacity 0 allocates nothing and returns false, with all three pointers left at 0.
		if (_Capacity == 0)
			return false;
		// Capacities above 0x3fffffff go to Xlen, which throws. Checking before the multiplication
		// keeps _Capacity * 4 inside uint, since 0x3fffffff * 4 = 0xFFFFFFFC.
		if (0x3fffffff < _Capacity)
			std__vector__Xlen(e);
		else
		{
			uint __bytes;
			int __first;
			// Begin and last both start at the new block, which makes an empty vector, and end of
			// storage sits _Capacity * 4 bytes further on. For example, capacity 3 on a block at
			// 0x2000 gives begin 0x2000, last 0x2000 and end 0x200C.
			__bytes = _Capacity * 4;
			__first = (int)Module.@new(__bytes);
			*(int*)((byte*)e + 4) = __first;
			*(int*)((byte*)e + 8) = __first;
			*(int*)((byte*)e + 12) = (int)__bytes + __first;
		}
		return true;
	}

	/// <summary>
	/// uint elements have no destructor, so destroying a range of them needs no work.
	/// </summary>
	public static unsafe void std__vector__Destroy(std.vector_uint* e, uint* _First, uint* _Last)
	{
	}

	/// <summary>
	/// Releases the vector's storage, if any, and zeroes begin, last and end, which is the state
	/// Buy and Mysize treat as empty. A second call is harmless because it sees begin 0 and frees
	/// nothing.
	/// </summary>
	public static unsafe void std__vector__Tidy(std.vector_uint* e)
	{
		uint __first = *(uint*)((byte*)e + 4);
		if (__first != 0)
			Module.delete((void*)__first);
		*(int*)((byte*)e + 4) = 0;
		*(int*)((byte*)e + 8) = 0;
		*(int*)((byte*)e + 12) = 0;
	}

	[SpecialName]
	public static unsafe std._Vector_alloc* std__Vector_alloc__Vector_alloc(std._Vector_alloc* e, std.allocator_uint* _Al)
	{
		return e;
	}

	/// <summary>
	/// An iterator over the uint vector is a single pointer word, so assignment copies that word.
	/// </summary>
	[SpecialName]
	public static unsafe std.vector_uint_const_iterator* std__vector_const_iterator__op_assign(std.vector_uint_const_iterator* e, /* const*/ std.vector_uint_const_iterator* _Iter)
	{
		*((int*)e) = *((int*)_Iter);
		return e;
	}

	/// <summary>
	/// Reads the element pointer the iterator holds.
	/// </summary>
	public static unsafe uint* std__vector_const_iterator__Myptr(/* const*/ std.vector_uint_const_iterator* e)
	{
		return *(uint**)e;
	}

	/// <summary>
	/// Stores _Ptr as the iterator's only word.
	/// </summary>
	[SpecialName]
	public static unsafe std.vector_uint_iterator* std__vector_iterator__constructor(std.vector_uint_iterator* e, /* const*/ uint* _Ptr)
	{
		*(uint**)e = _Ptr;
		return e;
	}

	#endregion

	/// <summary>
	/// Destroying the list frees every node, and then the head node, through Tidy.
	/// </summary>
	public static unsafe void std__list__destructor(std.list_AddRemoveEvent* e)
	{
		std__list__Tidy(e);
	}

	/// <summary>
	/// Copies the last pointer (offset 8, one past the final element) into result.
	/// </summary>
	public static unsafe std.vector_uint_iterator* std__Vector_val__Mylast(std.vector_uint* e, std.vector_uint_iterator* result)
	{
		*((int*)result) = *(int*)((byte*)e + 8);
		return result;
	}

	#region allocator_0

	[SpecialName]
	public static unsafe std.ax* std__allocator__op_assign(std.ax* e, std.ax* source)
	{
		return e;
	}

	[SpecialName]
	public static unsafe std.bd* std__allocator__rebind_constructor(std.bd* e, std.allocator_AddRemoveEvent* _Al)
	{
		return e;
	}

	#endregion

	#region list

	/// <summary>
	/// A list node holds its next pointer at offset 0, its previous pointer at 4 and its
	/// AddRemoveEvent value from offset 8. These accessors return the field's address, so callers
	/// can both read and relink through them.
	/// </summary>
	public static unsafe std._List_nod._Node** std__list__Nextnode(std._List_nod._Node* _Pnode)
	{
		return (std._List_nod._Node**)_Pnode;
	}

	/// <summary>
	/// Address of the previous-node field, 4 bytes into the node.
	/// </summary>
	public static unsafe std._List_nod._Node** std__list__Prevnode(std._List_nod._Node* _Pnode)
	{
		return (std._List_nod._Node**)((byte*)_Pnode + 4);
	}

	/// <summary>
	/// The list keeps its head node pointer at offset 4. end() is that head node, which closes the
	/// circular chain and holds no element.
	/// </summary>
	public static unsafe std.list_AddRemoveEvent.iterator* std__list__end(std.list_AddRemoveEvent* e, std.list_AddRemoveEvent.iterator* __result)
	{
		*((int*)__result) = *(int*)((byte*)e + 4);
		return __result;
	}

	/// <summary>
	/// Const form of end(): the same head node pointer.
	/// </summary>
	public static unsafe std.list_AddRemoveEvent.const_iterator* std__list__end(std.list_AddRemoveEvent* e, std.list_AddRemoveEvent.const_iterator* __result)
	{
		*((int*)__result) = *(int*)((byte*)e + 4);
		return __result;
	}

	[SpecialName]
	public static unsafe std.be* std__allocator__rebind_constructor(std.be* e, std.allocator_AddRemoveEvent* _Al)
	{
		return e;
	}

	[SpecialName]
	public static unsafe std.allocator_AddRemoveEvent* std__allocator__op_assign(std.allocator_AddRemoveEvent* e, std.allocator_AddRemoveEvent* source)
	{
		return e;
	}

	public static unsafe std._List_nod._Node* std__allocator__Allocate(std.allocator_list_node* e, uint _Count, void* hint)
	{
		return (std._List_nod._Node*)Module.@new(_Count * 20);
	}

	/// <summary>
	/// Frees the node block with a single delete.
	/// </summary>
	public static unsafe void std__allocator__Deallocate(std.allocator_list_node* e, std._List_nod._Node* _Ptr, uint _Count)
	{
		Module.delete((void*)_Ptr);
	}

	public static unsafe void std__allocator__Construct(std.allocator_list_node_ptr* e, std._List_nod._Node** _Ptr, std._List_nod._Node** _Val)
	{
		void* __placement = Module.@new(4, _Ptr);
		if (__placement != null)
			*((int*)__placement) = *((int*)_Val);
	}

	public static unsafe void std__allocator__Destroy(std.allocator_list_node_ptr* e, std._List_nod._Node** _Ptr)
	{
	}

	[SpecialName]
	public static unsafe std._List_nod* std__allocator__rebind_constructor(std._List_nod* e, std.allocator_AddRemoveEvent* _Al)
	{
		return e;
	}

	[SpecialName]
	public static unsafe std.list_AddRemoveEvent.const_iterator* std__list_const_iterator__constructor(std.list_AddRemoveEvent.const_iterator* e, std._List_nod._Node* _Pnode)
	{
		*(std._List_nod._Node**)e = _Pnode;
		return e;
	}

	/// <summary>
	/// Two list iterators differ when they hold different node pointers. Loops detect the end by
	/// reaching the head node.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool std__list_const_iterator__op_inequality(std.list_AddRemoveEvent.const_iterator* e, /* const*/ std.list_AddRemoveEvent.const_iterator* _Right)
	{
		return !(*(int*)e == *(int*)_Right);
	}

	[SpecialName]
	public static unsafe std.list_AddRemoveEvent.iterator* std__list_iterator__constructor(std.list_AddRemoveEvent.iterator* e, std._List_nod._Node* _Pnode)
	{
		*(std._List_nod._Node**)e = _Pnode;
		return e;
	}

	/// <summary>
	/// Copies the wrapper's first word as is, then builds a separate list at offset 4 holding
	/// copies of the source list's values. The two wrappers therefore share no nodes.
	/// </summary>
	[SpecialName]
	public static unsafe std.list_wrapper* std__list_wrapper__copy_constructor(std.list_wrapper* e, std.list_wrapper* source)
	{
		*(int*)e = *(int*)source;
		std__list__copy_constructor((std.list_AddRemoveEvent*)((byte*)e + 4), (std.list_AddRemoveEvent*)((byte*)source + 4));
		return e;
	}

	public static unsafe void std__allocator__Destroy(std.allocator_list_node* e, std._List_nod._Node* _Ptr)
	{
	}

	/// <summary>
	/// Equal when both iterators hold the same node pointer.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool std__list_const_iterator__op_equality(std.list_AddRemoveEvent.const_iterator* e, std.list_AddRemoveEvent.const_iterator* _Right)
	{
		return *(int*)e == *(int*)_Right;
	}

	/// <summary>
	/// The node the iterator currently holds, which Insert_range uses to step to the next node.
	/// </summary>
	public static unsafe std._List_nod._Node* std__list_const_iterator__Mynode(std.list_AddRemoveEvent.const_iterator* e)
	{
		return *(std._List_nod._Node**)e;
	}

	#endregion

	#region helpers

	/// <summary>
	/// Same sizing as the uint allocator's Allocate: _Count * 4 bytes.
	/// </summary>
	public static unsafe uint* std__Allocate(uint _Count, uint* hint)
	{
		return (uint*)Module.@new(_Count << 2);
	}

	/// <summary>
	/// Copies the range [_First, _Last) into storage at _Ptr and returns the slot after the last
	/// one written. The vector pointer is reinterpreted as the allocator argument, which Construct
	/// receives but never reads.
	/// </summary>
	public static unsafe uint* std__vector__Ucopy(std.vector_uint* e, std.vector_uint_iterator _First, std.vector_uint_iterator _Last, uint* _Ptr)
	{
		return std__Uninitialized_copy(_First, _Last, _Ptr, (std.allocator_uint*)e);
	}

	public static unsafe void std__Destroy_range(uint* _First, uint* _Last, std.allocator_uint* _Al)
	{
	}

	/// <summary>
	/// Entry point for inserting a range. It passes a forward_iterator_tag so the copy goes through
	/// Insert_range, which links one new node per element before _Where.
	/// </summary>
	public static unsafe void std__list__insert(std.list_AddRemoveEvent* e, std.list_AddRemoveEvent.iterator _Where, std.list_AddRemoveEvent.const_iterator _First, std.list_AddRemoveEvent.const_iterator _Last)
	{
		std.forward_iterator_tag category = default(std.forward_iterator_tag);
		std__list__Insert_range(e, _Where, _First, _Last, category);
	}

	[SpecialName]
	public static unsafe std.allocator_list_node_ptr* std__allocator__rebind_constructor(std.allocator_list_node_ptr* e, std.allocator_AddRemoveEvent* source)
	{
		return e;
	}

	/// <summary>
	/// Node allocation by count, at 20 bytes each, as in the node allocator's Allocate.
	/// </summary>
	public static unsafe std._List_nod._Node* std__Allocate(uint _Count, std._List_nod._Node* hint)
	{
		return (std._List_nod._Node*)Module.@new(_Count * 20);
	}

	public static unsafe void std__Construct(std._List_nod._Node** _Ptr, std._List_nod._Node** _Val)
	{
		void* __placement = Module.@new(4, _Ptr);
		if (__placement != null)
			*((int*)__placement) = *((int*)_Val);
	}

	public static unsafe void std__Destroy(std._List_nod._Node** _Ptr)
	{
	}

	public static unsafe sbyte* std__Allocate(uint _Count, sbyte* hint)
	{
		return (sbyte*)Module.@new(_Count);
	}

	[SpecialName]
	public static unsafe std.allocator_list_node* std__allocator__rebind_constructor(std.allocator_list_node* e, std.allocator_AddRemoveEvent* source)
	{
		return e;
	}

	public static unsafe void std__Destroy(std._List_nod._Node* _Ptr)
	{
	}

	/// <summary>
	/// Selects the element-by-element copy by passing a _Nonscalar_ptr_iterator_tag to Uninit_copy.
	/// </summary>
	public static unsafe uint* std__Uninitialized_copy(std.vector_uint_iterator _First, std.vector_uint_iterator _Last, uint* _Dest, std.allocator_uint* _Al)
	{
		std._Nonscalar_ptr_iterator_tag category = default(std._Nonscalar_ptr_iterator_tag);
		return std__Uninit_copy(_First, _Last, _Dest, _Al, category);
	}

	/// <summary>
	/// Always reports the non-scalar category for these argument types; the overload below does the
	/// same for plain pointers.
	/// </summary>
	public static unsafe std._Nonscalar_ptr_iterator_tag std__Ptr_cat(std.vector_uint_iterator* first, uint** dest)
	{
		return default(std._Nonscalar_ptr_iterator_tag);
	}

	public static unsafe std._Nonscalar_ptr_iterator_tag std__Ptr_cat(uint** first, uint** dest)
	{
		return default(std._Nonscalar_ptr_iterator_tag);
	}

	public static unsafe void std__Destroy_range(uint* _First, uint* _Last, std.allocator_uint* _Al, std._Nonscalar_ptr_iterator_tag category)
	{
	}

	public static unsafe void std__allocator__Construct(std.allocator_uint* e, uint* _Ptr, uint* _Val)
	{
		void* __placement = Module.@new(4, _Ptr);
		if (__placement != null)
			*((int*)__placement) = *((int*)_Val);
	}

	public static unsafe void std__allocator__Destroy(std.allocator_uint* e, uint* _Ptr)
	{
	}

	/// <summary>
	/// Address of the current element, which is the pointer the iterator holds.
	/// </summary>
	public static unsafe uint* std__vector_iterator__deref(std.vector_uint_iterator* e)
	{
		return *(uint**)e;
	}

	/// <summary>
	/// Advances by one uint: the held address grows by 4 bytes, so 0x1000 becomes 0x1004.
	/// </summary>
	public static unsafe std.vector_uint_iterator* std__vector_iterator__increment(std.vector_uint_iterator* e)
	{
		*(int*)e = *(int*)e + 4;
		return e;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool std__vector_iterator__op_equality(std.vector_uint_iterator* e, std.vector_uint_iterator* _Right)
	{
		return *(int*)e == *(int*)_Right;
	}

	/// <summary>
	/// Uninit_copy loops while this is true, so _Last must be reachable from _First in 4-byte
	/// steps.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool std__vector_iterator__op_inequality(std.vector_uint_iterator* e, std.vector_uint_iterator* _Right)
	{
		return !(*(int*)e == *(int*)_Right);
	}

	/// <summary>
	/// The value stored in the current node, 8 bytes past the node's start, after the two link
	/// pointers.
	/// </summary>
	public static unsafe AddRemoveEvent* std__list_const_iterator__deref(std.list_AddRemoveEvent.const_iterator* e)
	{
		return (AddRemoveEvent*)((byte*)*(std._List_nod._Node**)e + 8);
	}

	public static unsafe AddRemoveEvent* std__list__Myval(std._List_nod._Node* _Pnode)
	{
		return (AddRemoveEvent*)((byte*)_Pnode + 8);
	}

	/// <summary>
	/// Element count kept at offset 8 of the list. Insert_range raises it for each node and Tidy
	/// resets it, so it is never recounted from the chain.
	/// </summary>
	public static unsafe uint std__list__size(std.list_AddRemoveEvent* e)
	{
		return (uint)(*(int*)((byte*)e + 8));
	}

	/// <summary>
	/// Same constant as the AddRemoveEvent allocator's Max_size_const below.
	/// </summary>
	public static unsafe uint std__list__max_size(std.list_AddRemoveEvent* e)
	{
		return 357913941;
	}

	public static unsafe uint std__allocator__Max_size_const(std.allocator_AddRemoveEvent* e)
	{
		return 357913941;
	}

	public static unsafe void std__Construct(uint* _Ptr, uint* _Val)
	{
		void* __placement = Module.@new(4, _Ptr);
		if (__placement != null)
			*((int*)__placement) = *((int*)_Val);
	}

	public static unsafe void std__Destroy(uint* _Ptr)
	{
	}

	#endregion

	#region std helpers

	/// <summary>
	/// Raises the reference count kept 4 bytes into the locale implementation; a zero pointer is
	/// skipped.
	/// </summary>
	public static unsafe void std__locale__Locimp_Incref(int locimp)
	{
		if (locimp != 0)
			*(int*)((byte*)locimp + 4) += 1;
	}

	/// <summary>
	/// Called by Buy for capacities above 0x3fffffff. The message is fixed and does not include the
	/// requested count.
	/// </summary>
	public static unsafe void std__vector__Xlen(std.vector_uint* e)
	{
		throw new System.ArgumentOutOfRangeException("vector<T> too long");
	}

	/// <summary>
	/// Frees every element node, then the head node, and zeroes the head pointer and the size.
	/// Afterwards the list has no head at all, so it must be rebuilt, as the copy constructor does,
	/// before any end() or insert.
	/// </summary>
	public static unsafe void std__list__Tidy(std.list_AddRemoveEvent* e)
	{
		std._List_nod._Node* head = *(std._List_nod._Node**)((byte*)e + 4);
		// Starts at the first element. On an empty list the head links to itself, so the loop body
		// never runs and only the head is freed.
		std._List_nod._Node* node = *std__list__Nextnode(head);
		while (node != head)
		{
			// The next pointer is read before the node is freed, because the node's memory cannot
			// be read after delete.
			std._List_nod._Node* next = *std__list__Nextnode(node);
			Module.delete(node);
			node = next;
		}
		Module.delete(head);
		*(int*)((byte*)e + 4) = 0;
		*(int*)((byte*)e + 8) = 0;
	}

	/// <summary>
	/// Builds e as an empty list with its own head node, then appends copies of all of source's
	/// values in order. e must not already own nodes, since its head pointer is overwritten here.
	/// </summary>
	public static unsafe std.list_AddRemoveEvent* std__list__copy_constructor(std.list_AddRemoveEvent* e, std.list_AddRemoveEvent* source)
	{
		// The head node takes a full 20-byte node block and links to itself in both directions,
		// which is the empty circular list; size starts at 0.
		std._List_nod._Node* head = (std._List_nod._Node*)Module.@new(20);
		*std__list__Nextnode(head) = head;
		*std__list__Prevnode(head) = head;
		*(std._List_nod._Node**)((byte*)e + 4) = head;
		*(int*)((byte*)e + 8) = 0;
		std.list_AddRemoveEvent.iterator where;
		std.list_AddRemoveEvent.const_iterator first, last;
		std__list_iterator__constructor(&where, head);
		// The range runs from the source's first element (its head's next) up to its head node,
		// which is its end(). An empty source gives first == last, so nothing is inserted.
		std__list_const_iterator__constructor(&first, *std__list__Nextnode(*(std._List_nod._Node**)((byte*)source + 4)));
		std__list__end(source, &last);
		// Inserting every element before the new head appends it at the tail, so the copy keeps
		// the source order.
		std__list__insert(e, where, first, last);
		return e;
	}

	/// <summary>
	/// Links one new node per element of [_First, _Last) immediately before the node in _Where, and
	/// raises the list's size for each. _First and _Last must belong to one list, with _Last
	/// reachable by following next pointers.
	/// </summary>
	public static unsafe void std__list__Insert_range(std.list_AddRemoveEvent* e, std.list_AddRemoveEvent.iterator _Where, std.list_AddRemoveEvent.const_iterator _First, std.list_AddRemoveEvent.const_iterator _Last, std.forward_iterator_tag category)
	{
		std._List_nod._Node* where = *(std._List_nod._Node**)&_Where;
		for (; std__list_const_iterator__op_inequality(&_First, &_Last); *(std._List_nod._Node**)&_First = *std__list__Nextnode(std__list_const_iterator__Mynode(&_First)))
		{
			// The new node's value is copied from the source node, its next is set to where, and
			// its previous to where's old previous. That old previous node and where are then
			// pointed at it. Inserting A and then B before head H of an empty list gives H -> A ->
			// B -> H, because B lands between A and H.
			std._List_nod._Node* node = (std._List_nod._Node*)Module.@new(20);
			*std__list__Myval(node) = *std__list_const_iterator__deref(&_First);
			*std__list__Nextnode(node) = where;
			*std__list__Prevnode(node) = *std__list__Prevnode(where);
			*std__list__Nextnode(*std__list__Prevnode(where)) = node;
			*std__list__Prevnode(where) = node;
			*(int*)((byte*)e + 8) += 1;
		}
	}

	/// <summary>
	/// Copies each uint from _First up to _Last into consecutive slots from _Dest and returns the
	/// slot after the last one written. For example, a 3-element range copied to 0x3000 returns
	/// 0x300C.
	/// </summary>
	public static unsafe uint* std__Uninit_copy(std.vector_uint_iterator _First, std.vector_uint_iterator _Last, uint* _Dest, std.allocator_uint* _Al, std._Nonscalar_ptr_iterator_tag category)
	{
		for (; std__vector_iterator__op_inequality(&_First, &_Last); std__vector_iterator__increment(&_First), _Dest++)
			std__allocator__Construct(_Al, _Dest, std__vector_iterator__deref(&_First));
		return _Dest;
	}

	#endregion

	#region SWF wrappers

	/// <summary>
	/// Turns areaSettings into a native fill style for rect. The gradient kinds get a gradient
	/// whose orientation and centre come from FillStyle; every other kind gets a solid fill of
	/// Color. Returns null when either swfBuilder or areaSettings is null.
	/// </summary>
	public static unsafe FFillStyle* CreateFillStyleObj(SWFBuilder* swfBuilder, Rectangle rect, AreaSettings areaSettings)
	{
		if (swfBuilder != null && areaSettings != null)
		{
			int centerX;
			int centerY;
			// linear and vertical start true, which is the LinearGradientVertical case; the other
			// cases clear one or both.
			bool linear = true;
			bool vertical = true;
			switch (areaSettings.FillStyle)
			{
				case FillType.LinearGradientVertical:
					// The centre is the integer midpoint, truncated: Left 0 and Right 5 give 2.
					centerX = (rect.Right + rect.Left) / 2;
					centerY = (rect.Bottom + rect.Top) / 2;
					break;

				case FillType.LinearGradientHorizontal:
					vertical = false;
					centerX = (rect.Right + rect.Left) / 2;
					centerY = (rect.Bottom + rect.Top) / 2;
					break;

				// The radial kinds clear both flags, so vertical is false for every one of them.
				case FillType.RadialGradientCenter:
					linear = false;
					vertical = false;
					centerX = (rect.Right + rect.Left) / 2;
					centerY = (rect.Bottom + rect.Top) / 2;
					break;

				// For the corner kinds the centre is picked by comparing edges, so a rectangle
				// with negative width or height still gets the named corner. For example, X 100
				// with Width -40 has Left 100 and Right 60, and the top-left centre takes x = 60.
				case FillType.RadialGradientTopLeft:
					linear = false;
					vertical = false;
					if (rect.Left < rect.Right)
						centerX = rect.Left;
					else
						centerX = rect.Right;
					if (rect.Top < rect.Bottom)
						centerY = rect.Top;
					else
						centerY = rect.Bottom;
					break;

				// The right-hand corners take the larger of Left and Right, and the bottom corners
				// the larger of Top and Bottom.
				case FillType.RadialGradientTopRight:
					linear = false;
					vertical = false;
					if (rect.Left > rect.Right)
						centerX = rect.Left;
					else
						centerX = rect.Right;
					if (rect.Top < rect.Bottom)
						centerY = rect.Top;
					else
						centerY = rect.Bottom;
					break;

				case FillType.RadialGradientBottomLeft:
					linear = false;
					vertical = false;
					if (rect.Left < rect.Right)
						centerX = rect.Left;
					else
						centerX = rect.Right;
					if (rect.Top > rect.Bottom)
						centerY = rect.Top;
					else
						centerY = rect.Bottom;
					break;

				case FillType.RadialGradientBottomRight:
					linear = false;
					vertical = false;
					if (rect.Left > rect.Right)
						centerX = rect.Left;
					else
						centerX = rect.Right;
					if (rect.Top > rect.Bottom)
						centerY = rect.Top;
					else
						centerY = rect.Bottom;
					break;

				// Solid, and any other value without a gradient case, ends here with a solid fill
				// of Color.
				default:
					return (FFillStyle*)FSWFBuilder_createSolidFillStyle(swfBuilder, CreateFColor(areaSettings.Color));
			}
			// The raw Width and Height are passed and keep their signs, while the corner centres
			// above are chosen edge by edge.
			return (FFillStyle*)FSWFBuilder_createGradientFillStyle(swfBuilder, linear, vertical, rect.Width, rect.Height, centerX, centerY, CreateFColor(areaSettings.Color), CreateFColor(areaSettings.SecondaryColor));
		}
		return null;
	}

	/// <summary>
	/// Native straight line from point1 to point2, using the line's width in twips and its RGB
	/// colour. Returns null when swfBuilder or lineProperties is null.
	/// </summary>
	public static unsafe FDTDefineShape* CreateLine(SWFBuilder* swfBuilder, Point point1, Point point2, LineProperties lineProperties)
	{
		if (swfBuilder != null && lineProperties != null)
		{
			return FSWFBuilder_createLineW(swfBuilder, point1.X, point1.Y, point2.X, point2.Y, lineProperties.WidthInTwips, CreateFColor(lineProperties.Color));
		}
		return null;
	}

	/// <summary>
	/// Box taken up by text drawn at point and turned by degRotation degrees about its centre. The
	/// unrotated box sits at point, and the rotated bounding box is centred on the same midpoint.
	/// </summary>
	public static unsafe Rectangle GetTextRectangle(SWFBuilder* swfBuilder, string text, Point point, FontSettings font, int degRotation)
	{
		Size textSize = MeasureText(swfBuilder, text, font, 0);
		if (degRotation == 0)
			return new Rectangle(point.X, point.Y, textSize.Width, textSize.Height);

		Size resultSize = MeasureText(swfBuilder, text, font, degRotation);
		// Example: an unrotated 200 x 40 box at (0, 0) measures 40 x 200 when turned 90 degrees.
		// That gives X = 100 - 20 = 80 and Y = 20 - 100 = -80, so both boxes share the centre
		// (100, 20).
		return new Rectangle(textSize.Width/2 - resultSize.Width/2 + point.X, textSize.Height/2 - resultSize.Height/2 + point.Y, resultSize.Width, resultSize.Height);
	}

	/// <summary>
	/// Native text record for text in font. Both strings are converted to zero-terminated byte
	/// buffers, the font is looked up by name, Bold and Italic, and the text is created with the
	/// font's colour and height in twips. Returns null when swfBuilder, text or font is null.
	/// </summary>
	public static unsafe FDTDefineText2* CreateText(SWFBuilder* swfBuilder, string text, FontSettings font)
	{
		if (swfBuilder != null && text != null && font != null)
		{
			sbyte* swfFontNamePtr = CreateNativeStr(font.Name);
			sbyte* swfTextPtr = CreateNativeStr(text);
			int swfFontPtr = FSWFBuilder_getFontPtr(swfBuilder, swfFontNamePtr, font.Bold, font.Italic);
			FDTDefineText2* retPtr = FSWFBuilder_createSimpleText(swfBuilder, swfTextPtr, CreateFColor(font.Color), swfFontPtr, font.HeightInTwips);
			// Both temporary buffers are released once createSimpleText has returned, so they live
			// only for the calls above.
			Module.delete(swfTextPtr);
			Module.delete(swfFontNamePtr);
			return retPtr;
		}
		return null;
	}

	/// <summary>
	/// Copies text into a new zero-terminated native byte buffer using Encoding.Default; for
	/// example, "abc" gives 3 bytes plus a trailing 0 in a 4-byte buffer. The caller releases the
	/// buffer, as CreateText does. A null text makes GetBytes throw ArgumentNullException.
	/// </summary>
	public static unsafe sbyte* CreateNativeStr(string text)
	{
		byte[] textBytes = Encoding.Default.GetBytes(text);
		// One extra byte holds the terminating 0, so text of length 0 yields a 1-byte buffer
		// holding only that 0.
		sbyte* retPtr =(sbyte*)allocate_buffer((uint)(textBytes.Length + 1));
		for (int i = 0;i<textBytes.Length;i++)
			*(retPtr + i) = (sbyte)textBytes[i];
		*(retPtr + textBytes.Length) = 0;
		return retPtr;
	}

	/// <summary>
	/// Allocates a 20-byte native colour and fills it with R, G and B; the alpha of color is
	/// dropped. Returns null when the allocation returns null.
	/// </summary>
	public static unsafe FColor* CreateFColor(Color color)
	{
		unsafe
		{
			void* memory = Module.@new(20);
			// The flag stays false only if FColor_init throws, and in that case finally frees the
			// block. Both return paths set the flag first, so a returned colour is never freed
			// here.
			bool objectCreatedSuccessfully = false;
			try
			{
				if (memory != null)
				{
					FColor* result = FColor_init((FColor*)memory, color.R, color.G, color.B);
					objectCreatedSuccessfully = true;
					return result;
				}
				else
				{
					objectCreatedSuccessfully = true;
					return null;
				}
			}
			finally
			{
				if (!objectCreatedSuccessfully)
					Module.delete(memory);
			}
		}
	}

	/// <summary>
	/// Same allocation and cleanup as CreateFColor, but color.A is passed as well, so the morph
	/// helpers can give a start state its own alpha.
	/// </summary>
	public static unsafe FColor* CreateFColorWithAlpha(Color color)
	{
		unsafe
		{
			void* memory = Module.@new(20);
			bool objectCreatedSuccessfully = false;
			try
			{
				if (memory != null)
				{
					FColor* result = FColor_init((FColor*)memory, color.R, color.G, color.B, color.A);
					objectCreatedSuccessfully = true;
					return result;
				}
				else
				{
					objectCreatedSuccessfully = true;
					return null;
				}
			}
			finally
			{
				if (!objectCreatedSuccessfully)
					Module.delete(memory);
			}
		}
	}

	/// <summary>
	/// Same value as System.Math.PI. It is used for degree-to-radian conversion and for full 2π
	/// sweeps in ellipses and circles.
	/// </summary>
	public const double PI = 3.14159265358979323846;

	/// <summary>
	/// Concatenates prefix, text and suffix. C# string concatenation treats a null part as empty,
	/// so LabelDecorate("5", null, "%") gives "5%".
	/// </summary>
	public static string LabelDecorate(string text, string prefix, string suffix)
	{
		return prefix + text + suffix;
	}

	/// <summary>
	/// The size (twips) of a text's box (advance width x font height), or of the bounding box of that box turned by degRotation degrees.
	/// </summary>
	public static unsafe Size MeasureText(SWFBuilder* swfBuilder, string text, FontSettings font, int degRotation)
	{
		// Text positions for the face chosen by name, Bold and Italic at the font's height; null
		// text is measured as if it were empty.
		int[] positions = SwfFace.Get(font.Name, font.Bold, font.Italic).Positions(text == null ? "" : text, font.HeightInTwips);
		// The last entry of positions is taken as the advance width of the whole text, so
		// Positions must return at least one entry even for empty text. The height is the font
		// height, not the extent of the glyphs.
		int width = positions[positions.Length - 1], height = font.HeightInTwips;
		// Absolute values keep both terms non-negative in every quadrant, so 30 and 150 degrees
		// give the same box.
		double cos = System.Math.Abs(System.Math.Cos(degRotation * PI / 180)), sin = System.Math.Abs(System.Math.Sin(degRotation * PI / 180));
		// Example: 200 x 40 at 30 degrees gives 173.2 + 20 = 193.2, rounded to 193, and 100 + 34.6
		// = 134.6, rounded to 135. At 90 degrees the box becomes 40 x 200.
		return new Size((int)System.Math.Round(width * cos + height * sin), (int)System.Math.Round(width * sin + height * cos));
	}

	/// <summary>
	/// Returns the same rectangle with a non-negative size: X 100 and Width -40 become X 60 and
	/// Width 40. The shape and fill helpers call it so paths and fill bounds agree whichever way
	/// the corners were given.
	/// </summary>
	static Rectangle Normalize(Rectangle r)
	{
		return Rectangle.FromLTRB(System.Math.Min(r.Left, r.Right), System.Math.Min(r.Top, r.Bottom), System.Math.Max(r.Left, r.Right), System.Math.Max(r.Top, r.Bottom));
	}

	/// <summary>
	/// Joins a path with its outline and fill. The outline is used only when lineProperties is
	/// present and Enabled; otherwise width -1 and a null colour are passed. The fill comes from
	/// CreateFillStyleObj on bounds and is null when areaSettings is null.
	/// </summary>
	static unsafe FDTDefineShape* ShapeTag(SWFBuilder* swfBuilder, SwfPath path, Rectangle bounds, LineProperties lineProperties, AreaSettings areaSettings)
	{
		bool line = lineProperties != null && lineProperties.Enabled;
		return CreateShape(swfBuilder, path, line ? lineProperties.WidthInTwips : -1, line ? CreateFColor(lineProperties.Color) : null, CreateFillStyleObj(swfBuilder, bounds, areaSettings));
	}

	/// <summary>
	/// Rectangle shape: the path runs through the normalised corners, and the same normalised
	/// rectangle maps the fill.
	/// </summary>
	public static unsafe FDTDefineShape* ShapeCreateRectangleTag(SWFBuilder* swfBuilder, Rectangle rectangle, LineProperties lineProperties, AreaSettings areaSettings)
	{
		Rectangle r = Normalize(rectangle);
		return ShapeTag(swfBuilder, SwfPath.Rectangle(r.Left, r.Top, r.Right, r.Bottom), r, lineProperties, areaSettings);
	}

	/// <summary>
	/// Full ellipse inscribed in the normalised rectangle. Centre and half-axes are computed as
	/// doubles, so a 101 x 50 rectangle at (0, 0) gets centre (50.5, 25) and radii 50.5 and 25
	/// without truncation.
	/// </summary>
	public static unsafe FDTDefineShape* ShapeCreateEllipseTag(SWFBuilder* swfBuilder, Rectangle rectangle, LineProperties lineProperties, AreaSettings areaSettings)
	{
		Rectangle r = Normalize(rectangle);
		return ShapeTag(swfBuilder, SwfPath.Pie(r.X + r.Width / 2.0, r.Y + r.Height / 2.0, r.Width / 2.0, r.Height / 2.0, 0, 2 * PI), r, lineProperties, areaSettings);
	}

	/// <summary>
	/// A circle is a pie swept from 0 through 2π with equal radii.
	/// </summary>
	public static unsafe FDTDefineShape* ShapeCreateCircleTag(SWFBuilder* swfBuilder, Point center, uint radius, LineProperties lineProperties, AreaSettings areaSettings)
	{
		return ShapeCreatePieTag(swfBuilder, center, radius, 0, 2 * PI, lineProperties, areaSettings);
	}

	/// <summary>
	/// Pie from startAngle through sweepAngle, in the same units as the 2π full sweep. The fill is
	/// mapped on the square around the full circle, not just around the slice.
	/// </summary>
	public static unsafe FDTDefineShape* ShapeCreatePieTag(SWFBuilder* swfBuilder, Point center, uint radius, double startAngle, double sweepAngle, LineProperties lineProperties, AreaSettings areaSettings)
	{
		return ShapeTag(swfBuilder, SwfPath.Pie(center.X, center.Y, radius, radius, startAngle, sweepAngle), Square(center, radius), lineProperties, areaSettings);
	}

	/// <summary>
	/// Square around a circle: centre (50, 50) with radius 10 gives X 40, Y 40, width 20 and height
	/// 20.
	/// </summary>
	static Rectangle Square(Point center, uint radius)
	{
		return new Rectangle(center.X - (int)radius, center.Y - (int)radius, 2 * (int)radius, 2 * (int)radius);
	}

	/// <summary>
	/// The morph fill of areaSettings mapped on rect1 at the start and on rect2 at the end; transparent at the start when isAppearing.
	/// </summary>
	public static unsafe FMorphFillStyle* MorphFillStyleCreateTag(SWFBuilder* swfBuilder, bool isAppearing, Rectangle rect1, Rectangle rect2, AreaSettings areaSettings)
	{
		// MorphTag passes this null on for line morphs, which carry no area settings.
		if (swfBuilder == null || areaSettings == null)
			return null;
		// End colours come from CreateFColor, which carries only R, G and B, so only the start
		// colours use this alpha.
		int alpha = isAppearing ? 0 : 255;
		// Only FillType.Solid takes the solid morph here; it goes from Color at the chosen alpha
		// to Color.
		if (areaSettings.FillStyle == FillType.Solid)
			return (FMorphFillStyle*)FSWFBuilder_createMorphSolidFillStyle(swfBuilder, CreateFColorWithAlpha(Color.FromArgb(alpha, areaSettings.Color)), CreateFColor(areaSettings.Color));
		// Centres are taken on normalised rectangles, so corner gradients land on the named corner
		// at both ends.
		Point center1 = GradientCenter(Normalize(rect1), areaSettings.FillStyle), center2 = GradientCenter(Normalize(rect2), areaSettings.FillStyle);
		// The linear flag is true for every FillType value ordered before RadialGradientCenter,
		// and vertical is true only for LinearGradientVertical. Widths and heights are the raw
		// ones from rect1 and rect2. Colours are passed as start primary, start secondary, end
		// primary, end secondary.
		return (FMorphFillStyle*)FSWFBuilder_createMorphGradientFillStyle(swfBuilder, areaSettings.FillStyle < FillType.RadialGradientCenter, areaSettings.FillStyle == FillType.LinearGradientVertical,
			rect1.Width, rect1.Height, center1.X, center1.Y, rect2.Width, rect2.Height, center2.X, center2.Y,
			CreateFColorWithAlpha(Color.FromArgb(alpha, areaSettings.Color)), CreateFColorWithAlpha(Color.FromArgb(alpha, areaSettings.SecondaryColor)), CreateFColor(areaSettings.Color), CreateFColor(areaSettings.SecondaryColor));
	}

	/// <summary>
	/// Where CreateFillStyleObj puts a gradient's centre on a normalised rectangle.
	/// </summary>
	static Point GradientCenter(Rectangle r, FillType fillType)
	{
		switch (fillType)
		{
			case FillType.RadialGradientTopLeft:
				return new Point(r.Left, r.Top);
			case FillType.RadialGradientTopRight:
				return new Point(r.Right, r.Top);
			case FillType.RadialGradientBottomLeft:
				return new Point(r.Left, r.Bottom);
			case FillType.RadialGradientBottomRight:
				return new Point(r.Right, r.Bottom);
		}
		// Linear gradients and the centred radial kind use the truncated midpoint, as in
		// CreateFillStyleObj.
		return new Point((r.Left + r.Right) / 2, (r.Top + r.Bottom) / 2);
	}

	/// <summary>
	/// Builds a morph shape from the two paths, with the fill mapped from rect1 to rect2. An
	/// outline that is present and Enabled starts at alpha 0 when appearing, or 255 otherwise, and
	/// ends at the line's RGB colour. A disabled or missing line passes width -1 and null colours.
	/// </summary>
	static unsafe FDTDefineMorphShape* MorphTag(SWFBuilder* swfBuilder, bool isAppearing, SwfPath path1, SwfPath path2, Rectangle rect1, Rectangle rect2, LineProperties lineProperties, AreaSettings areaSettings)
	{
		bool line = lineProperties != null && lineProperties.Enabled;
		return CreateMorphShape(swfBuilder, path1, path2, MorphFillStyleCreateTag(swfBuilder, isAppearing, rect1, rect2, areaSettings), line ? lineProperties.WidthInTwips : -1,
			line ? CreateFColorWithAlpha(Color.FromArgb(isAppearing ? 0 : 255, lineProperties.Color)) : null, line ? CreateFColor(lineProperties.Color) : null);
	}

	/// <summary>
	/// A morphing line carries no fill: both rectangles are Empty and no area settings are passed,
	/// so the fill style is null.
	/// </summary>
	public static unsafe FDTDefineMorphShape* MorphShapeCreateLineTag(SWFBuilder* swfBuilder, bool isAppearing, Point point11, Point point12, Point point21, Point point22, LineProperties lineProperties)
	{
		return MorphTag(swfBuilder, isAppearing, SwfPath.Line(point11.X, point11.Y, point12.X, point12.Y), SwfPath.Line(point21.X, point21.Y, point22.X, point22.Y),
			Rectangle.Empty, Rectangle.Empty, lineProperties, null);
	}

	/// <summary>
	/// Rectangle morph: both rectangles are normalised, and each one gives the path and the fill
	/// mapping for its end of the morph.
	/// </summary>
	public static unsafe FDTDefineMorphShape* MorphShapeCreateRectangleTag(SWFBuilder* swfBuilder, bool isAppearing, Rectangle rectangle1, Rectangle rectangle2, LineProperties lineProperties, AreaSettings areaSettings)
	{
		Rectangle r1 = Normalize(rectangle1), r2 = Normalize(rectangle2);
		return MorphTag(swfBuilder, isAppearing, SwfPath.Rectangle(r1.Left, r1.Top, r1.Right, r1.Bottom), SwfPath.Rectangle(r2.Left, r2.Top, r2.Right, r2.Bottom), r1, r2, lineProperties, areaSettings);
	}

	/// <summary>
	/// Ellipse morph: each end is a full ellipse inscribed in its normalised rectangle, computed as
	/// in ShapeCreateEllipseTag.
	/// </summary>
	public static unsafe FDTDefineMorphShape* MorphShapeCreateEllipseTag(SWFBuilder* swfBuilder, bool isAppearing, Rectangle rectangle1, Rectangle rectangle2, LineProperties lineProperties, AreaSettings areaSettings)
	{
		Rectangle r1 = Normalize(rectangle1), r2 = Normalize(rectangle2);
		return MorphTag(swfBuilder, isAppearing, SwfPath.Pie(r1.X + r1.Width / 2.0, r1.Y + r1.Height / 2.0, r1.Width / 2.0, r1.Height / 2.0, 0, 2 * PI),
			SwfPath.Pie(r2.X + r2.Width / 2.0, r2.Y + r2.Height / 2.0, r2.Width / 2.0, r2.Height / 2.0, 0, 2 * PI), r1, r2, lineProperties, areaSettings);
	}

	/// <summary>
	/// Circle morph, drawn as a full 0 to 2π pie at both ends.
	/// </summary>
	public static unsafe FDTDefineMorphShape* MorphShapeCreateCircleTag(SWFBuilder* swfBuilder, bool isAppearing, Point center1, uint radius1, Point center2, uint radius2, LineProperties lineProperties, AreaSettings areaSettings)
	{
		return MorphShapeCreatePieTag(swfBuilder, isAppearing, center1, radius1, center2, radius2, 0, 2 * PI, lineProperties, areaSettings);
	}

	/// <summary>
	/// Both ends share startAngle and sweepAngle, so only the centre and radius change. Each end's
	/// fill is mapped on its own square around the circle.
	/// </summary>
	public static unsafe FDTDefineMorphShape* MorphShapeCreatePieTag(SWFBuilder* swfBuilder, bool isAppearing, Point center1, uint radius1, Point center2, uint radius2, double startAngle, double sweepAngle, LineProperties lineProperties, AreaSettings areaSettings)
	{
		return MorphTag(swfBuilder, isAppearing, SwfPath.Pie(center1.X, center1.Y, radius1, radius1, startAngle, sweepAngle), SwfPath.Pie(center2.X, center2.Y, radius2, radius2, startAngle, sweepAngle),
			Square(center1, radius1), Square(center2, radius2), lineProperties, areaSettings);
	}

	/// <summary>
	/// A polyline (closed: a polygon, filled with areaSettings mapped on its bounds) morphing from points1 to points2, point by point.
	/// </summary>
	public static unsafe FDTDefineMorphShape* MorphShapeCreatePolygonTag(SWFBuilder* swfBuilder, bool isAppearing, Point[] points1, Point[] points2, LineProperties lineProperties, AreaSettings areaSettings, bool closed)
	{
		// An open polyline gets no fill, because the area settings are dropped when closed is
		// false; the line settings still apply.
		return MorphTag(swfBuilder, isAppearing, SwfPath.Polygon(points1, closed), SwfPath.Polygon(points2, closed), Bounds(points1), Bounds(points2), lineProperties, closed ? areaSettings : null);
	}

	/// <summary>
	/// Smallest rectangle holding every point. It starts from the first point as a zero-size
	/// rectangle and merges each point in, so (10, 5) and (30, 20) give X 10, Y 5, width 20 and
	/// height 15. An empty array gives Rectangle.Empty.
	/// </summary>
	static Rectangle Bounds(Point[] points)
	{
		Rectangle r = points.Length > 0 ? new Rectangle(points[0], Size.Empty) : Rectangle.Empty;
		foreach (Point point in points)
			r = Rectangle.Union(r, new Rectangle(point, Size.Empty));
		return r;
	}

	/// <summary>
	/// Places a new character at logical depth (larger = on top) in the current frame; ratio 0..65535 for morph shapes, alpha 0..255.
	/// </summary>
	public static unsafe void PlaceObject(SWFBuilder* swfBuilder, FDT* character, int depth, int ratio, int alpha)
	{
		// Hands the character, through Target, to the movie for this builder; depth, ratio and
		// alpha pass through unchanged.
		Movie(swfBuilder).Place(Target(character), depth, ratio, alpha, null);
	}

	/// <summary>
	/// Moves every morph shape placed at depth to ratio 0..65535 from this frame on.
	/// </summary>
	public static unsafe void PlaceObject(SWFBuilder* swfBuilder, int depth, int ratio)
	{
		// Passes -1 in the alpha position of Change, the slot SetPlacedObjectAlpha fills, while
		// SetPlacedObjectAlpha passes -1 in the ratio position.
		Movie(swfBuilder).Change(depth, ratio, -1);
	}

	/// <summary>
	/// Sets the opacity of everything placed at depth from this frame on: alpha 0 (invisible) to 254 (opaque).
	/// </summary>
	public static unsafe void SetPlacedObjectAlpha(SWFBuilder* swfBuilder, int depth, int alpha)
	{
		// Rescales alpha from 0..254 to 0..256 with integer arithmetic: 254 gives 256, 127 gives
		// 128, 100 gives 25600 / 254 = 100, and 0 stays 0.
		Movie(swfBuilder).Change(depth, -1, alpha * 256 / 254);
	}

	#endregion
}
