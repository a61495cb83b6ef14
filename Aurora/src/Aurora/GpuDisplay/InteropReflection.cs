/*
 * Reads native handles from objects of unknown type by walking lists of property or field names
 * with reflection. The public getters differ only in the name paths they pass to GetIntPtrByPaths,
 * which tries each path in order and returns the first one that yields a nonzero pointer-sized
 * value. If no path succeeds, the result is IntPtr.Zero.
 */
using System;
using System.Reflection;

namespace Aurora.GpuDisplay
{
    internal static class InteropReflection
    {
        public static IntPtr GetNativePtr(object instance)
        {
            return GetIntPtrByPaths(instance,
                new[] { "NativePtr" },
                new[] { "Buffer", "NativePtr" },
                new[] { "MemoryBuffer", "NativePtr" },
                new[] { "Buffer", "MemoryBuffer", "NativePtr" },
                new[] { "MemoryBuffer", "MemoryBuffer", "NativePtr" },
                new[] { "NativeMemoryBuffer", "NativePtr" },
                new[] { "Buffer", "NativeMemoryBuffer", "NativePtr" },
                new[] { "MemoryBuffer", "NativeMemoryBuffer", "NativePtr" },
                new[] { "NativeBuffer", "NativePtr" },
                new[] { "Buffer", "NativeBuffer", "NativePtr" },
                new[] { "View", "Buffer", "NativePtr" },
                new[] { "View", "MemoryBuffer", "NativePtr" });
        }

        public static IntPtr GetCudaStream(object accelerator)
        {
            return GetIntPtrByPaths(accelerator,
                new[] { "DefaultStream", "StreamPtr" },
                new[] { "DefaultStream", "NativePtr" },
                new[] { "Stream", "StreamPtr" },
                new[] { "Stream", "NativePtr" });
        }

        public static IntPtr GetOpenClContext(object accelerator)
        {
            return GetIntPtrByPaths(accelerator,
                new[] { "Context", "NativePtr" },
                new[] { "NativePtr" });
        }

        /// <summary>
        /// Some paths end at CommandQueue itself, which succeeds when that member is already an
        /// integer or pointer value rather than an object holding NativePtr.
        /// </summary>
        public static IntPtr GetOpenClCommandQueue(object accelerator)
        {
            return GetIntPtrByPaths(accelerator,
                new[] { "DefaultStream", "CommandQueue", "NativePtr" },
                new[] { "DefaultStream", "CommandQueue" },
                new[] { "DefaultStream", "NativePtr" },
                new[] { "CommandQueue", "NativePtr" },
                new[] { "CommandQueue" });
        }

        /// <summary>
        /// A case-insensitive substring test on the runtime type's full name; a null instance or
        /// blank value gives false.
        /// </summary>
        public static bool TypeNameContains(object instance, string value)
        {
            if (instance == null || string.IsNullOrWhiteSpace(value))
                return false;

            string fullName = instance.GetType().FullName ?? instance.GetType().Name ?? string.Empty;
            return fullName.IndexOf(value, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        /// <summary>
        /// A path is abandoned at its first null member. A path that resolves to zero or to a type
        /// ConvertToIntPtr does not handle moves on to the next. For GetNativePtr, an object with a
        /// null Buffer but a MemoryBuffer whose NativePtr is nonzero fails the first two paths and
        /// succeeds on the third.
        /// </summary>
        public static IntPtr GetIntPtrByPaths(object instance, params string[][] paths)
        {
            if (instance == null || paths == null)
                return IntPtr.Zero;

            for (int p = 0; p < paths.Length; p++)
            {
                object? cur = instance;
                var path = paths[p];
                bool ok = true;
                for (int i = 0; i < path.Length; i++)
                {
                    cur = GetMemberValue(cur, path[i]);
                    if (cur == null)
                    {
                        ok = false;
                        break;
                    }
                }

                if (!ok)
                    continue;

                IntPtr result = ConvertToIntPtr(cur);
                if (result != IntPtr.Zero)
                    return result;
            }

            return IntPtr.Zero;
        }

        /// <summary>
        /// Properties are looked up before fields, and both public and non-public instance members
        /// count.
        /// </summary>
        private static object? GetMemberValue(object instance, string name)
        {
            if (instance == null || string.IsNullOrWhiteSpace(name))
                return null;

            Type type = instance.GetType();
            PropertyInfo? prop = type.GetProperty(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (prop != null)
                return prop.GetValue(instance, null);

            FieldInfo? field = type.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (field != null)
                return field.GetValue(instance);

            return null;
        }

        /// <summary>
        /// Unsigned values are reinterpreted bit for bit through unchecked casts. In a 32-bit
        /// process, new IntPtr(long) throws OverflowException for values outside the int range.
        /// </summary>
        private static IntPtr ConvertToIntPtr(object value)
        {
            if (value == null)
                return IntPtr.Zero;

            if (value is IntPtr ptr)
                return ptr;
            if (value is UIntPtr uptr)
                return (IntPtr)unchecked((long)uptr.ToUInt64());
            if (value is long l)
                return new IntPtr(l);
            if (value is ulong ul)
                return new IntPtr(unchecked((long)ul));
            if (value is int i)
                return new IntPtr(i);
            if (value is uint ui)
                return new IntPtr(unchecked((int)ui));

            return IntPtr.Zero;
        }
    }
}
