using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

/// <summary>
/// Types of this program are stored with assembly name "NA" and their full type name only. Stored
/// files therefore carry no assembly identity.
/// </summary>
public class TypeOnlyBinder : SerializationBinder
{
    private static SerializationBinder defaultBinder = new BinaryFormatter().Binder;
    public override Type BindToType(string assemblyName, string typeName)
    {
        // If assembly has name "NA", the type name contains only the type.
        // Such names are resolved only to types declared in this program.
        if (assemblyName.Equals("NA"))
        {
            Type t = Type.GetType(typeName);
            if (t != null && !ProgramTürü(t))
                throw new SerializationException("Beklenmeyen tür: " + typeName);
            return t;
        }
        // Otherwise, bind it using the default technique: a new formatter has no binder, and null lets it bind the type itself.
        return defaultBinder?.BindToType(assemblyName, typeName);
    }
    private static bool ProgramTürü(Type t)
    {
        while (t.HasElementType) t = t.GetElementType();
        return t.Assembly == typeof(TypeOnlyBinder).Assembly;
    }
    // Bind a type to an assembly
    // We only need to bind the type name of this program's types
    // and we'll bind it to assembly name "NA"; null leaves other types in their own assembly.
    public override void BindToName(Type serializedType, out string assemblyName, out string typeName)
    {
        assemblyName = ProgramTürü(serializedType) ? "NA" : null;
        typeName = serializedType.FullName;
    }
    // Singleton instance
    // Use lock for thread safe
    private static object locker = new Object();
    private static TypeOnlyBinder _default = null;
    /// <summary>
    /// Created lazily, once, under the lock. All formatters share this single instance.
    /// </summary>
    public static TypeOnlyBinder Default
    {
        get
        {
            lock (locker)
            {
                if (_default == null) _default = new TypeOnlyBinder();
            }
            return _default;
        }
    }
}
