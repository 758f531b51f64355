// Stand-in for Microsoft.Win32.Registry, RegistryKey and RegistryValueKind of Windows (package
// Microsoft.Win32.Registry): keys and values kept in memory, names compared without case.
using System;
using System.Collections.Generic;

namespace Microsoft.Win32
{
    public static class Registry
    {
        /// <summary>
        /// Writes need no rights here, unlike Windows, where writing under HKLM needs administrator
        /// rights.
        /// </summary>
        public static readonly RegistryKey LocalMachine = new RegistryKey(new RegistryKey.Node(), true);
    }

    public enum RegistryValueKind
    {
        DWord = 4
    }

    public sealed class RegistryKey : IDisposable
    {
        internal sealed class Node
        {
            public readonly Dictionary<string, Node> SubKeys = new Dictionary<string, Node>(StringComparer.OrdinalIgnoreCase);
            public readonly Dictionary<string, object> Values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        }

        internal readonly Node _node;
        private readonly bool _writable;

        internal RegistryKey(Node node, bool writable)
        {
            _node = node;
            _writable = writable;
        }

        public RegistryKey OpenSubKey(string name)
        {
            return OpenSubKey(name, false);
        }

        public RegistryKey OpenSubKey(string name, bool writable)
        {
            Node node = _node;
            foreach (string part in name.Split('\\'))
            {
                if (!node.SubKeys.TryGetValue(part, out node))
                {
                    return null;
                }
            }
            return new RegistryKey(node, writable);
        }

        public RegistryKey CreateSubKey(string name)
        {
            EnsureWritable();
            Node node = _node;
            foreach (string part in name.Split('\\'))
            {
                if (!node.SubKeys.TryGetValue(part, out Node sub))
                {
                    node.SubKeys[part] = sub = new Node();
                }
                node = sub;
            }
            return new RegistryKey(node, true);
        }

        public object GetValue(string name)
        {
            return GetValue(name, null);
        }

        public object GetValue(string name, object defaultValue)
        {
            return _node.Values.TryGetValue(name ?? "", out object value) ? value : defaultValue;
        }

        public void SetValue(string name, object value, RegistryValueKind valueKind)
        {
            EnsureWritable();
            // Every value is stored as an Int32 whatever valueKind says, unlike Windows, which
            // stores it in the given kind.
            _node.Values[name ?? ""] = Convert.ToInt32(value);
        }

        // An in-memory key holds no handle, so there is nothing to release.
        public void Close()
        {
        }

        public void Dispose()
        {
            Close();
        }

        private void EnsureWritable()
        {
            if (!_writable)
            {
                throw new UnauthorizedAccessException("Cannot write to the registry key.");
            }
        }
    }
}
