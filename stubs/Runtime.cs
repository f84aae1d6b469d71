// Zastępnik (stand-in) API programu CAD, przestrzeń Gssoft.Gscad.Runtime. To nie jest program CAD:
// wtyczka kompiluje się i działa z nim poza programem CAD (przykład w examples/, testy).
using System;
using System.Collections.Generic;

namespace Gssoft.Gscad.Runtime
{
    [Flags]
    public enum CommandFlags
    {
        Modal = 0,
        UsePickSet = 2
    }

    /// <summary>
    /// Oznacza metodę jako polecenie wpisywane w linii poleceń pod nazwą GlobalName.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class CommandMethodAttribute : Attribute
    {
        public CommandMethodAttribute(string globalName, CommandFlags flags = CommandFlags.Modal)
        {
            GlobalName = globalName;
            Flags = flags;
        }

        public string GlobalName { get; }
        public CommandFlags Flags { get; }
    }

    /// <summary>
    /// Oznacza metodę jako funkcję LISP, wywoływaną jako (GlobalName "arg" ...).
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class LispFunctionAttribute : Attribute
    {
        public LispFunctionAttribute(string globalName)
        {
            GlobalName = globalName;
        }

        public string GlobalName { get; }
    }

    public struct TypedValue
    {
        public TypedValue(int typeCode, object value)
        {
            TypeCode = (short)typeCode;
            Value = value;
        }

        public short TypeCode { get; }
        public object Value { get; }
    }

    public sealed class ResultBuffer
    {
        private readonly List<TypedValue> wartosci;

        public ResultBuffer(params TypedValue[] values)
        {
            wartosci = new List<TypedValue>(values);
        }

        public TypedValue[] AsArray()
        {
            return wartosci.ToArray();
        }
    }

    /// <summary>
    /// Błąd zgłaszany przez program CAD, np. "eNullObjectId" dla nieistniejącego obiektu.
    /// </summary>
    public class Exception : System.Exception
    {
        public Exception(string message) : base(message) { }
    }

    /// <summary>
    /// Klasa obiektu w sensie programu CAD, zbudowana z prawdziwego typu .NET.
    /// </summary>
    public sealed class RXClass
    {
        private readonly Type typ;

        internal RXClass(Type typ)
        {
            this.typ = typ;
        }

        public bool IsDerivedFrom(RXClass other)
        {
            return other.typ.IsAssignableFrom(typ);
        }
    }

    public abstract class RXObject : IDisposable
    {
        public static RXClass GetClass(Type type)
        {
            return new RXClass(type);
        }

        /// <summary>
        /// Obiekt jest zarządzany w całości przez zastępnik: nie ma czego zwalniać, a obiekt
        /// zapisany w bazie w niej zostaje.
        /// </summary>
        public void Dispose() { }
    }

    /// <summary>
    /// Rejestr użytkownika programu CAD; przekazuje do Microsoft.Win32.Registry.
    /// </summary>
    public static class Registry
    {
        public static Microsoft.Win32.RegistryKey CurrentUser => Microsoft.Win32.Registry.CurrentUser;
    }
}
