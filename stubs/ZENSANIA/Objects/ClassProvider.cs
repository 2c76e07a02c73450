// Stands in for the platform's type resolver: finds a type by "Type,Assembly" or by assembly and
// type name through Type.GetType, the loaded assemblies and Assembly.Load; null when not found.
using System;
using System.Linq;
using System.Reflection;

namespace ZENSANIA.Objects
{
    public static class ClassProvider
    {
        /// <summary>Resolves "Namespace.Type,Assembly" (or a bare type name).</summary>
        public static Type GetType(string typeAndAssembly)
        {
            if (string.IsNullOrWhiteSpace(typeAndAssembly))
                return null;
            int comma = typeAndAssembly.IndexOf(',');
            if (comma < 0)
                return GetType(null, typeAndAssembly);
            return GetType(typeAndAssembly.Substring(comma + 1), typeAndAssembly.Substring(0, comma));
        }

        public static Type GetType(string assembly, string type)
        {
            if (string.IsNullOrWhiteSpace(type))
                return null;
            type = type.Trim();
            assembly = assembly == null ? null : assembly.Trim();
            Type found = null;
            try
            {
                found = Type.GetType(string.IsNullOrEmpty(assembly) ? type : type + ", " + assembly, false);
            }
            catch (Exception)
            {
                // Malformed or unloadable names fall through to the searches below.
            }
            if (found != null)
                return found;
            string simpleName = string.IsNullOrEmpty(assembly) ? null : assembly.Split(',')[0].Trim();
            foreach (Assembly loaded in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (simpleName != null && !string.Equals(loaded.GetName().Name, simpleName, StringComparison.OrdinalIgnoreCase))
                    continue;
                found = loaded.GetType(type, false);
                if (found != null)
                    return found;
            }
            if (simpleName == null)
                return null;
            try
            {
                return Assembly.Load(assembly).GetType(type, false);
            }
            catch (Exception)
            {
                // A framework assembly named without version is found by its simple name.
                Assembly byName = Assembly.LoadWithPartialName(simpleName);
                return byName == null ? null : byName.GetType(type, false);
            }
        }
    }
}
