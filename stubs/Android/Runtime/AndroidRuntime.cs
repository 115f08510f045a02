// Stand-in for the Xamarin.Android runtime (Mono.Android's Android.Runtime namespace): the
// binding attributes, JNI handle types and JNIEnv members that the ExoPlayer binding calls.
// There is no Java VM here: every JNIEnv call throws; nothing on the song path makes one.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Method | AttributeTargets.Property
        | AttributeTargets.Field | AttributeTargets.Constructor, AllowMultiple = false)]
    public sealed class RegisterAttribute : Attribute
    {
        public RegisterAttribute(string name)
        {
            Name = name;
        }

        public RegisterAttribute(string name, string signature, string connector)
            : this(name)
        {
            Signature = signature;
            Connector = connector;
        }

        public string Name { get; private set; }

        public string Signature { get; set; }

        public string Connector { get; set; }

        public bool DoNotGenerateAcw { get; set; }
    }

    public enum JniHandleOwnership
    {
        DoNotTransfer = 0,
        TransferLocalRef = 1,
        TransferGlobalRef = 2,
    }

    public interface IJavaObject : IDisposable
    {
        IntPtr Handle { get; }
    }

    /// <summary>A JNI argument value (jvalue).</summary>
    public struct JValue
    {
        private long value;

        public JValue(IJavaObject value) { this.value = value == null ? 0 : (long)value.Handle; }
        public JValue(IntPtr value) { this.value = (long)value; }
        public JValue(bool value) { this.value = value ? 1 : 0; }
        public JValue(int value) { this.value = value; }
        public JValue(long value) { this.value = value; }
        public JValue(float value) { this.value = BitConverter.SingleToInt32Bits(value); }
        public JValue(double value) { this.value = BitConverter.DoubleToInt64Bits(value); }
    }

    public static class JNINativeWrapper
    {
        public static Delegate CreateDelegate(Delegate dlg)
        {
            // The delegate comes back unwrapped; Mono.Android wraps it so that a managed exception
            // is handed to the Java side instead of escaping through JNI.
            return dlg;
        }
    }

    /// <summary>The JNI environment. Without a Java VM every call throws.</summary>
    public static class JNIEnv
    {
        /// <summary>
        /// NotSupportedException does not derive from Java.Lang.Throwable, so a catch of Throwable
        /// around these calls will not catch it.
        /// </summary>
        private static Exception NoVm()
        {
            return new NotSupportedException("No Java VM: JNI calls are not available here.");
        }

        /// <summary>
        /// Even zero handles and null values throw here, where Mono.Android returns IntPtr.Zero or
        /// null for them, as with NewString(null), ToLocalJniHandle(null) and GetString of a zero
        /// handle.
        /// </summary>
        public static IntPtr FindClass(string classname) { throw NoVm(); }
        public static IntPtr FindClass(string className, ref IntPtr cachedJniClassHandle) { throw NoVm(); }
        public static IntPtr GetObjectClass(IntPtr jobject) { throw NoVm(); }
        public static string GetClassNameFromInstance(IntPtr jobject) { throw NoVm(); }
        public static bool IsInstanceOf(IntPtr obj, IntPtr clazz) { throw NoVm(); }
        public static IntPtr GetMethodID(IntPtr kls, string name, string signature) { throw NoVm(); }
        public static IntPtr GetStaticMethodID(IntPtr kls, string name, string signature) { throw NoVm(); }
        public static IntPtr GetFieldID(IntPtr kls, string name, string signature) { throw NoVm(); }
        public static IntPtr NewGlobalRef(IntPtr jobject) { throw NoVm(); }
        public static void DeleteGlobalRef(IntPtr jobject) { throw NoVm(); }
        public static void DeleteLocalRef(IntPtr jobject) { throw NoVm(); }
        public static IntPtr ToLocalJniHandle(IJavaObject value) { throw NoVm(); }

        public static IntPtr StartCreateInstance(Type type, string jniCtorSignature, params JValue[] constructorParameters) { throw NoVm(); }
        public static IntPtr StartCreateInstance(IntPtr jniClass, IntPtr constructorId, params JValue[] constructorParameters) { throw NoVm(); }
        public static IntPtr StartCreateInstance(string jniClassName, string jniCtorSignature, params JValue[] constructorParameters) { throw NoVm(); }
        public static unsafe IntPtr StartCreateInstance(Type type, string jniCtorSignature, JValue* constructorParameters) { throw NoVm(); }
        public static unsafe IntPtr StartCreateInstance(IntPtr jniClass, IntPtr constructorId, JValue* constructorParameters) { throw NoVm(); }
        public static unsafe IntPtr StartCreateInstance(string jniClassName, string jniCtorSignature, JValue* constructorParameters) { throw NoVm(); }
        public static void FinishCreateInstance(IntPtr instance, string jniCtorSignature, params JValue[] constructorParameters) { throw NoVm(); }
        public static void FinishCreateInstance(IntPtr instance, IntPtr jniClass, IntPtr constructorId, params JValue[] constructorParameters) { throw NoVm(); }
        public static unsafe void FinishCreateInstance(IntPtr instance, string jniCtorSignature, JValue* constructorParameters) { throw NoVm(); }
        public static unsafe void FinishCreateInstance(IntPtr instance, IntPtr jniClass, IntPtr constructorId, JValue* constructorParameters) { throw NoVm(); }

        public static void CallVoidMethod(IntPtr jobject, IntPtr jmethod, params JValue[] parms) { throw NoVm(); }
        public static bool CallBooleanMethod(IntPtr jobject, IntPtr jmethod, params JValue[] parms) { throw NoVm(); }
        public static unsafe bool CallBooleanMethod(IntPtr jobject, IntPtr jmethod, JValue* parms) { throw NoVm(); }
        public static int CallIntMethod(IntPtr jobject, IntPtr jmethod, params JValue[] parms) { throw NoVm(); }
        public static long CallLongMethod(IntPtr jobject, IntPtr jmethod, params JValue[] parms) { throw NoVm(); }
        public static IntPtr CallObjectMethod(IntPtr jobject, IntPtr jmethod, params JValue[] parms) { throw NoVm(); }
        public static void CallNonvirtualVoidMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod, params JValue[] parms) { throw NoVm(); }
        public static bool CallNonvirtualBooleanMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod, params JValue[] parms) { throw NoVm(); }
        public static int CallNonvirtualIntMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod, params JValue[] parms) { throw NoVm(); }
        public static long CallNonvirtualLongMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod, params JValue[] parms) { throw NoVm(); }
        public static IntPtr CallNonvirtualObjectMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod, params JValue[] parms) { throw NoVm(); }
        public static IntPtr CallStaticObjectMethod(IntPtr jclass, IntPtr jmethod, params JValue[] parms) { throw NoVm(); }

        public static bool GetBooleanField(IntPtr jobject, IntPtr jfieldID) { throw NoVm(); }
        public static int GetIntField(IntPtr jobject, IntPtr jfieldID) { throw NoVm(); }
        public static long GetLongField(IntPtr jobject, IntPtr jfieldID) { throw NoVm(); }
        public static float GetFloatField(IntPtr jobject, IntPtr jfieldID) { throw NoVm(); }
        public static IntPtr GetObjectField(IntPtr jobject, IntPtr jfieldID) { throw NoVm(); }
        public static void SetField(IntPtr jobject, IntPtr jfieldID, bool val) { throw NoVm(); }
        public static void SetField(IntPtr jobject, IntPtr jfieldID, int val) { throw NoVm(); }
        public static void SetField(IntPtr jobject, IntPtr jfieldID, long val) { throw NoVm(); }
        public static void SetField(IntPtr jobject, IntPtr jfieldID, float val) { throw NoVm(); }
        public static void SetField(IntPtr jobject, IntPtr jfieldID, IntPtr val) { throw NoVm(); }

        public static IntPtr NewString(string text) { throw NoVm(); }
        public static string GetString(IntPtr value, JniHandleOwnership transfer) { throw NoVm(); }
        public static IntPtr NewArray(byte[] array) { throw NoVm(); }
        public static IntPtr NewArray(int[] array) { throw NoVm(); }
        public static IntPtr NewArray(long[] array) { throw NoVm(); }
        public static IntPtr NewArray<T>(T[] array) { throw NoVm(); }
        public static void CopyArray(IntPtr src, byte[] dest) { throw NoVm(); }
        public static void CopyArray(IntPtr src, int[] dest) { throw NoVm(); }
        public static void CopyArray(IntPtr src, long[] dest) { throw NoVm(); }
        public static void CopyArray<T>(IntPtr src, T[] dest) { throw NoVm(); }
        public static void CopyArray(byte[] src, IntPtr dest) { throw NoVm(); }
        public static void CopyArray(int[] src, IntPtr dest) { throw NoVm(); }
        public static void CopyArray(long[] src, IntPtr dest) { throw NoVm(); }
        public static void CopyArray<T>(T[] src, IntPtr dest) { throw NoVm(); }
        public static Array GetArray(IntPtr array_ptr, JniHandleOwnership transfer, Type element_type) { throw NoVm(); }
    }

    /// <summary>java.util.List wrapper.</summary>
    public class JavaList : ArrayList
    {
        /// <summary>
        /// These throw even for a zero handle or a null list, where Mono.Android returns null or
        /// IntPtr.Zero.
        /// </summary>
        public static IList FromJniHandle(IntPtr handle, JniHandleOwnership transfer) { throw new NotSupportedException("No Java VM."); }
        public static IntPtr ToLocalJniHandle(IList items) { throw new NotSupportedException("No Java VM."); }
    }

    public class JavaList<T> : List<T>
    {
        public static IList<T> FromJniHandle(IntPtr handle, JniHandleOwnership transfer) { throw new NotSupportedException("No Java VM."); }
        public static IntPtr ToLocalJniHandle(IList<T> items) { throw new NotSupportedException("No Java VM."); }
    }

    /// <summary>Java array wrapper.</summary>
    public sealed class JavaArray<T> : List<T>
    {
        /// <summary>
        /// As a List&lt;T&gt; this can grow; Mono.Android's JavaArray&lt;T&gt; keeps the Java
        /// array's fixed length.
        /// </summary>
        public static IList<T> FromJniHandle(IntPtr handle, JniHandleOwnership transfer) { throw new NotSupportedException("No Java VM."); }
        public static IntPtr ToLocalJniHandle(IList<T> value) { throw new NotSupportedException("No Java VM."); }
    }

    /// <summary>java.util.Map wrapper.</summary>
    public class JavaDictionary<K, V> : Dictionary<K, V>
    {
        public static IDictionary<K, V> FromJniHandle(IntPtr handle, JniHandleOwnership transfer) { throw new NotSupportedException("No Java VM."); }
        public static IntPtr ToLocalJniHandle(IDictionary<K, V> dictionary) { throw new NotSupportedException("No Java VM."); }
    }
}
