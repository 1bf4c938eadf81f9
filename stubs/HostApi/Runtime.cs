// Stand-in for the CAD host's .NET API (runtime types): command registration, the plug-in entry
// interface, runtime classes and the host's exception. Not the host's code.
using System;

namespace ZwSoft.ZwCAD.Runtime
{
    [Flags]
    public enum CommandFlags { Modal = 0, UsePickSet = 2, Session = 0x200000 }

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class CommandMethodAttribute : System.Attribute
    {
        public string GlobalName { get; }
        public CommandFlags Flags { get; }
        public CommandMethodAttribute(string globalName) : this(globalName, CommandFlags.Modal) { }
        public CommandMethodAttribute(string globalName, CommandFlags flags) { GlobalName = globalName; Flags = flags; }
    }

    public interface IExtensionApplication
    {
        void Initialize();
        void Terminate();
    }

    /// <summary>The runtime class of a managed wrapper type.</summary>
    public sealed class RXClass
    {
        public Type Type { get; }
        internal RXClass(Type type) { Type = type; }
        public string Name => Type.Name;
        public override bool Equals(object obj) => obj is RXClass c && c.Type == Type;
        public override int GetHashCode() => Type.GetHashCode();
    }

    public abstract class RXObject : IDisposable
    {
        public static RXClass GetClass(Type type) => new RXClass(type);
        public virtual void Dispose() { }
    }

    public enum ErrorStatus { OK = 0, NullObjectId, WasErased, InvalidInput, KeyNotFound, DuplicateKey, FileNotFound, NotApplicable }

    public class Exception : System.Exception
    {
        public ErrorStatus ErrorStatus { get; }
        public Exception(ErrorStatus status) : base(status.ToString()) { ErrorStatus = status; }
        public Exception(ErrorStatus status, string message) : base(message) { ErrorStatus = status; }
    }
}
